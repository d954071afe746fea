/*
 * Calls the spI_VtkVoluntaryInstitutions stored procedure with the values held in a matching
 * Parameters object and writes the procedure's return value and @Id back into it. Execute drives
 * four steps in order. InitializeConnection builds a StoredProcedure command on either the
 * caller's connection or one it opens; DeclareParameters adds @RETURN_VALUE and the seven value
 * parameters; ExecuteNonQuery runs the call; and RetrieveParameters copies the outputs. Exceptions
 * from these steps are not rethrown: each is stored in sqlException or otherException and reported
 * as a false return, with errorSource showing which step failed. The command is disposed once
 * created, and a connection opened here is closed unless a transaction was set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures {
    public class spI_VtkVoluntaryInstitutions : IDisposable {
        /// <summary>
        /// Second source for the connection string, consulted only when the parameter object has
        /// none; it starts empty, and while it is empty the registry lookup is used instead.
        /// </summary>
        string ConnectionString = "";

        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty because no resources are held between calls; each Execute creates and releases its
        /// own command.
        /// </summary>
        protected void Dispose(bool Disposing) {
            if (Disposing) {
            }
        }

        protected void Finalize() {
            Dispose(false);
        }

        private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryInstitutions Parameters,
            out SqlConnection SqlConnection, out SqlCommand SqlCommand) {
            try {
                // Worked case: the parameter object has no connection and no connection string,
                // and this class's field is still empty, so the registry lookup supplies the
                // string. The connection opened from that string is closed again in Execute's
                // finally block, provided no transaction was set.
                if (Parameters.SqlConnection == null) {
                    String connectionString;
                    if (String.IsNullOrEmpty(Parameters.ConnectionString)) {
                        if (ConnectionString == "") {
                            connectionString = Information.GetConnectionStringFromRegistry();
                        }
                        else {
                            connectionString = ConnectionString;
                        }
                    }
                    else {
                        connectionString = Parameters.ConnectionString;
                    }
                    // The ArgumentException raised for an empty string is caught by the generic
                    // handler below, so it reaches the caller only as otherException with a false
                    // return.
                    if (connectionString == "") {
                        throw new System.ArgumentException(
                            "The connection string cannot be empty.", "ConnectionString");
                    }
                    // Set just before opening, so that a failure to reach the server, such as a
                    // SqlException from Open, is reported as Err3_ConnectionOpening.
                    Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
                    SqlConnection = new SqlConnection(connectionString);
                    SqlConnection.Open();
                    SqlCommand = SqlConnection.CreateCommand();
                }
                else {
                    // No Open call is made on a supplied connection, so it must already be open
                    // for the command created from it to run.
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }
                // A transaction, when set, must belong to the connection the command uses;
                // attaching it places this call inside the caller's transaction.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure;
                SqlCommand.CommandText = "spI_VtkVoluntaryInstitutions";
                return true;
            }
            catch (SqlException sqlException) {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.sqlException = sqlException;
                return false;
            }
            catch (Exception otherException) {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.otherException = otherException;
                return false;
            }
        }

        private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryInstitutions Parameters, ref SqlCommand SqlCommand) {
            try {
                // The return-code parameter takes no input value; it is nullable and stays DBNull
                // until the procedure sets it.
                SqlParameter sqlParameter_returnValue = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
                sqlParameter_returnValue.Direction = ParameterDirection.ReturnValue;
                sqlParameter_returnValue.IsNullable = true;
                sqlParameter_returnValue.Value = DBNull.Value;
                SqlCommand.Parameters.Add(sqlParameter_returnValue);
                SqlParameter sqlParameter_Id;
                sqlParameter_Id = new SqlParameter("@Id", SqlDbType.Int, 4);
                sqlParameter_Id.SourceColumn = "Id";
                // Only @Id runs in both directions; every other value is input only, so _Id is the
                // only value Execute changes apart from the return value.
                sqlParameter_Id.Direction = ParameterDirection.InputOutput;
                if (Parameters._Id != null) {
                    sqlParameter_Id.Value = Parameters._Id;
                }
                else {
                    sqlParameter_Id.IsNullable = true;
                    sqlParameter_Id.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(sqlParameter_Id);
                SqlParameter sqlParameter_NameOfInstitution;
                // Declared as varchar(30), with @StationNumber as varchar(7); the values are not
                // checked against these lengths before sending.
                sqlParameter_NameOfInstitution = new SqlParameter("@NameOfInstitution", SqlDbType.VarChar, 30);
                sqlParameter_NameOfInstitution.SourceColumn = "NameOfInstitution";
                sqlParameter_NameOfInstitution.Direction = ParameterDirection.Input;
                if (Parameters._NameOfInstitution != null) {
                    sqlParameter_NameOfInstitution.Value = Parameters._NameOfInstitution;
                }
                else {
                    sqlParameter_NameOfInstitution.IsNullable = true;
                    sqlParameter_NameOfInstitution.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(sqlParameter_NameOfInstitution);
                SqlParameter sqlParameter_StationNumber;
                sqlParameter_StationNumber = new SqlParameter("@StationNumber", SqlDbType.VarChar, 7);
                sqlParameter_StationNumber.SourceColumn = "StationNumber";
                sqlParameter_StationNumber.Direction = ParameterDirection.Input;
                if (Parameters._StationNumber != null) {
                    sqlParameter_StationNumber.Value = Parameters._StationNumber;
                }
                else {
                    sqlParameter_StationNumber.IsNullable = true;
                    sqlParameter_StationNumber.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(sqlParameter_StationNumber);
                SqlParameter sqlParameter_ParentInstitutionFK;
                // The FK values and @Ver are declared as int, but any non-null object is accepted;
                // a value that cannot be converted fails when ExecuteNonQuery runs rather than
                // while declaring.
                sqlParameter_ParentInstitutionFK = new SqlParameter("@ParentInstitutionFK", SqlDbType.Int, 4);
                sqlParameter_ParentInstitutionFK.SourceColumn = "ParentInstitutionFK";
                sqlParameter_ParentInstitutionFK.Direction = ParameterDirection.Input;
                if (Parameters._ParentInstitutionFK != null) {
                    sqlParameter_ParentInstitutionFK.Value = Parameters._ParentInstitutionFK;
                }
                else {
                    sqlParameter_ParentInstitutionFK.IsNullable = true;
                    sqlParameter_ParentInstitutionFK.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(sqlParameter_ParentInstitutionFK);
                SqlParameter sqlParameter_AdministrativeParentFK;
                sqlParameter_AdministrativeParentFK = new SqlParameter("@AdministrativeParentFK", SqlDbType.Int, 4);
                sqlParameter_AdministrativeParentFK.SourceColumn = "AdministrativeParentFK";
                sqlParameter_AdministrativeParentFK.Direction = ParameterDirection.Input;
                if (Parameters._AdministrativeParentFK != null) {
                    sqlParameter_AdministrativeParentFK.Value = Parameters._AdministrativeParentFK;
                }
                else {
                    sqlParameter_AdministrativeParentFK.IsNullable = true;
                    sqlParameter_AdministrativeParentFK.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(sqlParameter_AdministrativeParentFK);
                SqlParameter sqlParameter_StateFK;
                sqlParameter_StateFK = new SqlParameter("@StateFK", SqlDbType.Int, 4);
                sqlParameter_StateFK.SourceColumn = "StateFK";
                sqlParameter_StateFK.Direction = ParameterDirection.Input;
                if (Parameters._StateFK != null) {
                    sqlParameter_StateFK.Value = Parameters._StateFK;
                }
                else {
                    sqlParameter_StateFK.IsNullable = true;
                    sqlParameter_StateFK.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(sqlParameter_StateFK);
                SqlParameter sqlParameter_Ver;
                sqlParameter_Ver = new SqlParameter("@Ver", SqlDbType.Int, 4);
                sqlParameter_Ver.SourceColumn = "Ver";
                sqlParameter_Ver.Direction = ParameterDirection.Input;
                if (Parameters._Ver != null) {
                    sqlParameter_Ver.Value = Parameters._Ver;
                }
                else {
                    sqlParameter_Ver.IsNullable = true;
                    sqlParameter_Ver.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(sqlParameter_Ver);
                // Reaching here means every parameter was added; any exception above is caught and
                // returned as false, which Execute reports under Err2_ParametersSetting.
                return true;
            }
            catch (SqlException sqlException) {
                Parameters.sqlException = sqlException;
                return false;
            }
            catch (Exception otherException) {
                Parameters.otherException = otherException;
                return false;
            }
        }

        private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryInstitutions Parameters, ref SqlCommand SqlCommand) {
            try {
                // Read after ExecuteNonQuery, once SqlClient has filled the output and
                // return-value parameters; a DBNull becomes null.
                if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value) {
                    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
                }
                else {
                    Parameters.setRETURN_VALUE(null);
                }
                if (SqlCommand.Parameters["@Id"].Value != DBNull.Value) {
                    Parameters._Id = SqlCommand.Parameters["@Id"].Value;
                }
                else {
                    Parameters._Id = null;
                }
                return true;
            }
            catch (SqlException sqlException) {
                Parameters.sqlException = sqlException;
                return false;
            }
            catch (Exception otherException) {
                Parameters.otherException = otherException;
                return false;
            }
        }

        public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryInstitutions Parameters) {
            SqlConnection SqlConnection = null; ;
            SqlCommand SqlCommand = null;
            bool commandResult = false;
            try {
                // Markers advance Err1, Err2, Err4, Err5 and, on success, go back to Err0_NoError
                // in the finally block; Err3 is set inside InitializeConnection.
                Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                commandResult = this.InitializeConnection(
                    ref Parameters, out SqlConnection, out SqlCommand);
                if (!commandResult) {
                    return false;
                }
                Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                commandResult = DeclareParameters(ref Parameters, ref SqlCommand);
                if (!commandResult) {
                    return false;
                }
                Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                // The row count returned here is discarded; results come only from the return
                // value and @Id.
                SqlCommand.ExecuteNonQuery();
                Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                commandResult = RetrieveParameters(ref Parameters, ref SqlCommand);
            }
            catch (SqlException sqlException) {
                Parameters.sqlException = sqlException;
                commandResult = false;
            }
            catch (Exception otherException) {
                // Any other exception is labelled Err6_Other, replacing the step marker.
                Parameters.otherException = otherException;
                commandResult = false;
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally {
                // Runs on every exit, including the early returns above; the command is disposed
                // whether or not the call succeeded.
                if (SqlCommand != null) {
                    SqlCommand.Dispose();
                }
                // Close only connections that are created in here.
                // Let the caller close the connection passed as a parameter.
                if ((Parameters.SqlTransaction == null) && (SqlConnection != null)) {
                    if (SqlConnection.State == ConnectionState.Open) {
                        SqlConnection.Close();
                    }
                }
                // Success clears the step marker; on failure errorSource keeps the value set at
                // the failing step for the caller to inspect.
                if (commandResult) {
                    Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
                }
            }
            return commandResult;
        }
    }
}
