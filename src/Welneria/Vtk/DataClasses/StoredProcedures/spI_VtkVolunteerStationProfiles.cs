/*
 * Runs the spI_VtkVolunteerStationProfiles stored procedure with the values of a
 * Parameters.spI_VtkVolunteerStationProfiles object and writes the procedure's return value and
 * resulting Id back into that same object. Execute is the only public entry: it calls
 * InitializeConnection, DeclareParameters, ExecuteNonQuery and RetrieveParameters in that order
 * and stops at the first step that returns false. Each step stores its exception in the object's
 * sqlException or otherException field. Execute sets errorSource to the current stage, so
 * ErrorSource, SqlException and OtherException explain a false result. The object's SqlConnection,
 * SqlTransaction and CommandTimeOut decide which connection runs the command and whether it is
 * closed afterwards.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// Inserts one or more rows.
	 ///</summary>
	[Serializable()]
	public class spI_VtkVolunteerStationProfiles: System.IDisposable
	{
		#region "Class initialization and destruction"
		/// <summary>
		/// Closes any open connection and other database related resources.
		///</summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Empty because the connection and command exist only as locals inside Execute; no state
		/// outlives a call apart from the ConnectionString field.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing) {
			}
		}
		protected void Finalize()
		{
			this.Dispose(false);
		}
		#endregion "Class initialization and destruction"
		#region "Initialization and procedure call functions"
			/// <summary>
			/// Middle fallback in the connection string lookup; because it starts empty, a
			/// parameters object without a string falls through to the registry.
			/// </summary>
			string ConnectionString = "";
			/// <summary>
			/// Either reuses the caller's connection from Parameters.SqlConnection or opens a new
			/// one, then configures the command with the caller's transaction, the timeout and the
			/// procedure name. The out SqlConnection is non-null only when this method opened it,
			/// which is what lets Execute close its own connections but not the caller's.
			/// </summary>
			private bool InitializeConnection(ref Parameters.spI_VtkVolunteerStationProfiles Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
			{
				try {
					if(Parameters.SqlConnection == null) {
						string TargetConnectionString;
						// Example: a null Parameters.ConnectionString with an empty
						// this.ConnectionString selects the registry string, while any non-empty
						// Parameters.ConnectionString wins over both.
						if(string.IsNullOrEmpty(Parameters.ConnectionString))
							if(this.ConnectionString == "")
								TargetConnectionString = DataClasses.Information.GetConnectionStringFromRegistry();
							else
								TargetConnectionString = ConnectionString;
						else
							TargetConnectionString = Parameters.ConnectionString;
						if(TargetConnectionString == "")
							throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
						// The opening stage is marked only now, so a failure in Open reports
						// Err3_ConnectionOpening while a missing connection string still reports
						// Err1_ConnectionInitialization.
						Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
						SqlConnection = new SqlConnection(TargetConnectionString);
						SqlConnection.Open();
						SqlCommand = SqlConnection.CreateCommand();
					}
					else {
						SqlConnection = null;
						SqlCommand = Parameters.SqlConnection.CreateCommand();
					}
					SqlCommand.Transaction = Parameters.SqlTransaction;
					// This value is never zero or negative because the parameters setter replaces
					// such values with 30 seconds.
					SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
					SqlCommand.CommandType = CommandType.StoredProcedure;
					SqlCommand.CommandText = "spI_VtkVolunteerStationProfiles";
					return true;
				}
				catch(SqlException e) {
					SqlConnection = null;
					SqlCommand = null;
					Parameters.sqlException = e;
					return false;
				}
				catch(System.Exception e) {
					SqlConnection = null;
					SqlCommand = null;
					Parameters.otherException = e;
					return false;
				}
			}
			private bool DeclareParameters(ref Parameters.spI_VtkVolunteerStationProfiles Parameters, ref SqlCommand SqlCommand)
			{
				try {
					SqlParameter parameter;
					parameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
					parameter.Direction = ParameterDirection.ReturnValue;
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
					SqlCommand.Parameters.Add(parameter);
					// This is the only InputOutput parameter: a null _Id goes in as NULL and the
					// Id the procedure assigns comes back through RetrieveParameters.
					parameter = new SqlParameter("@Id", SqlDbType.Int, 4);
					parameter.SourceColumn = "Id";
					parameter.Direction = ParameterDirection.InputOutput;
					if(Parameters._Id != null)
						parameter.Value = Parameters._Id;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@StationFK", SqlDbType.Int, 4);
					parameter.SourceColumn = "StationFK";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._StationFK != null)
						parameter.Value = Parameters._StationFK;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@VolunteerFK", SqlDbType.Int, 4);
					parameter.SourceColumn = "VolunteerFK";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._VolunteerFK != null)
						parameter.Value = Parameters._VolunteerFK;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@VolunteerContactInfoFK", SqlDbType.Int, 4);
					parameter.SourceColumn = "VolunteerContactInfoFK";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._VolunteerContactInfoFK != null)
						parameter.Value = Parameters._VolunteerContactInfoFK;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@NextOfKinFK", SqlDbType.Int, 4);
					parameter.SourceColumn = "NextOfKinFK";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._NextOfKinFK != null)
						parameter.Value = Parameters._NextOfKinFK;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@EntryDate", SqlDbType.DateTime, 16);
					parameter.SourceColumn = "EntryDate";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._EntryDate != null)
						parameter.Value = Parameters._EntryDate;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@YearsAtStation", SqlDbType.Int, 4);
					parameter.SourceColumn = "YearsAtStation";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._YearsAtStation != null)
						parameter.Value = Parameters._YearsAtStation;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@PriorYearsHoursServed", SqlDbType.Int, 4);
					parameter.SourceColumn = "PriorYearsHoursServed";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._PriorYearsHoursServed != null)
						parameter.Value = Parameters._PriorYearsHoursServed;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@CurrentYearHoursServed", SqlDbType.Int, 4);
					parameter.SourceColumn = "CurrentYearHoursServed";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._CurrentYearHoursServed != null)
						parameter.Value = Parameters._CurrentYearHoursServed;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@HoursLastAward", SqlDbType.Int, 4);
					parameter.SourceColumn = "HoursLastAward";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._HoursLastAward != null)
						parameter.Value = Parameters._HoursLastAward;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@DateLastAward", SqlDbType.DateTime, 16);
					parameter.SourceColumn = "DateLastAward";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._DateLastAward != null)
						parameter.Value = Parameters._DateLastAward;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@AwardCodesFK", SqlDbType.Int, 4);
					parameter.SourceColumn = "AwardCodesFK";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._AwardCodesFK != null)
						parameter.Value = Parameters._AwardCodesFK;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@TerminationDate", SqlDbType.DateTime, 16);
					parameter.SourceColumn = "TerminationDate";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._TerminationDate != null)
						parameter.Value = Parameters._TerminationDate;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@IsTerminatedWithCause", SqlDbType.Bit, 1);
					parameter.SourceColumn = "IsTerminatedWithCause";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._IsTerminatedWithCause != null)
						parameter.Value = Parameters._IsTerminatedWithCause;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@Remarks", SqlDbType.VarChar, 800);
					parameter.SourceColumn = "Remarks";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._Remarks != null)
						parameter.Value = Parameters._Remarks;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					// Declared one character wide, matching the single-letter transport codes
					// described on the parameters property.
					parameter = new SqlParameter("@MethodOfTransportation", SqlDbType.VarChar, 1);
					parameter.SourceColumn = "MethodOfTransportation";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._MethodOfTransportation != null)
						parameter.Value = Parameters._MethodOfTransportation;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@EligibleForMeals", SqlDbType.Int, 4);
					parameter.SourceColumn = "EligibleForMeals";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._EligibleForMeals != null)
						parameter.Value = Parameters._EligibleForMeals;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					// Ver is sent as input only; unlike Id it is not read back after the insert.
					parameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
					parameter.SourceColumn = "Ver";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._Ver != null)
						parameter.Value = Parameters._Ver;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					return true;
				}
				catch(SqlException e) {
					Parameters.sqlException = e;
					return false;
				}
				catch(System.Exception e) {
					Parameters.otherException = e;
					return false;
				}
			}
			private bool RetrieveParameters(ref Parameters.spI_VtkVolunteerStationProfiles Parameters, ref SqlCommand SqlCommand)
			{
				try {
					if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
						Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
					else
						Parameters.setRETURN_VALUE(null);
					if(SqlCommand.Parameters["@Id"].Value != System.DBNull.Value)
						Parameters._Id = SqlCommand.Parameters["@Id"].Value;
					else
						Parameters._Id = null;
					return true;
				}
				catch(SqlException e) {
					Parameters.sqlException = e;
					return false;
				}
				catch(System.Exception e) {
					Parameters.otherException = e;
					return false;
				}
			}
			/// <summary>
			/// Returns true only when every step succeeds. A false result from a step returns at
			/// once, yet finally still runs its cleanup.
			/// </summary>
			public bool Execute(ref Parameters.spI_VtkVolunteerStationProfiles Parameters)
			{
				SqlConnection SqlConnection = null;
				SqlCommand SqlCommand = null;
				bool Result = false;
				try {
					Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
					Result = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
					if(Result == false)
						return false;
					Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
					Result = DeclareParameters(ref Parameters, ref SqlCommand);
					if(Result == false) 
						return false;
					Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
					// ExecuteNonQuery suffices because only the return and output parameters are
					// read afterwards.
					SqlCommand.ExecuteNonQuery();
					Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
					Result = RetrieveParameters(ref Parameters, ref SqlCommand);
				}
				catch (SqlException e) {
					// errorSource keeps the stage that was running, for example
					// Err4_QueryExecution for a rejected insert, since only the general catch
					// below overwrites it.
					Parameters.sqlException = e;
					Result = false;
				}
				catch (System.Exception e) {
					Parameters.otherException = e;
					Result = false;
					// Any non-SQL failure, such as a value that cannot convert to its declared
					// parameter type, is reported as Err6_Other whatever stage was running.
					Parameters.errorSource = ErrorSourceEnum.Err6_Other;
				}
				finally {
					if(SqlCommand != null)
						SqlCommand.Dispose();
					// If no transaction exists and a connection was created, close it.
					if(Parameters.SqlTransaction == null && SqlConnection != null)
						if(SqlConnection.State == ConnectionState.Open)
							SqlConnection.Close();
					// A stage code left from a failure survives; it is cleared to Err0_NoError
					// only on success.
					if(Result == true)
						Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
				}
				return Result;
			}
		#endregion "Initialization and procedure call functions"
	}
}
