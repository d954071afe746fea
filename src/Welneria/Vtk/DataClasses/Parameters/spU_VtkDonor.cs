namespace Welneria.Vtk.DataClasses.Parameters
{
    #region Using Directives

    using System;
    using System.Data.SqlClient;

    #endregion

    /// <summary>
	/// Provides a strongly-typed class for information exchange of <b>spU_VtkDonor</b> Stored Procedure.
	/// </summary>
	[Serializable()]
    public class spU_VtkDonor : MarshalByRefObject, System.IDisposable, IErrorInformation
    {
        #region IDisposable Implementation

        /// <summary>
        /// Indicates this class is going to be manually freed.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) takes the manual path that drops every parameter, exception,
            // connection string and transaction reference. SuppressFinalize then follows because
            // no cleanup is left for a later pass.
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
                _InternalDonorTypeFK = null;
                _InternalInstitutionFK = null;
                _InternalOrganizationFK = null;
                _InternalNamePrefix = null;
                _InternalFirstName = null;
                _InternalMiddleName = null;
                _InternalLastName = null;
                _InternalNameSuffix = null;
                _InternalDonorAffiliation = null;
                _InternalAddress1 = null;
                _InternalAddress2 = null;
                _InternalCity = null;
                _InternalStateFK = null;
                _InternalZip = null;
                _InternalVer = null;
                _InternalConsiderNull = null;

                //  Exceptions
                sqlException = null;
                otherException = null;

                //  Connection Fields
                connectionString = null;
                // Only references are dropped here. The transaction is neither committed nor
                // rolled back, no connection is closed, and the SqlConnection property keeps its
                // value, so whoever supplied them still owns their lifetime.
                sqlTransaction = null;

            }

            #endregion
        }
        /// <summary>
        /// Frees the native resources of this class.
        /// </summary>
        protected void Finalize()
        {
            // Dispose(false) clears nothing, because fields are only cleared when Disposing is
            // true. All releasing happens through Dispose().
            Dispose(false);
        }
        #endregion

        #region Internal Class Fields

        //  Return Value
        private object _InternalRETURN_VALUE;

        // Non-Native Types
        private object _InternalID;

        // Non-Native Types
        private object _InternalDonorTypeFK;

        // Non-Native Types
        private object _InternalInstitutionFK;

        // Non-Native Types
        private object _InternalOrganizationFK;

        // Non-Native Types
        private object _InternalNamePrefix;

        // Non-Native Types
        private object _InternalFirstName;

        // Non-Native Types
        private object _InternalMiddleName;

        // Non-Native Types
        private object _InternalLastName;

        // Non-Native Types
        private object _InternalNameSuffix;

        // Non-Native Types
        private object _InternalDonorAffiliation;

        // Non-Native Types
        private object _InternalAddress1;

        // Non-Native Types
        private object _InternalAddress2;

        // Non-Native Types
        private object _InternalCity;

        // Non-Native Types
        private object _InternalStateFK;

        // Non-Native Types
        private object _InternalZip;

        // Non-Native Types
        private object _InternalVer;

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
                // This returns the same literal as StoredProcedure, so both names always report
                // "spU_VtkDonor".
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
                // This is a hard-coded name. It has to match the database procedure whose
                // parameters this class carries.
                return "spU_VtkDonor";
            }
        }

        /// <summary>
        /// A member of the <see cref="IErrorInformation" /> interface.
        /// </summary>
        public ErrorSourceEnum ErrorSource
        {
            get
            {
                // This holds Err0_NoError until code in this assembly records a failure through
                // the internal field. Reset sets it back to Err0_NoError.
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
            // Reset clears every parameter value and the return value, so a reused instance starts
            // with nothing left over from the previous call.
            this._InternalID = null;
            this._InternalDonorTypeFK = null;
            this._InternalInstitutionFK = null;
            this._InternalOrganizationFK = null;
            this._InternalNamePrefix = null;
            this._InternalFirstName = null;
            this._InternalMiddleName = null;
            this._InternalLastName = null;
            this._InternalNameSuffix = null;
            this._InternalDonorAffiliation = null;
            this._InternalAddress1 = null;
            this._InternalAddress2 = null;
            this._InternalCity = null;
            this._InternalStateFK = null;
            this._InternalZip = null;
            this._InternalVer = null;
            this._InternalConsiderNull = null;

            //  The Actual Flow
            this.errorSource = ErrorSourceEnum.Err0_NoError;
            // The error state returns to no error along with both exceptions. Connection string,
            // connection, transaction and timeout are kept, so the same instance can be called
            // again on the same connection.
            this.sqlException = null;
            this.otherException = null;
        }

        #endregion

        #region Internal Class Fields

        /// <summary>
        /// These are internal so code in this assembly can record a failure, while outside callers
        /// can only read them through the properties.
        /// </summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
        internal SqlException sqlException = null;
        internal System.Exception otherException = null;
        private SqlTransaction sqlTransaction = null;
        private SqlConnection sqlConnection = null;
        private string connectionString = null;
        /// <summary>
        /// This is the default wait in seconds. The CommandTimeOut setter also falls back to this
        /// value.
        /// </summary>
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
                // When used together with SqlConnection, this has to be a transaction begun on
                // that same connection. ADO.NET refuses a command whose transaction belongs to
                // another connection.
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
                // The value is stored as given. Null or empty is accepted here.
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
                // Zero or a negative value falls back to 30, so only positive waits are kept. For
                // example, setting 0 or -5 yields 30, while 45 stays 45.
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
                // This is read-only to callers. Only setRETURN_VALUE writes it, and it is null
                // before a value is set and after Reset or Dispose.
                return _InternalRETURN_VALUE;
            }
        }

        /// <summary>
        /// This is internal, so only code in this assembly can record the procedure's return value.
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
            get
            {
                return _InternalID;
            }
            set
            {
                // The property is typed object, so any value is accepted and no type check happens
                // in this class. Every parameter property below passes its value through the same
                // way.
                _InternalID = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_DonorTypeFK</b> parameter of the Stored Procedure.
        /// </summary>
        public object _DonorTypeFK
        {
            get
            {
                return _InternalDonorTypeFK;
            }
            set
            {
                _InternalDonorTypeFK = value;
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
        /// Gets or sets the <b>_OrganizationFK</b> parameter of the Stored Procedure.
        /// </summary>
        public object _OrganizationFK
        {
            get
            {
                return _InternalOrganizationFK;
            }
            set
            {
                _InternalOrganizationFK = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_NamePrefix</b> parameter of the Stored Procedure.
        /// </summary>
        public object _NamePrefix
        {
            get
            {
                return _InternalNamePrefix;
            }
            set
            {
                _InternalNamePrefix = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_FirstName</b> parameter of the Stored Procedure.
        /// </summary>
        public object _FirstName
        {
            get
            {
                return _InternalFirstName;
            }
            set
            {
                _InternalFirstName = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_MiddleName</b> parameter of the Stored Procedure.
        /// </summary>
        public object _MiddleName
        {
            get
            {
                return _InternalMiddleName;
            }
            set
            {
                _InternalMiddleName = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_LastName</b> parameter of the Stored Procedure.
        /// </summary>
        public object _LastName
        {
            get
            {
                return _InternalLastName;
            }
            set
            {
                _InternalLastName = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_NameSuffix</b> parameter of the Stored Procedure.
        /// </summary>
        public object _NameSuffix
        {
            get
            {
                return _InternalNameSuffix;
            }
            set
            {
                _InternalNameSuffix = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_DonorAffiliation</b> parameter of the Stored Procedure.
        /// </summary>
        public object _DonorAffiliation
        {
            get
            {
                return _InternalDonorAffiliation;
            }
            set
            {
                _InternalDonorAffiliation = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_Address1</b> parameter of the Stored Procedure.
        /// </summary>
        public object _Address1
        {
            get
            {
                return _InternalAddress1;
            }
            set
            {
                _InternalAddress1 = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_Address2</b> parameter of the Stored Procedure.
        /// </summary>
        public object _Address2
        {
            get
            {
                return _InternalAddress2;
            }
            set
            {
                _InternalAddress2 = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_City</b> parameter of the Stored Procedure.
        /// </summary>
        public object _City
        {
            get
            {
                return _InternalCity;
            }
            set
            {
                _InternalCity = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_StateFK</b> parameter of the Stored Procedure.
        /// </summary>
        public object _StateFK
        {
            get
            {
                return _InternalStateFK;
            }
            set
            {
                _InternalStateFK = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_Zip</b> parameter of the Stored Procedure.
        /// </summary>
        public object _Zip
        {
            get
            {
                return _InternalZip;
            }
            set
            {
                _InternalZip = value;
            }
        }

        // Non-Native Types
        /// <summary>
        /// Gets or sets the <b>_Ver</b> parameter of the Stored Procedure.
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
