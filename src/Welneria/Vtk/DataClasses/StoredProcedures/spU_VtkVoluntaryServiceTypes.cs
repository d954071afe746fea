/*
 * Runs the spU_VtkVoluntaryServiceTypes stored procedure with values from its parameters object
 * and writes the return code and any error back into that object. Execute drives three private
 * steps in a fixed order: InitializeConnection chooses or opens a connection and builds the
 * command, and DeclareParameters adds the inputs and a return-value slot. After ExecuteNonQuery,
 * RetrieveParameters copies the return code back. Each step signals failure by returning false and
 * storing the exception on the parameters object rather than throwing. Execute records the stage
 * in errorSource before each step, so a caller can tell where a false result came from.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    /// <summary>
    /// Keeps no per-call state; everything a call needs or produces lives in the parameters object
    /// passed to Execute.
    /// </summary>
    [Serializable]
    public class spU_VtkVoluntaryServiceTypes : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Nothing is released here; Execute itself disposes its command and closes any connection
        /// it opened.
        /// </summary>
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
        /// A caller-supplied SqlConnection wins and is used as is; the out connection is then null,
        /// so Execute will never close it. Otherwise the connection string comes from the
        /// parameters object, then this class's ConnectionString, then
        /// Information.GetConnectionStringFromRegistry, and a new connection is opened. On any
        /// failure both out values are null and the method returns false.
        /// </summary>
        private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServiceTypes Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
        {
            try
            {
                if (Parameters.SqlConnection == null)
                {
                    string NewConnectionString = "";
                    if (string.IsNullOrEmpty(Parameters.ConnectionString))
                    {
                        if (ConnectionString == "") NewConnectionString = Information.GetConnectionStringFromRegistry(); else NewConnectionString = ConnectionString;
                    }
                    else NewConnectionString = Parameters.ConnectionString;
                    // An empty string from every source ends the method here. The
                    // ArgumentException is caught below and stored in otherException, with
                    // errorSource still at Err1_ConnectionInitialization.
                    if (NewConnectionString == "") throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
                    // Set only now, so a failing Open is reported as a connection-opening error
                    // and not as an initialization error.
                    Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err3_ConnectionOpening;
                    SqlConnection = new SqlConnection(NewConnectionString);
                    SqlConnection.Open();
                    SqlCommand = SqlConnection.CreateCommand();
                }
                else
                {
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }

                // The transaction is attached whichever connection was chosen; null runs the
                // command without one.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure;
                SqlCommand.CommandText = "spU_VtkVoluntaryServiceTypes";
                return true;
            }
            catch (SqlException ex)
            {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.sqlException = ex;
                return false;
            }
            catch (Exception ex)
            {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.otherException = ex;
                return false;
            }
        }

        private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServiceTypes Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                SqlParameter sqlParameter;
                // Starts as DBNull; the server's return code replaces it once ExecuteNonQuery
                // completes.
                sqlParameter = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
                sqlParameter.Direction = System.Data.ParameterDirection.ReturnValue;
                sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "Id";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._Id != null) sqlParameter.Value = Parameters._Id;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                // Sent as nvarchar(20): a 25-character type string reaches the server as its first
                // 20 characters.
                sqlParameter = new SqlParameter("@Type", System.Data.SqlDbType.NVarChar, 20);
                sqlParameter.SourceColumn = "Type";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._Type != null) sqlParameter.Value = Parameters._Type;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 1000);
                sqlParameter.SourceColumn = "Description";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._Description != null) sqlParameter.Value = Parameters._Description;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
                sqlParameter.SourceColumn = "Ver";
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._Ver != null) sqlParameter.Value = Parameters._Ver;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                sqlParameter = new SqlParameter("@ConsiderNull", System.Data.SqlDbType.Bit, 1);
                sqlParameter.Direction = System.Data.ParameterDirection.Input;
                if (Parameters._ConsiderNull != null) sqlParameter.Value = Parameters._ConsiderNull;
                else { sqlParameter.IsNullable = true; sqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(sqlParameter);
                return true;
            }
            catch (SqlException ex)
            {
                Parameters.sqlException = ex;
                return false;
            }
            catch (Exception ex)
            {
                Parameters.otherException = ex;
                return false;
            }
        }

        /// <summary>
        /// Reads only the return value and turns DBNull into null, so callers can test
        /// _RETURN_VALUE against null.
        /// </summary>
        private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServiceTypes Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value) Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value); else Parameters.setRETURN_VALUE(null);
                return true;
            }
            catch (SqlException ex)
            {
                Parameters.sqlException = ex;
                return false;
            }
            catch (Exception ex)
            {
                Parameters.otherException = ex;
                return false;
            }
        }

        /// <summary>
        /// Returns true only when all three steps and the query succeed. A SqlException caught here
        /// leaves errorSource at the stage that was running, for example Err4_QueryExecution when
        /// ExecuteNonQuery fails. Any other exception caught here switches it to Err6_Other.
        /// </summary>
        public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVoluntaryServiceTypes Parameters)
        {
            SqlConnection InternalSqlConnection = null;
            SqlCommand InternalSqlCommand = null;
            bool Result = false;
            try
            {
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err1_ConnectionInitialization;
                Result = InitializeConnection(ref Parameters, out InternalSqlConnection, out InternalSqlCommand);
                // This early return still runs the finally block, which disposes any command that
                // was created.
                if (!Result) return false;
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err2_ParametersSetting;
                Result = DeclareParameters(ref Parameters, ref InternalSqlCommand);
                if (!Result) return false;
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err4_QueryExecution;
                // Any result set the procedure returns is discarded; only the return code is
                // collected afterwards.
                InternalSqlCommand.ExecuteNonQuery();
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err5_ParametersRetrieval;
                Result = RetrieveParameters(ref Parameters, ref InternalSqlCommand);
            }
            catch (SqlException ex)
            {
                Parameters.sqlException = ex;
                Result = false;
            }
            catch (Exception ex)
            {
                Parameters.otherException = ex;
                Result = false;
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err6_Other;
            }
            finally
            {
                // The command is always disposed. The connection is closed only if this call
                // opened it and no transaction is set, because closing it would end that
                // transaction.
                if (InternalSqlCommand != null) InternalSqlCommand.Dispose();
                if (Parameters.SqlTransaction == null && InternalSqlConnection != null && InternalSqlConnection.State == System.Data.ConnectionState.Open)
                    InternalSqlConnection.Close();
                // Resetting only on success keeps the stage of a failure visible to the caller.
                if (Result == true) Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err0_NoError;
            }
            return Result;
        }

        /// <summary>
        /// Second choice for the connection string, used only when the parameters object has none;
        /// when this is empty too, the registry lookup decides.
        /// </summary>
        private string ConnectionString = "";
    }
}
