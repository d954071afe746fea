/*
 * Carries the inputs, the return code and the error state for one call of spU_VtkRoles, and is
 * handed by ref to the Execute method of the matching class in the StoredProcedures namespace. The
 * caller fills the object-typed inputs plus any connection settings. The executor reads them, sets
 * the return code after the call, and records which stage failed along with the caught exception.
 */
namespace Welneria.Vtk.DataClasses.Parameters {
    using System;
    using System.Data.SqlClient;

    #pragma warning disable 1591

    [Serializable()]
    public class spU_VtkRoles: MarshalByRefObject, IDisposable, Welneria.Vtk.DataClasses.IErrorInformation {
        /// <summary>
        /// This is the stage marker the executor sets before each step. Success resets it to
        /// Err0_NoError, while a failure leaves the failing stage or Err6_Other.
        /// </summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
        /// <summary>
        /// An exception caught by the executor lands in one of these two fields, with SqlException
        /// kept apart from all others. It stays there until Reset or Dispose.
        /// </summary>
        internal SqlException sqlException;
        internal System.Exception otherException;
        /// <summary>
        /// This is passed straight to the command's Transaction. While it is non-null, the executor
        /// does not close a connection it opened itself.
        /// </summary>
        private SqlTransaction sqlTransaction = null;
        private SqlConnection sqlConnection = null;
        private int commandTimeOut = 30;
        private string connectionString;
        private object _InternalRETURN_VALUE;
        /// <summary>
        /// The executor turns null in any of these inputs into DBNull, so the procedure receives
        /// SQL NULL for it.
        /// </summary>
        private object _InternalId;
        private object _InternalRoleName;
        private object _InternalDescription;
        private object _InternalVer;
        private object _InternalConsiderNull;

        /// <summary>
        /// StoredProcedureName and StoredProcedure return the same text. The executor reads
        /// neither; it sets CommandText from its own literal.
        /// </summary>
        public string StoredProcedureName {
            get {
                return "spU_VtkRoles";
            }
        }
        
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// With Disposing false nothing is cleared, and that is the path Finalize takes.
        /// sqlConnection is not cleared in either case.
        /// </summary>
        protected void Dispose(bool Disposing) {
            if (Disposing) {
                this._InternalRETURN_VALUE = null;
                this._InternalId = null;
                this._InternalRoleName = null;
                this._InternalDescription = null;
                this._InternalVer = null;
                this._InternalConsiderNull = null;
                this.sqlException = null;
                this.otherException = null;
                this.connectionString= null;
                this.sqlTransaction= null;
            }
        }
        
        protected void Finalize() {
            this.Dispose(false);
        }

        public string StoredProcedure {
            get {
                return "spU_VtkRoles";
            }
        }

        public ErrorSourceEnum ErrorSource {
            get {
                return this.errorSource;
            }
        }
        
        /// <summary>
        /// This clears the inputs, the return code and the error state, but keeps the connection,
        /// transaction, connection string and timeout for another call.
        /// </summary>
        public void Reset() {
            this._InternalRETURN_VALUE = null;
            this._InternalId = null;
            this._InternalRoleName = null;
            this._InternalDescription = null;
            this._InternalVer = null;
            this._InternalConsiderNull = null;
            this.errorSource = ErrorSourceEnum.Err0_NoError;
            this.sqlException = null;
            this.otherException = null;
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
        
        /// <summary>
        /// This is used only when SqlConnection is null. An empty string makes the executor fall
        /// back to its own connection string and then to the registry.
        /// </summary>
        public string ConnectionString {
            get {
                return this.connectionString;
            }
            set {
                this.connectionString= value;
            }
        }
        
        public Int32 CommandTimeOut {
            get {
                return this.commandTimeOut;
            }
            set {
                this.commandTimeOut = value;
                // The value is stored first and then checked, so any value of 0 or below, such as
                // 0 or -1, is replaced by 30.
                if ((this.commandTimeOut <= 0)) {
                    this.commandTimeOut = 30;
                }
            }
        }

        public object _RETURN_VALUE {
            get {
                return this._InternalRETURN_VALUE;
            }
        }
        
		/// <summary>
		/// The executor sets the return code here after ExecuteNonQuery, and callers read it
		/// through _RETURN_VALUE.
		/// </summary>
		internal void setRETURN_VALUE(object value)
		{
			this._InternalRETURN_VALUE = value;
		}

        public object _Id {
            get {
                return this._InternalId;
            }
            set {
                this._InternalId = value;
            }
        }
        
        public object _RoleName {
            get {
                return this._InternalRoleName;
            }
            set {
                this._InternalRoleName = value;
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
