/*
 * Wraps a combination-assignment record that ties a station profile to an organization, a workday
 * schedule and a benefiting service, and adds cross-table validation, code generation on save and
 * list queries. AddRecord creates a new record through FillDataNew and sets its station profile;
 * callers fill the other ids, then call Validate and Save. Validate runs the base field checks in
 * a fixed order and ends with ValidateRelations, which loads the related Service, ScheduleWorkday,
 * StationProfile and Organization objects. Save rebuilds CombinationCode from the three related
 * codes through GetComboCode before the base save runs. The static list methods build
 * stored-procedure calls as text and run them through ApplicationConnection.
 */
#region Using

using System.Data.SqlTypes;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Data;
using Welneria.Vtk.Kernel.Common;

using Welneria.Vtk.Common;
using Welneria.Vtk.Kernel;

using Welneria.Vtk.DataClasses;

#endregion

namespace Welneria.Vtk.TimeKeeping
{
	public class CombinationAssignment : Welneria.Vtk.DataClasses.CombinationAssignmentBase
	{
		public CombinationAssignment(int id, ApplicationConnection appCon)
			: base(id, appCon) {}

		/// <summary>
		/// Private, so within this class new records are created only through AddRecord.
		/// </summary>
		private CombinationAssignment(ApplicationConnection  appCon)
			: base(appCon) {}

		public static CombinationAssignment AddRecord(int stationProfileId, ApplicationConnection  appCon)
		{
			// The object starts out as a new record: FillDataNew prepares it, and only the station
			// profile id is set here; the organization, schedule and service ids are left for the
			// caller.
			CombinationAssignment   reference = new CombinationAssignment(appCon);

			reference.FillDataNew();

			reference.StationProfileId = stationProfileId;

			return reference;
		}

		public override ReturnStatus Validate()
		{
			// The checks below form a chain: each one runs only while the previous result has
			// Status 0. The first failure is returned and every later check, including
			// ValidateRelations, is skipped.
			returnStatus.Clear();

			if (returnStatus.Status == 0) returnStatus = ValidateStationProfileId(this.StationProfileId, appCon);
			if (returnStatus.Status == 0) returnStatus = ValidateOrganizationId(this.OrganizationId, appCon);
			if (returnStatus.Status == 0) returnStatus = ValidateWorkdayScheduleId(this.WorkdayScheduleId, appCon);
			if (returnStatus.Status == 0) returnStatus = ValidateBenefitingServiceId(this.BenefitingServiceId, appCon);
			if (returnStatus.Status == 0) returnStatus = ValidateCombinationCode(this.CombinationCode);
			if (returnStatus.Status == 0) returnStatus = ValidateIsInactive(this.IsInactive);
			// Runs last, so it only sees records whose individual ids already passed the base
			// validators, and it is the step that loads the related objects from their tables.
			if (returnStatus.Status == 0) returnStatus = ValidateRelations();

			return returnStatus;
		}

		//		These errors affect validations that deal with objects in multiple tables.
		public ReturnStatus ValidateRelations()
		{
			// A fresh local status, separate from the instance field that Validate uses; when
			// every check below passes, it is returned with no error set.
			ReturnStatus	returnStatus	= new ReturnStatus();

			returnStatus.ClassName			= "CombinationAssignment";
			returnStatus.PropertyName		= "[Relations Check]";

			Service				service			 = new Service(this.benefitingServiceId, this.appCon);
			string				serviceCode		 = service.Code;
			// The workday schedule is loaded by id alone, without the connection passed to Service
			// and the other lookups.
			string				workdaysCode	 = new ScheduleWorkday(this.workdayScheduleId).Code;

			// The rule applies only to service code "135A". Example: service "135A" with workday
			// code "X" fails with "(Workday Code Entered: X)"; with "R" it passes; any other
			// service code skips the check.
			if (serviceCode == "135A" && workdaysCode != "R" && workdaysCode != "D" && workdaysCode != "H" && workdaysCode != "A")
			{
				returnStatus.Status = ReturnStatusIndicator.Error;
				returnStatus.ErrorText	= "Service Code '135A' must be paired with a Workday Schedule code of 'R', 'D', 'H' or 'A'. (Workday Code Entered: " + workdaysCode + ")";

				return returnStatus;
			}

			// The station profile is loaded only after the service/workday check passes, because
			// the two scope checks below compare against its StationId.
			StationProfile			stationProfile		= new StationProfile(this.StationProfileId, appCon);
			Organization			organization;

			// A service whose Scope is "L" must belong to the same station as this record's
			// station profile; any other Scope value skips the comparison.
			if (service.Scope == "L" && service.StationId != stationProfile.StationId)
			{
				returnStatus.Status = ReturnStatusIndicator.Error;
				returnStatus.ErrorText	= "Current station is not associated with the local service code entered." + "\r\n" + " (Invalid Code / StationId: " + service.Code  + " / " + stationProfile.StationId + ")";

				return returnStatus;
			}

			organization			= new Organization(this.organizationId, this.appCon);

			// The inactive check comes before the organization scope check, so an inactive
			// organization is reported even if its station also differs.
			if (organization.IsInactive)
			{
				returnStatus.Status = ReturnStatusIndicator.Error;
				returnStatus.ErrorText	= "Only active organizations are allowed. (Organization: " + organization.OrganizationName + " (ID: " + this.organizationId.ToString() + ") is inactive)";

				return returnStatus;
			}

			// Same station comparison as for the service, applied to an organization whose Scope
			// is "L".
			if (organization.Scope == "L" && organization.StationId != stationProfile.StationId)
			{
				returnStatus.Status = ReturnStatusIndicator.Error;
				returnStatus.ErrorText	= "Current station is not associated with the local organization code entered." + "\r\n" + " (Invalid Code / StationId: " +  organization.Code  + " / " + stationProfile.StationId + ")";
				
				return returnStatus;
			}

			return returnStatus;
		}


		/// <summary>
		/// Each of these static validators hides the base version with new, forwards to it and
		/// returns its result as is, so Validate's calls resolve here.
		/// </summary>
		public static new ReturnStatus ValidateStationProfileId(int value, ApplicationConnection appCon)
		{
			ReturnStatus				returnStatus		= CombinationAssignmentBase.ValidateStationProfileId(value, appCon);

			return returnStatus;
		}

		public static new ReturnStatus ValidateOrganizationId(int value, ApplicationConnection appCon)
		{
			ReturnStatus				returnStatus		= CombinationAssignmentBase.ValidateOrganizationId(value, appCon);

			return returnStatus;
		}

		public static new ReturnStatus ValidateWorkdayScheduleId(int value, ApplicationConnection appCon)
		{
			ReturnStatus				returnStatus		= CombinationAssignmentBase.ValidateWorkdayScheduleId(value, appCon);

			return returnStatus;
		}

		public static new ReturnStatus ValidateBenefitingServiceId(int value, ApplicationConnection appCon)
		{
			ReturnStatus				returnStatus		= CombinationAssignmentBase.ValidateBenefitingServiceId(value, appCon);

			return returnStatus;
		}

		public static new ReturnStatus ValidateCombinationCode(string value)
		{
			ReturnStatus				returnStatus		= CombinationAssignmentBase.ValidateCombinationCode(value);

			return returnStatus;
		}

		public static new ReturnStatus ValidateIsInactive(bool value)
		{
			ReturnStatus				returnStatus		= CombinationAssignmentBase.ValidateIsInactive(value);

			return returnStatus;
		}

		public override ReturnStatus Save()
		{
			// The combination code is always recomputed from the current organization, schedule
			// and service ids, overwriting any value set on the property. Deleted records skip the
			// lookup and are saved with their existing code.
			if (!this.isDeleted) CombinationCode		= GetComboCode(OrganizationId, WorkdayScheduleId, BenefitingServiceId, appCon);

			return base.Save();
		}

		public static DataSet GetQuickList(int volId, int stationId)
		{
			// The procedure takes the volunteer and station ids; the Active/InActive variants
			// below add a third argument of 1 or 0, and this one leaves it off.
			string				sql			=	"spS_CombinationAssignments_GetQuickLists " + volId.ToString() + ", " + stationId.ToString();

			return ApplicationConnection.ExecuteQuery(sql, "CombinationAssignmentList");
		}

		public static DataSet GetActiveQuickList(int volId, int stationId)
		{
			string				sql			=	"spS_CombinationAssignments_GetQuickLists " + volId.ToString() + ", " + stationId.ToString() + ", 1";

			return ApplicationConnection.ExecuteQuery(sql, "CombinationAssignmentList");
		}

		public static Welneria.Fennodex.Utility.NameObjectCollection GetActiveQuickDRList(int volId, int stationId)
		{

			// Same call as GetActiveQuickList, but it returns
			// ApplicationConnection.ExecuteReader's NameObjectCollection instead of a DataSet; the
			// command carries only the text.
			SqlCommand	cmd	= new SqlCommand();
			string sql			=	"spS_CombinationAssignments_GetQuickLists " + volId.ToString() + ", " + stationId.ToString() + ", 1";

			cmd.CommandText		= sql;
			cmd.CommandType		= System.Data.CommandType.Text;
			return ApplicationConnection.ExecuteReader(cmd);
		}

		
		public static DataSet GetInActiveQuickList(int volId, int stationId)
		{
			string				sql			=	"spS_CombinationAssignments_GetQuickLists " +  volId.ToString() + ", " + stationId.ToString() + ", 0 ";

			return ApplicationConnection.ExecuteQuery(sql, "CombinationAssignmentList");
		}

		public static DataSet GetQuickListForGames(int volId, int stationId)
		{
			string				sql			=	"spS_CombinationAssignments_GetQuickListForGames " + volId.ToString() + ", " + stationId.ToString();

			return ApplicationConnection.ExecuteQuery(sql, "CombinationAssignmentList");
		}

		public static DataSet GetActiveQuickListForGames(int volId, int stationId)
		{
			string				sql			=	"spS_CombinationAssignments_GetQuickListForGames " + volId.ToString() + ", " + stationId.ToString() + ", 1";

			return ApplicationConnection.ExecuteQuery(sql, "CombinationAssignmentList");
		}

		public static DataSet GetInActiveQuickListForGames(int volId, int stationId)
		{
			string				sql			=	"spS_CombinationAssignments_GetQuickListForGames " +  volId.ToString() + ", " + stationId.ToString() + ", 0";

			return ApplicationConnection.ExecuteQuery(sql, "CombinationAssignmentList");
		}

		public static DataSet GetQuickListForGames(int volId, int stationId, string GamesCode)
		{
			// NULL fills the third procedure argument so the games code lands in the fourth
			// position; the Active/InActive overloads put 1 or 0 there.
			string				sql			=	"spS_CombinationAssignments_GetQuickListForGames " + volId.ToString() + ", " + stationId.ToString() + ", NULL, " + QuoteSqlString(GamesCode);

			return ApplicationConnection.ExecuteQuery(sql, "CombinationAssignmentList");
		}

		public static DataSet GetActiveQuickListForGames(int volId, int stationId, string GamesCode)
		{
			string				sql			=	"spS_CombinationAssignments_GetQuickListForGames " + volId.ToString() + ", " + stationId.ToString() + ", 1, " + QuoteSqlString(GamesCode);

			return ApplicationConnection.ExecuteQuery(sql, "CombinationAssignmentList");
		}

		public static DataSet GetInActiveQuickListForGames(int volId, int stationId, string GamesCode)
		{
			string				sql			=	"spS_CombinationAssignments_GetQuickListForGames " +  volId.ToString() + ", " + stationId.ToString() + ", 0, " + QuoteSqlString(GamesCode);

			return ApplicationConnection.ExecuteQuery(sql, "CombinationAssignmentList");
		}

		/// <summary>
		/// Wraps the value in single quotes after doubling any embedded quote. Example: O'Neil
		/// becomes 'O''Neil'. A null value becomes the bare keyword NULL, with no quotes.
		/// </summary>
		private static string QuoteSqlString(string value)
		{
			if (value == null) return "NULL";

			return "'" + value.Replace("'", "''") + "'";
		}

		public static DataSet GetQuickListForAutoLogin(int volId, int stationId)
		{
			string				sql			=	"spS_CombinationAssignments_GetQuickListForAutoLogin " +  volId.ToString() + ", " + stationId.ToString();

			// Passes a count of 3 to ExecuteQueryRetry, unlike the other list methods, which call
			// ExecuteQuery.
			return ApplicationConnection.ExecuteQueryRetry	(sql, "CombinationAssignmentList", 3);
		}

		public static Welneria.Fennodex.Utility.NameObjectCollection GetQuickListDRForAutoLogin(int volId, int stationId)
		{
				string				sql			=	"spS_CombinationAssignments_GetQuickListForAutoLogin " +  volId.ToString() + ", " + stationId.ToString();

			SqlCommand	cmd	= new SqlCommand();

			cmd.CommandText		= sql;
			cmd.CommandType		= System.Data.CommandType.Text;
			return ApplicationConnection.ExecuteReader(cmd);
		}

		public static string GetComboCode(int orgId, int scheduleId, int serviceId, ApplicationConnection appCon)
		{
		SqlCommand				cmd						= new SqlCommand();
		string						orgCode;
		string						schedCode;
		string						srvCode;

		// One connection serves all three lookups; it is opened here and closed and disposed after
		// the last one.
		cmd.Connection				= new SqlConnection(appCon.ConnectString);
		cmd.Connection.Open();
		cmd.CommandText				= "SELECT Code FROM " + OrganizationMsSqlSrv.tableName + " WHERE Id = " + orgId.ToString();
		// Convert.ToString turns a null or DBNull scalar into an empty string, so an id with no
		// row falls back to a placeholder such as "<org>".
		string						val				= System.Convert.ToString(cmd.ExecuteScalar());
		orgCode						= val != "" ? val : "<org>";

			cmd.CommandText				= "SELECT Code FROM " + ScheduleWorkdayMsSqlSrv.tableName + " WHERE Id = " + scheduleId.ToString();
			val							= System.Convert.ToString(cmd.ExecuteScalar());
			schedCode					= val != "" ? val : "<sch>";

			cmd.CommandText				= "SELECT Code FROM " + ServiceMsSqlSrv.tableName + " WHERE Id = " + serviceId.ToString();
			val							= System.Convert.ToString(cmd.ExecuteScalar());
			srvCode						= val != "" ? val : "<srv>";

			cmd.Connection.Close();
			cmd.Connection.Dispose();
			cmd.Dispose();

			// Concatenated with no separators. Example: organization "A1", schedule "R" and
			// service "135A" give "A1R135A"; an unknown organization id gives "<org>R135A".
			return orgCode + schedCode + srvCode;
		}

		/// <summary>
		/// Writes the version field directly, bypassing any property logic.
		/// </summary>
		internal void SetVersion(int version)
		{
			this.version			= version;
		}

	}

}
