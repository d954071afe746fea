/*
 * Carries one call of the spI_VtkVolunteers stored procedure: sixteen input values, the returned
 * status, how to reach the database, and where and why the call failed. The StoredProcedures
 * executor of the same name reads every value here and sends null as DBNull.Value. After the call
 * it writes the return value through setRETURN_VALUE and the database's @Id back into _Id. On
 * failure it stores the exception in sqlException or otherException and leaves errorSource at the
 * stage that failed. Reset clears values and errors but keeps the connection settings, so an
 * instance can be reused.
 */
using System;
using System.Data.SqlClient;


namespace Welneria.Vtk.DataClasses.Parameters
{
    [Serializable]
	public class spI_VtkVolunteers : MarshalByRefObject, IDisposable, IErrorInformation
    {
		#region Internal Property storage
		/// <summary>
		/// Values are untyped objects so that null can mean a database NULL; the executor passes
		/// them on without converting, so a value of the wrong type shows up as a failed Execute,
		/// not as an error here.
		/// </summary>
		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalLastName;
		private object _InternalFirstName;
		private object _InternalMiddleName;
		private object _InternalNameSuffix;
		private object _InternalSocialSecurityNumber;
		private object _InternalSex;
		private object _InternalDateOfBirth;
		private object _InternalDateOfBirthImprecision;
		private object _InternalRemarks;
		private object _InternalIsVAEmployee;
		private object _InternalIsPseudoSSN;
		private object _InternalNickName;
		private object _InternalPreferredLanguageForLoginFK;
		private object _InternalVer;
		private object _InternalD0;
		#endregion

		/// <summary>
		/// Execute only writes these on failure and never clears them, so an exception left by an
		/// earlier failed call stays visible until Reset or Dispose.
		/// </summary>
		internal System.Data.SqlClient.SqlException sqlException;  
		internal System.Exception otherException;

        public string StoredProcedureName
		{	
			get 
			{
				return "spI_VtkVolunteers";
			}
		}


        #region IDisposable Members
	
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Clears every parameter value, both exceptions, the connection string and the transaction
		/// when Disposing is true; sqlConnection is left untouched and stays the caller's to close.
		/// </summary>
		protected void Dispose(Boolean Disposing)
		{
			if (Disposing)
			{
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalLastName = null;
				_InternalFirstName = null;
				_InternalMiddleName = null;
				_InternalNameSuffix = null;
				_InternalSocialSecurityNumber = null;
				_InternalSex = null;
				_InternalDateOfBirth = null;
				_InternalDateOfBirthImprecision = null;
				_InternalRemarks = null;
				_InternalIsVAEmployee = null;
				_InternalIsPseudoSSN = null;
				_InternalNickName = null;
				_InternalPreferredLanguageForLoginFK = null;
				_InternalVer = null;
				_InternalD0 = null;
				sqlException = null;
				otherException = null;
				connectionString = null;
				sqlTransaction = null;
				// No managed object to release.
			}
			// No unmanaged resource to release.
		}

		protected void Finalize()
		{
			Dispose(false);
		}
		
		#endregion


		#region Implementing IErrorInformation

		public string StoredProcedure
		{
			get{return "spI_VtkVolunteers";}
		}

		public ErrorSourceEnum ErrorSource
		{
			get{return this.errorSource;}
		}

		/// <summary>
		/// Keeps connectionString, sqlTransaction, sqlConnection and commandTimeOut, so the next
		/// Execute reuses the same connection settings with fresh values.
		/// </summary>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalLastName = null;
			_InternalFirstName = null;
			_InternalMiddleName = null;
			_InternalNameSuffix = null;
			_InternalSocialSecurityNumber = null;
			_InternalSex = null;
			_InternalDateOfBirth = null;
			_InternalDateOfBirthImprecision = null;
			_InternalRemarks = null;
			_InternalIsVAEmployee = null;
			_InternalIsPseudoSSN = null;
			_InternalNickName = null;
			_InternalPreferredLanguageForLoginFK = null;
			_InternalVer = null;
			_InternalD0 = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}
		#endregion

		#region Properties

		#region Query Execution Members

		/// <summary>
		/// When set, the executor enlists its command in this transaction and does not close a
		/// connection it opened itself.
		/// </summary>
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

		/// <summary>
		/// When non-null, the executor creates its command on this connection and neither opens nor
		/// closes it, so it must already be open; the connection strings are then ignored.
		/// </summary>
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


		/// <summary>
		/// Read only when SqlConnection is null; an empty string makes the executor fall back to
		/// Information.GetConnectionStringFromRegistry.
		/// </summary>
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
				return this.commandTimeOut;
			}
			set
			{
				this.commandTimeOut = value;

				// Zero or below becomes 30, so for example -1 stores 30 and 60 stays 60; the
				// executor copies this value into SqlCommand.CommandTimeout.
				if(this.commandTimeOut <= 0)
					this.commandTimeOut = 30;
			}
		}

		#endregion

		#region Parameters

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

		public object _LastName
		{
			get
			{
				return _InternalLastName;
			}
			set
			{
				_InternalLastName = value;
			}
		}

		public object _FirstName
		{
			get
			{
				return _InternalFirstName;
			}
			set
			{
				_InternalFirstName = value;
			}
		}

		public object _MiddleName
		{
			get
			{
				return _InternalMiddleName;
			}
			set
			{
				_InternalMiddleName = value;
			}
		}

		public object _NameSuffix
		{
			get
			{
				return _InternalNameSuffix;
			}
			set
			{
				_InternalNameSuffix = value;
			}
		}

		public object _SocialSecurityNumber
		{
			get
			{
				return _InternalSocialSecurityNumber;
			}
			set
			{
				_InternalSocialSecurityNumber = value;
			}
		}

		public object _Sex
		{
			get
			{
				return _InternalSex;
			}
			set
			{
				_InternalSex = value;
			}
		}

		public object _DateOfBirth
		{
			get
			{
				return _InternalDateOfBirth;
			}
			set
			{
				_InternalDateOfBirth = value;
			}
		}

		public object _DateOfBirthImprecision
		{
			get
			{
				return _InternalDateOfBirthImprecision;
			}
			set
			{
				_InternalDateOfBirthImprecision = value;
			}
		}

		public object _Remarks
		{
			get
			{
				return _InternalRemarks;
			}
			set
			{
				_InternalRemarks = value;
			}
		}

		public object _IsVAEmployee
		{
			get
			{
				return _InternalIsVAEmployee;
			}
			set
			{
				_InternalIsVAEmployee = value;
			}
		}

		public object _IsPseudoSSN
		{
			get
			{
				return _InternalIsPseudoSSN;
			}
			set
			{
				_InternalIsPseudoSSN = value;
			}
		}

		public object _NickName
		{
			get
			{
				return _InternalNickName;
			}
			set
			{
				_InternalNickName = value;
			}
		}

		public object _PreferredLanguageForLoginFK
		{
			get
			{
				return _InternalPreferredLanguageForLoginFK;
			}
			set
			{
				_InternalPreferredLanguageForLoginFK = value;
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

		public object _D0
		{
			get
			{
				return _InternalD0;
			}
			set
			{
				_InternalD0 = value;
			}
		}

		#endregion
		#endregion

		#region Internal variable
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		private string connectionString = "";
		private SqlTransaction sqlTransaction = null;
		private SqlConnection sqlConnection = null;
		private int  commandTimeOut=30;
		#endregion

    }//public class spI_VtkVolunteers
}//namespace Welneria.Vtk.DataClasses.Parameters
