/*
 * Runs the spU_VtkVoluntaryNationalOfficials stored procedure for one parameter object, taking its
 * inputs from that object and writing back the return code and error details instead of throwing.
 * Execute drives a fixed order: InitializeConnection obtains or opens a connection and builds the
 * command, DeclareParameters adds the return-value slot and each input, ExecuteNonQuery runs it,
 * and RetrieveParameters copies the return code back. Before each step Execute sets
 * Parameters.errorSource to that stage, so on failure the value left behind shows where it
 * stopped. A connection passed in by the caller is used but never closed; one opened here is
 * closed in Execute's finally block unless a transaction is set.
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
    public class spU_VtkVoluntaryNationalOfficials : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// No connection or command is kept in fields; both live only inside Execute, so there is
        /// nothing to release here.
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
        /// Second choice of connection string, consulted only when Parameters.ConnectionString is
        /// null or empty; while it stays empty the string comes from
        /// Information.GetConnectionStringFromRegistry.
        /// </summary>
        private string ConnectionString = "";

        /// <summary>
        /// Returns false instead of throwing: any exception is stored on Parameters and both out
        /// values are set to null, so Execute's finally block has nothing to dispose or close.
        /// </summary>
        private bool InitializeConnection(ref Parameters.spU_VtkVoluntaryNationalOfficials Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
        {
            try
            {
                // A caller-supplied connection is used as is and the out SqlConnection stays null,
                // so Execute will not close it; the caller owns that connection.
                if (Parameters.SqlConnection == null)
                {
                    string ConnectionString;
                    // Precedence example: a non-empty Parameters.ConnectionString wins. If it is
                    // null or empty and this.ConnectionString is empty, the value from
                    // Information.GetConnectionStringFromRegistry is used.
                    if (string.IsNullOrEmpty(Parameters.ConnectionString)) if (this.ConnectionString == "") ConnectionString = Information.GetConnectionStringFromRegistry(); else ConnectionString = this.ConnectionString; else ConnectionString = Parameters.ConnectionString;
                    // This throw is caught by the general catch below, so it ends up in
                    // Parameters.otherException with errorSource still
                    // Err1_ConnectionInitialization from Execute.
                    if (ConnectionString == "") throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");
                    // Set before opening, so a failure in Open or CreateCommand is reported as
                    // Err3_ConnectionOpening rather than as initialization.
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
                // Applied in both branches. SqlClient rejects a command at execution when its
                // transaction belongs to a different connection, so with a caller connection the
                // transaction must come from that connection.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure;
                SqlCommand.CommandText = "spU_VtkVoluntaryNationalOfficials";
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

        private bool DeclareParameters(ref Parameters.spU_VtkVoluntaryNationalOfficials Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
                SqlParameter SqlParameter;
                // The return-value slot is added first and carries only the procedure's integer
                // return code; RetrieveParameters reads it back by name after execution.
                SqlParameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
                SqlParameter.Direction = ParameterDirection.ReturnValue;
                SqlParameter.IsNullable = true;
                SqlParameter.Value = System.DBNull.Value;
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@Id", SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "Id";
                SqlParameter.Direction = ParameterDirection.Input;
                // Pattern for every input: a C# null becomes DBNull.Value so the procedure
                // receives SQL NULL, and any other object is passed on without conversion. For
                // example, _Id = 7 sends 7 and _Id = null sends NULL.
                if (Parameters._Id != null) SqlParameter.Value = Parameters._Id; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@LastName", SqlDbType.VarChar, 30);
                SqlParameter.SourceColumn = "LastName";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._LastName != null) SqlParameter.Value = Parameters._LastName; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@FirstName", SqlDbType.VarChar, 30);
                SqlParameter.SourceColumn = "FirstName";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._FirstName != null) SqlParameter.Value = Parameters._FirstName; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@MiddleName", SqlDbType.VarChar, 20);
                SqlParameter.SourceColumn = "MiddleName";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._MiddleName != null) SqlParameter.Value = Parameters._MiddleName; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@NamePrefix", SqlDbType.VarChar, 10);
                SqlParameter.SourceColumn = "NamePrefix";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._NamePrefix != null) SqlParameter.Value = Parameters._NamePrefix; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@NameSuffix", SqlDbType.VarChar, 10);
                SqlParameter.SourceColumn = "NameSuffix";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._NameSuffix != null) SqlParameter.Value = Parameters._NameSuffix; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@Title", SqlDbType.VarChar, 30);
                SqlParameter.SourceColumn = "Title";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._Title != null) SqlParameter.Value = Parameters._Title; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@OrganizationFK", SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "OrganizationFK";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._OrganizationFK != null) SqlParameter.Value = Parameters._OrganizationFK; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@StreetAddress1", SqlDbType.VarChar, 35);
                SqlParameter.SourceColumn = "StreetAddress1";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._StreetAddress1 != null) SqlParameter.Value = Parameters._StreetAddress1; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@City", SqlDbType.VarChar, 30);
                SqlParameter.SourceColumn = "City";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._City != null) SqlParameter.Value = Parameters._City; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@StateFK", SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "StateFK";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._StateFK != null) SqlParameter.Value = Parameters._StateFK; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@Zip", SqlDbType.VarChar, 10);
                SqlParameter.SourceColumn = "Zip";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._Zip != null) SqlParameter.Value = Parameters._Zip; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@Telephone", SqlDbType.VarChar, 30);
                SqlParameter.SourceColumn = "Telephone";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._Telephone != null) SqlParameter.Value = Parameters._Telephone; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@DateAppointed", SqlDbType.DateTime, 16);
                SqlParameter.SourceColumn = "DateAppointed";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._DateAppointed != null) SqlParameter.Value = Parameters._DateAppointed; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@IsNationalCertifyingOfficial", SqlDbType.Bit, 1);
                SqlParameter.SourceColumn = "IsNationalCertifyingOfficial";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._IsNationalCertifyingOfficial != null) SqlParameter.Value = Parameters._IsNationalCertifyingOfficial; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
                SqlParameter.SourceColumn = "Ver";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._Ver != null) SqlParameter.Value = Parameters._Ver; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                SqlParameter = new SqlParameter("@NationalRepORNationalDep", SqlDbType.VarChar, 1);
                SqlParameter.SourceColumn = "NationalRepORNationalDep";
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._NationalRepORNationalDep != null) SqlParameter.Value = Parameters._NationalRepORNationalDep; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                // @ConsiderNull alone has no SourceColumn, so data-adapter column mapping does not
                // bind it to a column.
                SqlParameter = new SqlParameter("@ConsiderNull", SqlDbType.Bit, 1);
                SqlParameter.Direction = ParameterDirection.Input;
                if (Parameters._ConsiderNull != null) SqlParameter.Value = Parameters._ConsiderNull; else { SqlParameter.IsNullable = true; SqlParameter.Value = System.DBNull.Value; }
                SqlCommand.Parameters.Add(SqlParameter);
                // With CommandType.StoredProcedure SqlClient passes these by name, so their order
                // in the collection need not follow the procedure's declaration order.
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
        /// Only the return code comes back, because every other parameter is input-only. A DBNull
        /// value becomes null, while a return code of 0 is stored as 0.
        /// </summary>
        private bool RetrieveParameters(ref Parameters.spU_VtkVoluntaryNationalOfficials Parameters, ref SqlCommand SqlCommand)
        {
            try
            {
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
        /// Returns true only when every stage succeeds; on false, read Parameters.ErrorSource for
        /// the stage and SqlException or OtherException for the cause, because exceptions are
        /// caught rather than rethrown. Exceptions left from earlier calls are not cleared here, so
        /// call Reset between uses.
        /// </summary>
        public bool Execute(ref Parameters.spU_VtkVoluntaryNationalOfficials Parameters)
        {
            SqlConnection SqlConnection = null;
            SqlCommand SqlCommand = null;
            bool ReturnValue = false;
            try
            {
                    // Each errorSource assignment comes before its stage; the helpers return false
                    // without touching it, so the last value set marks the failed stage.
                    Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                    ReturnValue = this.InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
                    // The early return still passes through finally, which disposes and closes
                    // whatever was created and, since ReturnValue is false, keeps errorSource.
                    if (!ReturnValue) return false;
                    Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                    ReturnValue = this.DeclareParameters(ref Parameters, ref SqlCommand);
                    if (!ReturnValue) return false;
                    Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                    // The affected-row count from ExecuteNonQuery is ignored; success is judged
                    // only by the absence of an exception.
                    SqlCommand.ExecuteNonQuery();
                    Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                    ReturnValue = this.RetrieveParameters(ref Parameters, ref SqlCommand);
            }
            catch(SqlException SqlException)
            {
                // A SqlException here leaves errorSource at the stage that was running, e.g.
                // Err4_QueryExecution when the procedure call itself fails.
                Parameters.sqlException = SqlException;
                ReturnValue = false;
            }
            catch(Exception OtherException)
            {
                Parameters.otherException = OtherException;
                ReturnValue = false;
                // Any other exception overwrites the stage with Err6_Other, so the stage it
                // happened in is no longer recorded.
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally
            {
                if (SqlCommand != null) SqlCommand.Dispose();
                // With a transaction set, the connection is left open. Without one, a connection
                // opened by InitializeConnection is closed here, and a caller's connection is
                // never touched because the local variable is null.
                if (Parameters.SqlTransaction == null)
                    if (SqlConnection != null)
                        if (SqlConnection.State == ConnectionState.Open) SqlConnection.Close();
                // Resetting to Err0_NoError only on success is what lets the stage value survive
                // every failure path.
                if (ReturnValue) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
            }
            return ReturnValue;
        }
    }
}
