/*
 * Runs the spI_VtkVAEmployeeStatus stored procedure for one parameter object and copies its
 * outputs back into that object. Execute works through four steps. InitializeConnection picks or
 * opens a connection and builds the command; DeclareParameters turns each value into a
 * SqlParameter; ExecuteNonQuery runs the call; and RetrieveParameters reads back the return value
 * and @Id. Before each step Execute writes the step into the parameter object's errorSource. The
 * helpers catch their own exceptions and return false, so a failure leaves errorSource naming the
 * failing step, with the exception stored on the parameter object instead of thrown. The command
 * is disposed whenever one was created, and a connection is closed only if it was opened here.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures {
    [Serializable()]
    public class spI_VtkVAEmployeeStatus : IDisposable {
        /// <summary>
        /// Nothing in this class assigns this field, so it stays empty, and the
        /// Information.GetConnectionStringFromRegistry call is used whenever the parameter object
        /// carries no connection string.
        /// </summary>
        string ConnectionString = "";

        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The class holds no connection or command between calls, so there is nothing to release
        /// here.
        /// </summary>
        protected void Dispose(bool Disposing) {
            if (Disposing) {
            }
        }

        protected void Finalize() {
            Dispose(false);
        }

        private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVAEmployeeStatus Parameters,
            out SqlConnection SqlConnection, out SqlCommand SqlCommand) {
            try {
                // A connection on the parameter object is reused. Otherwise a connection string is
                // taken from the parameter object, then from this class's field, then from
                // Information.GetConnectionStringFromRegistry, and a new connection is opened.
                if (Parameters.SqlConnection == null) {
                    String connectionString;
                    if (string.IsNullOrEmpty(Parameters.ConnectionString)) {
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
                    // Only the empty string is rejected here. The exception is caught below, so
                    // Execute returns false with otherException holding it and errorSource still
                    // at Err1_ConnectionInitialization, because Err3 is set only after this check.
                    if (connectionString == "") {
                        throw new System.ArgumentException(
                            "The connection string cannot be empty.", "ConnectionString");
                    }
                    Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
                    SqlConnection = new SqlConnection(connectionString);
                    SqlConnection.Open();
                    SqlCommand = SqlConnection.CreateCommand();
                }
                else {
                    // Null here marks the connection as the caller's, so Execute's finally block
                    // leaves it open.
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }
                // Null when no transaction was assigned. CommandTimeOut is always positive because
                // of its setter, so the command gets a finite timeout.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure;
                SqlCommand.CommandText = "spI_VtkVAEmployeeStatus";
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

        private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVAEmployeeStatus Parameters, ref SqlCommand SqlCommand) {
            try {
                // Declared first so it is bound to the procedure's return code; its value starts
                // as DBNull and is read back by RetrieveParameters.
                SqlParameter sqlParameter_returnValue = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
                sqlParameter_returnValue.Direction = ParameterDirection.ReturnValue;
                sqlParameter_returnValue.IsNullable = true;
                sqlParameter_returnValue.Value = DBNull.Value;
                SqlCommand.Parameters.Add(sqlParameter_returnValue);
                SqlParameter sqlParameter_Id;
                sqlParameter_Id = new SqlParameter("@Id", SqlDbType.Int, 4);
                sqlParameter_Id.SourceColumn = "Id";
                // InputOutput lets the procedure send an id back through @Id, which
                // RetrieveParameters copies into _Id after the call.
                sqlParameter_Id.Direction = ParameterDirection.InputOutput;
                // Null values become DBNull.Value, which SqlClient sends as SQL NULL; this step is
                // needed because SqlClient treats a parameter whose Value is null as not supplied.
                if (Parameters._Id != null) {
                    sqlParameter_Id.Value = Parameters._Id;
                }
                else {
                    sqlParameter_Id.IsNullable = true;
                    sqlParameter_Id.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(sqlParameter_Id);
                SqlParameter sqlParameter_VAEmployeeStatus;
                // Declared as varchar of length 2; the value is passed through without any length
                // check here.
                sqlParameter_VAEmployeeStatus = new SqlParameter("@VAEmployeeStatus", SqlDbType.VarChar, 2);
                sqlParameter_VAEmployeeStatus.SourceColumn = "VAEmployeeStatus";
                sqlParameter_VAEmployeeStatus.Direction = ParameterDirection.Input;
                if (Parameters._VAEmployeeStatus != null) {
                    sqlParameter_VAEmployeeStatus.Value = Parameters._VAEmployeeStatus;
                }
                else {
                    sqlParameter_VAEmployeeStatus.IsNullable = true;
                    sqlParameter_VAEmployeeStatus.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(sqlParameter_VAEmployeeStatus);
                SqlParameter sqlParameter_Description;
                sqlParameter_Description = new SqlParameter("@Description", SqlDbType.VarChar, 100);
                sqlParameter_Description.SourceColumn = "Description";
                sqlParameter_Description.Direction = ParameterDirection.Input;
                if (Parameters._Description != null) {
                    sqlParameter_Description.Value = Parameters._Description;
                }
                else {
                    sqlParameter_Description.IsNullable = true;
                    sqlParameter_Description.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(sqlParameter_Description);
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

        private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVAEmployeeStatus Parameters, ref SqlCommand SqlCommand) {
            try {
                // A DBNull return value becomes null on the parameter object, so callers test for
                // null rather than DBNull.
                if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value) {
                    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
                }
                else {
                    Parameters.setRETURN_VALUE(null);
                }
                // Replaces whatever _Id held before the call; a NULL coming back from the
                // procedure clears it to null.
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

        public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVAEmployeeStatus Parameters) {
            SqlConnection SqlConnection = null; ;
            SqlCommand SqlCommand = null;
            bool commandResult = false;
            try {
                Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                commandResult = this.InitializeConnection(
                    ref Parameters, out SqlConnection, out SqlCommand);
                // Returning here still runs the finally block, which disposes whatever was
                // created.
                if (!commandResult) {
                    return false;
                }
                Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                commandResult = DeclareParameters(ref Parameters, ref SqlCommand);
                if (!commandResult) {
                    return false;
                }
                Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                // If the procedure raises an error, the SqlException reaches the catch below,
                // which does not touch errorSource, so it stays Err4_QueryExecution and Execute
                // returns false.
                SqlCommand.ExecuteNonQuery();
                Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                commandResult = RetrieveParameters(ref Parameters, ref SqlCommand);
            }
            catch (SqlException sqlException) {
                Parameters.sqlException = sqlException;
                commandResult = false;
            }
            catch (Exception otherException) {
                // Non-SQL exceptions that escape the steps above are marked Err6_Other, overriding
                // the recorded step.
                Parameters.otherException = otherException;
                commandResult = false;
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally {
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
                // On success errorSource is cleared to Err0_NoError; on failure it keeps the step
                // set above. Execute does not clear sqlException or otherException left from an
                // earlier call.
                if (commandResult) {
                    Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
                }
            }
            return commandResult;
        }
    }
}
