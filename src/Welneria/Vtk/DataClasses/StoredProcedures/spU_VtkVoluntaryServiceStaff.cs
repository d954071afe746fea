using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/******************************************************
	 *	Stored Procedure: spU_VtkVoluntaryServiceStaff
	 *	Process Request:
	 *	Update VAVS Service Committee Membership information
	 *	Results: (RETURN_VALUE Translation):
	 *	0 = no error was encountered by the update
	 *	1 = duplicate user/program. someone with same name has already been given type of service
	 *	2 = invalid user id.  user fk is not a valid user id
	 *	3 = invalid syncronization.  verification number does not match
	 *	4 = invalid user privileges.  
	 *	5 = invalid is visn constraint.
	 *	6 = invalid institution fk.  institution id is not valid
	 *	7 = invalid report order, must be numeric.
	 *	8 = invalid comment length
	 *	9 = missing employee selection
	 *	10 = invalid type of service selection
	*******************************************************/
	[Serializable]
	public class spU_VtkVoluntaryServiceStaff : IDisposable
	{
		/// <summary>
		/// Initialize the connection and sqlClommand
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServiceStaff Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			// The branch below tests Parameters.SqlConnection, not the transaction. A supplied
			// connection is used as is and never closed by Execute.
			try
			{
				//determine if a sqlTransaction is beind passed
				//if so use it, if not init a connection and open
				//start with the stored procedure name and connect string
				if(Parameters.SqlConnection == null)
				{
					//create the connection
					string connectionString = "";
					// Parameters.ConnectionString is used when set, otherwise the ConnectionString
					// field, otherwise the registry.
					if(string.IsNullOrEmpty(Parameters.ConnectionString))
					{
						if(this.ConnectionString == "")
						{
							connectionString = Welneria.Vtk.DataClasses.Information.GetConnectionStringFromRegistry();
						}
						else
						{
							connectionString = this.ConnectionString;
						}
					}
					else
					{
						connectionString = Parameters.ConnectionString;
					}
					//stop if there is not connection string specified
					if(connectionString == "")
					{
						// This is caught below as otherException. errorSource is still
						// Err1_ConnectionInitialization here, because it moves to
						// Err3_ConnectionOpening only after this check.
						throw new System.ArgumentException("The connection string cannot be empty.","ConnectionString");
					}
					//go ahead and open the connection
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(connectionString);
					SqlConnection.Open();
					//create the command
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					//connection has been set
					SqlConnection = null;
					// The supplied connection must already be open; ExecuteNonQuery fails on a
					// closed one.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
				// A null transaction runs the update outside any transaction. A supplied one must
				// belong to the connection in use.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				// Parameters are bound by name for a stored procedure, so each name declared below
				// must match the procedure's.
				SqlCommand.CommandText = "spU_VtkVoluntaryServiceStaff";
				return true;
			}
			catch(SqlException e)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = e;
				return false;
			}
			catch(Exception e)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = e;
				return false;
			}
		}

		/// <summary>
		/// Declare all of the parameters, set the value and sourceColumn property if needed
		/// </summary>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServiceStaff Parameters, ref SqlCommand SqlCommand)
		{
			// Null fields become DBNull so the procedure receives SQL NULL. A null Value would
			// leave the parameter out of the call.
			try
			{
				//start by defining the return value
				System.Data.SqlClient.SqlParameter sqlParameter = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE",System.Data.SqlDbType.Int,4);
				// RetrieveParameters reads this slot back after the call.
				sqlParameter.Direction = System.Data.ParameterDirection.ReturnValue;
				sqlParameter.IsNullable = true;
				sqlParameter.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@Id",System.Data.SqlDbType.Int,4);
				sqlParameter.SourceColumn="Id";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._Id !=null)
				{
					sqlParameter.Value = Parameters._Id;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@UserFK",System.Data.SqlDbType.Int,4);
				sqlParameter.SourceColumn="UserFK";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._UserFK !=null)
				{
					sqlParameter.Value = Parameters._UserFK;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@InstitutionFK",System.Data.SqlDbType.Int,4);
				sqlParameter.SourceColumn="InstitutionFK";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._InstitutionFK !=null)
				{
					sqlParameter.Value = Parameters._InstitutionFK;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@ReportOrder",System.Data.SqlDbType.Int,4);
				sqlParameter.SourceColumn="ReportOrder";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._ReportOrder !=null)
				{
					sqlParameter.Value = Parameters._ReportOrder;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@IsChief",System.Data.SqlDbType.Bit,1);
				sqlParameter.SourceColumn="IsChief";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._IsChief !=null)
				{
					sqlParameter.Value = Parameters._IsChief;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@IsVISNLiaison",System.Data.SqlDbType.Bit,1);
				sqlParameter.SourceColumn="IsVISNLiaison";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._IsVISNLiaison !=null)
				{
					sqlParameter.Value = Parameters._IsVISNLiaison;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@ProgramFK",System.Data.SqlDbType.Int,4);
				sqlParameter.SourceColumn="ProgramFK";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._ProgramFK !=null)
				{
					sqlParameter.Value = Parameters._ProgramFK;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// NVarChar size counts characters, so the comment is limited to 250. SqlClient
				// cuts longer text to that size before sending.
				sqlParameter = new System.Data.SqlClient.SqlParameter("@Comment",System.Data.SqlDbType.NVarChar,250);
				sqlParameter.SourceColumn="Comment";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._Comment !=null)
				{
					sqlParameter.Value = Parameters._Comment;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@Ver",System.Data.SqlDbType.Int,4);
				sqlParameter.SourceColumn="Ver";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._Ver !=null)
				{
					sqlParameter.Value = Parameters._Ver;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// @ConsiderNull has no SourceColumn, so a data adapter binds it to no row column.
				sqlParameter = new System.Data.SqlClient.SqlParameter("@ConsiderNull",System.Data.SqlDbType.Bit,1);
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._ConsiderNull !=null)
				{
					sqlParameter.Value = Parameters._ConsiderNull;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				return true;
			}
			catch(SqlException e)
			{
				Parameters.sqlException = e;
				return false;
			}
			catch(Exception e)
			{
				Parameters.otherException = e;
				return false;
			}
		}

		/// <summary>
		/// Retrieve any output parameters
		/// </summary>
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServiceStaff Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				// DBNull becomes null, which keeps a missing return value apart from 0, the
				// success code in the header.
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
				{
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				}
				else Parameters.setRETURN_VALUE(null);
				return true;
			}
			catch(SqlException e)
			{
				Parameters.sqlException = e;
				return false;
			}
			catch(Exception e)
			{
				Parameters.otherException = e;
				return false;
			}
		}
		#region sp Execution
		/// <summary>
		/// Returns true when the call ran without an exception. The procedure's own result codes,
		/// such as 1 for a duplicate, arrive through setRETURN_VALUE and do not turn this result
		/// false.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServiceStaff Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool result = false;
			try
			{
				// errorSource is advanced before each step, so a failure leaves the step that was
				// running.
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				result = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				// The finally block still runs on these early returns.
				if(!result) return false;
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				result = DeclareParameters(ref Parameters, ref SqlCommand);
				if(!result) return false;
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// Only this call can throw into the catches below, since the helpers catch their
				// own exceptions.
				int RecordsAffected = SqlCommand.ExecuteNonQuery();
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				result = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch(SqlException e)
			{
				Parameters.sqlException = e;
				result = false;
			}
			catch(Exception e)
			{
				Parameters.otherException = e;
				result = false;
				// Non-SQL exceptions are reported as Err6_Other, while a SqlException keeps
				// Err4_QueryExecution.
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				//dispose off the connection command object, if one was created during this procedure
				if(SqlCommand != null) SqlCommand.Dispose();
				//Close the connection if there is not a sqlTransaction object passed and a connection was created
				if(Parameters.SqlTransaction == null && SqlConnection != null && SqlConnection.State == ConnectionState.Open) SqlConnection.Close();
				//if there were no errors, set the errorSource enum to ErrorSourceEnum.Err0_NoError
				if (result) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return result;
		}
		#endregion

		#region Internal variables
		/// <summary>
		/// Fallback connection string, checked after Parameters.ConnectionString and before the
		/// registry.
		/// </summary>
		private string ConnectionString = "";
		#endregion

		#region Constructors and Disposes
		/// <summary>
		/// There is nothing to release; the only field is a string.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected void Dispose(bool Disposing)
		{
			if(Disposing)
			{
				//no unmanaged resources are used
			}
		}
		/// <summary>
		/// SuppressFinalize in Dispose stops this from running after an explicit Dispose.
		/// </summary>
		~spU_VtkVoluntaryServiceStaff()
		{
			Dispose(false);
		}
		#endregion
	}
}
