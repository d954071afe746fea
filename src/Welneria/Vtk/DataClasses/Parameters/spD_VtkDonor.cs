using System;
using System.ComponentModel;
using System.Data.SqlClient;
namespace Welneria.Vtk.DataClasses.Parameters
{
	/// <summary>
	/// This class is to be used by the DataAccessLayer class for calling the stored procedure spD_VtkDonor.
	/// </summary>
	[Serializable]
	public class spD_VtkDonor:MarshalByRefObject, IDisposable, IErrorInformation
	{
		/// <summary>
		/// Internal so the executing class in this assembly can record a failure here; callers read
		/// it through SqlException and OtherException.
		/// </summary>
		internal SqlException sqlException = null;
		internal Exception otherException = null;
		
		
		public string StoredProcedureName 
		{
			get 
			{
				return "spD_VtkDonor";
			}
		}
		#region Dispose Component
		/// <summary>
		/// Disposes and cleans up the resources used by this class.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Clears references only; nothing is closed or disposed, and the object in SqlConnection
		/// is left in place.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				_InternalRETURN_VALUE = null;
				_InternalID = null;
				_InternalDonorTypeFK = null;
				_InternalInstitutionFK = null;
				_InternalOrganizationFK = null;
				_InternalStateFK = null;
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
		#endregion
			
		public string StoredProcedure 
		{ 
			get
			{
				return "spD_VtkDonor" ;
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
		/// Reset all data for new execution
		/// </summary>
		public void Reset()
		{
			// The executor sets the exception fields but never clears them, so call Reset between
			// runs or an earlier failure stays visible. Connection settings and timeout are kept.
			_InternalRETURN_VALUE = null;
			_InternalID = null;
			_InternalDonorTypeFK = null;
			_InternalInstitutionFK = null;
			_InternalOrganizationFK = null;
			_InternalStateFK = null;
			_InternalVer = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}
		/// <summary>
		/// If this property is set to the the SqlTransaction object, whithin which the stored procedure will be executed.
		/// </summary>
		public SqlTransaction SqlTransaction
		{
			get { return sqlTransaction;}
			set	{sqlTransaction = value;}
		}
		/// <summary>
		/// If this property is set to the the SqlConnection object, the stored procedure will excute over that connection.
		/// </summary>
		public SqlConnection SqlConnection
		{
			get { return sqlConnection;}
			set	{sqlConnection = value;}
		}

		/// <summary>
		/// This property will contain the SqlException if an sql exception happened.
		/// </summary>
		public SqlException SqlException
		{
			get { return sqlException;}
		}
		/// <summary>
		/// This property will contain the exception if a general (not sql) exception happened.
		/// </summary>
		public Exception OtherException
		{
			get { return otherException;}
		}
		public string ConnectionString
		{
			get { return connectionString;}
			set
			{
				connectionString = value;
			}
		}

		public int CommandTimeOut 
		{
			get {return commandTimeOut; }
			set
			{
				// Zero or a negative value falls back to 30, so setting -5 leaves CommandTimeOut
				// at 30.
				commandTimeOut = value;
				if(commandTimeOut <=0)
					commandTimeOut = 30;
			}
		}
		
		private string connectionString = null;
		private SqlTransaction sqlTransaction = null;
		private SqlConnection sqlConnection = null;
		internal ErrorSourceEnum	 errorSource = ErrorSourceEnum.Err0_NoError;
		private int commandTimeOut = 30;
		private object _InternalRETURN_VALUE;
		private object _InternalID;
		private object _InternalDonorTypeFK;
		private object _InternalInstitutionFK;
		private object _InternalOrganizationFK;
		private object _InternalStateFK;
		private object _InternalVer;
		
		/// <summary>
		/// Read-only to callers; the executor fills it after a completed run, turning a DBNull
		/// return code into null.
		/// </summary>
		public object _RETURN_VALUE 
		{
			get
			{
				return _InternalRETURN_VALUE;
			}
		}
		internal void setRETURN_VALUE(object value)
		{
			_InternalRETURN_VALUE = value;
		}
		/// <summary>
		/// Each input property, from _ID to _Ver, is sent as SQL NULL while null and otherwise
		/// passed as the value of an Int parameter.
		/// </summary>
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
		public object _DonorTypeFK 
		{
			get
			{
				return _InternalDonorTypeFK;
			}
			set
			{
				_InternalDonorTypeFK = value;
			}
		}
		public object _InstitutionFK 
		{
			get
			{
				return _InternalInstitutionFK;
			}
			set
			{
				_InternalInstitutionFK = value;
			}
		}
		public object _OrganizationFK 
		{
			get
			{
				return _InternalOrganizationFK;
			}
			set
			{
				_InternalOrganizationFK = value;
			}
		}
		public object _StateFK 
		{
			get
			{
				return _InternalStateFK;
			}
			set
			{
				_InternalStateFK = value;
			}
		}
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
