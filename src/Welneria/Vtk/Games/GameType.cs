using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.Games
{
	/// <summary>
	/// Represents a GameType.
	/// </summary>
	public class GameType : GameTypeBase
	{
		/// <summary>
		/// Id constructor:  Creates a new instance of the GameType class for the given ID, and loads all the data for that record.
		/// </summary>
		/// <param name="id">The id of the GameType to be instantiated.</param>
		/// <param name="appCon">An open database connection object associated with this object..</param>
		public GameType(int id, ApplicationConnection appCon) : base(id, appCon)
		{
		}

		/// <summary>
		/// Null constructor:  Default constructor for the GameType class.
		/// </summary>
		/// <param name="appCon">An open database connection object to be associated with this object.</param>
		private GameType(ApplicationConnection appCon) : base(appCon)
		{
		}


		/// <summary>
		/// Creates a new blank record with defaults..
		/// </summary>
		/// <param name="appCon">An open database connection object to be associated with this object.</param>
		/// <returns>An instance of GameType loaded with a new record with defaults.</returns>
		public static GameType AddRecord(ApplicationConnection appCon)
		{
			// The null constructor is private, so this factory is the only way outside the class
			// to get a new record. FillDataNew loads the defaults before the instance is handed
			// out.
			GameType instance = new GameType(appCon);
			instance.FillDataNew();
			return instance;
		}


		/// <summary>
		/// Validate data in the current instance.
		/// </summary>
		/// <returns>ReturnStatus object indicating success or failure with messages if applicable.</returns>
		public override ReturnStatus Validate()
		{
			// Clearing first keeps a failure left from an earlier Validate call from blocking
			// every check below. Each check runs only while the status is still Success, so the
			// first failure is the one returned.
			this.returnStatus.Clear();
			
			// Name is checked before Code. If both are illegal, only the Name message comes back.
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateName(this.Name);
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateCode(this.Code);
			return this.returnStatus;
		}
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateName(string value)
		{
			// This passes straight through to the base rule. Put extra GameType-only rules here so
			// that Validate and outside callers both pick them up.
			ReturnStatus localStatus = GameTypeBase.ValidateName(value);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateCode(string value)
		{
			ReturnStatus localStatus = GameTypeBase.ValidateCode(value);
			return localStatus;
		}			

		//----------------Query List Methods--------------------
		/// <summary>
		/// Gets all records as a dataset.
		/// </summary>
		/// <param name="idValue">optional WHERE parameter for querying by ID.</param>
		/// <returns>A dataset containing GameType records.</returns>
		public static DataSet GetQuickList(int idValue)
		{
			string sqlQuickList = "Select " +
			" Id As ID, " +
			" Name, " +
			" InstitutionFK InstitutionId, " +
			" Code, " +
			" Ver As Version " +
			 "FROM " + "VtkGameType";
			StringBuilder sqlBuilder = new StringBuilder(sqlQuickList);
			
			// An idValue of zero means no filter, and every GameType row is returned. Otherwise
			// the id is written in as a quoted literal. For example, 7 gives " WHERE Id = '7' ".
			if(idValue != 0)
				sqlBuilder.Append(" WHERE Id = '" + idValue + "' ");
			// Callers find the rows under the table name "GameTypeList" in the returned DataSet.
			return ApplicationConnection.ExecuteQuery(sqlBuilder.ToString(), "GameTypeList");
		}


		/// <summary>
		/// Gets all records as a dataset.
		/// </summary>
		/// <returns>A dataset containing GameType records.</returns>
		public static DataSet GetQuickList()
		{
			return GetQuickList(0);
		}

		/// <summary>
		/// Return the next game code for a given institution.
		/// </summary>
		/// <param name="InstitutionId">  The Institution Id for which to retrieve the next code.</param>
		/// <returns>The next game code for a given institution.</returns>
		public static int GetGameCode(int InstitutionId)
		{
			// This opens its own connection from the connection string rather than using an
			// ApplicationConnection. It is independent of any instance's connection and is closed
			// here.
			SqlConnection conn = new SqlConnection(ApplicationConnection.GetConnectionString());
			SqlCommand cmd = new SqlCommand("spS_GamesCodeByInstitutionId", conn);
			cmd.CommandType = CommandType.StoredProcedure;
        
			// Create the parameter
			SqlParameter param = cmd.Parameters.Add("@InstitutionId", SqlDbType.Int);
			param.Direction = ParameterDirection.Input;
			param.Value = InstitutionId;
        
			// Create the RETURN_STATUS parameter with Direction set to ReturnValue to
			// create the command from the stored procedure
			param = cmd.Parameters.Add("RETURN_STATUS", SqlDbType.VarChar, 4);
			param.Direction = ParameterDirection.ReturnValue;
        
			conn.Open();
			cmd.ExecuteNonQuery();
        
			// The return value is only filled in after ExecuteNonQuery has run, so this read must
			// stay after the execute.
			int ReturnStatus = Convert.ToInt32(cmd.Parameters["RETURN_STATUS"].Value);
        
			conn.Close();
			conn.Dispose();
			
			return ReturnStatus;
		}

		/// <summary>
		/// Sets the version, if that is needed when returning from a SP.
		/// </summary>
		/// <param name="version">The current version.</param>
		internal void SetVersion(int version)
		{
			// Only code in this assembly can change the version. It takes whatever value a stored
			// procedure reported.
			this.version = version;
		}


	}
}
