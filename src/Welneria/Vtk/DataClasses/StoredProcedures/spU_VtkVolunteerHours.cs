/*
 * Calls the database procedure spU_VtkVolunteerHours with the values held in a
 * Parameters.spU_VtkVolunteerHours object, and writes the outcome back onto that object. Execute
 * chains InitializeConnection, DeclareParameters, ExecuteNonQuery and RetrieveParameters, and
 * stops at the first step that returns false. Each helper catches its own exceptions into
 * sqlException or otherException rather than throwing. The parameters object is shared state
 * throughout: it supplies the connection, transaction, timeout and field values, and it receives
 * errorSource, the exceptions and the return code.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// EncapsulatedProcedure spU_VtkVolunteerHours
	///  This procedure updates values in the table: 
	///  VtkVolunteerHours
	/// </summary>
	public class spU_VtkVolunteerHours : System.IDisposable 
	{		private string ConnectionString = "";
		/// <summary>
		///	This procedure must be activated as a procedure in the Database server, 
		///	with the name. Parameter Input is declared as a single parameter of 
		///	the class Parameter defined elsewhere. It will return a single output of the
		///	same class. 
		/// </summary>
		/// <param name="Parameters">A reference to the parameters to this procedure</param>
		/// <returns>A boolean result, true for success, false for failure.</returns>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerHours Parameters)
		{
			// The local connection is set only when this method opens one, which lets finally tell
			// its own connection apart from one the caller passed in.
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool Results = false;
			try
			{
				// Each stage is written before it runs, so a false result leaves errorSource at
				// the failing stage. For example, a registry lookup that yields an empty string
				// leaves Err1_ConnectionInitialization.
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization; 
				Results = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				if (!Results) return false;
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting; 
				Results =  DeclareParameters(ref Parameters, ref SqlCommand);
				if (!Results) return false;
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution; 
				// The row count returned is ignored; the outcome is read only from @RETURN_VALUE
				// afterwards.
				SqlCommand.ExecuteNonQuery();
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval; 
				Results = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch (System.Data.SqlClient.SqlException Exception01) 
			{
				// Execute does not clear sqlException or otherException when it starts. When one
				// parameters object is reused, Parameters.Reset clears them along with the field
				// values and errorSource.
				Parameters.sqlException = Exception01;
				Results = false;
			}
			catch(System.Exception Exception02) 
			{
				Parameters.otherException = Exception02;
				Results = false;
				// Replaces the stage with Err6_Other, so a non-SQL failure in any stage is
				// reported the same way.
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if(SqlCommand != null) SqlCommand.Dispose();
				// Closes only a connection opened by this call, and only when no transaction is
				// set. A connection opened here while Parameters.SqlTransaction is set is still
				// open when Execute returns.
				if(Parameters.SqlTransaction == null && SqlConnection != null && SqlConnection.State == ConnectionState.Open ) SqlConnection.Close();
				// Success resets errorSource to Err0_NoError; a failure keeps the value set
				// earlier.
				if (Results) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			} // End try ... catch ... finally.
			return Results;
		}

		/// <summary>
		/// No connection or command outlives a call to Execute, so there is nothing here for
		/// Dispose to release.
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
		/// On success it returns a command configured for the procedure. The command runs on the
		/// caller's connection if Parameters.SqlConnection is set, otherwise on a new connection
		/// opened from the first non-empty of Parameters.ConnectionString, this.ConnectionString
		/// and the registry string.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerHours Parameters, 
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
						// this.ConnectionString starts as an empty string, so unless that field
						// holds a value the registry string is used.
						if (this.ConnectionString == "") ConnectionString = Welneria.Vtk.DataClasses.Information.GetConnectionStringFromRegistry();
						else ConnectionString = this.ConnectionString;
					}
					else ConnectionString = Parameters.ConnectionString;
					// Thrown here so that an empty string is rejected before a connection object
					// is built. The second catch turns it into otherException and a false result.
					if (ConnectionString == "") throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
					// Only failures in building or opening the connection carry
					// Err3_ConnectionOpening.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening; 
					SqlConnection = new SqlConnection(ConnectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand(); 
				}
				else 
				{
					// Parameters.SqlConnection belongs to the caller: it must already be open, it
					// is never closed here, and any transaction set has to be on it.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				} // End if the DB Connection was not initialized, we will be using the connection string.
				// If we want an Sql Command to fit into a transaction, we should set it like this.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// Only stored procedure syntax is supported by this routine.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				// Parameters.CommandTimeOut replaces values of 0 or less with 30, so the timeout
				// used just above is always positive; setting 0 gives 30 seconds, not an unlimited
				// wait.
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkVolunteerHours";
				return true;
			} 
			catch (System.Data.SqlClient.SqlException Exception01) 
			{
				// Clearing both out values tells Execute's finally there is nothing to dispose or
				// close.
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
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerHours Parameters, ref SqlCommand SqlCommand)
		{
			try
			{ 
				SqlParameter TempSqlParameter; 
				// @RETURN_VALUE
				TempSqlParameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4); 
                // Filled in by the call with the procedure's RETURN code; the DBNull below is only
                // a placeholder.
                TempSqlParameter.Direction = ParameterDirection.ReturnValue;
				TempSqlParameter.IsNullable = true; 
				TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
// For each field, a null property becomes DBNull.Value so the procedure receives SQL NULL; any
// other value is passed through unchanged.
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
if (Parameters._StationFK	!= null)
{
				TempSqlParameter = new SqlParameter("@StationFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "StationFK";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._StationFK;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@StationFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "StationFK";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._OrganizationFK	!= null)
{
				TempSqlParameter = new SqlParameter("@OrganizationFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "OrganizationFK";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._OrganizationFK;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@OrganizationFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "OrganizationFK";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._ScheduleFK	!= null)
{
				TempSqlParameter = new SqlParameter("@ScheduleFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "ScheduleFK";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._ScheduleFK;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@ScheduleFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "ScheduleFK";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._BenefitingServiceFK	!= null)
{
				TempSqlParameter = new SqlParameter("@BenefitingServiceFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "BenefitingServiceFK";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._BenefitingServiceFK;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@BenefitingServiceFK", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "BenefitingServiceFK";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._DateWorked	!= null)
{
				// The size does not limit a DateTime value; only its type decides how it is sent.
				TempSqlParameter = new SqlParameter("@DateWorked", SqlDbType.DateTime, 16); 
				TempSqlParameter.SourceColumn = "DateWorked";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._DateWorked;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@DateWorked", SqlDbType.DateTime, 16); 
				TempSqlParameter.SourceColumn = "DateWorked";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._HoursWorked	!= null)
{
				TempSqlParameter = new SqlParameter("@HoursWorked", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "HoursWorked";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._HoursWorked;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@HoursWorked", SqlDbType.Int, 4); 
				TempSqlParameter.SourceColumn = "HoursWorked";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
if (Parameters._RecordStatus	!= null)
{
				// With size 1 only the first character is sent, so "AB" arrives as "A".
				TempSqlParameter = new SqlParameter("@RecordStatus", SqlDbType.VarChar, 1); 
				TempSqlParameter.SourceColumn = "RecordStatus";
                TempSqlParameter.Direction = ParameterDirection.Input;
				TempSqlParameter.Value = Parameters._RecordStatus;
				SqlCommand.Parameters.Add(TempSqlParameter);
} else
{
				TempSqlParameter = new SqlParameter("@RecordStatus", SqlDbType.VarChar, 1); 
				TempSqlParameter.SourceColumn = "RecordStatus";
                TempSqlParameter.Direction = ParameterDirection.Input; 
	TempSqlParameter.IsNullable = true; 
	TempSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(TempSqlParameter);
} // End set Input.
// @Ver is the last input; no @Id or @ConsiderNull is declared for this procedure.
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

				// Reaching this line means every parameter was added; any exception before it
				// returns false with errorSource at Err2_ParametersSetting.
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
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerHours Parameters, ref SqlCommand SqlCommand)
		{
			// @RETURN_VALUE
			try
			{ 
				// DBNull becomes null; otherwise setRETURN_VALUE stores the boxed Int, which
				// callers read through the read-only _RETURN_VALUE.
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
	
	} // End of Procedure spU_VtkVolunteerHours
}
