/*
 * Carries the argument values, returned status and error state for one call of the stored
 * procedure named spI_VtkVAEmployeeStatus, plus the connection string, open connection,
 * transaction and timeout meant for that call. Values are untyped objects that start as null, and
 * setRETURN_VALUE is the only way to fill the returned status, from inside the assembly only.
 * Reset clears values and error state but leaves connection settings and timeout. Dispose(true)
 * also forgets the connection string and transaction.
 */
using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
	[Serializable()]
	public class spI_VtkVAEmployeeStatus : MarshalByRefObject, IDisposable, IErrorInformation
	{
		/// <summary>
		/// Readable through SqlException. Reset and Dispose(true) are the only members here that
		/// clear this field and otherException.
		/// </summary>
		internal SqlException sqlException = null;
		internal Exception	otherException = null;
		private string connectionString = null;

		private object	_InternalRETURN_VALUE = null;
		private object	_InternalId = null;
		private object	_InternalVAEmployeeStatus = null;
		private object	_InternalDescription = null;
		private object	_InternalVer = null;

		public string StoredProcedureName
		{
			get	{ return "spI_VtkVAEmployeeStatus"; }
		}

		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}
		/// <summary>
		/// Acts only when Disposing is true. The transaction reference is dropped without being
		/// committed or rolled back, and sqlConnection keeps its value.
		/// </summary>
		protected void Dispose( bool Disposing )
		{
			if ( Disposing )
				{
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalVAEmployeeStatus = null;
				_InternalDescription = null;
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
			get { return "spI_VtkVAEmployeeStatus";}
		}

		public ErrorSourceEnum ErrorSource
		{
			get { return errorSource; }	
		}

		/// <summary>
		/// Puts errorSource back to Err0_NoError and drops both exceptions, so ErrorSource,
		/// SqlException and OtherException read as they do on a new object. The connection string,
		/// connection, transaction and timeout are kept.
		/// </summary>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
		_InternalId = null;
		_InternalVAEmployeeStatus = null;
		_InternalDescription = null;
		_InternalVer = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

		private SqlTransaction sqlTransaction = null;

		public System.Data.SqlClient.SqlTransaction SqlTransaction 
		{
			get { return sqlTransaction; }
			set { sqlTransaction = value; }
		}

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
		/// Zero or negative values become 30. For example, setting 0 stores 30, while setting 60
		/// stores 60.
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

		/// <summary>
		/// Read-only from outside the assembly. The value is filled through setRETURN_VALUE.
		/// </summary>
		public object _RETURN_VALUE 
		{
			get { return _InternalRETURN_VALUE; }			
		}
  
		internal void setRETURN_VALUE( object value)
		{
			_InternalRETURN_VALUE = value;			
		}

		public object _Id 
		{
			set { _InternalId=value; }
			get { return _InternalId; }
		}

		public object _VAEmployeeStatus 
		{
			set { _InternalVAEmployeeStatus=value; }
			get { return _InternalVAEmployeeStatus; }
		}

		public object _Description 
		{
			set { _InternalDescription=value; }
			get { return _InternalDescription; }
		}

		public object _Ver 
		{
			set { _InternalVer=value; }
			get { return _InternalVer; }
		}
	}
}
