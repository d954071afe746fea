/*
 * Calls the stored procedure spU_VtkLanguages with values taken from a Parameters.spU_VtkLanguages
 * object. Execute runs InitializeConnection, DeclareParameters, ExecuteNonQuery and
 * RetrieveParameters in order, setting errorSource to each stage first. The helpers catch
 * exceptions onto the parameter object and return false, so callers read ErrorSource, SqlException
 * and OtherException instead of handling throws. A connection is opened and closed within one call
 * unless the caller supplies its own.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	using System;
	using System.Resources;
	using System.Data.SqlClient;


	public class spU_VtkLanguages : IDisposable
	{
		#region Fields

		/// <summary>
		/// Used only when Parameters.ConnectionString is null or empty; while it is "",
		/// GetConnectionStringFromRegistry supplies the string.
		/// </summary>
		private String ConnectionString = "";

		#endregion

		#region Methods

		#region IDisposable Members

				    /// <summary>
				    /// The class holds only a string, so there is nothing to release beyond
				    /// suppressing finalization.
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

		#endregion

		/// <summary>
		/// On success, the returned SqlConnection is non-null only when this call opened it. That
		/// value is what tells Execute whether it owns the connection and may close it.
		/// </summary>
		private bool InitializeConnection(ref Parameters.spU_VtkLanguages Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				if (Parameters.SqlConnection == null)
				{
					String cString;
					// Example: Parameters.ConnectionString "" and field "" fall through to
					// GetConnectionStringFromRegistry. If that call also yields "", the throw
					// below follows.
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
						if (this.ConnectionString == "")
							cString = Information.GetConnectionStringFromRegistry();
						else
							cString = this.ConnectionString;
					else
						cString = Parameters.ConnectionString;

					if (cString == "")
						throw new System.ArgumentException("The connection string cannot be empty.","ConnectionString");

					// A failure inside Open or CreateCommand is reported under
					// Err3_ConnectionOpening.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new System.Data.SqlClient.SqlConnection(cString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					SqlConnection = null;
					// The command is created on the caller's connection, which stays the caller's
					// to open and close.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				SqlCommand.Transaction = Parameters.SqlTransaction;
				// The timeout is always positive, because the parameter class's setter replaces
				// zero or less with 30. For example, setting CommandTimeOut to 0 sends 30 seconds.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkLanguages";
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
		/// Builds the argument list from the parameter object. A null property sends SQL NULL, and
		/// any other value is sent unchanged with the declared type and size.
		/// </summary>
		private bool DeclareParameters(ref Parameters.spU_VtkLanguages Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				System.Data.SqlClient.SqlParameter parameter;

	
				// Holds the procedure's RETURN status after execution; RetrieveParameters reads
				// it.
				parameter = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				parameter.Direction = System.Data.ParameterDirection.ReturnValue;
				parameter.IsNullable = true;
				parameter.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
				parameter.SourceColumn = "Id";
				parameter.Direction = System.Data.ParameterDirection.Input;
				// Example: _Id = 3 sends 3, while an unset _Id sends NULL.
				if (Parameters._Id != null)
					parameter.Value = Parameters._Id;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@LanguageName", System.Data.SqlDbType.VarChar, 20);
				parameter.SourceColumn = "LanguageName";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._LanguageName != null)
					parameter.Value = Parameters._LanguageName;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@Culture", System.Data.SqlDbType.VarChar, 10);
				parameter.SourceColumn = "Culture";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._Culture != null)
					parameter.Value = Parameters._Culture;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@CultureIdentifier", System.Data.SqlDbType.VarChar, 6);
				parameter.SourceColumn = "CultureIdentifier";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._CultureIdentifier != null)
					parameter.Value = Parameters._CultureIdentifier;
				else
				{
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameter);
	
				parameter = new System.Data.SqlClient.SqlParameter("@CountryOrRegion", System.Data.SqlDbType.VarChar, 20);
				parameter.SourceColumn = "CountryOrRegion";
				parameter.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._CountryOrRegion != null)
					parameter.Value = Parameters._CountryOrRegion;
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

		private bool RetrieveParameters(ref Parameters.spU_VtkLanguages Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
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
		/// Returns true only when all four stages succeed; otherwise the stored exception and
		/// errorSource explain the failure.
		/// </summary>
		public bool Execute(ref Parameters.spU_VtkLanguages Parameters)
		{
			System.Data.SqlClient.SqlConnection SqlConnection = null;
			System.Data.SqlClient.SqlCommand SqlCommand = null;
			bool executionResult = false;

			try
			{
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				executionResult = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				if (! executionResult)
					return (false);

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				executionResult = DeclareParameters(ref Parameters, ref SqlCommand);
				if (! executionResult)
					return (false);

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// Input-only call; the only value read back afterwards is @RETURN_VALUE.
				SqlCommand.ExecuteNonQuery();

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				executionResult = RetrieveParameters(ref Parameters, ref SqlCommand);

			}
			catch(System.Data.SqlClient.SqlException se)
			{
				Parameters.sqlException = se;
				executionResult = false;
			}
			catch(System.Exception oe)
			{
				Parameters.otherException = oe;
				executionResult = false;
				// Only non-SQL exceptions overwrite the stage with Err6_Other; a SqlException
				// keeps the stage value.
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if (SqlCommand != null)
					SqlCommand.Dispose();
			// A connection opened by this call stays open when Parameters carries a transaction;
			// otherwise it is closed here.
			if ((Parameters.SqlTransaction == null) && (SqlConnection != null) && (SqlConnection.State == System.Data.ConnectionState.Open))
				SqlConnection.Close();
				// A failed run leaves errorSource at the stage where it stopped.
				if (executionResult)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return (executionResult);
		}
		#endregion
	}
}
