using System;

namespace Welneria.Vtk.DataClasses.Parameters
{
    /// <summary>
    /// This class encapsulates all functionality related to the parameters
    /// of the spU_VtkUsers stored procedure.
    /// </summary>
    [Serializable()] 

    public class spU_VtkUsers : System.MarshalByRefObject, IDisposable, IErrorInformation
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
        /// SqlParameter unchanged, except _NtUserName, which is trimmed first.
        /// </summary>
        private object _InternalId;
        private object _InternalNtUserName;
        private object _InternalLastName;
        private object _InternalFirstName;
        private object _InternalMiddleName;
        private object _InternalPrimaryInstitutionFK;
        private object _InternalNickname;
        private object _InternalJobTitleFK;
        private object _InternalPositionStartDate;
        private object _InternalSex;
        private object _InternalGrade;
        private object _InternalEMailAddress;
        private object _InternalDefaultInstitutionFK;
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
                // Must stay equal to the CommandText set by the StoredProcedures class of the same
                // name. Both name the same procedure.
                return "spU_VtkUsers";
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
                _InternalNtUserName = null;
                _InternalLastName = null;
                _InternalFirstName = null;
                _InternalMiddleName = null;
                _InternalPrimaryInstitutionFK = null;
                _InternalNickname = null;
                _InternalJobTitleFK = null;
                _InternalPositionStartDate = null;
                _InternalSex = null;
                _InternalGrade = null;
                _InternalEMailAddress = null;
                _InternalDefaultInstitutionFK = null;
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
                return "spU_VtkUsers";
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
            _InternalNtUserName = null;
            _InternalLastName = null;
            _InternalFirstName = null;
            _InternalMiddleName = null;
            _InternalPrimaryInstitutionFK = null;
            _InternalNickname = null;
            _InternalJobTitleFK = null;
            _InternalPositionStartDate = null;
            _InternalSex = null;
            _InternalGrade = null;
            _InternalEMailAddress = null;
            _InternalDefaultInstitutionFK = null;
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

        public object _NtUserName
        {
            get
            {
                return _InternalNtUserName;
            }
            set
            {
                // Any non-null value goes through ToString and Trim, so what is stored here is a
                // string or null. For example, " jdoe " becomes "jdoe" and the number 5 becomes
                // "5". A value of only spaces becomes "", which is sent as an empty string, not as
                // DBNull. Trimming happens before the 40-character size of @NtUserName is applied.
                _InternalNtUserName = value == null ? null : value.ToString().Trim();
            }
        }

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

        public object _PrimaryInstitutionFK
        {
            get
            {
                return _InternalPrimaryInstitutionFK;
            }
            set
            {
                _InternalPrimaryInstitutionFK = value;
            }
        }

        public object _Nickname
        {
            get
            {
                return _InternalNickname;
            }
            set
            {
                _InternalNickname = value;
            }
        }

        public object _JobTitleFK
        {
            get
            {
                return _InternalJobTitleFK;
            }
            set
            {
                _InternalJobTitleFK = value;
            }
        }

        public object _PositionStartDate
        {
            get
            {
                return _InternalPositionStartDate;
            }
            set
            {
                _InternalPositionStartDate = value;
            }
        }

        public object _Sex
        {
            get
            {
                return _InternalSex;
            }
            set
            {
                _InternalSex = value;
            }
        }

        public object _Grade
        {
            get
            {
                return _InternalGrade;
            }
            set
            {
                _InternalGrade = value;
            }
        }

        public object _EMailAddress
        {
            get
            {
                return _InternalEMailAddress;
            }
            set
            {
                _InternalEMailAddress = value;
            }
        }

        public object _DefaultInstitutionFK
        {
            get
            {
                return _InternalDefaultInstitutionFK;
            }
            set
            {
                _InternalDefaultInstitutionFK = value;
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
