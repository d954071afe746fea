using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
    /// <summary>
    /// Parameter holder for the spI_VtkUserRoles stored procedure. Each parameter is stored as
    /// object with no type check on assignment. Because it derives from MarshalByRefObject, callers
    /// in another application domain share this instance through a proxy instead of receiving a
    /// copy.
    /// </summary>
    [Serializable]
    public class spI_VtkUserRoles : MarshalByRefObject, System.IDisposable, IErrorInformation
    {
        /// <summary>
        /// Only code within this assembly writes these. The public SqlException and OtherException
        /// properties read them, and Reset and Dispose set them to null.
        /// </summary>
        internal SqlException sqlException;
        internal Exception otherException;
        private string connectionString;

        /// <summary>For internal use only.</summary>
        private object _InternalRETURN_VALUE;

        /// <summary>For internal use only.</summary>
        private object _InternalId;

        /// <summary>For internal use only.</summary>
        private object _InternalInstitutionFK;

        /// <summary>For internal use only.</summary>
        private object _InternalUserFK;

        /// <summary>For internal use only.</summary>
        private object _InternalRoleFK;

        /// <summary>For internal use only.</summary>
        private object _InternalVer;


        /// <summary>Returns the stored procedure name.</summary>
        public string StoredProcedureName
        {
            get
            {
                // Keep this literal identical to the one returned by StoredProcedure.
                return ("spI_VtkUserRoles");
            }
        }


        /// <summary>Removing parameters associated with a given instance of spI_VtkUserRoles.</summary>
        public void Dispose()
        {
            // Clearing comes first, then SuppressFinalize tells the runtime there is nothing left
            // to finalize for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>release the parameter values and the references held by this instance.</summary>
        protected void Dispose(bool Disposing)
        {
            // Only a true argument, passed by the public Dispose, clears the fields; false changes
            // nothing.
            if (Disposing == true)
            {
                _InternalRETURN_VALUE = null;
                _InternalId = null;
                _InternalInstitutionFK = null;
                _InternalUserFK = null;
                _InternalRoleFK = null;
                _InternalVer = null;
                sqlException = null;
                otherException = null;
                connectionString = null;
                // This drops the reference only. No commit, rollback or dispose happens here, so
                // the transaction remains the assigner's to finish.
                sqlTransaction = null;
            }
        }

        /// <summary>function call by the Garbabe collector.</summary>
        protected new void Finalize()
        {
            Dispose(false);
        }



        /// <summary>define the characteristics of spI_VtkUserRoles</summary>
        public string StoredProcedure
        {
            get { return ("spI_VtkUserRoles"); }
        }


        /// <summary>this variable records whether an exception is thrown, and where.</summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;


        /// <summary>This property evaluates whether SqlExceptions and OtherExceptions occured and where.</summary>
        public ErrorSourceEnum ErrorSource
        {
            get
            {
                return errorSource;
            }
        }


        /// <summary>Set all the _InternalXXX parameters to null.</summary>
        public void Reset()
        {
            // Parameter values and error state are cleared, while connectionString,
            // sqlTransaction, sqlConnection and commandTimeOut are kept. The instance can then run
            // again on the same connection with new values.
            _InternalRETURN_VALUE = null;
            _InternalId = null;
            _InternalInstitutionFK = null;
            _InternalUserFK = null;
            _InternalRoleFK = null;
            _InternalVer = null;

            // ErrorSource returns to Err0_NoError together with the exceptions, so the next call
            // starts without an earlier failure.
            errorSource = ErrorSourceEnum.Err0_NoError;
            sqlException = null;
            otherException = null;
        }

        ///// <summary>A SqlTransaction connection to use instead of initializing a new connection on execute.</summary>
        private SqlTransaction sqlTransaction = null;

        ///// <summary>A SqlTransaction connection to use instead of initializing a new connection on execute.</summary>
        public SqlTransaction SqlTransaction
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

        ///// <summary>A SqlConnection connection to use instead of initializing a new connection on execute.</summary>
        private SqlConnection sqlConnection = null;

        ///// <summary>A SqlConnection connection to use instead of initializing a new connection on execute.</summary>
        public SqlConnection SqlConnection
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

        ///// <summary>A SqlException when it is thrown. SqlException is defined when a SqlException is thrown.</summary>
        public SqlException SqlException
        {
            get
            {
                return sqlException;
            }
        }

        ///// <summary>An Exception when a non-SqlException is thrown. otherException is defined when a non-SqlException is thrown.</summary>
        public Exception OtherException
        {
            get
            {
                return otherException;
            }
        }

        ///// <summary>A connection string to use instead of the default connection string. The ConnectionString overrides the defaut connection string.</summary>
        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                connectionString = value;
            }
        }

        /// <summary>Number of second before a command times-out and an exception is thrown. The default value is 30 seconds.</summary>
        private int commandTimeOut = 30;

        /// <summary>Number of second before a command times-out and an exception is thrown. The default value is 30 seconds.</summary>
        public int CommandTimeOut
        {
            get
            {
                return commandTimeOut;
            }
            set
            {
                commandTimeOut = value;
                // A value of 0 or less reverts to the 30-second default, so the property never
                // stores 0. Setting 0 or -10 reads back as 30.
                if (commandTimeOut <= 0)
                    commandTimeOut = 30;
            }
        }

        /// <summary>RETURN_VALUE is the value returned by the stored procedure. RETURN_VALUE contains no meaningful information until after the last row from the cursor has been fetched and the statement has terminated.</summary>
        public object _RETURN_VALUE
        {
            get
            {
                return _InternalRETURN_VALUE;
            }
        }

        /// <summary> set the RETURN_VALUE variable. </summary>
        internal void setRETURN_VALUE(object value)
        {
            // Only this assembly can store the return value; outside code reads it through the
            // getter-only _RETURN_VALUE.
            _InternalRETURN_VALUE = value;
        }

        /// <summary>Id is an INPUT parameter (only need set).</summary>
        public object _Id
        {
            get { return _InternalId; }
            set { _InternalId = value; }
        }

        /// <summary>InstitutionFK is an INPUT parameter (only need set).</summary>
        public object _InstitutionFK
        {
            get { return _InternalInstitutionFK; }
            set { _InternalInstitutionFK = value; }
        }

        /// <summary>UserFK is an INPUT parameter (only need set).</summary>
        public object _UserFK
        {
            get { return _InternalUserFK; }
            set { _InternalUserFK = value; }
        }

        /// <summary>RoleFK is an INPUT parameter (only need set).</summary>
        public object _RoleFK
        {
            get { return _InternalRoleFK; }
            set { _InternalRoleFK = value; }
        }

        /// <summary>Ver is an INPUT parameter (only need set).</summary>
        public object _Ver
        {
            get { return _InternalVer; }
            set { _InternalVer = value; }
        }
    }    // spI_VtkUserRoles
}
