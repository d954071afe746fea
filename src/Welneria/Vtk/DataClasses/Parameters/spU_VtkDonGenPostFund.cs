namespace Welneria.Vtk.DataClasses.Parameters
{
    #region Using Directives

    using System;
    using System.Data.SqlClient;

    #endregion

    /// <summary>
	/// Provides a strongly-typed class for information exchange of <b>spU_VtkDonGenPostFund</b> Stored Procedure.
	/// </summary>
	[Serializable()]
    public class spU_VtkDonGenPostFund : MarshalByRefObject, System.IDisposable, IErrorInformation
    {
        #region IDisposable Implementation

        /// <summary>
        /// Indicates this class is going to be manually freed.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) clears the parameter values, both exceptions, the connection string
            // and the transaction reference. Dispose(false) clears nothing.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees the native resources of this class.
        /// </summary>
        /// <param name="Disposing">Indicates whether this is called from the Dispose or Finalize method.</param>
        protected void Dispose(bool Disposing)
        {
            // Code to dispose the class members
            #region Dispose

            if (Disposing) // Manually freeing
            {
                // Strongly-typed properties
                _InternalRETURN_VALUE = null;
                _InternalID = null;
                _InternalInstitutionFK = null;
                _InternalGeneralPostFund = null;
                _InternalConsiderNull = null;

                //  Exceptions
                sqlException = null;
                otherException = null;

                //  Connection Fields
                connectionString = null;
                // Dropping the reference does not commit, roll back or dispose the transaction,
                // and sqlConnection stays set. The caller that opened them must close them.
                sqlTransaction = null;

            }

            #endregion
        }
        /// <summary>
        /// Frees the native resources of this class.
        /// </summary>
        protected void Finalize()
        {
            Dispose(false);
        }
        #endregion

        #region Internal Class Fields

        //  Return Value
        private object _InternalRETURN_VALUE;

        // Non-Native Types
        private object _InternalID;

        // Non-Native Types
        private object _InternalInstitutionFK;

        // Non-Native Types
        private object _InternalGeneralPostFund;

        // Non-Native Types
        private object _InternalConsiderNull;

        #endregion

        #region Class Properties

        /// <summary>
        /// Gets the name of the Stored Procedure.
        /// </summary>
        public string StoredProcedureName
        {
            get
            {
                // Delegates to StoredProcedure, so the procedure name lives in a single literal.
                return this.StoredProcedure;
            }
        }

        #endregion

        #region ErrorInformation Implementation

        /// <summary>
        /// A member of the <see cref="IErrorInformation" /> interface.
        /// </summary>
        public string StoredProcedure
        {
            get
            {
                return "spU_VtkDonGenPostFund";
            }
        }

        /// <summary>
        /// A member of the <see cref="IErrorInformation" /> interface.
        /// </summary>
        public ErrorSourceEnum ErrorSource
        {
            get
            {
                return this.errorSource;
            }
        }

        /// <summary>
        /// A member of the <see cref="IErrorInformation" /> interface.
        /// </summary>
        public void Reset()
        {
            // Strongly-typed properties
            this._InternalRETURN_VALUE = null;
            // Reset must name the same parameter fields as Dispose, or a field added to only one
            // list survives the other. Connection, transaction, connection string and timeout are
            // left untouched so the object can be reused on the same connection.
            this._InternalID = null;
            this._InternalInstitutionFK = null;
            this._InternalGeneralPostFund = null;
            this._InternalConsiderNull = null;

            //  The Actual Flow
            this.errorSource = ErrorSourceEnum.Err0_NoError;
            // Both exceptions are cleared along with errorSource so a reused object reports no
            // stale failure from its previous call.
            this.sqlException = null;
            this.otherException = null;
        }

        #endregion

        #region Internal Class Fields

        /// <summary>
        /// Internal rather than private so code in this assembly can record which failure occurred.
        /// The initializer and Reset both start from Err0_NoError, while Dispose leaves this value
        /// as it is.
        /// </summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
        internal SqlException sqlException = null;
        internal System.Exception otherException = null;
        private SqlTransaction sqlTransaction = null;
        private SqlConnection sqlConnection = null;
        private string connectionString = null;
        private int commandTimeOut = 30;

        #endregion

        #region Class Properties

        //  Connection Properties
        /// <summary>
        /// Gets or sets the ADO.NET SqlTransaction.
        /// </summary>
        /// <value>
        /// The ADO.NET SqlTransaction.
        ///</value>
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
        /// Gets or sets the ADO.NET SqlConnection.
        /// </summary>
        /// <value>
        /// The ADO.NET SqlConnection.
        ///</value>
        public SqlConnection SqlConnection
        {
            get
            {
                return this.sqlConnection;
            }

            set
            {
                this.sqlConnection = value ;
            }
        }

        /// <summary>
        /// Gets the ADO.NET SqlException object.
        /// </summary>
        /// <value>
        /// The ADO.NET SqlException object.
        ///</value>
        public SqlException SqlException
        {
            get
            {
                return this.sqlException;
            }
        }

        /// <summary>
        /// Gets the Other Exception.
        /// </summary>
        /// <value>
        /// The Other Exception.
        ///</value>
        public System.Exception OtherException
        {
            get
            {
                return this.otherException;
            }
        }

        /// <summary>
        /// Gets or sets the Connection String.
        /// </summary>
        /// <value>
        /// The Connection String.
        ///</value>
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

        /// <summary>
        /// Gets or sets the time to wait while executing the command before terminating the attempt and generating an error.
        /// </summary>
        /// <value>
        /// The time to wait while executing the command before terminating the attempt and generating an error.
        /// </value>
        public int CommandTimeOut
        {
            get
            {
                return this.commandTimeOut;
            }
            set
            {
                this.commandTimeOut = value;
                // Zero or negative becomes 30: 0 gives 30, -10 gives 30, and 45 stays 45.
                // ADO.NET's 0 (wait indefinitely) therefore cannot be set here.
                if (this.commandTimeOut <= 0)
                    this.commandTimeOut = 30;
            }
        }

        /// <summary>
        /// Gets the Return Value of the Stored Procedure.
        /// </summary>
        /// <value>
        /// The Return Value of the Stored Procedure.
        ///</value>
        public object _RETURN_VALUE
        {
            get
            {
                return _InternalRETURN_VALUE;
            }
        }

        /// <summary>
        /// Internal setter, so the procedure's return value is written by code in this assembly
        /// while callers only read _RETURN_VALUE.
        /// </summary>
        internal void setRETURN_VALUE(object value)
        {
            _InternalRETURN_VALUE = value;
        }
        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_ID</b> parameter of the Stored Procedure.
        /// </summary>
        public object _ID
        {
            // Stored as object, so null, DBNull.Value or any boxed value is accepted without
            // checking or conversion.
            get
            {
                return _InternalID;
            }
            set
            {
                _InternalID = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_InstitutionFK</b> parameter of the Stored Procedure.
        /// </summary>
        public object _InstitutionFK
        {
            get
            {
                return _InternalInstitutionFK;
            }
            set
            {
                _InternalInstitutionFK = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_GeneralPostFund</b> parameter of the Stored Procedure.
        /// </summary>
        public object _GeneralPostFund
        {
            get
            {
                return _InternalGeneralPostFund;
            }
            set
            {
                _InternalGeneralPostFund = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_ConsiderNull</b> parameter of the Stored Procedure.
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
