/*
 * Carries the inputs and outcome of one call to the spU_VtkVoluntaryServices stored procedure. It
 * holds fourteen input values as untyped objects, a return code that only this assembly can set
 * through setRETURN_VALUE, and the connection, transaction, timeout and error details that the
 * running code reads and writes. Callers set the values, hand the object to the code that runs the
 * procedure, then check ErrorSource, SqlException, OtherException and _RETURN_VALUE. Reset clears
 * values and error state but keeps connection settings, so the object can be reused for repeated
 * calls.
 */
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace Welneria.Vtk.DataClasses.Parameters
{
    [Serializable()]

    public class spU_VtkVoluntaryServices : MarshalByRefObject, IDisposable, IErrorInformation
    {
        /// <summary>
        /// Holds the last SqlException stored by the running code; within this class only Reset and
        /// Dispose clear it, so read ErrorSource as well before relying on it after a new call.
        /// </summary>
        internal SqlException sqlException;
        internal Exception otherException;
        private string connectionString;

        /// <summary>
        /// StoredProcedureName and StoredProcedure both return this same literal, so a rename has
        /// to change both.
        /// </summary>
        public string StoredProcedureName { get { return "spU_VtkVoluntaryServices"; } }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only drops references to values, exceptions, connection string and transaction, and
        /// closes, rolls back or disposes nothing. errorSource, SqlConnection and CommandTimeOut
        /// keep their values.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                _InternalRETURN_VALUE = null;
                _InternalInstitutionFK = null;
                _InternalServiceTitle = null;
                _InternalMailStop = null;
                _InternalTypeFK = null;
                _InternalIsOwnVAVSCommittee = null;
                _InternalPrimaryPhone = null;
                _InternalSecondaryPhone = null;
                _InternalFaxNumber = null;
                _InternalOperatingCosts = null;
                _InternalStaffCosts = null;
                _InternalLastUpdated = null;
                _InternalVer = null;
                _InternalChiefManager = null;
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
            get { return "spU_VtkVoluntaryServices"; }
        }
        public ErrorSourceEnum ErrorSource
        {
            get { return errorSource; }
        }
        /// <summary>
        /// Returns every value field and the return code to null, errorSource to Err0_NoError and
        /// both exceptions to null. It leaves ConnectionString, SqlConnection, SqlTransaction and
        /// CommandTimeOut alone for the next call.
        /// </summary>
        public void Reset()
        {
            _InternalRETURN_VALUE = null;
            _InternalInstitutionFK = null;
            _InternalServiceTitle = null;
            _InternalMailStop = null;
            _InternalTypeFK = null;
            _InternalIsOwnVAVSCommittee = null;
            _InternalPrimaryPhone = null;
            _InternalSecondaryPhone = null;
            _InternalFaxNumber = null;
            _InternalOperatingCosts = null;
            _InternalStaffCosts = null;
            _InternalLastUpdated = null;
            _InternalVer = null;
            _InternalChiefManager = null;
            _InternalConsiderNull = null;
            this.errorSource = ErrorSourceEnum.Err0_NoError;
            this.sqlException = null;
            this.otherException = null;
        }
        /// <summary>
        /// Starts at Err0_NoError; the enum value names the stage that failed, and within this
        /// class only Reset sets it back to Err0_NoError.
        /// </summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
        private SqlTransaction sqlTransaction = null;
        private SqlConnection sqlConnection = null;
        /// <summary>
        /// Default of 30 seconds, also used whenever the setter receives zero or a negative number.
        /// </summary>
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
            set
            {
                commandTimeOut = value;
                // Example: assigning 0 or -1 stores 30, while assigning 90 stores 90, so the
                // stored timeout is never below one second.
                if (commandTimeOut <= 0) commandTimeOut = 30;
            }
        }
        /// <summary>
        /// All value fields are plain objects with no type or range check in this class; null is
        /// their state after construction, Reset or Dispose.
        /// </summary>
        private object _InternalRETURN_VALUE;
        public object _RETURN_VALUE
        {
            get { return _InternalRETURN_VALUE; }
        }
        /// <summary>
        /// Internal, so code outside this assembly can read the return code but cannot set it.
        /// </summary>
        internal void setRETURN_VALUE(object value) { _InternalRETURN_VALUE = value; }
        private object _InternalInstitutionFK;
        public object _InstitutionFK
        {
            get { return _InternalInstitutionFK; }
            set { _InternalInstitutionFK = value; }
        }
        private object _InternalServiceTitle;
        public object _ServiceTitle
        {
            get { return _InternalServiceTitle; }
            set { _InternalServiceTitle = value; }
        }
        private object _InternalMailStop;
        public object _MailStop
        {
            get { return _InternalMailStop; }
            set { _InternalMailStop = value; }
        }
        private object _InternalTypeFK;
        public object _TypeFK
        {
            get { return _InternalTypeFK; }
            set { _InternalTypeFK = value; }
        }
        private object _InternalIsOwnVAVSCommittee;
        public object _IsOwnVAVSCommittee
        {
            get { return _InternalIsOwnVAVSCommittee; }
            set { _InternalIsOwnVAVSCommittee = value; }
        }
        private object _InternalPrimaryPhone;
        public object _PrimaryPhone
        {
            get { return _InternalPrimaryPhone; }
            set { _InternalPrimaryPhone = value; }
        }
        private object _InternalSecondaryPhone;
        public object _SecondaryPhone
        {
            get { return _InternalSecondaryPhone; }
            set { _InternalSecondaryPhone = value; }
        }
        private object _InternalFaxNumber;
        public object _FaxNumber
        {
            get { return _InternalFaxNumber; }
            set { _InternalFaxNumber = value; }
        }
        private object _InternalOperatingCosts;
        public object _OperatingCosts
        {
            get { return _InternalOperatingCosts; }
            set { _InternalOperatingCosts = value; }
        }
        private object _InternalStaffCosts;
        public object _StaffCosts
        {
            get { return _InternalStaffCosts; }
            set { _InternalStaffCosts = value; }
        }
        private object _InternalLastUpdated;
        public object _LastUpdated
        {
            get { return _InternalLastUpdated; }
            set { _InternalLastUpdated = value; }
        }
        private object _InternalVer;
        public object _Ver
        {
            get { return _InternalVer; }
            set { _InternalVer = value; }
        }
        private object _InternalChiefManager;
        public object _ChiefManager
        {
            get { return _InternalChiefManager; }
            set { _InternalChiefManager = value; }
        }
        private object _InternalConsiderNull;
        public object _ConsiderNull
        {
            get { return _InternalConsiderNull; }
            set { _InternalConsiderNull = value; }
        }
    }
}
