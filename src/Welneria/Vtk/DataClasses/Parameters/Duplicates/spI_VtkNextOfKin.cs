/*
 * Holds the argument values, outcome and connection settings for one call of the spI_VtkNextOfKin
 * stored procedure. A caller fills the underscore-prefixed properties and, optionally, a
 * connection, transaction, connection string and timeout, then passes the object to the
 * StoredProcedures class of the same name. Its Execute records the stage reached in errorSource,
 * stores any caught exception in sqlException or otherException, and writes back the return value
 * and @Id. Reset clears the values and error state between calls while keeping the connection
 * settings.
 */
using System;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses.Parameters
{
	[Serializable]
	public class spI_VtkNextOfKin : MarshalByRefObject,IDisposable,IErrorInformation
	{
		/// <summary>
		/// Every value field is typed object so that null can mean "send SQL NULL"; Execute turns a
		/// null field into DBNull.Value rather than leaving the parameter out.
		/// </summary>
		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalVolunteerFK;
		private object _InternalKinsName;
		private object _InternalRelationship;
		private object _InternalTelephone;
		private object _InternalAlternateTelephone;
		private object _InternalVer;

		public string StoredProcedureName
		{
			get { return "spI_VtkNextOfKin"; }
		}

		public void  Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Clears the argument values, errors, connection string and transaction, but leaves the
		/// SqlConnection reference, the timeout and errorSource as they were.
		/// </summary>
		protected void  Dispose( bool Disposing)
		{
			if(Disposing)
			{
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalVolunteerFK = null;
				_InternalKinsName = null;
				_InternalRelationship = null;
				_InternalTelephone = null;
				_InternalAlternateTelephone = null;
				_InternalVer = null;
				sqlException = null;
				otherException = null;
				this.connectionString = null;
				this.sqlTransaction = null;
			}
		}
		protected void  Finalize()
		{
			Dispose(false);
		}
		
		public string StoredProcedure
		{
			get { return "spI_VtkNextOfKin"; }
		}
		public ErrorSourceEnum ErrorSource
		{
			get { return errorSource; }
		}
		internal ErrorSourceEnum errorSource= ErrorSourceEnum.Err0_NoError;
		
		/// <summary>
		/// Keeps sqlConnection, sqlTransaction, connectionString and commandTimeOut, so the same
		/// object can be refilled and executed again with the same connection settings; Execute
		/// itself never clears the stored exceptions, so only this method or Dispose does.
		/// </summary>
		public void  Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalVolunteerFK = null;
			_InternalKinsName = null;
			_InternalRelationship = null;
			_InternalTelephone = null;
			_InternalAlternateTelephone = null;
			_InternalVer = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}
		
		private SqlTransaction sqlTransaction= null;
		private SqlConnection sqlConnection= null;
		private int commandTimeOut= 30;
		internal SqlException sqlException;
		internal Exception otherException;
		private string connectionString;
		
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
		public SqlException SqlException
		{
			get { return this.sqlException; }
		}
		public Exception OtherException
		{
			get { return this.otherException; }
		}
		public string ConnectionString
		{
			get
			{
				return connectionString;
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
				return commandTimeOut;
			}
			// Any value of zero or less falls back to 30 seconds: setting 0 or -5 gives 30,
			// setting 60 keeps 60.
			set
			{
				commandTimeOut = value;
				if(commandTimeOut <= 0)
					commandTimeOut = 30;
			}
		}
		/// <summary>
		/// Read-only to callers; only setRETURN_VALUE writes it, which the retrieval step of
		/// Execute calls with the procedure's integer return code, or with null when that came back
		/// as DBNull.
		/// </summary>
		public object _RETURN_VALUE
		{
			get { return _InternalRETURN_VALUE; }
		}
		internal void setRETURN_VALUE(object value)
		{
			this._InternalRETURN_VALUE = value;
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
		public object _VolunteerFK
		{
			get
			{
				return _InternalVolunteerFK;
			}
			set
			{
				_InternalVolunteerFK = value;
			}
		}
		public object _KinsName
		{
			get
			{
				return _InternalKinsName;
			}
			set
			{
				_InternalKinsName = value;
			}
		}
		public object _Relationship
		{
			get
			{
				return _InternalRelationship;
			}
			set
			{
				_InternalRelationship = value;
			}
		}
		public object _Telephone
		{
			get
			{
				return _InternalTelephone;
			}
			set
			{
				_InternalTelephone = value;
			}
		}
		public object _AlternateTelephone
		{
			get
			{
				return _InternalAlternateTelephone;
			}
			set
			{
				_InternalAlternateTelephone = value;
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
	}
}
