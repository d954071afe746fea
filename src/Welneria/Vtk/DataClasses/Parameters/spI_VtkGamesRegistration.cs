/*
 * Carries the inputs, the output and the error state for one call of spI_VtkGamesRegistration,
 * which the matching StoredProcedures class executes. The caller fills the twelve value properties
 * from _Id to _Ver and gives a connection string or an open SqlConnection, then passes the object
 * to Execute. Execute reads every value, maps null to SQL NULL, and records its current stage in
 * errorSource and any exception in sqlException or otherException. Of the values, only _Id and
 * _RETURN_VALUE are written back.
 */
using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
	/// <summary>
	/// Description of spI_VtkGamesRegistration.
	/// </summary>
	[Serializable()]
	public class spI_VtkGamesRegistration : MarshalByRefObject, IDisposable, IErrorInformation
	{
		public string StoredProcedureName
		{
			get
			{
				return "spI_VtkGamesRegistration";
			}
		}

		/// <summary>
		/// Execute fills this and otherException but never clears them, so a leftover exception
		/// from an earlier call can sit beside a later success until Reset is called.
		/// </summary>
		internal System.Data.SqlClient.SqlException sqlException;
		internal System.Exception otherException;
		private string connectionString;
		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalVolunteerStationProfilesFK;
		private object _InternalVAEmployeeStatusFK;
		private object _InternalGameScheduleFK;
		private object _InternalShirtSizeFK;
		private object _InternalTransportationStatus;
		private object _InternalTransportationStation;
		private object _InternalLodgingCode;
		private object _InternalFirstTimeParticipant;
		private object _InternalStartDate;
		private object _InternalEndDate;
		private object _InternalVer;

		public void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Clears the twelve value fields, the return value, both exceptions, the connection string
		/// and the transaction reference. It leaves sqlConnection set and does not close or dispose
		/// anything.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalVolunteerStationProfilesFK = null;
				_InternalVAEmployeeStatusFK = null;
				_InternalGameScheduleFK = null;
				_InternalShirtSizeFK = null;
				_InternalTransportationStatus = null;
				_InternalTransportationStation = null;
				_InternalLodgingCode = null;
				_InternalFirstTimeParticipant = null;
				_InternalStartDate = null;
				_InternalEndDate = null;
				_InternalVer = null;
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

		public string StoredProcedure
		{
			get
			{
				return "spI_VtkGamesRegistration";
			}
		}

		public ErrorSourceEnum ErrorSource
		{
			get
			{
				return this.errorSource;
			}
		}
        
		/// <summary>
		/// Clears values and error state while keeping the connection string, connection,
		/// transaction and timeout, so one instance can serve several registrations in a row.
		/// </summary>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalVolunteerStationProfilesFK = null;
			_InternalVAEmployeeStatusFK = null;
			_InternalGameScheduleFK = null;
			_InternalShirtSizeFK = null;
			_InternalTransportationStatus = null;
			_InternalTransportationStation = null;
			_InternalLodgingCode = null;
			_InternalFirstTimeParticipant = null;
			_InternalStartDate = null;
			_InternalEndDate = null;
			_InternalVer = null;
			this.errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}
		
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
		
		public SqlException SqlException
		{
			get
			{
				return this.sqlException;
			}
		}

		public Exception OtherException
		{
			get
			{
				return this.otherException;
			}
		}

		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		private SqlTransaction sqlTransaction = null;
		private SqlConnection sqlConnection = null;
		public string ConnectionString
		{
			get
			{
				return connectionString;
			}
			set
			{
				connectionString=value;
			}
		}

		private int commandTimeOut = 30;

		public int CommandTimeOut
		{
			get
			{
				return commandTimeOut;
			}
			set
			{
				commandTimeOut = value;
				// Non-positive timeouts revert to 30, so 0 becomes 30 and 90 remains 90.
				if (commandTimeOut <=  0 ) commandTimeOut = 30;
			}
		}


		public object _RETURN_VALUE
		{
			get
			{
				return _InternalRETURN_VALUE;
			}
		}

		/// <summary>
		/// The executor's RetrieveParameters calls this after the procedure runs, with null in
		/// place of DBNull.
		/// </summary>
		internal void setRETURN_VALUE(object value)
		{
			_InternalRETURN_VALUE = value;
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

		public object _VolunteerStationProfilesFK
		{
			get
			{
				return _InternalVolunteerStationProfilesFK;
			}
			set
			{
				_InternalVolunteerStationProfilesFK = value;
			}
		}

		public object _VAEmployeeStatusFK
		{
			get
			{
				return _InternalVAEmployeeStatusFK;
			}
			set
			{
				_InternalVAEmployeeStatusFK = value;
			}
		}

		public object _GameScheduleFK
		{
			get
			{
				return _InternalGameScheduleFK;
			}
			set
			{
				_InternalGameScheduleFK = value;
			}
		}

		public object _ShirtSizeFK
		{
			get
			{
				return _InternalShirtSizeFK;
			}
			set
			{
				_InternalShirtSizeFK = value;
			}
		}

		/// <summary>
		/// This is sent as a Bit, so a value such as true goes out as 1. The same applies to
		/// _FirstTimeParticipant.
		/// </summary>
		public object _TransportationStatus
		{
			get
			{
				return _InternalTransportationStatus;
			}
			set
			{
				_InternalTransportationStatus = value;
			}
		}

		/// <summary>
		/// This is sent as VarChar with Size 4, which cuts a longer input string to its first four
		/// characters, for example "ABCDE" is sent as "ABCD".
		/// </summary>
		public object _TransportationStation
		{
			get
			{
				return _InternalTransportationStation;
			}
			set
			{
				_InternalTransportationStation = value;
			}
		}

		/// <summary>
		/// This is sent as VarChar with Size 50.
		/// </summary>
		public object _LodgingCode
		{
			get
			{
				return _InternalLodgingCode;
			}
			set
			{
				_InternalLodgingCode = value;
			}
		}

		public object _FirstTimeParticipant
		{
			get
			{
				return _InternalFirstTimeParticipant;
			}
			set
			{
				_InternalFirstTimeParticipant = value;
			}
		}

		/// <summary>
		/// This and _EndDate are sent as SmallDateTime, so the server rounds them to the minute and
		/// rejects values outside that type's range when the procedure executes.
		/// </summary>
		public object _StartDate
		{
			get
			{
				return _InternalStartDate;
			}
			set
			{
				_InternalStartDate = value;
			}
		}

		public object _EndDate
		{
			get
			{
				return _InternalEndDate;
			}
			set
			{
				_InternalEndDate = value;
			}
		}

		/// <summary>
		/// This is sent as an input-only Int and is not read back after the call.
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
	}
}
