/*
 * Helpers for building T-SQL text by hand.
 */
namespace Welneria.Vtk.Kernel.Common
{
	using System;
	using System.Text;

	public class MsSqlTools
	{
		/// <summary>
		/// Doubles each single quote so the text can sit inside a quoted literal: it's becomes
		/// it''s.
		/// </summary>
		public static string PrepareString(string str)
		{
            StringBuilder strBuilder = new StringBuilder(str);
			strBuilder.Replace("'", "''");
            return strBuilder.ToString();
		}

		/// <summary>
		/// Style 101 formats a date as mm/dd/yyyy; fieldName is inserted as given, unquoted.
		/// </summary>
		public static string GetExternalDateSyntax(string fieldName)
		{
			return "CONVERT(varchar, " + fieldName + ", 101)";
		}
	}
}
