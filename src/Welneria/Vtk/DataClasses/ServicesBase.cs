/*
 * Holds one service record in memory, where typed fields stand in for table columns and each
 * public setter marks the object as changed. The constructors pick one of three ways to get data:
 * start blank through FillDataNew, load by id, or fill from a DataRow. Each way that goes through
 * FillCommon creates the ServicesMsSqlSrv object that Save, DoesExist and Dispose use. Static
 * Validate methods each check one value and return a ReturnStatus. Save deletes, inserts or
 * updates through that data service, then calls Refresh.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;
namespace Welneria.Vtk.DataClasses {

	/// <summary>
	/// The is a genenerically generated DataClass file. <para/>
	/// Modifications made here will not be overwritten. <para/>
	/// </summary>
	public abstract class ServicesBase : EntityBase {

		// Fields
		#region -Fields

		protected internal int id;
		/// <summary>
		/// The fields are protected internal so other code in the assembly can set them directly,
		/// which skips the setters and leaves isChanged untouched.
		/// </summary>
		protected internal string serviceTitle;
		protected internal string mailStop;
		protected internal int typeId;
		protected internal bool isOwnVAVSCommittee;
		protected internal string primaryPhone;
		protected internal string secondaryPhone;
		protected internal string faxNumber;
		protected internal decimal operatingCosts;
		protected internal decimal staffCosts;
		protected internal DateTime lastUpdated;
		protected internal int version;
		protected internal string chiefManager;
		#endregion

		// Properties
		#region -Properties

		public int ID {
			get { return id; }
			// Every setter sets isChanged even when the new value equals the old one, so any
			// assignment makes Save write the record.
			set {
				isChanged = true;
				id = value;
			}
		}

		public string ServiceTitle {
			get { return serviceTitle; }
			set {
				isChanged = true;
				serviceTitle = value;
			}
		}

		public string MailStop {
			get { return mailStop; }
			set {
				isChanged = true;
				mailStop = value;
			}
		}

		public int TypeId {
			get { return typeId; }
			set {
				isChanged = true;
				typeId = value;
			}
		}

		public bool IsOwnVAVSCommittee {
			get { return isOwnVAVSCommittee; }
			set {
				isChanged = true;
				isOwnVAVSCommittee = value;
			}
		}

		public string PrimaryPhone {
			get { return primaryPhone; }
			set {
				isChanged = true;
				primaryPhone = value;
			}
		}

		public string SecondaryPhone {
			get { return secondaryPhone; }
			set {
				isChanged = true;
				secondaryPhone = value;
			}
		}

		public string FaxNumber {
			get { return faxNumber; }
			set {
				isChanged = true;
				faxNumber = value;
			}
		}

		public decimal OperatingCosts {
			get { return operatingCosts; }
			set {
				isChanged = true;
				operatingCosts = value;
			}
		}

		public decimal StaffCosts {
			get { return staffCosts; }
			set {
				isChanged = true;
				staffCosts = value;
			}
		}

		public DateTime LastUpdated {
			get { return lastUpdated; }
			set {
				isChanged = true;
				lastUpdated = value;
			}
		}

		/// <summary>
		/// There is no public setter; version changes only through the field, for example in
		/// FillDataNew or from code in the same assembly.
		/// </summary>
		public int Version {
			get { return version; }
		}

		public string ChiefManager {
			get { return chiefManager; }
			set {
				isChanged = true;
				chiefManager = value;
			}
		}
		#endregion

		// Constructors
		#region -Constructors

		protected ServicesBase(ApplicationConnection appCon) : base(appCon) {}

		protected ServicesBase(int id, ApplicationConnection appCon) : base(appCon) { 
			FillData(id);
		}
		
		protected ServicesBase(DataRow dr, ApplicationConnection appCon):base(appCon) {
			// The cast needs a non-null integer in the row's InstitutionFK column, or it throws
			// before Populate runs; FillCommon receives that value as its id argument.
			FillCommon((int) dr["InstitutionFK"]);
			Populate(dr);
		}

		/// <summary>
		/// Blank state for a record not yet in the database: isNew makes Save call Insert rather
		/// than Update. MinValue and string.Empty mark values that have not been set, and the
		/// validators skip exactly these values.
		/// </summary>
		protected void FillDataNew() {
			FillCommon(0);
			isNew = true;

			id = System.Int32.MinValue;
			serviceTitle = string.Empty;
			mailStop = string.Empty;
			typeId = System.Int32.MinValue;
			isOwnVAVSCommittee = false;
			primaryPhone = string.Empty;
			secondaryPhone = string.Empty;
			faxNumber = string.Empty;
			operatingCosts = Decimal.MinValue;
			staffCosts = Decimal.MinValue;
			lastUpdated = DateTime.MinValue;
			
			version = 1;
			chiefManager = string.Empty;
		}
		
		private void FillData(int id) {
			// FillCommon runs first so that id and dataSrv are already set when Refresh is called.
			FillCommon(id);
			Refresh();
		}

		private void FillCommon(int id) {
			this.id = id;
			allowDelete = true;
			allowUnDelete = true;
			// Each call creates a new data service bound to this object; Save, DoesExist and
			// Dispose use it.
			dataSrv = new ServicesMsSqlSrv(this);
		}
		#endregion
		
		/// <summary>
		/// Releases all resources used by this instance.
		/// </summary>
		public override void Dispose() {
			dataSrv.Dispose();
		}
		// Validation
		#region -Validation

		protected static ReturnStatus ValidateServiceTitle(string value) {

		// Each check also tests that the status is still Valid, so only the first failure is
		// reported. The value must not be null, because a null passes the empty check and then
		// fails on value.Length.
		ReturnStatus returnStatus = new ReturnStatus();
		returnStatus.ClassName = "Services";
		returnStatus.PropertyName = "ServiceTitle";
		// ServiceTitle is the only required text field; the other text validators return early on
		// an empty string, but here an empty string makes the status Invalid.
		if (returnStatus.Status == ReturnStatusIndicator.Valid
			&& value == string.Empty) {
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "Error: 'ServiceTitle' is a required. No value is entered.";
			}

		if (returnStatus.Status == ReturnStatusIndicator.Valid
				&& value.Length > 30) {
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "Error: 'ServiceTitle' length (" 
					+ value.Length.ToString() + ") is greater than 30 characters.";
			}
			return returnStatus;
		}

		protected static ReturnStatus ValidateMailStop(string value) {
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Services";
			returnStatus.PropertyName = "MailStop";
			// An empty mail stop counts as no value and is valid; only non-empty values over 6
			// characters fail.
			if (value == string.Empty) return returnStatus;

			if (returnStatus.Status == ReturnStatusIndicator.Valid
				&& value.Length > 6) {
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "Error: 'MailStop' length (" 
					+ value.Length.ToString() + ") is greater than 6 characters.";
			}
			return returnStatus;
		}

		protected static ReturnStatus ValidateTypeId(int value,ApplicationConnection appCon) {

		ReturnStatus returnStatus = new ReturnStatus();
		returnStatus.ClassName = "Services";
		returnStatus.PropertyName = "TypeId";
		// Int32.MinValue is the "not set" marker from FillDataNew, so a type that has not been set
		// is valid.
		if (value == Int32.MinValue) return returnStatus;

			if (returnStatus.Status == ReturnStatusIndicator.Valid
				&& appCon.DoForeignKeyChecks 
					&& !ServiceTypeBase.DoesExist(value)) {
					returnStatus.Status = ReturnStatusIndicator.Invalid;
					returnStatus.ErrorText = "Error: 'TypeId' is not valid. (" + value + ")";
				}
			return returnStatus;
		}

		protected static ReturnStatus ValidateIsOwnVAVSCommittee(bool value) {
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Services";
			returnStatus.PropertyName = "IsOwnVAVSCommittee";
			// Every input, including false, returns the new ReturnStatus unchanged, as the cost
			// and date validators below also do.
			if (value == false)  return returnStatus;  // any value will suffice right now
			return returnStatus;
		}

		protected static ReturnStatus ValidatePrimaryPhone(string value) {
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Services";
			returnStatus.PropertyName = "PrimaryPhone";
			if (value == string.Empty) return returnStatus;

			if (returnStatus.Status == ReturnStatusIndicator.Valid
				&& value.Length > 30) {
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "Error: 'PrimaryPhone' length (" 
					+ value.Length.ToString() + ") is greater than 30 characters.";
			}
			return returnStatus;
		}

		protected static ReturnStatus ValidateSecondaryPhone(string value) {
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Services";
			returnStatus.PropertyName = "SecondaryPhone";
			if (value == string.Empty) return returnStatus;

			if (returnStatus.Status == ReturnStatusIndicator.Valid
				&& value.Length > 30) {
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "Error: 'SecondaryPhone' length (" 
					+ value.Length.ToString() + ") is greater than 30 characters.";
			}
			return returnStatus;
		}

		protected static ReturnStatus ValidateFaxNumber(string value) {
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Services";
			returnStatus.PropertyName = "FaxNumber";
			if (value == string.Empty) return returnStatus;

			if (returnStatus.Status == ReturnStatusIndicator.Valid
				&& value.Length > 30) {
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "Error: 'FaxNumber' length (" 
					+ value.Length.ToString() + ") is greater than 30 characters.";
			}
			return returnStatus;
		}

		protected static ReturnStatus ValidateOperatingCosts(decimal value) {
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Services";
			returnStatus.PropertyName = "OperatingCosts";
			if (value == Decimal.MinValue)  return returnStatus;  // any value will suffice right now
			return returnStatus;
		}

		protected static ReturnStatus ValidateStaffCosts(decimal value) {
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Services";
			returnStatus.PropertyName = "StaffCosts";
			if (value == Decimal.MinValue)  return returnStatus;  // any value will suffice right now
			return returnStatus;
		}

		protected static ReturnStatus ValidateLastUpdated(DateTime value) {
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Services";
			returnStatus.PropertyName = "LastUpdated";
			if (value == DateTime.MinValue)  return returnStatus;  // any value will suffice right now
			return returnStatus;
		}

		protected static ReturnStatus ValidateChiefManager(string value) {
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Services";
			returnStatus.PropertyName = "ChiefManager";
			if (value == string.Empty) return returnStatus;

			if (returnStatus.Status == ReturnStatusIndicator.Valid
				&& value.Length > 30) {
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "Error: 'ChiefManager' length (" 
					+ value.Length.ToString() + ") is greater than 30 characters.";
			}
			return returnStatus;
		}
		#endregion


		/// <summary>
		/// Verifies if data has changed since last refresh. 
		/// If no data changes or if data is invalid then there will be no attempt to save. 
		/// If data is valid an attempt to save will be made. New VtkServices will have Insert
		/// called. All others will call an Update.
		/// </summary>
		/// <returns>ReturnStatus</returns>
		public override ReturnStatus Save() {
			
			// A deleted object skips validation entirely and returns the current returnStatus as
			// it stands.
			if (isDeleted) {
				dataSrv.Delete();
				return returnStatus;
			}	else {
				// With BypassValidation on, the status is cleared rather than computed, so Save
				// goes on to write without running Validate.
				if (appCon.BypassValidation) returnStatus.Clear();
				else returnStatus = Validate();
				// Any status other than Valid throws, so nothing is written; the exception carries
				// the failing class and property names from the status.
				if (returnStatus.Status != ReturnStatusIndicator.Valid) 
					throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
				// If nothing changed, no database call is made and no Refresh happens.
				if (isChanged) {
					if ( isNew )	{
						// Insert returns the new key, which replaces the MinValue placeholder;
						// isNew is cleared so the next Save calls Update.
						id = dataSrv.Insert();
						isNew = false;

					}	else dataSrv.Update();
					isChanged = false;
					// isChanged is reset before Refresh, so values reloaded from the database do
					// not count as changes.
					Refresh();
				}
				return returnStatus;
			}
		}

		/// <summary>
		/// Verify if record exists in database based on Id.
		/// </summary>
		/// <param name="idValue">Table Primary Key</param>
		/// <returns>bool</returns>
		public static bool DoesExist(int idValue) {
			// Static, so it works without an instance and goes straight to the data service class.
			return ServicesMsSqlSrv.DoesExist(idValue);
		}
		
		/// <summary>
		/// Overrides the base method and returns id.ToString()
		/// </summary>
		/// <returns>string</returns>
		public override string ToString() {
			return id.ToString();
		}

		/// <summary>
		/// Returns the value of the named public property as a string.
		/// </summary>
		/// <returns>string</returns>
		public virtual string ToString(string prop) {
			// Property names must match exactly, case included; any other name falls back to
			// ToString(), which returns the id. For a new object, asking for "OperatingCosts"
			// returns the text of Decimal.MinValue.
			if (prop == "ID") 
				return id.ToString();
			else if (prop == "ServiceTitle") 
				return serviceTitle.ToString();
			else if (prop == "MailStop") 
				return mailStop.ToString();
			else if (prop == "TypeId") 
				return typeId.ToString();
			else if (prop == "IsOwnVAVSCommittee") 
				return isOwnVAVSCommittee.ToString();
			else if (prop == "PrimaryPhone") 
				return primaryPhone.ToString();
			else if (prop == "SecondaryPhone") 
				return secondaryPhone.ToString();
			else if (prop == "FaxNumber") 
				return faxNumber.ToString();
			else if (prop == "OperatingCosts") 
				return operatingCosts.ToString();
			else if (prop == "StaffCosts") 
				return staffCosts.ToString();
			else if (prop == "LastUpdated") 
				return lastUpdated.ToString();
			else if (prop == "Version") 
				return version.ToString();
			else if (prop == "ChiefManager") 
				return chiefManager.ToString();
			else
				return ToString();
		}
	}
}
