////////////////////////////////////////////////////////////////////////////////
//		
//  NAME:		Holiday.cs
//  VERSION:	1.0
//  DATE:		05-14-2004
//					
//  PURPOSE:	Class definition for VTK V.1.0 Holiday entity. This entity holds
//				information about a Holiday Record.
//				This class also defines wrapper methods which encapsulate calls
//				to database stored procedures.         
//
////////////////////////////////////////////////////////////////////////////////
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.Kernel.Data.SystemTables
{
	/// <summary>
	/// Class definition for VTK V.1.0 Holiday entity. This entity holds
	/// information about a Holiday Record.
	/// </summary>
	public class Holiday : HolidayBase
	{	
		#region Constructors and Destructors	
		
		/// <summary>
		/// Class constructor for the 'Holiday' class.
		///  This constructor uses the id primary key value to fill the 
		///  object. 
		/// </summary>
		/// <param name="id">Primary key of the Holiday object</param>
		/// <param name="appCon">Database connection parameters</param>
		public Holiday(int id, ApplicationConnection appCon)
			:base(id, appCon)
		{
		}
		#endregion

		#region Public methods
		/// <summary>
		/// GetQuickList fills and returns a DataSet with a basic list of all 
		/// the holiday information This list has fewer attributes then the 
		/// list returned by GetList.
		/// </summary>
		/// <returns>DataSet containing quick list of holiday properties</returns>
		public static DataSet GetQuickList()
		{
			// There is no ORDER BY, so rows come back in whatever order the server returns them.
			string sql = "Select id ID, ObservanceDate ObservanceDate, " + 
							"HolidayName HolidayName, " + 
							"IsFederalHoliday IsFederalHoliday  " + 
							" FROM  " + HolidayMsSqlSrv.tableName;

			return ApplicationConnection.ExecuteQuery(sql, "HolidayList");
		}

		/// <summary>
		/// Determines whether the given date is a holiday or not.
		/// </summary>
		/// <param name="day">
		/// The day (month/day/year) to test for being a holiday.
		/// </param>
		/// <returns></returns>
		public static bool IsHoliday(DateTime day)
		{
			// The date is written with the invariant short date pattern, so the literal does not
			// depend on the thread culture; 4 July 2005 becomes '07/04/2005'. The time of day is
			// not part of the literal.
			string sql = "Select Id FROM " + HolidayMsSqlSrv.tableName +
				" WHERE ObservanceDate = '" + 
				day.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo) +
				"' ";

			DataSet ds = ApplicationConnection.ExecuteQuery(sql, "HolidayList");
			DataTable dt = ds.Tables["HolidayList"];

			// Any matching row counts, so duplicate entries for one date still give true; no row
			// gives false.
			if (dt.Rows.Count > 0)
				return true;
			else
				return false;

		}
		#endregion

	}
}
