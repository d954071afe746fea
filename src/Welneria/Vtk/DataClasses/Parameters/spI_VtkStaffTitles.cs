using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters{
	/// <summary>
	/// Parameters class for stored procedure: [spI_VtkStaffTitles]
	/// </summary>
	[Serializable()]
	public class spI_VtkStaffTitles : System.MarshalByRefObject,IDisposable,IErrorInformation{

		#region Class Members

		#region 'Declarations'
		internal SqlException sqlException;
		internal Exception otherException;

		string connectionString;

		/// <summary>
		/// Values are untyped so that null can mean "not given". The executor sends null as a
		/// database NULL.
		/// </summary>
		object _InternalRETURN_VALUE;
		object _InternalId;
		object _InternalTitle;
		object _InternalIsVolChiefSupervisor;
		object _InternalDescription;
		object _InternalScope;
		object _InternalInstitutionFK;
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
		/// The finalizer calls this with false, which clears nothing. The SqlConnection property is
		/// never cleared or closed by this class.
		/// </summary>
		protected void Dispose(bool Disposing){
			if(Disposing){
				// Cleanup Local collections and managed resources
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalTitle = null;
				_InternalIsVolChiefSupervisor = null;
				_InternalDescription = null;
				_InternalScope = null;
				_InternalInstitutionFK = null;
				_InternalVer = null;
				// Cleanup inLocal collections and managed resources
				sqlException = null;
				otherException = null;
				connectionString = null;
				sqlTransaction = null;
			}
		}//dispose(bool Disposing)

		~spI_VtkStaffTitles(){
			Dispose(false);
		}
		#endregion //'IDisposable Support'

		/// <summary>
		/// The name of the stored procedure
		/// </summary>
		public string StoredProcedure{get{return "spI_VtkStaffTitles";}}

		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

		#region IErrorInformation Members

		public string StoredProcedureName{ get{return "spI_VtkStaffTitles"; } }

		public ErrorSourceEnum ErrorSource{ get{return errorSource;} }

		/// <summary>
		/// Call this between runs. Execute does not clear exceptions or the _Id left by an earlier
		/// run. Connection, transaction, connection string and timeout are kept.
		/// </summary>
		public void Reset(){
			// Reset Local collections and managed resources
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalTitle = null;
			_InternalIsVolChiefSupervisor = null;
			_InternalDescription = null;
			_InternalScope = null;
			_InternalInstitutionFK = null;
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
			set{
				commandTimeOut = value;
				// Zero or a negative value falls back to 30 seconds, for example -1 gives 30. The
				// SqlCommand value 0, meaning no limit, cannot be reached.
				if(commandTimeOut<=0)commandTimeOut = 30;
			}
		}

		#region IN - OUT - RETURN Parameters Definition
		#region _RETURN_VALUE
		/// <summary>
		/// The executor fills this after the call, and a NULL from the database becomes null.
		/// </summary>
		public object _RETURN_VALUE{get{return _InternalRETURN_VALUE;}}
		internal void setRETURN_VALUE(object value){_InternalRETURN_VALUE = value;}
		#endregion
		#region _Id
		/// <summary>
		/// _Id is sent in and then overwritten with the value the procedure hands back. A returned
		/// NULL makes it null, so an _Id from an earlier run is reused as input unless it is reset.
		/// </summary>
		public object _Id{
			set{ _InternalId = value; }
			get{ return _InternalId; }
		}
		#endregion
		#region _Title
		public object _Title{
			set{ _InternalTitle = value; }
			get{ return _InternalTitle; }
		}
		#endregion
		#region _IsVolChiefSupervisor
		public object _IsVolChiefSupervisor{
			set{ _InternalIsVolChiefSupervisor = value; }
			get{ return _InternalIsVolChiefSupervisor; }
		}
		#endregion
		#region _Description
		public object _Description{
			set{ _InternalDescription = value; }
			get{ return _InternalDescription; }
		}
		#endregion
		#region _Scope
		public object _Scope{
			set{ _InternalScope = value; }
			get{ return _InternalScope; }
		}
		#endregion
		#region _InstitutionFK
		public object _InstitutionFK{
			set{ _InternalInstitutionFK = value; }
			get{ return _InternalInstitutionFK; }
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
