/*
 * Runs the spU_VtkMealsProvided stored procedure with every field of a
 * Parameters.spU_VtkMealsProvided object and reads back the procedure's return value. Execute
 * calls three private steps in order. InitializeConnection opens or borrows a connection and
 * builds the command, DeclareParameters adds the SQL parameters, and RetrieveParameters copies
 * @RETURN_VALUE back. The parameters object is the shared state: before each step Execute records
 * the running stage in errorSource, and each step stores a caught exception on that object and
 * returns false instead of throwing.
 */
using System;
using System.Data;

using System.Data.SqlClient;
using System.Data.SqlTypes;

using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	[Serializable]
	public class spU_VtkMealsProvided : IDisposable
	{

		/// <summary>
		/// The Disposing branch is empty, so disposing releases nothing; connections are opened and
		/// closed within each Execute call instead.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected void Dispose( bool Disposing)
		{
			if(Disposing)
			{
			}
		}

		/// <summary>
		/// When the parameters carry a SqlConnection, a command is created on it and the out
		/// connection is set to null. Otherwise a new connection is opened from the first non-empty
		/// value among the parameters' ConnectionString, this instance's field and the registry. On
		/// failure both outs are null, the exception is stored and false is returned.
		/// </summary>
		private bool InitializeConnection(ref Parameters.spU_VtkMealsProvided Parameters,
			out SqlConnection SqlConnection,
			out SqlCommand SqlCommand)
		{
			try
			{
				if(Parameters.SqlConnection == null)
				{
					string connectionString;

					if(string.IsNullOrEmpty(Parameters.ConnectionString))
					{
						if(this.ConnectionString == "")
							connectionString = Information.GetConnectionStringFromRegistry();
						else
							connectionString = this.ConnectionString;
					}
					else
						connectionString = Parameters.ConnectionString;

					// If every source yields an empty string, an ArgumentException is thrown; the
					// catch below stores it in otherException.
					if(connectionString == "")
						throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// The stage moves to connection opening only here, so a failure while choosing
					// the string is still reported as Err1_ConnectionInitialization.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(connectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// A null connection marks the connection as borrowed, so Execute's cleanup
					// leaves the caller's connection open.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
				
				// The parameters' transaction, which may be null, is attached so the procedure
				// runs inside the caller's transaction.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkMealsProvided";
				return true;
			}
			catch(SqlException exc)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = exc;
				return false;
			}
			catch(Exception exc)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = exc;
				return false;
			}
		}

		private bool DeclareParameters(ref Parameters.spU_VtkMealsProvided Parameters,
			ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter workParam;

				workParam = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				workParam.Direction = ParameterDirection.ReturnValue;
				workParam.IsNullable = true;
				workParam.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(workParam);

				workParam = new SqlParameter("@Id", SqlDbType.Int, 4);
				workParam.SourceColumn = "Id";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._Id != null))
					workParam.Value = Parameters._Id;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				workParam = new SqlParameter("@DateOfMeal", SqlDbType.DateTime, 16);
				workParam.SourceColumn = "DateOfMeal";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._DateOfMeal != null))
					workParam.Value = Parameters._DateOfMeal;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				workParam = new SqlParameter("@InstitutionFK", SqlDbType.Int, 4);
				workParam.SourceColumn = "InstitutionFK";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._InstitutionFK != null))
					workParam.Value = Parameters._InstitutionFK;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				workParam = new SqlParameter("@VolunteerFK", SqlDbType.Int, 4);
				workParam.SourceColumn = "VolunteerFK";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._VolunteerFK != null))
					workParam.Value = Parameters._VolunteerFK;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				workParam = new SqlParameter("@NumberOfMeals", SqlDbType.Int, 4);
				workParam.SourceColumn = "NumberOfMeals";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._NumberOfMeals != null))
					workParam.Value = Parameters._NumberOfMeals;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				workParam = new SqlParameter("@IsUnscheduled", SqlDbType.Bit, 1);
				workParam.SourceColumn = "IsUnscheduled";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._IsUnscheduled != null))
					workParam.Value = Parameters._IsUnscheduled;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				// With Size 50, a longer string is cut to 50 characters when it is sent; @HowAdded
				// below keeps only one character.
				workParam = new SqlParameter("@NameOfUnscheduled", SqlDbType.VarChar, 50);
				workParam.SourceColumn = "NameOfUnscheduled";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._NameOfUnscheduled != null))
					workParam.Value = Parameters._NameOfUnscheduled;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				workParam = new SqlParameter("@HowAdded", SqlDbType.VarChar, 1);
				workParam.SourceColumn = "HowAdded";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._HowAdded != null))
					workParam.Value = Parameters._HowAdded;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				workParam = new SqlParameter("@IsReprinted", SqlDbType.Bit, 1);
				workParam.SourceColumn = "IsReprinted";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._IsReprinted != null))
					workParam.Value = Parameters._IsReprinted;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				workParam = new SqlParameter("@TimeLastPrinted", SqlDbType.DateTime, 16);
				workParam.SourceColumn = "TimeLastPrinted";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._TimeLastPrinted != null))
					workParam.Value = Parameters._TimeLastPrinted;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				workParam = new SqlParameter("@IsRemovedFromList", SqlDbType.Bit, 1);
				workParam.SourceColumn = "IsRemovedFromList";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._IsRemovedFromList != null))
					workParam.Value = Parameters._IsRemovedFromList;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				workParam = new SqlParameter("@Ver", SqlDbType.Int, 4);
				workParam.SourceColumn = "Ver";
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._Ver != null))
					workParam.Value = Parameters._Ver;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				// @ConsiderNull has no SourceColumn because it maps to no column; _ConsiderNull is
				// passed straight through.
				workParam = new SqlParameter("@ConsiderNull", SqlDbType.Bit, 1);
				workParam.Direction = ParameterDirection.Input;

				if((Parameters._ConsiderNull != null))
					workParam.Value = Parameters._ConsiderNull;
				else
				{
					workParam.IsNullable = true;
					workParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(workParam);

				return true;
			}
			catch(SqlException exc)
			{
				Parameters.sqlException = exc;
				return false;
			}
			catch(Exception exc)
			{
				Parameters.otherException = exc;
				return false;
			}
		}

		/// <summary>
		/// Reads back only the return slot. A DBNull result reaches setRETURN_VALUE as null, so
		/// callers test for null rather than DBNull.
		/// </summary>
		private bool RetrieveParameters(ref Parameters.spU_VtkMealsProvided Parameters, 
			ref SqlCommand SqlCommand)
		{
			object workParam;
			try
			{
				workParam = SqlCommand.Parameters["@RETURN_VALUE"].Value;
				if(workParam != System.DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);

				return true;
			}
			catch(SqlException exc)
			{
				Parameters.sqlException = exc;
				return false;
			}
			catch(Exception exc)
			{
				Parameters.otherException = exc;
				return false;
			}
		}
		
		/// <summary>
		/// The ref parameters object carries the inputs in and the return value, errorSource and
		/// any exception out. For example, if Open fails, the method returns false with errorSource
		/// still Err3_ConnectionOpening and the error in sqlException.
		/// </summary>
		public bool Execute(ref Parameters.spU_VtkMealsProvided Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;

			bool Result = false;

			try
			{
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				Result = this.InitializeConnection(ref Parameters, 
					out SqlConnection,
					out SqlCommand);
				if(! Result)
					return false;

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				Result = this.DeclareParameters(ref Parameters, 
					ref SqlCommand);
				if(! Result)
					return false;

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// Rows the procedure might return are not read; only the return value is collected
				// afterwards.
				SqlCommand.ExecuteNonQuery();

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				Result = this.RetrieveParameters(ref Parameters, 
					ref SqlCommand);
			}
			catch(SqlException exc)
			{
				// A SqlException leaves errorSource at the stage that was running, such as
				// Err4_QueryExecution. Only other exceptions switch it to Err6_Other.
				Parameters.sqlException = exc;
				Result = false;
			}
			catch(Exception exc)
			{
				Parameters.otherException = exc;
				Result = false;

				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// The finally block also runs on the early returns above. It disposes the command
				// if one was built. It closes the connection only if it was opened here and no
				// transaction was supplied.
				if(SqlCommand != null)
					SqlCommand.Dispose();
				if(Parameters.SqlTransaction == null)
					if(SqlConnection != null)
						if(SqlConnection.State == ConnectionState.Open)
							SqlConnection.Close();

				// On success the stage marker resets to Err0_NoError; on failure it keeps naming
				// the stage that failed.
				if(Result)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			
			return Result;
		}
		/// <summary>
		/// A private fallback connection string that starts empty and has no setter in this class,
		/// so the registry value is used whenever the parameters give no string.
		/// </summary>
		private string ConnectionString = "";
	}
}
