/*
 * Runs the spU_VtkUserRoles stored procedure using values from a Parameters.spU_VtkUserRoles
 * object, and reports the outcome through that same object. Execute calls InitializeConnection to
 * get a stored-procedure command, either on a new connection or on the caller's. It then calls
 * DeclareParameters to bind each value, runs ExecuteNonQuery, and calls RetrieveParameters to copy
 * the return code back. Before each stage it writes that stage into Parameters.errorSource.
 * Exceptions are caught and stored in Parameters.sqlException or otherException, so callers check
 * the bool result first and then read ErrorSource, SqlException and OtherException.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    /// <summary>
    /// This class encapsulates all functionality related
    /// to pass/read parameters to/from SQL Server and
    /// execute queries
    /// </summary>
    public class spU_VtkUserRoles : System.IDisposable
    {
        #region Dispose

        // Nothing to dispose
        public void Dispose()
        {            
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both Dispose paths do nothing, because the connection and command exist only inside
        /// Execute and are released there.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                // No code for dispose
            }
        }

        protected void Finalize()
        {
            Dispose(false);
        }

        #endregion

        #region Private InitializeConnection
        /// <summary>
        /// Returns true with a ready command, or false with both out values set to null and the
        /// exception stored on Parameters. The out SqlConnection is non-null only when this method
        /// opened the connection itself, which is how Execute later tells its own connection from
        /// the caller's.
        /// </summary>
        private bool InitializeConnection(
            ref Parameters.spU_VtkUserRoles Parameters, 
            out SqlConnection  SqlConnection, out SqlCommand SqlCommand)
        {
            try
            {
                if(Parameters.SqlConnection == null)
                {
                    // We need to open a new one, use the connection string, either
                    // from the registry or from the one in Parameters (which will
                    // override the registry)

                    string newConnectionString;

                    // Chooses the connection string in order of precedence: a non-empty
                    // Parameters.ConnectionString, then this class's private ConnectionString when
                    // it is not exactly "", then the registry. For example, a null
                    // Parameters.ConnectionString with the field still "" leads to the registry
                    // lookup.
                    if(string.IsNullOrEmpty(Parameters.ConnectionString))
                        if (ConnectionString == "")
                            newConnectionString = Information.GetConnectionStringFromRegistry();
                        else
                            newConnectionString = ConnectionString;
                    else
                        newConnectionString = Parameters.ConnectionString;

                    // The generic catch below stores this ArgumentException in otherException.
                    // ErrorSource then still reads Err1_ConnectionInitialization, because
                    // Err3_ConnectionOpening is set only after this check passes.
                    if(string.IsNullOrEmpty(newConnectionString))
                        throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");

                    // Set the error source
                    Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;

                    SqlConnection = new System.Data.SqlClient.SqlConnection(newConnectionString);
                    SqlConnection.Open();

                    SqlCommand = SqlConnection.CreateCommand();
                }
                else
                {
                    // With a caller-supplied connection, the out connection stays null, so Execute
                    // never closes it. The caller owns that connection and must have it open
                    // before ExecuteNonQuery runs.
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }

                // The transaction is assigned even when it is null. The timeout is always positive
                // because the Parameters setter replaces any value of 0 or less with 30, so a
                // caller setting 0 gets 30 seconds.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure;
                SqlCommand.CommandText = "spU_VtkUserRoles";

                return true;
            }
            catch(System.Data.SqlClient.SqlException sqlException)
            {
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
        #endregion

        #region Private DeclareParameters

        /// <summary>
        /// A null property is bound as DBNull.Value with IsNullable set, so the procedure receives
        /// SQL NULL. Any other object is passed unchanged for SqlClient to convert to the declared
        /// Int or Bit type.
        /// </summary>
        private bool DeclareParameters(
            ref Parameters.spU_VtkUserRoles Parameters,
            ref System.Data.SqlClient.SqlCommand SqlCommand)
        {
            try
            {
                System.Data.SqlClient.SqlParameter Parameter;

                // Starts as DBNull with ReturnValue direction; after ExecuteNonQuery it holds the
                // procedure's return code, which RetrieveParameters looks up by this exact name.
                Parameter = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);

                Parameter.Direction = System.Data.ParameterDirection.ReturnValue;
                Parameter.IsNullable = true;
                Parameter.Value = System.DBNull.Value;

                SqlCommand.Parameters.Add(Parameter);
                Parameter = new System.Data.SqlClient.SqlParameter("@Id", SqlDbType.Int, 4);

                Parameter.SourceColumn = "Id";
                Parameter.Direction = System.Data.ParameterDirection.Input;

                if(Parameters._Id != null)
                {
                    Parameter.Value = Parameters._Id;
                }
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }

                SqlCommand.Parameters.Add(Parameter);
                Parameter = new System.Data.SqlClient.SqlParameter("@InstitutionFK", SqlDbType.Int, 4);

                Parameter.SourceColumn = "InstitutionFK";
                Parameter.Direction = System.Data.ParameterDirection.Input;

                if(Parameters._InstitutionFK != null)
                {
                    Parameter.Value = Parameters._InstitutionFK;
                }
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }

                SqlCommand.Parameters.Add(Parameter);
                Parameter = new System.Data.SqlClient.SqlParameter("@UserFK", SqlDbType.Int, 4);

                Parameter.SourceColumn = "UserFK";
                Parameter.Direction = System.Data.ParameterDirection.Input;

                if(Parameters._UserFK != null)
                {
                    Parameter.Value = Parameters._UserFK;
                }
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }

                SqlCommand.Parameters.Add(Parameter);
                Parameter = new System.Data.SqlClient.SqlParameter("@RoleFK", SqlDbType.Int, 4);

                Parameter.SourceColumn = "RoleFK";
                Parameter.Direction = System.Data.ParameterDirection.Input;

                if(Parameters._RoleFK != null)
                {
                    Parameter.Value = Parameters._RoleFK;
                }
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }

                SqlCommand.Parameters.Add(Parameter);
                Parameter = new System.Data.SqlClient.SqlParameter("@Ver", SqlDbType.Int, 4);

                Parameter.SourceColumn = "Ver";
                Parameter.Direction = System.Data.ParameterDirection.Input;

                if(Parameters._Ver != null)
                {
                    Parameter.Value = Parameters._Ver;
                }
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }

                SqlCommand.Parameters.Add(Parameter);
                // Unlike the other inputs, this one has no SourceColumn, and it is typed Bit
                // rather than Int.
                Parameter = new System.Data.SqlClient.SqlParameter("@ConsiderNull", SqlDbType.Bit, 1);

                Parameter.Direction = System.Data.ParameterDirection.Input;

                if(Parameters._ConsiderNull != null)
                {
                    Parameter.Value = Parameters._ConsiderNull;
                }
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }

                SqlCommand.Parameters.Add(Parameter);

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
        #endregion

        #region Private RetrieveParameters
        /// <summary>
        /// Copies only the return code back; the input values are not read back. DBNull.Value is
        /// stored as null, and any other value, such as a boxed int 0, is stored as it is.
        /// </summary>
        private bool RetrieveParameters(
            ref Parameters.spU_VtkUserRoles Parameters, 
            ref System.Data.SqlClient.SqlCommand SqlCommand)
        {
            try
            {
                if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
                    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
                else
                    Parameters.setRETURN_VALUE(null);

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
        #endregion

        #region Public Execute

        /// <summary>
        /// If an SqlException is caught, errorSource keeps the stage reached, for example
        /// Err4_QueryExecution when the procedure raises an error. Any other exception sets
        /// Err6_Other, and success resets errorSource to Err0_NoError in finally. Exceptions stored
        /// by an earlier call are not cleared here; Parameters.Reset clears them.
        /// </summary>
        public bool Execute(ref Parameters.spU_VtkUserRoles Parameters)
        {
            System.Data.SqlClient.SqlConnection SqlConnection = null;
            System.Data.SqlClient.SqlCommand SqlCommand = null;
            bool Result = false;

            try
            {
                // Initialize the connection
                Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;

                // Because Result is assigned inside the condition, an early return still reaches
                // finally with Result false. ErrorSource then keeps Err1 or Err3, depending on
                // where InitializeConnection stopped.
                if(! (Result = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand)))
                    return false;

                // Add parameters - the order is also important,
                // they must be added in the same order they are
                // defined.

                Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;

                if(! (Result = DeclareParameters(ref Parameters, ref SqlCommand)))
                    return false;

                Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                SqlCommand.ExecuteNonQuery();

                Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                Result = RetrieveParameters(ref Parameters, ref SqlCommand);
            }
            catch(System.Data.SqlClient.SqlException sqlException)
            {
                Parameters.sqlException = sqlException;
                Result = false;
            }
            catch(System.Exception otherException)
            {
                Parameters.otherException = otherException;
                Result = false;
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally
            {
                // The command is always disposed. The connection is closed only when this call
                // opened it, it is still open, and Parameters.SqlTransaction is null.
                if(SqlCommand != null) SqlCommand.Dispose();

                // Close the connection if we created it
                //   and if it is not null
                //   and if it's open
                if(Parameters.SqlTransaction == null && 
                    SqlConnection != null && 
                    SqlConnection.State == System.Data.ConnectionState.Open)
                    SqlConnection.Close();

                // If no errors, return the NoError state
                if(Result == true)
                    Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
            }

            return Result;
        }

        #endregion
        
        /// <summary>
        /// This field sits between Parameters.ConnectionString and the registry in
        /// InitializeConnection's precedence. Only an exact "" makes it fall through to the
        /// registry.
        /// </summary>
        private string ConnectionString = "";
    }
}
