/*
 * Holds the parameter values, connection settings and error state for one call of the
 * spI_VtkVolunteerScheduleWorkdays stored procedure. Each value is kept as an untyped object, with
 * null for a value that was never set. _RETURN_VALUE can only be read by callers; it, errorSource
 * and the two exception fields are written from inside the assembly. Reset restores values and
 * error state but keeps the connection settings, so one instance can serve several calls.
 */
using System;
using System.Data.SqlClient;


namespace Welneria.Vtk.DataClasses.Parameters
{
    [Serializable]
	public class spI_VtkVolunteerScheduleWorkdays : MarshalByRefObject, IDisposable, IErrorInformation
    {
		#region Internal Property storage
		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalCode;
		private object _InternalDays;
		private object _InternalAppearsAs;
		private object _InternalVer;
		#endregion

		/// <summary>
		/// Internal so code in the same assembly can record a failure here; the public SqlException
		/// and OtherException properties are read-only views of these two fields.
		/// </summary>
		internal System.Data.SqlClient.SqlException sqlException;  
		internal System.Exception otherException;

        /// <summary>
        /// Returns the same literal as StoredProcedure, so a rename has to change both properties
        /// together.
        /// </summary>
        public string StoredProcedureName
		{	
			get 
			{
				return "spI_VtkVolunteerScheduleWorkdays";
			}
		}


        #region IDisposable Members
	
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// All clearing happens only when Disposing is true; Dispose(false), as called from
		/// Finalize, touches nothing. sqlConnection is not cleared, so a connection the caller
		/// assigned is left as it was and remains the caller's to close.
		/// </summary>
		protected void Dispose(Boolean Disposing)
		{
			if (Disposing)
			{
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalCode = null;
				_InternalDays = null;
				_InternalAppearsAs = null;
				_InternalVer = null;
				sqlException = null;
				otherException = null;
				connectionString = null;
				sqlTransaction = null;
				// No managed object to release.
			}
			// No unmanaged resource to release.
		}

		protected void Finalize()
		{
			Dispose(false);
		}
		
		#endregion


		#region Implementing IErrorInformation

		public string StoredProcedure
		{
			get{return "spI_VtkVolunteerScheduleWorkdays";}
		}

		public ErrorSourceEnum ErrorSource
		{
			get{return this.errorSource;}
		}

		/// <summary>
		/// Unlike Dispose, this keeps connectionString, sqlTransaction, sqlConnection and
		/// commandTimeOut, and puts errorSource back to Err0_NoError.
		/// </summary>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalCode = null;
			_InternalDays = null;
			_InternalAppearsAs = null;
			_InternalVer = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}
		#endregion

		#region Properties

		#region Query Execution Members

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


		public string ConnectionString
		{
			get
			{
				return this.connectionString;
			}
			set
			{
				this.connectionString = value;
			}
		}

		public int CommandTimeOut
		{
			get
			{
				return this.commandTimeOut;
			}
			set
			{
				this.commandTimeOut = value;

				// Zero or below falls back to 30 seconds, so 0 cannot be requested: setting 0 or
				// -5 stores 30, while 120 stays 120.
				if(this.commandTimeOut <= 0)
					this.commandTimeOut = 30;
			}
		}

		#endregion

		#region Parameters

		public object _RETURN_VALUE
		{
			get
			{
				return _InternalRETURN_VALUE;
			}
		}

		/// <summary>
		/// Internal, so only code in this assembly can set the return value; callers read it
		/// through the get-only _RETURN_VALUE.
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

		public object _Code
		{
			get
			{
				return _InternalCode;
			}
			set
			{
				_InternalCode = value;
			}
		}

		public object _Days
		{
			get
			{
				return _InternalDays;
			}
			set
			{
				_InternalDays = value;
			}
		}

		public object _AppearsAs
		{
			get
			{
				return _InternalAppearsAs;
			}
			set
			{
				_InternalAppearsAs = value;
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

		#endregion
		#endregion

		#region Internal variable
		/// <summary>
		/// Starts at Err0_NoError; ErrorSource exposes it and Reset restores it.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		private string connectionString = "";
		private SqlTransaction sqlTransaction = null;
		private SqlConnection sqlConnection = null;
		private int  commandTimeOut=30;
		#endregion

    }//public class spI_VtkVolunteerScheduleWorkdays
}//namespace Welneria.Vtk.DataClasses.Parameters
