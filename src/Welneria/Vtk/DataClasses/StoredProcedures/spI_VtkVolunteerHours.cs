/*
 * Runs the spI_VtkVolunteerHours stored procedure with values taken from a parameter object of the
 * same name, then writes the results back into that object. Execute drives four steps in order:
 * InitializeConnection picks or opens a connection and builds the command, DeclareParameters adds
 * the return value and each input, ExecuteNonQuery runs the procedure, and RetrieveParameters
 * copies values back. Before each step the parameter object's errorSource is set to that stage, so
 * after a failure it shows where the run stopped. The helpers catch their own exceptions into the
 * parameter object and return false, and Execute catches what ExecuteNonQuery throws.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    public class spI_VtkVolunteerHours : IDisposable
    {
        /// <summary>
        /// Dispose(true) has no clean-up work to do, so in effect this only suppresses
        /// finalization.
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

        /// <summary>
        /// Produces the command for one run, plus the connection it opened when the caller gave no
        /// SqlConnection. The connection string is chosen in this order:
        /// Parameters.ConnectionString if it is neither null nor empty, then this class's
        /// ConnectionString field if it is not empty, then
        /// Information.GetConnectionStringFromRegistry. For example, with both strings empty the
        /// registry value is used. If that is also empty, an ArgumentException is thrown and caught
        /// below into otherException, and errorSource stays Err1_ConnectionInitialization because
        /// it moves to Err3_ConnectionOpening only after the check.
        /// </summary>
        bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerHours Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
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
                    // From here on, a failure such as an Open that cannot reach the server is
                    // recorded as a connection-opening error rather than an initialization one.
                    Parameters.errorSource=ErrorSourceEnum.Err3_ConnectionOpening;
                    SqlConnection = new SqlConnection(tmpConnectionString);
                    SqlConnection.Open();
                    SqlCommand = SqlConnection.CreateCommand();
                } // if(Parameters.SqlConnection == null)
                else
                {
                    // The caller owns a supplied connection. Returning null here tells Execute not
                    // to close it, and the caller must have it open before the command runs,
                    // because ExecuteNonQuery needs an open connection.
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                } // if(Parameters.SqlConnection == null)
                // Applied in both branches; a null transaction leaves the command outside any
                // transaction.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure;
                SqlCommand.CommandText = "spI_VtkVolunteerHours";
                return true;
            }
            catch(System.Data.SqlClient.SqlException sqlException)
            {
                // Both out values are nulled on failure, so Execute's finally block neither
                // disposes a half-built command nor closes a connection that failed to open.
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

        /// <summary>
        /// Adds the return value first, then nine inputs. Each input takes the matching property's
        /// value. When the property is null, the input gets DBNull.Value with IsNullable set,
        /// because ADO.NET treats a null Value as not supplied rather than as NULL.
        /// </summary>
        bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerHours Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                SqlParameter SqlParameterTemp;
                // Return value
                SqlParameterTemp = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
                // Marked ReturnValue so the procedure's integer RETURN result lands in this
                // parameter after execution, replacing the DBNull it starts with.
                SqlParameterTemp.Direction = ParameterDirection.ReturnValue;
                SqlParameterTemp.IsNullable = true;
                SqlParameterTemp.Value = System.DBNull.Value;
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@VolunteerFK", SqlDbType.Int, 4);
                // SourceColumn ties each parameter to a column name for use with data adapters;
                // the direct ExecuteNonQuery call in Execute does not use it.
                SqlParameterTemp.SourceColumn = "VolunteerFK";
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
                SqlParameterTemp.SourceColumn = "StationFK";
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
                SqlParameterTemp.SourceColumn = "OrganizationFK";
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._OrganizationFK != null)
                    SqlParameterTemp.Value = Parameters._OrganizationFK;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@ScheduleFK", SqlDbType.Int, 4);
                SqlParameterTemp.SourceColumn = "ScheduleFK";
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._ScheduleFK != null)
                    SqlParameterTemp.Value = Parameters._ScheduleFK;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@BenefitingServiceFK", SqlDbType.Int, 4);
                SqlParameterTemp.SourceColumn = "BenefitingServiceFK";
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._BenefitingServiceFK != null)
                    SqlParameterTemp.Value = Parameters._BenefitingServiceFK;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@DateWorked", SqlDbType.DateTime, 16);
                SqlParameterTemp.SourceColumn = "DateWorked";
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._DateWorked != null)
                    SqlParameterTemp.Value = Parameters._DateWorked;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@HoursWorked", SqlDbType.Int, 4);
                SqlParameterTemp.SourceColumn = "HoursWorked";
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._HoursWorked != null)
                    SqlParameterTemp.Value = Parameters._HoursWorked;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                // RecordStatus is sent as a VarChar with size 1, so a longer string is cut to its
                // first character when sent.
                SqlParameterTemp = new SqlParameter("@RecordStatus", SqlDbType.VarChar, 1);
                SqlParameterTemp.SourceColumn = "RecordStatus";
                SqlParameterTemp.Direction = ParameterDirection.Input;
                if (Parameters._RecordStatus != null)
                    SqlParameterTemp.Value = Parameters._RecordStatus;
                else
                {
                    SqlParameterTemp.IsNullable = true;
                    SqlParameterTemp.Value = System.DBNull.Value;
                }
                SqlCommand.Parameters.Add(SqlParameterTemp);
                SqlParameterTemp = new SqlParameter("@Ver", SqlDbType.Int, 4);
                SqlParameterTemp.SourceColumn = "Ver";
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

        /// <summary>
        /// Copies values from the command back into the parameter object after execution, turning
        /// DBNull into null. Besides the return value, it reads six input parameters whose values
        /// are the ones DeclareParameters set, so those properties come back unchanged and a null
        /// stays null. HoursWorked, RecordStatus and Ver are not read back and keep the values the
        /// caller gave.
        /// </summary>
        bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerHours Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                // return value
                if( SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
                    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
                else
                    Parameters.setRETURN_VALUE(null);
                if( SqlCommand.Parameters["@VolunteerFK"].Value != System.DBNull.Value)
                    Parameters._VolunteerFK = SqlCommand.Parameters["@VolunteerFK"].Value;
                else
                    Parameters._VolunteerFK = null;
                if( SqlCommand.Parameters["@StationFK"].Value != System.DBNull.Value)
                    Parameters._StationFK = SqlCommand.Parameters["@StationFK"].Value;
                else
                    Parameters._StationFK = null;
                if( SqlCommand.Parameters["@OrganizationFK"].Value != System.DBNull.Value)
                    Parameters._OrganizationFK = SqlCommand.Parameters["@OrganizationFK"].Value;
                else
                    Parameters._OrganizationFK = null;
                if( SqlCommand.Parameters["@ScheduleFK"].Value != System.DBNull.Value)
                    Parameters._ScheduleFK = SqlCommand.Parameters["@ScheduleFK"].Value;
                else
                    Parameters._ScheduleFK = null;
                if( SqlCommand.Parameters["@BenefitingServiceFK"].Value != System.DBNull.Value)
                    Parameters._BenefitingServiceFK = SqlCommand.Parameters["@BenefitingServiceFK"].Value;
                else
                    Parameters._BenefitingServiceFK = null;
                if( SqlCommand.Parameters["@DateWorked"].Value != System.DBNull.Value)
                    Parameters._DateWorked = SqlCommand.Parameters["@DateWorked"].Value;
                else
                    Parameters._DateWorked = null;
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
        /// Returns true only when all four steps succeed. Exceptions from the helpers are caught
        /// inside them, while a failure in ExecuteNonQuery lands in the catch blocks here. The
        /// exception fields are not cleared at the start, so an exception from an earlier run stays
        /// on the parameter object until Reset.
        /// </summary>
        public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerHours Parameters)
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
                // Returning here still runs the finally block; InitializeConnection nulls both
                // outputs on failure, so there is nothing to release then.
                if (!returnValue)
                    return false;
                // Declare the parameters
                Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                returnValue = DeclareParameters(ref Parameters, ref SqlCommandTemp);
                // After a failed DeclareParameters, the finally block disposes the command and
                // closes a connection this call opened, as long as no transaction was supplied.
                if (!returnValue)
                    return false;
                // Execute the Query
                Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                // A SqlException raised by the procedure is caught below, leaving errorSource at
                // Err4_QueryExecution.
                SqlCommandTemp.ExecuteNonQuery();
                // Retrieve the parameters
                Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                returnValue = RetrieveParameters(ref Parameters, ref SqlCommandTemp);
            }
            catch(System.Data.SqlClient.SqlException sqlException)
            {
                // errorSource is left at whatever stage was running, unlike the general catch
                // below, which overwrites it with Err6_Other.
                Parameters.sqlException = sqlException;
                returnValue = false;
            }
            catch(System.Exception otherException)
            {
                Parameters.otherException = otherException;
                returnValue = false;
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally
            {
                // Finalize the command
                if(SqlCommandTemp !=null) SqlCommandTemp.Dispose();
                // Close the connection if created locally
                if(Parameters.SqlTransaction == null && SqlConnectionTemp != null)
                    if( SqlConnectionTemp .State == ConnectionState.Open )
                        SqlConnectionTemp.Close();
                // Runs after every path so that a successful run reports Err0_NoError, while a
                // failure keeps the stage recorded earlier. The block above closes a connection
                // this call opened only when the caller passed no transaction.
                if(returnValue) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
            }
            return returnValue;
        }

        /// <summary>
        /// Second choice for the connection string, used when the parameter object has none; it
        /// starts empty, and an empty value sends the lookup on to the registry.
        /// </summary>
        string ConnectionString = "";
    }
}
