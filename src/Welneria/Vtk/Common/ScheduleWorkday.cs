/*
 * Extends ScheduleWorkdayBase with a validation chain and a list query. Validate clears the shared
 * status and runs the field checks in order, stopping at the first failure. Each check hands off
 * to the same-named ScheduleWorkdayBase method. New instances come only from AddRecord, which runs
 * FillDataNew on a record built without an id.
 */
namespace Welneria.Vtk.Common
{
	using System.Data;
	using Welneria.Vtk.Kernel.Common;
	using Welneria.Vtk.DataClasses;

	public class ScheduleWorkday : ScheduleWorkdayBase
	{
		public ScheduleWorkday(int id):base (id)
		{
		}

		private ScheduleWorkday():base ()
		{
		}

		public static ScheduleWorkday AddRecord()
		{
			ScheduleWorkday item = new ScheduleWorkday();
			item.FillDataNew();
			return item;
		}

		public override ReturnStatus Validate()
		{
			this.returnStatus.Clear();
			// Code is checked only while the record is new, so an existing record's Code is never
			// validated here.
			if (returnStatus.Status == ReturnStatusIndicator.Success && isNew) returnStatus = ValidateCode(this.Code);
			if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateDays(this.Days);
			if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateAppearsAs(this.AppearsAs);
			return returnStatus;
		}

		#region StaticValidateFunctions

		public static ReturnStatus ValidateCode(string value)
		{
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.ScheduleWorkdayBase.ValidateCode(value);
			return returnStatus; 
		}

		public static ReturnStatus ValidateDays(string value)
		{
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.ScheduleWorkdayBase.ValidateDays(value);
			return returnStatus; 
		}

		public static ReturnStatus ValidateAppearsAs(string value)
		{
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.ScheduleWorkdayBase.ValidateAppearsAs(value);
			return returnStatus; 
		}

		#endregion StaticValidateFunctions

		public static DataSet GetQuickList()
		{
			// Has no WHERE or ORDER BY, so every row comes back in whatever order the server
			// returns; DisplayName is AppearsAs followed by the code in parentheses.
			string cmdText = "Select Id ID, Code Code, Days Days, AppearsAs + ' (' + Code + ')' AS DisplayName, AppearsAs AppearsAs " +
				" FROM " + ScheduleWorkdayMsSqlSrv.tableName;  
			return ApplicationConnection.ExecuteQuery(cmdText, "ScheduleWorkdayList");
		}		

		internal void SetVersion(int version)
		{
			this.version = version;
		}
	}
}
