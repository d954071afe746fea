/*
 * Calls the spD_VtkDonor stored procedure with six integer inputs taken from the matching
 * parameter object, and stores the procedure's return value back on that object. Execute runs the
 * helpers in a fixed order: InitializeConnection opens or borrows a connection and creates the
 * command, DeclareParameters binds the values, the command runs, and RetrieveParameters reads the
 * result. No helper throws; each one stores the exception on the parameter object and returns
 * false. errorSource records which stage was running, so after a false result a caller can read
 * ErrorSource together with SqlException or OtherException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// This class is to be used to call the stored procedure spD_VtkDonor on the SQL Server.
	/// </summary>
	[Serializable]
	public class spD_VtkDonor: IDisposable
	{
		/// <summary>
		/// Second choice for the connection string after the parameter object's own; when it is
		/// empty, the registry value is read.
		/// </summary>
		private string ConnectionString = "";
	
			/// <summary>
			/// Disposes and cleans up the resources used by this class.
			/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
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
		
#region Auxiliary Methods
		/// <summary>
		/// Produces a stored-procedure command that is ready for parameters. With a caller-supplied
		/// SqlConnection the out connection is left null, which keeps Execute from closing it.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkDonor Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
				if(Parameters.SqlConnection == null)
				{
					string connectionString;
					// A null or empty string on the parameter object falls through to this class's
					// field and then to the registry. An empty final value throws
					// ArgumentException, which is caught below as OtherException.
					if(Parameters.ConnectionString == null || Parameters.ConnectionString == "")
					{
						if(ConnectionString == "")
							connectionString = Information.GetConnectionStringFromRegistry();
						else
							connectionString = ConnectionString;
					}
					else
						connectionString = Parameters.ConnectionString;
					if(connectionString == "")
						throw new ArgumentException("The connection string cannot be empty.","ConnectionString");
					
					// Marks the opening stage before Open, so a network or login failure reports
					// this stage instead of initialization.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(connectionString);
					SqlConnection.Open();
									
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();

				}
				// A null transaction leaves the command outside any transaction; on a connection
				// with a pending local transaction, ADO.NET requires the command to carry it.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// The parameter object's setter replaces values of zero or less with 30, so this
				// timeout is always positive.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				// Setting command properties
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spD_VtkDonor";
				return true;
			}
			catch(SqlException SqlException)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = SqlException;
				return false;
			}
			catch(Exception ex)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = ex;
				return false;
			}
		}

		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkDonor Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter parameter;

				// Declared first and under this exact name, because RetrieveParameters reads it
				// back by name after execution.
				parameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				parameter.Direction = ParameterDirection.ReturnValue;
				parameter.IsNullable = true;
				parameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(parameter);
				parameter = new SqlParameter("@ID", SqlDbType.Int, 4);
				parameter.SourceColumn = "ID";
				parameter.Direction = ParameterDirection.Input;
				// Every input below follows the same rule: a null property becomes DBNull.Value,
				// which the procedure receives as SQL NULL, and any other value, for example 7, is
				// passed unchanged.
				if(Parameters._ID == null)
				{
					parameter.IsNullable = true;
					parameter.Value = DBNull.Value;
				}
				else
					parameter.Value = Parameters._ID;
				SqlCommand.Parameters.Add(parameter);
				// Each foreign-key input is declared as a 4-byte Int, so a value that is not an
				// integer fails when the command runs and is reported from the query-execution
				// stage.
				parameter = new SqlParameter("@DonorTypeFK", SqlDbType.Int, 4);
				parameter.SourceColumn = "DonorTypeFK";
				parameter.Direction = ParameterDirection.Input;
				if(Parameters._DonorTypeFK == null)
				{
					parameter.IsNullable = true;
					parameter.Value = DBNull.Value;
				}
				else
					parameter.Value = Parameters._DonorTypeFK;
				SqlCommand.Parameters.Add(parameter);
				parameter = new SqlParameter("@InstitutionFK", SqlDbType.Int, 4);
				parameter.SourceColumn = "InstitutionFK";
				parameter.Direction = ParameterDirection.Input;
				if(Parameters._InstitutionFK == null)
				{
					parameter.IsNullable = true;
					parameter.Value = DBNull.Value;
				}
				else
					parameter.Value = Parameters._InstitutionFK;
				SqlCommand.Parameters.Add(parameter);
				parameter = new SqlParameter("@OrganizationFK", SqlDbType.Int, 4);
				parameter.SourceColumn = "OrganizationFK";
				parameter.Direction = ParameterDirection.Input;
				if(Parameters._OrganizationFK == null)
				{
					parameter.IsNullable = true;
					parameter.Value = DBNull.Value;
				}
				else
					parameter.Value = Parameters._OrganizationFK;
				SqlCommand.Parameters.Add(parameter);
				parameter = new SqlParameter("@StateFK", SqlDbType.Int, 4);
				parameter.SourceColumn = "StateFK";
				parameter.Direction = ParameterDirection.Input;
				if(Parameters._StateFK == null)
				{
					parameter.IsNullable = true;
					parameter.Value = DBNull.Value;
				}
				else
					parameter.Value = Parameters._StateFK;
				SqlCommand.Parameters.Add(parameter);
				// Ver is sent like the other inputs; a null _Ver reaches the procedure as NULL.
				parameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
				parameter.SourceColumn = "Ver";
				parameter.Direction = ParameterDirection.Input;
				if(Parameters._Ver == null)
				{
					parameter.IsNullable = true;
					parameter.Value = DBNull.Value;
				}
				else
					parameter.Value = Parameters._Ver;
				SqlCommand.Parameters.Add(parameter);
				return true;
			}
			catch(SqlException SqlException)
			{
				Parameters.sqlException = SqlException;
				return false;
			}
			catch(Exception Exception)
			{
				Parameters.otherException = Exception;
				return false;
			}
		}
	

		
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkDonor Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				// Turns DBNull back into null, so _RETURN_VALUE is either null or a boxed integer
				// such as 0.
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);
				return true;
			}
			catch (SqlException SqlException)
			{
				Parameters.sqlException = SqlException;
				return false;
			}
			catch (Exception Exception)
			{
				Parameters.otherException = Exception;
				return false;
			}
		}

#endregion
		/// <summary>
		/// This method executes the spD_VtkDonor stored procedure on the SQL Server.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkDonor Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool ExecutionResult = false;
			try
			{
				// The stage is set before each step. A SqlException leaves the stage in place, and
				// only the general catch overwrites it with Err6_Other.
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				ExecutionResult = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				if(ExecutionResult == false)
					return false;
				
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				ExecutionResult = DeclareParameters(ref Parameters, ref SqlCommand);
				if(ExecutionResult == false)
					return false;
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// The affected-row count is ignored; the outcome is read only from the return
				// parameter.
				SqlCommand.ExecuteNonQuery();
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				ExecutionResult = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch(SqlException SqlException)
			{
				Parameters.sqlException = SqlException;
				ExecutionResult = false;
			}
			catch(Exception Exception)
			{
				Parameters.otherException = Exception;
				ExecutionResult = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// This block also runs after the early returns. The command is disposed whenever
				// it was created. A connection opened here is closed only when no transaction is
				// set, and only a successful run resets errorSource to no error.
				if(SqlCommand != null)
					SqlCommand.Dispose();
				if(Parameters.SqlTransaction == null && SqlConnection != null && SqlConnection.State == ConnectionState.Open)
					SqlConnection.Close();
				if(ExecutionResult== true)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return ExecutionResult;
		}
	}
}
