/*
 * Runs the spU_VtkVolunteerScheduleWorkdays stored procedure with the values in a matching
 * parameter object and writes the outcome back into that object. Execute calls three private steps
 * in order: InitializeConnection picks or opens a connection and builds the command,
 * DeclareParameters adds the return-value slot and each input, and RetrieveParameters copies the
 * return value back after ExecuteNonQuery. Before each step Execute records the stage in the
 * parameter object's errorSource, so a failure shows where it stopped, with the cause in
 * sqlException or otherException. Each helper catches its own exceptions and answers false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	#region StoredProcedure
	public class spU_VtkVolunteerScheduleWorkdays : IDisposable
	{
		// Internal fields

		private string ConnectionString = "";

		#region Dispose and Finalize

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Nothing to release: the executor keeps no connection or command between calls, since
		/// Execute disposes or closes them itself.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
			}
		}

		protected void Finalize()
		{
			Dispose(false);
		}

		#endregion
		#region Private procedures

		/// <summary>
		/// Returns true with a ready stored-procedure command, or false with both outs null and the
		/// exception stored on Parameters. SqlConnection is non-null only when this method opened
		/// the connection itself, which is how Execute later knows what it owns.
		/// </summary>
		private bool InitializeConnection(
             ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerScheduleWorkdays Parameters,
             out SqlConnection SqlConnection,
             out SqlCommand SqlCommand)
		{
			try
			{
				if (Parameters.SqlConnection == null)
				{
					string MyConnectionString;

					// Precedence is the caller's connection string, then this instance's field,
					// then the registry lookup; e.g. a null Parameters.ConnectionString with the
					// field still "" goes to the registry.
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
						if (ConnectionString == "")
							MyConnectionString = Information.GetConnectionStringFromRegistry();
						else
							MyConnectionString = ConnectionString;
					else
						MyConnectionString = Parameters.ConnectionString;

					// This ArgumentException is caught by the general catch below, so the caller
					// sees false, the exception in otherException and errorSource still at
					// Err1_ConnectionInitialization.
					if (MyConnectionString == "")
						throw (new ArgumentException("The connection string cannot be empty.", "ConnectionString"));

					// Moved from Err1 to Err3 just before opening, so a failed Open is reported as
					// a connection-opening error rather than an initialization error.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(MyConnectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// The caller's connection must already be open; leaving the out null keeps
					// Execute's finally from closing a connection it did not open.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// Command properties setting

				SqlCommand.Transaction = Parameters.SqlTransaction;
				// Already clamped by the parameter object's setter, so this is never below 1
				// second.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkVolunteerScheduleWorkdays";

				return true;
			}
			catch (SqlException E)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = E;

				return false;
			}
			catch (Exception E)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = E;

				return false;
			}
		}

		private bool DeclareParameters(
            ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerScheduleWorkdays Parameters,
            ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter sqlParameter;

				// Command parameters setting

				sqlParameter = new SqlParameter("@RETURN_VALUE",
                                                SqlDbType.Int,
                                                4);
				sqlParameter.Direction = ParameterDirection.ReturnValue;
				sqlParameter.IsNullable = true;
				sqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(sqlParameter);

				// Id->Id 

				// Id->_Id 

				sqlParameter = new SqlParameter("@Id",
                                                SqlDbType.Int,
                                                4);
				// SourceColumn only maps a DataRow column when a data adapter runs the command;
				// ExecuteNonQuery in Execute does not use it.
				sqlParameter.SourceColumn = "Id";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Id != null)
					sqlParameter.Value = Parameters._Id;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// Code->Code 

				// Code->_Code 

				sqlParameter = new SqlParameter("@Code",
                                                SqlDbType.VarChar,
                                                1);
				// With an explicit size of 1, only the first character of a longer string is sent.
				sqlParameter.SourceColumn = "Code";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Code != null)
					sqlParameter.Value = Parameters._Code;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// Days->Days 

				// Days->_Days 

				sqlParameter = new SqlParameter("@Days",
                                                SqlDbType.VarChar,
                                                40);
				sqlParameter.SourceColumn = "Days";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Days != null)
					sqlParameter.Value = Parameters._Days;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// AppearsAs->AppearsAs 

				// AppearsAs->_AppearsAs 

				sqlParameter = new SqlParameter("@AppearsAs",
                                                SqlDbType.VarChar,
                                                8);
				sqlParameter.SourceColumn = "AppearsAs";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._AppearsAs != null)
					sqlParameter.Value = Parameters._AppearsAs;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// Ver->Ver 

				// Ver->_Ver 

				sqlParameter = new SqlParameter("@Ver",
                                                SqlDbType.Int,
                                                4);
				sqlParameter.SourceColumn = "Ver";
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Ver != null)
					sqlParameter.Value = Parameters._Ver;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// ConsiderNull->ConsiderNull 

				// ConsiderNull->_ConsiderNull 

				sqlParameter = new SqlParameter("@ConsiderNull",
                                                SqlDbType.Bit,
                                                1);
				// Unlike the other inputs, @ConsiderNull gets no SourceColumn, which only matters
				// under a data adapter.
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._ConsiderNull != null)
					sqlParameter.Value = Parameters._ConsiderNull;
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				return true;
			}
			catch (SqlException E)
			{
				Parameters.sqlException = E;
				return false;
			}
			catch (Exception E)
			{
				Parameters.otherException = E;
				return false;
			}
		}

		/// <summary>
		/// Reads the procedure's integer return value, available once ExecuteNonQuery has finished,
		/// and stores null instead of DBNull so callers test _RETURN_VALUE against null only.
		/// </summary>
		private bool RetrieveParameters(
            ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerScheduleWorkdays Parameters,
            ref SqlCommand SqlCommand)
		{
			try
			{
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);

				return true;
			}
			catch (SqlException E)
			{
				Parameters.sqlException = E;
				return false;
			}
			catch (Exception E)
			{
				Parameters.otherException = E;
				return false;
			}
		}

		#endregion
		#region Public procedures

		/// <summary>
		/// Returns true only if every step succeeded. Parameters is passed by ref, so the executor
		/// writes errorSource, the exceptions and the return value straight into the caller's
		/// object.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerScheduleWorkdays Parameters)
		{
			SqlConnection sqlConnection = null;
			SqlCommand sqlCommand = null;
			bool stepOk = false;

			try
			{
				// Command initialization 

				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				stepOk = InitializeConnection(ref Parameters,
                                              out sqlConnection,
                                              out sqlCommand);
				if (!stepOk) return false;

				// Parameters setting 

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				stepOk = DeclareParameters(ref Parameters,
                                           ref sqlCommand);
				if (!stepOk) return false;

				// Query execution 

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				sqlCommand.ExecuteNonQuery();

				// Parameters retrieval 

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				stepOk = RetrieveParameters(ref Parameters,
                                            ref sqlCommand);
			}
			catch (SqlException E)
			{
				// errorSource is not changed here, so it keeps the stage that was running when the
				// SqlException came, e.g. Err4_QueryExecution for a failure inside the procedure.
				Parameters.sqlException = E;
				stepOk = false;
			}
			catch (Exception E)
			{
				Parameters.otherException = E;
				stepOk = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// Close/dispose the objects if owned

				if (sqlCommand != null)
					sqlCommand.Dispose();

				// sqlConnection is non-null only for a connection opened by InitializeConnection;
				// it is closed only when no transaction was supplied, and otherwise stays open
				// after this call.
				if (Parameters.SqlTransaction == null)
					if (sqlConnection != null)
						if (sqlConnection.State == ConnectionState.Open)
							sqlConnection.Close();

				// On success the last stage marker, Err5, is replaced with Err0_NoError; on
				// failure the stage marker stays for the caller to read.
				if (stepOk)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return stepOk;
		}

		#endregion
	}
	#endregion
}
