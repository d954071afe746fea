/*
 * Runs the spU_VtkVolunteerCombinationAssignments stored procedure using the values on a
 * Parameters.spU_VtkVolunteerCombinationAssignments object, and stores the return code and any
 * error on that same object. Execute calls InitializeConnection, DeclareParameters,
 * ExecuteNonQuery and RetrieveParameters in that order, and stops at the first step that reports
 * false. The parameter object is the only state the steps share. Execute writes a stage marker
 * into its errorSource before each step, and the helpers write caught exceptions into its
 * sqlException or otherException fields. Callers check the bool result first, then read
 * ErrorSource and the exception properties to see what went wrong.
 */
using System;
using Welneria.Vtk.DataClasses.Parameters;
 
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    #region Stored Procedure
 
    /// <summary>
    /// This Class allows you to invoke a Stored Procedure on Server.
    /// </summary>
	public class spU_VtkVolunteerCombinationAssignments: IDisposable
	{
       
        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
 
        /// <summary>
        /// The cleanup block is empty because no connection or command outlives a call to Execute;
        /// each call creates and releases its own.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (Disposing)
            {
            }
        }
 
        /// <summary>
        /// Calls Dispose(false), which does nothing, since the cleanup block runs only for true.
        /// </summary>
        protected void Finalize()
        {
            Dispose(false);
        }
        #endregion

        #region Execution
        /// <summary>
        /// Fallback connection string, used when the parameter object has none. While it is empty,
        /// the value from Information.GetConnectionStringFromRegistry is used.
        /// </summary>
        private string ConnectionString = "";
 
        /// <summary>
        /// This Method initialize the connection and the sqlCommand Object that will
        /// permit the execution of a Stored Procedure.
        /// </summary>
        /// <param name="Parameters">This Parameter is a reference to a Parameter Object.</param>
        /// <param name="SqlConnection">The SqlConnection Object that will be assigned to you.</param>
        /// <param name="SqlCommand">The SqlCommand Object that will be assigned to you.</param>
        /// <returns>Returns True if successful, otherwise false and the SqlException will be set.</returns>
        private bool InitializeConnection(ref Parameters.spU_VtkVolunteerCombinationAssignments Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
        {
            try
            {
                // A caller-supplied connection is assumed to be usable as given; only when it is
                // null does this method build and open a connection of its own.
                if (Parameters.SqlConnection==null)
                {
                    //No SqlConnection Object in the parameter class associated with this stored procedure
                    string ConnectionStringToUse;
                    // Both null and "" on the parameter object fall through to the next source.
                    // For example, Parameters.ConnectionString = "" with the field also "" ends up
                    // using Information.GetConnectionStringFromRegistry.
                    if (string.IsNullOrEmpty(Parameters.ConnectionString))
                    {
                        if (ConnectionString=="")
                        {
                            ConnectionStringToUse = Information.GetConnectionStringFromRegistry();
                        }
                        else
                        {
                            ConnectionStringToUse = ConnectionString;
                        }
                    }
                    else
                    {
                        ConnectionStringToUse = Parameters.ConnectionString;
                    }
                    // An empty string from every source raises an ArgumentException, which the
                    // general catch below records as OtherException and turns into a false return.
                    if (ConnectionStringToUse=="")
                    {
                        throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");
                    }
                    // This marker is set only in the branch that opens a connection. With a
                    // caller-supplied connection, errorSource stays at Execute's
                    // Err1_ConnectionInitialization.
                    Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
                    // This connection belongs to this call; it is handed back through the out
                    // parameter so that Execute's finally block can close it.
                    SqlConnection = new System.Data.SqlClient.SqlConnection(ConnectionStringToUse);
                    SqlConnection.Open();
                    SqlCommand = SqlConnection.CreateCommand();
                }
                else
                {
                    //A SqlConnection Object in the parameter class associated with this stored procedure
                    SqlConnection = null;
                    // Setting the out connection to null here keeps Execute from ever closing a
                    // connection it did not open.
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }
                // Any transaction on the parameter object is attached as it is, including null; it
                // is not created or committed here.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                // Seconds before the command gives up; the parameter class keeps this above zero
                // by replacing zero or negative values with 30.
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
                // Because CommandType is StoredProcedure, only the procedure name goes in
                // CommandText, and the values travel as named parameters.
                SqlCommand.CommandText = "spU_VtkVolunteerCombinationAssignments";
                return true;
            }
            catch (System.Data.SqlClient.SqlException err0) 
            {
                // Clearing both outs on failure means Execute's finally block skips dispose and
                // close. The error is reported through the parameter object and a false return
                // rather than an exception.
                SqlConnection = null;
                SqlCommand = null;
                Parameters.sqlException = err0;
                return false;
            }
            catch (Exception err)
            {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.otherException = err;
                return false;
            }
        }
 
        /// <summary>
        /// This Method declare each parameter before assigning their value,
        /// their direction and their type associated with a Stored Procedure.
        /// </summary>
        /// <param name="Parameters">This Parameter is a reference to a Parameter Object.</param>
        /// <param name="SqlCommand">The SqlCommand Object.</param>
        /// <returns>Returns True if successful, otherwise false and the SqlException will be set.</returns>
        private bool DeclareParameters(ref Parameters.spU_VtkVolunteerCombinationAssignments Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
        {
            try
            {
                System.Data.SqlClient.SqlParameter SqlParameter;
                // Declared first with ReturnValue direction and a starting value of DBNull; after
                // ExecuteNonQuery it holds the integer from the procedure's RETURN statement.
                SqlParameter = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
                SqlParameter.Direction = System.Data.ParameterDirection.ReturnValue;
                SqlParameter.IsNullable = true;
                SqlParameter.Value=System.DBNull.Value;
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new System.Data.SqlClient.SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
                // SourceColumn is used only by data adapters, and has no effect on the
                // ExecuteNonQuery call in Execute.
                SqlParameter.SourceColumn = "Id";
                SqlParameter.Direction = System.Data.ParameterDirection.Input;
                // Each input follows the same rule: a non-null object is sent as is, and a null
                // one becomes DBNull.Value, which the procedure receives as SQL NULL. Without the
                // DBNull substitution the parameter would carry no value.
                if (Parameters._Id!=null)
                {
                    SqlParameter.Value=Parameters._Id;
                }
                else
                {
                    SqlParameter.IsNullable = true;
                    SqlParameter.Value=System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameter);
                // The four key parameters here and below are declared as Int, so each object must
                // be convertible to int. A value that cannot be converted fails when
                // ExecuteNonQuery sends it, and Execute reports Err6_Other.
                SqlParameter = new System.Data.SqlClient.SqlParameter("@VolunteerStationProfilesFK", System.Data.SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "VolunteerStationProfilesFK";
                SqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._VolunteerStationProfilesFK!=null)
                {
                    SqlParameter.Value=Parameters._VolunteerStationProfilesFK;
                }
                else
                {
                    SqlParameter.IsNullable = true;
                    SqlParameter.Value=System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new System.Data.SqlClient.SqlParameter("@OrganizationFK", System.Data.SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "OrganizationFK";
                SqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._OrganizationFK!=null)
                {
                    SqlParameter.Value=Parameters._OrganizationFK;
                }
                else
                {
                    SqlParameter.IsNullable = true;
                    SqlParameter.Value=System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new System.Data.SqlClient.SqlParameter("@WorkdayScheduleFK", System.Data.SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "WorkdayScheduleFK";
                SqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._WorkdayScheduleFK!=null)
                {
                    SqlParameter.Value=Parameters._WorkdayScheduleFK;
                }
                else
                {
                    SqlParameter.IsNullable = true;
                    SqlParameter.Value=System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new System.Data.SqlClient.SqlParameter("@BenefitingServiceFK", System.Data.SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "BenefitingServiceFK";
                SqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._BenefitingServiceFK!=null)
                {
                    SqlParameter.Value=Parameters._BenefitingServiceFK;
                }
                else
                {
                    SqlParameter.IsNullable = true;
                    SqlParameter.Value=System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameter);
                // CombinationCode is sized at 8 characters. SqlClient cuts a longer string to that
                // length when sending, so a 10-character code arrives as its first 8 characters.
                SqlParameter = new System.Data.SqlClient.SqlParameter("@CombinationCode", System.Data.SqlDbType.VarChar, 8);
                SqlParameter.SourceColumn = "CombinationCode";
                SqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._CombinationCode!=null)
                {
                    SqlParameter.Value=Parameters._CombinationCode;
                }
                else
                {
                    SqlParameter.IsNullable = true;
                    SqlParameter.Value=System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameter);
                // Declared as Bit, so a bool value such as true is sent as 1 and false as 0; null
                // is sent as SQL NULL like the other inputs.
                SqlParameter = new System.Data.SqlClient.SqlParameter("@IsInactive", System.Data.SqlDbType.Bit, 1);
                SqlParameter.SourceColumn = "IsInactive";
                SqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._IsInactive!=null)
                {
                    SqlParameter.Value=Parameters._IsInactive;
                }
                else
                {
                    SqlParameter.IsNullable = true;
                    SqlParameter.Value=System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new System.Data.SqlClient.SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "Ver";
                SqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._Ver!=null)
                {
                    SqlParameter.Value=Parameters._Ver;
                }
                else
                {
                    SqlParameter.IsNullable = true;
                    SqlParameter.Value=System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameter);
                // ConsiderNull is the only input here declared without a SourceColumn; otherwise
                // it follows the same null-to-DBNull rule.
                SqlParameter = new System.Data.SqlClient.SqlParameter("@ConsiderNull", System.Data.SqlDbType.Bit, 1);
                SqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._ConsiderNull!=null)
                {
                    SqlParameter.Value=Parameters._ConsiderNull;
                }
                else
                {
                    SqlParameter.IsNullable = true;
                    SqlParameter.Value=System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameter);
                return true;
            }
            catch (System.Data.SqlClient.SqlException err0) 
            {
                // A failure here is recorded on the parameter object and returned as false;
                // Execute then stops with errorSource left at Err2_ParametersSetting.
                Parameters.sqlException = err0;
                return false;
            }
            catch (Exception err)
            {
                Parameters.otherException = err;
                return false;
            }
        }
 
        /// <summary>
        /// This Method retrieve each parameter associated with a Stored Procedure.
        /// It is necessary to call this method because any parameter that has a
        /// direction different than Input should be retrieved to build their parameter.
        /// </summary>
        /// <param name="Parameters">This Parameter is a reference to a Parameter Object.</param>
        /// <param name="SqlCommand">The SqlCommand Object.</param>
        /// <returns>Returns True if successful, otherwise false and the SqlException will be set.</returns>
        private bool RetrieveParameters(ref Parameters.spU_VtkVolunteerCombinationAssignments Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
        {
            try
            {
                // Looked up by name, so it depends on DeclareParameters having added
                // "@RETURN_VALUE". A server DBNull becomes a C# null, so for example RETURN 5
                // gives _RETURN_VALUE a boxed int 5, while no value gives null.
                if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
                {
                    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
                }
                else
                {
                    Parameters.setRETURN_VALUE(null);
                }
                return true;
            }
            catch (System.Data.SqlClient.SqlException err0) 
            {
                Parameters.sqlException = err0;
                return false;
            }
            catch (Exception err)
            {
                Parameters.otherException = err;
                return false;
            }
        }
 
        /// <summary>
        /// This Method is responsible for the execution of the Stored Procedure with the Parameters.
        /// </summary>
        /// <param name="Parameters">This Parameter is a reference to a Parameter Object.</param>
        /// <returns>Returns True if successful, otherwise false and the SqlException will be set or the OtherException.</returns>
        public bool Execute(ref Parameters.spU_VtkVolunteerCombinationAssignments Parameters)
        {
            // Kept null until InitializeConnection assigns them, so the finally block disposes or
            // closes only what was actually created.
            System.Data.SqlClient.SqlConnection SqlConnection = null;
            System.Data.SqlClient.SqlCommand SqlCommand = null;
            bool ReturnValue=false;
            try
            {
                // Stage markers advance from Err1 through Err2, Err4 and Err5 as the run proceeds,
                // and they stay at the stage that failed. Earlier exceptions on the parameter
                // object are not cleared here; its Reset method clears them.
                Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                ReturnValue = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
                if (ReturnValue==false)
                {
                    // Returning from inside try still runs the finally block, which cleans up
                    // whatever InitializeConnection left behind.
                    return ReturnValue;
                }
 
                Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                ReturnValue = DeclareParameters(ref Parameters, ref SqlCommand);
                if (ReturnValue==false)
                {
                    return ReturnValue;
                }
                Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                // The affected-row count returned here is not kept; only the return parameter is
                // read back afterwards.
                SqlCommand.ExecuteNonQuery();
                Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                ReturnValue = RetrieveParameters(ref Parameters, ref SqlCommand);
            }
            catch (System.Data.SqlClient.SqlException err0) 
            {
                // A SqlException from ExecuteNonQuery is stored without changing errorSource, so
                // it stays Err4_QueryExecution.
                Parameters.sqlException = err0;
                ReturnValue = false;
            }
            catch (Exception err)
            {
                Parameters.otherException = err;
                ReturnValue = false;
                // Non-SQL exceptions are labelled Err6_Other no matter which stage was running
                // when they were thrown.
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally
            {
                // The command is disposed on every exit path, including the early returns after a
                // failed step.
                if (SqlCommand!=null)
                {
                    SqlCommand.Dispose();
                }
                // Closes the connection only when this call opened it and no transaction is set on
                // the parameter object. A caller's own connection from Parameters.SqlConnection is
                // never closed here.
                if (Parameters.SqlTransaction==null && SqlConnection!=null && SqlConnection.State==System.Data.ConnectionState.Open)
                {
                    SqlConnection.Close();
                }
                if (ReturnValue==true)
                {
                    // Success clears the stage marker to Err0_NoError; a false result keeps the
                    // marker that names the failing stage.
                    Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
                }
            }
            return ReturnValue;
        }
        #endregion
 
    }
    #endregion
}
