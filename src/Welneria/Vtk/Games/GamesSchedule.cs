using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.Games
{
	/// <summary>
	/// Represents a GamesSchedule.
	/// </summary>
	public class GamesSchedule : GamesScheduleBase
	{
		/// <summary>
		/// Id constructor:  Creates a new instance of the GamesSchedule class for the given ID, and loads all the data for that record.
		/// </summary>
		/// <param name="id">The id of the GamesSchedule to be instantiated.</param>
		public GamesSchedule(int id) : base(id)
		{
		}

		/// <summary>
		/// Id constructor:  Creates a new instance of the GamesSchedule class for the given ID, and loads all the data for that record.
		/// </summary>
		/// <param name="id">The id of the GamesSchedule to be instantiated.</param>
		/// <param name="appCon">An open database connection object associated with this object..</param>
		public GamesSchedule(int id, ApplicationConnection appCon) : base(id, appCon)
		{
		}

		/// <summary>
		/// Null constructor:  Default constructor for the GamesSchedule class.
		/// </summary>
		/// <param name="appCon">An open database connection object to be associated with this object.</param>
		public GamesSchedule(ApplicationConnection appCon) : base(appCon)
		{
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public GamesSchedule() : base()
		{
		}

		/// <summary>
		/// Creates a new blank record with defaults..
		/// </summary>
		/// <param name="appCon">An open database connection object to be associated with this object.</param>
		/// <returns>An instance of GamesSchedule loaded with a new record with defaults.</returns>
		public static GamesSchedule AddRecord(ApplicationConnection appCon)
		{
			GamesSchedule instance = new GamesSchedule(appCon);
			instance.FillDataNew();
			return instance;
		}

		/// <summary>
		/// Static method to insert a new GamesSchedule record with the values specified by the parameters.
		/// </summary>
		/// <param name="HostStationId">Id of the Institution hosting the games.</param>
		/// <param name="GameTypeId">Id of the Game type.</param>
		/// <param name="StartDate">Start date range for game registrations.</param>
		/// <param name="EndDate">End date range for game registrations.</param>
		/// <returns>Id for the newly added record.</returns>
		public static int AddRecord(int HostStationId, int GameTypeId, DateTime StartDate, DateTime EndDate)
		{
			// This overload builds the record without an ApplicationConnection and opens its own
			// SqlConnection from the configured string below.
			GamesSchedule gameSchedule = new GamesSchedule();
			gameSchedule.FillDataNew();
			gameSchedule.HostStationFk = HostStationId;
			gameSchedule.GameTypeFk = GameTypeId;
			gameSchedule.StartDate = StartDate;
			gameSchedule.EndDate = EndDate;
			// Validation runs before any connection is opened, so invalid data throws without
			// reaching the database.
			ReturnStatus tmpStatus = gameSchedule.Validate();
			if (tmpStatus.Status != ReturnStatusIndicator.Success)
				throw new Exception("The Games Schedule data is not valid.");
			
			SqlConnection conn = new SqlConnection(ApplicationConnection.GetConnectionString());
			SqlCommand cmd = new SqlCommand("spI_VtkGamesSchedule", conn);
			cmd.CommandType = CommandType.StoredProcedure;
			
			// @Id is an output parameter; the procedure fills it with the new row's id, which is
			// returned to the caller.
			SqlParameter param = cmd.Parameters.Add("@Id", SqlDbType.Int);
			param.Direction = ParameterDirection.Output;

			param = cmd.Parameters.Add("@HostStationFK", SqlDbType.Int);
			param.Direction = ParameterDirection.Input;
			param.Value = gameSchedule.HostStationFk;
			
			param = cmd.Parameters.Add("@GameTypeFK", SqlDbType.Int);
			param.Direction = ParameterDirection.Input;
			param.Value = gameSchedule.GameTypeFk;
			
			param = cmd.Parameters.Add("@StartDate", SqlDbType.DateTime);
			param.Direction = ParameterDirection.Input;
			param.Value = gameSchedule.StartDate;
			
			param = cmd.Parameters.Add("@EndDate", SqlDbType.DateTime);
			param.Direction = ParameterDirection.Input;
			param.Value = gameSchedule.EndDate;
			
			param = cmd.Parameters.Add("@Ver", SqlDbType.Int);
			param.Direction = ParameterDirection.Input;
			// New records always start at version 1.
			param.Value = 1;			
			
			// Create the RETURN_STATUS parameter with Direction set to ReturnValue to
			// create the command from the stored procedure
			param = cmd.Parameters.Add("RETURN_STATUS", SqlDbType.VarChar, 50);
			param.Direction = ParameterDirection.ReturnValue;
			conn.Open();
			cmd.ExecuteNonQuery();
			// Both results are read before the connection is closed; the failure check runs only
			// after it is closed and disposed.
			int newId = Convert.ToInt32(cmd.Parameters["@Id"].Value);
			// The procedure's return value is read as a flag: a value that converts to true makes
			// the method throw instead of returning the id.
			bool failed = Convert.ToBoolean(cmd.Parameters["RETURN_STATUS"].Value);
			conn.Close();
			conn.Dispose();
			
			if(failed)
				throw new Exception("There was an error inserting the Games Schedule.");
			
			return newId;
		}

		/// <summary>
		/// Static method to update a GamesSchedule record, given the specified GamesSchedule class instance.
		/// </summary>
		/// <returns>int - numbers of records affected.</returns>
		public static int UpdateRecord(GamesSchedule GameSchedule)
		{
			// Stays 0 when validation fails, so an invalid record yields zero rows affected rather
			// than an exception, unlike the insert.
			int retVal = 0;
			
			ReturnStatus tmpStatus = GameSchedule.Validate();
			if (tmpStatus.Status == ReturnStatusIndicator.Success)
			{
				// The command only supplies a parameter collection; ExecuteNonQuery clones each
				// parameter onto its own command before running the procedure.
				SqlParameterCollection prams = new SqlCommand().Parameters; 
				SqlParameter param = prams.Add("@Id", SqlDbType.Int);
				param.Direction = ParameterDirection.Input;
				param.Value = GameSchedule.ID;
			
				param = prams.Add("@HostStationFK", SqlDbType.Int);
				param.Direction = ParameterDirection.Input;
				param.Value = GameSchedule.HostStationFk;
			
				param = prams.Add("@GameTypeFK", SqlDbType.Int);
				param.Direction = ParameterDirection.Input;
				param.Value = GameSchedule.GameTypeFk;
			
				param = prams.Add("@StartDate", SqlDbType.DateTime);
				param.Direction = ParameterDirection.Input;
				param.Value = GameSchedule.StartDate;
			
				param = prams.Add("@EndDate", SqlDbType.DateTime);
				param.Direction = ParameterDirection.Input;
				param.Value = GameSchedule.EndDate;
			
				param = prams.Add("@Ver", SqlDbType.Int);
				param.Direction = ParameterDirection.Input;
				// The update sends the version held by this instance, whereas the insert always
				// sends 1.
				param.Value = GameSchedule.Version;			

				retVal = ApplicationConnection.ExecuteNonQuery("spU_VtkGamesSchedule", prams);
			}			
			return retVal;
		}




		/// <summary>
		/// Static method to delete a record by giving the gameScheduleId.
		/// </summary>
		/// <param name="GameScheduleId">the id of the GameScheduleId which will be deleted.</param>
		/// <returns>int - numbers of records affected.</returns>
		public static int DeleteRecord(int GameScheduleId) 
		{
			// The single parameter overload of ExecuteNonQuery runs the procedure and returns the
			// affected-row count it reports.
			SqlParameter param = new SqlParameter("@Id", SqlDbType.Int);
			param.Value = GameScheduleId;

			return ApplicationConnection.ExecuteNonQuery("spD_VtkGamesSchedule", param);
		}

		/// <summary>
		/// Validate data in the current instance.
		/// </summary>
		/// <returns>ReturnStatus object indicating success or failure with messages if applicable.</returns>
		public override ReturnStatus Validate()
		{
			// The checks run in order and stop at the first failure, so the returned status
			// carries only that check's messages; a bad host station means the dates are not
			// checked.
			returnStatus.Clear();
			
			if(returnStatus.Status == ReturnStatusIndicator.Success)
				returnStatus = ValidateHostStationFk(this.HostStationFk, this.appCon);
			
			if(returnStatus.Status == ReturnStatusIndicator.Success)
				returnStatus = ValidateGameTypeFk(this.GameTypeFk, this.appCon);
			
			if(returnStatus.Status == ReturnStatusIndicator.Success)
				returnStatus = ValidateStartDate(this.StartDate);
			
			if(returnStatus.Status == ReturnStatusIndicator.Success)
				returnStatus = ValidateEndDate(this.EndDate);
			return returnStatus;
		}
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <param name="appCon"> Database Connection.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateHostStationFk(int value, ApplicationConnection appCon)
		{
			ReturnStatus localStatus = GamesScheduleBase.ValidateHostStationFk(value, appCon);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <param name="appCon"> Database Connection.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateGameTypeFk(int value, ApplicationConnection appCon)
		{
			ReturnStatus localStatus = GamesScheduleBase.ValidateGameTypeFk(value, appCon);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateStartDate(DateTime value)
		{
			ReturnStatus localStatus = GamesScheduleBase.ValidateStartDate(value);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateEndDate(DateTime value)
		{
			ReturnStatus localStatus = GamesScheduleBase.ValidateEndDate(value);
			return localStatus;
		}			

		//----------------Query List Methods--------------------
		/// <summary>
		/// Gets all records as a dataset.
		/// </summary>
		/// <param name="idValue">optional WHERE parameter for querying by ID.</param>
		/// <returns>A dataset containing GamesSchedule records.</returns>
		public static DataSet GetQuickList(int idValue)
		{
			// The inner joins leave out any schedule whose game type or host institution row
			// cannot be matched.
			string sqlQuickList = "Select " +
				" VGS.Id As ID, " +
				" VI.NameOfInstitution As HostInstitutionName, " +
				" VGS.HostStationFk As HostStationFk, " +
				" VGT.Name As Name, " +
				" VGT.Code As Code, " +
				" VGS.GameTypeFk As GameTypeFk, " +
				" VGS.StartDate As StartDate, " +
				" VGS.EndDate As EndDate, " +
				" VGS.Ver As Version " +
				"FROM " + GamesScheduleMsSqlSrv.tableName + " VGS INNER JOIN VtkGameType VGT ON VGS.GAmeTypeFk = VGT.Id INNER JOIN VtkInstitutions VI ON VGS.HostStationFK = VI.Id";
			StringBuilder sqlBuilder = new StringBuilder(sqlQuickList);
			
			// Zero returns every schedule; any other value limits the list to that schedule id.
			if(idValue != 0)
				sqlBuilder.Append(" WHERE VGS.Id = '" + idValue + "' ");
			return ApplicationConnection.ExecuteQuery(sqlBuilder.ToString(), "GamesScheduleList");
		}

		public static DataSet GetQuickList()
		{
			return GetQuickList(0);
		}

		/// <summary>
		/// Gets all records with the game schedule ID passed in.
		/// </summary>
		/// <param name="GameScheduleId">Game schedule (instance) ID.</param>
		public static DataSet GetQuickListByGameScheduleId(int GameScheduleId)
		{
			SqlParameter sqlParam = new SqlParameter("@GameScheduleId", SqlDbType.Int);
			sqlParam.Value = GameScheduleId;

			// The four filter methods call the same stored procedure with a single parameter; only
			// the parameter's name tells it which filter applies.
			return GetQuickList(sqlParam);
		}

		/// <summary>
		/// Gets all records with the Institution ID passed in.
		/// </summary>
		/// <param name="StationId">Institution ID</param>
		public static DataSet GetQuickListByInstitutionId(int StationId)
		{
			SqlParameter sqlParam = new SqlParameter("@InstitutionId", SqlDbType.Int);
			sqlParam.Value = StationId;

			return GetQuickList(sqlParam);
		}

		/// <summary>
		/// Gets all records with the game type ID passed in.
		/// </summary>
		/// <param name="GamesTypeId">Game type ID</param>
		public static DataSet GetQuickListByGamesTypeId(int GamesTypeId)
		{
			SqlParameter sqlParam = new SqlParameter("@GamesTypeId", SqlDbType.Int);
			sqlParam.Value = GamesTypeId;

			return GetQuickList(sqlParam);
		}

		/// <summary>
		/// Gets all records for the given Host Institution Id.
		/// </summary>
		/// <param name="HostInstitutionId">The Id of the host Institution.</param>
		/// <returns>List of Game Schedules for the given Host Institution Id.</returns>
		public static DataSet GetQuickListByHostInstitutionId(int HostInstitutionId)
		{
			SqlParameter sqlParam = new SqlParameter("@HostInstitutionId", SqlDbType.Int);
			sqlParam.Value = HostInstitutionId;

			return GetQuickList(sqlParam);
		}

		/// <summary>
		/// Gets all records matching the given parameter as a dataset.
		/// </summary>
		/// <param name="sqlParam">Parameter passed to the stored procedure to filter the list.</param>
		/// <returns>A dataset containing GamesSchedule records.</returns>
		public static DataSet GetQuickList(SqlParameter sqlParam)
		{
			SqlConnection conn = new SqlConnection(ApplicationConnection.GetConnectionString());
			SqlCommand cmd = new SqlCommand("spS_GamesListByInstitutionId_GamesTypeId_HostInstitutionId_GameScheduleId", conn);
			cmd.CommandType = CommandType.StoredProcedure;
			// A SqlParameter can belong to only one parameter collection, so each caller must pass
			// one not already added elsewhere; the wrappers above build a fresh one per call.
			cmd.Parameters.Add(sqlParam);
			return ApplicationConnection.ExecuteQuery(cmd, "GamesList");
		}

		/// <summary>
		/// Sets the version, if that is needed when returning from a SP.
		/// </summary>
		/// <param name="version">The current version.</param>
		internal void SetVersion(int version)
		{
			// Internal, so only code in this assembly can overwrite the version.
			this.version = version;
		}

	}
}
