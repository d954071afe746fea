using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
	/// <summary>
	/// This class holds the parameters to the Encapsulated Procedure, 
	/// spU_VtkVolunteerHoursMonthlies. Those beginning with "_Internal" are used by the procedure 
	/// implementation class to hold the returned parameters to be passed back to 
	/// other procedures. 
	/// <p>
	/// The original source is a file (spU_VtkVolunteerHoursMonthlies) containing an SQL procedure 
	/// used to update rows in the VtkVolunteerHoursMonthlies table. 
	/// </p>
	/// </summary>
	[System.Serializable]
	public class spU_VtkVolunteerHoursMonthlies : System.MarshalByRefObject, System.IDisposable, IErrorInformation
	{
		/// <summary>
		/// Role. This variable reflects our position in the process 
		/// or program being invoked. 
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		/// <summary>
		/// Filled by the procedure class on an SQL failure and cleared only by Reset, so without a
		/// Reset between runs it can still hold an earlier run's error.
		/// </summary>
		internal System.Data.SqlClient.SqlException sqlException; 
		internal System.Exception otherException;
		private string connectionString;
		private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
		private System.Data.SqlClient.SqlConnection sqlConnection = null;
		/// <summary>
		/// Default command timeout in seconds; the setter never lets it drop to zero or below.
		/// </summary>
		private int commandTimeOut = 30;
		/// <summary>
		/// A value left null here is meant to reach the procedure as DBNull rather than being left
		/// out.
		/// </summary>
		private object _InternalRETURN_VALUE = null;
		private object _InternalId = null;
		private object _InternalVolunteerFK = null;
		private object _InternalStationFK = null;
		private object _InternalOrganizationFK = null;
		private object _InternalServiceAssignmentFK = null;
		private object _InternalScheduleFK = null;
		private object _InternalCalendarMonth = null;
		private object _InternalCalendarYear = null;
		private object _InternalFiscalMonthOrder = null;
		private object _InternalFiscalYear = null;
		private object _InternalHours = null;
		private object _InternalVisits = null;
		private object _InternalVer = null;
		private object _InternalConsiderNull = null;

		/// <summary>
		/// The name of the Stored procedure that this class encapsulates.
		/// </summary>
		public string StoredProcedureName
		{
			// Kept equal to the command text used by the procedure class.
			get{return "spU_VtkVolunteerHoursMonthlies";} 
		}
		/// <summary>
		/// Drops held values and error information. The connection and transaction are not closed,
		/// committed or rolled back here; whoever opened them must still finish them.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		protected void Dispose(bool Disposing)
		{
			if(Disposing)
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

		/// <summary>
		/// The name of the Stored procedure.
		/// </summary>
		public string StoredProcedure
		{
			get{return "spU_VtkVolunteerHoursMonthlies";}
		}
		/// <summary>
		/// Role. This is the place holder for information on who originated 
		/// the error.
		/// </summary>
		public ErrorSourceEnum ErrorSource
		{
			get{return errorSource;}
		}
		/// <summary>
		/// This routine resets all variables to their initial values. 
		/// </summary>
		public void Reset() 
		{
			// Connection string, connection, transaction and timeout are kept, so the object can
			// be refilled and run again; only values and error state go back to their initial
			// values.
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
			_InternalConsiderNull = null;
			// Cleared together with both exceptions, so ErrorSource and the exception properties
			// never disagree after a Reset.
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		} // End reset
		/// <summary>
		/// The transaction the command of this procedure runs in.
		/// <p> 
		/// SqlTransaction class is used to control commit and rollbacks, independently of the SqlConnection 
		/// class which initiated that connection.
		/// </p>
		/// </summary>
		public System.Data.SqlClient.SqlTransaction SqlTransaction
		{
			get{return sqlTransaction;}
			set{sqlTransaction = value;} 
		}  // End property TransactionControl
		/// <summary>
		/// The open connection to use; when not set, a connection is opened from the connection string.
		/// </summary>
		public System.Data.SqlClient.SqlConnection SqlConnection
		{
			get{return sqlConnection;}
			set{sqlConnection = value;} 
		}  // End property SqlConnection
		/// <summary>
		/// The SQL exception raised by the last execution, if any.
		/// </summary>
		public System.Data.SqlClient.SqlException SqlException
		{
			get{return sqlException;}
		}  // End property SqlException
		/// <summary>
		/// Any other exception raised by the last execution.
		/// </summary>
		public System.Exception OtherException
		{
			get{return otherException;}
		}  // End property OtherException
		/// <summary>
		/// The connection string associated with this class
		/// or procedure. If this variable has 
		/// nothing assigned to it, the class will use a default connection 
		/// string routine and retrieve a valid connection string from the 
		/// registry. 
		/// </summary>
		public string ConnectionString
		{
			get{return connectionString;}
			set{connectionString = value;} 
		}  // End property ConnectionString
		/// <summary>
		/// The wrapper by default sets this property to the 30 seconds. 
		/// Increase this property if the time to update exceeds 30 seconds. 
		/// Set this property at design time or in above layers. 
		/// </summary>
		public int CommandTimeOut
		{
			get{return commandTimeOut;}
			set 
			{
				commandTimeOut = value;
				// Zero or negative falls back to the 30-second default, so setting 0 or -5 leaves
				// 30.
				if (commandTimeOut <= 0) commandTimeOut = 30;
			} 
		}  // End property CommandTimeOut
		/// <summary>
		/// Read-only to callers; written through setRETURN_VALUE after execution, and null when the
		/// procedure returned no value.
		/// </summary>
		public object _RETURN_VALUE
		{
			get{return _InternalRETURN_VALUE;} 
		} 
		internal void setRETURN_VALUE(object value) 
		{
	_InternalRETURN_VALUE = value; 
		} 
		/// <summary>
		/// Inputs are held as object and typed only when command parameters are built, so a value
		/// of the wrong type is not rejected here but fails when the command runs.
		/// </summary>
		public object _Id
		{
			get{return _InternalId;} 
			set{_InternalId = value;} 
		} 
		public object _VolunteerFK
		{
			get{return _InternalVolunteerFK;} 
			set{_InternalVolunteerFK = value;} 
		} 
		public object _StationFK
		{
			get{return _InternalStationFK;} 
			set{_InternalStationFK = value;} 
		} 
		public object _OrganizationFK
		{
			get{return _InternalOrganizationFK;} 
			set{_InternalOrganizationFK = value;} 
		} 
		public object _ServiceAssignmentFK
		{
			get{return _InternalServiceAssignmentFK;} 
			set{_InternalServiceAssignmentFK = value;} 
		} 
		public object _ScheduleFK
		{
			get{return _InternalScheduleFK;} 
			set{_InternalScheduleFK = value;} 
		} 
		public object _CalendarMonth
		{
			get{return _InternalCalendarMonth;} 
			set{_InternalCalendarMonth = value;} 
		} 
		public object _CalendarYear
		{
			get{return _InternalCalendarYear;} 
			set{_InternalCalendarYear = value;} 
		} 
		public object _FiscalMonthOrder
		{
			get{return _InternalFiscalMonthOrder;} 
			set{_InternalFiscalMonthOrder = value;} 
		} 
		public object _FiscalYear
		{
			get{return _InternalFiscalYear;} 
			set{_InternalFiscalYear = value;} 
		} 
		public object _Hours
		{
			get{return _InternalHours;} 
			set{_InternalHours = value;} 
		} 
		public object _Visits
		{
			get{return _InternalVisits;} 
			set{_InternalVisits = value;} 
		} 
		public object _Ver
		{
			get{return _InternalVer;} 
			set{_InternalVer = value;} 
		} 
		public object _ConsiderNull
		{
			get{return _InternalConsiderNull;} 
			set{_InternalConsiderNull = value;} 
		} 
	} // End of spU_VtkVolunteerHoursMonthlies class
}
