/*
 * Holds the input values, the returned values and the error state for one call of the
 * spI_VtkVolunteerHoursMonthlies stored procedure. A caller fills the underscore-prefixed
 * properties and may also supply a connection string, an open SqlConnection, a SqlTransaction or a
 * timeout. It then passes the object by ref to the matching Execute method, which turns the values
 * into command parameters and writes the return value, the Id, the failing stage and any caught
 * exception back into this object. Each value is held as object, so a null property means the
 * database receives NULL. Reset clears the values and error state between calls but keeps the
 * connection settings.
 */
using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
    [Serializable()]
    public class spI_VtkVolunteerHoursMonthlies : MarshalByRefObject, IDisposable, IErrorInformation
    {
        /// <summary>
        /// Set by the executing class when a SqlException is caught; Execute does not clear it, so
        /// it stays until Reset or Dispose.
        /// </summary>
        internal SqlException sqlException;
        internal Exception otherException;

        /// <summary>
        /// Returns the same procedure name as StoredProcedure; the command text used for execution
        /// is set separately in the executing class.
        /// </summary>
        public string StoredProcedureName
        {
            get { return "spI_VtkVolunteerHoursMonthlies"; }
        }

        /// <summary>
        /// Drops the parameter values, both exceptions and the connection string. It leaves
        /// errorSource, the timeout, SqlConnection and SqlTransaction as they are, and it neither
        /// closes nor disposes a connection the caller placed here.
        /// </summary>
        public void Dispose()
        {
            _InternalRETURN_VALUE = null;
            _InternalId = null;
            _InternalVolunteerFK = null;
            _InternalStationFK = null;
            _InternalOrganizationFK = null;
            _InternalServiceAssignmentFK = null;
            _InternalScheduleFK = null;
            _InternalCalendarMonth = null;
            _InternalCalendarYear = null;
            _InternalFiscalMonthOrder = null;
            _InternalFiscalYear = null;
            _InternalHours = null;
            _InternalVisits = null;
            _InternalVer = null;
            sqlException = null;
            otherException = null;
            connectionString = null;
        }

        // properties
        public string StoredProcedure
        {
            get { return "spI_VtkVolunteerHoursMonthlies"; }
        }

        /// <summary>
        /// Reports the stage at which the last Execute stopped, and Err0_NoError after a successful
        /// run or before any run.
        /// </summary>
        public ErrorSourceEnum ErrorSource
        {
            get { return errorSource; }
        }

        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

        /// <summary>
        /// Prepares the object for another call. It clears every parameter value, the return value,
        /// both exceptions and the error stage, but keeps the connection string, connection,
        /// transaction and timeout so the same settings can be reused.
        /// </summary>
        public void Reset()
        {
            _InternalRETURN_VALUE = null;
            _InternalId = null;
            _InternalVolunteerFK = null;
            _InternalStationFK = null;
            _InternalOrganizationFK = null;
            _InternalServiceAssignmentFK = null;
            _InternalScheduleFK = null;
            _InternalCalendarMonth = null;
            _InternalCalendarYear = null;
            _InternalFiscalMonthOrder = null;
            _InternalFiscalYear = null;
            _InternalHours = null;
            _InternalVisits = null;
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
            // Values of zero or below fall back to 30 seconds, so the stored timeout is always
            // positive; for example, setting 0 or -5 stores 30, while 45 stays 45.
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
        /// Internal, so only code in this assembly, such as the executing class after the call, can
        /// store the procedure's return value; it receives null when the database returned DBNull.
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
        /// Sent as an input-output parameter; after a successful Execute it holds the value the
        /// procedure wrote back, or null if that value was DBNull.
        /// </summary>
        public object _Id
        {
            get { return _InternalId; }
            set { _InternalId = value; }
        }

        private object _InternalVolunteerFK;
        public object _VolunteerFK
        {
            get { return _InternalVolunteerFK; }
            set { _InternalVolunteerFK = value; }
        }

        private object _InternalStationFK;
        public object _StationFK
        {
            get { return _InternalStationFK; }
            set { _InternalStationFK = value; }
        }

        private object _InternalOrganizationFK;
        public object _OrganizationFK
        {
            get { return _InternalOrganizationFK; }
            set { _InternalOrganizationFK = value; }
        }

        private object _InternalServiceAssignmentFK;
        public object _ServiceAssignmentFK
        {
            get { return _InternalServiceAssignmentFK; }
            set { _InternalServiceAssignmentFK = value; }
        }

        private object _InternalScheduleFK;
        public object _ScheduleFK
        {
            get { return _InternalScheduleFK; }
            set { _InternalScheduleFK = value; }
        }

        private object _InternalCalendarMonth;
        public object _CalendarMonth
        {
            get { return _InternalCalendarMonth; }
            set { _InternalCalendarMonth = value; }
        }

        private object _InternalCalendarYear;
        public object _CalendarYear
        {
            get { return _InternalCalendarYear; }
            set { _InternalCalendarYear = value; }
        }

        private object _InternalFiscalMonthOrder;
        public object _FiscalMonthOrder
        {
            get { return _InternalFiscalMonthOrder; }
            set { _InternalFiscalMonthOrder = value; }
        }

        private object _InternalFiscalYear;
        public object _FiscalYear
        {
            get { return _InternalFiscalYear; }
            set { _InternalFiscalYear = value; }
        }

        private object _InternalHours;
        public object _Hours
        {
            get { return _InternalHours; }
            set { _InternalHours = value; }
        }

        private object _InternalVisits;
        public object _Visits
        {
            get { return _InternalVisits; }
            set { _InternalVisits = value; }
        }

        private object _InternalVer;
        /// <summary>
        /// Sent as an integer input; as with the other values, null here means NULL is passed to
        /// the procedure.
        /// </summary>
        public object _Ver
        {
            get { return _InternalVer; }
            set { _InternalVer = value; }
        }


    }
}
