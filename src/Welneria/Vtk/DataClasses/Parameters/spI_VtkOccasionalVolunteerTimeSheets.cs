namespace Welneria.Vtk.DataClasses.Parameters
{
	using System;
	using System.Data.SqlClient;

	/// <summary>
	/// Container/Parameters for the spI_VtkOccasionalVolunteerTimeSheets stored procedure. 
	/// </summary>
	[Serializable]
	public class spI_VtkOccasionalVolunteerTimeSheets :MarshalByRefObject, IDisposable, IErrorInformation
	{
	/// <summary>
	/// Gets the name of the stored procedure.
	/// </summary>
	public string StoredProcedureName
	{
		// Must return the same text as StoredProcedure, since both name the one procedure this
		// container serves.
		get { return "spI_VtkOccasionalVolunteerTimeSheets"; }	
	}

		#region Constructors, Destructors
		/// <summary>
		/// Puts all the system objects in the memory.
		/// </summary>
		public void Dispose()
		{
			// Clears the references first, then tells the runtime it no longer needs to finalize
			// this instance.
			this.Dispose(true);
			System.GC.SuppressFinalize( this );
		}
		
		/// <summary>
		/// Puts all the system objects in the memory.
		/// </summary>
		/// <param name="Disposing">
		/// Sent true to clear all the memory entities used to call the stored procedure.
		/// </param>
		protected void Dispose(bool Disposing)
		{
			// With false nothing is cleared, so the call from Finalize leaves every field as it
			// was.
			if (Disposing)
			{
				// Only references are dropped. Nothing here closes the connection or rolls back
				// the transaction, and sqlConnection and errorSource keep their values.
				this._InternalRETURN_VALUE = null;
				this._InternalId = null;
				this._InternalStationFK = null;
				this._InternalComments = null;
				this._InternalOrganizationFK = null;
				this._InternalServiceAssignmentFK = null;
				this._InternalNumberInGroup = null;
				this._InternalTotalHours = null;
				this._InternalDateWorkProvided = null;
				this._InternalRecordStatus = null;
				this._InternalVer = null;
				this.sqlException = null;
				this.otherException = null;
				this.connectionString = null;
				this.sqlTransaction = null;
			}
		}
		
		/// <summary>
		/// Destructor for the class with a call to the Dispose function.
		/// </summary>
		protected void Finalize()
		{
			this.Dispose(false);
		}
		#endregion

		#region General functions and properties
		/// <summary>
		/// Name of the stored procedure.
		/// </summary>
		public string StoredProcedure
		{
			get
			{
				return "spI_VtkOccasionalVolunteerTimeSheets";
			}
		}

		/// <summary>
		/// Source of the last error that occurred, or ErrorSourceEnum.Err0_NoError if no errors occurred.
		/// </summary>
		public ErrorSourceEnum ErrorSource
		{
			get { return this.errorSource; }
		}

		/// <summary>
		/// Resets all parameters in the container to initial values: Null.
		/// </summary>
		public void Reset()
		{
			// Keeps the connection string, connection, transaction and timeout, so one container
			// can insert several time sheets in turn on them.
			this._InternalRETURN_VALUE = null;
			this._InternalId = null;
			this._InternalStationFK = null;
			this._InternalComments = null;
			this._InternalOrganizationFK = null;
			this._InternalServiceAssignmentFK = null;
			this._InternalNumberInGroup = null;
			this._InternalTotalHours = null;
			this._InternalDateWorkProvided = null;
			this._InternalRecordStatus = null;
			this._InternalVer = null;
			// Clears the last call's error state so ErrorSource reads Err0_NoError until a new
			// failure is recorded.
			this.errorSource = ErrorSourceEnum.Err0_NoError;
			this.sqlException = null;
			this.otherException = null;
		}
		#endregion

		#region Common SqlParameters
		/// <summary>
		/// Declaration of the SqlTransaction object.
		/// Note:
		/// This allows it to make atomic transactions in the db.
		/// </summary>
		public SqlTransaction SqlTransaction
		{
			get { return this.sqlTransaction; }
			set { this.sqlTransaction = value; }
		}
		
		/// <summary>
		/// Declaration of the SqlConnection object.
		/// Note:
		/// This allows to pass an already open connection to the call.
		/// </summary>
		public SqlConnection SqlConnection
		{
			get { return this.sqlConnection; }
			set { this.sqlConnection = value; }
		}

		/// <summary>
		/// Declaration of the SqlException object.
		/// Note:
		/// This allows to get the SqlException message, source, stacktrace.
		/// </summary>
		public SqlException SqlException
		{
			get { return this.sqlException; }
		}
	
		/// <summary>
		/// Declaration of the OtherException object.
		/// Note:
		/// This allows to get the OtherException message, source, stacktrace.
		/// </summary>
		public Exception OtherException
		{
			get { return this.otherException; }
		}
		
		/// <summary>
		/// Connection string to the database (used locally instead of visiting the registry).
		/// </summary>
		public string ConnectionString
		{
			get { return this.connectionString; }
			set { this.connectionString = value; }
		}
		
		/// <summary>
		/// Command time out has a default value of 30 seconds.
		/// </summary>
		public int CommandTimeOut
		{
			get { return this.commandTimeOut; }
			set
			{
				// Zero and negative values fall back to the default. Setting 0 or -1 stores 30,
				// and setting 60 stores 60, so 0, which SqlCommand reads as no limit, is never
				// kept here.
				this.commandTimeOut = value;
				if (this.commandTimeOut <= 0)
					this.commandTimeOut = 30;
			}
		}
		#endregion

		#region Parameter properties

		#region _RETURN_VALUE
		/// <summary>
		/// This property refers to the return value of the stored procedure.
		/// </summary>
		public object _RETURN_VALUE
		{
			// Read-only to callers. Only code in this assembly can fill it, through
			// setRETURN_VALUE.
			get { return this._InternalRETURN_VALUE; }
		}

		/// <summary>
		/// Private function to set the value of the stored procedure return value.
		/// </summary>
		internal void setRETURN_VALUE(object value)
		{
			this._InternalRETURN_VALUE = value;
		}
		#endregion

		#region _Id
		/// <summary>
		/// This property refers to the parameter Id.
		/// </summary>
		public object _Id
		{
			get { return this._InternalId; }
			set { this._InternalId = value; }
		}
		#endregion

		#region _StationFK
		/// <summary>
		/// This property refers to the parameter StationFK.
		/// </summary>
		public object _StationFK
		{
			get { return this._InternalStationFK; }
			set { this._InternalStationFK = value; }
		}
		#endregion

		#region _Comments
		/// <summary>
		/// This property refers to the parameter Comments.
		/// </summary>
		public object _Comments
		{
			get { return this._InternalComments; }
			set { this._InternalComments = value; }
		}
		#endregion

		#region _OrganizationFK
		/// <summary>
		/// This property refers to the parameter OrganizationFK.
		/// </summary>
		public object _OrganizationFK
		{
			get { return this._InternalOrganizationFK; }
			set { this._InternalOrganizationFK = value; }
		}
		#endregion

		#region _ServiceAssignmentFK
		/// <summary>
		/// This property refers to the parameter ServiceAssignmentFK.
		/// </summary>
		public object _ServiceAssignmentFK
		{
			get { return this._InternalServiceAssignmentFK; }
			set { this._InternalServiceAssignmentFK = value; }
		}
		#endregion

		#region _NumberInGroup
		/// <summary>
		/// This property refers to the parameter NumberInGroup.
		/// </summary>
		public object _NumberInGroup
		{
			get { return this._InternalNumberInGroup; }
			set { this._InternalNumberInGroup = value; }
		}
		#endregion

		#region _TotalHours
		/// <summary>
		/// This property refers to the parameter TotalHours.
		/// </summary>
		public object _TotalHours
		{
			get { return this._InternalTotalHours; }
			set { this._InternalTotalHours = value; }
		}
		#endregion

		#region _DateWorkProvided
		/// <summary>
		/// This property refers to the parameter DateWorkProvided.
		/// </summary>
		public object _DateWorkProvided
		{
			// Typed object like the other parameters, so any value is accepted as assigned.
			get { return this._InternalDateWorkProvided; }
			set { this._InternalDateWorkProvided = value; }
		}
		#endregion

		#region _RecordStatus
		/// <summary>
		/// This property refers to the parameter RecordStatus.
		/// </summary>
		public object _RecordStatus
		{
			get { return this._InternalRecordStatus; }
			set { this._InternalRecordStatus = value; }
		}
		#endregion

		#region _Ver
		/// <summary>
		/// This property refers to the parameter Ver.
		/// </summary>
		public object _Ver
		{
			get { return this._InternalVer; }
			set { this._InternalVer = value; }
		}
		#endregion

		#endregion

		#region Internal properties
		/// <summary>
		/// Internal so that code in this assembly can record a failure. Callers read it back
		/// through ErrorSource, SqlException and OtherException.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

		internal SqlException	sqlException;
		internal Exception		otherException;

		// Stores the connection string at the local level,
		// instead of getting it from the registry
		private string connectionString;

		private SqlTransaction sqlTransaction	= null;
		private SqlConnection sqlConnection		= null;
		/// <summary>
		/// Same value the CommandTimeOut setter falls back to.
		/// </summary>
		private int commandTimeOut				= 30;

		/// <summary>
		/// Each parameter is held as object and starts as null. A new parameter needs its own line
		/// in both Reset and Dispose, or it survives them.
		/// </summary>
		private System.Object _InternalRETURN_VALUE;
		private System.Object _InternalId;
		private System.Object _InternalStationFK;
		private System.Object _InternalComments;
		private System.Object _InternalOrganizationFK;
		private System.Object _InternalServiceAssignmentFK;
		private System.Object _InternalNumberInGroup;
		private System.Object _InternalTotalHours;
		private System.Object _InternalDateWorkProvided;
		private System.Object _InternalRecordStatus;
		private System.Object _InternalVer;
		#endregion
	}
}
