/*
 * Carries the values for one call of the spU_VtkNACStatuses stored procedure: an untyped slot for
 * each parameter, the connection and transaction to run on, and the error details of the last run.
 * Code elsewhere in the assembly writes errorSource, the exceptions and the return value through
 * internal members, and callers read them through get-only properties. Dispose drops the held
 * references.
 */
namespace Welneria.Vtk.DataClasses.Parameters {
    using System;
    using System.Data.SqlClient;

    #pragma warning disable 1591

    [Serializable()]
    public class spU_VtkNACStatuses: MarshalByRefObject, IDisposable, Welneria.Vtk.DataClasses.IErrorInformation {
        /// <summary>
        /// Starts at Err0_NoError, which is the value ErrorSource reports until an error is
        /// recorded.
        /// </summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
        internal SqlException sqlException;
        internal System.Exception otherException;
        private SqlTransaction sqlTransaction = null;
        private SqlConnection sqlConnection = null;
        /// <summary>
        /// No member of this class changes this field, so CommandTimeOut reports 30.
        /// </summary>
        private int commandTimeOut = 30;
        private string connectionString;
        /// <summary>
        /// Written only through setRETURN_VALUE; this class has no public getter for it.
        /// </summary>
        private object _InternalRETURN_VALUE;
        private object _InternalId;
        private object _InternalMembershipStatus;
        private object _InternalDescription;
        private object _InternalVer;
        private object _InternalConsiderNull;

        public string StoredProcedureName {
            get {
                return "spU_VtkNACStatuses";
            }
        }
        
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// With Disposing true, drops the references to the parameter values, the exceptions, the
        /// connection string and the transaction. With false it does nothing.
        /// </summary>
        protected void Dispose(bool Disposing) {
            if (Disposing) {
                this._InternalRETURN_VALUE = null;
                this._InternalId = null;
                this._InternalMembershipStatus = null;
                this._InternalDescription = null;
                this._InternalVer = null;
                this._InternalConsiderNull = null;
                this.sqlException = null;
                this.otherException = null;
                this.connectionString= null;
                this.sqlTransaction= null;
            }
        }
        
        public ErrorSourceEnum ErrorSource {
            get {
                return this.errorSource;
            }
        }

        public SqlTransaction SqlTransaction {
            get {
                return this.sqlTransaction;
            }
            set {
                this.sqlTransaction = value;
            }
        }
        
        public SqlConnection SqlConnection {
            get {
                return this.sqlConnection;
            }
            set {
                this.sqlConnection= value;
            }
        }
        
        public SqlException SqlException {
            get {
                return this.sqlException;
            }
        }
        
        public System.Exception OtherException {
            get {
                return this.otherException;
            }
        }
        
        public string ConnectionString {
            get {
                return this.connectionString;
            }
        }
        
        public Int32 CommandTimeOut {
            get {
                return this.commandTimeOut;
            }
        }

		internal void setRETURN_VALUE(object value)
		{
			this._InternalRETURN_VALUE = value;
		}

        /// <summary>
        /// The parameter slots are typed as object, so each can hold a boxed value or stay null
        /// when it is not set.
        /// </summary>
        public object _Id {
            get {
                return this._InternalId;
            }
            set {
                this._InternalId = value;
            }
        }
        
        public object _MembershipStatus {
            get {
                return this._InternalMembershipStatus;
            }
            set {
                this._InternalMembershipStatus = value;
            }
        }
        
        public object _Description {
            get {
                return this._InternalDescription;
            }
            set {
                this._InternalDescription = value;
            }
        }
        
        public object _Ver {
            get {
                return this._InternalVer;
            }
            set {
                this._InternalVer = value;
            }
        }
        
        /// <summary>
        /// Holds the ConsiderNull flag passed with the update; like the other slots, it stays null
        /// until a caller sets it.
        /// </summary>
        public object _ConsiderNull {
            get {
                return this._InternalConsiderNull;
            }
            set {
                this._InternalConsiderNull = value;
            }
        }
    }

    #pragma warning restore 1591
}
