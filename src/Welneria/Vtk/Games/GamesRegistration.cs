using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.Games
{
	/// <summary>
	/// Represents a GamesRegistration.
	/// </summary>
	public class GamesRegistration : GamesRegistrationBase
	{
		/// <summary>
		/// Id constructor:  Creates a new instance of the GamesRegistration class for the given ID, and loads all the data for that record.
		/// </summary>
		/// <param name="id">The id of the GamesRegistration to be instantiated.</param>
		/// <param name="appCon">An open database connection object associated with this object..</param>
		public GamesRegistration(int id, ApplicationConnection appCon) : base(id, appCon)
		{
		}

		/// <summary>
		/// Null constructor:  Default constructor for the GamesRegistration class.
		/// </summary>
		/// <param name="appCon">An open database connection object to be associated with this object.</param>
		private GamesRegistration(ApplicationConnection appCon) : base(appCon)
		{
		}


		/// <summary>
		/// Creates a new blank record with defaults..
		/// </summary>
		/// <param name="appCon">An open database connection object to be associated with this object.</param>
		/// <returns>An instance of GamesRegistration loaded with a new record with defaults.</returns>
		public static GamesRegistration AddRecord(ApplicationConnection appCon)
		{
			// The null constructor is private, so this factory is the only way outside the class
			// to get a new record. FillDataNew loads the defaults first.
			GamesRegistration instance = new GamesRegistration(appCon);
			instance.FillDataNew();
			return instance;
		}


		/// <summary>
		/// Validate data in the current instance.
		/// </summary>
		/// <returns>ReturnStatus object indicating success or failure with messages if applicable.</returns>
		public override ReturnStatus Validate()
		{
			// Clearing first keeps an earlier failure from carrying over. The checks run in the
			// order written, and each runs only while the status is still Success. The first
			// failing field stops the chain and its message is returned, so later fields such as
			// EndDate go unchecked.
			this.returnStatus.Clear();
			
			// The four Id checks receive appCon. The checks after them look at the value alone.
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateStationProfilesId(this.StationProfilesId, this.appCon);
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateVAEmployeeStatusId(this.VAEmployeeStatusId, this.appCon);
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateGameScheduleId(this.GameScheduleId, this.appCon);
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateShirtSizeId(this.ShirtSizeId, this.appCon);
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateTransportationStatus(this.TransportationStatus);
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateTransportationStation(this.TransportationStation);
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateLodgingCode(this.LodgingCode);
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateFirstTimeParticipant(this.FirstTimeParticipant);
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateStartDate(this.StartDate);
			
			// StartDate and EndDate are each validated on their own. Nothing in this method
			// compares the two dates.
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateEndDate(this.EndDate);
			return this.returnStatus;
		}
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <param name="appCon"> Database Connection.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateStationProfilesId(int value, ApplicationConnection appCon)
		{
			ReturnStatus localStatus = GamesRegistrationBase.ValidateStationProfilesId(value, appCon);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <param name="appCon"> Database Connection.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateVAEmployeeStatusId(int value, ApplicationConnection appCon)
		{
			ReturnStatus localStatus = GamesRegistrationBase.ValidateVAEmployeeStatusId(value, appCon);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <param name="appCon"> Database Connection.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateGameScheduleId(int value, ApplicationConnection appCon)
		{
			ReturnStatus localStatus = GamesRegistrationBase.ValidateGameScheduleId(value, appCon);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <param name="appCon"> Database Connection.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateShirtSizeId(int value, ApplicationConnection appCon)
		{
			ReturnStatus localStatus = GamesRegistrationBase.ValidateShirtSizeId(value, appCon);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateTransportationStatus(bool value)
		{
			ReturnStatus localStatus = GamesRegistrationBase.ValidateTransportationStatus(value);
			return localStatus;
		}						
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateTransportationStation(string value)
		{
			ReturnStatus localStatus = GamesRegistrationBase.ValidateTransportationStation(value);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateLodgingCode(string value)
		{
			ReturnStatus localStatus = GamesRegistrationBase.ValidateLodgingCode(value);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateFirstTimeParticipant(bool value)
		{
			ReturnStatus localStatus = GamesRegistrationBase.ValidateFirstTimeParticipant(value);
			return localStatus;
		}						
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateStartDate(DateTime value)
		{
			ReturnStatus localStatus = GamesRegistrationBase.ValidateStartDate(value);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateEndDate(DateTime value)
		{
			ReturnStatus localStatus = GamesRegistrationBase.ValidateEndDate(value);
			return localStatus;
		}			

		//----------------Query List Methods--------------------
		/// <summary>
		/// Gets all records as a dataset.
		/// </summary>
		/// <param name="idValue">optional WHERE parameter for querying by ID.</param>
		/// <returns>A dataset containing GamesRegistration records.</returns>
		public static DataSet GetQuickList(int idValue)
		{
			// The aliases rename the FK columns to the property names. For example,
			// VolunteerStationProfilesFK becomes StationProfilesId, so the DataSet columns match
			// the object's members. The table name comes from GamesRegistrationMsSqlSrv.tableName.
			string sqlQuickList = "Select " +
			" Id As ID, " +
			" VolunteerStationProfilesFK As StationProfilesId, " +
			" VAEmployeeStatusFK As VAEmployeeStatusId, " +
			" GameScheduleFK As GameScheduleId, " +
			" ShirtSizeFK As ShirtSizeId, " +
			" TransportationStatus As TransportationStatus, " +
			" TransportationStation As TransportationStation, " +
			" LodgingCode As LodgingCode, " +
			" FirstTimeParticipant As FirstTimeParticipant, " +
			" StartDate As StartDate, " +
			" EndDate As EndDate, " +
			" Ver As Version " +
			 "FROM " + GamesRegistrationMsSqlSrv.tableName;
			StringBuilder sqlBuilder = new StringBuilder(sqlQuickList);
			
			// An idValue of zero means no filter, and all registrations are returned. For example,
			// 12 appends " WHERE Id = '12' ".
			if(idValue != 0)
				sqlBuilder.Append(" WHERE Id = '" + idValue + "' ");
			return ApplicationConnection.ExecuteQuery(sqlBuilder.ToString(), "GamesRegistrationList");
		}


		/// <summary>
		/// Gets all records as a dataset.
		/// </summary>
		/// <returns>A dataset containing GamesRegistration records.</returns>
		public static DataSet GetQuickList()
		{
			// This is the same as asking for id zero, so it returns every row.
			return GetQuickList(0);
		}

		/// <summary>
		/// The schedule id is passed as the stored procedure's argument in the command text. For
		/// example, 12 gives "spS_GetQuickListByGamesSchedule 12". The result uses the same
		/// "GamesRegistrationList" table name as GetQuickList, so consumers can read either one the
		/// same way.
		/// </summary>
		public static DataSet GetQuickListByGameSchedule(int GamesScheduleId)
		{
			return ApplicationConnection.ExecuteQuery("spS_GetQuickListByGamesSchedule " + GamesScheduleId, "GamesRegistrationList");
		}

		/// <summary>
		/// Checks if the specified player is registered for the specified games schedule.  If so, the id of the game registration is returned.  Otherwise, zero is returned.
		/// </summary>
		/// <param name="GamesScheduleId">Id of the games schedule to check.</param>
		/// <param name="VolunteerStationProfileId">Id of the volunteer station profile to check.</param>
		public static int FindGamesRegistrationId(int GamesScheduleId, int VolunteerStationProfileId)
		{
			// The arguments are in order: schedule id, then volunteer station profile id. For
			// example, 5 and 9 give "spS_FindGamesRegistrationId 5, 9". Swapping them changes
			// which registration is looked up.
			DataSet ds = ApplicationConnection.ExecuteQuery("spS_FindGamesRegistrationId " + GamesScheduleId.ToString() + ", " + VolunteerStationProfileId.ToString(), "GamesRegistration");
			// When several rows come back, only the first row's ID is used. The direct (int) cast
			// needs the ID column to be a non-null int.
			if(ds.Tables["GamesRegistration"].Rows.Count >= 1)
			{
				return (int) ds.Tables["GamesRegistration"].Rows[0]["ID"];
			}
			// Zero signals that no registration was found. Callers must treat zero as "none", not
			// as an id.
			return 0;
		}

		/// <summary>
		/// Sets the version, if that is needed when returning from a SP.
		/// </summary>
		/// <param name="version">The current version.</param>
		internal void SetVersion(int version)
		{
			this.version = version;
		}


	}
}
