/*
 * Runs the spU_VtkVoluntaryServices stored procedure once per Execute call, taking inputs,
 * connection settings and the place for results from a parameter object of the same name in the
 * Parameters namespace. Execute drives three private steps in order: InitializeConnection picks or
 * opens a connection and prepares the command, and DeclareParameters adds the return slot and
 * fourteen inputs. After ExecuteNonQuery, RetrieveParameters copies the procedure's return code
 * back. Before each step Execute records a stage in the parameter object's errorSource, and caught
 * exceptions are stored on that object, so errors come back as a false result. A connection opened
 * here is closed before Execute returns, unless a transaction was supplied.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/******************************************************
	 *	Stored Procedure: spU_VtkVoluntaryServices
	 *	Process Request:
	 *	Update voluntary service info
	 *	Results: (RETURN_VALUE Translation):
	 *	0 = no error was encountered by the update
	 *	1 = duplicate title/mail stop
	 *	2 = institution fk not valid
	 *	3 = missing service title
	 *	4 = bad data integrity
	*******************************************************/
	[Serializable]
	public class spU_VtkVoluntaryServices : IDisposable
	{
		/// <summary>
		/// Initialize the connection and sqlClommand
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServices Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			// Connection precedence: a connection already on Parameters wins, then
			// Parameters.ConnectionString if it is non-empty, then this instance's
			// ConnectionString, then the registry lookup.
			try
			{
				//determine if a sqlTransaction is beind passed
				//if so use it, if not init a connection and open
				//start with the stored procedure name and connect string
				if(Parameters.SqlConnection == null)
				{
					//create the connection
					string connectionString = "";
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
						// Caught below as a non-SQL exception and stored in otherException;
						// errorSource still reads Err1_ConnectionInitialization because the
						// opening stage has not been marked yet.
						throw new System.ArgumentException("The connection string cannot be empty.","ConnectionString");
					}
					//go ahead and open the connection
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(connectionString);
					// If Open fails, the SqlException catch runs with errorSource at
					// Err3_ConnectionOpening, and both out values come back null, so Execute has
					// nothing to dispose or close.
					SqlConnection.Open();
					//create the command
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					//connection has been set
					SqlConnection = null;
					// The local SqlConnection stays null on this path, which keeps Execute's
					// finally block from closing a connection the caller owns.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
				// Assigned even when null; a non-null transaction must belong to the connection
				// the command runs on, or SqlClient rejects the command when it executes.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// CommandTimeout is in seconds.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkVoluntaryServices";
				return true;
			}
			catch(SqlException e)
			{
				// Out parameters must be assigned on every path, and null here tells Execute that
				// nothing was created.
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
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServices Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				//start by defining the return value
				System.Data.SqlClient.SqlParameter sqlParameter = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE",System.Data.SqlDbType.Int,4);
				// SqlClient fills this slot with the procedure's RETURN status after
				// ExecuteNonQuery; until then it holds DBNull.
				sqlParameter.Direction = System.Data.ParameterDirection.ReturnValue;
				sqlParameter.IsNullable = true;
				sqlParameter.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(sqlParameter);

				// Every input follows one pattern: a non-null property is passed as-is and a null
				// one as DBNull. Values are not checked here, so a value of the wrong type fails
				// when the command runs inside Execute, not in this method.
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

				// NVarChar with size 30: a longer string is cut to its first 30 characters when
				// sent, so a 35-character title reaches the procedure as 30.
				sqlParameter = new System.Data.SqlClient.SqlParameter("@ServiceTitle",System.Data.SqlDbType.NVarChar,30);
				sqlParameter.SourceColumn="ServiceTitle";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._ServiceTitle !=null)
				{
					sqlParameter.Value = Parameters._ServiceTitle;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// Size 6, so at most six characters of the mail stop are sent.
				sqlParameter = new System.Data.SqlClient.SqlParameter("@MailStop",System.Data.SqlDbType.NVarChar,6);
				sqlParameter.SourceColumn="MailStop";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._MailStop !=null)
				{
					sqlParameter.Value = Parameters._MailStop;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@TypeFK",System.Data.SqlDbType.Int,4);
				sqlParameter.SourceColumn="TypeFK";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._TypeFK !=null)
				{
					sqlParameter.Value = Parameters._TypeFK;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// Bit input: a bool is the natural value, and null sends NULL.
				sqlParameter = new System.Data.SqlClient.SqlParameter("@IsOwnVAVSCommittee",System.Data.SqlDbType.Bit,1);
				sqlParameter.SourceColumn="IsOwnVAVSCommittee";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._IsOwnVAVSCommittee !=null)
				{
					sqlParameter.Value = Parameters._IsOwnVAVSCommittee;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@PrimaryPhone",System.Data.SqlDbType.NVarChar,30);
				sqlParameter.SourceColumn="PrimaryPhone";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._PrimaryPhone !=null)
				{
					sqlParameter.Value = Parameters._PrimaryPhone;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@SecondaryPhone",System.Data.SqlDbType.NVarChar,30);
				sqlParameter.SourceColumn="SecondaryPhone";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._SecondaryPhone !=null)
				{
					sqlParameter.Value = Parameters._SecondaryPhone;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@FaxNumber",System.Data.SqlDbType.NVarChar,30);
				sqlParameter.SourceColumn="FaxNumber";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._FaxNumber !=null)
				{
					sqlParameter.Value = Parameters._FaxNumber;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// Money inputs expect a value convertible to decimal.
				sqlParameter = new System.Data.SqlClient.SqlParameter("@OperatingCosts",System.Data.SqlDbType.Money,21);
				sqlParameter.SourceColumn="OperatingCosts";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._OperatingCosts !=null)
				{
					sqlParameter.Value = Parameters._OperatingCosts;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				sqlParameter = new System.Data.SqlClient.SqlParameter("@StaffCosts",System.Data.SqlDbType.Money,21);
				sqlParameter.SourceColumn="StaffCosts";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._StaffCosts !=null)
				{
					sqlParameter.Value = Parameters._StaffCosts;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// A DateTime below SQL Server's datetime range, such as an unset
				// DateTime.MinValue, fails when the command executes.
				sqlParameter = new System.Data.SqlClient.SqlParameter("@LastUpdated",System.Data.SqlDbType.DateTime,16);
				sqlParameter.SourceColumn="LastUpdated";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._LastUpdated !=null)
				{
					sqlParameter.Value = Parameters._LastUpdated;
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

				sqlParameter = new System.Data.SqlClient.SqlParameter("@ChiefManager",System.Data.SqlDbType.NVarChar,30);
				sqlParameter.SourceColumn="ChiefManager";
				sqlParameter.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._ChiefManager !=null)
				{
					sqlParameter.Value = Parameters._ChiefManager;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// Unlike the other inputs, this one has no SourceColumn. Execute runs the command
				// directly rather than through a data adapter, so SourceColumn has no effect on
				// this call either way.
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

				// Reaching here means all fifteen parameters, the return slot plus fourteen
				// inputs, are on the command.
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
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServices Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				// DBNull.Value is a singleton, so a reference comparison is enough; a DBNull
				// return is stored as null, so callers test one value for "no code".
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
		/// Returns true only when every step and the execution itself succeed. True does not mean
		/// the update was accepted: the code stored through setRETURN_VALUE carries the header
		/// results, such as 1 for a duplicate title or mail stop, and must be checked separately.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServices Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool result = false;
			try
			{
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				result = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				// An early return still runs the finally block, which disposes any command already
				// created.
				if(!result) return false;
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				result = DeclareParameters(ref Parameters, ref SqlCommand);
				if(!result) return false;
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// A SqlException here, such as a timeout, leaves errorSource at
				// Err4_QueryExecution.
				int RecordsAffected = SqlCommand.ExecuteNonQuery();
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				result = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch(SqlException e)
			{
				// A SqlException keeps whatever stage errorSource already holds.
				Parameters.sqlException = e;
				result = false;
			}
			catch(Exception e)
			{
				Parameters.otherException = e;
				result = false;
				// Any other exception replaces the stage with Err6_Other, so non-SQL failures,
				// such as a parameter value SqlClient cannot convert, do not show which stage
				// failed.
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
			// Whichever path ends the call, errorSource reads Err0_NoError exactly when the
			// returned value is true.
			return result;
		}
		#endregion

		#region Internal variables
		/// <summary>
		/// Empty, so when the parameter object carries no connection string, InitializeConnection
		/// goes on to the registry lookup.
		/// </summary>
		private string ConnectionString = "";
		#endregion

		#region Constructors and Disposes
		/// <summary>
		/// Nothing to release: this class keeps no connection or command between calls, because
		/// Execute creates and disposes them within each call.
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
		/// Dispose(false) has no work, so the finalizer does nothing beyond completing the dispose
		/// pattern.
		/// </summary>
		~spU_VtkVoluntaryServices()
		{
			Dispose(false);
		}
		#endregion
	}
}
