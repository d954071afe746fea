/*
 * Calls the database procedure spU_VtkVolunteerContactInformation with the values held in a
 * Parameters.spU_VtkVolunteerContactInformation object, and reports the outcome through that same
 * object. Execute runs three private steps in a fixed order. InitializeConnection builds a
 * stored-procedure command on either the caller's connection or a newly opened one.
 * DeclareParameters adds @RETURN_VALUE and one input per field, and RetrieveParameters copies the
 * return code back. Each step catches its own exceptions, stores them on the parameters object and
 * returns false, so Execute stops at the first false. Before each step Execute writes that step
 * into errorSource, so after a failure errorSource names where the call stopped.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// EncapsulatedProcedure spU_VtkVolunteerContactInformation
	///  This procedure updates values in the table: 
	///  VtkVolunteerContactInformation
	/// </summary>
	public class spU_VtkVolunteerContactInformation : System.IDisposable 
	{		private string ConnectionString = "";
		/// <summary>
		///	This procedure must be activated as a procedure in the Database server, 
		///	with the name. Parameter Input is declared as a single parameter of 
		///	the class Parameter defined elsewhere. It will return a single output of the
		///	same class. 
		/// </summary>
		/// <param name="Parameters">A reference to the parameters to this procedure</param>
		/// <returns>A boolean result, true for success, false for failure.</returns>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerContactInformation Parameters)
		{
			// Declared outside the try so the finally block can reach whatever was created.
			// SqlConnection stays null when the caller supplied the connection, and that is how
			// finally knows not to close it.
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool Results = false;
			try
			{
				// errorSource is moved forward before each step and is not reset on failure, so a
				// false result leaves it at the failing step. For example, an unreachable server
				// leaves Err3_ConnectionOpening, which InitializeConnection sets just before
				// opening.
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization; 
				Results = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				// Returning from inside the try still runs the finally block, which disposes and
				// closes whatever exists at that point.
				if (!Results) return false;
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting; 
				Results =  DeclareParameters(ref Parameters, ref SqlCommand);
				if (!Results) return false;
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution; 
				// The affected-row count is discarded, so the procedure's outcome reaches the
				// caller only as @RETURN_VALUE. A caller-supplied connection that is not open
				// makes this throw a non-SQL exception, which ends in Err6_Other.
				SqlCommand.ExecuteNonQuery();
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval; 
				// Reached only when the procedure ran without throwing, so the return value read
				// here always comes from a completed call.
				Results = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch (System.Data.SqlClient.SqlException Exception01) 
			{
				// errorSource is left as it is, so it still names the step that raised the
				// SqlException, usually Err4_QueryExecution from ExecuteNonQuery.
				Parameters.sqlException = Exception01;
				Results = false;
			}
			catch(System.Exception Exception02) 
			{
				Parameters.otherException = Exception02;
				Results = false;
				// A non-SQL exception overwrites the recorded step with Err6_Other, so the stage
				// where it happened is not kept.
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if(SqlCommand != null) SqlCommand.Dispose();
				// A connection is closed only when this method opened it and no transaction is
				// set. With Parameters.SqlTransaction set, a connection opened here stays open
				// after Execute returns. A connection passed in through Parameters.SqlConnection
				// is never closed here, because the local variable is null in that case.
				if(Parameters.SqlTransaction == null && SqlConnection != null && SqlConnection.State == ConnectionState.Open ) SqlConnection.Close();
				// Err0_NoError is written only on success; on failure the stage or Err6_Other
				// recorded earlier stays for the caller to read.
				if (Results) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			} // End try ... catch ... finally.
			return Results;
		}

		/// <summary>
		/// Execute creates and releases its connection and command on every call, so this object
		/// holds nothing between calls for Dispose to release.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		protected void Dispose(bool Disposing)
		{
			if(Disposing) 
			{
			}
		}
		protected void Finalize()
		{
			Dispose(false);
		}

		/// <summary>
		/// Chooses the connection in this order: Parameters.SqlConnection if set; else
		/// Parameters.ConnectionString if non-empty; else this.ConnectionString if non-empty; else
		/// the string returned by Information.GetConnectionStringFromRegistry. On any exception it
		/// sets both out parameters to null, records the exception and returns false, so Execute
		/// skips every later step.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerContactInformation Parameters, 
			out SqlConnection SqlConnection, 
			out SqlCommand SqlCommand)
		{
			try 
			{ 
				// If the DB Connection was not initialized, we will be using the connection string.
				if (Parameters.SqlConnection==null) 
				{
					string ConnectionString;
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
					{
						// This fallback is reached only when Parameters.ConnectionString is null
						// or empty. this.ConnectionString starts as an empty string, so the
						// registry lookup is taken unless that field holds a value.
						if (this.ConnectionString == "") ConnectionString = Welneria.Vtk.DataClasses.Information.GetConnectionStringFromRegistry();
						else ConnectionString = this.ConnectionString;
					}
					else ConnectionString = Parameters.ConnectionString;
					// An empty string, for example from the registry lookup, throws
					// ArgumentException. The second catch below stores it in otherException while
					// errorSource is still Err1_ConnectionInitialization.
					if (ConnectionString == "") throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
					// Set right before the connection is built and opened, so a bad connection
					// string or a failed Open is reported as Err3 rather than Err1.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening; 
					SqlConnection = new SqlConnection(ConnectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand(); 
				}
				else 
				{
					// Left null so that Execute's finally does not close a connection the caller
					// owns. The caller's connection must already be open, and any transaction set
					// must belong to it.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				} // End if the DB Connection was not initialized, we will be using the connection string.
				// If we want an Sql Command to fit into a transaction, we should set it like this.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// Only stored procedure syntax is supported by this routine.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				// With CommandType.StoredProcedure, CommandText is taken as a procedure name and
				// the parameters below are bound by name rather than by position.
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkVolunteerContactInformation";
				return true;
			} 
			catch (System.Data.SqlClient.SqlException Exception01) 
			{
				// Nulling the out parameters tells Execute's finally there is nothing to dispose
				// or close.
				SqlConnection = null; 
				SqlCommand = null; 
				Parameters.sqlException = Exception01;
				return false;
			}
			catch (System.Exception Exception02) 
			{
				SqlConnection = null; 
				SqlCommand = null; 
				Parameters.otherException = Exception02;
				return false;
			} // End try ... catch ... 
		} // End InitializeConnection

		/// <summary>
		/// Adds the parameters of the stored procedure to the command.
		/// </summary>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerContactInformation Parameters, ref SqlCommand SqlCommand)
		{
			try
			{ 
				SqlParameter TempSqlParameter; 
				// @RETURN_VALUE
				TempSqlParameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4); 
                // The ReturnValue direction receives the integer from the procedure's RETURN. The
                // DBNull set below is only a placeholder that the call overwrites.
                TempSqlParameter.Direction = ParameterDirection.ReturnValue;
				TempSqlParameter.IsNullable = true; 
				TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
// Every field follows the same pattern: a non-null value is sent as given, while null becomes
// DBNull.Value so the procedure receives SQL NULL. A plain null in Value would count as a
// parameter not supplied.
if (Parameters._Id	!= null)
{
				TempSqlParameter = new SqlParameter("@Id", SqlDbType.Int, 4); 
				// SourceColumn matters only when the command is used by a data adapter;
				// ExecuteNonQuery ignores it.
				TempSqlParameter.SourceColumn = "Id";
                TempSqlParameter.Direction = ParameterDirection.Input;
				// The value goes in as an object without conversion here. One that cannot become
				// an Int fails later, inside ExecuteNonQuery, and is reported as a query-execution
				// error.
				TempSqlParameter.Value = Parameters._Id;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@Id", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "Id";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._VolunteerFK	!= null)
{
				TempSqlParameter = new SqlParameter("@VolunteerFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "VolunteerFK";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._VolunteerFK;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@VolunteerFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "VolunteerFK";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._StreetAddress1	!= null)
{
				// The size caps the string that is sent: a 40-character street address is sent as
				// its first 35 characters.
				TempSqlParameter = new SqlParameter("@StreetAddress1", SqlDbType.VarChar, 35); 
				TempSqlParameter.SourceColumn = "StreetAddress1";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._StreetAddress1;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@StreetAddress1", SqlDbType.VarChar, 35); 
				TempSqlParameter.SourceColumn = "StreetAddress1";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._StreetAddress2	!= null)
{
				TempSqlParameter = new SqlParameter("@StreetAddress2", SqlDbType.VarChar, 35); 
				TempSqlParameter.SourceColumn = "StreetAddress2";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._StreetAddress2;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@StreetAddress2", SqlDbType.VarChar, 35); 
				TempSqlParameter.SourceColumn = "StreetAddress2";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._City	!= null)
{
				TempSqlParameter = new SqlParameter("@City", SqlDbType.VarChar, 30); 
				TempSqlParameter.SourceColumn = "City";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._City;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@City", SqlDbType.VarChar, 30); 
				TempSqlParameter.SourceColumn = "City";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._StateFK	!= null)
{
				TempSqlParameter = new SqlParameter("@StateFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "StateFK";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._StateFK;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@StateFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "StateFK";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._ZipCode	!= null)
{
				// A ZIP value longer than 10 characters, such as "12345-67890", is cut to its
				// first 10 characters.
				TempSqlParameter = new SqlParameter("@ZipCode", SqlDbType.VarChar, 10); 
				TempSqlParameter.SourceColumn = "ZipCode";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._ZipCode;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@ZipCode", SqlDbType.VarChar, 10); 
				TempSqlParameter.SourceColumn = "ZipCode";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._Telephone	!= null)
{
				TempSqlParameter = new SqlParameter("@Telephone", SqlDbType.VarChar, 30); 
				TempSqlParameter.SourceColumn = "Telephone";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._Telephone;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@Telephone", SqlDbType.VarChar, 30); 
				TempSqlParameter.SourceColumn = "Telephone";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._AlternateTelephone	!= null)
{
				TempSqlParameter = new SqlParameter("@AlternateTelephone", SqlDbType.VarChar, 30); 
				TempSqlParameter.SourceColumn = "AlternateTelephone";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._AlternateTelephone;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@AlternateTelephone", SqlDbType.VarChar, 30); 
				TempSqlParameter.SourceColumn = "AlternateTelephone";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._AlternateTelephone2	!= null)
{
				TempSqlParameter = new SqlParameter("@AlternateTelephone2", SqlDbType.VarChar, 30); 
				TempSqlParameter.SourceColumn = "AlternateTelephone2";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._AlternateTelephone2;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@AlternateTelephone2", SqlDbType.VarChar, 30); 
				TempSqlParameter.SourceColumn = "AlternateTelephone2";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._EMailAddress	!= null)
{
				TempSqlParameter = new SqlParameter("@EMailAddress", SqlDbType.VarChar, 50); 
				TempSqlParameter.SourceColumn = "EMailAddress";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._EMailAddress;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@EMailAddress", SqlDbType.VarChar, 50); 
				TempSqlParameter.SourceColumn = "EMailAddress";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._Ver	!= null)
{
				TempSqlParameter = new SqlParameter("@Ver", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "Ver";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._Ver;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@Ver", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "Ver";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
// @ConsiderNull is the only input here without a SourceColumn and is sent as a Bit, so a bool true
// arrives as 1.
if (Parameters._ConsiderNull	!= null)
{
				TempSqlParameter = new SqlParameter("@ConsiderNull", SqlDbType.Bit, 1); 
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._ConsiderNull;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@ConsiderNull", SqlDbType.Bit, 1); 
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.

				// The set of parameters is the same on every call; only their values vary, and
				// nulls become SQL NULL.
				return true;
			}
		catch (System.Data.SqlClient.SqlException Exception01) 
		{
			Parameters.sqlException = Exception01;
			return false;
		}
		catch(System.Exception Exception02) 
		{
			Parameters.otherException = Exception02;
			return false;
		}
			} // End DeclareParameters 
		/// <summary>
		/// Copies the output parameters of the stored procedure back to the parameters object.
		/// </summary>
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerContactInformation Parameters, ref SqlCommand SqlCommand)
		{
			// @RETURN_VALUE
			try
			{ 
				// RetrieveParameters turns DBNull into null; any other value is stored as the
				// boxed Int returned by the procedure, and callers read it through _RETURN_VALUE.
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value) 
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value );
				else 
					Parameters.setRETURN_VALUE(null);

				return true;
		}
		catch (System.Data.SqlClient.SqlException Exception01) 
		{
			Parameters.sqlException = Exception01;
			return false;
		}
		catch(System.Exception Exception02) 
		{
			Parameters.otherException = Exception02;
			return false;
		}

			} // End RetrieveParameters
	
	} // End of Procedure spU_VtkVolunteerContactInformation
}
