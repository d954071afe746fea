/*
 * Carries _Id, _PreferredLanguageForLoginFK and _Ver into the spD_VtkVolunteers stored procedure
 * and carries its return value and error state back out, for use by the StoredProcedures executor
 * of the same name. The caller fills the values and optional connection settings, calls Execute,
 * then reads ErrorSource, SqlException, OtherException and _RETURN_VALUE. Reset clears the values
 * and errors between calls but keeps the connection settings.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
	#region spD_VtkVolunteers(out_parameters, integrated errors)
	/// <summary>
	/// This class stores the name of the stored procedure, the parameters and errors as class members.
	/// </summary>
	[Serializable] 
	public class spD_VtkVolunteers : MarshalByRefObject, IDisposable, IErrorInformation
	{ 
		// Properties manipulation methods

		// Stored procedure name manipulation methods
		public string StoredProcedureName
		{
			// The executor fills CommandText from its own literal, not from this property or
			// StoredProcedure.
			get {return "spD_VtkVolunteers";}
		}

		// IDisposable methods
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// On true, nulls the values, exceptions, connection string and transaction reference. The
		/// connection and transaction are not closed, rolled back or disposed.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing) 
			{
				this._InternalRETURN_VALUE = null;
				this._InternalId = null;
				this._InternalPreferredLanguageForLoginFK = null;
				this._InternalVer = null;
				this.sqlException = null;
				this.otherException = null;
				this.connectionString = null;
				this.sqlTransaction = null;
			}
		}

		/// <summary>
		/// The false path leaves all fields untouched.
		/// </summary>
		protected void Finalize() 
		{
			Dispose(false);
		}

		// Stored procedure name class member manipulation methods
		public string StoredProcedure
		{
			get {return "spD_VtkVolunteers";}
		}

		/// <summary>
		/// After a successful Execute, holds the boxed int return value, or null if the procedure
		/// returned a database NULL.
		/// </summary>
		private object _InternalRETURN_VALUE;
		// RETURN_VALUE properties manipulation methods
		public object _RETURN_VALUE
		{
			get {return _InternalRETURN_VALUE;}
		}
		internal void setRETURN_VALUE(object value) {_InternalRETURN_VALUE = value;}

		/// <summary>
		/// Left null, each value here reaches the procedure as DBNull. Set, it is bound as
		/// SqlDbType.Int and must convert to an int when the command executes.
		/// </summary>
		private object _InternalId;
		// Id properties manipulation methods
		public object _Id
		{
			get {return _InternalId;}
			set {_InternalId = value;}
		}

		/// <summary>
		/// Follows the same null-to-DBNull rule as _Id and _Ver.
		/// </summary>
		private object _InternalPreferredLanguageForLoginFK;
		// PreferredLanguageForLoginFK properties manipulation methods
		public object _PreferredLanguageForLoginFK
		{
			get {return _InternalPreferredLanguageForLoginFK;}
			set {_InternalPreferredLanguageForLoginFK = value;}
		}

		private object _InternalVer;
		// Ver properties manipulation methods
		public object _Ver
		{
			get {return _InternalVer;}
			set {_InternalVer = value;}
		}

		#region ErrorInformation
		// Error properties & methods

		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		public ErrorSourceEnum ErrorSource
		{
			get {return errorSource;}
		}

		/// <summary>
		/// Restores Err0_NoError and clears the values and exceptions. The connection string,
		/// connection, transaction and timeout stay as set.
		/// </summary>
		public void Reset()
		{
			// Resets the internal data members
			this._InternalRETURN_VALUE = null;
			this._InternalId = null;
			this._InternalPreferredLanguageForLoginFK = null;
			this._InternalVer = null;
			this.errorSource = ErrorSourceEnum.Err0_NoError;
			this.sqlException = null;
			this.otherException = null;
		}

		/// <summary>
		/// Written by the executor stage that caught a SqlException. Any other exception type goes
		/// to otherException instead.
		/// </summary>
		internal SqlException sqlException = null;
		private SqlTransaction sqlTransaction = null;
		private SqlConnection sqlConnection = null;
		/// <summary>
		/// While non-null, the executor does not close the connection it opened, so the transaction
		/// can continue on it.
		/// </summary>
		public SqlTransaction SqlTransaction
		{ 
			get {return sqlTransaction;}
			set {sqlTransaction = value;}
		}

		/// <summary>
		/// When non-null, the executor uses this connection and skips ConnectionString entirely.
		/// Opening and closing it stay with the caller.
		/// </summary>
		public SqlConnection SqlConnection
		{ 
			get {return sqlConnection;}
			set {sqlConnection = value;}
		}

		public SqlException SqlException
		{ 
			get {return sqlException;}
		}

		internal Exception otherException = null;
		public Exception OtherException
		{ 
			get {return otherException;}
		}

		private string connectionString;
		/// <summary>
		/// Takes priority in the executor whenever it is non-empty and no SqlConnection is set.
		/// </summary>
		public string ConnectionString
		{ 
			get {return connectionString;}
			set {connectionString = value;}
		}
		#endregion ErrorInformation


		// Command properties
		private int commandTimeOut = 30;
		public int CommandTimeOut
		{ 
			get {return commandTimeOut;}
			set 
			{
				commandTimeOut = value;
				// A value of zero or less is replaced by 30: 0 and -10 both read back 30, while 90
				// stays 90.
				if(commandTimeOut <= 0) commandTimeOut = 30;
			}
		}

	}
 
	#endregion spD_VtkVolunteers

}
