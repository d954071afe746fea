#pragma warning disable 0618

using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
	///<summary>
	/// This class serves as the parameters data structure of the 'spU_VtkAffiliatedOrganizations' stored procedure
	///</summary>
	[Serializable] public class spU_VtkAffiliatedOrganizations : MarshalByRefObject, IDisposable, IErrorInformation
	{
	    /// <summary>
	    /// This returns the same name as StoredProcedure. Both must match the CommandText that the
	    /// executing class sets for this procedure.
	    /// </summary>
	    public string StoredProcedureName { get { return "spU_VtkAffiliatedOrganizations";  } }
		
	    ///<summary>
		/// This method implements the Dispose() pattern.
		///</summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		///<summary>
		/// This method disposes of VTK objects.
		///</summary>
		protected void Dispose(bool Disposing)
		{
			// References are only dropped here. Nothing is closed or disposed, so whoever created
			// the transaction or connection still owns it. SqlConnection and errorSource keep
			// their values.
			if (Disposing)
			{
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalStationFK = null;
				_InternalOrganizationFK = null;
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
		

        #region IErrorInformation Members
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		
		///<summary>
		/// This property holds the stored procedure name ('spU_VtkAffiliatedOrganizations').
		///</summary>
		public string StoredProcedure { get { return "spU_VtkAffiliatedOrganizations"; } }
		///<summary>
		/// This property holds an ErrorSourceEnum item that indicates the origin of the error.
		///</summary>
		public ErrorSourceEnum ErrorSource { get { return errorSource; } }
		///<summary>
		/// This method returns the object to its original constructed state.
		///</summary>
		public void Reset()
		{
			// Parameter values, the return value and the error state are cleared. SqlConnection,
			// SqlTransaction, ConnectionString and CommandTimeOut are kept, so the object can be
			// refilled and run again on the same connection.
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalStationFK = null;
			_InternalOrganizationFK = null;
			_InternalVer = null;
			_InternalConsiderNull = null;
			
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}

		///<summary>
		/// This property holds an optional SqlTransaction.
		///</summary>
		public SqlTransaction SqlTransaction
		{
			set { sqlTransaction = value; }
			get { return sqlTransaction; }
		}
        private System.Data.SqlClient.SqlTransaction sqlTransaction = null;

		///<summary>
		/// This property holds an optional SqlConnection.
		///</summary>
		public SqlConnection SqlConnection
		{
			set { sqlConnection = value;}
			get { return sqlConnection; }
		}
		private SqlConnection sqlConnection = null;

		///<summary>
		/// This property holds an eventual SqlException raised during the stored procedure execution. It is null otherwise.
		///</summary>
		public SqlException SqlException { get { return sqlException; } }
		internal SqlException sqlException;

		///<summary>
		/// This property holds an eventual Exception raised during the stored procedure execution. It is null otherwise.
		///</summary>
		public Exception OtherException { get { return otherException; } }
		internal Exception otherException;

		///<summary>
		/// This property holds optional ConnectionString to the database.
		///</summary>
		public string ConnectionString
		{
			set	{connectionString = value;}
			get	{return connectionString;}
		}
		private string connectionString;

		///<summary>
		/// This property holds optional CommandTimeOut to the database.
		///</summary>
		public int CommandTimeOut
		{
			set
			{
				commandTimeOut = value;
				// Zero or a negative value falls back to 30 seconds, so the ADO.NET meaning of 0
				// (wait with no limit) cannot be requested. For example, setting 0 or -5 gives 30,
				// and setting 120 keeps 120.
				if (commandTimeOut <= 0) commandTimeOut = 30;
			}

			get {return commandTimeOut;}
		}
		private int commandTimeOut = 30;
		#endregion
		
	    #region public attributes
		
		///<summary>
		/// This property returns the value of the _RETURN_VALUE parameter.
		///</summary>
		public object _RETURN_VALUE
		{
			// This is read-only from outside. The executing class fills it after the call, and it
			// is null when the procedure returned no value.
			get {return _InternalRETURN_VALUE;}
		}
		///<summary>
		/// This method sets the value of _RETURN_VALUE.
		///</summary>
		internal void setRETURN_VALUE(object value)
		{
			 // Only code in this assembly sets the return value, so callers cannot overwrite it.
			 _InternalRETURN_VALUE = value; 
		}
		///<summary>
		/// This property sets/returns the value of the _Id parameter.
		///</summary>
		public object _Id
		{
			get	{	return _InternalId; }
			// Values are untyped. A null here is sent as SQL NULL. Any other value is passed as it
			// is and must convert to the parameter's declared type.
			set	{ _InternalId = value; }
		}

		///<summary>
		/// This property sets/returns the value of the _StationFK parameter.
		///</summary>
		public object _StationFK
		{
			get	{	return _InternalStationFK; }
			set	{ _InternalStationFK = value; }
		}

		///<summary>
		/// This property sets/returns the value of the _OrganizationFK parameter.
		///</summary>
		public object _OrganizationFK
		{
			get	{	return _InternalOrganizationFK; }
			set	{ _InternalOrganizationFK = value; }
		}

		///<summary>
		/// This property sets/returns the value of the _Ver parameter.
		///</summary>
		public object _Ver
		{
			get	{	return _InternalVer; }
			set	{ _InternalVer = value; }
		}

		///<summary>
		/// This property sets/returns the value of the _ConsiderNull parameter.
		///</summary>
		public object _ConsiderNull
		{
			get	{	return _InternalConsiderNull; }
			set	{ _InternalConsiderNull = value; }
		}
		
		#endregion

		private object _InternalRETURN_VALUE = null;
		private object _InternalId = null;
		private object _InternalStationFK = null;
		private object _InternalOrganizationFK = null;
		private object _InternalVer = null;
		private object _InternalConsiderNull = null;
	} //End class
} //End namespace
