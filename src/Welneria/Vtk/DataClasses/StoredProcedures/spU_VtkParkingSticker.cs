/*
 * Calls the spU_VtkParkingSticker stored procedure with a parameter object of the same name and
 * reports the outcome as a bool, leaving the details in that object instead of throwing. Execute
 * walks the call through connection setup, parameter declaration, execution and return-code
 * retrieval, writing a stage marker into the parameter object before each one. Each helper returns
 * false and stores its exception rather than letting it escape. Execute therefore stops at the
 * first false, and its finally block disposes the command and closes only a connection it opened.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using Welneria.Vtk.DataClasses.Parameters;

    #pragma warning disable 1591

    public class spU_VtkParkingSticker: IDisposable {
        /// <summary>
        /// This is consulted only when the parameter object has no connection and an empty
        /// ConnectionString. If this is empty too, the registry supplies the string.
        /// </summary>
        private string ConnectionString = "";
        
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// There is nothing to release here, since connections and commands live only inside a
        /// single Execute call.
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
        /// Prepares the command that Execute will run. SqlConnection comes back non-null only for a
        /// connection opened here, and that value alone decides whether Execute later closes
        /// anything. On any exception both out values are null and the exception is stored in
        /// Parameters.
        /// </summary>
        private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkParkingSticker Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand) {
            try {
                if ((Parameters.SqlConnection == null)) {
                    string tempRefParam = Parameters.ConnectionString;
                    string ConnectionString;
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
                    // This is reached with an empty string only when the parameter object, this
                    // instance and the registry all gave none. The ArgumentException is caught
                    // below and stored as otherException.
                    if ((ConnectionString == "")) {
                        throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");
                    }
                    Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
                    SqlConnection = new SqlConnection(ConnectionString);
                    // A SqlException from Open is stored by the first catch, with errorSource
                    // already at Err3_ConnectionOpening.
                    SqlConnection.Open();
                    SqlCommand = SqlConnection.CreateCommand();
                }
                else {
                    // The borrowed connection is not returned, so its lifetime stays with the
                    // caller.
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
                }
                // When no transaction was supplied this is null, and the command runs without an
                // explicit transaction.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                // The parameter object's setter already replaces 0 or below with 30, so the
                // command always has a time limit.
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure;
                SqlCommand.CommandText = "spU_VtkParkingSticker";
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
        /// Adds the return-value parameter and one input per value field of the parameter object,
        /// sending DBNull for every null field. A failure stores its exception in Parameters and
        /// returns false, leaving the partly filled command for Execute to dispose.
        /// </summary>
        private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkParkingSticker Parameters, ref SqlCommand SqlCommand) {
            try {
                SqlParameter RETURN_VALUE;
                RETURN_VALUE = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
                RETURN_VALUE.Direction = ParameterDirection.ReturnValue;
                RETURN_VALUE.IsNullable = true;
                RETURN_VALUE.Value = DBNull.Value;
                SqlCommand.Parameters.Add(RETURN_VALUE);
                SqlParameter Id;
                Id = new SqlParameter("@Id", SqlDbType.Int, 4);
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
                SqlParameter StationProfileFK;
                StationProfileFK = new SqlParameter("@StationProfileFK", SqlDbType.Int, 4);
                StationProfileFK.SourceColumn = "StationProfileFK";
                StationProfileFK.Direction = ParameterDirection.Input;
                if ((Parameters._StationProfileFK != null)) {
                    StationProfileFK.Value = Parameters._StationProfileFK;
                }
                else {
                    StationProfileFK.IsNullable = true;
                    StationProfileFK.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(StationProfileFK);
                SqlParameter StickerNumber;
                // Because the VarChar size is 13, at most 13 characters of the sticker number are
                // sent.
                StickerNumber = new SqlParameter("@StickerNumber", SqlDbType.VarChar, 13);
                StickerNumber.SourceColumn = "StickerNumber";
                StickerNumber.Direction = ParameterDirection.Input;
                if ((Parameters._StickerNumber != null)) {
                    StickerNumber.Value = Parameters._StickerNumber;
                }
                else {
                    StickerNumber.IsNullable = true;
                    StickerNumber.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(StickerNumber);
                SqlParameter StateFK;
                StateFK = new SqlParameter("@StateFK", SqlDbType.Int, 4);
                StateFK.SourceColumn = "StateFK";
                StateFK.Direction = ParameterDirection.Input;
                if ((Parameters._StateFK != null)) {
                    StateFK.Value = Parameters._StateFK;
                }
                else {
                    StateFK.IsNullable = true;
                    StateFK.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(StateFK);
                SqlParameter LicensePlate;
                // The size caps the license plate at 12 characters.
                LicensePlate = new SqlParameter("@LicensePlate", SqlDbType.VarChar, 12);
                LicensePlate.SourceColumn = "LicensePlate";
                LicensePlate.Direction = ParameterDirection.Input;
                if ((Parameters._LicensePlate != null)) {
                    LicensePlate.Value = Parameters._LicensePlate;
                }
                else {
                    LicensePlate.IsNullable = true;
                    LicensePlate.Value = DBNull.Value;
                }
                SqlCommand.Parameters.Add(LicensePlate);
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
                // This is sent as a SQL bit. Unlike the other inputs it has no SourceColumn, which
                // only a DataAdapter would use.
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
        /// Copies the procedure's return code into Parameters after ExecuteNonQuery. A DBNull value
        /// becomes null, and an integer such as 1 arrives as a boxed Int32.
        /// </summary>
        private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkParkingSticker Parameters, ref SqlCommand SqlCommand) {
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
        /// Returns true only if connection setup, parameter setup, execution and return-code
        /// retrieval all succeed. On false, ErrorSource, SqlException and OtherException on the
        /// parameter object hold the details.
        /// </summary>
        public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkParkingSticker Parameters) {
            SqlConnection SqlConnection = null;
            SqlCommand SqlCommand = null;
            bool result = false;
            try {
                {
                    // Each marker is set before its step runs, so on failure it names that step.
                    // For example, a timeout in ExecuteNonQuery leaves Err4_QueryExecution.
                    Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
                    result = this.InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
                    if ((result == false)) {
                        return false;
                    }
                    Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
                    result = this.DeclareParameters(ref Parameters, ref SqlCommand);
                    if ((result == false)) {
                        // Returning here still passes through finally, which disposes the
                        // half-built command and closes a connection opened by
                        // InitializeConnection.
                        return false;
                    }
                    Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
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
                // Non-SQL exceptions are labelled Err6_Other, overriding the stage marker, while
                // SqlExceptions keep it.
                Parameters.errorSource = ErrorSourceEnum.Err6_Other;
            }
            finally {
                if ((SqlCommand != null)) {
                    SqlCommand.Dispose();
                }
                // Close is skipped when the caller passed a transaction or its own connection.
                if (((Parameters.SqlTransaction == null) 
                            && ((SqlConnection != null) 
                            && (SqlConnection.State == ConnectionState.Open)))) {
                    SqlConnection.Close();
                }
                if ((result == true)) {
                    // Only a fully successful call resets errorSource to Err0_NoError.
                    Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
                }
            }
            return result;
        }
    }

    #pragma warning restore 1591
}
