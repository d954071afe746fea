/*
 * Carries the inputs and outputs of one call to the spI_VtkVoluntaryInstitutions stored procedure,
 * along with the connection settings and error state for that call. A caller fills the
 * underscore-prefixed value properties, and optionally a connection, transaction, connection
 * string and timeout, then passes the object to Execute on the matching StoredProcedures class.
 * DeclareParameters reads every value and turns each null into a database NULL. RetrieveParameters
 * writes back _Id and the return value after the procedure runs, and Execute records in
 * errorSource, sqlException or otherException which step failed. Reset clears values and errors so
 * the same object, with its connection settings kept, can drive another call.
 */
using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters {
    [Serializable()]
    public class spI_VtkVoluntaryInstitutions : System.MarshalByRefObject, System.IDisposable, IErrorInformation {
        // Public Members:
        // _RETURN_VALUE
        // _Id
        // _NameOfInstitution
        // _StationNumber
        // _ParentInstitutionFK
        // _AdministrativeParentFK
        // _StateFK
        // _Ver
        // Public Properties:
        // _RETURN_VALUE
        // Private Members:
        // _InternalRETURN_VALUE
        // _InternalId
        // _InternalNameOfInstitution
        // _InternalStationNumber
        // _InternalParentInstitutionFK
        // _InternalAdministrativeParentFK
        // _InternalStateFK
        // _InternalVer

        internal SqlException sqlException;
        /// <summary>
        /// Set when a non-SQL exception is caught during a call; Execute never clears it, so it
        /// stays until Reset or Dispose.
        /// </summary>
        internal Exception otherException;
        /// <summary>
        /// Records the step Execute reached. It returns to Err0_NoError only when a call succeeds
        /// or Reset runs, so after a failure it names the step that failed.
        /// </summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
        private SqlTransaction sqlTransaction = null;
        private SqlConnection sqlConnection = null;
        private int commandTimeOut = 30;
        private string connectionString;

        public String StoredProcedureName {
            get { return "spI_VtkVoluntaryInstitutions"; }
        }

        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears the values, both exceptions, the connection string and the transaction reference.
        /// It does not close or clear sqlConnection, so a connection the caller supplied stays the
        /// caller's to close. With Disposing false nothing is cleared.
        /// </summary>
        protected void Dispose(bool Disposing) {
            if (Disposing) {
                _InternalRETURN_VALUE = null;
                _InternalId = null;
                _InternalNameOfInstitution = null;
                _InternalStationNumber = null;
                _InternalParentInstitutionFK = null;
                _InternalAdministrativeParentFK = null;
                _InternalStateFK = null;
                _InternalVer = null;
                sqlException = null;
                otherException = null;
                connectionString = null;
                sqlTransaction = null;
            }
        }

        protected void Finalize() {
            Dispose(false);
        }

        public String StoredProcedure {
            get { return "spI_VtkVoluntaryInstitutions"; }
        }

        public ErrorSourceEnum ErrorSource {
            get { return errorSource; }
        }

        /// <summary>
        /// Unlike Dispose, this keeps the connection, transaction, connection string and timeout
        /// and sets errorSource back to Err0_NoError, leaving the object ready for a fresh call
        /// with the same settings.
        /// </summary>
        public void Reset() {
            _InternalRETURN_VALUE = null;
            _InternalId = null;
            _InternalNameOfInstitution = null;
            _InternalStationNumber = null;
            _InternalParentInstitutionFK = null;
            _InternalAdministrativeParentFK = null;
            _InternalStateFK = null;
            _InternalVer = null;
            errorSource = ErrorSourceEnum.Err0_NoError;
            sqlException = null;
            otherException = null;
        }

        public System.Data.SqlClient.SqlTransaction SqlTransaction {
            get { return sqlTransaction; }
            set { sqlTransaction = value; }
        }

        public System.Data.SqlClient.SqlConnection SqlConnection {
            get { return sqlConnection; }
            set { sqlConnection = value; }
        }

        public System.Data.SqlClient.SqlException SqlException {
            get { return sqlException; }
        }

        public System.Exception OtherException {
            get { return otherException; }
        }

        public string ConnectionString {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public System.Int32 CommandTimeOut {
            get { return commandTimeOut; }
            set {
                commandTimeOut = value;
                // Zero or negative inputs fall back to 30: assigning 0 or -5 leaves 30, assigning
                // 45 leaves 45. This keeps the value handed to SqlCommand.CommandTimeout positive,
                // so a call never waits without limit.
                if (commandTimeOut <= 0) commandTimeOut = 30;
            }
        }

        private object _InternalRETURN_VALUE;

        /// <summary>
        /// Callers can only read this value; it is filled through setRETURN_VALUE after the
        /// procedure runs and is null when the procedure returned DBNull.
        /// </summary>
        public object _RETURN_VALUE {
            get {
                return _InternalRETURN_VALUE;
            }
        }

        internal void setRETURN_VALUE(object value) {
            _InternalRETURN_VALUE = value;
        }

        private object _InternalId;

        /// <summary>
        /// Sent as an input-output parameter, so after a successful Execute it holds the value the
        /// procedure passed back, or null if that was a database NULL.
        /// </summary>
        public object _Id {
            get {
                return _InternalId;
            }
            set {
                _InternalId = value;
            }
        }

        private object _InternalNameOfInstitution;

        public object _NameOfInstitution {
            get {
                return _InternalNameOfInstitution;
            }
            set {
                _InternalNameOfInstitution = value;
            }
        }

        private object _InternalStationNumber;

        public object _StationNumber {
            get {
                return _InternalStationNumber;
            }
            set {
                _InternalStationNumber = value;
            }
        }

        private object _InternalParentInstitutionFK;

        public object _ParentInstitutionFK {
            get {
                return _InternalParentInstitutionFK;
            }
            set {
                _InternalParentInstitutionFK = value;
            }
        }

        private object _InternalAdministrativeParentFK;

        public object _AdministrativeParentFK {
            get {
                return _InternalAdministrativeParentFK;
            }
            set {
                _InternalAdministrativeParentFK = value;
            }
        }

        private object _InternalStateFK;

        public object _StateFK {
            get {
                return _InternalStateFK;
            }
            set {
                _InternalStateFK = value;
            }
        }

        private object _InternalVer;

        public object _Ver {
            get {
                return _InternalVer;
            }
            set {
                _InternalVer = value;
            }
        }
    }
}
