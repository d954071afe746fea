/*
 * Carries the inputs and outputs of one call to the spI_VtkVoluntaryNationalOfficials stored
 * procedure, together with the connection settings and error state for that call. Every value is
 * held as an untyped object, and null stands for a value that was not supplied. The internal error
 * fields and the internal setRETURN_VALUE method let code in the same assembly record results and
 * failures, while callers only read them through properties. Reset and Dispose both clear the
 * values and exceptions, but only Reset restores errorSource and keeps the connection string and
 * transaction, so Reset is the one to use between calls that share settings.
 */
using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters {
    [Serializable()]
    public class spI_VtkVoluntaryNationalOfficials : System.MarshalByRefObject, System.IDisposable, IErrorInformation {
        // Public Members:
        // _RETURN_VALUE
        // _Id
        // _LastName
        // _FirstName
        // _MiddleName
        // _NamePrefix
        // _NameSuffix
        // _Title
        // _OrganizationFK
        // _StreetAddress1
        // _City
        // _StateFK
        // _Zip
        // _Telephone
        // _DateAppointed
        // _IsNationalCertifyingOfficial
        // _Ver
        // _NationalRepORNationalDep
        // Public Properties:
        // _RETURN_VALUE
        // Private Members:
        // _InternalRETURN_VALUE
        // _InternalId
        // _InternalLastName
        // _InternalFirstName
        // _InternalMiddleName
        // _InternalNamePrefix
        // _InternalNameSuffix
        // _InternalTitle
        // _InternalOrganizationFK
        // _InternalStreetAddress1
        // _InternalCity
        // _InternalStateFK
        // _InternalZip
        // _InternalTelephone
        // _InternalDateAppointed
        // _InternalIsNationalCertifyingOfficial
        // _InternalVer
        // _InternalNationalRepORNationalDep

        internal SqlException sqlException;
        internal Exception otherException;
        /// <summary>
        /// Starts at Err0_NoError; because the field is internal, code in the same assembly can
        /// update it, while callers only see it through ErrorSource.
        /// </summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
        /// <summary>
        /// Null until assigned through the SqlTransaction property; Dispose drops the reference,
        /// but the class never commits or rolls it back.
        /// </summary>
        private SqlTransaction sqlTransaction = null;
        /// <summary>
        /// Neither Dispose nor Reset clears this, so a connection assigned here stays attached to
        /// the object until the caller replaces it.
        /// </summary>
        private SqlConnection sqlConnection = null;
        /// <summary>
        /// Measured in seconds; 30 is both the starting value and the fallback the setter applies
        /// to any value of zero or less.
        /// </summary>
        private int commandTimeOut = 30;
        private string connectionString;

        public String StoredProcedureName {
            get { return "spI_VtkVoluntaryNationalOfficials"; }
        }

        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears every value field, both exceptions, the connection string and the transaction,
        /// but leaves sqlConnection, errorSource and commandTimeOut as they were; nothing is closed
        /// here. Passing false clears nothing.
        /// </summary>
        protected void Dispose(bool Disposing) {
            if (Disposing) {
                _InternalRETURN_VALUE = null;
                _InternalId = null;
                _InternalLastName = null;
                _InternalFirstName = null;
                _InternalMiddleName = null;
                _InternalNamePrefix = null;
                _InternalNameSuffix = null;
                _InternalTitle = null;
                _InternalOrganizationFK = null;
                _InternalStreetAddress1 = null;
                _InternalCity = null;
                _InternalStateFK = null;
                _InternalZip = null;
                _InternalTelephone = null;
                _InternalDateAppointed = null;
                _InternalIsNationalCertifyingOfficial = null;
                _InternalVer = null;
                _InternalNationalRepORNationalDep = null;
                sqlException = null;
                otherException = null;
                connectionString = null;
                sqlTransaction = null;
            }
        }

        protected void Finalize() {
            Dispose(false);
        }

        /// <summary>
        /// Returns the same text as StoredProcedureName.
        /// </summary>
        public String StoredProcedure {
            get { return "spI_VtkVoluntaryNationalOfficials"; }
        }

        public ErrorSourceEnum ErrorSource {
            get { return errorSource; }
        }

        /// <summary>
        /// Clears all eighteen value fields and both exceptions and sets errorSource back to
        /// Err0_NoError. It keeps the connection, transaction, connection string and timeout, so
        /// one object can be refilled and reused for another call.
        /// </summary>
        public void Reset() {
            _InternalRETURN_VALUE = null;
            _InternalId = null;
            _InternalLastName = null;
            _InternalFirstName = null;
            _InternalMiddleName = null;
            _InternalNamePrefix = null;
            _InternalNameSuffix = null;
            _InternalTitle = null;
            _InternalOrganizationFK = null;
            _InternalStreetAddress1 = null;
            _InternalCity = null;
            _InternalStateFK = null;
            _InternalZip = null;
            _InternalTelephone = null;
            _InternalDateAppointed = null;
            _InternalIsNationalCertifyingOfficial = null;
            _InternalVer = null;
            _InternalNationalRepORNationalDep = null;
            errorSource = ErrorSourceEnum.Err0_NoError;
            sqlException = null;
            otherException = null;
        }

        public System.Data.SqlClient.SqlTransaction SqlTransaction {
            get { return sqlTransaction; }
            set { sqlTransaction = value; }
        }

        public System.Data.SqlClient.SqlConnection SqlConnection {
            get { return sqlConnection; }
            set { sqlConnection = value; }
        }

        public System.Data.SqlClient.SqlException SqlException {
            get { return sqlException; }
        }

        public System.Exception OtherException {
            get { return otherException; }
        }

        public string ConnectionString {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public System.Int32 CommandTimeOut {
            get { return commandTimeOut; }
            // Example: assigning 0 stores 30, assigning -1 stores 30, assigning 120 stores 120;
            // the stored value is therefore always positive.
            set {
                commandTimeOut = value;
                if (commandTimeOut <= 0) commandTimeOut = 30;
            }
        }

        /// <summary>
        /// Filled only through setRETURN_VALUE, since the public _RETURN_VALUE property has no
        /// setter.
        /// </summary>
        private object _InternalRETURN_VALUE;

        public object _RETURN_VALUE {
            get {
                return _InternalRETURN_VALUE;
            }
        }

        internal void setRETURN_VALUE(object value) {
            _InternalRETURN_VALUE = value;
        }

        /// <summary>
        /// Null means no id was supplied. As with every value here, the property accepts any
        /// object, so type checks are left to whatever consumes it.
        /// </summary>
        private object _InternalId;

        public object _Id {
            get {
                return _InternalId;
            }
            set {
                _InternalId = value;
            }
        }

        private object _InternalLastName;

        public object _LastName {
            get {
                return _InternalLastName;
            }
            set {
                _InternalLastName = value;
            }
        }

        private object _InternalFirstName;

        public object _FirstName {
            get {
                return _InternalFirstName;
            }
            set {
                _InternalFirstName = value;
            }
        }

        private object _InternalMiddleName;

        public object _MiddleName {
            get {
                return _InternalMiddleName;
            }
            set {
                _InternalMiddleName = value;
            }
        }

        private object _InternalNamePrefix;

        public object _NamePrefix {
            get {
                return _InternalNamePrefix;
            }
            set {
                _InternalNamePrefix = value;
            }
        }

        private object _InternalNameSuffix;

        public object _NameSuffix {
            get {
                return _InternalNameSuffix;
            }
            set {
                _InternalNameSuffix = value;
            }
        }

        private object _InternalTitle;

        public object _Title {
            get {
                return _InternalTitle;
            }
            set {
                _InternalTitle = value;
            }
        }

        private object _InternalOrganizationFK;

        public object _OrganizationFK {
            get {
                return _InternalOrganizationFK;
            }
            set {
                _InternalOrganizationFK = value;
            }
        }

        private object _InternalStreetAddress1;

        public object _StreetAddress1 {
            get {
                return _InternalStreetAddress1;
            }
            set {
                _InternalStreetAddress1 = value;
            }
        }

        private object _InternalCity;

        public object _City {
            get {
                return _InternalCity;
            }
            set {
                _InternalCity = value;
            }
        }

        private object _InternalStateFK;

        public object _StateFK {
            get {
                return _InternalStateFK;
            }
            set {
                _InternalStateFK = value;
            }
        }

        private object _InternalZip;

        public object _Zip {
            get {
                return _InternalZip;
            }
            set {
                _InternalZip = value;
            }
        }

        private object _InternalTelephone;

        public object _Telephone {
            get {
                return _InternalTelephone;
            }
            set {
                _InternalTelephone = value;
            }
        }

        private object _InternalDateAppointed;

        /// <summary>
        /// Held as object like the other fields, so a date, a string or any other value is accepted
        /// here without conversion.
        /// </summary>
        public object _DateAppointed {
            get {
                return _InternalDateAppointed;
            }
            set {
                _InternalDateAppointed = value;
            }
        }

        private object _InternalIsNationalCertifyingOfficial;

        /// <summary>
        /// Despite the "Is" prefix this is an object, not a bool; null is a third state, distinct
        /// from false.
        /// </summary>
        public object _IsNationalCertifyingOfficial {
            get {
                return _InternalIsNationalCertifyingOfficial;
            }
            set {
                _InternalIsNationalCertifyingOfficial = value;
            }
        }

        private object _InternalVer;

        public object _Ver {
            get {
                return _InternalVer;
            }
            set {
                _InternalVer = value;
            }
        }

        private object _InternalNationalRepORNationalDep;

        public object _NationalRepORNationalDep {
            get {
                return _InternalNationalRepORNationalDep;
            }
            set {
                _InternalNationalRepORNationalDep = value;
            }
        }
    }
}
