/*
 * Carries the inputs, return value and error state for one call to the spU_VtkHolidays stored
 * procedure. The executor class of the same name reads the connection settings and every input
 * from it, and sends each null input as DBNull. It writes back the return value, the failing stage
 * and any exception through the internal members. Reset clears values and errors so the same
 * object can be used for another call.
 */
#region Locals

using System;
using System.Data.SqlClient;

#endregion

namespace Welneria.Vtk.DataClasses.Parameters
{
	/// <summary>
	/// <para>
	///   Parameters object for Stored procedure <b>spU_VtkHolidays</b>.
	/// </para>
	/// <para>Last time generated 11/5/2013 2:46:26 PM</para>
	/// </summary>

	[Serializable]
	public class spU_VtkHolidays : System.MarshalByRefObject, IDisposable, IErrorInformation
	{
		#region Data members

		/// <summary>
		/// Set by the executor before each stage, so a failure leaves the stage it happened in; it
		/// goes back to Err0_NoError only when the whole call succeeds.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		internal SqlException sqlException;
		internal Exception otherException;
		/// <summary>
		/// If SqlConnection is set, the executor builds its command on it and never opens or closes
		/// it. Otherwise the executor opens its own connection and closes it afterwards unless a
		/// transaction is set.
		/// </summary>
		private SqlTransaction sqlTransaction = null;
		private SqlConnection sqlConnection = null;
		private string connectionString = null;
		private int commandTimeOut = 30;

		//Declare the variables to hold the values.
		private object _InternalRETURN_VALUE;

		private object _InternalId;

		private object _InternalObservanceDate;

		private object _InternalHolidayName;

		private object _InternalIsFederalHoliday;

		private object _InternalVer;

		private object _InternalConsiderNull;

		#endregion

		public string StoredProcedureName
		{
			get { return "spU_VtkHolidays"; }
		}

		#region Dispose

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose(true) clears values, errors, the connection string and the transaction, but not
		/// sqlConnection, which this method neither clears nor closes.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				_InternalRETURN_VALUE = null;

				_InternalId = null;

				_InternalObservanceDate = null;

				_InternalHolidayName = null;

				_InternalIsFederalHoliday = null;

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
		/// Name of the stored procedure this object is going to use/is using.
		/// </summary>
		public string StoredProcedure
		{
			get { return "spU_VtkHolidays"; }
		}

		#endregion

		#region Implementation of IErrorInformation
		public ErrorSourceEnum ErrorSource
		{
			get { return errorSource; }
		}

		/// <summary>
		/// Unlike Dispose, this also returns errorSource to Err0_NoError, and it keeps the
		/// connection string, connection and transaction for the next call.
		/// </summary>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;

			_InternalObservanceDate = null;

			_InternalHolidayName = null;

			_InternalIsFederalHoliday = null;

			_InternalVer = null;

			_InternalConsiderNull = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}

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
			set
			{
				commandTimeOut = value;
				// Example: 0 or -5 stores 30; 120 stores 120.
				if (commandTimeOut <= 0) commandTimeOut = 30;
			}
		}

		#endregion

		#region Implementation of Input Parameters

		public object _RETURN_VALUE
		{
			get { return _InternalRETURN_VALUE; }
		}

		/// <summary>
		/// The executor stores the procedure's return value here after the query, or null if it
		/// came back as DBNull.
		/// </summary>
		internal void setRETURN_VALUE(object value)
		{
			_InternalRETURN_VALUE = value;
		}

		public object _Id
		{
			get { return _InternalId; }
			set { _InternalId = value; }
		}

		public object _ObservanceDate
		{
			get { return _InternalObservanceDate; }
			set { _InternalObservanceDate = value; }
		}

		public object _HolidayName
		{
			get { return _InternalHolidayName; }
			set { _InternalHolidayName = value; }
		}

		public object _IsFederalHoliday
		{
			get { return _InternalIsFederalHoliday; }
			set { _InternalIsFederalHoliday = value; }
		}

		public object _Ver
		{
			get { return _InternalVer; }
			set { _InternalVer = value; }
		}

		public object _ConsiderNull
		{
			get { return _InternalConsiderNull; }
			set { _InternalConsiderNull = value; }
		}

		#endregion
	}
}
