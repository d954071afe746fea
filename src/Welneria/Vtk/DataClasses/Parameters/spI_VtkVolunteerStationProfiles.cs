using System;
using System.Data.SqlClient;
namespace Welneria.Vtk.DataClasses.Parameters
{
	/// <summary>
	/// Inserts one or more rows.
	 ///</summary>
	[Serializable()]
	public class spI_VtkVolunteerStationProfiles : System.MarshalByRefObject, System.IDisposable, DataClasses.IErrorInformation
	{
		#region "Class variables and properties (Public)"
			/// <summary>
			/// Name of the stored procedure these parameters belong to. StoredProcedure returns the
			/// same string.
			/// </summary>
			public string StoredProcedureName
			{ 
				get{return "spI_VtkVolunteerStationProfiles";}
			}
		#endregion "Class variables and attributess (Public)"
		#region "Class initialization and destruction"
		/// <summary>
		/// Deallocates all properties, closes any open connection and releases other database
		/// related resources.
		///</summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Clears every parameter value, both stored exceptions, the connection string and the
		/// transaction reference. Only the Disposing path does this; the call from Finalize passes
		/// false and clears nothing.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if(Disposing) {
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalStationFK = null;
				_InternalVolunteerFK = null;
				_InternalVolunteerContactInfoFK = null;
				_InternalNextOfKinFK = null;
				_InternalEntryDate = null;
				_InternalYearsAtStation = null;
				_InternalPriorYearsHoursServed = null;
				_InternalCurrentYearHoursServed = null;
				_InternalHoursLastAward = null;
				_InternalDateLastAward = null;
				_InternalAwardCodesFK = null;
				_InternalTerminationDate = null;
				_InternalIsTerminatedWithCause = null;
				_InternalRemarks = null;
				_InternalMethodOfTransportation = null;
				_InternalEligibleForMeals = null;
				_InternalVer = null;
				sqlException = null;
				otherException = null;
				connectionString = null;
				sqlTransaction = null;
			}
		}
		protected void Finalize()
		{
			this.Dispose(false);			
		}
		#endregion "Class intitialization and deallocation"
		#region "Implementation of 'IStoredProcedure' interface"
			public string StoredProcedure
			{
				get {return "spI_VtkVolunteerStationProfiles";}
			}
			public ErrorSourceEnum ErrorSource
			{
				get{return this.errorSource;}
			}
			/// <summary>
			/// Clears all parameter values and the error state so the object can be filled for
			/// another call. The connection, transaction, connection string and timeout are kept,
			/// so the same object can run again on the same connection and transaction.
			/// </summary>
			public void Reset()
			{
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalStationFK = null;
				_InternalVolunteerFK = null;
				_InternalVolunteerContactInfoFK = null;
				_InternalNextOfKinFK = null;
				_InternalEntryDate = null;
				_InternalYearsAtStation = null;
				_InternalPriorYearsHoursServed = null;
				_InternalCurrentYearHoursServed = null;
				_InternalHoursLastAward = null;
				_InternalDateLastAward = null;
				_InternalAwardCodesFK = null;
				_InternalTerminationDate = null;
				_InternalIsTerminatedWithCause = null;
				_InternalRemarks = null;
				_InternalMethodOfTransportation = null;
				_InternalEligibleForMeals = null;
				_InternalVer = null;
				this.errorSource = ErrorSourceEnum.Err0_NoError;
				this.sqlException = null;
				this.otherException = null;
			}
			public SqlTransaction SqlTransaction
			{
				set{this.sqlTransaction = value;}
				get{return this.sqlTransaction;}
			}
			public SqlConnection SqlConnection
			{
				set{this.sqlConnection = value;}
				get{return this.sqlConnection;}
			}
			public SqlException SqlException
			{
				get {return this.sqlException;}
			}
			public System.Exception OtherException
			{
				get {return this.otherException;}
			}
			public string ConnectionString
			{
				get {return this.connectionString;}
				set {this.connectionString = value;}
			}
			/// <summary>
			/// Zero or negative values become 30 seconds; setting 0 or -5 leaves 30. A 0 therefore
			/// never reaches SqlCommand.CommandTimeout, where it would mean no time limit.
			/// </summary>
			public int CommandTimeOut
			{
				set {
					this.commandTimeOut = value;
					if(this.commandTimeOut <= 0)
						this.commandTimeOut = 30;
				}
				get {return this.commandTimeOut;}
			}
			/// <summary>
			/// Internal so the stored procedure class can record the failing stage and the caught
			/// exception. Callers read them only through the public properties.
			/// </summary>
			internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
			internal SqlException sqlException;
			internal System.Exception otherException;
			private SqlTransaction sqlTransaction = null;
			private SqlConnection sqlConnection = null;
			private int commandTimeOut = 30;
			private string connectionString;
		#endregion "Implementation of 'IStoredProcedureParameters' interface"
		#region "Parameters management"
			/// <summary>
			/// Every parameter is held as object. Null is sent as DBNull, and any other value goes
			/// to the SqlParameter unchanged, so its type must fit the declared database type.
			/// </summary>
			private object _InternalRETURN_VALUE;
			/// <summary>
			/// Initialized by the procedure and returned by the procedure do not create 'Write' method.
			///Return value from the stored procedure. No 'Write' method must be created (RETURN_VALUE is a read-only parameter)
			///</summary>
			public object _RETURN_VALUE
			{
				get {return this._InternalRETURN_VALUE;}
			}
			// Set method for RETURN_VALUE paraameter
			internal void setRETURN_VALUE(object value)
			{
				_InternalRETURN_VALUE = value;
			}
			private object _InternalId;
			/// <summary>
			/// Initialized by the procedure and returned by the procedure in User Defined Class '_Read/_Write' method INTEGER.
			///Primary key.
			///</summary>
			public object _Id
			{
				get {return this._InternalId;}
				set {this._InternalId = value;}
			}
			private object _InternalStationFK;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Foreign table reference.
			///</summary>
			public object _StationFK
			{
				get {return this._InternalStationFK;}
				set {this._InternalStationFK = value;}
			}
			private object _InternalVolunteerFK;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Foreign table reference.
			///</summary>
			public object _VolunteerFK
			{
				get {return this._InternalVolunteerFK;}
				set {this._InternalVolunteerFK = value;}
			}
			private object _InternalVolunteerContactInfoFK;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Foreign table reference.
			///</summary>
			public object _VolunteerContactInfoFK
			{
				get {return this._InternalVolunteerContactInfoFK;}
				set {this._InternalVolunteerContactInfoFK = value;}
			}
			private object _InternalNextOfKinFK;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Foreign table reference.
			///</summary>
			public object _NextOfKinFK
			{
				get {return this._InternalNextOfKinFK;}
				set {this._InternalNextOfKinFK = value;}
			}
			private object _InternalEntryDate;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method DATE.
			///Date first volunteered.
			///</summary>
			public object _EntryDate
			{
				get {return this._InternalEntryDate;}
				set {this._InternalEntryDate = value;}
			}
			private object _InternalYearsAtStation;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Years Volunteer has served at Station.
			///</summary>
			public object _YearsAtStation
			{
				get {return this._InternalYearsAtStation;}
				set {this._InternalYearsAtStation = value;}
			}
			private object _InternalPriorYearsHoursServed;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Hours Volunteer has served at Station in years prior to current year.
			///</summary>
			public object _PriorYearsHoursServed
			{
				get {return this._InternalPriorYearsHoursServed;}
				set {this._InternalPriorYearsHoursServed = value;}
			}
			private object _InternalCurrentYearHoursServed;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Hours Volunteer has served during current year.
			///</summary>
			public object _CurrentYearHoursServed
			{
				get {return this._InternalCurrentYearHoursServed;}
				set {this._InternalCurrentYearHoursServed = value;}
			}
			private object _InternalHoursLastAward;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Hours Volunteer was awarded for exceptional service.
			///</summary>
			public object _HoursLastAward
			{
				get {return this._InternalHoursLastAward;}
				set {this._InternalHoursLastAward = value;}
			}
			private object _InternalDateLastAward;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method DATE.
			///Date of last hours award for exceptional service.
			///</summary>
			public object _DateLastAward
			{
				get {return this._InternalDateLastAward;}
				set {this._InternalDateLastAward = value;}
			}
			private object _InternalAwardCodesFK;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Foreign table reference.
			///</summary>
			public object _AwardCodesFK
			{
				get {return this._InternalAwardCodesFK;}
				set {this._InternalAwardCodesFK = value;}
			}
			private object _InternalTerminationDate;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method DATE.
			///Date Volunteer stopped volunteering at Station.
			///</summary>
			public object _TerminationDate
			{
				get {return this._InternalTerminationDate;}
				set {this._InternalTerminationDate = value;}
			}
			private object _InternalIsTerminatedWithCause;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method BIT.
			///Y when Volunteer stopped volunteering at Station with cause.
			///</summary>
			public object _IsTerminatedWithCause
			{
				get {return this._InternalIsTerminatedWithCause;}
				set {this._InternalIsTerminatedWithCause = value;}
			}
			private object _InternalRemarks;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method VARCHAR.
			///Additional Comments.
			///</summary>
			public object _Remarks
			{
				get {return this._InternalRemarks;}
				set {this._InternalRemarks = value;}
			}
			private object _InternalMethodOfTransportation;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method VARCHAR.
			///Method volunteer uses to get to Station. 'P' is public transportation; 'V' is medical center van; 'O' is Own car or Ride Share
			///</summary>
			public object _MethodOfTransportation
			{
				get {return this._InternalMethodOfTransportation;}
				set {this._InternalMethodOfTransportation = value;}
			}
			private object _InternalEligibleForMeals;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Foreign table reference.
			///</summary>
			public object _EligibleForMeals
			{
				get {return this._InternalEligibleForMeals;}
				set {this._InternalEligibleForMeals = value;}
			}
			private object _InternalVer;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Record version used to track concurrency.
			///</summary>
			public object _Ver
			{
				get {return this._InternalVer;}
				set {this._InternalVer = value;}
			}
		#endregion // "Parameters management"
	}
}
