/*
 * Builds an ApplicationConnection from the WelneriaConnectionString app setting, and GetAppCon
 * returns a new connection object on each call.
 */
using System.Web;
using System.Configuration;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;





namespace Welneria.Vtk.WebControlLibrary
{
	/// <summary>
	/// A library of shared utility functions.
	/// </summary>
	public class Utility
	{
		public static ApplicationConnection GetAppCon()
		{
			ApplicationConnection thisAppCon = new ApplicationConnection(ConfigurationSettings.AppSettings["WelneriaConnectionString"]);
			return thisAppCon;
		}
	}
}
