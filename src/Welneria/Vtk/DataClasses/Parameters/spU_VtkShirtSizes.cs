/*
 * Holds the inputs, the return code and the error state for one call of the spU_VtkShirtSizes
 * stored procedure. The StoredProcedures.spU_VtkShirtSizes executor's Execute method receives this
 * object by ref. It reads _Id, _SizeName, _Ver and _ConsiderNull into command parameters and uses
 * the connection settings to pick or open a connection. It then reports back through errorSource,
 * the two exception fields and setRETURN_VALUE. Reset prepares the object for another call without
 * losing its connection settings.
 */
using System;
using System.Data.SqlClient;
namespace Welneria.Vtk.DataClasses.Parameters
{
    ///--------------------------------------------------------------------------------
    /// <summary>
    /// 
    /// </summary>
    ///--------------------------------------------------------------------------------
    [Serializable()]
    public class spU_VtkShirtSizes : System.MarshalByRefObject, System.IDisposable, Welneria.Vtk.DataClasses.IErrorInformation
    {
        #region Common
        
        #region declarations

        // Constructor
        public spU_VtkShirtSizes()
            {}
        
        // Public

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public string
            StoredProcedureName
        {
            get
            {
                // This must match the CommandText the executor sets and the StoredProcedure
                // property, which repeat the same literal.
                return "spU_VtkShirtSizes";
			}
        }

        // Interface IDisposable methods
        
        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public void Dispose()
        {
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            Dispose( true );
            
            GC.SuppressFinalize( this );
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Disposing"></param>
        ///-------------------------------------------------------------------------------
        protected void Dispose( bool Disposing )
        {
            // Only the true branch does anything, so Dispose(false) is a no-op. Dispose(true) just
            // nulls references; it does not close or dispose the transaction, and it leaves
            // sqlConnection, commandTimeOut and errorSource untouched.
            if( Disposing )
            {
                // Dispose variables
	            _InternalRETURN_VALUE = null;
	            _InternalId = null;
	            _InternalSizeName = null;
	            _InternalVer = null;
	            _InternalConsiderNull = null;
                this.sqlException = null;
                this.otherException = null;
                this.connectionString = null;
                this.sqlTransaction = null;
            }
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        protected void Finalize()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose( false ) is optimal in terms of
            // readability and maintainability.
            Dispose( false );
        }
    
        // Interface IErrorInformation methods

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public string StoredProcedure
        {
            // The IErrorInformation copy of StoredProcedureName.
            get
            {
                return "spU_VtkShirtSizes";
			}
        }
        
        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public Welneria.Vtk.DataClasses.ErrorSourceEnum ErrorSource
        {
	        // Execute advances this through Err1, Err2, Err4 and Err5 as it goes, and Err3 while
	        // it opens its own connection. This property shows where the last call stopped. For
	        // example, a SqlException from ExecuteNonQuery leaves Err4_QueryExecution, while a
	        // non-SQL exception caught by Execute itself sets Err6_Other.
	        get
	        {
		        return errorSource;
	        }
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public void
            Reset(  )
        {
		    // Clears the procedure values, the return code and the error state. The connection
		    // string, connection, transaction and timeout remain for the next call.
		    _InternalRETURN_VALUE = null;
		    _InternalId = null;
		    _InternalSizeName = null;
		    _InternalVer = null;
		    _InternalConsiderNull = null;
		    
            errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err0_NoError;
            // Execute does not clear this or otherException when it succeeds, so a stale exception
            // persists until Reset.
            sqlException = null;
            otherException = null;
        }

        #endregion declarations
        
        #region internal variables

        // Internal variables
        internal Welneria.Vtk.DataClasses.ErrorSourceEnum
            errorSource
                = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err0_NoError;
                
        /// <summary>
        /// The executor stores this when the SQL client throws during connection, execution or
        /// retrieval.
        /// </summary>
        internal System.Data.SqlClient.SqlException
            sqlException = null;
            
        /// <summary>
        /// This catches every other exception the executor traps, such as the ArgumentException for
        /// a missing connection string.
        /// </summary>
        internal System.Exception
            otherException = null;
            
        #endregion internal variables
        
        #region private variables

        // Private variables
        private string
            connectionString;
                    
        /// <summary>
        /// This is assigned to the command's Transaction. Execute does not close the connection
        /// while it is non-null.
        /// </summary>
        private
            System.Data.SqlClient.SqlTransaction
            sqlTransaction = null;
            
        /// <summary>
        /// A supplied connection bypasses every connection-string lookup. Execute neither opens nor
        /// closes it, so the caller must open it first.
        /// </summary>
        private
            System.Data.SqlClient.SqlConnection
            sqlConnection = null;
            
        /// <summary>
        /// The timeout in seconds for SqlCommand.CommandTimeout, defaulting to 30.
        /// </summary>
        private
            int commandTimeOut = 30;

        #endregion private variables
        
        #region public accessors

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public
            System.Data.SqlClient.SqlTransaction SqlTransaction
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

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public
            System.Data.SqlClient.SqlConnection SqlConnection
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

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public System.Data.SqlClient.SqlException SqlException
        {
	        get
	        {
		        return sqlException;
	        }
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public System.Exception OtherException
        {
	        get
	        {
		        return otherException;
	        }
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public string ConnectionString
        {
            get
            {
                // This is used only when no SqlConnection is supplied. If it is null or empty, the
                // executor tries its own ConnectionString field and then the registry, and an
                // empty final result makes Execute return false.
                return connectionString;
            }
            set
            {
                connectionString = value;
            }
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public int CommandTimeOut
        {
	        get
	        {
		        return commandTimeOut;
	        }
	        set
	        {
	            // Non-positive values fall back to 30. For example, setting 0 gives 30 and setting
	            // 45 keeps 45.
	            commandTimeOut = value;
	            
	            if( commandTimeOut <= 0 )
	                commandTimeOut = 30;
	        }
        }
            
        #endregion public accessors
        
        #region properties (public interface)

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public object _RETURN_VALUE
        {
            // This is null until an Execute reaches retrieval. It then holds the int the procedure
            // returned, or null if that came back as DBNull.
            get
            {
                return _InternalRETURN_VALUE;
            }
        }

        // We don't allow the client code to set this value in any way
        internal void setRETURN_VALUE( object value )
        {
            // Used by the executor's RetrieveParameters; internal, so outside callers cannot set
            // the return code.
            _InternalRETURN_VALUE = value;
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public object _Id
        {
            // This is sent as the Int input @Id, or as DBNull when null. The value is not
            // type-checked here.
            get
            {
                return _InternalId;
            }
            set
            {
                _InternalId = value;
            }
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public object _SizeName
        {
            // This is sent as @SizeName, a VarChar with Size 15. SqlClient cuts a longer string to
            // 15 characters, so a 20-character name arrives as its first 15.
            get
            {
                return _InternalSizeName;
            }
            set
            {
                _InternalSizeName = value;
            }
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public object _Ver
        {
            // This is sent as the Int input @Ver.
            get
            {
                return _InternalVer;
            }
            set
            {
                _InternalVer = value;
            }
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        public object _ConsiderNull
        {
            // This is sent as the Bit input @ConsiderNull. It is the only input declared without a
            // source column name.
            get
            {
                return _InternalConsiderNull;
            }
            set
            {
                _InternalConsiderNull = value;
            }
        }
            
        #endregion properties (public interface)
        #region internal variables

        // internal variables
        private object
            _InternalRETURN_VALUE;
        /// <summary>
        /// This is the backing field for _Id; like the other value fields it starts null, which
        /// means DBNull at Execute time.
        /// </summary>
        private object
            _InternalId;
        private object
            _InternalSizeName;
        private object
            _InternalVer;
        private object
            _InternalConsiderNull;
            
        #endregion internal variables
        #endregion Common
    }
}
