/*
 * Carries the inputs, outputs and error state for one run of the dbo.spI_VtkVoluntaryServiceTypes
 * insert, in the same shape as the staff parameter class. _Id, _Type, _Description and _Ver hold
 * the values a caller supplies, and _RETURN_VALUE is filled in afterwards through the internal
 * setRETURN_VALUE. Connection settings, a string or an open connection with an optional
 * transaction plus a timeout, are kept for the executing class to read, and its internal error
 * fields let it record the failing stage and exception. Reset clears values and errors for reuse.
 */
using System;
using Welneria.Vtk.DataClasses.StoredProcedures;
namespace Welneria.Vtk.DataClasses.Parameters
{
	/// <summary>
	/// Class Name: spI_VtkVoluntaryServiceTypes
	/// Stored Procedure name: dbo.spI_VtkVoluntaryServiceTypes
	/// </summary>
	[Serializable()]
	public class spI_VtkVoluntaryServiceTypes : MarshalByRefObject, IDisposable, IErrorInformation
	{

		#region Parameter Member Variables

		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalType;
		private object _InternalDescription;
		private object _InternalVer;
		#endregion

		#region	Other Private Member Variables

		/// <summary>
		/// Internal so the executing class can write them; ErrorSource, SqlException and
		/// OtherException expose them read-only to callers.
		/// </summary>
		internal System.Data.SqlClient.SqlException sqlException;
		internal System.Exception otherException;
		internal ErrorSourceEnum errorSource = ErrorSourceEnum .Err0_NoError ;
		/// <summary>
		/// Only consulted when no sqlConnection is supplied.
		/// </summary>
		private string connectionString;
		private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
		private System.Data.SqlClient.SqlConnection sqlConnection = null;
		private int commandTimeOut = 30;
		#endregion

		#region Stored Procedure Name

		/// <summary>
		/// StoredProcedure returns the same literal; both must change together if the procedure is
		/// renamed.
		/// </summary>
		public string StoredProcedureName
		{
			get
			{
				return "spI_VtkVoluntaryServiceTypes";
			}
		}
		#endregion

		#region Constructors
        
		/// <summary>
		/// Releases nothing: Dispose(true) only drops references and leaves sqlConnection,
		/// errorSource and the timeout untouched.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
        
		}

		// The bulk of the cleaning up code is here.
		protected void Dispose(bool Disposing)
		{
			//finalize your variables & objects	here
			if (Disposing)
			{
				// Note that Disposing is set to true.
				//   Dispose of any entity references
				//   Entity reference members that are disposed must be set to Nothing (Null)
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalType = null;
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

		#endregion

		#region Reset Method

		public string StoredProcedure
		{
			get
			{
				return "spI_VtkVoluntaryServiceTypes";
			}
		}

		public Welneria.Vtk.DataClasses.ErrorSourceEnum ErrorSource
		{
			get
			{
				return errorSource ;
			}
		}

		// Resets all parameters and errors
		public void Reset()
		{
			// Values and error state go back to their initial state, while connection string,
			// connection, transaction and timeout stay for the next run.
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalType = null;
			_InternalDescription = null;
			_InternalVer = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}
		#endregion

		#region Properties

		public System.Data.SqlClient.SqlTransaction SqlTransaction
		{
			get
			{
				return sqlTransaction ;
			}
			set
			{
				sqlTransaction = value ;
			}
		}

		public System.Data.SqlClient.SqlConnection SqlConnection
		{
			get
			{
				return sqlConnection ;
			}
			set
			{
				sqlConnection = value;
			}
		}


		public System.Data.SqlClient.SqlException SqlException
		{
			get
			{
				return sqlException;
			}
		}

		public System.Exception OtherException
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
				connectionString = value;
			}
		}

		public int CommandTimeOut
		{
			get
			{
				return commandTimeOut;
			}
			set
			{
				commandTimeOut = value;
				// A value of 0 or below becomes 30, e.g. 0 gives 30 and 45 stays 45, so a zero
				// meaning no limit is never kept.
				if(commandTimeOut <= 0)
					commandTimeOut = 30;
			}
		}

		/// <summary>
		/// Has no public setter; setRETURN_VALUE, Reset and Dispose are the only code here that
		/// change it.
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

		public object _Id
		{
			get
			{
				return _InternalId;
			}
			set
			{
				_InternalId = value;
			}
		}

		public object _Type
		{
			get
			{
				return _InternalType;
			}
			set
			{
				_InternalType = value;
			}
		}

		public object _Description
		{
			get
			{
				return _InternalDescription;
			}
			set
			{
				_InternalDescription = value;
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
		#endregion

	}

}
