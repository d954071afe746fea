/*
 * Holds input values, a return value and error information for the spD_VtkVoluntaryInstitutions
 * procedure. It exposes them through the same members as the other parameter classes here:
 * connection settings, exception properties, an error stage, and the _Id and _ParentInstitutionFK
 * inputs. Reset clears inputs and results while keeping the connection, transaction and timeout
 * settings for reuse.
 */
using System;
using System.Data.SqlClient;

using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses.Parameters
{
	///<summary>
	/// Structured type parameter class for the SP_VtkVoluntaryInstitutions stored procedure.
	///</summary>
	///<remarks>When using parameters of structured parameter type, it is strongly recommended to the user that the code files be modified to regenerate the database-tier when there are changes to the database and generation of a new Data Access Layer using VietDAL.Net Studio.</remarks>
	[Serializable]
	public class spD_VtkVoluntaryInstitutions: MarshalByRefObject, IDisposable, IErrorInformation
	{
		#region Private Data Members
		/// <summary>
		/// Internal so that the executing code can record a caught SqlException here; the
		/// SqlException property exposes it read-only.
		/// </summary>
		internal SqlException sqlException;
		
		internal Exception otherException;

		private string connectionString;
		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalParentInstitutionFK;
		#endregion Private Data Members

		

		#region Public Data Members
		public string StoredProcedureName {
			get { 
				return "spD_VtkVoluntaryInstitutions";	
			}
		}

		#endregion Public Data Members

		#region Public Methods

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// With Disposing true, the inputs, results, errors, connection string and transaction are
		/// dropped. sqlConnection and commandTimeOut are left as they are, and errorSource keeps
		/// its last value.
		/// </summary>
		protected void Dispose(bool Disposing) {
			if(Disposing) {
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalParentInstitutionFK = null;
				sqlException = null;
				otherException = null;
				connectionString = null;
				sqlTransaction = null;
			}
		}

		protected void Finalize() {
			Dispose(false);
		}

		#endregion Public Methods

		#region ISpParameters Members

		public string StoredProcedure
		{
			get { 
				return "spD_VtkVoluntaryInstitutions";			
			}
		}
	
	
		/// <summary>
		/// Starts at Err0_NoError and is reset to it by Reset. Other values come from the internal
		/// errorSource field, which code in this assembly writes.
		/// </summary>
		public ErrorSourceEnum ErrorSource 
		{
			get { 
				return this.errorSource;			
			}
		}

		#endregion

		#region IReusableParameters Members

		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalParentInstitutionFK = null;
			this.errorSource=ErrorSourceEnum.Err0_NoError;
			this.sqlException=null;
			this.otherException=null;
		}

		#endregion

		#region IConnectable Members

		public SqlTransaction SqlTransaction
		{
			set { 
				sqlTransaction=value;			
			}
			get { 
				return sqlTransaction;			
			}
		}
	
		private SqlTransaction sqlTransaction = null;

		public SqlConnection SqlConnection
		{
			set { 
				sqlConnection=value;			
			}
			get { 
				return sqlConnection;			
			}
		}
	
		private SqlConnection sqlConnection = null;

		#endregion

		#region IExceptions Members

		public SqlException SqlException
		{
			get { 
				return sqlException;			
			}
		}

		public Exception OtherException
		{
			get { 
				return otherException;			
			}
		}

		#endregion

		#region IDBReadMethod Members

		public string ConnectionString
		{
			get { 
				return connectionString;			
			}
			set { 
				connectionString=value;			
			}
		}

		/// <summary>
		/// Zero or negative input falls back to 30, the same value the field starts with: 0 gives
		/// 30, and 45 stays 45.
		/// </summary>
		public int CommandTimeOut
		{
			get { return commandTimeOut; }
			set { 
				commandTimeOut = value;
				if (commandTimeOut<=0) commandTimeOut=30;
			}
		}
		private int commandTimeOut=30;
		#endregion

		#region Getters And Setters Methods
		/// <summary>
		/// Read-only to callers. Only the internal setRETURN_VALUE can change it, and Reset or
		/// Dispose clear it to null.
		/// </summary>
		public object _RETURN_VALUE 
		{
			get { 
				return _InternalRETURN_VALUE;			
			}	
		}

		internal void setRETURN_VALUE(object value) {
			this._InternalRETURN_VALUE = value;
		}

		public object _Id
		{
			get { 
				return _InternalId;			
			}
			set { 
				_InternalId=value;			
			}
		}

		/// <summary>
		/// Holds an untyped object, and no type check is made when a value is assigned.
		/// </summary>
		public object _ParentInstitutionFK
		{
			get { 
				return _InternalParentInstitutionFK;			
			}
			set { 
				_InternalParentInstitutionFK=value;			
			}
		}

		#endregion


		// errorSource: Source	of exception
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

	}
}
