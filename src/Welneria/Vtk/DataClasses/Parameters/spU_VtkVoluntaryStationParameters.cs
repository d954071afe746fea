/*
 * Holds the inputs, the return value and the error state for one call of the
 * spU_VtkVoluntaryStationParameters stored procedure. A caller fills the underscore-prefixed
 * properties and may also set a connection, a transaction or a connection string. It then passes
 * the object by reference to the Execute method of the matching StoredProcedures class. That
 * method reads these values into SqlParameters, records its current stage in errorSource, and
 * stores the procedure's return code through setRETURN_VALUE. When Execute returns false,
 * ErrorSource names the failing stage and SqlException or OtherException holds what was caught.
 */
using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
    /// <summary>
    /// Every parameter field is typed object so a caller can leave it null; the executor sends a
    /// null field as DBNull rather than as a typed default such as 0 or false.
    /// </summary>
    [Serializable]
    public class spU_VtkVoluntaryStationParameters : MarshalByRefObject, IDisposable, IErrorInformation
    {
        /// <summary>
        /// When set, the executor assigns it to its command, and a connection the executor opened
        /// itself is then not closed in its finally block.
        /// </summary>
        private SqlTransaction sqlTransaction = null;
        /// <summary>
        /// When non-null, the executor builds its command on this connection and never opens or
        /// closes it, so it must already be open; when null, the executor opens a new one from a
        /// connection string.
        /// </summary>
        private SqlConnection sqlConnection = null;
        /// <summary>
        /// Seconds copied into SqlCommand.CommandTimeout; the setter also falls back to this same
        /// value.
        /// </summary>
        private int commandTimeOut = 30;
        /// <summary>
        /// Internal so the executor can write the stage it has reached; it stays at the failing
        /// stage after a false result and returns to Err0_NoError after a true one.
        /// </summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
        /// <summary>
        /// Filled when the caught exception is a SqlException, while otherException takes every
        /// other kind; a later successful Execute leaves both as they are, and only Reset or
        /// Dispose clears them.
        /// </summary>
        internal SqlException sqlException;
        internal Exception otherException;
        /// <summary>
        /// Takes precedence over the executor's own connection string and the registry lookup, but
        /// is not read at all when SqlConnection is set.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Output only: written through setRETURN_VALUE after the procedure runs, and null when the
        /// database returned DBNull.
        /// </summary>
        private object _InternalRETURN_VALUE;
        /// <summary>
        /// Each input field from here on feeds the stored-procedure parameter of the same name,
        /// with the _Internal prefix replaced by @.
        /// </summary>
        private object _InternalInstitutionFK;
        private object _InternalIntroductoryText;
        private object _InternalIsRequireAlternateLanguage;
        private object _InternalDefaultLanguageFK;
        private object _InternalAlternateLanguageFK;
        private object _InternalNumberOfMeals;
        private object _InternalMealAuthorization;
        private object _InternalIsSaturdayMeal;
        private object _InternalIsSundayMeal;
        private object _InternalIsHolidayMeal;
        private object _InternalMealPrice;
        private object _InternalDurationForMeal1;
        private object _InternalCutOffTimeForMeal1;
        private object _InternalDurationForMeal2;
        private object _InternalCutOffTimeForMeal2;
        private object _InternalVoluntarySignatureLine;
        private object _InternalDirectorSignatureLine;
        private object _InternalValueAmount;
        private object _InternalIsVALetterHead;
        private object _InternalVer;
        private object _InternalConsiderNull;

        /// <summary>
        /// Returns the same text as StoredProcedure and as the CommandText the executor sets, so
        /// all three have to change together.
        /// </summary>
        public string StoredProcedureName
        {
            get { return "spU_VtkVoluntaryStationParameters"; }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears the same values as Reset and also the connection string and the transaction
        /// reference, but keeps errorSource, SqlConnection and the timeout. It neither closes nor
        /// disposes the connection or the transaction; those stay with the caller.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                _InternalRETURN_VALUE = null;
                _InternalInstitutionFK = null;
                _InternalIntroductoryText = null;
                _InternalIsRequireAlternateLanguage = null;
                _InternalDefaultLanguageFK = null;
                _InternalAlternateLanguageFK = null;
                _InternalNumberOfMeals = null;
                _InternalMealAuthorization = null;
                _InternalIsSaturdayMeal = null;
                _InternalIsSundayMeal = null;
                _InternalIsHolidayMeal = null;
                _InternalMealPrice = null;
                _InternalDurationForMeal1 = null;
                _InternalCutOffTimeForMeal1 = null;
                _InternalDurationForMeal2 = null;
                _InternalCutOffTimeForMeal2 = null;
                _InternalDirectorSignatureLine = null;
                _InternalIsVALetterHead = null;
                _InternalVoluntarySignatureLine = null;
                _InternalValueAmount = null;
                _InternalVer = null;
                _InternalConsiderNull = null;
                sqlException = null;
                otherException = null;
                connectionString = null;
                sqlTransaction = null;
            }
        }

        /// <summary>
        /// Calls Dispose(false), which skips every step, because all the clearing sits under the
        /// Disposing branch.
        /// </summary>
        protected void Finalize()
        {
            Dispose(false);
        }

        public string StoredProcedure
        {
            get { return "spU_VtkVoluntaryStationParameters"; }
        }

        public ErrorSourceEnum ErrorSource
        {
            get { return errorSource; }
        }

        /// <summary>
        /// Prepares the object for another call: clears every parameter value, the return value,
        /// both exceptions and errorSource. It keeps the connection, transaction, connection string
        /// and timeout.
        /// </summary>
        public void Reset()
        {
            _InternalRETURN_VALUE = null;
            _InternalInstitutionFK = null;
            _InternalIntroductoryText = null;
            _InternalIsRequireAlternateLanguage = null;
            _InternalDefaultLanguageFK = null;
            _InternalAlternateLanguageFK = null;
            _InternalNumberOfMeals = null;
            _InternalMealAuthorization = null;
            _InternalIsSaturdayMeal = null;
            _InternalIsSundayMeal = null;
            _InternalIsHolidayMeal = null;
            _InternalMealPrice = null;
            _InternalDurationForMeal1 = null;
            _InternalCutOffTimeForMeal1 = null;
            _InternalDurationForMeal2 = null;
            _InternalCutOffTimeForMeal2 = null;
            _InternalDirectorSignatureLine = null;
            _InternalIsVALetterHead = null;
            _InternalVoluntarySignatureLine = null;
            _InternalValueAmount = null;
            _InternalVer = null;
            _InternalConsiderNull = null;
            errorSource = ErrorSourceEnum.Err0_NoError;
            sqlException = null;
            otherException = null;
        }

        /// <summary>
        /// The executor assigns this to every command it builds; ADO.NET requires it to belong to
        /// the connection that command runs on.
        /// </summary>
        public SqlTransaction SqlTransaction
        {
            get { return sqlTransaction; }
            set { sqlTransaction = value; }
        }

        public SqlConnection SqlConnection
        {
            get { return sqlConnection; }
            set { sqlConnection = value; }
        }

        public SqlException SqlException
        {
            get { return sqlException; }
        }

        public Exception OtherException
        {
            get { return otherException; }
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public int CommandTimeOut
        {
            get { return commandTimeOut; }
            // Any value of zero or below becomes 30. So 0 gives 30 seconds rather than ADO.NET's
            // unlimited wait, -5 also gives 30, and 120 is kept as it is.
            set { commandTimeOut = value; if (commandTimeOut <= 0) commandTimeOut = 30; }
        }

        /// <summary>
        /// Read-only to callers; after a successful Execute it holds the procedure's int return
        /// code as a boxed object, or null.
        /// </summary>
        public object _RETURN_VALUE
        {
            get { return _InternalRETURN_VALUE; }
        }

        /// <summary>
        /// Internal so that only the executor's RetrieveParameters, not a caller, fills the return
        /// value.
        /// </summary>
        internal void setRETURN_VALUE(object value) { _InternalRETURN_VALUE = value; }

        public object _InstitutionFK
        {
            get { return _InternalInstitutionFK; }
            set { _InternalInstitutionFK = value; }
        }

        public object _IntroductoryText
        {
            get { return _InternalIntroductoryText; }
            set { _InternalIntroductoryText = value; }
        }

        public object _IsRequireAlternateLanguage
        {
            get { return _InternalIsRequireAlternateLanguage; }
            set { _InternalIsRequireAlternateLanguage = value; }
        }

        public object _DefaultLanguageFK
        {
            get { return _InternalDefaultLanguageFK; }
            set { _InternalDefaultLanguageFK = value; }
        }

        public object _AlternateLanguageFK
        {
            get { return _InternalAlternateLanguageFK; }
            set { _InternalAlternateLanguageFK = value; }
        }

        public object _NumberOfMeals
        {
            get { return _InternalNumberOfMeals; }
            set { _InternalNumberOfMeals = value; }
        }

        public object _MealAuthorization
        {
            get { return _InternalMealAuthorization; }
            set { _InternalMealAuthorization = value; }
        }

        public object _IsSaturdayMeal
        {
            get { return _InternalIsSaturdayMeal; }
            set { _InternalIsSaturdayMeal = value; }
        }

        public object _IsSundayMeal
        {
            get { return _InternalIsSundayMeal; }
            set { _InternalIsSundayMeal = value; }
        }

        public object _IsHolidayMeal
        {
            get { return _InternalIsHolidayMeal; }
            set { _InternalIsHolidayMeal = value; }
        }

        /// <summary>
        /// Sent as SQL money, the same type used for _ValueAmount.
        /// </summary>
        public object _MealPrice
        {
            get { return _InternalMealPrice; }
            set { _InternalMealPrice = value; }
        }

        public object _DurationForMeal1
        {
            get { return _InternalDurationForMeal1; }
            set { _InternalDurationForMeal1 = value; }
        }

        /// <summary>
        /// Sent as nvarchar(4), so SqlClient transmits only the first four characters of a longer
        /// string.
        /// </summary>
        public object _CutOffTimeForMeal1
        {
            get { return _InternalCutOffTimeForMeal1; }
            set { _InternalCutOffTimeForMeal1 = value; }
        }

        public object _DurationForMeal2
        {
            get { return _InternalDurationForMeal2; }
            set { _InternalDurationForMeal2 = value; }
        }

        public object _CutOffTimeForMeal2
        {
            get { return _InternalCutOffTimeForMeal2; }
            set { _InternalCutOffTimeForMeal2 = value; }
        }

        public object _VoluntarySignatureLine
        {
            get { return _InternalVoluntarySignatureLine; }
            set { _InternalVoluntarySignatureLine = value; }
        }

        public object _DirectorSignatureLine
        {
            get { return _InternalDirectorSignatureLine; }
            set { _InternalDirectorSignatureLine = value; }
        }

        public object _ValueAmount
        {
            get { return _InternalValueAmount; }
            set { _InternalValueAmount = value; }
        }

        public object _IsVALetterHead
        {
            get { return _InternalIsVALetterHead; }
            set { _InternalIsVALetterHead = value; }
        }

        public object _Ver
        {
            get { return _InternalVer; }
            set { _InternalVer = value; }
        }

        /// <summary>
        /// Null here is sent as DBNull like any other input; a bool value reaches the procedure as
        /// bit 0 or 1.
        /// </summary>
        public object _ConsiderNull
        {
            get { return _InternalConsiderNull; }
            set { _InternalConsiderNull = value; }
        }
    }
}
