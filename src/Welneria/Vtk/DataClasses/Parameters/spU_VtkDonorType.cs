using System;
using System.Data.SqlClient;

#if ClickOnce
using System.Security.Permissions;
[assembly: SecurityPermission(SecurityAction.RequestMinimum,
				  Execution = true)]
#endif
namespace Welneria.Vtk.DataClasses.Parameters
{
	[Serializable()]
	public class spU_VtkDonorType: MarshalByRefObject, IDisposable,IErrorInformation
	{

		internal SqlException sqlException;
		internal Exception otherException;

		private string connectionString;

		private object _InternalRETURN_VALUE;
		private object _InternalID;
		private object _InternalDonorType;
		private object _InternalVer;
		private object _InternalConsiderNull;
#region Constructor and Destructor
		public string StoredProcedureName
		{ get{return(@"spU_VtkDonorType");} }

		#region Dispose Methods

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		protected void Dispose(bool Disposing)
		{
			if ( Disposing )
			{
				_InternalRETURN_VALUE = null;
				_InternalID = null;
				_InternalDonorType = null;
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
			this.Dispose(false); 
		}
		#endregion

#endregion

		#region Common


		public string StoredProcedure { get {return("spU_VtkDonorType");}}

		#region Error Handling
		internal ErrorSourceEnum	errorSource = ErrorSourceEnum.Err0_NoError;
		public ErrorSourceEnum ErrorSource {get {return(errorSource);} }

		#endregion

		#region Reset
		public void Reset()
		{
			//Clear this object 
			_InternalRETURN_VALUE=null;
			_InternalID=null;
			_InternalDonorType=null;
			_InternalVer=null;
			_InternalConsiderNull=null;
			errorSource=ErrorSourceEnum.Err0_NoError;
			sqlException= null;
			otherException= null;
		}
		#endregion

		private SqlTransaction sqlTransaction = null;
		public SqlTransaction SqlTransaction
		{
			get { return sqlTransaction; }
			set {sqlTransaction = value;}
		}

		private SqlConnection sqlConnection = null;
		public SqlConnection SqlConnection
		{
			get { return sqlConnection; }
			set { sqlConnection = value;}
		}

		public SqlException	SqlException 
		{ get { return sqlException; } }

		public Exception OtherException 
		{ get { return otherException; } }
		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}

		private int commandTimeOut=30;
		public int CommandTimeOut
		{
			get { return commandTimeOut; }

			set 
			{
				commandTimeOut = value;
				if( commandTimeOut <= 0 )
					commandTimeOut = 30;
			}
		}

		public object	_RETURN_VALUE 
		{ get { return _InternalRETURN_VALUE;} }

		internal void setRETURN_VALUE( object value ) { _InternalRETURN_VALUE=value; }

		public object	_ID 
		{ 
			get { return _InternalID;} 
			set { _InternalID = value;}
		}

		public object	_DonorType 
		{ 
			get { return _InternalDonorType;} 
			set { _InternalDonorType = value;}
		}

		public object	_Ver 
		{ 
			get { return _InternalVer;} 
			set { _InternalVer = value;}
		}

		public object	_ConsiderNull 
		{ 
			get { return _InternalConsiderNull;} 
			set { _InternalConsiderNull = value;}
		}

	#endregion Common
	}
}
