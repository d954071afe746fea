/*
 * Holds the arguments, return value and error state for one call of spU_VtkGamesSchedule, along
 * with the connection settings that call uses. The StoredProcedures executor turns each
 * Object-typed property into a SQL parameter, sending DBNull where a property is null, and writes
 * back the integer return code and any failure details. The error fields are internal, so only
 * assembly code sets them, while callers read ErrorSource, SqlException and OtherException. Reset
 * clears values and errors for reuse, and Dispose also drops the connection string and
 * transaction.
 */
using System;
using System.Data.SqlClient;
namespace Welneria.Vtk.DataClasses.Parameters
{
	[Serializable]
	public class spU_VtkGamesSchedule: MarshalByRefObject, IDisposable, IErrorInformation {
		public string StoredProcedureName
		{
			get 
			{
				return "spU_VtkGamesSchedule";
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected void Dispose(bool Disposing)
		{
			if (Disposing) {
				this._InternalRETURN_VALUE = null;
				this._InternalId = null;
				this._InternalHostStationFk = null;
				this._InternalGameTypeFk = null;
				this._InternalStartDate = null;
				this._InternalEndDate = null;
				this._InternalVer = null;
				this._InternalConsiderNull = null;
				this.sqlException = null;
				this.otherException = null;
				this.connectionString = null;
				this.sqlTransaction = null;
			}
		}

		protected void Finalize()
		{
			this.Dispose(false);
		}

		public string StoredProcedure
		{
			get
			{
				return "spU_VtkGamesSchedule";
			}
		}
		internal ErrorSourceEnum errorSource=ErrorSourceEnum.Err0_NoError;
		public ErrorSourceEnum ErrorSource
		{
			get {return errorSource;}
		}
		/// <summary>
		/// Leaves SqlConnection, SqlTransaction, ConnectionString and CommandTimeOut unchanged, so
		/// the object can run again with new values on the same settings.
		/// </summary>
		public void Reset()
		{
			this._InternalRETURN_VALUE = null;
			this._InternalId = null;
			this._InternalHostStationFk = null;
			this._InternalGameTypeFk = null;
			this._InternalStartDate = null;
			this._InternalEndDate = null;
			this._InternalVer = null;
			this._InternalConsiderNull = null;
			this.errorSource = ErrorSourceEnum.Err0_NoError;
			this.sqlException = null;
			this.otherException = null;
		}
		/// <summary>
		/// Copied onto the command, and while it is non-null the executor does not close the
		/// connection it used.
		/// </summary>
		private SqlTransaction sqlTransaction=null;
		public SqlTransaction SqlTransaction
		{
			get {return this.sqlTransaction;}
			set {this.sqlTransaction = value;}
		}
		/// <summary>
		/// A supplied connection is used as it is and must already be open for ExecuteNonQuery to
		/// succeed; the executor never closes it.
		/// </summary>
		private SqlConnection sqlConnection=null;
		public SqlConnection SqlConnection
		{
			get {return this.sqlConnection;}
			set {this.sqlConnection = value;}
		}
		internal SqlException sqlException;
		public SqlException SqlException
		{
			get {return this.sqlException;}
		}
		internal Exception otherException;
		public Exception OtherException
		{
			get {return this.otherException;}
		}
		private string connectionString="";
		public string ConnectionString
		{
			get {return this.connectionString;}
			set {this.connectionString = value;}
		}
		private int commandTimeOut=30;
		public int CommandTimeOut
		{
			get { return this.commandTimeOut; }
			set
			{
				this.commandTimeOut = value;
				// Non-positive input resets to 30, so assigning 0 stores 30.
				if (this.commandTimeOut <= 0) this.commandTimeOut = 30;
			}
		}
		private Object _InternalRETURN_VALUE;
		public Object _RETURN_VALUE
		{
			get { return this._InternalRETURN_VALUE; }
		}
		internal void setRETURN_VALUE(object value)
		{
			this._InternalRETURN_VALUE = value;
		}
		private Object _InternalId;
		public Object _Id
		{
			get { return this._InternalId; }
			set { this._InternalId = value; }
		}
		private Object _InternalHostStationFk;
		public Object _HostStationFk
		{
			get { return this._InternalHostStationFk; }
			set { this._InternalHostStationFk = value; }
		}
		private Object _InternalGameTypeFk;
		public Object _GameTypeFk
		{
			get { return this._InternalGameTypeFk; }
			set { this._InternalGameTypeFk = value; }
		}
		private Object _InternalStartDate;
		public Object _StartDate
		{
			get { return this._InternalStartDate; }
			set { this._InternalStartDate = value; }
		}
		private Object _InternalEndDate;
		public Object _EndDate
		{
			get { return this._InternalEndDate; }
			set { this._InternalEndDate = value; }
		}
		private Object _InternalVer;
		public Object _Ver
		{
			get { return this._InternalVer; }
			set { this._InternalVer = value; }
		}
		private Object _InternalConsiderNull;
		public Object _ConsiderNull
		{
			get { return this._InternalConsiderNull; }
			set { this._InternalConsiderNull = value; }
		}
	}
}
