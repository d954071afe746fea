/*
 * Carries the inputs, return value and error state for one call to the spU_VtkInstitutions stored
 * procedure. Inputs are held as untyped objects with public get and set, where null means no value
 * was given. The return value and the error fields can be written only from inside the assembly.
 * Connection, transaction, connection string and timeout are plain settings for whatever runs the
 * procedure, and Reset prepares the object for reuse.
 */
#region Locals

using System;
using System.Data.SqlClient;

#endregion

namespace Welneria.Vtk.DataClasses.Parameters
{
	/// <summary>
	/// <para>
	///   Parameters object for Stored procedure <b>spU_VtkInstitutions</b>.
	/// </para>
	/// <para>Last time generated 1/23/2014 11:16:07 AM</para>
	/// </summary>

	[Serializable]
	public class spU_VtkInstitutions : System.MarshalByRefObject, IDisposable, IErrorInformation
	{
		#region Data members

		/// <summary>
		/// Starts as Err0_NoError and is internal so code running the procedure can record which
		/// stage failed; callers read it back through ErrorSource.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		/// <summary>
		/// Exceptions are stored here rather than thrown; SqlException and OtherException expose
		/// them read-only.
		/// </summary>
		internal SqlException sqlException;
		internal Exception otherException;
		private SqlTransaction sqlTransaction = null;
		/// <summary>
		/// A caller-supplied connection and optional transaction; this class never closes or
		/// disposes either of them.
		/// </summary>
		private SqlConnection sqlConnection = null;
		private string connectionString = null;
		/// <summary>
		/// In seconds; 30 is both the default and the value that any non-positive setting falls
		/// back to.
		/// </summary>
		private int commandTimeOut = 30;

		//Declare the variables to hold the values.
		private object _InternalRETURN_VALUE;

		/// <summary>
		/// Every input below is stored as object with no type or range check; null means unset.
		/// </summary>
		private object _InternalId;

		private object _InternalNameOfInstitution;

		private object _InternalStationNumber;

		private object _InternalParentInstitutionFK;

		private object _InternalAdministrativeParentFK;

		private object _InternalStreetAddress1;

		private object _InternalStreetAddress2;

		private object _InternalCity;

		private object _InternalStateFK;

		private object _InternalZipCode;

		private object _InternalVer;

		private object _InternalConsiderNull;

		#endregion

		/// <summary>
		/// Returns the same name as StoredProcedure.
		/// </summary>
		public string StoredProcedureName
		{
			get { return "spU_VtkInstitutions"; }
		}

		#region Dispose

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the true path does anything: it clears inputs, return value, exceptions, connection
		/// string and transaction, but keeps sqlConnection, errorSource and commandTimeOut.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				_InternalRETURN_VALUE = null;

				_InternalId = null;

				_InternalNameOfInstitution = null;

				_InternalStationNumber = null;

				_InternalParentInstitutionFK = null;

				_InternalAdministrativeParentFK = null;

				_InternalStreetAddress1 = null;

				_InternalStreetAddress2 = null;

				_InternalCity = null;

				_InternalStateFK = null;

				_InternalZipCode = null;

				_InternalVer = null;

				_InternalConsiderNull = null;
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

		/// <summary>
		/// Name of the stored procedure this object is going to use/is using.
		/// </summary>
		public string StoredProcedure
		{
			get { return "spU_VtkInstitutions"; }
		}

		#endregion

		#region Implementation of IErrorInformation
		public ErrorSourceEnum ErrorSource
		{
			get { return errorSource; }
		}

		/// <summary>
		/// Clears inputs, return value and all error state, including errorSource. It keeps the
		/// connection, transaction, connection string and timeout, so the object can be filled and
		/// run again.
		/// </summary>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;

			_InternalNameOfInstitution = null;

			_InternalStationNumber = null;

			_InternalParentInstitutionFK = null;

			_InternalAdministrativeParentFK = null;

			_InternalStreetAddress1 = null;

			_InternalStreetAddress2 = null;

			_InternalCity = null;

			_InternalStateFK = null;

			_InternalZipCode = null;

			_InternalVer = null;

			_InternalConsiderNull = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}

		public SqlTransaction SqlTransaction
		{
			get { return sqlTransaction; }
			set { sqlTransaction = value; }
		}

		public SqlConnection SqlConnection
		{
			get { return sqlConnection; }
			set { sqlConnection = value; }
		}

		public SqlException SqlException
		{
			get { return sqlException; }
		}

		public Exception OtherException
		{
			get { return otherException; }
		}

		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}

		public int CommandTimeOut
		{
			get { return commandTimeOut; }
			set
			{
				// Example: assigning 0 or -10 leaves 30; assigning 90 leaves 90.
				commandTimeOut = value;
				if (commandTimeOut <= 0) commandTimeOut = 30;
			}
		}

		#endregion

		#region Implementation of Input Parameters

		/// <summary>
		/// Read-only to callers; only code in the same assembly can set it, through
		/// setRETURN_VALUE.
		/// </summary>
		public object _RETURN_VALUE
		{
			get { return _InternalRETURN_VALUE; }
		}

		internal void setRETURN_VALUE(object value)
		{
			_InternalRETURN_VALUE = value;
		}

		public object _Id
		{
			get { return _InternalId; }
			set { _InternalId = value; }
		}

		public object _NameOfInstitution
		{
			get { return _InternalNameOfInstitution; }
			set { _InternalNameOfInstitution = value; }
		}

		public object _StationNumber
		{
			get { return _InternalStationNumber; }
			set { _InternalStationNumber = value; }
		}

		public object _ParentInstitutionFK
		{
			get { return _InternalParentInstitutionFK; }
			set { _InternalParentInstitutionFK = value; }
		}

		public object _AdministrativeParentFK
		{
			get { return _InternalAdministrativeParentFK; }
			set { _InternalAdministrativeParentFK = value; }
		}

		public object _StreetAddress1
		{
			get { return _InternalStreetAddress1; }
			set { _InternalStreetAddress1 = value; }
		}

		public object _StreetAddress2
		{
			get { return _InternalStreetAddress2; }
			set { _InternalStreetAddress2 = value; }
		}

		public object _City
		{
			get { return _InternalCity; }
			set { _InternalCity = value; }
		}

		public object _StateFK
		{
			get { return _InternalStateFK; }
			set { _InternalStateFK = value; }
		}

		public object _ZipCode
		{
			get { return _InternalZipCode; }
			set { _InternalZipCode = value; }
		}

		public object _Ver
		{
			get { return _InternalVer; }
			set { _InternalVer = value; }
		}

		/// <summary>
		/// Passed through unchanged like the other inputs; this class gives it no meaning of its
		/// own.
		/// </summary>
		public object _ConsiderNull
		{
			get { return _InternalConsiderNull; }
			set { _InternalConsiderNull = value; }
		}

		#endregion
	}
}
