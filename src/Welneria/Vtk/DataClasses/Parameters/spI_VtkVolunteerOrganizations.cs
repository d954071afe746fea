/*
 * Carries the values and error state for one call of the spI_VtkVolunteerOrganizations procedure.
 * It has the same shape as the other parameter classes: a public object-typed property for each
 * column value, a read-only return value set from inside the assembly, the ADO.NET connection
 * settings, and the exceptions and stage recorded when a call fails. Null in any value property
 * stands for a database NULL. Reset readies the object for another call without touching the
 * connection settings, while Dispose also drops the connection string and the transaction
 * reference.
 */
using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
    [Serializable()]
    public class spI_VtkVolunteerOrganizations : MarshalByRefObject, IDisposable, IErrorInformation
    {
        /// <summary>
        /// Holds a SqlException stored by code in the assembly when a call fails; only Reset or
        /// Dispose clears it.
        /// </summary>
        internal SqlException sqlException;
        internal Exception otherException;

        public string StoredProcedureName
        {
            get { return "spI_VtkVolunteerOrganizations"; }
        }

        /// <summary>
        /// Clears the state through Dispose(true), then tells the garbage collector not to finalize
        /// this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With Disposing true, this nulls every parameter value, both exceptions, the connection
        /// string and the transaction reference. It does not touch sqlConnection, errorSource or
        /// the timeout, and it does not close or dispose the transaction or connection objects
        /// themselves. With Disposing false nothing is cleared, because all the work sits under the
        /// flag.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                _InternalRETURN_VALUE = null;
                _InternalId = null;
                _InternalCode = null;
                _InternalOrganizationName = null;
                _InternalAbbreviation = null;
                _InternalIsInactive = null;
                _InternalScope = null;
                _InternalStationFK = null;
                _InternalIsOnNationalAdvisoryCommittee = null;
                _InternalIsNACExecutiveMember = null;
                _InternalNACMembershipStatusFK = null;
                _InternalAnnualJointReviewMonth = null;
                _InternalVer = null;
                sqlException = null;
                otherException = null;
                connectionString = null;
                sqlTransaction = null;

            }
        }

        /// <summary>
        /// Calls Dispose(false), which clears nothing because of the flag check.
        /// </summary>
        protected void Finalize()
        {
            // Do not re-create Dispose clean-up code here.
            Dispose(false);
        }

        // properties
        public string StoredProcedure
        {
            get { return "spI_VtkVolunteerOrganizations"; }
        }

        /// <summary>
        /// The stage recorded by the last failed call; it starts at Err0_NoError and Reset returns
        /// it there.
        /// </summary>
        public ErrorSourceEnum ErrorSource
        {
            get { return errorSource; }
        }

        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

        /// <summary>
        /// Clears each parameter value, the return value, the stage and both exceptions. It keeps
        /// the connection string, connection, transaction and timeout, unlike Dispose, which also
        /// drops the connection string and the transaction.
        /// </summary>
        public void Reset()
        {
            _InternalRETURN_VALUE = null;
            _InternalId = null;
            _InternalCode = null;
            _InternalOrganizationName = null;
            _InternalAbbreviation = null;
            _InternalIsInactive = null;
            _InternalScope = null;
            _InternalStationFK = null;
            _InternalIsOnNationalAdvisoryCommittee = null;
            _InternalIsNACExecutiveMember = null;
            _InternalNACMembershipStatusFK = null;
            _InternalAnnualJointReviewMonth = null;
            _InternalVer = null;
            errorSource = ErrorSourceEnum.Err0_NoError;
            sqlException = null;
            otherException = null;
        }

        /// <summary>
        /// ADO.NET transaction to be used.
        /// </summary>
        public SqlTransaction SqlTransaction
        {
            get { return sqlTransaction; }
            set { sqlTransaction = value; }
        }

        private SqlTransaction sqlTransaction = null;

        /// <summary>
        /// ADO.NET connection to be used.
        /// </summary>
        public SqlConnection SqlConnection
        {
            get { return sqlConnection; }
            set { sqlConnection = value; }
        }

        private SqlConnection sqlConnection = null;

        /// <summary>
        /// Returns the ADO.NET SqlException. If no error occurred, returns null.
        /// </summary>
        public SqlException SqlException
        {
            get { return sqlException; }
        }

        /// <summary>
        /// Returns the ADO.NET Exception. If no error occurred, returns null
        /// </summary>
        public Exception OtherException
        {
            get { return otherException; }
        }

        /// <summary>
        /// Gets or sets the ADO.NET Connection String for accessing the database.
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        /// <summary>
        /// Gets or sets the ADO.NET Command Timeout in seconds.
        /// </summary>
        public int CommandTimeOut
        {
            get { return commandTimeOut; }
            // Any value of zero or below is replaced by 30, the same as the starting value;
            // setting -1 therefore stores 30, while 60 is kept.
            set
            {
                commandTimeOut = value;
                if (commandTimeOut <= 0)
                    commandTimeOut = 30;
            }
        }

        private int commandTimeOut = 30;
        private string connectionString = null;
        private object _InternalRETURN_VALUE;
        /// <summary>
        /// Internal setter for the return value, since _RETURN_VALUE has only a getter; callers
        /// outside the assembly can read the value but not set it.
        /// </summary>
        internal void setRETURN_VALUE(object value)
        {
            this._InternalRETURN_VALUE = value;
        }

        /// <summary>
        /// Gets the value that corresponds to the function or stored procedure RETURN_VALUE.
        /// </summary>
        public object _RETURN_VALUE
        {
            get { return _InternalRETURN_VALUE;}
        }

        private object _InternalId;
        /// <summary>
        /// Like every value property here, it is typed as object, so a caller can leave it null to
        /// stand for a database NULL or set any value the data provider accepts.
        /// </summary>
        public object _Id
        {
            get { return _InternalId; }
            set { _InternalId = value; }
        }

        private object _InternalCode;
        public object _Code
        {
            get { return _InternalCode; }
            set { _InternalCode = value; }
        }

        private object _InternalOrganizationName;
        public object _OrganizationName
        {
            get { return _InternalOrganizationName; }
            set { _InternalOrganizationName = value; }
        }

        private object _InternalAbbreviation;
        public object _Abbreviation
        {
            get { return _InternalAbbreviation; }
            set { _InternalAbbreviation = value; }
        }

        private object _InternalIsInactive;
        public object _IsInactive
        {
            get { return _InternalIsInactive; }
            set { _InternalIsInactive = value; }
        }

        private object _InternalScope;
        public object _Scope
        {
            get { return _InternalScope; }
            set { _InternalScope = value; }
        }

        private object _InternalStationFK;
        public object _StationFK
        {
            get { return _InternalStationFK; }
            set { _InternalStationFK = value; }
        }

        private object _InternalIsOnNationalAdvisoryCommittee;
        public object _IsOnNationalAdvisoryCommittee
        {
            get { return _InternalIsOnNationalAdvisoryCommittee; }
            set { _InternalIsOnNationalAdvisoryCommittee = value; }
        }

        private object _InternalIsNACExecutiveMember;
        public object _IsNACExecutiveMember
        {
            get { return _InternalIsNACExecutiveMember; }
            set { _InternalIsNACExecutiveMember = value; }
        }

        private object _InternalNACMembershipStatusFK;
        public object _NACMembershipStatusFK
        {
            get { return _InternalNACMembershipStatusFK; }
            set { _InternalNACMembershipStatusFK = value; }
        }

        private object _InternalAnnualJointReviewMonth;
        public object _AnnualJointReviewMonth
        {
            get { return _InternalAnnualJointReviewMonth; }
            set { _InternalAnnualJointReviewMonth = value; }
        }

        private object _InternalVer;
        public object _Ver
        {
            get { return _InternalVer; }
            set { _InternalVer = value; }
        }


    }
}
