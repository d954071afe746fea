/*
 * Holds the argument values, the returned status and the error state for one call of the stored
 * procedure spI_VtkUsers, along with the connection string, open connection, transaction and
 * timeout that the call uses. A caller fills the underscore properties and may set an open
 * SqlConnection with its SqlTransaction. It then passes the object by reference to
 * StoredProcedures.spI_VtkUsers.Execute. Execute reads the values, writes errorSource and any
 * exception as it goes, and writes RETURN_VALUE and Id back through setRETURN_VALUE and the _Id
 * setter. Every value is an untyped object that starts as null.
 */
using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
	[Serializable()]
	public class spI_VtkUsers : MarshalByRefObject, IDisposable, IErrorInformation
	{
		/// <summary>
		/// Filled by StoredProcedures.spI_VtkUsers when a step throws a SqlException, while every
		/// other exception goes to otherException. Execute never clears either field, so an
		/// exception from an earlier call stays here until Reset or Dispose.
		/// </summary>
		internal SqlException sqlException = null;
		internal Exception	otherException = null;
		private string connectionString = null;

		/// <summary>
		/// Has no public setter: after the call, RetrieveParameters fills it through
		/// setRETURN_VALUE, storing null when the procedure's return value came back as DBNull.
		/// </summary>
		private object	_InternalRETURN_VALUE = null;
		private object	_InternalId = null;
		private object	_InternalNtUserName = null;
		private object	_InternalLastName = null;
		private object	_InternalFirstName = null;
		private object	_InternalMiddleName = null;
		private object	_InternalPrimaryInstitutionFK = null;
		private object	_InternalNickname = null;
		private object	_InternalJobTitleFK = null;
		private object	_InternalPositionStartDate = null;
		private object	_InternalSex = null;
		private object	_InternalGrade = null;
		private object	_InternalEMailAddress = null;
		private object	_InternalDefaultInstitutionFK = null;
		private object	_InternalVer = null;

		public string StoredProcedureName
		{
			get	{ return "spI_VtkUsers"; }
		}

		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}
		/// <summary>
		/// Acts only when Disposing is true. It drops every value, both exceptions, the connection
		/// string and the transaction reference, while sqlConnection and commandTimeOut keep their
		/// values. The transaction is only forgotten here, not committed, rolled back or disposed.
		/// </summary>
		protected void Dispose( bool Disposing )
		{
			if ( Disposing )
				{
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalNtUserName = null;
				_InternalLastName = null;
				_InternalFirstName = null;
				_InternalMiddleName = null;
				_InternalPrimaryInstitutionFK = null;
				_InternalNickname = null;
				_InternalJobTitleFK = null;
				_InternalPositionStartDate = null;
				_InternalSex = null;
				_InternalGrade = null;
				_InternalEMailAddress = null;
				_InternalDefaultInstitutionFK = null;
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
			get { return "spI_VtkUsers";}
		}

		public ErrorSourceEnum ErrorSource
		{
			get { return errorSource; }	
		}

		/// <summary>
		/// Clears every value, puts errorSource back to Err0_NoError and drops both exceptions. It
		/// keeps connectionString, sqlConnection, sqlTransaction and commandTimeOut, so an object
		/// bound to a caller's transaction stays bound after Reset.
		/// </summary>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
		_InternalId = null;
		_InternalNtUserName = null;
		_InternalLastName = null;
		_InternalFirstName = null;
		_InternalMiddleName = null;
		_InternalPrimaryInstitutionFK = null;
		_InternalNickname = null;
		_InternalJobTitleFK = null;
		_InternalPositionStartDate = null;
		_InternalSex = null;
		_InternalGrade = null;
		_InternalEMailAddress = null;
		_InternalDefaultInstitutionFK = null;
		_InternalVer = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}
		/// <summary>
		/// Execute writes the step it is entering here. After a failure it still names that step
		/// (or Err6_Other), and after a success it reads Err0_NoError.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

		/// <summary>
		/// Assigned to the command's Transaction on every Execute, null included. When this is
		/// non-null, Execute's finally also leaves open any connection it opened itself.
		/// </summary>
		private SqlTransaction sqlTransaction = null;

		public System.Data.SqlClient.SqlTransaction SqlTransaction 
		{
			get { return sqlTransaction; }
			set { sqlTransaction = value; }
		}

		/// <summary>
		/// When set, Execute builds its command on this connection instead of opening one and never
		/// closes it. The connection must already be open before ExecuteNonQuery runs.
		/// </summary>
		private SqlConnection sqlConnection = null;

		public System.Data.SqlClient.SqlConnection SqlConnection 
		{
			get { return sqlConnection; }
			set { sqlConnection = value; }
		}

		public System.Data.SqlClient.SqlException SqlException 
		{
			get { return sqlException; }
		}

		public System.Exception OtherException 
		{
			get { return otherException; }
		}

		public string ConnectionString 
		{
			set { connectionString = value; } 
			get { return connectionString;} 
		}

		int commandTimeOut = 30;

		/// <summary>
		/// Any value of zero or below falls back to 30 seconds, so SqlCommand's 0 (no time limit)
		/// cannot be reached through here. For example, setting 0 or -5 stores 30, while setting
		/// 120 stores 120.
		/// </summary>
		public int CommandTimeOut 
		{
			set
			{
				commandTimeOut = value;
				if (commandTimeOut <= 0)
					commandTimeOut = 30;
			} 
			get { return commandTimeOut;} 
		}

		public object _RETURN_VALUE 
		{
			get { return _InternalRETURN_VALUE; }			
		}
  
		/// <summary>
		/// Internal, so only code in this assembly can set the returned status, and
		/// RetrieveParameters does so after each successful call.
		/// </summary>
		internal void setRETURN_VALUE( object value)
		{
			_InternalRETURN_VALUE = value;			
		}

		/// <summary>
		/// Each setter takes any object. DeclareParameters sends null as DBNull and passes any
		/// other value to its SqlParameter unchanged, where SqlClient converts it to the declared
		/// type when the command runs.
		/// </summary>
		public object _Id 
		{
			set { _InternalId=value; }
			get { return _InternalId; }
		}

		public object _NtUserName 
		{
			set { _InternalNtUserName=value; }
			get { return _InternalNtUserName; }
		}

		public object _LastName 
		{
			set { _InternalLastName=value; }
			get { return _InternalLastName; }
		}

		public object _FirstName 
		{
			set { _InternalFirstName=value; }
			get { return _InternalFirstName; }
		}

		public object _MiddleName 
		{
			set { _InternalMiddleName=value; }
			get { return _InternalMiddleName; }
		}

		public object _PrimaryInstitutionFK 
		{
			set { _InternalPrimaryInstitutionFK=value; }
			get { return _InternalPrimaryInstitutionFK; }
		}

		public object _Nickname 
		{
			set { _InternalNickname=value; }
			get { return _InternalNickname; }
		}

		public object _JobTitleFK 
		{
			set { _InternalJobTitleFK=value; }
			get { return _InternalJobTitleFK; }
		}

		public object _PositionStartDate 
		{
			set { _InternalPositionStartDate=value; }
			get { return _InternalPositionStartDate; }
		}

		public object _Sex 
		{
			set { _InternalSex=value; }
			get { return _InternalSex; }
		}

		public object _Grade 
		{
			set { _InternalGrade=value; }
			get { return _InternalGrade; }
		}

		public object _EMailAddress 
		{
			set { _InternalEMailAddress=value; }
			get { return _InternalEMailAddress; }
		}

		public object _DefaultInstitutionFK 
		{
			set { _InternalDefaultInstitutionFK=value; }
			get { return _InternalDefaultInstitutionFK; }
		}

		public object _Ver 
		{
			set { _InternalVer=value; }
			get { return _InternalVer; }
		}
	}
}
