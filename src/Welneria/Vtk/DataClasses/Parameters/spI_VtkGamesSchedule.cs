using System;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace Welneria.Vtk.DataClasses.Parameters
{
	// Welneria.Vtk.DataClasses.Parameters.spI_VtkGamesSchedule
	// Obtained from: spI_VtkGamesSchedule
	
	[Serializable]
	public class spI_VtkGamesSchedule : MarshalByRefObject, System.IDisposable, IErrorInformation 
	{
		/// <summary>
		/// Each failure of Execute is stored in one of these two fields: database errors go in
		/// sqlException and everything else in otherException. Execute does not clear them first,
		/// so Reset is needed between runs.
		/// </summary>
		internal SqlException sqlException;
		internal Exception otherException;

		private string connectionString;

		/// <summary>
		/// Parameter values are held as object so that null means SQL NULL. On the way in null
		/// becomes DBNull.Value, and on the way out DBNull becomes null again.
		/// </summary>
		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalHostStationFk;
		private object _InternalGameTypeFk;
		private object _InternalStartDate;
		private object _InternalEndDate;
		private object _InternalVer;

		/// <summary>
		/// Returns the name associated with this class.
		/// </summary>
		/// <remarks></remarks>
		public string StoredProcedureName
		{
			get
			{
				return "spI_VtkGamesSchedule";
			}
		}
		/// <summary>
		/// Disposes of any outstanding references.
		/// </summary>
		/// <remarks></remarks>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Disposes of any outstanding references.
		/// </summary>
		/// <remarks></remarks>
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				// This only drops references. SqlConnection is left set and open, so its owner
				// still has to dispose it.
				this._InternalRETURN_VALUE = null;
				this._InternalId = null;
				this._InternalHostStationFk = null;
				this._InternalGameTypeFk = null;
				this._InternalStartDate = null;
				this._InternalEndDate = null;
				this._InternalVer = null;
				this.sqlException = null;
				this.otherException = null;
				this.connectionString = null;
				this.sqlTransaction = null;
			}
		}
		/// <summary>
		/// Finalize this object.
		/// </summary>
		/// <remarks></remarks>
		~spI_VtkGamesSchedule()
		{
			// Dispose(false) clears nothing, so finalization releases no state.
			Dispose(false);
		}
		/// <summary>
		/// Returns the name associated with this class.
		/// </summary>
		/// <remarks></remarks>
		public string StoredProcedure
		{
			get
			{
				return "spI_VtkGamesSchedule";
			}
		}
		/// <summary>
		/// Returns the error source.
		/// </summary>
		/// <remarks></remarks>
		public ErrorSourceEnum ErrorSource
		{
			get
			{
				return errorSource;
			}
		}
		/// <summary>
		/// Resets this class to prepare it for reuse.
		/// </summary>
		/// <remarks></remarks>
		public void Reset()
		{
			// Values and error state are cleared, but ConnectionString, SqlConnection,
			// SqlTransaction and CommandTimeOut are kept, so the object can be reused for another
			// schedule row against the same connection.
			this._InternalRETURN_VALUE = null;
			this._InternalId = null;
			this._InternalHostStationFk = null;
			this._InternalGameTypeFk = null;
			this._InternalStartDate = null;
			this._InternalEndDate = null;
			this._InternalVer = null;

			this.errorSource = ErrorSourceEnum.Err0_NoError;
			this.sqlException = null;
			this.otherException = null;
		}
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		/// <summary>
		/// Returns the SqlTransaction associated with this stored procedure.
		/// </summary>
		/// <remarks></remarks>
		private SqlTransaction sqlTransaction = null;
		public SqlTransaction SqlTransaction
		{
			get
			{
				return sqlTransaction;
			}
			set	
			{
				// When this is set, the command joins the transaction and the connection is never
				// closed by the wrapper. The transaction must have been started on the connection
				// the command uses.
				sqlTransaction = value;
			}
		}
		private SqlConnection sqlConnection = null;
		/// <summary>
		/// Returns the SqlConnection associated with this stored procedure.
		/// </summary>
		/// <remarks></remarks>
		public SqlConnection SqlConnection
		{
			get
			{
				return sqlConnection;
			}
			set
			{
				// When this is set, the wrapper uses this connection as it is, ignores
				// ConnectionString and never opens or closes it. It must already be open before
				// Execute.
				sqlConnection = value;
			}
		}
		/// <summary>
		/// Returns the sqlException associated with this stored procedure.
		/// </summary>
		/// <remarks></remarks>
		public SqlException SqlException
		{
			get
			{
				return sqlException;
			}
		}
		/// <summary>
		/// Returns the otherException associated with this stored procedure.
		/// </summary>
		/// <remarks></remarks>
		public Exception OtherException
		{
			get
			{
				return otherException;
			}
		}
		/// <summary>
		/// Returns the Connection String to be used by this stored procedure.
		/// </summary>
		/// <remarks></remarks>
		public string ConnectionString
		{
			get
			{
				return connectionString;
			}
			set	
			{
				connectionString = value;
			}
		}
		private int commandTimeOut = 30;
		/// <summary>
		/// Sets the Command timeout associated with this connection.
		/// </summary>
		/// <remarks></remarks>
		public int CommandTimeOut
		{
			get
			{
				return commandTimeOut;
			}
			set
			{
				// Zero or a negative value is replaced by the 30-second default so that 0, which
				// SqlCommand reads as no time limit, is never used. Setting 0 or -1 leaves 30,
				// while setting 90 keeps 90.
				commandTimeOut = value;
				if(commandTimeOut <=0)
					commandTimeOut = 30;
			}
		}
		/// <summary>
		/// Returns the value of the parameter RETURN_VALUE.
		/// <p>CLR Type: System.Object</p>
		/// <p>Sql Type: int</p>
		/// </summary><remarks>
		/// 		/// <para>
		/// Indirect Access:
		/// 		/// 	obj.Execute();
		/// 		/// 	sql_expression = obj._RETURN_VALUE;
		/// 		/// </para>
		/// </remarks>
		// Access methods
		public object _RETURN_VALUE
		{
			get
			{
				return _InternalRETURN_VALUE;
			}
		}
		internal void setRETURN_VALUE(object value)
		{
			// This is internal so that only the wrapper stores the procedure's return code.
			// Callers read it via _RETURN_VALUE.
			_InternalRETURN_VALUE = value;
		}
		/// <summary>
		/// Returns the value of the parameter Id.
		/// <p>CLR Type: System.Object</p>
		/// <p>Sql Type: int</p>
		/// </summary><remarks>
		/// 		/// <para>
		/// To assign a value to this parameter, use the following syntax:
		/// 		/// 	obj._Id = sql_expression
		/// 		/// 		/// <para>
		/// Indirect Access:
		/// 		/// 	obj.Execute();
		/// 		/// 	sql_expression= obj._Id;
		/// 		/// </para>
		/// </para>
		/// 		/// </remarks>
		public object _Id
		{
			get
			{
				return _InternalId;
			}
			set
			{
				// Id is sent as input/output. After a successful Execute this value is overwritten
				// with the procedure's @Id, or null if that was NULL.
				_InternalId = value;
			}
		}
		/// <summary>
		/// Returns the value of the parameter HostStationFk.
		/// <p>CLR Type: System.Object</p>
		/// <p>Sql Type: int</p>
		/// </summary><remarks>
		/// 		/// <para>
		/// To assign a value to this parameter, use the following syntax:
		/// 		/// 	obj._HostStationFk = sql_expression
		/// 		/// 		/// <para>
		/// Indirect Access:
		/// 		/// 	obj.Execute();
		/// 		/// 	sql_expression= obj._HostStationFk;
		/// 		/// </para>
		/// </para>
		/// 		/// </remarks>
		public object _HostStationFk
		{
			get
			{
				return _InternalHostStationFk;
			}
			set
			{
				_InternalHostStationFk = value;
			}
		}
		/// <summary>
		/// Returns the value of the parameter GameTypeFk.
		/// <p>CLR Type: System.Object</p>
		/// <p>Sql Type: int</p>
		/// </summary><remarks>
		/// 		/// <para>
		/// To assign a value to this parameter, use the following syntax:
		/// 		/// 	obj._GameTypeFk = sql_expression
		/// 		/// 		/// <para>
		/// Indirect Access:
		/// 		/// 	obj.Execute();
		/// 		/// 	sql_expression= obj._GameTypeFk;
		/// 		/// </para>
		/// </para>
		/// 		/// </remarks>
		public object _GameTypeFk
		{
			get
			{
				return _InternalGameTypeFk;
			}
			set
			{
				_InternalGameTypeFk = value;
			}
		}
		/// <summary>
		/// Returns the value of the parameter StartDate.
		/// <p>CLR Type: System.Object</p>
		/// <p>Sql Type: datetime</p>
		/// </summary><remarks>
		/// 		/// <para>
		/// To assign a value to this parameter, use the following syntax:
		/// 		/// 	obj._StartDate = sql_expression
		/// 		/// 		/// <para>
		/// Indirect Access:
		/// 		/// 	obj.Execute();
		/// 		/// 	sql_expression= obj._StartDate;
		/// 		/// </para>
		/// </para>
		/// 		/// </remarks>
		public object _StartDate
		{
			get
			{
				return _InternalStartDate;
			}
			set
			{
				// Any object can be assigned here. The DateTime conversion happens only when the
				// command runs, so a value of the wrong type shows up as a failed Execute with
				// OtherException set, not as an error at this point.
				_InternalStartDate = value;
			}
		}
		/// <summary>
		/// Returns the value of the parameter EndDate.
		/// <p>CLR Type: System.Object</p>
		/// <p>Sql Type: datetime</p>
		/// </summary><remarks>
		/// 		/// <para>
		/// To assign a value to this parameter, use the following syntax:
		/// 		/// 	obj._EndDate = sql_expression
		/// 		/// 		/// <para>
		/// Indirect Access:
		/// 		/// 	obj.Execute();
		/// 		/// 	sql_expression= obj._EndDate;
		/// 		/// </para>
		/// </para>
		/// 		/// </remarks>
		public object _EndDate
		{
			get
			{
				return _InternalEndDate;
			}
			set
			{
				// This is input only, so Execute never changes it, and the same applies to
				// HostStationFk and GameTypeFk.
				_InternalEndDate = value;
			}
		}
		/// <summary>
		/// Returns the value of the parameter Ver.
		/// <p>CLR Type: System.Object</p>
		/// <p>Sql Type: int</p>
		/// </summary><remarks>
		/// 		/// <para>
		/// To assign a value to this parameter, use the following syntax:
		/// 		/// 	obj._Ver = sql_expression
		/// 		/// 		/// <para>
		/// Indirect Access:
		/// 		/// 	obj.Execute();
		/// 		/// 	sql_expression= obj._Ver;
		/// 		/// </para>
		/// </para>
		/// 		/// </remarks>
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
