/*
 * Executes the spD_VtkVolunteerHours stored procedure using the values in a
 * Parameters.spD_VtkVolunteerHours object and stores the procedure's return status back in that
 * object. Execute runs InitializeConnection, DeclareParameters, ExecuteNonQuery and
 * RetrieveParameters in that order, and it marks the parameter object's errorSource before each
 * step. Exceptions from the steps are caught and kept on the parameter object, so the caller
 * checks the bool result and then ErrorSource and the exception properties. A connection created
 * here is closed at the end when no transaction is set, while a connection supplied by the caller
 * is never closed here.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures {
    using System.Security.Cryptography.X509Certificates;
    using System;
    using System.Data.SqlClient;
    using System.Data;
    using System.Runtime.Remoting;
    using System.Runtime.ConstrainedExecution;
    using System.Configuration.Assemblies;

    public class spD_VtkVolunteerHours : IDisposable {
        #region IDisposable Members

        /// <summary>
        /// Dispose(true) is empty because this class holds nothing that needs releasing.
        /// </summary>
        public void Dispose() {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool Disposing) {
            if (Disposing) {
            }
        }

        protected void Finalize() {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Default connection string, consulted only when the parameter object has none; because it
        /// starts empty, the registry lookup is what normally supplies the string in that case.
        /// </summary>
        private string ConnectionString = "";

        /// <summary>
        /// Prepares the command and reports through its out values who owns the connection: null
        /// means the caller's connection is being used, and non-null means this method opened it
        /// and Execute must close it. Any exception nulls both out values, is stored on Parameters,
        /// and makes the method return false without throwing.
        /// </summary>
        private bool InitializeConnection(ref Parameters.spD_VtkVolunteerHours Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand) {
            try {
                if (Parameters.SqlConnection == null) {
                    string UsedConnectionString;

                    // The resolved string is the parameter object's value when non-empty,
                    // otherwise this class's field, otherwise
                    // Information.GetConnectionStringFromRegistry; with both strings empty, the
                    // registry value is used.
                    if (string.IsNullOrEmpty(Parameters.ConnectionString))
                        if (ConnectionString == "")
                            UsedConnectionString = Information.GetConnectionStringFromRegistry();
                        else
                            UsedConnectionString = ConnectionString;
                    else
                        UsedConnectionString = Parameters.ConnectionString;

                    // ConnectionString value cannot be empty.
                    if (UsedConnectionString == "") throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

                    // Placed after the empty-string check, so the ArgumentException is reported
                    // under Err1_ConnectionInitialization, and only errors from constructing or
                    // opening the connection carry Err3_ConnectionOpening.
                    Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;


                    SqlConnection = new SqlConnection(UsedConnectionString);

                    SqlConnection.Open();

                    SqlCommand = SqlConnection.CreateCommand();
                } else {
                    // A null out connection tells Execute that this connection belongs to the
                    // caller and must not be closed.
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }


                // Passing a null transaction is fine; a non-null one must have been started on the
                // same connection, or SqlClient refuses to run the command.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
                // Parameters are bound by name for a stored-procedure command, so their order
                // below is not significant.
                SqlCommand.CommandText = "spD_VtkVolunteerHours";

                return true;

            } catch (SqlException exception) {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.sqlException = exception;
                return false;
            } catch (Exception exception) {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.otherException = exception;
                return false;
            } finally {
            }
        }

        private bool DeclareParameters(ref Parameters.spD_VtkVolunteerHours Parameters, ref SqlCommand SqlCommand) {
            try {
                SqlParameter sqlParameter;

                // Receives the integer from the procedure's RETURN statement; the DBNull placed
                // here is replaced once ExecuteNonQuery returns.
                sqlParameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
                sqlParameter.Direction = ParameterDirection.ReturnValue;
                sqlParameter.IsNullable = true;
                sqlParameter.Value = DBNull.Value;
                SqlCommand.Parameters.Add(sqlParameter);

                sqlParameter = new SqlParameter("@VolunteerFK", SqlDbType.Int, 4);
                // SourceColumn only has an effect when the command is driven by a data adapter.
                sqlParameter.SourceColumn = "VolunteerFK";
                sqlParameter.Direction = ParameterDirection.Input;

                if (Parameters._VolunteerFK != null)
                    sqlParameter.Value = Parameters._VolunteerFK;
                else {
                    sqlParameter.IsNullable = true;
                    sqlParameter.Value = DBNull.Value;
                }

                SqlCommand.Parameters.Add(sqlParameter);

                sqlParameter = new SqlParameter("@StationFK", SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "StationFK";
                sqlParameter.Direction = ParameterDirection.Input;

                if (Parameters._StationFK != null)
                    sqlParameter.Value = Parameters._StationFK;
                else {
                    sqlParameter.IsNullable = true;
                    sqlParameter.Value = DBNull.Value;
                }

                SqlCommand.Parameters.Add(sqlParameter);

                sqlParameter = new SqlParameter("@OrganizationFK", SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "OrganizationFK";
                sqlParameter.Direction = ParameterDirection.Input;

                if (Parameters._OrganizationFK != null)
                    sqlParameter.Value = Parameters._OrganizationFK;
                else {
                    sqlParameter.IsNullable = true;
                    sqlParameter.Value = DBNull.Value;
                }

                SqlCommand.Parameters.Add(sqlParameter);

                sqlParameter = new SqlParameter("@ScheduleFK", SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "ScheduleFK";
                sqlParameter.Direction = ParameterDirection.Input;

                if (Parameters._ScheduleFK != null)
                    sqlParameter.Value = Parameters._ScheduleFK;
                else {
                    sqlParameter.IsNullable = true;
                    sqlParameter.Value = DBNull.Value;
                }

                SqlCommand.Parameters.Add(sqlParameter);

                sqlParameter = new SqlParameter("@BenefitingServiceFK", SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "BenefitingServiceFK";
                sqlParameter.Direction = ParameterDirection.Input;

                if (Parameters._BenefitingServiceFK != null)
                    sqlParameter.Value = Parameters._BenefitingServiceFK;
                else {
                    sqlParameter.IsNullable = true;
                    sqlParameter.Value = DBNull.Value;
                }

                SqlCommand.Parameters.Add(sqlParameter);

                // The value is sent as SQL DateTime, so any object assigned to _DateWorked must be
                // convertible to a date when the command runs.
                sqlParameter = new SqlParameter("@DateWorked", SqlDbType.DateTime, 4);
                sqlParameter.SourceColumn = "DateWorked";
                sqlParameter.Direction = ParameterDirection.Input;

                if (Parameters._DateWorked != null)
                    sqlParameter.Value = Parameters._DateWorked;
                else {
                    sqlParameter.IsNullable = true;
                    sqlParameter.Value = DBNull.Value;
                }

                SqlCommand.Parameters.Add(sqlParameter);

                sqlParameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "Ver";
                sqlParameter.Direction = ParameterDirection.Input;

                if (Parameters._Ver != null)
                    sqlParameter.Value = Parameters._Ver;
                else {
                    sqlParameter.IsNullable = true;
                    sqlParameter.Value = DBNull.Value;
                }

                SqlCommand.Parameters.Add(sqlParameter);

                return true;

            } catch (SqlException exception) {
                Parameters.sqlException = exception;
                return false;
            } catch (Exception exception) {
                Parameters.otherException = exception;
                return false;
            }
        }

        /// <summary>
        /// Moves the return status into the parameter object, mapping DBNull to null so a missing
        /// status shows up as a null _RETURN_VALUE.
        /// </summary>
        private bool RetrieveParameters(ref Parameters.spD_VtkVolunteerHours Parameters, ref SqlCommand SqlCommand) {
            try {

                if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
                    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
                else
                    Parameters.setRETURN_VALUE(null);

                return true;

            } catch (SqlException exception) {
                Parameters.sqlException = exception;
                return false;
            } catch (Exception exception) {
                Parameters.otherException = exception;
                return false;
            }
        }

        /// <summary>
        /// Returns true only if all four steps succeed. After a false result, ErrorSource tells
        /// which step failed and SqlException or OtherException explains why; for example, a
        /// procedure that raises an error leaves Err4_QueryExecution and fills SqlException.
        /// </summary>
        public bool Execute(ref Parameters.spD_VtkVolunteerHours Parameters) {
            SqlConnection Connection = null;
            SqlCommand Command = null;
            bool Result = false;

            try {

                Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                Result = InitializeConnection(ref Parameters, out Connection, out Command);

                // This early return still passes through finally, which disposes anything created
                // and, because Result is false, keeps the recorded stage.
                if (!Result) return false;

                Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                Result = DeclareParameters(ref Parameters, ref Command);

                if (!Result) return false;

                Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;

                // The number of affected rows is not used; only the return status comes back to
                // the caller.
                Command.ExecuteNonQuery();


                Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                Result = RetrieveParameters(ref Parameters, ref Command);

                } catch (SqlException exception) {
                // The stage is left as it was, so ErrorSource still shows where the SqlException
                // happened.
                Parameters.sqlException = exception;
                Result = false;
            } catch (Exception exception) {
                Parameters.otherException = exception;
                Result = false;
                // For non-SQL exceptions the stage is overwritten with Err6_Other, so the step in
                // which the exception occurred is not kept.
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            } finally {
                // The command is always disposed; the connection is handled separately below.
                if (Command != null) Command.Dispose();

                // Only a connection this method opened can be non-null here, and it is closed only
                // when no transaction is set; with a transaction it stays open.
                if (Parameters.SqlTransaction == null) {
                    if (Connection != null) {
                        if (Connection.State == ConnectionState.Open) Connection.Close();
                    }
                }

                // Set back to Err0_NoError only after a successful run, so a failure keeps its
                // stage.
                if (Result) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
            }

            return Result;
        }

    }
}
