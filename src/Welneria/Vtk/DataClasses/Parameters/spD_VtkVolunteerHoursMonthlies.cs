/*
 * Carries the values, return status and error details for one run of the
 * spD_VtkVolunteerHoursMonthlies stored procedure. The caller fills the connection settings and
 * parameter properties, hands the object by ref to the StoredProcedures executor of the same name,
 * and then inspects _RETURN_VALUE and the error members. The executor reports progress through the
 * internal errorSource field, stores caught exceptions in sqlException or otherException, and sets
 * the return status through setRETURN_VALUE. Those values persist until Reset or Dispose runs.
 */
namespace Welneria.Vtk.DataClasses.Parameters {
    using System;
    using System.Data.SqlClient;

    [Serializable]
    public class spD_VtkVolunteerHoursMonthlies : MarshalByRefObject, IDisposable, IErrorInformation {
        /// <summary>
        /// A step that fails stores its exception in one of these fields, picked by the exception's
        /// type; earlier values are not cleared when a new run starts.
        /// </summary>
        internal SqlException sqlException = null;
        internal Exception otherException = null;

        private string connectionString = null;
        /// <summary>
        /// After a run, this holds the integer returned by the procedure; it is null when nothing
        /// has run yet or the result was DBNull.
        /// </summary>
        private object _InternalRETURN_VALUE = null;
            
        private object _InternalId = null;
            
        private object _InternalVolunteerFK = null;
            
        private object _InternalStationFK = null;
            
        private object _InternalOrganizationFK = null;
            
        private object _InternalServiceAssignmentFK = null;
            
        private object _InternalScheduleFK = null;
            
        private object _InternalVer = null;
            
        public string StoredProcedureName {
            get {
                return "spD_VtkVolunteerHoursMonthlies";
            }
        }

        #region IDisposable Members

        /// <summary>
        /// This procedure releases the memory used by this object for collection.
        /// </summary>
        public void Dispose() {
            // Dispose only releases references; it does not close the SqlConnection, which remains
            // the caller's to close.
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does nothing unless Disposing is true.
        /// </summary>
        protected void Dispose(bool Disposing) {
            if (Disposing) {
                _InternalRETURN_VALUE = null;
                
                _InternalId = null;
                
                _InternalVolunteerFK = null;
                
                _InternalStationFK = null;
                
                _InternalOrganizationFK = null;
                
                _InternalServiceAssignmentFK = null;
                
                _InternalScheduleFK = null;
                
                _InternalVer = null;
                sqlException = null;
                otherException = null;
                connectionString = null;
                sqlTransaction = null;
            }
        }

        /// <summary>
        /// Delegates to Dispose(false), which clears nothing.
        /// </summary>
        protected void Finalize() {
            Dispose(false);
        }
        #endregion



        public string StoredProcedure {
            get {
                return "spD_VtkVolunteerHoursMonthlies";
            }
        }

        /// <summary>
        /// The executor sets this to the step it is about to run and resets it to Err0_NoError only
        /// when the whole run succeeds, so a failure leaves the failing step recorded.
        /// </summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

        public ErrorSourceEnum ErrorSource {
            get {
                return errorSource;
            }
        }

        /// <summary>
        /// Allows reuse for a new call: parameters, return status and error state are cleared,
        /// while connection string, connection, transaction and timeout are kept.
        /// </summary>
        public void Reset() {
            _InternalRETURN_VALUE = null;
            
            _InternalId = null;
            
            _InternalVolunteerFK = null;
            
            _InternalStationFK = null;
            
            _InternalOrganizationFK = null;
            
            _InternalServiceAssignmentFK = null;
            
            _InternalScheduleFK = null;
            
            _InternalVer = null;
            errorSource = ErrorSourceEnum.Err0_NoError;
            sqlException = null;
            otherException = null;

        }


        #region ConfigurationParameters
        /// <summary>
        /// When not null, the command joins this transaction, and the executor leaves open any
        /// connection it opened itself.
        /// </summary>
        private SqlTransaction sqlTransaction = null;

        public SqlTransaction SqlTransaction {
            get { return sqlTransaction; }
            set { sqlTransaction = value; }
        }

        /// <summary>
        /// When set, the executor uses this connection as it is, neither opening nor closing it, so
        /// the caller must open it beforehand.
        /// </summary>
        private System.Data.SqlClient.SqlConnection sqlConnection = null;

        public SqlConnection SqlConnection {
            get { return sqlConnection; }
            set { sqlConnection = value; }
        }
        public SqlException SqlException {
            get { return sqlException; }
        }
        public Exception OtherException {
            get { return otherException; }
        }
        /// <summary>
        /// Used only when no SqlConnection is supplied; when it is empty, the executor's own
        /// default and then the registry value are tried.
        /// </summary>
        public string ConnectionString {
            get { return connectionString; }
            set { connectionString = value; }
        }

        /// <summary>
        /// Command timeout in seconds; non-positive values are replaced by 30, so setting 0 gives
        /// 30 and setting 45 gives 45.
        /// </summary>
        private int commandTimeOut = 30;
        public int CommandTimeOut {
            get { return commandTimeOut; }
            set {
                commandTimeOut = value;
                if (commandTimeOut <= 0) commandTimeOut = 30;
            }
        }
        #endregion

        #region Getting_parameters
        public object _RETURN_VALUE {
            get { return _InternalRETURN_VALUE; }
        }

        /// <summary>
        /// Written by the executor after the run; DBNull has already been turned into null by then.
        /// </summary>
        internal void setRETURN_VALUE(object value) {
            _InternalRETURN_VALUE = value;
        }

        #endregion

        #region Setting_parameters
        /// <summary>
        /// Like every setter here, this takes any object: null becomes SQL NULL and anything else
        /// is passed through untouched, so type mismatches show up only at execution.
        /// </summary>
        public object _Id {
            get { return _InternalId; }
            set { _InternalId = value; }
        }

        public object _VolunteerFK {
            get { return _InternalVolunteerFK; }
            set { _InternalVolunteerFK = value; }
        }

        public object _StationFK {
            get { return _InternalStationFK; }
            set { _InternalStationFK = value; }
        }

        public object _OrganizationFK {
            get { return _InternalOrganizationFK; }
            set { _InternalOrganizationFK = value; }
        }

        public object _ServiceAssignmentFK {
            get { return _InternalServiceAssignmentFK; }
            set { _InternalServiceAssignmentFK = value; }
        }

        public object _ScheduleFK {
            get { return _InternalScheduleFK; }
            set { _InternalScheduleFK = value; }
        }

        public object _Ver {
            get { return _InternalVer; }
            set { _InternalVer = value; }
        }

        #endregion
    }
}
