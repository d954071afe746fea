using System;
using System.Data.SqlClient; 
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace Welneria.Vtk.DataClasses.Parameters
{
	#region spD_VtkHolidays
	/// <summary> Declares the parameters for use with the spD_VtkHolidays stored procedure
	/// </summary>
	[Serializable]
	public class spD_VtkHolidays : MarshalByRefObject, IDisposable, IErrorInformation
	{
		/// <summary>Declares parameter RETURN_VALUE
		/// </summary>
		private object _InternalRETURN_VALUE;

		/// <summary>Declares parameter Id
		/// </summary>
		private object _InternalId;

		/// <summary>Declares parameter Ver
		/// </summary>
		private object _InternalVer;

		/// <summary>Error source as defined in ErrorSourceEnum
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

		/// <summary>SQL Transaction object
		/// </summary>
		private SqlTransaction sqlTransaction = null;

		/// <summary>SQL Connection object
		/// </summary>
		private SqlConnection sqlConnection = null;

		/// <summary>Connection string
		/// </summary>
		private string connectionString;

		/// <summary>Command timeout (default = 30s)
		/// </summary>
		private int commandTimeOut = 30;  

		/// <summary>SQL Exception
		/// </summary>
		internal SqlException sqlException;

		/// <summary>Exception other than SqlException
		/// </summary>
		internal Exception otherException; 
       
		/// <summary>getter that returns the name of the stored procedure for which this class has been generated.
		/// </summary>
		public string StoredProcedureName 
		{
			get { return "spD_VtkHolidays";} 
		}
       
		#region IDisposable explicit implementation
		/// <summary>
		/// Dispose drops references to the parameter values, captured exceptions, connection string
		/// and transaction. It never closes or disposes the SqlConnection or the SqlTransaction, so
		/// whoever supplied them still owns them.
		/// </summary>
		public void Dispose() 
		{ 
			// Calls Dispose method and supresses garbage collector
			Dispose(true); 
			System.GC.SuppressFinalize(this); 
		}
		protected void Dispose(bool Disposing)
		{
			// If Disposing is true, releases resources managed by the current object
			if(Disposing) 
			{
				// Releases declared parameters
				_InternalRETURN_VALUE = null; 
				_InternalId = null; 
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
		#endregion IDisposable explicit implementation
       
		/// <summary>getter for the Stored Procedure name
		/// </summary>
		public string StoredProcedure
		{
			get{ return "spD_VtkHolidays";}
		}
       
		/// <summary>Getter for the error source
		/// </summary>
		public ErrorSourceEnum ErrorSource
		{
			// After a failed Execute this holds the stage that failed. After a successful one it
			// is Err0_NoError.
			get {return errorSource;}
		}
       
		/// <summary>Reset method.
		/// </summary>
		public void Reset() 
		{
			// Reset clears only the parameter values and the error state. The connection,
			// transaction, connection string and timeout are kept, so one instance can be reused
			// for another call.
			_InternalRETURN_VALUE = null; 
			_InternalId = null; 
			_InternalVer = null; 
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null; 
		}

		/// <summary>SQL Transaction property
		/// </summary>
		public SqlTransaction SqlTransaction
		{
			get{ return sqlTransaction; }
			set{ sqlTransaction = value; }
		}

		/// <summary>SQL Connection property
		/// </summary>
		public SqlConnection SqlConnection
		{
			get{ return sqlConnection; }
			set{ sqlConnection = value; }
		}	

		/// <summary>SQL Exception property. Can be used to retrieve the SqlException
		/// </summary>
		public SqlException SqlException
		{
			get { return sqlException; }
		}

		/// <summary>Exception property. Can be used to retrieve the Exception
		/// </summary>
		public Exception OtherException
		{
			get { return otherException; }
		}

		/// <summary>Connection string getter/setter
		/// </summary>
		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}

		/// <summary>Command timeout getter/setter
		/// </summary>
		public int CommandTimeOut
		{
			get 
			{ 
				return commandTimeOut; 
			} 
			set 
			{
				// Zero or negative input falls back to 30 seconds. Setting 0 gives 30, not the
				// unlimited wait SqlCommand would apply to 0.
				commandTimeOut = value;
				// Test inputs
				if( commandTimeOut <= 0 ) commandTimeOut = 30;
			}
		}

		#region Parameter Getter/Setter
		/// <summary>Getter for parameter RETURN_VALUE.
		/// Returns the object if declared or null otherwise
		/// </summary>
		public object _RETURN_VALUE { get { return _InternalRETURN_VALUE;}}
		/// <summary>Setter for parameter RETURN_VALUE
		/// </summary>
		internal void setRETURN_VALUE(object value) {_InternalRETURN_VALUE = value;}
      
		/// <summary>Getter/Setter for parameter Id
		/// </summary>
		public object _Id
		{get { return _InternalId;}
			// Leaving this null makes the executor send SQL NULL for @Id.
			set { _InternalId = value;}
		}
       
		/// <summary>Getter/Setter for parameter Ver
		/// </summary>
		public object _Ver
		{get { return _InternalVer;}
			// Leaving this null makes the executor send SQL NULL for @Ver.
			set { _InternalVer = value;}
		}
		
		#endregion Parameter Getter/Setter
	}
	#endregion spD_VtkHolidays
}
