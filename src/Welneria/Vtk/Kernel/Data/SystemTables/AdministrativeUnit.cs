////////////////////////////////////////////////////////////////////////////////
//				
//  NAME:		AdministrativeUnit.cs
//  VERSION:	1.0
//  DATE:		05-14-2004
//					
//  PURPOSE:	Class definition for VTK V.1.0 AdministrativeUnit entity. 
//				This entity refers to NETWORKS, VISN, etc. to which 
//				Institutions can be assigned. This class also defines 
//				wrapper methods which encapsulate calls to database stored 
//				procedures.         
//
////////////////////////////////////////////////////////////////////////////////
using System;
using System.Data;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;


namespace Welneria.Vtk.Kernel.Data.SystemTables
{
	/// <summary>
	/// Class definition for VTK V.1.0 AdministrativeUnit entity. This entity 
	/// refers to NETWORK, VISN, etc. to which an Institution can be assigned. 
	/// </summary>
	public class AdministrativeUnit : AdministrativeUnitBase
	{	
		#region Constructors and Destructors	
		
		/// <summary>
		/// Class constructor for the 'AdministrativeUnit' class.
		/// This constructor uses the id primary key value is used to fill the 
		/// object. 
		/// </summary>
		/// <param name="id">Primary key of the AdministrativeUnit object</param>
		/// <param name="appCon">Database connection parameters</param>
		public AdministrativeUnit(int id, ApplicationConnection appCon)
			:base(id, appCon)
		{
		}
		#endregion 

		#region Public methods
		/// <summary>
		/// GetQuickList fills and returns a DataSet with a basic list of the
		/// properties of the administrative units. This list has fewer attributes
		/// then the list returned by GetList.
		/// </summary>
		/// <returns>DataSet containing quick list of properties</returns>
		public static DataSet GetQuickList()
		{
			// Each column is aliased to the name callers read from the returned DataSet, so
			// changing an alias breaks those readers. Rows are ordered by UnitName for display.
			string sql = "Select id ID, UnitName UnitName, UnitNumber UnitNumber, Type Type " + 
			             " FROM  " + AdministrativeUnitMsSqlSrv.tableName + " ORDER BY UnitName";

			// The second argument names the DataTable inside the returned DataSet; callers look
			// the table up as "AdministrativeUnitList".
			return ApplicationConnection.ExecuteQuery(sql, "AdministrativeUnitList");
		}
		#endregion
	}
}
