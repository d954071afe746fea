using System;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses.Parameters
{
	/// <summary>
	/// The spD_VtkRollupLog class holds the parameters for 
	/// the spD_VtkRollupLog sp
	/// This class supports the MarshalByRef scenario.
	/// </summary>
	[Serializable()]
	public class spD_VtkRollupLog : System.MarshalByRefObject, 
											System.IDisposable,
											IErrorInformation {

		/// <summary>
		/// Filled by the StoredProcedures class of the same name when a step of Execute fails. They
		/// stay set until Reset or Dispose clears them.
		/// </summary>
		internal SqlException sqlException;
		internal Exception	otherException;

		private string connectionString;

		public string StoredProcedureName {
			 get{ return "spD_VtkRollupLog"; }
		}


		private object 									_InternalRETURN_VALUE;

		private object 									_InternalId;
		private object 									_InternalVer;

		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposing false clears nothing. Only the values, exceptions, connection string and
		/// transaction are dropped; the connection reference and timeout are kept.
		/// </summary>
		protected void									Dispose(bool Disposing) {
			// if this was an explicit call.
			if(Disposing) {
				// clean up any class data.
				_InternalRETURN_VALUE = null;

				_InternalId=null;
				_InternalVer=null;
				// clean up member components
				sqlException = null;
				otherException = null;
				connectionString = null;
				sqlTransaction=null;
			}
		}
		protected void Finalize() {
			Dispose(false);
		}

		/// <summary>
		/// The natural name of the SQL Server TSQL procedure
		/// </summary>
		public string StoredProcedure {
			get { return "spD_VtkRollupLog"; }
		}

		/// <summary>
		/// Holds the stage Execute had reached when it failed. It returns to Err0_NoError only
		/// after a fully successful run.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

		public ErrorSourceEnum ErrorSource {
			get { return errorSource; }
		}

		/// <summary>
		/// Clears the values, the return value and the error state but keeps the connection,
		/// transaction, connection string and timeout, so the same object can run again with new
		/// values.
		/// </summary>
		public void Reset() {
			// Reset return value
			_InternalRETURN_VALUE = null;

			// Reset input/output parameters.
			_InternalId = null;
			_InternalVer = null;

			// Reset status indicators.
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}

		/// <summary>
		/// Same as Command.Transaction
		/// </summary>
		private SqlTransaction							sqlTransaction = null;
		public SqlTransaction							SqlTransaction {
			get {
				return sqlTransaction;
			}
			set {
				sqlTransaction=value;
			}
		}

		/// <summary>
		/// If this parameter object is being used in conjunction with
		/// a sqlConnection (such as in an inherited method, then null or
		/// a valid connection must be placed here before the execute method
		/// is called.  If no sqlConnection object is provided, then this class
		/// will create and manage the connection.
		/// </summary>
		private SqlConnection							sqlConnection = null;
		public SqlConnection							SqlConnection {
			get {
				return sqlConnection;
			}
			set {
				sqlConnection=value;
			}
		}


		/// <summary>
		/// If there was a problem at the sql server, this will hold the exception.
		/// </summary>
		public SqlException SqlException {
			get { return sqlException; }
		}

		/// <summary>
		/// If there was another problem, this will hold the exception
		/// </summary>
		public Exception OtherException {
			get { return otherException; }
		}

		/// <summary>
		/// In the event you want to override the connection string defaults,
		/// you can populate this item with the needed connection string.
		/// If it is left blank, the default connection string of the
		/// stored procedure class is used, and if still nothing, the one
		/// stored in the registry.
		/// </summary>
		public string ConnectionString {	
			get {
				return connectionString;
			}
			set {
				connectionString = value;
			}
		}

		/// <summary>
		/// The number of seconds allowable for command execution
		/// </summary>
		private int										commandTimeOut = 30;

		public int CommandTimeOut {
			get {
				return commandTimeOut;
			}
			set {
				commandTimeOut = value;
				// Zero or a negative value falls back to 30 seconds, so 0 never reaches
				// SqlCommand, where it would mean no time limit. For example, setting -5 stores
				// 30.
				if(commandTimeOut <= 0) {
					commandTimeOut = 30;
				}
			}
		}

		/// <summary>
		/// Return value
		/// </summary>
		public object _RETURN_VALUE {	
			// Read-only from outside. Null means no value was retrieved or the procedure returned
			// SQL NULL.
			get {
				return _InternalRETURN_VALUE;
			}
		}

		internal void setRETURN_VALUE(object value) {
			_InternalRETURN_VALUE = value;
		}

		/// <summary>
		/// Id is an [in] type parameter
		/// </summary>
		public object _Id {	
			// Null is sent to the procedure as DBNull.
			get {
				return _InternalId;
			} 
			set {
				_InternalId = value;
			}
		}

		/// <summary>
		/// Ver is an [in] type parameter
		/// </summary>
		public object _Ver {	
			get {
				return _InternalVer;
			} 
			set {
				_InternalVer = value;
			}
		}

	}
}
