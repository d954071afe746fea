/*
 * Holds the inputs, the output and the error state for one call of the spI_VtkDonorType stored
 * procedure, which the matching StoredProcedures class runs. The caller fills _ID, _DonorType and
 * _Ver and supplies a connection string or an open SqlConnection, then passes this object to
 * Execute. Execute stamps errorSource with each stage, parks exceptions in sqlException or
 * otherException, and writes _RETURN_VALUE and _ID back.
 */
using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
	/// <summary>
	/// Description of spI_VtkDonorType.
	/// </summary>
	[Serializable()]
	public class spI_VtkDonorType : MarshalByRefObject, IDisposable, IErrorInformation
	{
		public string StoredProcedureName
		{
			get
			{
				return "spI_VtkDonorType";
			}
		}

		/// <summary>
		/// These two exception fields are set only by the executor's catch blocks and are not
		/// cleared between calls, so callers should call Reset before reusing the object.
		/// </summary>
		internal System.Data.SqlClient.SqlException sqlException;
		internal System.Exception otherException;
		private string connectionString;
		private object _InternalRETURN_VALUE;
		private object _InternalID;
		private object _InternalDonorType;
		private object _InternalVer;

		public void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// This drops references only; the transaction is not rolled back and the connection
		/// reference is kept.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				_InternalRETURN_VALUE = null;
				_InternalID = null;
				_InternalDonorType = null;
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
			get
			{
				return "spI_VtkDonorType";
			}
		}

		public ErrorSourceEnum ErrorSource
		{
			get
			{
				return this.errorSource;
			}
		}
        
		/// <summary>
		/// Input values and error state are cleared while the connection settings and timeout are
		/// kept.
		/// </summary>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalID = null;
			_InternalDonorType = null;
			_InternalVer = null;
			this.errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}
		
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

		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		private SqlTransaction sqlTransaction = null;
		private SqlConnection sqlConnection = null;
		public string ConnectionString
		{
			get
			{
				return connectionString;
			}
			set
			{
				connectionString=value;
			}
		}

		private int commandTimeOut = 30;

		public int CommandTimeOut
		{
			get
			{
				return commandTimeOut;
			}
			set
			{
				commandTimeOut = value;
				// Any value of 0 or below becomes 30: for example, -1 gives 30, while 45 is kept.
				if (commandTimeOut <=  0 ) commandTimeOut = 30;
			}
		}


		public object _RETURN_VALUE
		{
			get
			{
				return _InternalRETURN_VALUE;
			}
		}

		/// <summary>
		/// Only the executor sets the return value, converting DBNull to null first.
		/// </summary>
		internal void setRETURN_VALUE(object value)
		{
			_InternalRETURN_VALUE = value;
		}

		public object _ID
		{
			get
			{
				return _InternalID;
			}
			set
			{
				_InternalID = value;
			}
		}

		public object _DonorType
		{
			get
			{
				return _InternalDonorType;
			}
			set
			{
				_InternalDonorType = value;
			}
		}

		/// <summary>
		/// This is sent as an input-only Int parameter and is never read back.
		/// </summary>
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
