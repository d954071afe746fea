using System;

namespace Welneria.Vtk.DataClasses.Parameters
{
    #region spU_VtkVolunteerAwards

    /// <summary>
    /// This Class is a Parameter Class for a Stored Procedure.
    /// </summary>
    [Serializable()]
    public class spU_VtkVolunteerAwards : MarshalByRefObject, IDisposable, IErrorInformation
    {
        /// <summary>
        /// These are internal so the executor class can record failures here. Each keeps only the
        /// last exception of its kind and stays set until Reset or Dispose clears it, even across
        /// later successful runs.
        /// </summary>
        internal System.Data.SqlClient.SqlException sqlException;
        internal Exception otherException;
        private string connectionString;
        /// <summary>
        /// Every parameter is held as object, and null means not supplied: the executor then sends
        /// DBNull. A non-null value is passed on unconverted, so SqlClient must be able to convert
        /// it to the declared SQL type or the call fails at execution.
        /// </summary>
        private object _InternalRETURN_VALUE = null;
        private object _InternalId = null;
        private object _InternalAwardName = null;
        private object _InternalAwardCode = null;
        private object _InternalRequiredHours = null;
        private object _InternalAwardHours = null;
        private object _InternalAwardType = null;
        private object _InternalVer = null;
        private object _InternalConsiderNull = null;
 
        /// <summary>
        /// This ReadOnly Property represents the name of the Stored Procedure for which this Parameter class is mapped.
        /// </summary>
        /// <returns>The name of the Stored Procedure (String).</returns>
        public string StoredProcedureName
        { 
            get
            { 
                return "spU_VtkVolunteerAwards";
            }
        }
 
        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
 
        /// <summary>
        /// Only drops references. The transaction is neither committed, rolled back nor disposed
        /// here, and sqlConnection and commandTimeOut keep their values.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                _InternalRETURN_VALUE = null;
                _InternalId = null;
                _InternalAwardName = null;
                _InternalAwardCode = null;
                _InternalRequiredHours = null;
                _InternalAwardHours = null;
                _InternalAwardType = null;
                _InternalVer = null;
                _InternalConsiderNull = null;
                sqlException = null;
                otherException = null;
                connectionString = null;
                sqlTransaction = null;
            }
        }
 
        protected void Finalize()
        {
            Dispose(false);
        }
        #endregion

        #region IErrorInformation
        /// <summary>
        /// This ReadOnly Property represents the name of the Stored Procedure for which this Parameter class is mapped.
        /// </summary>
        /// <returns>The name of the Stored Procedure (String).</returns>
        public string StoredProcedure
        { 
            get
            { 
                return "spU_VtkVolunteerAwards";
            }
        }


        /// <summary>
        /// The executor sets this before each stage, so after a failed Execute it names the stage
        /// that was reached. It returns to Err0_NoError only after a successful run or Reset.
        /// </summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
 
        /// <summary>
        /// This ReadOnly Property represents the last error occurred if any.
        /// </summary>
        /// <returns>The value of the last error that occurred (ErrorSourceEnum).</returns>
        public ErrorSourceEnum ErrorSource 
        { 
            get
            { 
                return errorSource;
            }
        }
 
        /// <summary>
        /// This Method performs a reset of all parameters and environment variables.
        /// </summary>
        public void Reset()
        {
            // ConnectionString, SqlConnection, SqlTransaction and CommandTimeOut are not touched,
            // so the object can be refilled and executed again in the same environment.
            _InternalRETURN_VALUE = null;
            _InternalId = null;
            _InternalAwardName = null;
            _InternalAwardCode = null;
            _InternalRequiredHours = null;
            _InternalAwardHours = null;
            _InternalAwardType = null;
            _InternalVer = null;
            _InternalConsiderNull = null;
            errorSource = ErrorSourceEnum.Err0_NoError;
            sqlException = null;
            otherException = null;
        }
        #endregion

        #region Environment
        /// <summary>
        /// A transaction set here is attached to the command, so it must belong to the connection
        /// the command runs on. While it is set, the executor does not close a connection it opened
        /// itself.
        /// </summary>
        private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
 
        /// <summary>
        /// This Property represent the local SqlTransaction Object asociated with this stored procedure.
        /// </summary>
        /// <returns>The local SqlTransaction Object (System.Data.SqlClient.SqlTransaction).</returns>
        public System.Data.SqlClient.SqlTransaction SqlTransaction 
        { 
            get
            {
                return sqlTransaction;
            }
            set
            {
                sqlTransaction = value;
            }
        }
 
        /// <summary>
        /// When this is non-null the executor runs on this connection instead of opening one, and
        /// never closes it. It must already be open when Execute is called.
        /// </summary>
        private System.Data.SqlClient.SqlConnection sqlConnection = null;
 
        /// <summary>
        /// This Property represent the local SqlConnection Object asociated with this stored procedure.
        /// </summary>
        /// <returns>The local SqlConnection Object (System.Data.SqlClient.SqlConnection).</returns>
        public System.Data.SqlClient.SqlConnection SqlConnection 
        { 
            get
            {
                return sqlConnection;
            }
            set
            {
                sqlConnection = value;
            }
        }
 
        /// <summary>
        /// This ReadOnly Property represents the last SqlException occurred if any.
        /// </summary>
        /// <returns>The value of the last SqlException that occurred (System.Data.SqlClient.SqlException).</returns>
        public System.Data.SqlClient.SqlException SqlException 
        { 
            get
            {
                return sqlException;
            }
        }
 
        /// <summary>
        /// This ReadOnly Property represents the last Exception occurred if any.
        /// </summary>
        /// <returns>The value of the last Exception that occurred (Exception).</returns>
        public Exception OtherException 
        { 
            get
            {
                return otherException;
            }
        }
 
        /// <summary>
        /// This Property represent the connection string that will be used to connect to the server.
        /// </summary>
        /// <returns>The connection string (String).</returns>
        public string ConnectionString 
        { 
            get
            {
                return connectionString;
            }
            set
            {
                connectionString = value;
            }
        }
 
        private int commandTimeOut = 30;
 
        /// <summary>
        /// This Property set the maximum period of time in seconds to wait before time out.
        /// </summary>
        /// <returns>The time out interval in seconds (Integer).</returns>
        public int CommandTimeOut 
        { 
            get
            {
                return commandTimeOut;
            }
            set
            {
                commandTimeOut = value;
                // Zero or a negative value falls back to 30 seconds, so the SqlCommand meaning of
                // 0 (no time limit) cannot be chosen. Setting 0 or -5 reads back as 30.
                if (commandTimeOut<=0)
                {
                    commandTimeOut = 30;
                }
            }
        }
        #endregion
 
        #region Parameters
        /// <summary>
        /// This Property represents the value for the parameter RETURN_VALUE.
        /// </summary>
        /// <returns>The Return value of the Stored Procedure.</returns>
        public object _RETURN_VALUE
        {
            get
            {
                return _InternalRETURN_VALUE;
            }
        }

        /// <summary>
        /// Called only by the executor after the procedure has run. A DBNull return value arrives
        /// here as null.
        /// </summary>
        internal void setRETURN_VALUE(object value)
        {
            _InternalRETURN_VALUE = value;
        }
 
        /// <summary>
        /// This Property represents the value for the parameter Id.
        /// </summary>
        /// <returns>Value of Id (int).</returns>
        public object _Id
        {
            get
            {
                return _InternalId;
            }
            set
            {
                _InternalId = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter AwardName.
        /// </summary>
        /// <returns>Value of AwardName (string).</returns>
        public object _AwardName
        {
            get
            {
                return _InternalAwardName;
            }
            set
            {
                // Sent as VarChar(45), so a longer name is cut to its first 45 characters without
                // error.
                _InternalAwardName = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter AwardCode.
        /// </summary>
        /// <returns>Value of AwardCode (string).</returns>
        public object _AwardCode
        {
            get
            {
                return _InternalAwardCode;
            }
            set
            {
                // Sent as VarChar(2). A longer value is truncated, so "ABC" arrives as "AB".
                _InternalAwardCode = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter RequiredHours.
        /// </summary>
        /// <returns>Value of RequiredHours (int).</returns>
        public object _RequiredHours
        {
            get
            {
                return _InternalRequiredHours;
            }
            set
            {
                _InternalRequiredHours = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter AwardType.
        /// </summary>
        /// <returns>Value of AwardType (string).</returns>
        public object _AwardType
        {
            get
            {
                return _InternalAwardType;
            }
            set
            {
                // Sent as VarChar(1), so only the first character of a longer string reaches the
                // procedure.
                _InternalAwardType = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter Ver.
        /// </summary>
        /// <returns>Value of Ver (int).</returns>
        public object _Ver
        {
            get
            {
                return _InternalVer;
            }
            set
            {
                _InternalVer = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter ConsiderNull.
        /// </summary>
        /// <returns>Value of ConsiderNull (bool).</returns>
        public object _ConsiderNull
        {
            get
            {
                return _InternalConsiderNull;
            }
            set
            {
                _InternalConsiderNull = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter AwardHours.
        /// </summary>
        /// <returns>Value of AwardHours (int).</returns>
        public object _AwardHours
        {
            get
            {
                return _InternalAwardHours;
            }
            set
            {
                _InternalAwardHours = value;
            }
        }
        #endregion
    }
    #endregion
}
