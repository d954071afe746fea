/*
 * Runs the spU_VtkVoluntaryPrograms stored procedure with the values held in a
 * Parameters.spU_VtkVoluntaryPrograms object and reports back through that same object. Execute
 * calls InitializeConnection, DeclareParameters, ExecuteNonQuery and RetrieveParameters in that
 * order. It records the current stage in errorSource before each and stops at the first helper
 * that returns false. Failures never escape as exceptions; they are stored in sqlException or
 * otherException and Execute returns false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.DataClasses.Parameters;
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    [Serializable()]
    public class spU_VtkVoluntaryPrograms : IDisposable
    {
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
        /// Empty by default, so when the parameter object has no ConnectionString the
        /// Information.GetConnectionStringFromRegistry value is used.
        /// </summary>
        private string ConnectionString = "";

        private bool InitializeConnection(ref Parameters.spU_VtkVoluntaryPrograms Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
        {
            try
            {
                // Two ownership modes. With SqlConnection unset, a connection is built from a
                // string, opened, and later closed by Execute; with it set, only a command is
                // created on it and closing stays with the caller.
                if (Parameters.SqlConnection == null)
                {
                    string ConnectionString;
                    if (string.IsNullOrEmpty(Parameters.ConnectionString)) if (this.ConnectionString == "") ConnectionString = Information.GetConnectionStringFromRegistry(); else ConnectionString = this.ConnectionString; else ConnectionString = Parameters.ConnectionString;
                    // Guards the case where every source gives an empty string; the
                    // ArgumentException is stored in otherException and InitializeConnection
                    // returns false.
                    if (ConnectionString == "") throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");
                    Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
                    SqlConnection = new SqlConnection(ConnectionString);
                    SqlConnection.Open();
                    SqlCommand = SqlConnection.CreateCommand();
                }
                else
                {
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }
                SqlCommand.Transaction = Parameters.SqlTransaction;
                // Already normalised by the parameter object's setter, so a value of zero or less
                // arrives here as 30.
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure;
                // Must match the procedure name; StoredProcedureName on the parameter object holds
                // the same literal but is not read here.
                SqlCommand.CommandText = "spU_VtkVoluntaryPrograms";
                return true;
            }
            catch(SqlException SqlException)
            {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.sqlException = SqlException;
                return false;
            }
            catch(Exception OtherException)
            {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.otherException = OtherException;
                return false;
            }
        }

        /// <summary>
        /// Builds a fresh parameter list on each call from the object's current values; the command
        /// is new each time, so nothing carries over between calls.
        /// </summary>
        private bool DeclareParameters(ref Parameters.spU_VtkVoluntaryPrograms Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                SqlParameter SqlParameter;
                // Declared first with Direction ReturnValue; the procedure's return code lands
                // here after ExecuteNonQuery.
                SqlParameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
                SqlParameter.Direction = ParameterDirection.ReturnValue;
                SqlParameter.IsNullable = true;
                SqlParameter.Value = System.DBNull.Value;
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@Id", SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "Id";
                SqlParameter.Direction = ParameterDirection.Input;
                // A null _Id is sent as SQL NULL through DBNull.Value; how a NULL is handled is up
                // to the procedure.
                if (Parameters._Id != null) SqlParameter.Value = Parameters._Id; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@Code", SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "Code";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._Code != null) SqlParameter.Value = Parameters._Code; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@ProgramName", SqlDbType.VarChar, 30);
                SqlParameter.SourceColumn = "ProgramName";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._ProgramName != null) SqlParameter.Value = Parameters._ProgramName; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@Scope", SqlDbType.VarChar, 1);
                SqlParameter.SourceColumn = "Scope";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._Scope != null) SqlParameter.Value = Parameters._Scope; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@InstitutionFK", SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "InstitutionFK";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._InstitutionFK != null) SqlParameter.Value = Parameters._InstitutionFK; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "Ver";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._Ver != null) SqlParameter.Value = Parameters._Ver; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                // Sent like the other inputs but without a SourceColumn, so data-adapter column
                // mapping ignores it.
                SqlParameter = new SqlParameter("@ConsiderNull", SqlDbType.Bit, 1);
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._ConsiderNull != null) SqlParameter.Value = Parameters._ConsiderNull; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                // Reaching here means all eight parameters, the return slot included, are on the
                // command.
                return true;
            }
            catch(SqlException SqlException)
            {
                Parameters.sqlException = SqlException;
                return false;
            }
            catch(Exception OtherException)
            {
                Parameters.otherException = OtherException;
                return false;
            }
        }

        private bool RetrieveParameters(ref Parameters.spU_VtkVoluntaryPrograms Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                // Turns DBNull into null before storing, so callers test _RETURN_VALUE against
                // null; a return code of 1 is stored as the boxed int 1.
                if ((SqlCommand.Parameters["@RETURN_VALUE"].Value!=System.DBNull.Value)) Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value); else Parameters.setRETURN_VALUE(null);
                return true;
            }
            catch(SqlException SqlException)
            {
                Parameters.sqlException = SqlException;
                return false;
            }
            catch(Exception OtherException)
            {
                Parameters.otherException = OtherException;
                return false;
            }
        }

        /// <summary>
        /// The parameter object is both input and result: on return check the bool first, then
        /// ErrorSource, _RETURN_VALUE and the exception properties. Call Reset before reusing it,
        /// since Execute does not clear exceptions from an earlier failure.
        /// </summary>
        public bool Execute(ref Parameters.spU_VtkVoluntaryPrograms Parameters)
        {
            SqlConnection SqlConnection = null;
            SqlCommand SqlCommand = null;
            bool ReturnValue = false;
            try
            {
                    Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                    ReturnValue = this.InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
                    // If initialisation fails, SqlCommand is null and the finally block skips
                    // Dispose; errorSource stays at Err1_ConnectionInitialization or
                    // Err3_ConnectionOpening depending on how far it got.
                    if (!ReturnValue) return false;
                    Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                    ReturnValue = this.DeclareParameters(ref Parameters, ref SqlCommand);
                    if (!ReturnValue) return false;
                    Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                    SqlCommand.ExecuteNonQuery();
                    Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                    ReturnValue = this.RetrieveParameters(ref Parameters, ref SqlCommand);
            }
            catch(SqlException SqlException)
            {
                Parameters.sqlException = SqlException;
                // errorSource is left as the running stage, so a server error during the call
                // reads as Err4_QueryExecution.
                ReturnValue = false;
            }
            catch(Exception OtherException)
            {
                Parameters.otherException = OtherException;
                ReturnValue = false;
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally
            {
                if (SqlCommand != null) SqlCommand.Dispose();
                // Closing depends only on whether Parameters.SqlTransaction is set; a connection
                // created here stays open when a transaction is present.
                if (Parameters.SqlTransaction == null)
                    if (SqlConnection != null)
                        if (SqlConnection.State == ConnectionState.Open) SqlConnection.Close();
                // Success overwrites the stage marker, e.g. Err5_ParametersRetrieval, with
                // Err0_NoError.
                if (ReturnValue) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
            }
            return ReturnValue;
        }
    }
}
