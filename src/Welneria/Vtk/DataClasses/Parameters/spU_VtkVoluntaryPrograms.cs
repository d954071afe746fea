/*
 * Holds the inputs and the outcome of one call to the spU_VtkVoluntaryPrograms stored procedure.
 * It is filled, passed by ref to Execute in the matching StoredProcedures class, then read back.
 * That method turns each null value here into a database NULL and picks the connection from
 * SqlConnection or ConnectionString. It writes the return code through setRETURN_VALUE, records
 * the failing stage in errorSource and stores any caught exception in sqlException or
 * otherException. Reset clears values and error state but keeps the connection settings, so one
 * instance can serve several calls.
 */
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace Welneria.Vtk.DataClasses.Parameters
{
    [Serializable()]

    public class spU_VtkVoluntaryPrograms : MarshalByRefObject, IDisposable, IErrorInformation
    {
        /// <summary>
        /// Set by the executor when it catches a SqlException; only Reset and Dispose clear it, so
        /// a later successful Execute leaves an earlier exception in place.
        /// </summary>
        internal SqlException sqlException;
        internal Exception otherException;
        private string connectionString;

        public string StoredProcedureName { get { return "spU_VtkVoluntaryPrograms"; } }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only drops references to values, exceptions, connection string and transaction; it does
        /// not close, roll back or dispose any connection or transaction, which stay with whoever
        /// created them.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                _InternalRETURN_VALUE = null;
                _InternalId = null;
                _InternalCode = null;
                _InternalProgramName = null;
                _InternalScope = null;
                _InternalInstitutionFK = null;
                _InternalVer = null;
                _InternalConsiderNull = null;
                this.sqlException = null;
                this.otherException = null;
                this.connectionString = null;
                this.sqlTransaction = null;
            }
        }
        protected void Finalize()
        {
            Dispose(false);
        }
        public string StoredProcedure
        {
            get { return "spU_VtkVoluntaryPrograms"; }
        }
        public ErrorSourceEnum ErrorSource
        {
            get { return errorSource; }
        }
        /// <summary>
        /// Prepares the object for another call: values, return code and both exceptions go back to
        /// null and errorSource to Err0_NoError, while ConnectionString, SqlConnection,
        /// SqlTransaction and CommandTimeOut are kept.
        /// </summary>
        public void Reset()
        {
            _InternalRETURN_VALUE = null;
            _InternalId = null;
            _InternalCode = null;
            _InternalProgramName = null;
            _InternalScope = null;
            _InternalInstitutionFK = null;
            _InternalVer = null;
            _InternalConsiderNull = null;
            this.errorSource = ErrorSourceEnum.Err0_NoError;
            this.sqlException = null;
            this.otherException = null;
        }
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
        private SqlTransaction sqlTransaction = null;
        private SqlConnection sqlConnection = null;
        private int commandTimeOut = 30;
        public SqlTransaction SqlTransaction
        {
            get { return sqlTransaction; }
            set { sqlTransaction = value; }
        }
        public SqlConnection SqlConnection
        {
            get { return sqlConnection; }
            set { sqlConnection = value; }
        }
        public SqlException SqlException
        {
            get { return sqlException; }
        }
        public Exception OtherException
        {
            get { return otherException; }
        }
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }
        public int CommandTimeOut
        {
            get { return commandTimeOut; }
            // Any value of zero or less falls back to 30 seconds: setting 0 or -5 stores 30, while
            // 120 is kept. The executor copies this into SqlCommand.CommandTimeout.
            set
            {
                commandTimeOut = value;
                if (commandTimeOut <= 0) commandTimeOut = 30;
            }
        }
        private object _InternalRETURN_VALUE;
        /// <summary>
        /// Read-only to callers; the executor stores the procedure's integer return code here
        /// through setRETURN_VALUE, or null when the returned parameter value is DBNull.
        /// </summary>
        public object _RETURN_VALUE
        {
            get { return _InternalRETURN_VALUE; }
        }
        internal void setRETURN_VALUE(object value) { _InternalRETURN_VALUE = value; }
        private object _InternalId;
        public object _Id
        {
            get { return _InternalId; }
            set { _InternalId = value; }
        }
        private object _InternalCode;
        public object _Code
        {
            get { return _InternalCode; }
            set { _InternalCode = value; }
        }
        private object _InternalProgramName;
        public object _ProgramName
        {
            get { return _InternalProgramName; }
            set { _InternalProgramName = value; }
        }
        private object _InternalScope;
        public object _Scope
        {
            get { return _InternalScope; }
            set { _InternalScope = value; }
        }
        private object _InternalInstitutionFK;
        public object _InstitutionFK
        {
            get { return _InternalInstitutionFK; }
            set { _InternalInstitutionFK = value; }
        }
        private object _InternalVer;
        public object _Ver
        {
            get { return _InternalVer; }
            set { _InternalVer = value; }
        }
        private object _InternalConsiderNull;
        public object _ConsiderNull
        {
            get { return _InternalConsiderNull; }
            set { _InternalConsiderNull = value; }
        }
    }
}
