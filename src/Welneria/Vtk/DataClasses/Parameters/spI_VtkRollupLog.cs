using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters{
	/// <summary>
	/// Parameters class for stored procedure: [spI_VtkRollupLog]
	/// </summary>
	[Serializable()]
	public class spI_VtkRollupLog : System.MarshalByRefObject,IDisposable,IErrorInformation{

		#region Class Members

		#region 'Declarations'
		/// <summary>
		/// Exceptions caught by the executor are stored here rather than thrown. A SqlException and
		/// any other exception are kept in separate fields.
		/// </summary>
		internal SqlException sqlException;
		internal Exception otherException;

		string connectionString;

		/// <summary>
		/// Each parameter value is held as object, so null can stand for "no value". A typed
		/// default such as 0 or false could not carry that meaning.
		/// </summary>
		object _InternalRETURN_VALUE;
		object _InternalId;
		object _InternalRollupRun;
		object _InternalRollupEnd;
		object _InternalClosedMonth;
		object _InternalRegularRowsInserted;
		object _InternalOccasionalRowsInserted;
		object _InternalIsSuccessful;
		object _InternalHistory;
		object _InternalVer;

		#endregion//'Declarations'

		#region 'IDisposable Support'
		public void Dispose(){
			Dispose(true);
			//Take this object off the finalization queue and prevent 
			//finalization code for object for executing a second time
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the managed path clears anything. The finalizer passes false, so it clears nothing.
		/// The connection set through SqlConnection is not cleared here, and nothing in this class
		/// closes it.
		/// </summary>
		protected void Dispose(bool Disposing){
			if(Disposing){
				// Cleanup Local collections and managed resources
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalRollupRun = null;
				_InternalRollupEnd = null;
				_InternalClosedMonth = null;
				_InternalRegularRowsInserted = null;
				_InternalOccasionalRowsInserted = null;
				_InternalIsSuccessful = null;
				_InternalHistory = null;
				_InternalVer = null;
				// Cleanup inLocal collections and managed resources
				sqlException = null;
				otherException = null;
				connectionString = null;
				sqlTransaction = null;
			}
		}//dispose(bool Disposing)

		/// <summary>
		/// This runs only if Dispose was never called, because Dispose suppresses finalization.
		/// </summary>
		~spI_VtkRollupLog(){
			Dispose(false);
		}
		#endregion //'IDisposable Support'

		/// <summary>
		/// The name of the stored procedure
		/// </summary>
		public string StoredProcedure{get{return "spI_VtkRollupLog";}}

		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

		#region IErrorInformation Members

		public string StoredProcedureName{ get{return "spI_VtkRollupLog"; } }

		public ErrorSourceEnum ErrorSource{ get{return errorSource;} }

		/// <summary>
		/// Reset clears every value and the error state so the object can be reused. The
		/// connection, transaction, connection string and timeout keep whatever was set.
		/// </summary>
		public void Reset(){
			// Reset Local collections and managed resources
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalRollupRun = null;
			_InternalRollupEnd = null;
			_InternalClosedMonth = null;
			_InternalRegularRowsInserted = null;
			_InternalOccasionalRowsInserted = null;
			_InternalIsSuccessful = null;
			_InternalHistory = null;
			_InternalVer = null;
			// Reset inLocal collections and managed resources
			errorSource   = ErrorSourceEnum.Err0_NoError;
			sqlException  = null;
			otherException= null;
		}

		#endregion

		SqlTransaction sqlTransaction = null;

		/// <summary>
		/// an existing running transaction object (class SqlTransaction) in which the stored procedure should be executed
		/// </summary>
		public SqlTransaction SqlTransaction{
			set{sqlTransaction = value;}
			get{return sqlTransaction;}
		}

		SqlConnection sqlConnection = null;

		/// <summary>
		/// an existing open connection object (class SqlConnection) that should be used for the connection of the command
		/// </summary>
		public SqlConnection SqlConnection{
			get{return sqlConnection;}
			set{sqlConnection = value;}
		}

		/// <summary>
		/// The SQL Exception in case of an Error - returns null if no exception exists
		/// </summary>
		public SqlException SqlException{ get{ return sqlException; } }

		/// <summary>
		/// Other Exceptions in case of an Error - returns null if no exception exists
		/// </summary>
		public Exception OtherException{ get{ return otherException; } }

		private Int32 commandTimeOut = 30;

		/// <summary>
		/// the database connection string that should be used for the connection of the command
		/// by default the connection string is taken from the registry according to the deployment
		/// </summary>
		public string ConnectionString{
			set{connectionString = value;}
			get{return connectionString;}
		}

		/// <summary>
		/// the command timeout in seconds that the command should use - default is 30 seconds
		/// </summary>
		public Int32 CommandTimeOut{
			get{return commandTimeOut;}
			// Zero or a negative value falls back to 30 seconds, so setting -5 gives 30. A command
			// with no time limit (0 on SqlCommand) therefore cannot be requested through this
			// property.
			set{
				commandTimeOut = value;
				if(commandTimeOut<=0)commandTimeOut = 30;
			}
		}

		#region IN - OUT - RETURN Parameters Definition
		#region _RETURN_VALUE
		/// <summary>
		/// This is read-only from outside. Only code in this assembly sets it, through
		/// setRETURN_VALUE.
		/// </summary>
		public object _RETURN_VALUE{get{return _InternalRETURN_VALUE;}}
		internal void setRETURN_VALUE(object value){_InternalRETURN_VALUE = value;}
		#endregion
		#region _Id
		public object _Id{
			set{ _InternalId = value; }
			get{ return _InternalId; }
		}
		#endregion
		#region _RollupRun
		public object _RollupRun{
			set{ _InternalRollupRun = value; }
			get{ return _InternalRollupRun; }
		}
		#endregion
		#region _RollupEnd
		public object _RollupEnd{
			set{ _InternalRollupEnd = value; }
			get{ return _InternalRollupEnd; }
		}
		#endregion
		#region _ClosedMonth
		public object _ClosedMonth{
			set{ _InternalClosedMonth = value; }
			get{ return _InternalClosedMonth; }
		}
		#endregion
		#region _RegularRowsInserted
		public object _RegularRowsInserted{
			set{ _InternalRegularRowsInserted = value; }
			get{ return _InternalRegularRowsInserted; }
		}
		#endregion
		#region _OccasionalRowsInserted
		public object _OccasionalRowsInserted{
			set{ _InternalOccasionalRowsInserted = value; }
			get{ return _InternalOccasionalRowsInserted; }
		}
		#endregion
		#region _IsSuccessful
		public object _IsSuccessful{
			set{ _InternalIsSuccessful = value; }
			get{ return _InternalIsSuccessful; }
		}
		#endregion
		#region _History
		public object _History{
			set{ _InternalHistory = value; }
			get{ return _InternalHistory; }
		}
		#endregion
		#region _Ver
		public object _Ver{
			set{ _InternalVer = value; }
			get{ return _InternalVer; }
		}
		#endregion
		#endregion
		#endregion
	//EOC
	}
}
