using System;
using System.Data;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Base for a volunteer-hours record. Its key is the six values VolunteerId, StationId,
	/// OrganizationId, ScheduleId, BenefitingServiceId and DateWorked, as used by FillData and
	/// DoesExist. Int32.MinValue and DateTime.MinValue mean "no value entered", and the Validate
	/// methods reject them.
	/// </summary>
	public abstract class VolunteerHoursBase : EntityBase
	{
		// fields
		protected internal Int32 id;
		protected internal Int32 volunteerId;
		protected internal Int32 stationId;
		protected internal Int32 organizationId;
		protected internal Int32 scheduleId;
		protected internal Int32 benefitingServiceId;
		protected internal DateTime dateWorked;
		protected internal Int32 hoursWorked;
		protected internal String recordStatus;
		protected internal Int32 version;

		/// <summary>
		/// Set only by Save, from the value Insert returns.
		/// </summary>
		public int ID
		{
			// This is read-only
			get {      
				return this.id; 
			}
		}

		public int VolunteerId
		{
			get {      
				return this.volunteerId; 
			}
			set {      
				// Each tracked setter marks the entity changed, so Save writes it; Save skips the
				// write when nothing was marked.
				this.isChanged = true;
				this.volunteerId = value; 
			}
		}

		public int StationId
		{
			get {      
				return this.stationId; 
			}
			set {      
				this.isChanged = true;
				this.stationId = value; 
			}
		}

		public int OrganizationId
		{
			get {      
				return this.organizationId; 
			}
			set {      
				this.isChanged = true;
				this.organizationId = value; 
			}
		}

		public int ScheduleId
		{
			get {      
				return this.scheduleId; 
			}
			set {      
				this.isChanged = true;
				this.scheduleId = value; 
			}
		}

		public int BenefitingServiceId
		{
			get {      
				return this.benefitingServiceId; 
			}
			set {      
				this.isChanged = true;
				this.benefitingServiceId = value; 
			}
		}

		public DateTime DateWorked
		{
			get {      
				return this.dateWorked; 
			}
			set {      
				this.isChanged = true;
				this.dateWorked = value; 
			}
		}

		public int HoursWorked
		{
			get {      
				return this.hoursWorked; 
			}
			set {      
				this.isChanged = true;
				this.hoursWorked = value; 
			}
		}

		public string RecordStatus
		{
			get {      
				return this.recordStatus; 
			}
			// Unlike the other setters, this one does not set isChanged, so Save writes nothing
			// when RecordStatus is the only change.
			set {      
				this.recordStatus = value; 
			}
		}

		public int Version
		{
			// This is read-only
			get {      
				return this.version; 
			}
		}

		/// <summary> 	PK constructors 	 </summary>
		protected VolunteerHoursBase(ApplicationConnection appCon) : base(appCon) {}

		protected VolunteerHoursBase(  Int32 VolunteerId
			, Int32 StationId
			, Int32 OrganizationId
			, Int32 ScheduleId
			, Int32 BenefitingServiceId
			, DateTime DateWorked
			,ApplicationConnection appCon) : base(appCon)
		{
			this.FillData(VolunteerId
				, StationId
				, OrganizationId
				, ScheduleId
				, BenefitingServiceId
				, DateWorked);
		}

		/// <summary>
		/// Used for creating volunteer hours using a DataRow
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="appCon"></param>
		protected VolunteerHoursBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
		{
			// These direct casts throw if a column holds DBNull. FillCommon must run before
			// Populate so that dataSrv exists when Populate runs.
			this.FillCommon((Int32) dr["VolunteerFK"]
				, (Int32) dr["StationFK"]
				, (Int32) dr["OrganizationFK"]
				, (Int32) dr["ScheduleFK"]
				, (Int32) dr["BenefitingServiceFK"]
				, (DateTime) dr["DateWorked"]
				);
			this.Populate(dr);
		}

		/// <summary>
		/// Fill the entity with default values for a new entity.
		/// </summary>
		protected void FillDataNew()
		{
			// Called for its side effects: the delete flags and the data service. The zero keys it
			// sets are overwritten just below.
			this.FillCommon(0
				, 0
				, 0
				, 0
				, 0
				, DateTime.Today
				);
			this.isNew = true;

			// MinValue marks each field as not entered, so validation fails until a real value is
			// set. Leaving the zeros from FillCommon would let them pass the required checks.
			this.volunteerId = Int32.MinValue;
			this.stationId = Int32.MinValue;
			this.organizationId = Int32.MinValue;
			this.scheduleId = Int32.MinValue;
			this.benefitingServiceId = Int32.MinValue;
			this.dateWorked = DateTime.MinValue;
			this.hoursWorked = Int32.MinValue;
			this.recordStatus = "E";
			this.version = 1;
		}

		private void FillData(Int32 VolunteerId
			, Int32 StationId
			, Int32 OrganizationId
			, Int32 ScheduleId
			, Int32 BenefitingServiceId
			, DateTime DateWorked)
		{
			// The key fields and dataSrv must be in place before Refresh runs.
			this.FillCommon(VolunteerId
				, StationId
				, OrganizationId
				, ScheduleId
				, BenefitingServiceId
				, DateWorked);
			this.Refresh();
		}

		/// <summary>
		/// Every path that sets key fields comes through here, and this is where dataSrv is
		/// created. Dispose, Save and DoesExist all rely on that data service.
		/// </summary>
		private void FillCommon(Int32 VolunteerId
			, Int32 StationId
			, Int32 OrganizationId
			, Int32 ScheduleId
			, Int32 BenefitingServiceId
			, DateTime DateWorked)
		{
			// we don't create our PK

			this.volunteerId = VolunteerId;
			this.stationId = StationId;
			this.organizationId = OrganizationId;
			this.scheduleId = ScheduleId;
			this.benefitingServiceId = BenefitingServiceId;
			this.dateWorked = DateWorked;
			this.allowDelete = true;
			this.allowUnDelete = true;

			// create our data service object
			this.dataSrv = new VolunteerHoursMsSqlSrv(this);
		}

		/// <summary>
		/// Release unmanaged resources.
		/// </summary>
		public override void Dispose()
		{
			this.dataSrv.Dispose();
		}

		/// <summary>
		/// Validate the proposed property 'VolunteerId' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateVolunteerId(int value, ApplicationConnection appCon)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "VolunteerHours";
			results.PropertyName = "VolunteerId";
        
			//int
			//Check for Foreign Key if exists                
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				// The sentinel is checked first, so the existence lookup below never runs for an
				// unset value.
				if (value == int.MinValue)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'VolunteerId' is a required. No value is entered.";
				}
			}

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				// The existence query runs only when the connection enables foreign key checks.
				// Otherwise any non-sentinel id passes.
				if (appCon.DoForeignKeyChecks && !VolunteerBase.DoesExist(value))
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'VolunteerId' is not valid. (" + value + ")";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'StationId' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateStationId(int value, ApplicationConnection appCon)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "VolunteerHours";
			results.PropertyName = "StationId";
        
			//int
			//Check for Foreign Key if exists                
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value == int.MinValue)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'StationId' is a required. No value is entered.";
				}
			}

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				// StationId is checked against StationParametersBase.
				if (appCon.DoForeignKeyChecks && !StationParametersBase.DoesExist(value))
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'StationId' is not valid. (" + value + ")";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'OrganizationId' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateOrganizationId(int value, ApplicationConnection appCon)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "VolunteerHours";
			results.PropertyName = "OrganizationId";
        
			//int
			//Check for Foreign Key if exists                
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value == int.MinValue)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'OrganizationId' is a required. No value is entered.";
				}
			}

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (appCon.DoForeignKeyChecks && !OrganizationBase.DoesExist(value))
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'OrganizationId' is not valid. (" + value + ")";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'ScheduleId' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateScheduleId(int value, ApplicationConnection appCon)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "VolunteerHours";
			results.PropertyName = "ScheduleId";
        
			//int
			//Check for Foreign Key if exists                
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value == int.MinValue)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'ScheduleId' is a required. No value is entered.";
				}
			}

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				// ScheduleId is checked against ScheduleWorkdayBase.
				if (appCon.DoForeignKeyChecks && !ScheduleWorkdayBase.DoesExist(value))
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'ScheduleId' is not valid. (" + value + ")";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'BenefitingServiceId' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateBenefitingServiceId(int value, ApplicationConnection appCon)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "VolunteerHours";
			results.PropertyName = "BenefitingServiceId";
        
			//int
			//Check for Foreign Key if exists                
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value == int.MinValue)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'BenefitingServiceId' is a required. No value is entered.";
				}
			}

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				// BenefitingServiceId is checked against ServiceBase.
				if (appCon.DoForeignKeyChecks && !ServiceBase.DoesExist(value))
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'BenefitingServiceId' is not valid. (" + value + ")";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'DateWorked' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateDateWorked(DateTime value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "VolunteerHours";
			results.PropertyName = "DateWorked";
        
			// SDT  (smalldatetime) : null = Y,  
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value == DateTime.MinValue)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'DateWorked' is a required. No value is entered.";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'HoursWorked' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateHoursWorked(int value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "VolunteerHours";
			results.PropertyName = "HoursWorked";
        
			//int
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				// Only the unset sentinel is rejected. Zero and negative hours pass.
				if (value == int.MinValue)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'HoursWorked' is a required. No value is entered.";
				}
			}

			return results;
		}

		/// <summary>
		/// Save this entity.
		/// </summary>
		public override ReturnStatus Save()
		{
			// if this entity was deleted then delete it
			if (this.isDeleted)
			{
				// A deleted entity skips validation and the change check, and returns whatever
				// returnStatus it held before.
				this.dataSrv.Delete();
				return this.returnStatus;
			}
			
			// otherwise insert/update it
			if (this.appCon.BypassValidation)
				this.returnStatus.Clear();
			else
				this.returnStatus = this.Validate();

			// With BypassValidation the status is cleared, not validated, so this throw depends
			// only on Validate's result.
			if (this.returnStatus.Status != ReturnStatusIndicator.Valid)
				throw new WelneriaValidationException(this.returnStatus.ErrorText, this.returnStatus.ClassName, this.returnStatus.PropertyName);

			// An unchanged entity returns the validated status and writes nothing.
			if (this.isChanged)
			{
				if (this.isNew)
				{
					// A new row gets its ID here. Clearing isNew afterwards makes the next save an
					// Update instead of a second Insert.
					this.id = this.dataSrv.Insert();
					this.isNew = false;
				}
				else
				{
					this.dataSrv.Update();
				}

				this.isChanged = false;
				// Refresh runs only after a write, with isChanged already cleared.
				this.Refresh();
			}
			
			return this.returnStatus;
		}

		/// <summary>
		/// Determines whether a record with a specific key exists.
		/// </summary>
		/// <returns>true if the entity exists, else false</returns>
		public static bool DoesExist(System.Int32 iVolunteerFK, System.Int32 iStationFK, System.Int32 iOrganizationFK, System.Int32 iScheduleFK, System.Int32 iBenefitingServiceFK, System.DateTime dDateWorked)
		{
			// Looks a record up by the six key values, not by ID.
			return VolunteerHoursMsSqlSrv.DoesExist(iVolunteerFK, iStationFK, iOrganizationFK, iScheduleFK, iBenefitingServiceFK, dDateWorked);
		}

		#region ToString methods

		/// <summary>
		/// Return the String representation of the named property.
		/// </summary>
		/// <param name="prop">property name</param>
		public virtual string ToString(string prop)
		{			
			// VolunteerFK          
			if (prop == "VolunteerId")
				return this.volunteerId.ToString();

			// StationFK          
			if (prop == "StationId")
				return this.stationId.ToString();

			// OrganizationFK          
			if (prop == "OrganizationId")
				return this.organizationId.ToString();

			// ScheduleFK          
			if (prop == "ScheduleId")
				return this.scheduleId.ToString();

			// BenefitingServiceFK          
			if (prop == "BenefitingServiceId")
				return this.benefitingServiceId.ToString();

			// DateWorked          
			if (prop == "DateWorked")
				return this.dateWorked.ToString();

			// HoursWorked          
			if (prop == "HoursWorked")
				return this.hoursWorked.ToString();

			// RecordStatus          
			if (prop == "RecordStatus")
				return this.recordStatus.ToString();

			// Version          
			if (prop == "Version")
				return this.version.ToString();
			
			// Names are matched against the property names, such as "VolunteerId", not the column
			// names. Any other name returns "None" and does not throw.
			return "None";
		}
		#endregion ToString methods
	}
}
