using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.DataClasses.Parameters
{
    using System;
    using System.Data.SqlClient;


    /// <summary>
    /// Used to store all parameters for the stored procedure: <b>spU_VtkState</b>
    /// </summary>
    [Serializable]
    public class spU_VtkState : MarshalByRefObject, IDisposable, IErrorInformation
    {
        /// <summary>
        /// Exceptions are kept in fields instead of being thrown out of this object. The error
        /// properties read them back, and Reset and Dispose clear them.
        /// </summary>
        internal SqlException sqlException = null;
        internal Exception otherException = null;

        private string connectionString = null;

        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
        /// <summary>
        /// Each parameter is held as object, so it can store null, a database null or a value of
        /// any type. No type check or conversion happens in this class, so a string set on _Id is
        /// kept as it is.
        /// </summary>
        private object _InternalRETURN_VALUE;
        private object _InternalId;
        private object _InternalStateName;
        private object _InternalAbbreviation;
        private object _InternalVACode;
        private object _InternalVer;
        private object _InternalConsiderNull;

        #region IDisposable Members

        /// <summary>
        /// Dispose the Parameter Object.
        /// </summary>
        public void Dispose()
        {
            // Perform the actual work of disposing of this resource:
            Dispose(true);

            // Take this object off of the finalization queue (see code
            // for the Finalize method).
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Raw clean-up method. This is called by the finalizer (Finalize) and by the Dispose method.
        /// </summary>
        /// <param name="Disposing">Normally the value is TRUE</param>
        protected void Dispose(bool Disposing)
        {
            // Only references are dropped here, and nothing is closed. When called with false, as
            // Finalize does, nothing is cleared at all.
            if ( Disposing )
            {
                _InternalRETURN_VALUE = null;
                _InternalId = null;
                _InternalStateName = null;
                _InternalAbbreviation = null;
                _InternalVACode = null;
                _InternalVer = null;
                _InternalConsiderNull = null;
                this.sqlException = null;
                this.otherException = null;

                this.connectionString = null;

                // Only the reference is dropped. Nothing in this class commits or rolls back the
                // transaction, so that stays with the caller.
                sqlTransaction = null;
            }
        }


        /// <summary>
        /// Destructor called by Garbage Collector.
        /// </summary>
        protected void Finalize()
        {
            // Do not explicitly re-create this method, other than to change its visibility.
            // If the class contains resources that must explicitly be cleaned up, 
            // implement the IDisposable interface, not the Finalize method, 
            // to ensure that the resources are cleaned up when the user calls the Dispose method.
            Dispose(false);
        }


        #endregion

        /// <summary>
        /// Name of the Stored Procedure executed.
        /// </summary>
        public string StoredProcedureName
        { 
            // This literal must match the one returned by StoredProcedure and the procedure name
            // in the database.
            get { return "spU_VtkState"; }
        }

        #region IErrorInformation Members

        /// <summary>
        /// Gets the name of the stored procedure.
        /// </summary>
        /// <value></value>
        /// <returns>The name of the stored procedure.
        /// </returns>
        public string StoredProcedure
        {
            get 
            { 
                return "spU_VtkState";
            }
        }


        /// <summary>
        /// Gets the error source.
        /// </summary>
        /// <value></value>
        /// <returns>The error source.
        /// </returns>
        public ErrorSourceEnum ErrorSource
        {
            get 
            {
                return this.errorSource; 
            }
        }


        /// <summary>
        /// Resets this instance input parameters and error source. 
        /// The return and output parameters are not Reset.
        /// </summary>
        public void Reset()
        {
            // The return value is cleared along with the inputs, so read _RETURN_VALUE before
            // calling Reset.
            _InternalRETURN_VALUE = null;
            _InternalId = null;
            _InternalStateName = null;
            _InternalAbbreviation = null;
            _InternalVACode = null;
            _InternalVer = null;
            _InternalConsiderNull = null;
            // Resetting the error source together with both exception fields stops a reused object
            // from reporting an earlier failure.
            this.errorSource = ErrorSourceEnum.Err0_NoError;

            this.sqlException = null;
            this.otherException = null;
        }


        private SqlTransaction sqlTransaction = null;
        /// <summary>
        /// Pass the SQL transaction object to the stored procedure,
        /// if the stored procedure is called as a part of SQL Transaction.
        /// </summary>
        public SqlTransaction SqlTransaction
        { 
            get 
            {
                return this.sqlTransaction;
            } 
            set 
            {
                this.sqlTransaction = value;
            }
        }


        /// <summary>
        /// Neither Reset nor Dispose clears this reference.
        /// </summary>
        private SqlConnection sqlConnection = null;
        /// <summary>
        /// Specify the SQL connection on which the transaction will be created.
        /// </summary>
        public SqlConnection SqlConnection
        { 
            get 
            {
                return this.sqlConnection;
            } 
            set 
            {
                this.sqlConnection = value;
            }
        }


        /// <summary>
        /// Return the SQLException, if it occurs 
        /// while executing the stored procedure.
        /// </summary>
        public SqlException SqlException
        { 
            get 
            {
                return this.sqlException;
            } 
        }


        /// <summary>
        /// Return the general exception, if it occurs
        /// while executing the stored procedure.
        /// </summary>
        public Exception OtherException
        { 
            get 
            {
                return this.otherException;
            } 
        }


        /// <summary>
        /// If the Connection String is not set, then 
        /// the object will try to retrieve it from the registry.
        /// </summary>
        public string ConnectionString
        {
            get
            { 
                return this.connectionString;
            }
            set 
            { 
                this.connectionString = value;
            }
        }


        private int commandTimeOut = 30;
        /// <summary>
        /// Specifies a Timeout property to a number of seconds other than the default of 30 seconds. 
        /// </summary>
        public int CommandTimeOut
        {
            get
            { 
                return this.commandTimeOut;
            }
            set 
            { 
                this.commandTimeOut = value;
                // Zero and negative values fall back to the 30-second default. Setting -5 reads
                // back as 30, while setting 45 stays 45.
                if (this.commandTimeOut <= 0) this.commandTimeOut = 30;
            }
        }

        #endregion

        /// <summary>
        /// Value returned by the Stored Procedure after its execution
        /// </summary>
        public object _RETURN_VALUE
        {
            get
            {
                return _InternalRETURN_VALUE;
            }
        }
        /// <summary>
        /// This is internal, so only code in this assembly records the return value. The public
        /// property has no setter.
        /// </summary>
        internal void setRETURN_VALUE(object value)
        {
            _InternalRETURN_VALUE = value;
        }
        /// <summary>
        /// The Id - int
        /// </summary>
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
        /// The StateName - VarChar
        /// </summary>
        public object _StateName
        {
            get
            {
                return _InternalStateName;
            }
            set
            {
                _InternalStateName = value;
            }
        }
        /// <summary>
        /// The Abbreviation - VarChar
        /// </summary>
        public object _Abbreviation
        {
            get
            {
                return _InternalAbbreviation;
            }
            set
            {
                _InternalAbbreviation = value;
            }
        }
        /// <summary>
        /// The VACode - VarChar
        /// </summary>
        public object _VACode
        {
            get
            {
                return _InternalVACode;
            }
            set
            {
                _InternalVACode = value;
            }
        }
        /// <summary>
        /// The Ver - int
        /// </summary>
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
        /// The ConsiderNull - bit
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
    }
}
