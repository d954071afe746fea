////////////////////////////////////////////////////////////////////////////////
//				
//  NAME:		RollupLog.cs
//  VERSION:	1.1
//  DATE:		05-14-2004
//					
//  PURPOSE:	Class definition for VTK V.1.0 RollupLog entity. This entity holds
//				information about a RollupLog Record.
//				This class also defines wrapper methods which encapsulate calls to 
//				database stored procedures.         
//
////////////////////////////////////////////////////////////////////////////////
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Fennodex.Utility;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.Kernel.Data.SystemTables
{
	/// <summary>
	/// Class definition for VTK V.1.0 RollupLog entity. This entity holds
	/// information about a RollupLog Record.
	/// </summary>
	public class RollupLog : RollupLogBase {	
		#region Constructors and Destructors	
		
		/// <summary>
		/// Class constructor for the 'RollupLog' class.
		///  This constructor uses the id primary key value to fill the 
		///  object. 
		/// </summary>
		/// <param name="id">Primary key of the RollupLog object</param>
		/// <param name="appCon">Database connection parameters</param>
		public RollupLog(int id, ApplicationConnection appCon)
			:base(id, appCon)
		{
		}
		
		/// <summary>
		///  Class constructor for the 'RollupLog' class.
		///  This constructor initializes object member data but does not fill 
		///  the data with information from the database. 
		/// </summary>
		/// <param name="appCon">Database connection parameters</param>
		private RollupLog(ApplicationConnection appCon)
			:base(appCon)
		{
		}
		#endregion 

		#region Static methods

		/// <summary>
		/// This method adds a new record to the RollupLogs data set.
		/// </summary>
		/// <param name="appCon">Application connection</param>
		/// <returns>RollupLog object</returns>
		public static RollupLog AddRecord(ApplicationConnection appCon)
		{
			// The constructor is private, so new records are created only through this method,
			// which fills in default values.
			RollupLog obj = new RollupLog(appCon);
	
			// Fill the data with default List-of-values and another object has to be initialized 
			// to retrieve other record(s)
			obj.FillDataNew();
			
			return obj;			
		}
		#endregion

		#region Validate methods

		/// <summary>
		/// Validate this object before saving it to the database. Validations
		/// are implemented on all properties.
		/// </summary>
		/// <returns>ReturnStatus entity object</returns>
		public override ReturnStatus Validate()
		{
			returnStatus.Clear();

			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			// Each check replaces returnStatus, and the first result that is not Success is
			// returned. The order of these calls decides which error the caller sees first.
			returnStatus = ValidateRollupRun(this.RollupRun);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			returnStatus = ValidateRollupEnd(this.RollupEnd);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			returnStatus = ValidateClosedMonth(this.ClosedMonth);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			returnStatus = ValidateRegularRowsInserted(this.RegularRowsInserted);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			returnStatus = ValidateOccasionalRowsInserted(this.OccasionalRowsInserted);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			returnStatus = ValidateIsSuccessful(this.IsSuccessful);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			returnStatus = ValidateHistory(this.History);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for RollupRun. This method implements all business rules  
		/// and validations for the RollupRun. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateRollupRun(DateTime value)
		{
			ReturnStatus returnStatus = RollupLogBase.ValidateRollupRun(value);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for RollupEnd. This method implements all business rules  
		/// and validations for the RollupEnd. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateRollupEnd(DateTime value)
		{
			ReturnStatus returnStatus = RollupLogBase.ValidateRollupEnd(value);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for ClosedMonth. This method implements all business rules  
		/// and validations for the ClosedMonth. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateClosedMonth(DateTime value)
		{
			ReturnStatus returnStatus = RollupLogBase.ValidateClosedMonth(value);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for RegularRowsInserted. This method implements all business rules  
		/// and validations for the RegularRowsInserted. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateRegularRowsInserted(int value)
		{
			ReturnStatus returnStatus = RollupLogBase.ValidateRegularRowsInserted(value);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for OccasionalRowsInserted. This method implements all business rules  
		/// and validations for the OccasionalRowsInserted. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateOccasionalRowsInserted(int value)
		{
			ReturnStatus returnStatus = RollupLogBase.ValidateOccasionalRowsInserted(value);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for IsSuccessful. This method implements all business rules  
		/// and validations for the IsSuccessful. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateIsSuccessful(bool value)
		{
			ReturnStatus returnStatus = RollupLogBase.ValidateIsSuccessful(value);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for History. This method implements all business rules  
		/// and validations for the History. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateHistory(string value)
		{
			ReturnStatus returnStatus = RollupLogBase.ValidateHistory(value);	
			return returnStatus;
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Returns true if the month (a date with arbitrary day part) is after the
		/// closed month (also a date). This is to say that the specified month
		/// has not been closed out yet. 
		/// </summary>
		/// <param name="MM">Two digit Month</param>
		/// <param name="YY">Four digit Year</param>
		/// <returns>Bool</returns>
		public static bool IsMonthEditable(int MM, int YY) 
		{
			// This is true when the first day of the given month is strictly after the closed
			// month. If the closed month is 4 of some year, month 5 of that year gives true and
			// month 4 gives false. If no closed month is stored, GetClosedMonth returns
			// DateTime.MinValue, so every month gives true. The DateTime constructor throws
			// ArgumentOutOfRangeException when MM is outside 1 to 12.
			return IsClosedMonth(new DateTime(YY, MM, 1), RollupLog.GetClosedMonth()); 
		}

		/// <summary>
		/// Returns the day the the month was closed.
		/// </summary>
		/// <returns>
		/// DateTime 
		/// </returns>
		public static DateTime GetClosedMonth()
		{
			// This is query text run with CommandType.Text, not a connection string.
			const string connectionString = "VtkClosedMonthQuery";

			int intMonth = 0; 
			int intYear = 0;

			// Create a SqlCommand for the query and set the proper command type.
			SqlCommand myCommand = new SqlCommand();
			myCommand.CommandText = connectionString;
			myCommand.CommandType = CommandType.Text;

			// Execute the query and retrieve the data into a collection.
			NameObjectCollection myCol = ApplicationConnection.ExecuteReader(myCommand);
			// The result holds one collection per row. Only the first row is read, and further
			// rows are ignored.
			if (myCol.Count > 0)
			{
				NameObjectCollection myCol1 = (NameObjectCollection)myCol.Get(0);
				if (myCol1.Count > 0)
				{
					// These unboxing casts need both columns to hold int values; a null or any
					// other type throws InvalidCastException.
					intMonth = (int)myCol1.Get("Column1");
					intYear = (int)myCol1.Get("Column2");
				}
				myCol1.Dispose();
			}
			myCol.Dispose();

			// A zero month or year, including the case of no row at all, maps to DateTime.MinValue
			// rather than an invalid date.
			if (intMonth == 0 || intYear == 0)
				return DateTime.MinValue;

			// The day is fixed to 1 so the result compares at month granularity.
			return new DateTime(intYear, intMonth, 1);
		}

		/// <summary>
		/// GetQuickList fills and returns a DataSet with a basic list of all 
		/// the rollups specified by the id This list has fewer attributes then the list returned by GetList.
		/// </summary>
		/// <returns>DataSet containing quick list of properties</returns>
		public static DataSet GetQuickList(int idValue)
		{
			string sql = "Select Id As ID, RollupRun As RollupRun, " + 
							"RollupEnd As RollupEnd, " + 
							"ClosedMonth As ClosedMonth, " + 
							"RegularRowsInserted As RegularRowsInserted, " + 
							"OccasionalRowsInserted As OccasionalRowsInserted, " + 
							"IsSuccessful As IsSuccessful, " + 
							"History As History, " + 
							"Ver As Version " + 
							"FROM  " + RollupLogMsSqlSrv.tableName + " WHERE Id = '" + 
							idValue + "' ";

			return ApplicationConnection.ExecuteQuery(sql, "RollupLogList");
		}
		#endregion

		#region Helper methods
		/// <summary>
		/// Returns true if the month (a date with arbitrary day part) is after the
		/// closed month (also a date). 
		/// </summary>
		/// <param name="MMYY"></param>
		/// <param name="CompareMMYY"></param>
		/// <returns></returns>
		public static bool IsClosedMonth(DateTime MMYY, DateTime CompareMMYY)
		{
			// The comparison is strict, so the same date gives false. If MMYY has a day after 1
			// and CompareMMYY is the first of that same month, the result is true.
			return MMYY > CompareMMYY;
		}
		#endregion
		/// <summary>
		/// Sets the version of the current object. This is needed
		/// for the occasional movement.
		/// </summary>
		/// <param name="version"></param>
		internal void SetVersion(int version)
		{
			this.version = version;
		}
	} //end of Class RollupLog
} //end of namespace Welneria.Vtk.Kernel.Data.SystemTables 
