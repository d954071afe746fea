/*
 * Runs the stored procedure spI_VtkUserRoles once for a filled parameter object and writes the
 * procedure's return code and @Id back into that object. Execute drives three private steps in
 * order. InitializeConnection builds a command on a new or caller-owned connection,
 * DeclareParameters adds the return slot and one SqlParameter per value, and RetrieveParameters
 * copies the outputs back after ExecuteNonQuery. Each step returns false instead of throwing and
 * stores the exception on the parameter object. Execute sets errorSource before each step, so a
 * failure leaves it naming the step that broke.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	public class spI_VtkUserRoles : IDisposable
	{
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
		}
		protected void Dispose( bool Disposing )
		{
			if ( Disposing )
				{
				}
		
		}
		protected void Finalize()
		{
			Dispose(false);
		}
		/// <summary>
		/// Second choice for the connection string: it is used only when the parameter object
		/// carries none, and while it holds "" the registry is read instead.
		/// </summary>
		private string ConnectionString="";
		public spI_VtkUserRoles()
		{
		}
		/// <summary>
		/// Chooses the connection string in this order: the parameter object's own, then this
		/// class's field, then the registry. An empty result throws ArgumentException, which is
		/// caught below as otherException and makes the method return false.
		/// </summary>
		private bool InitializeConnection(ref Parameters.spI_VtkUserRoles Parameters, out SqlConnection	SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{	
				if (Parameters.SqlConnection == null)
				{
					// Not inside a transaction
					string localConnectionString;

					// Open a new SqlConnection
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
						if (ConnectionString == "")
							localConnectionString = Information.GetConnectionStringFromRegistry();
						else
							localConnectionString = ConnectionString;
					else
						localConnectionString = Parameters.ConnectionString;

					if (localConnectionString == "")
						throw new ArgumentException("The connection string cannot be empty.","ConnectionString");

					// Set just before Open, so a failed login or unreachable server reports
					// Err3_ConnectionOpening, while an empty connection string still reports
					// Err1_ConnectionInitialization.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;

					SqlConnection = 
						new SqlConnection(localConnectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// Already inside a transaction 
					SqlConnection = null;
					// Uses the caller's connection, which must already be open. The out connection
					// stays null, so Execute's finally never closes a connection the caller owns.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
		
				// Assigned on both paths. When the connection has a pending local transaction,
				// SqlClient refuses to run a command that does not carry that transaction.
				SqlCommand.Transaction = 
					Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = 
					Parameters.CommandTimeOut;
				SqlCommand.CommandType = 
					CommandType.StoredProcedure;
				SqlCommand.CommandText = 
					"spI_VtkUserRoles";
				return true;
			}
			catch (SqlException e)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = e;
				return false;
			}
			catch (Exception e)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = e;
				return false;
			}
		}
		private bool DeclareParameters(ref Parameters.spI_VtkUserRoles Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter parameterRETURN_VALUE;
				
				// Return code parameter from procedure call	
				parameterRETURN_VALUE = 
					new SqlParameter("@RETURN_VALUE", SqlDbType.Int,4);
				parameterRETURN_VALUE.Direction = 
					ParameterDirection.ReturnValue;
				parameterRETURN_VALUE.IsNullable = true;
				parameterRETURN_VALUE.Value = 
					System.DBNull.Value;
				SqlCommand.Parameters.Add(parameterRETURN_VALUE);

				parameterRETURN_VALUE = new SqlParameter("@Id", 
					SqlDbType.Int, 4);
				parameterRETURN_VALUE.SourceColumn = "Id";
				// InputOutput lets the procedure send @Id back, and RetrieveParameters reads it
				// after the call.
				parameterRETURN_VALUE.Direction = ParameterDirection.InputOutput;
				if (Parameters._Id!=null) 
				{
					parameterRETURN_VALUE.Value = 
						Parameters._Id;
				}
				else
				{
					parameterRETURN_VALUE.IsNullable = true;
					parameterRETURN_VALUE.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterRETURN_VALUE);

				parameterRETURN_VALUE = new SqlParameter("@InstitutionFK", 
					SqlDbType.Int, 4);
				parameterRETURN_VALUE.SourceColumn = "InstitutionFK";
				parameterRETURN_VALUE.Direction = ParameterDirection.Input;
				if (Parameters._InstitutionFK!=null) 
				{
					parameterRETURN_VALUE.Value = 
						Parameters._InstitutionFK;
				}
				else
				{
					parameterRETURN_VALUE.IsNullable = true;
					parameterRETURN_VALUE.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterRETURN_VALUE);

				parameterRETURN_VALUE = new SqlParameter("@UserFK", 
					SqlDbType.Int, 4);
				parameterRETURN_VALUE.SourceColumn = "UserFK";
				parameterRETURN_VALUE.Direction = ParameterDirection.Input;
				if (Parameters._UserFK!=null) 
				{
					parameterRETURN_VALUE.Value = 
						Parameters._UserFK;
				}
				else
				{
					parameterRETURN_VALUE.IsNullable = true;
					parameterRETURN_VALUE.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterRETURN_VALUE);

				parameterRETURN_VALUE = new SqlParameter("@RoleFK", 
					SqlDbType.Int, 4);
				parameterRETURN_VALUE.SourceColumn = "RoleFK";
				parameterRETURN_VALUE.Direction = ParameterDirection.Input;
				if (Parameters._RoleFK!=null) 
				{
					parameterRETURN_VALUE.Value = 
						Parameters._RoleFK;
				}
				else
				{
					parameterRETURN_VALUE.IsNullable = true;
					parameterRETURN_VALUE.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterRETURN_VALUE);

				parameterRETURN_VALUE = new SqlParameter("@Ver", 
					SqlDbType.Int, 4);
				parameterRETURN_VALUE.SourceColumn = "Ver";
				parameterRETURN_VALUE.Direction = ParameterDirection.Input;
				if (Parameters._Ver!=null) 
				{
					parameterRETURN_VALUE.Value = 
						Parameters._Ver;
				}
				else
				{
					parameterRETURN_VALUE.IsNullable = true;
					parameterRETURN_VALUE.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(parameterRETURN_VALUE);
				return true;
			}	
			catch (SqlException e)
			{
				Parameters.sqlException = e;
				return false;
			}
			catch (Exception e)
			{
				Parameters.otherException = e;
				return false;
			}
		}
		private bool RetrieveParameters(ref Parameters.spI_VtkUserRoles Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				if ( SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value )
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);

				if (SqlCommand.Parameters["@Id"].Value!=System.DBNull.Value)
					Parameters._Id = 
						SqlCommand.Parameters["@Id"].Value;
				else
					Parameters._Id = null;
				return true;
			}	
			catch (SqlException e)
			{
				Parameters.sqlException = e;
				return false;
			}
			catch (Exception e)
			{
				Parameters.otherException = e;
				return false;
			}
		}
		/// <summary>
		/// Returns true only when all three steps and ExecuteNonQuery succeed. The early
		/// return-false paths still pass through finally, so the command is disposed and a locally
		/// opened connection is closed.
		/// </summary>
		public bool Execute(ref Parameters.spI_VtkUserRoles Parameters)
		{
			SqlConnection		SqlConnection		= null;
			SqlCommand			SqlCommand			= null;
			bool				Result				= false;
			
			try
			{
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				Result = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				if (Result==false) return false;

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				Result = DeclareParameters(ref Parameters, ref SqlCommand);
				if (Result==false) return false;	
 
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				SqlCommand.ExecuteNonQuery();

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				Result = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch(SqlException e)
			{
				// A SqlException from ExecuteNonQuery leaves errorSource at Err4_QueryExecution.
				Parameters.sqlException = e;
				Result = false;
			}
			catch(Exception e)
			{
				// Any other exception is relabelled Err6_Other, so the step it came from is no
				// longer recorded.
				Parameters.otherException = e;
				Result = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				SqlCommand?.Dispose();
				// Closes only a connection opened here, and only when the parameter object holds
				// no transaction. errorSource returns to Err0_NoError only on success, and
				// otherwise keeps the failing step.
				if ((Parameters.SqlTransaction == null) && (SqlConnection != null) && (SqlConnection.State == ConnectionState.Open)) 
				{			
					SqlConnection.Close();
				}
				if (Result == true) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return Result;
		}
	}
}
