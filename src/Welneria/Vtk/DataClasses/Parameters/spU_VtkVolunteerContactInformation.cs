using System;

namespace Welneria.Vtk.DataClasses.Parameters
{
    #region spU_VtkVolunteerContactInformation

    /// <summary>
    /// This Class is a Parameter Class for a Stored Procedure.
    /// </summary>
    [Serializable()]
    public class spU_VtkVolunteerContactInformation : MarshalByRefObject, IDisposable, IErrorInformation
    {
        /// <summary>
        /// Internal so other code in the assembly can record failures on this object. Each field
        /// holds only the last exception of its kind until Reset or Dispose sets it back to null.
        /// </summary>
        internal System.Data.SqlClient.SqlException sqlException;
        internal Exception otherException;
        private string connectionString;
        /// <summary>
        /// Every parameter is stored as object with no type check. The types in the doc comments
        /// are not enforced, so a string assigned to _StateFK is kept as is. Null means no value
        /// has been set, and Reset and Dispose return every parameter to null.
        /// </summary>
        private object _InternalRETURN_VALUE = null;
        private object _InternalId = null;
        private object _InternalVolunteerFK = null;
        private object _InternalStreetAddress1 = null;
        private object _InternalStreetAddress2 = null;
        private object _InternalCity = null;
        private object _InternalStateFK = null;
        private object _InternalZipCode = null;
        private object _InternalTelephone = null;
        private object _InternalAlternateTelephone = null;
        private object _InternalAlternateTelephone2 = null;
        private object _InternalEMailAddress = null;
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
                return "spU_VtkVolunteerContactInformation";
            }
        }
 
        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
 
        /// <summary>
        /// Only releases references. The transaction is not committed, rolled back or disposed, and
        /// sqlConnection and commandTimeOut keep their values.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                _InternalRETURN_VALUE = null;
                _InternalId = null;
                _InternalVolunteerFK = null;
                _InternalStreetAddress1 = null;
                _InternalStreetAddress2 = null;
                _InternalCity = null;
                _InternalStateFK = null;
                _InternalZipCode = null;
                _InternalTelephone = null;
                _InternalAlternateTelephone = null;
                _InternalAlternateTelephone2 = null;
                _InternalEMailAddress = null;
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
                return "spU_VtkVolunteerContactInformation";
            }
        }


        /// <summary>
        /// Starts as Err0_NoError. Within this class only Reset writes it back; other values come
        /// from code that sets the internal field directly.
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
            // ConnectionString, SqlConnection, SqlTransaction and CommandTimeOut are left as they
            // are, so the object keeps its environment and only the values and error state start
            // over.
            _InternalRETURN_VALUE = null;
            _InternalId = null;
            _InternalVolunteerFK = null;
            _InternalStreetAddress1 = null;
            _InternalStreetAddress2 = null;
            _InternalCity = null;
            _InternalStateFK = null;
            _InternalZipCode = null;
            _InternalTelephone = null;
            _InternalAlternateTelephone = null;
            _InternalAlternateTelephone2 = null;
            _InternalEMailAddress = null;
            _InternalVer = null;
            _InternalConsiderNull = null;
            errorSource = ErrorSourceEnum.Err0_NoError;
            sqlException = null;
            otherException = null;
        }
        #endregion

        #region Environment
        /// <summary>
        /// Only stored here. Nothing in this class begins, commits or disposes the transaction.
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
        /// Only stored here. This class never opens, closes or disposes the connection, and Dispose
        /// does not clear it.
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
                // A value of 0 or less becomes 30 seconds, so a timeout of 0 cannot be kept;
                // setting -10 reads back as 30.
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
        /// Internal, so the return value cannot be set from outside the assembly; _RETURN_VALUE has
        /// no setter.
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
        /// This Property represents the value for the parameter VolunteerFK.
        /// </summary>
        /// <returns>Value of VolunteerFK (int).</returns>
        public object _VolunteerFK
        {
            get
            {
                return _InternalVolunteerFK;
            }
            set
            {
                _InternalVolunteerFK = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter StreetAddress1.
        /// </summary>
        /// <returns>Value of StreetAddress1 (string).</returns>
        public object _StreetAddress1
        {
            get
            {
                return _InternalStreetAddress1;
            }
            set
            {
                _InternalStreetAddress1 = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter StreetAddress2.
        /// </summary>
        /// <returns>Value of StreetAddress2 (string).</returns>
        public object _StreetAddress2
        {
            get
            {
                return _InternalStreetAddress2;
            }
            set
            {
                _InternalStreetAddress2 = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter City.
        /// </summary>
        /// <returns>Value of City (string).</returns>
        public object _City
        {
            get
            {
                return _InternalCity;
            }
            set
            {
                _InternalCity = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter StateFK.
        /// </summary>
        /// <returns>Value of StateFK (int).</returns>
        public object _StateFK
        {
            get
            {
                return _InternalStateFK;
            }
            // Held as object like the other values. Nothing here checks that it is an int, despite
            // the doc comment.
            set
            {
                _InternalStateFK = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter ZipCode.
        /// </summary>
        /// <returns>Value of ZipCode (string).</returns>
        public object _ZipCode
        {
            get
            {
                return _InternalZipCode;
            }
            set
            {
                _InternalZipCode = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter Telephone.
        /// </summary>
        /// <returns>Value of Telephone (string).</returns>
        public object _Telephone
        {
            get
            {
                return _InternalTelephone;
            }
            set
            {
                _InternalTelephone = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter AlternateTelephone.
        /// </summary>
        /// <returns>Value of AlternateTelephone (string).</returns>
        public object _AlternateTelephone
        {
            get
            {
                return _InternalAlternateTelephone;
            }
            set
            {
                _InternalAlternateTelephone = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter AlternateTelephone2.
        /// </summary>
        /// <returns>Value of AlternateTelephone2 (string).</returns>
        public object _AlternateTelephone2
        {
            get
            {
                return _InternalAlternateTelephone2;
            }
            set
            {
                _InternalAlternateTelephone2 = value;
            }
        }
 
        /// <summary>
        /// This Property represents the value for the parameter EMailAddress.
        /// </summary>
        /// <returns>Value of EMailAddress (string).</returns>
        public object _EMailAddress
        {
            get
            {
                return _InternalEMailAddress;
            }
            set
            {
                _InternalEMailAddress = value;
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
        #endregion
    }
    #endregion
}
