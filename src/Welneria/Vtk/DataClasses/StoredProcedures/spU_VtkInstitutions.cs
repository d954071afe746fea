/*
 * Runs the stored procedure spU_VtkInstitutions once per Execute call, reading its inputs from a
 * Parameters.spU_VtkInstitutions object and writing results and errors back onto it. Execute calls
 * three helpers in a fixed order. InitializeConnection picks or opens a connection and builds the
 * command, DeclareParameters turns each input into a SqlParameter, and RetrieveParameters reads
 * the return value after ExecuteNonQuery. The helpers catch exceptions, store them on the
 * parameter object and return false. Before each step, Execute records the current stage in
 * errorSource so that a failure can be traced to it.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	using System;
	using System.Resources;

	[Serializable]
	public class spU_VtkInstitutions : IDisposable
	{
		#region Fields

		/// <summary>
		/// Last fallback before Information.GetConnectionStringFromRegistry() in
		/// InitializeConnection; while it stays empty, that call supplies the string.
		/// </summary>
		private String ConnectionString = "";

		#endregion

        #region Methods

			    /// <summary>
			    /// No connection or command lives in this instance between calls, because Execute
			    /// creates and releases them within each run.
			    /// </summary>
			    public void Dispose()
				{
				    Dispose( true );
				    GC.SuppressFinalize( this );
				}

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

		/// <summary>
		/// With no connection on Parameters, it opens a new one and returns it through
		/// SqlConnection so Execute can close it. With a caller's connection, SqlConnection comes
		/// back null, so Execute leaves that connection alone. On any exception, both outputs are
		/// null and the exception is stored on Parameters.
		/// </summary>
		private bool InitializeConnection(ref Parameters.spU_VtkInstitutions Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				if (Parameters.SqlConnection == null)
				{
					String cString;
					// Precedence: a non-empty Parameters.ConnectionString wins, then this
					// instance's field, then GetConnectionStringFromRegistry. For example,
					// Parameters.ConnectionString null and field "" lead to the
					// GetConnectionStringFromRegistry call.
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
						if (this.ConnectionString == "")
							cString = Information.GetConnectionStringFromRegistry();
						else
							cString = this.ConnectionString;
					else
						cString = Parameters.ConnectionString;

					// The ArgumentException is caught below and stored as otherException, while
					// errorSource keeps the stage value Execute set.
					if (cString == "")
						throw new System.ArgumentException("The connection string cannot be empty.","ConnectionString");

					// Set before Open so that a failed open is reported as a connection-opening
					// error rather than an initialization one.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new System.Data.SqlClient.SqlConnection(cString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					SqlConnection = null;
					// The caller's connection is not opened here, and ExecuteNonQuery fails on a
					// closed connection, so the caller must open it first.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// Transaction may be null; when it is set, it must belong to the connection the
				// command runs on. CommandTimeout is in seconds.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkInstitutions";
				return true;
			}
			catch(System.Data.SqlClient.SqlException se)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = se;
				return false;
			}
			catch(System.Exception oe)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = oe;
				return false;
			}
		}

		/// <summary>
		/// Adds one SqlParameter per procedure argument, copying each value from Parameters. A null
		/// property becomes DBNull.Value, so the procedure receives SQL NULL.
		/// </summary>
		private bool DeclareParameters(ref Parameters.spU_VtkInstitutions Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				System.Data.SqlClient.SqlParameter parameter;

	
				// Slot for the procedure's RETURN status; it starts as DBNull and the server fills
				// it during ExecuteNonQuery.
				parameter = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				parameter.Direction = System.Data.ParameterDirection.ReturnValue;
				parameter.IsNullable = true;
				parameter.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
				parameter.SourceColumn = "Id";
				parameter.Direction = System.Data.ParameterDirection.Input;
				// Example: _Id = 5 sends 5, while _Id = null sends SQL NULL. Every input below
				// follows this pattern.
				if (Parameters._Id != null)
					parameter.Value = Parameters._Id;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@NameOfInstitution", System.Data.SqlDbType.VarChar, 30);
				parameter.SourceColumn = "NameOfInstitution";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._NameOfInstitution != null)
					parameter.Value = Parameters._NameOfInstitution;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@StationNumber", System.Data.SqlDbType.VarChar, 7);
				parameter.SourceColumn = "StationNumber";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._StationNumber != null)
					parameter.Value = Parameters._StationNumber;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@ParentInstitutionFK", System.Data.SqlDbType.Int, 4);
				parameter.SourceColumn = "ParentInstitutionFK";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._ParentInstitutionFK != null)
					parameter.Value = Parameters._ParentInstitutionFK;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@AdministrativeParentFK", System.Data.SqlDbType.Int, 4);
				parameter.SourceColumn = "AdministrativeParentFK";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._AdministrativeParentFK != null)
					parameter.Value = Parameters._AdministrativeParentFK;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@StreetAddress1", System.Data.SqlDbType.VarChar, 35);
				parameter.SourceColumn = "StreetAddress1";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._StreetAddress1 != null)
					parameter.Value = Parameters._StreetAddress1;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@StreetAddress2", System.Data.SqlDbType.VarChar, 35);
				parameter.SourceColumn = "StreetAddress2";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._StreetAddress2 != null)
					parameter.Value = Parameters._StreetAddress2;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@City", System.Data.SqlDbType.VarChar, 30);
				parameter.SourceColumn = "City";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._City != null)
					parameter.Value = Parameters._City;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@StateFK", System.Data.SqlDbType.Int, 4);
				parameter.SourceColumn = "StateFK";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._StateFK != null)
					parameter.Value = Parameters._StateFK;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@ZipCode", System.Data.SqlDbType.VarChar, 10);
				parameter.SourceColumn = "ZipCode";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._ZipCode != null)
					parameter.Value = Parameters._ZipCode;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
				parameter.SourceColumn = "Ver";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._Ver != null)
					parameter.Value = Parameters._Ver;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@ConsiderNull", System.Data.SqlDbType.Char, 1);
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._ConsiderNull != null)
					parameter.Value = Parameters._ConsiderNull;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);

				return true;
			}
			catch(System.Data.SqlClient.SqlException se)
			{
				Parameters.sqlException = se;
				return false;
			}
			catch(System.Exception oe)
			{
				Parameters.otherException = oe;
				return false;
			}
		}

		/// <summary>
		/// Maps a DBNull return value to null and passes anything else as is. After a procedure
		/// ending in RETURN 0, setRETURN_VALUE receives a boxed 0.
		/// </summary>
		private bool RetrieveParameters(ref Parameters.spU_VtkInstitutions Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);

				return true;
			}
			catch(System.Data.SqlClient.SqlException se)
			{
				Parameters.sqlException = se;
				return false;
			}
			catch(System.Exception oe)
			{
				Parameters.otherException = oe;
				return false;
			}
		}

		/// <summary>
		/// Returns true only if every stage succeeded. On false, sqlException or otherException
		/// holds the cause and errorSource names the failing stage, except that a non-SQL exception
		/// thrown directly in Execute sets Err6_Other.
		/// </summary>
		public bool Execute(ref Parameters.spU_VtkInstitutions Parameters)
		{
			System.Data.SqlClient.SqlConnection SqlConnection = null;
			System.Data.SqlClient.SqlCommand SqlCommand = null;
			bool executionResult = false;

			try
			{
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				executionResult = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				// This early return still runs the finally block; executionResult is false, so
				// errorSource keeps the stage value.
				if (! executionResult)
					return (false);

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				executionResult = DeclareParameters(ref Parameters, ref SqlCommand);
				if (! executionResult)
					return (false);

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// The rows-affected count is discarded; the procedure's outcome comes back through
				// @RETURN_VALUE.
				SqlCommand.ExecuteNonQuery();

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				executionResult = RetrieveParameters(ref Parameters, ref SqlCommand);

			}
			catch(System.Data.SqlClient.SqlException se)
			{
				// errorSource stays at the stage that threw, here Err4_QueryExecution.
				Parameters.sqlException = se;
				executionResult = false;
			}
			catch(System.Exception oe)
			{
				Parameters.otherException = oe;
				executionResult = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if (SqlCommand != null)
					SqlCommand.Dispose();
				// Closes only a connection this call opened itself, and only when Parameters
				// carries no transaction; a caller-supplied connection is never closed here.
				if ((Parameters.SqlTransaction == null) && (SqlConnection != null) && (SqlConnection.State == System.Data.ConnectionState.Open))
					SqlConnection.Close();
				// Success clears the stage marker; on failure the marker is kept for the caller.
				if (executionResult)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return (executionResult);
		}
        #endregion
	}
}
