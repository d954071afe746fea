/*
 * Holds one games-registration record in memory and controls how it is saved. The id and DataRow
 * constructors go through FillCommon, which records the id and creates a GamesRegistrationMsSqlSrv
 * bound to this instance; the connection-only constructor does not, and FillDataNew calls
 * FillCommon(0) and sets sentinel values for a new record. Setters mark the record changed, and
 * static per-field validators return a ReturnStatus. Save deletes a record marked deleted;
 * otherwise it validates unless the connection bypasses validation, throws on an invalid status,
 * and then inserts or updates and calls Refresh.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;
namespace Welneria.Vtk.DataClasses
{
	public abstract class GamesRegistrationBase : EntityBase
	{
        #region Fields	
	/// <summary>
	/// Set to 0 by FillDataNew for an unsaved record and replaced by the value Insert returns.
	/// </summary>
	protected internal int id;
	protected internal int stationProfilesId;	
	protected internal int vaEmployeeStatusId;	
	protected internal int gameScheduleId;	
	protected internal int shirtSizeId;	
	protected internal bool transportationStatus;
	protected internal string transportationStation;	
	protected internal string lodgingCode;	
	protected internal bool firstTimeParticipant;
	protected internal System.DateTime startDate;	
	protected internal System.DateTime endDate;	
	/// <summary>
	/// Starts at 1 for a new record and has no public setter.
	/// </summary>
	protected internal int version;
		
		#endregion
		
		#region CONSTRUCTORS
		/// <summary>
		///  Populates only CommonFields (appCon)
		/// </summary>
		protected GamesRegistrationBase( ApplicationConnection appCon ) : base(appCon)
		{
		}
		
		/// <summary>
		///  Populates instance and data.
		/// </summary>
		protected GamesRegistrationBase(int id, ApplicationConnection appCon ) : base(appCon)
		{
			FillData(id);
		}
		
		/// <summary>
		///  Populates instance and data.
		///  Used for populating instance with database row of data.
		/// </summary>
		protected GamesRegistrationBase(DataRow dr, ApplicationConnection appCon ) : base(appCon)
		{ 
			// The row must hold a non-null integer "Id" column, or the cast throws. FillCommon
			// runs first so the data service exists before Populate copies the row in.
			FillCommon((int)dr["Id"]);
			Populate(dr);
		}
		#endregion
		
		#region FILL DATA METHODS
		/// <summary>
		/// Setup batch-insert ready object.
		/// </summary>
		protected void FillDataNew()
		{
			// isChanged is not set here, so Save inserts a new record only after at least one
			// setter has run.
			FillCommon(0);
			isNew = true;
			// int.MinValue, String.Empty and DateTime.MinValue stand for no value. Most validators
			// return early on these; ValidateGameScheduleId instead rejects int.MinValue as
			// missing.
			stationProfilesId = int.MinValue;
			vaEmployeeStatusId = int.MinValue;
			gameScheduleId = int.MinValue;
			shirtSizeId = int.MinValue;
			transportationStatus = false;
			transportationStation = String.Empty;
			lodgingCode = String.Empty;
			firstTimeParticipant = false;
			startDate = DateTime.MinValue;
			endDate = DateTime.MinValue;
			version = 1;
		}
		
		/// <summary>
		/// Populates data for given id from database
		/// </summary>
		private void FillData(int id)
		{
			FillCommon(id);
			// Refresh is called after FillCommon, so the data service for this id already exists.
			Refresh();
		}

		/// <summary>
		/// Populates data for given id from database
		/// </summary>
		private void FillCommon(int id)
		{
			this.id = id;
			allowDelete = true;
			allowUnDelete = true;
			
			// Each FillCommon call replaces the data service with a new one bound to this
			// instance.
			dataSrv = new GamesRegistrationMsSqlSrv(this);
		}
		#endregion 

		#region DISPOSE
		/// <summary>
		/// Disposes only the data service.
		/// </summary>
		public override void Dispose()
		{
			dataSrv.Dispose();
		}
		#endregion
		
		#region PROPERTIES
		public int ID
		{
			get { return id; }
		}
		
		public int StationProfilesId
		{
			get { return stationProfilesId; }
			// Each setter marks the record changed even when the new value equals the old one, so
			// any assignment makes Save write the record.
			set 
			{
				isChanged = true;
				stationProfilesId = value; 
			}
		}
		
		public int VAEmployeeStatusId
		{
			get { return vaEmployeeStatusId; }
			set 
			{
				isChanged = true;
				vaEmployeeStatusId = value; 
			}
		}
		
		public int GameScheduleId
		{
			get { return gameScheduleId; }
			set 
			{
				isChanged = true;
				gameScheduleId = value; 
			}
		}
		
		public int ShirtSizeId
		{
			get { return shirtSizeId; }
			set 
			{
				isChanged = true;
				shirtSizeId = value; 
			}
		}
		
		public bool TransportationStatus
		{
			get { return transportationStatus; }
			set 
			{
				isChanged = true;
				transportationStatus = value; 
			}
		}
		
		public string TransportationStation
		{
			get { return transportationStation; }
			set 
			{
				isChanged = true;
				transportationStation = value; 
			}
		}
		
		public string LodgingCode
		{
			get { return lodgingCode; }
			set 
			{
				isChanged = true;
				lodgingCode = value; 
			}
		}
		
		public bool FirstTimeParticipant
		{
			get { return firstTimeParticipant; }
			set 
			{
				isChanged = true;
				firstTimeParticipant = value; 
			}
		}
		
		public DateTime StartDate
		{
			get { return startDate; }
			set 
			{
				isChanged = true;
				startDate = value; 
			}
		}
		
		public DateTime EndDate
		{
			get { return endDate; }
			set 
			{
				isChanged = true;
				endDate = value; 
			}
		}
		
		public int Version
		{
			get { return version; }
		}
		#endregion

		#region VALIDATE ONE METHODS
		/// <summary>
		/// int.MinValue means no station profile and returns before the foreign-key lookup.
		/// </summary>
		protected static ReturnStatus ValidateStationProfilesId(int value, ApplicationConnection appCon) 
		{
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "GamesRegistration";
			ret.PropertyName = "StationProfilesId";
			if (value == int.MinValue)
			{
				return ret;
			}
			#region ForeignKey Check
			// The existence lookup runs only when the connection enables foreign-key checks. When
			// checks are off, any id passes.
			if ((ret.Status == ReturnStatusIndicator.Valid) && 
				(appCon.DoForeignKeyChecks) &&
				(!StationProfileBase.DoesExist(value)))
			{  // violated foreign key constraint
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "Error: 'StationProfilesId' is not valid. (" + value + ")";
			}
			#endregion
			return ret;
		}
		
		protected static ReturnStatus ValidateVAEmployeeStatusId(int value, ApplicationConnection appCon) 
		{
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "GamesRegistration";
			ret.PropertyName = "VAEmployeeStatusId";
			if (value == int.MinValue)
			{
				return ret;
			}
			#region ForeignKey Check
			if ((ret.Status == ReturnStatusIndicator.Valid) && 
				(appCon.DoForeignKeyChecks) &&
				(!VAEmployeeStatusBase.DoesExist(value, appCon)))
			{  // violated foreign key constraint
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "Error: 'VAEmployeeStatusId' is not valid. (" + value + ")";
			}
			#endregion
			return ret;
		}
		
		protected static ReturnStatus ValidateGameScheduleId(int value, ApplicationConnection appCon) 
		{
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "GamesRegistration";
			ret.PropertyName = "GameScheduleId";
			#region Required Fields check
			// GameScheduleId is the one required id. Here int.MinValue sets Invalid, and because
			// the status is no longer Valid, the foreign-key lookup below is skipped.
			if ((ret.Status == ReturnStatusIndicator.Valid) && (value == int.MinValue)) 
			{
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "Error: 'GameScheduleId' is a required. No value is entered.";
			}
			#endregion
			#region ForeignKey Check
			if ((ret.Status == ReturnStatusIndicator.Valid) && 
				(appCon.DoForeignKeyChecks) &&
				(!GamesScheduleBase.DoesExist(value)))
			{  // violated foreign key constraint
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "Error: 'GameScheduleId' is not valid. (" + value + ")";
			}
			#endregion
			return ret;
		}
		
		protected static ReturnStatus ValidateShirtSizeId(int value, ApplicationConnection appCon) 
		{
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "GamesRegistration";
			ret.PropertyName = "ShirtSizeId";
			if (value == int.MinValue)
			{
				return ret;
			}
			#region ForeignKey Check
			if ((ret.Status == ReturnStatusIndicator.Valid) && 
				(appCon.DoForeignKeyChecks) &&
				(!ShirtSizeBase.DoesExist(value)))
			{  // violated foreign key constraint
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "Error: 'ShirtSizeId' is not valid. (" + value + ")";
			}
			#endregion
			return ret;
		}
		
		protected static ReturnStatus ValidateTransportationStatus(bool value) 
		{
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "GamesRegistration";
			ret.PropertyName = "TransportationStatus";
			return ret;
		}
		
		protected static ReturnStatus ValidateTransportationStation(string value) 
		{
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "GamesRegistration";
			ret.PropertyName = "TransportationStation";
			if (value == string.Empty)
			{
				return ret;
			}
			#region MaxLength Check
			// For example, "ABCDE" (5 characters) is rejected, while an empty string has already
			// returned before this length test.
			if ((ret.Status == ReturnStatusIndicator.Valid) && (value.Length > 4)) 
			{
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "Error: 'TransportationStation' length (" + value.Length + ") is greater than 4 characters.";
			}
			#endregion
			return ret;
		}
		
		protected static ReturnStatus ValidateLodgingCode(string value) 
		{
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "GamesRegistration";
			ret.PropertyName = "LodgingCode";
			if (value == string.Empty)
			{
				return ret;
			}
			#region MaxLength Check
			// A 51-character code fails this check and a 50-character one passes.
			if ((ret.Status == ReturnStatusIndicator.Valid) && (value.Length > 50)) 
			{
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "Error: 'LodgingCode' length (" + value.Length + ") is greater than 50 characters.";
			}
			#endregion
			return ret;
		}
		
		protected static ReturnStatus ValidateFirstTimeParticipant(bool value) 
		{
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "GamesRegistration";
			ret.PropertyName = "FirstTimeParticipant";
			return ret;
		}
		
		/// <summary>
		/// Both paths return the same status, so every start date is accepted, including
		/// DateTime.MinValue; ValidateEndDate behaves the same way.
		/// </summary>
		protected static ReturnStatus ValidateStartDate(DateTime value) 
		{
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "GamesRegistration";
			ret.PropertyName = "StartDate";
			if (value == DateTime.MinValue)
			{
				return ret;
			}
			return ret;
		}
		
		protected static ReturnStatus ValidateEndDate(DateTime value) 
		{
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "GamesRegistration";
			ret.PropertyName = "EndDate";
			if (value == DateTime.MinValue)
			{
				return ret;
			}
			return ret;
		}
		#endregion
		
		#region SAVE
		/// <summary>
		/// A record marked deleted is removed without validation, and the existing returnStatus is
		/// returned unchanged.
		/// </summary>
		public override ReturnStatus Save()
        { 
			if (isDeleted) 
			{
				dataSrv.Delete();
				return returnStatus;
			} 

			// With BypassValidation set, the status is cleared instead of running Validate.
			if (appCon.BypassValidation)
				returnStatus.Clear();
			else
				returnStatus = Validate();

			// Any status other than Valid throws before any write. The exception carries the
			// status's error text, class name and property name.
			if (returnStatus.Status != ReturnStatusIndicator.Valid)
				throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
			// An unchanged record skips the database and returns the validation status.
			if (isChanged) 
			{
				if (isNew) 
				{
					// The value Insert returns becomes the id, replacing the 0 set by FillDataNew.
					id = dataSrv.Insert();
					isNew = false;
				} 
				else 
				{
					dataSrv.Update();
				}
				// isChanged is cleared before Refresh, and Refresh runs only after a write.
				isChanged = false;
	
				Refresh();
			}
            return returnStatus;
        }
        #endregion

		#region INSTANCE METHODS
		/// <summary>
		/// Static, so it needs no instance; the existence check is delegated to the data service
		/// class.
		/// </summary>
		public static bool DoesExist(int idValue, ApplicationConnection appCon)
		{
			return GamesRegistrationMsSqlSrv.DoesExist(idValue, appCon);
		}

		public override string ToString()
		{
			return id.ToString();
		}
		
		/// <summary>
		/// Matching is exact and case-sensitive. Any other name falls back to ToString(), which
		/// returns the id, so ToString("id") gives the same text as ToString("ID").
		/// </summary>
		public virtual string ToString(string prop)
		{
			if (prop == "ID") 
				return id.ToString();		
			else if (prop == "StationProfilesId") 
				return stationProfilesId.ToString();		
			else if (prop == "VAEmployeeStatusId") 
				return vaEmployeeStatusId.ToString();		
			else if (prop == "GameScheduleId") 
				return gameScheduleId.ToString();		
			else if (prop == "ShirtSizeId") 
				return shirtSizeId.ToString();		
			else if (prop == "TransportationStatus") 
				return transportationStatus.ToString();		
			else if (prop == "TransportationStation") 
				return transportationStation.ToString();		
			else if (prop == "LodgingCode") 
				return lodgingCode.ToString();		
			else if (prop == "FirstTimeParticipant") 
				return firstTimeParticipant.ToString();		
			else if (prop == "StartDate") 
				return startDate.ToString();		
			else if (prop == "EndDate") 
				return endDate.ToString();		
			else if (prop == "Version") 
				return version.ToString();		
			else  
				return ToString();
		}
    
        #endregion
    }
}
