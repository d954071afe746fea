/*
 * Holds the inputs, return code, connection settings and error state for one call of the
 * spD_VtkNextOfKin stored procedure. The inputs are _Id, _VolunteerFK and _Ver. A caller sets
 * them, and may set a connection string, an open SqlConnection or a SqlTransaction. The object
 * then carries back the outcome: errorSource names the last stage reached, sqlException or
 * otherException holds any caught failure, and _RETURN_VALUE holds the code written through
 * setRETURN_VALUE.
 */
using System;
using System.Data.SqlClient;

using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.Parameters
{
	[Serializable]
	public class spD_VtkNextOfKin:MarshalByRefObject,IDisposable,IErrorInformation
	{				
		/// <summary>
		/// Starts at Err0_NoError; Reset puts it back there, while Dispose leaves it unchanged.
		/// </summary>
		internal ErrorSourceEnum errorSource=ErrorSourceEnum.Err0_NoError;
		internal System.Data.SqlClient.SqlException sqlException;
		internal System.Exception otherException;
		
		private string connectionString;
		private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
		private System.Data.SqlClient.SqlConnection sqlConnection = null;
		private Int32 commandTimeOut = 30;
		
		public string StoredProcedureName
		{
			get
			{
				return "spD_VtkNextOfKin";
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Besides the inputs and exceptions, also drops the connection string and transaction
		/// reference; the SqlConnection reference and timeout are untouched.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if(Disposing)
			{
				_InternalRETURN_VALUE=null;
				_InternalId=null;
				_InternalVolunteerFK=null;
				_InternalVer=null;
				sqlException=null;
				otherException=null;
				connectionString=null;
				sqlTransaction=null;
			}			
		}//void Dispose

		protected void Finalize()
		{
			Dispose(false);
		}
		
		
		public string StoredProcedure
		{
			get
			{
				return "spD_VtkNextOfKin";
			}
		}
		
		public ErrorSourceEnum ErrorSource
		{
			get
			{
				return errorSource;
			}
		}

		/// <summary>
		/// Unlike Dispose, keeps the connection string and transaction, so the object can be
		/// refilled and run again.
		/// </summary>
		public void Reset()
		{			
			_InternalRETURN_VALUE=null;
			_InternalId=null;
			_InternalVolunteerFK=null;
			_InternalVer=null;
			errorSource=ErrorSourceEnum.Err0_NoError;
			sqlException=null;
			otherException=null;
		}
		
		public SqlTransaction SqlTransaction
		{
			get
			{
				return sqlTransaction;
			}
			set
			{
				sqlTransaction=value;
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
				sqlConnection=value;
			}
		}
		
		public SqlException SqlException
		{
			get
			{
				return sqlException;
			}
		}
		
		public Exception OtherException
		{
			get
			{
				return otherException;
			}
		}
		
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
			
		public Int32 CommandTimeOut
		{
			get
			{
				return commandTimeOut;
			}
			set
			{
				commandTimeOut=value;
				// Non-positive timeouts are replaced by 30, so 0 reads back as 30 and 120 stays
				// 120.
				if(commandTimeOut<=0)
					commandTimeOut=30;
			}
		}
		
#region Parameters Accessor Methods
		/// <summary>
		/// Inputs are typed object so any value, or null for none, can be stored without conversion
		/// here.
		/// </summary>
		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalVolunteerFK;
		private object _InternalVer;
		

		public object _RETURN_VALUE
		{
			get
			{
				return _InternalRETURN_VALUE;
			}
		}

		/// <summary>
		/// Internal setter keeps _RETURN_VALUE read-only to callers outside this assembly.
		/// </summary>
		internal void setRETURN_VALUE(object value)
		{
			_InternalRETURN_VALUE=value;
		}
		
		public object _Id{
			get
			{
					return _InternalId;
			}
			set
			{
					_InternalId=value;
			}
		}
		public object _VolunteerFK{
			get
			{
					return _InternalVolunteerFK;
			}
			set
			{
					_InternalVolunteerFK=value;
			}
		}
		public object _Ver{
			get
			{
					return _InternalVer;
			}
			set
			{
					_InternalVer=value;
			}
		}
#endregion

	}
}
