using System;

namespace Welneria.Vtk.DataClasses.Parameters
{
	///<summary>
	/// Parameter container for the spI_VtkLanguages class.
	///</summary>
	[Serializable()]
	public class spI_VtkLanguages : System.MarshalByRefObject, System.IDisposable, IErrorInformation
	{
		/// <summary>
		/// Parameter values are untyped objects that start null. Only Reset and Dispose(true) clear
		/// them, so values carry over between uses otherwise.
		/// </summary>
		private object _InternalRETURN_VALUE = null;

		private object _InternalId = null;

		private object _InternalLanguageName = null;

		private object _InternalCulture = null;

		private object _InternalCultureIdentifier = null;

		private object _InternalCountryOrRegion = null;

		private object _InternalVer = null;

		/// <summary>
		/// Internal, so only this assembly records the failure point. It starts at, and is reset
		/// to, Err0_NoError.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError; 

		internal System.Data.SqlClient.SqlException sqlException; 
		internal System.Exception otherException;

		private System.Data.SqlClient.SqlTransaction sqlTransaction = null;

		private System.Data.SqlClient.SqlConnection sqlConnection = null;

		private string connectionString;
		/// <summary>
		/// The CommandTimeOut setter replaces zero or negative input with this same 30.
		/// </summary>
		private int commandTimeOut = 30;

		///<summary>
		/// (read-only) The name of the stored procedure
		///</summary>
		public string StoredProcedureName
		{
			get
			{
				// This must match the name returned by StoredProcedure.
				return "spI_VtkLanguages";
			}
		}

		///<summary>
		///Unload all memory resources for this object
		///</summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		///<summary>
		/// Frees memory resources for the parameter object
		///</summary>
		/// <param name="Disposing">
		/// Whether or not we should really dispose this object
		/// </param>
		protected void Dispose(bool Disposing)
		{
			// Dispose(false) clears nothing. Dispose(true) leaves SqlConnection, errorSource and
			// CommandTimeOut unchanged.
			if( Disposing )
			{
				// Release the resources for the fields
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalLanguageName = null;
				_InternalCulture = null;
				_InternalCultureIdentifier = null;
				_InternalCountryOrRegion = null;
				_InternalVer = null;

				// Release the error resources
				sqlException = null;
				otherException = null;

				// Release any references 
				connectionString = null;
				sqlTransaction = null;
			} 
		}

		///<summary>
		/// Finalizes the object
		///</summary>
		protected void Finalize()
		{
			// With false, no field is touched.
			Dispose(false);
		}

		///<summary>
		/// (Read Only) The name of the stored procedure
		///</summary>
		public string StoredProcedure
		{
			get
			{
				return "spI_VtkLanguages";
			}
		}

		///<summary>
		/// Returns where the error occurred within the stored procedure process
		///</summary>
		///<returns>An error source enum</returns>
		public ErrorSourceEnum ErrorSource
		{
			get
			{
				return this.errorSource;
			}
		}

		///<summary>
		/// Resets the object.
		///</summary>
		public void Reset()
		{
			// Connection string, connection, transaction and timeout are not cleared here, only
			// values and errors.
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalLanguageName = null;
			_InternalCulture = null;
			_InternalCultureIdentifier = null;
			_InternalCountryOrRegion = null;
			_InternalVer = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}

		///<summary>
		/// The sql transaction used in this query
		///</summary>
		public System.Data.SqlClient.SqlTransaction SqlTransaction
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

		///<summary>
		/// A sql connection object
		///</summary>
		public System.Data.SqlClient.SqlConnection SqlConnection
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

		///<summary>
		/// Contains sql exceptions if there are any
		///</summary>
		///<returns>A System.Data.SqlClient.SqlException</returns>
		public System.Data.SqlClient.SqlException SqlException
		{
			get
			{
				return this.sqlException;
			}
		}

		///<summary>
		/// Contains general exceptions if there are any
		///</summary>
		///<returns>A System.Exception</returns>
		public System.Exception OtherException
		{
			get
			{
				return this.otherException;
			}
		}

		public string ConnectionString
		{
			get
			{
				return this.connectionString;
			}
			set
			{
				this.connectionString = value;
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
				// For example, 0 or -1 becomes 30, and 60 stays 60.
				if( commandTimeOut <= 0 )
					commandTimeOut = 30;
			}
		}

		// Return value

		///<summary>
		/// (read-only) _RETURN_VALUE. 
		///</summary>
		public object _RETURN_VALUE
		{
			get
			{
				return _InternalRETURN_VALUE;
			}
		}

		///<summary>
		/// (write-only) _RETURN_VALUE 
		///</summary>
		internal void setRETURN_VALUE(object value)
		{
			// Only code inside this assembly can store the return value; the public property is
			// read-only.
			_InternalRETURN_VALUE = value;
		}

		///<summary>
		/// @Id. 
		///</summary>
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

		///<summary>
		/// @LanguageName. 
		///</summary>
		public object _LanguageName
		{
			get
			{
				return _InternalLanguageName;
			}
			set
			{
				_InternalLanguageName = value;
			}
		}

		///<summary>
		/// @Culture. 
		///</summary>
		public object _Culture
		{
			get
			{
				return _InternalCulture;
			}
			set
			{
				_InternalCulture = value;
			}
		}

		///<summary>
		/// @CultureIdentifier. 
		///</summary>
		public object _CultureIdentifier
		{
			get
			{
				return _InternalCultureIdentifier;
			}
			set
			{
				_InternalCultureIdentifier = value;
			}
		}

		///<summary>
		/// @CountryOrRegion. 
		///</summary>
		public object _CountryOrRegion
		{
			get
			{
				return _InternalCountryOrRegion;
			}
			set
			{
				_InternalCountryOrRegion = value;
			}
		}

		///<summary>
		/// @Ver. 
		///</summary>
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
