/*
 * Runs the spU_VtkOccasionalVolunteerTimeSheets stored procedure with values from the parameter
 * object of the same name, and reports failure through a bool and that object's error fields
 * instead of throwing. Execute drives three private steps in order. InitializeConnection picks or
 * opens a connection and prepares the command, DeclareParameters adds the return value and one
 * input per field, and RetrieveParameters copies the return code back after ExecuteNonQuery.
 * Before each step Execute writes a stage marker into the parameter object, so a false result can
 * be traced to its stage.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using Welneria.Vtk.DataClasses.Parameters;

    #pragma warning disable 1591

    public class spU_VtkOccasionalVolunteerTimeSheets: IDisposable {
        /// <summary>
        /// This is the second choice in InitializeConnection's fallback order. It is used when the
        /// parameter object's ConnectionString is empty, before the registry lookup.
        /// </summary>
        private string ConnectionString = "";
        
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// No resources are held between calls, because each Execute disposes its own command and
        /// closes any connection it opened.
        /// </summary>
        protected void Dispose(bool Disposing) {
            if (Disposing) {
                ;
            }
        }
        
        protected void Finalize() {
            Dispose(false);
        }
        
        /// <summary>
        /// Returns true with a ready command, or false with both out values null and the exception
        /// stored in Parameters. The out SqlConnection is non-null only when this method opened the
        /// connection, which is how Execute knows it may close it.
        /// </summary>
        private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkOccasionalVolunteerTimeSheets Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand) {
            try {
                if ((Parameters.SqlConnection == null)) {
                    string tempRefParam = Parameters.ConnectionString;
                    string ConnectionString;
                    // The order of precedence is Parameters.ConnectionString, then this instance's
                    // field, then Information.GetConnectionStringFromRegistry. For example, an
                    // empty parameter string with an empty field goes to the registry.
                    if ((tempRefParam == "")) {
                        if ((this.ConnectionString == "")) {
                            ConnectionString = Information.GetConnectionStringFromRegistry();
                        }
                        else {
                            ConnectionString = this.ConnectionString;
                        }
                    }
                    else {
                        ConnectionString = Parameters.ConnectionString;
                    }
                    // If every source gave an empty string, this throws. The general catch below
                    // stores the exception in otherException, and the stage stays at
                    // Err1_ConnectionInitialization as set by Execute.
                    if ((ConnectionString == "")) {
                        throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");
                    }
                    // This is marked just before Open, so a failed open reports
                    // Err3_ConnectionOpening rather than the earlier stage.
                    Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
                    SqlConnection = new SqlConnection(ConnectionString);
                    SqlConnection.Open();
                    SqlCommand = SqlConnection.CreateCommand();
                }
                else {
                    // A caller-supplied connection is used as is and reported back as null, so
                    // Execute's finally never closes it. It must already be open for the command
                    // to run.
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }
                // This is applied on both paths. ADO.NET requires the transaction to belong to the
                // command's connection; otherwise execution throws.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                // The StoredProcedure type makes the command text a procedure name and lets the
                // ReturnValue parameter receive the procedure's RETURN code.
                SqlCommand.CommandType = CommandType.StoredProcedure;
                SqlCommand.CommandText = "spU_VtkOccasionalVolunteerTimeSheets";
                return true;
            }
            catch (SqlException Exception_A) {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.sqlException = Exception_A;
                return false;
            }
            catch (Exception Exception_1) {
                SqlConnection = null;
                SqlCommand = null;
                Parameters.otherException = Exception_1;
                return false;
            }
        }

        /// <summary>
        /// Builds the parameter list with the return value first. Each input copies its field from
        /// Parameters or, when that field is null, sends DBNull. Values are passed as objects
        /// without conversion, so a value of the wrong type is not caught here but only when the
        /// command runs.
        /// </summary>
        private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkOccasionalVolunteerTimeSheets Parameters, ref SqlCommand SqlCommand) {
            try {
                SqlParameter RETURN_VALUE;
                // SQL Server fills this ReturnValue parameter from the procedure's RETURN
                // statement, and it is 0 when the procedure ends without one.
                RETURN_VALUE = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
                RETURN_VALUE.Direction = ParameterDirection.ReturnValue;
                RETURN_VALUE.IsNullable = true;
                RETURN_VALUE.Value = DBNull.Value;
                SqlCommand.Parameters.Add(RETURN_VALUE);
                SqlParameter Id;
                Id = new SqlParameter("@Id", SqlDbType.Int, 4);
                // SourceColumn matters only when the command is used with a DataAdapter;
                // ExecuteNonQuery ignores it.
                Id.SourceColumn = "Id";
                Id.Direction = ParameterDirection.Input;
                if ((Parameters._Id != null)) {
                    Id.Value = Parameters._Id;
                }
                else {
                    Id.IsNullable = true;
                    Id.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(Id);
                SqlParameter StationFK;
                StationFK = new SqlParameter("@StationFK", SqlDbType.Int, 4);
                StationFK.SourceColumn = "StationFK";
                StationFK.Direction = ParameterDirection.Input;
                if ((Parameters._StationFK != null)) {
                    StationFK.Value = Parameters._StationFK;
                }
                else {
                    StationFK.IsNullable = true;
                    StationFK.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(StationFK);
                SqlParameter Comments;
                // Size 40 is the most data sent for this VarChar input.
                Comments = new SqlParameter("@Comments", SqlDbType.VarChar, 40);
                Comments.SourceColumn = "Comments";
                Comments.Direction = ParameterDirection.Input;
                if ((Parameters._Comments != null)) {
                    Comments.Value = Parameters._Comments;
                }
                else {
                    Comments.IsNullable = true;
                    Comments.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(Comments);
                SqlParameter OrganizationFK;
                OrganizationFK = new SqlParameter("@OrganizationFK", SqlDbType.Int, 4);
                OrganizationFK.SourceColumn = "OrganizationFK";
                OrganizationFK.Direction = ParameterDirection.Input;
                if ((Parameters._OrganizationFK != null)) {
                    OrganizationFK.Value = Parameters._OrganizationFK;
                }
                else {
                    OrganizationFK.IsNullable = true;
                    OrganizationFK.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(OrganizationFK);
                SqlParameter ServiceAssignmentFK;
                ServiceAssignmentFK = new SqlParameter("@ServiceAssignmentFK", SqlDbType.Int, 4);
                ServiceAssignmentFK.SourceColumn = "ServiceAssignmentFK";
                ServiceAssignmentFK.Direction = ParameterDirection.Input;
                if ((Parameters._ServiceAssignmentFK != null)) {
                    ServiceAssignmentFK.Value = Parameters._ServiceAssignmentFK;
                }
                else {
                    ServiceAssignmentFK.IsNullable = true;
                    ServiceAssignmentFK.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(ServiceAssignmentFK);
                SqlParameter NumberInGroup;
                NumberInGroup = new SqlParameter("@NumberInGroup", SqlDbType.Int, 4);
                NumberInGroup.SourceColumn = "NumberInGroup";
                NumberInGroup.Direction = ParameterDirection.Input;
                if ((Parameters._NumberInGroup != null)) {
                    NumberInGroup.Value = Parameters._NumberInGroup;
                }
                else {
                    NumberInGroup.IsNullable = true;
                    NumberInGroup.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(NumberInGroup);
                SqlParameter TotalHours;
                TotalHours = new SqlParameter("@TotalHours", SqlDbType.Int, 4);
                TotalHours.SourceColumn = "TotalHours";
                TotalHours.Direction = ParameterDirection.Input;
                if ((Parameters._TotalHours != null)) {
                    TotalHours.Value = Parameters._TotalHours;
                }
                else {
                    TotalHours.IsNullable = true;
                    TotalHours.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(TotalHours);
                SqlParameter DateWorkProvided;
                DateWorkProvided = new SqlParameter("@DateWorkProvided", SqlDbType.DateTime, 16);
                DateWorkProvided.SourceColumn = "DateWorkProvided";
                DateWorkProvided.Direction = ParameterDirection.Input;
                if ((Parameters._DateWorkProvided != null)) {
                    DateWorkProvided.Value = Parameters._DateWorkProvided;
                }
                else {
                    DateWorkProvided.IsNullable = true;
                    DateWorkProvided.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(DateWorkProvided);
                SqlParameter RecordStatus;
                // With size 1, at most one character is sent.
                RecordStatus = new SqlParameter("@RecordStatus", SqlDbType.VarChar, 1);
                RecordStatus.SourceColumn = "RecordStatus";
                RecordStatus.Direction = ParameterDirection.Input;
                if ((Parameters._RecordStatus != null)) {
                    RecordStatus.Value = Parameters._RecordStatus;
                }
                else {
                    RecordStatus.IsNullable = true;
                    RecordStatus.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(RecordStatus);
                SqlParameter Ver;
                Ver = new SqlParameter("@Ver", SqlDbType.Int, 4);
                Ver.SourceColumn = "Ver";
                Ver.Direction = ParameterDirection.Input;
                if ((Parameters._Ver != null)) {
                    Ver.Value = Parameters._Ver;
                }
                else {
                    Ver.IsNullable = true;
                    Ver.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(Ver);
                SqlParameter ConsiderNull;
                // This is the only input without a SourceColumn, and a non-null value is sent as a
                // SQL bit.
                ConsiderNull = new SqlParameter("@ConsiderNull", SqlDbType.Bit, 1);
                ConsiderNull.Direction = ParameterDirection.Input;
                if ((Parameters._ConsiderNull != null)) {
                    ConsiderNull.Value = Parameters._ConsiderNull;
                }
                else {
                    ConsiderNull.IsNullable = true;
                    ConsiderNull.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(ConsiderNull);
                return true;
            }
            catch (SqlException Exception_A) {
                Parameters.sqlException = Exception_A;
                return false;
            }
            catch (Exception Exception_1) {
                Parameters.otherException = Exception_1;
                return false;
            }
        }

        /// <summary>
        /// This runs only after ExecuteNonQuery has completed, once SqlClient has filled the
        /// ReturnValue parameter. For example, RETURN 0 leaves _RETURN_VALUE as a boxed 0, and
        /// DBNull leaves it null.
        /// </summary>
        private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkOccasionalVolunteerTimeSheets Parameters, ref SqlCommand SqlCommand) {
            try {
                if ((SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)) {
                    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
                }
                else {
                    Parameters.setRETURN_VALUE(null);
                }
                return true;
            }
            catch (SqlException Exception_A) {
                Parameters.sqlException = Exception_A;
                return false;
            }
            catch (Exception Exception_1) {
                Parameters.otherException = Exception_1;
                return false;
            }
        }

        /// <summary>
        /// Returns true only when every stage succeeds. A false result leaves errorSource at the
        /// failing stage and the exception in sqlException or otherException. Exceptions from
        /// earlier calls are not cleared here and remain until Reset.
        /// </summary>
        public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkOccasionalVolunteerTimeSheets Parameters) {
            SqlConnection SqlConnection = null;
            SqlCommand SqlCommand = null;
            bool result = false;
            try {
                {
                    Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                    result = this.InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
                    if ((result == false)) {
                        return false;
                    }
                    Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                    result = this.DeclareParameters(ref Parameters, ref SqlCommand);
                    // The early return still runs the finally block, which disposes the command
                    // and closes a connection opened by InitializeConnection.
                    if ((result == false)) {
                        return false;
                    }
                    Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
                    // The helper methods catch their own exceptions, so an error raised by the
                    // procedure here is handled by Execute's catch blocks. For a SqlException,
                    // errorSource is still Err4_QueryExecution.
                    SqlCommand.ExecuteNonQuery();
                    Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
                    result = this.RetrieveParameters(ref Parameters, ref SqlCommand);
                }
            }
            catch (SqlException Exception_A) {
                Parameters.sqlException = Exception_A;
                result = false;
            }
            catch (Exception Exception_1) {
                Parameters.otherException = Exception_1;
                result = false;
                // A non-SQL exception replaces the stage marker with Err6_Other, whereas a
                // SqlException keeps the stage that was running.
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally {
                if ((SqlCommand != null)) {
                    SqlCommand.Dispose();
                }
                // The connection is closed only when this method opened it and no transaction was
                // given. A caller's connection, or one carrying a transaction, stays open.
                if (((Parameters.SqlTransaction == null) 
                            && ((SqlConnection != null) 
                            && (SqlConnection.State == ConnectionState.Open)))) {
                    SqlConnection.Close();
                }
                if ((result == true)) {
                    // Success overwrites the last stage marker with Err0_NoError, while any
                    // failure keeps its marker.
                    Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
                }
            }
            return result;
        }
    }

    #pragma warning restore 1591
}
