using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    // <summary>
    /// This class allows to invoke the "spD_VtkVoluntaryInstitutions" stored procedure.<br />
    /// The description of the stored procedure is the following:
    /// <i>
    /// "VOID
    ///  spD_VtkVoluntaryInstitutions
    ///  (
    ///    @Id int,
    ///    @ParentInstitutionFK int
    ///  )"
    /// </i>
    /// </summary>
    public class spD_VtkVoluntaryInstitutions : IDisposable
    {
        // Variable to store the connection string
        private string ConnectionString = "";

        /// <summary>
        /// This procedure must be called to release managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This Dispose is protected and can be reached by descendent classes.
        /// </summary>
        /// <param name="Disposing">It is typycally set to TRUE.</param>
        protected void Dispose(bool Disposing)
        {
            // This class holds no resources of its own. The connection and command are created and
            // released inside Execute.
            if (Disposing)
            {
            }
        }

        /// <summary>
        /// This is equal to Dispose(false)
        /// </summary>
        protected void Finalize() => Dispose(false);

        /// <summary>
        /// This procedures initializes connection: it opens a connection and declares a command using the information contained in the Parameters class.
        /// </summary>
        /// <param name="Parameters">It is an object that contains the input parameter values and will contain retrieved values at the end of the method execution.</param>
        /// <param name="SqlConnection">It is the connection object to use to invoke the stored procedure.</param>
        /// <param name="SqlCommand">It is the command object to use to invoke the stored procedure.</param>
        private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryInstitutions Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
        {
            // Failures are recorded in Parameters instead of thrown, so the only signal to Execute
            // is the false return.
            try
            {
                // A caller-supplied connection takes priority over every connection string and is
                // used as is. It is never opened here, so it must already be open.
                if (Parameters.SqlConnection == null)
                {
                    // Gets the connection string
                    string _connectionString;
                    // The string is taken from Parameters first, then from this instance's field
                    // when that is not empty, and finally from the registry. An empty result
                    // raises ArgumentException under Err1_ConnectionInitialization. errorSource
                    // moves to Err3_ConnectionOpening only after that check, so a failed Open is
                    // told apart from a missing string.
                    if (string.IsNullOrEmpty(Parameters.ConnectionString))
                        if (this.ConnectionString == "")
                            // Tries to find the connection string in the registry
                            _connectionString = Information.GetConnectionStringFromRegistry();
                        else
                            _connectionString = this.ConnectionString;
                    else
                        _connectionString = Parameters.ConnectionString;

                    // Checks for empty connection
                    if (_connectionString == "")
                        throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");

                    // Sets the component of the application
                    Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;

                    // Create Connection object
                    SqlConnection = new SqlConnection(_connectionString);

                    // Open connection
                    SqlConnection.Open();

                    // Create Command object
                    SqlCommand = SqlConnection.CreateCommand();
                }
                else
                {
                    // We use an already opened connection... 
                    // (typically a connection with an opened transaction)
                    SqlConnection = null;

                    // Create Command object
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }

                // Transaction
                SqlCommand.Transaction = Parameters.SqlTransaction;

                // Sets time out value
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;

                // Sets the type to stored procedure
                SqlCommand.CommandType = CommandType.StoredProcedure;

                // Sets stored procedure name
                SqlCommand.CommandText = "spD_VtkVoluntaryInstitutions";

                return true;
            }
            catch (SqlException sqlException)
            {
                // out parameters must be assigned on every path. Null also tells Execute's finally
                // block there is nothing to dispose or close.
                SqlConnection = null;
                SqlCommand = null;
                // The exception is stored, not rethrown, and errorSource still names the stage
                // reached.
                Parameters.sqlException = sqlException;
                return false;
            }
            catch (Exception otherException)
            {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.otherException = otherException;
                return false;
            }
        }

        /// <summary>
        /// This procedures declares all stored procedure parameters.
        /// </summary>
        /// <param name="Parameters">It is an object that contains the input parameter values and will contain retrieved values at the end of the method execution.</param>
        /// <param name="SqlCommand">It is the command object to use to invoke the stored procedure.</param>
        private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryInstitutions Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                SqlParameter _sqlParameter;

                // Automatically generated RETURN_VALUE
                _sqlParameter = new SqlParameter
                (
                    "@RETURN_VALUE",
                    SqlDbType.Int,
                    4
                );
                // Receives the procedure's RETURN status after execution. The starting DBNull is
                // overwritten by the call.
                _sqlParameter.Direction = ParameterDirection.ReturnValue;
                _sqlParameter.IsNullable = true;
                _sqlParameter.Value = DBNull.Value;
                SqlCommand.Parameters.Add(_sqlParameter);

                // Id
                _sqlParameter = new SqlParameter
                (
                    "@Id",
                    SqlDbType.Int,
                    4
                );
                // SourceColumn matters only for data adapter updates; ExecuteNonQuery ignores it.
                _sqlParameter.SourceColumn = "Id";
                _sqlParameter.Direction = ParameterDirection.Input;
                // A parameter whose Value is null counts as not supplied, so null is replaced by
                // DBNull.Value to send SQL NULL. A value that cannot convert to int fails only at
                // execution, not here.
                if (Parameters._Id != null)
                    _sqlParameter.Value = Parameters._Id;
                else
                {
                    _sqlParameter.IsNullable = true;
                    _sqlParameter.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(_sqlParameter);

                // ParentInstitutionFK
                _sqlParameter = new SqlParameter
                (
                    "@ParentInstitutionFK",
                    SqlDbType.Int,
                    4
                );
                _sqlParameter.SourceColumn = "ParentInstitutionFK";
                _sqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._ParentInstitutionFK != null)
                    _sqlParameter.Value = Parameters._ParentInstitutionFK;
                else
                {
                    _sqlParameter.IsNullable = true;
                    _sqlParameter.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(_sqlParameter);

                return true;
            }
            catch (SqlException sqlException)
            {
                // Stored rather than thrown; Execute then stops with Err2_ParametersSetting.
                Parameters.sqlException = sqlException;
                return false;
            }
            catch (Exception otherException)
            {
                Parameters.otherException = otherException;
                return false;
            }
        }

        /// <summary>
        /// This procedures assigns recovered parameters from the SqlCommand object to the parameters object passed by reference.
        /// </summary>
        /// <param name="Parameters">It is an object that contains the input parameter values and will contain retrieved values at the end of the method execution.</param>
        /// <param name="SqlCommand">It is the command object to use to invoke the stored procedure.</param>
        private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryInstitutions Parameters, ref SqlCommand SqlCommand)
        {
            // Only the return value is read back, because the procedure has no output parameters.
            // DBNull becomes null so callers test a single value.
            try
            {
                // Automatically generated RETURN_VALUE
                if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
                    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
                else
                    Parameters.setRETURN_VALUE(null);

                return true;
            }
            catch (SqlException sqlException)
            {
                Parameters.sqlException = sqlException;
                return false;
            }
            catch (Exception otherException)
            {
                Parameters.otherException = otherException;
                return false;
            }
        }

        /// <summary>
        /// This method invokes the stored procedure.
        /// </summary>
        /// <param name="Parameters">It is an object that contains the input parameter values and will contain retrieved values at the end of the method execution.</param>
        /// <returns>True if the method succeeds.</returns>
        public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryInstitutions Parameters)
        {
            // Stays null when the caller supplied the connection, which keeps the finally block
            // from closing a connection this method did not open.
            SqlConnection SqlConnection = null;
            SqlCommand SqlCommand = null;
            bool Result = false;

            try
            {
                // Declares and opens connection
                Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                // errorSource is set before each stage so that after a failure it names the stage
                // reached. An early return still runs the finally block.
                Result = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
                if (!Result)
                    return false;

                // Declares parameters
                Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                Result = DeclareParameters(ref Parameters, ref SqlCommand);
                if (!Result)
                    return false;

                // Executes the stored procedure
                Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                // The affected-row count is discarded; only the return value parameter carries a
                // result.
                SqlCommand.ExecuteNonQuery();

                // Assigns variables
                Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                Result = RetrieveParameters(ref Parameters, ref SqlCommand);
            }
            catch (SqlException sqlException)
            {
                // A SqlException keeps the stage recorded before it, for example
                // Err4_QueryExecution when the procedure itself fails.
                Parameters.sqlException = sqlException;
                Result = false;
            }
            catch (Exception otherException)
            {
                Parameters.otherException = otherException;
                Result = false;
                // Any non-SQL exception overwrites the stage with Err6_Other.
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally
            {
                // The command is disposed on every path. The connection is closed only when it was
                // opened here and Parameters.SqlTransaction is null.
                if (SqlCommand != null)
                    SqlCommand.Dispose();

                // If the command is internally managed we close the connection
                if (Parameters.SqlTransaction == null && SqlConnection != null)
                    if (SqlConnection.State == ConnectionState.Open)
                        SqlConnection.Close();

                // If error is normal, Err0_NoError is assigned, if not, the Error contains the last error occurrence
                if (Result == true)
                    Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
            }

            // errorSource is Err0_NoError exactly when true is returned, because a failure always
            // leaves at least Err1_ConnectionInitialization.
            return Result;
        }
    }
}
