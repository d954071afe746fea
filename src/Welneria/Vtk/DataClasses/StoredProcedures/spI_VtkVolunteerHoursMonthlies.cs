/*
 * Runs the spI_VtkVolunteerHoursMonthlies stored procedure using a parameter object of the same
 * name, then writes the procedure's return value and Id back into it. Execute moves through
 * connection setup, parameter declaration, execution and retrieval, recording each stage in the
 * object's errorSource before the stage starts. A false result can therefore be traced to the
 * failing stage through ErrorSource, SqlException and OtherException. The helpers report failure
 * by storing the exception and returning false, and Execute catches what ExecuteNonQuery throws.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;


namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    public class spI_VtkVolunteerHoursMonthlies : IDisposable
    {
        /// <summary>
        /// Empty, because Execute creates its command and any connection inside each call, so
        /// nothing is held here to release.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Chooses where the command runs. With no SqlConnection in the parameter object, it opens
        /// its own, taking the connection string from the parameter object first, then from this
        /// class's ConnectionString field, then from Information.GetConnectionStringFromRegistry.
        /// An empty result throws ArgumentException, which the general catch stores in
        /// otherException. With a supplied connection, it returns null for the connection so that
        /// Execute leaves that connection alone.
        /// </summary>
        bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerHoursMonthlies Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
        {
            try
            {
                // Use the connection, transaction and timeout that are passed in the Parameters, if exist and valid
                if(Parameters.SqlConnection == null)
                {
                    string tmpConnectionString;
                    if(string.IsNullOrEmpty(Parameters.ConnectionString))
                        if(ConnectionString == "") // connectionString from parameters and connectionString from class are both empty
                            tmpConnectionString = Information.GetConnectionStringFromRegistry();
                        else // use the connectionString from class instead of parameters
                            tmpConnectionString = ConnectionString;
                    else // use the connectionString from parameters
                        tmpConnectionString = Parameters.ConnectionString;
                    if(tmpConnectionString=="") throw new System.ArgumentException("The connection string cannot be empty.","ConnectionString");
                    // Set only after the string is known to be non-empty, so a missing string
                    // reports Err1_ConnectionInitialization and a failed Open reports
                    // Err3_ConnectionOpening.
                    Parameters.errorSource=ErrorSourceEnum.Err3_ConnectionOpening;
                    SqlConnection = new SqlConnection(tmpConnectionString);
                    SqlConnection.Open();
                    SqlCommand = SqlConnection.CreateCommand();
                } // if(Parameters.SqlConnection == null)
                else
                {
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                } // if(Parameters.SqlConnection == null)
                // The caller's transaction, or null, is attached whether the connection was
                // supplied or opened here.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                // Always positive, because the parameter object's setter turns zero or less into
                // 30 seconds.
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure;
                SqlCommand.CommandText = "spI_VtkVolunteerHoursMonthlies";
                return true;
            }
            catch(System.Data.SqlClient.SqlException sqlException)
            {
                // Nulling both outputs keeps Execute's finally block away from a connection or
                // command that failed to open.
                SqlConnection = null;
                SqlCommand = null;
                Parameters.sqlException = sqlException;
                return false;
            }
            catch(System.Exception otherException)
            {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.otherException = otherException;
                return false;
            }
        }

        bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerHoursMonthlies Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                SqlParameter SqlParameterTemp;
                // Return value
                SqlParameterTemp = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.ReturnValue;
                SqlParameterTemp.IsNullable = true;
                SqlParameterTemp.Value = System.DBNull.Value;
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@Id", SqlDbType.Int, 4);
                // InputOutput lets the procedure both read the caller's _Id, or NULL, and write a
                // value back, which RetrieveParameters then copies into _Id.
                SqlParameterTemp.Direction = ParameterDirection.InputOutput;
                if (Parameters._Id != null)
                    SqlParameterTemp.Value = Parameters._Id;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@VolunteerFK", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._VolunteerFK != null)
                    SqlParameterTemp.Value = Parameters._VolunteerFK;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@StationFK", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._StationFK != null)
                    SqlParameterTemp.Value = Parameters._StationFK;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@OrganizationFK", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._OrganizationFK != null)
                    SqlParameterTemp.Value = Parameters._OrganizationFK;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@ServiceAssignmentFK", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._ServiceAssignmentFK != null)
                    SqlParameterTemp.Value = Parameters._ServiceAssignmentFK;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@ScheduleFK", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._ScheduleFK != null)
                    SqlParameterTemp.Value = Parameters._ScheduleFK;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@CalendarMonth", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._CalendarMonth != null)
                    SqlParameterTemp.Value = Parameters._CalendarMonth;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@CalendarYear", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._CalendarYear != null)
                    SqlParameterTemp.Value = Parameters._CalendarYear;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@FiscalMonthOrder", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._FiscalMonthOrder != null)
                    SqlParameterTemp.Value = Parameters._FiscalMonthOrder;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@FiscalYear", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._FiscalYear != null)
                    SqlParameterTemp.Value = Parameters._FiscalYear;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                // Hours and Visits are sent as integers, so the objects in _Hours and _Visits must
                // convert to int when the command runs.
                SqlParameterTemp = new SqlParameter("@Hours", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._Hours != null)
                    SqlParameterTemp.Value = Parameters._Hours;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@Visits", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._Visits != null)
                    SqlParameterTemp.Value = Parameters._Visits;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@Ver", SqlDbType.Int, 4);
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._Ver != null)
                    SqlParameterTemp.Value = Parameters._Ver;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                return true;
            }
            catch(System.Data.SqlClient.SqlException sqlException)
            {
                Parameters.sqlException = sqlException;
                return false;
            }
            catch(System.Exception otherException)
            {
                Parameters.otherException = otherException;
                return false;
            }
        }

        bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerHoursMonthlies Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                // return value
                if( SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
                    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
                else
                    Parameters.setRETURN_VALUE(null);
                if( SqlCommand.Parameters["@Id"].Value != System.DBNull.Value)
                    Parameters._Id = SqlCommand.Parameters["@Id"].Value;
                else
                    Parameters._Id = null;
                return true;
            }
            catch(System.Data.SqlClient.SqlException sqlException)
            {
                Parameters.sqlException = sqlException;
                return false;
            }
            catch(System.Exception otherException)
            {
                Parameters.otherException = otherException;
                return false;
            }
        }

        /// <summary>
        /// Returns true only when every stage succeeds, and then sets errorSource to Err0_NoError.
        /// The exception fields are not cleared first, so even after a true result, a SqlException
        /// or OtherException from an earlier failed run on the same object can still be present
        /// until Reset.
        /// </summary>
        public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerHoursMonthlies Parameters)
        {
            // Initialize variables
            SqlConnection SqlConnectionTemp = null;
            SqlCommand SqlCommandTemp = null;
            bool returnValue = false;

            try
            {
                // Initialize connection and command
                Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                returnValue = InitializeConnection(ref Parameters, out SqlConnectionTemp, out SqlCommandTemp);
                // An early return still passes through finally; after a failed
                // InitializeConnection both temporaries are null, so nothing is disposed or
                // closed.
                if (!returnValue)
                    return false;
                // Declare the parameters
                Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                returnValue = DeclareParameters(ref Parameters, ref SqlCommandTemp);
                // After a failed DeclareParameters, finally disposes the command and closes a
                // connection this call opened, as long as no transaction was supplied.
                if (!returnValue)
                    return false;
                // Execute the Query
                Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                SqlCommandTemp.ExecuteNonQuery();
                // Retrieve the parameters
                Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                returnValue = RetrieveParameters(ref Parameters, ref SqlCommandTemp);
            }
            catch(System.Data.SqlClient.SqlException sqlException)
            {
                // The stage set before the failing step is kept, so a SqlException thrown by
                // ExecuteNonQuery leaves errorSource at Err4_QueryExecution.
                Parameters.sqlException = sqlException;
                returnValue = false;
            }
            catch(System.Exception otherException)
            {
                Parameters.otherException = otherException;
                // Any other exception overwrites the stage with Err6_Other, so the step it came
                // from is no longer shown.
                returnValue = false;
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally
            {
                // Finalize the command
                if(SqlCommandTemp !=null) SqlCommandTemp.Dispose();
                // Close the connection if created locally
                if(Parameters.SqlTransaction == null && SqlConnectionTemp != null && SqlConnectionTemp.State == ConnectionState.Open)
                    SqlConnectionTemp.Close();
                // Success overrides the stage with Err0_NoError. The close just above reads State
                // only after confirming the connection exists, and it closes only a connection
                // this call opened while no transaction was supplied.
                if(returnValue) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
            }
            return returnValue;
        }

        /// <summary>
        /// Fallback connection string, used between the parameter object's string and the registry;
        /// it starts empty, so unless it is changed the registry is consulted whenever the
        /// parameter object has no string.
        /// </summary>
        string ConnectionString = "";
    }
}
