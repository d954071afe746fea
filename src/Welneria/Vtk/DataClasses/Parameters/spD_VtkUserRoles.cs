using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
	/// <summary>
	///
	/// Table [D_VtkUserRoles] Parameters.
	///
	/// </summary>
	[Serializable()]
	public class spD_VtkUserRoles: MarshalByRefObject, IDisposable, IErrorInformation
	{

		/// <summary>
		/// Holds the parameter values for one call of the spD_VtkUserRoles procedure, together with
		/// the outcome of that call. Code in this assembly writes the error fields, and callers
		/// read them through ErrorSource, SqlException and OtherException. Reset sets them back to
		/// Err0_NoError and null.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		internal SqlException sqlException = null;
		internal Exception otherException = null;

		private SqlTransaction sqlTransaction = null;
		private SqlConnection sqlConnection = null;
		private string connectionString;
		/// <summary>
		/// The timeout is in seconds and defaults to 30. The setter replaces any value of zero or
		/// below with 30.
		/// </summary>
		private int commandTimeOut = 30;

		/// <summary>
		/// The slots are typed as object, so each takes null or any boxed value without conversion
		/// or checks. When adding a slot, clear it in both Dispose(bool) and Reset.
		/// </summary>
		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalInstitutionFK;
		private object _InternalUserFK;
		private object _InternalRoleFK;
		private object _InternalVer;


		/// <summary>
		///
		/// Return the value of the property StoredProcedureName.
		///
		/// </summary>
		public string StoredProcedureName
		{
			get
			{
				return "spD_VtkUserRoles";
			}
		}

		#region <<< IDisposable Members >>>

		/// <summary>
		///
		/// Disposes this instance.
		///
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Prevents the finalizer from running after the explicit cleanup.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		///
		/// Disposes the specified disposing.
		///
		/// </summary>
		/// <param name="Disposing"></param>
		protected void Dispose(bool Disposing)
		{
			// References are dropped only on the explicit path; the finalizer path leaves
			// everything as it is. The connection and transaction objects are never closed or
			// disposed here, so they remain owned by the caller, and sqlConnection keeps its
			// value.
			if (Disposing)
			{
				this._InternalRETURN_VALUE = null;
				this._InternalId = null;
				this._InternalInstitutionFK = null;
				this._InternalUserFK = null;
				this._InternalRoleFK = null;
				this._InternalVer = null;
				this.sqlException = null;
				this.otherException = null;
				this.connectionString = null;
				this.sqlTransaction = null;
			}
		}

		~spD_VtkUserRoles()
		{
			Dispose(false);
		}
		#endregion

		/// <summary>
		///
		/// Return the value of the property StoredProcedure.
		///
		/// </summary>
		public String StoredProcedure
		{
			get
			{
				// This returns the same literal as StoredProcedureName, so a rename must change
				// both.
				return "spD_VtkUserRoles";
			}
		}

		/// <summary>
		///
		/// Return the value of the property errorSource.
		///
		/// </summary>
		public ErrorSourceEnum ErrorSource
		{
			get
			{
				return errorSource;
			}
		}

		/// <summary>
		///
		/// Reset all the parameters values with null.
		///
		/// </summary>
		public void Reset()
		{
			// Clears all six values and the error state. The connection, transaction, connection
			// string and timeout are left untouched, so the instance can run another call on the
			// same connection.
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalInstitutionFK = null;
			_InternalUserFK = null;
			_InternalRoleFK = null;
			_InternalVer = null;

			this.sqlException = null;
			this.otherException = null;

			this.errorSource = ErrorSourceEnum.Err0_NoError;
		}

		/// <summary>
		///
		/// Set or return the value of the property sqlTransaction.
		///
		/// </summary>
		public SqlTransaction SqlTransaction
		{
			get
			{
				return sqlTransaction;
			}
			set
			{
				sqlTransaction = value;
			}
		}

		/// <summary>
		///
		/// Set or return the value of the property sqlConnection.
		///
		/// </summary>
		public SqlConnection SqlConnection
		{
			get
			{
				return sqlConnection;
			}
			set
			{
				sqlConnection = value;
			}
		}

		/// <summary>
		///
		/// Return the value of the property sqlException.
		///
		/// </summary>
		public SqlException SqlException
		{
			get
			{
				return sqlException;
			}
		}

		/// <summary>
		///
		/// Return the value of the property otherException.
		///
		/// </summary>
		public Exception OtherException
		{
			get
			{
				return otherException;
			}
		}

		/// <summary>
		///
		/// Set or return the value of the property ConnectionString.
		///
		/// </summary>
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


		/// <summary>
		///
		/// Set or return the value of the property CommandTimeOut.
		///
		/// </summary>
		public int CommandTimeOut
		{
			get
			{
				return commandTimeOut;
			}
			set
			{
				commandTimeOut = value;
				// Zero or a negative value falls back to the default; for example, -10 stores 30
				// and 90 stays 90.
				if (commandTimeOut <= 0) commandTimeOut = 30;
			}
		}

		/// <summary>
		///
		/// Return the value of the property _RETURN_VALUE.
		///
		/// </summary>
		public object _RETURN_VALUE
		{
			get
			{
				return _InternalRETURN_VALUE;
			}
		}
		
		/// <summary>
		///
		/// Set the value of the property _RETURN_VALUE.
		///
		/// </summary>
		internal void setRETURN_VALUE(object value)
		{
			// This is internal so that only this assembly fills in the return value; outside code
			// can only read it through _RETURN_VALUE.
			this._InternalRETURN_VALUE = value;
		}

		/// <summary>
		///
		/// Set or return the value of the property _Id.
		///
		/// </summary>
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

		/// <summary>
		///
		/// Set or return the value of the property _InstitutionFK.
		///
		/// </summary>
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

		/// <summary>
		///
		/// Set or return the value of the property _UserFK.
		///
		/// </summary>
		public object _UserFK
		{
			get
			{
				return _InternalUserFK;
			}
			set
			{
				_InternalUserFK = value;
			}
		}

		/// <summary>
		///
		/// Set or return the value of the property _RoleFK.
		///
		/// </summary>
		public object _RoleFK
		{
			get
			{
				return _InternalRoleFK;
			}
			set
			{
				_InternalRoleFK = value;
			}
		}

		/// <summary>
		///
		/// Set or return the value of the property _Ver.
		///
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
