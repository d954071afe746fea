using System;

namespace Welneria.Vtk.DataClasses.Parameters
{
    /// <summary>
    /// Holds the inputs and the return value for one call of the spU_VtkVAEmployeeStatus stored
    /// procedure, together with its connection settings and error state. Its StoredProcedures
    /// counterpart fills in the exceptions, errorSource and the return value.
    /// </summary>
    [Serializable()] 

    public class spU_VtkVAEmployeeStatus : System.MarshalByRefObject, IDisposable, IErrorInformation
    {
        // Treat sqlException and otherException as private
        internal System.Data.SqlClient.SqlException sqlException;
        /// <summary>
        /// Execute sets these but does not clear them. An instance reused after a failure keeps the
        /// old exception until Reset or Dispose runs.
        /// </summary>
        internal System.Exception otherException;

        #region InternalVariables

        // This caches the error source for the whole chain:
        //    TableDataAccess -> Parameters -> TableDataAccess
        internal ErrorSourceEnum errorSource 
            = ErrorSourceEnum.Err0_NoError;

        // We need these so they can be passed to the SqlCommand
        private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
        /// <summary>
        /// When this is set, the command runs on it and Execute never opens or closes it. The
        /// caller must open it first.
        /// </summary>
        private System.Data.SqlClient.SqlConnection sqlConnection = null;

        // This cannot be null, so we initialize it already in
        // the declaration
        private int commandTimeOut = 30;

        /// <summary>
        /// Read only when SqlConnection is null. A non-empty value here comes before every other
        /// source of the connection string.
        /// </summary>
        private string connectionString;

        // All these are intended for the corresponding parameters
        private object _InternalRETURN_VALUE;
        /// <summary>
        /// A null in any of these is sent to the procedure as DBNull. Any other value goes to the
        /// SqlParameter unchanged.
        /// </summary>
        private object _InternalId;
        private object _InternalVAEmployeeStatus;
        private object _InternalDescription;
        private object _InternalVer;
        private object _InternalConsiderNull;

        #endregion

        #region SpecialVariables

        // This way we'll be able to indentify which
        // stored procedure these parameters were
        // created for
        public string StoredProcedureName
        {
            get
            {
                // Must match the procedure name used as CommandText when the command is built,
                // since both name the same procedure.
                return "spU_VtkVAEmployeeStatus";
            }
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(false) clears nothing. Only a call to Dispose() drops the parameter values and
        /// the cached errors.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                _InternalRETURN_VALUE = null;
                _InternalId = null;
                _InternalVAEmployeeStatus = null;
                _InternalDescription = null;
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

        #region Properties

        public string StoredProcedure
        {
            get
            {
                return "spU_VtkVAEmployeeStatus";
            }
        }


        public ErrorSourceEnum ErrorSource
        {
            get
            {
                return errorSource;
            }
        }
        #endregion

        #region FullReset
        /// <summary>
        /// Clears the parameter values and the error state so the instance can serve a fresh call.
        /// The connection, transaction, connection string and timeout are left as they are.
        /// </summary>
        public void Reset()
        {
            _InternalRETURN_VALUE = null;
            _InternalId = null;
            _InternalVAEmployeeStatus = null;
            _InternalDescription = null;
            _InternalVer = null;
            _InternalConsiderNull = null;

            errorSource 
                = ErrorSourceEnum.Err0_NoError;

            sqlException = null;
            otherException = null;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Only set this parameter if you use an existing
        /// SqlTransaction from SqlConnection
        /// </summary>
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
        /// Only set this parameter if you want to use an existing
        /// SqlConnection, either with a transaction or not.
        /// </summary>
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
        /// This one returns the documented SQL Server exception
        /// </summary>
        public System.Data.SqlClient.SqlException SqlException 
        {
            get
            {
                return sqlException;
            }
        }

        /// <summary>
        /// This one returns an exception not related to SQL Server
        /// </summary>
        public System.Exception OtherException 
        {
            get
            {
                return otherException;
            }
        }

        /// <summary>
        /// You can either take care of your own database connections (see 
        /// connection string below) or pass it to this method and
        /// it will determine it, from the registry.
        /// </summary>
        public string ConnectionString
        {
            set
            {
                connectionString = value;
            }
            get
            {
                return connectionString;
            }
        }

        /// <summary>
        /// Users can set the command timeout parameter.
        /// </summary>
        public int CommandTimeOut
        {
            get
            {
                return commandTimeOut;
            }
            set
            {
                // Zero or a negative value falls back to 30 seconds: 0 or -5 gives 30, while 45
                // stays 45. This also keeps 0, which SqlCommand takes as no time limit, from
                // reaching the command.
                commandTimeOut = value;

                if(commandTimeOut <= 0)
                    commandTimeOut = 30;
            }
        }

        #endregion

        #region Parameters

        /// <summary>
        /// This parameter has no size
        /// </summary>
        public object _RETURN_VALUE
        {
            get
            {
                return _InternalRETURN_VALUE;
            }
        }

        // This should only be used by the data access class
        // to set the output parameters
        internal void setRETURN_VALUE(object value)
        {
            // Called after the procedure has run. A DBNull return value arrives here as null.
            _InternalRETURN_VALUE = value ;
        }
        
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
        /// This is the unique identifier code tied to an employee status, e.g. E2- Intermittent/Part Time; TE-Temporary
        /// </summary>
        public object _VAEmployeeStatus
        {
            get
            {
                return _InternalVAEmployeeStatus;
            }
            set
            {
                _InternalVAEmployeeStatus = value;
            }
        }

        public object _Description
        {
            get
            {
                return _InternalDescription;
            }
            set
            {
                _InternalDescription = value;
            }
        }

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
        /// This parameter has no size
        /// </summary>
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
}
