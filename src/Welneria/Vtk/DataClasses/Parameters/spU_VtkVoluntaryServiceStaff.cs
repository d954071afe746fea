/*
 * Carries the inputs, return code and error state for one call of the spU_VtkVoluntaryServiceStaff
 * stored procedure. A caller fills the object-typed underscore properties and may supply a
 * connection string, an open SqlConnection or a SqlTransaction. The executor class of the same
 * name in the StoredProcedures namespace reads these, sends each null property as DBNull, and
 * writes back errorSource, the caught exception and the return code through the internal members.
 * Reset clears inputs, result and error state so one instance can serve another call, while
 * connection, transaction, connection string and timeout are kept.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

namespace Welneria.Vtk.DataClasses.Parameters
{
	/******************************************************
	 *	Stored Procedure: spU_VtkVoluntaryServiceStaff
	 *	Process Request:
	 *	Update VAVS Service Committee Membership information
	 *	Results: (RETURN_VALUE Translation):
	 *	0 = no error was encountered by the update
	 *	1 = duplicate user/program. someone with same name has already been given type of service
	 *	2 = invalid user id.  user fk is not a valid user id
	 *	3 = invalid syncronization.  verification number does not match
	 *	4 = invalid user privileges.  
	 *	5 = invalid is visn constraint.
	 *	6 = invalid institution fk.  institution id is not valid
	 *	7 = invalid report order, must be numeric.
	 *	8 = invalid comment length
	 *	9 = missing employee selection
	 *	10 = invalid type of service selection
	*******************************************************/
	[Serializable()]
	public class spU_VtkVoluntaryServiceStaff : System.MarshalByRefObject, IDisposable, IErrorInformation
	{
		#region Internal variables
		/// <summary>
		/// Marks the stage that was running when a call failed; the executor sets it before each
		/// stage and returns it to Err0_NoError only after a fully successful run.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		/// <summary>
		/// The executor stores a caught SqlException here and any other exception in
		/// otherException; a later call does not clear either one, only Reset or Dispose does.
		/// </summary>
		internal SqlException sqlException = null;
		internal Exception otherException = null;
		private string connectionString;
		/// <summary>
		/// Boxed procedure return code, or null before a call and when the procedure's return slot
		/// came back as DBNull.
		/// </summary>
		private object _InternalRETURN_VALUE = null;
		/// <summary>
		/// The inputs are typed object so that null can mean "send DBNull"; a non-null value is
		/// handed to SqlClient unchanged and converted only when the command runs.
		/// </summary>
		private object _InternalId = null;
		private object _InternalUserFK = null;
		private object _InternalInstitutionFK = null;
		private object _InternalReportOrder = null;
		private object _InternalIsChief = null;
		private object _InternalIsVISNLiaison = null;
		private object _InternalProgramFK = null;
		private object _InternalComment = null;
		private object _InternalVer = null;
		private object _InternalConsiderNull = null;
		/// <summary>
		/// When sqlConnection is set, the executor builds its command on that connection and
		/// neither opens nor closes it; a transaction, if given, must belong to that connection.
		/// </summary>
		private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
		private SqlConnection sqlConnection = null;
		private int commandTimeOut = 30;
		#endregion Internal variables

		#region Public Members
		/// <summary>
		/// StoredProcedureName / read only
		/// </summary>
		public string StoredProcedureName
		{
			get{return "spU_VtkVoluntaryServiceStaff";}
		}
		#endregion Public Members

		#region Constructors and Destructors
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Only drops references; nothing is closed or disposed here, so a supplied connection or
		/// transaction stays the caller's to end.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if(Disposing)
			{
				//// Explicitly set root objects to null to ensure garbage collection
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalUserFK = null;
				_InternalInstitutionFK = null;
				_InternalReportOrder = null;
				_InternalIsChief = null;
				_InternalIsVISNLiaison = null;
				_InternalProgramFK = null;
				_InternalComment = null;
				_InternalVer = null;
				_InternalConsiderNull = null;
				sqlException = null;
				otherException = null;
				connectionString = null;
				sqlTransaction = null;
			}
		}
		~spU_VtkVoluntaryServiceStaff()
		{
			Dispose(false);
		}
		#endregion Constructors and Destructors

		#region Public Methods
		public string StoredProcedure
		{
			get{return "spU_VtkVoluntaryServiceStaff";}
		}
		public ErrorSourceEnum ErrorSource
		{
			get { return this.errorSource; }
		}
		/// <summary>
		/// Call this between uses of one instance, because Execute overwrites the return code and
		/// exceptions only on the paths it reaches, so stale values from the previous call could
		/// otherwise remain.
		/// </summary>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalUserFK = null;
			_InternalInstitutionFK = null;
			_InternalReportOrder = null;
			_InternalIsChief = null;
			_InternalIsVISNLiaison = null;
			_InternalProgramFK = null;
			_InternalComment = null;
			_InternalVer = null;
			_InternalConsiderNull = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}
		public System.Data.SqlClient.SqlTransaction SqlTransaction
		{
			get{return sqlTransaction;}
			set{sqlTransaction = value;}
		}
		public System.Data.SqlClient.SqlConnection SqlConnection
		{
			get{return sqlConnection;}
			set{sqlConnection = value;}
		}
		public SqlException SqlException
		{
			get {return this.sqlException;}
		}
		public Exception OtherException
		{
			get {return this.otherException;}
		}
		public string ConnectionString
		{
			get {return this.connectionString;}
			set {this.connectionString = value;}
		}
		/// <summary>
		/// Non-positive values fall back to the default: setting 0 or -5 reads back as 30, while
		/// 120 stays 120.
		/// </summary>
		public int CommandTimeOut
		{
			get { return this.commandTimeOut; }
			set 
			{ 
				this.commandTimeOut = value; 
				if(this.commandTimeOut <= 0) this.commandTimeOut = 30;
			}
		}
		#endregion Public Methods

		#region Public Methods: Property Accessors

		/// <summary>
		/// Check this against the header codes after Execute returns true; true only means the call
		/// completed, so a value of 1 still reports a duplicate.
		/// </summary>
		public object _RETURN_VALUE
		{
			get{return this._InternalRETURN_VALUE;}
		}
		internal void setRETURN_VALUE(object value){this._InternalRETURN_VALUE = value;}
		
		public object _Id
		{
			get{return _InternalId;}
			set{_InternalId = value;}
		}
		public object _UserFK
		{
			get{return _InternalUserFK;}
			set{_InternalUserFK = value;}
		}
		public object _InstitutionFK
		{
			get{return _InternalInstitutionFK;}
			set{_InternalInstitutionFK = value;}
		}
		public object _ReportOrder
		{
			get{return _InternalReportOrder;}
			set{_InternalReportOrder = value;}
		}
		public object _IsChief
		{
			get{return _InternalIsChief;}
			set{_InternalIsChief = value;}
		}
		public object _IsVISNLiaison
		{
			get{return _InternalIsVISNLiaison;}
			set{_InternalIsVISNLiaison = value;}
		}
		public object _ProgramFK
		{
			get{return _InternalProgramFK;}
			set{_InternalProgramFK = value;}
		}
		public object _Comment
		{
			get{return _InternalComment;}
			set{_InternalComment = value;}
		}
		public object _Ver
		{
			get{return _InternalVer;}
			set{_InternalVer = value;}
		}
		public object _ConsiderNull
		{
			get{return _InternalConsiderNull;}
			set{_InternalConsiderNull = value;}
		}
		#endregion
	}
}
