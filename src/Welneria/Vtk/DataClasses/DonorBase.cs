/*
 * Holds one Donor record's fields in memory and moves them to and from storage through a
 * DonorMsSqlSrv that each instance creates for itself. A new instance starts in one of three ways:
 * the appCon-only constructor sets nothing itself and FillDataNew supplies the defaults, the id
 * constructor reloads the fields through Refresh, and the DataRow constructor copies a row through
 * Populate. Property setters store a value and mark the object changed. Save then deletes, or
 * validates and inserts or updates, and reloads. The static Validate methods each check one field
 * and return a ReturnStatus naming the class and property, treating Int32.MinValue and
 * String.Empty as "no value".
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;
namespace Welneria.Vtk.DataClasses
{ 
	
	/// <summary>
	/// Data class that represents Donor business entities.
	/// </summary>
	/// <remarks>
	/// This generated file should not be altered. If the spec is changed then the file should be regenerated using the CodeGenerator.
	/// If a different business logic operation is required, the Donor type could be subclassed or a related type could be created.
	/// </remarks>
	public abstract class DonorBase : EntityBase
	{	
		/* Core data */
		protected internal Int32 id;
		/// <summary>
		/// Int32 fields use Int32.MinValue for "no value" and String fields use String.Empty, as
		/// FillDataNew sets them and the validators test them. Being protected internal, they can
		/// be set by subclasses and same-assembly code without marking the object changed.
		/// </summary>
		protected internal Int32 donorTypeId;
		protected internal Int32 institutionId;
		protected internal Int32 organizationId;
		protected internal String namePrefix;
		protected internal String firstName;
		protected internal String middleName;
		protected internal String lastName;
		protected internal String nameSuffix;
		protected internal String donorAffiliation;
		protected internal String address1;
		protected internal String address2;
		protected internal String city;
		protected internal Int32 stateId;
		protected internal String zip;
		/// <summary>
		/// No setter exists for this field; FillDataNew starts it at 1.
		/// </summary>
		protected internal Int32 version;

		/// <summary>
		/// Read-only to callers; the constructors set it, and Save replaces it with the key that
		/// dataSrv.Insert returns.
		/// </summary>
		public Int32 ID { get {return id;}}
		public Int32 DonorTypeId
		{
			get { return donorTypeId;}
			set 
			{
				// Every setter marks the object changed before storing, even when the new value
				// equals the old one, so the next Save writes the record.
				isChanged = true;
				donorTypeId = value;
			}
		}
		public Int32 InstitutionId
		{
			get { return institutionId;}
			set 
			{
				isChanged = true;
				institutionId = value;
			}
		}
		public Int32 OrganizationId
		{
			get { return organizationId;}
			set 
			{
				isChanged = true;
				organizationId = value;
			}
		}
		public String NamePrefix
		{
			get { return namePrefix;}
			set 
			{
				isChanged = true;
				namePrefix = value;
			}
		}
		public String FirstName
		{
			get { return firstName;}
			set 
			{
				isChanged = true;
				firstName = value;
			}
		}
		public String MiddleName
		{
			get { return middleName;}
			set 
			{
				isChanged = true;
				middleName = value;
			}
		}
		public String LastName
		{
			get { return lastName;}
			set 
			{
				isChanged = true;
				lastName = value;
			}
		}
		public String NameSuffix
		{
			get { return nameSuffix;}
			set 
			{
				isChanged = true;
				nameSuffix = value;
			}
		}
		public String DonorAffiliation
		{
			get { return donorAffiliation;}
			set 
			{
				isChanged = true;
				donorAffiliation = value;
			}
		}
		public String Address1
		{
			get { return address1;}
			set 
			{
				isChanged = true;
				address1 = value;
			}
		}
		public String Address2
		{
			get { return address2;}
			set 
			{
				isChanged = true;
				address2 = value;
			}
		}
		public String City
		{
			get { return city;}
			set 
			{
				isChanged = true;
				city = value;
			}
		}
		public Int32 StateId
		{
			get { return stateId;}
			set 
			{
				isChanged = true;
				stateId = value;
			}
		}
		public String Zip
		{
			get { return zip;}
			set 
			{
				isChanged = true;
				zip = value;
			}
		}
		public Int32 Version{ get {return version;}}
		/// <summary>
		/// Initializes a brand new instance of the Donor Object class.
		/// </summary>
		protected DonorBase(ApplicationConnection appCon) : base(appCon)
		{
		}

		/// <summary>
		/// Initializes an instance of the Donor Object class.
		/// </summary> 
		/// <param name="id">Id is the primary key of the Donor table.</param>
		protected DonorBase(Int32 id, ApplicationConnection appCon) : base(appCon)
		{
			FillData(id);
		}

		/// <summary>
		/// Initializes an instance of the Donor Object class.
		/// </summary> 
		/// <param name="dr">A row from a Donor table.</param>
		protected DonorBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
		{
			// The ID column is cast straight to Int32, so it must hold a non-null Int32.
			// FillCommon runs first to set id, the delete flags and dataSrv, and Populate then
			// copies the remaining columns.
			FillCommon((Int32)dr["ID"]);
			Populate(dr);
		}

		/// <summary>
		/// Initializes an instance of the Donor Object class for a new record.
		/// Core data elements are set to a default value.
		/// </summary>
		protected void FillDataNew()
		{
			// FillCommon(0) creates the data service and flags, and id is then overwritten with
			// Int32.MinValue. A new record therefore has no key until Save stores the one Insert
			// returns.
			FillCommon(0);
			isNew = true;
			id = Int32.MinValue;
			donorTypeId = Int32.MinValue;
			institutionId = Int32.MinValue;
			organizationId = Int32.MinValue;
			namePrefix = String.Empty;
			firstName = String.Empty;
			middleName = String.Empty;
			lastName = String.Empty;
			nameSuffix = String.Empty;
			donorAffiliation = String.Empty;
			address1 = String.Empty;
			address2 = String.Empty;
			city = String.Empty;
			stateId = Int32.MinValue;
			zip = String.Empty;
			version = 1;
		}
		/// <summary>
		/// Initializes the objects data.
		/// </summary>
		private void FillData(Int32 id)
		{
			// id is set before Refresh so that the reload targets this record's key.
			FillCommon(id);
			Refresh();
		}
		/// <summary>
		/// Initializes the objects data.
		/// </summary>
		private void FillCommon(Int32 id)
		{
			this.id = id;
			allowDelete = true;
			allowUnDelete = true;
			// Each instance gets its own DonorMsSqlSrv bound to itself; Save routes Insert, Update
			// and Delete through it, and Dispose releases it.
			dataSrv = new DonorMsSqlSrv(this);
		}
		public override void Dispose()
		{
			// Only the data service is released here.
			dataSrv.Dispose();
		}
     
		/*Validatation Methods */
		protected static ReturnStatus ValidateDonorTypeId(Int32 value, ApplicationConnection appCon)
		{
			// Each check runs only while Status is still Success, so only the first failing
			// check's message is kept; the same pattern holds in every validator below.
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "DonorTypeId";
			/* Required check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (value == Int32.MinValue)
				{
					// Int32.MinValue counts as no value, so it fails this required check
					// regardless of the foreign key setting.
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'DonorTypeId' is a required. No value is entered.";
				}
			/* Foreign key check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (appCon.DoForeignKeyChecks && !DonorTypeBase.DoesExist(value))
				{
					// Existence is checked only when appCon.DoForeignKeyChecks is on; with it off,
					// any id other than Int32.MinValue passes.
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'DonorTypeId' is not valid. (" + value + ")";
				}

			return rs;
		}
		
		/// <summary>
		/// Optional field: Int32.MinValue returns Success at once and skips the foreign key check.
		/// </summary>
		protected static ReturnStatus ValidateInstitutionId(Int32 value, ApplicationConnection appCon)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "InstitutionId";
			/* Allow NULL check */
			if (value == Int32.MinValue)
				return rs;
			/* Foreign key check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (appCon.DoForeignKeyChecks && !InstitutionBase.DoesExist(value))
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'InstitutionId' is not valid. (" + value + ")";
				}

			return rs;
		}
		
		/// <summary>
		/// OrganizationId is required only when value1 is 2 or 4. For example, value1 = 4 with
		/// value = Int32.MinValue sets the required error, and the early return below then hands
		/// that error back. With value1 = 1, the same value returns Success.
		/// </summary>
		protected static ReturnStatus ValidateOrganizationId(Int32 value, Int32 value1, ApplicationConnection appCon)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "OrganizationId";
			/* Required with depending field check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if(value1 == 2 || value1 == 4)
					if (value == Int32.MinValue)
					{
						rs.Status = ReturnStatusIndicator.Error;
						rs.ErrorText = "Error: 'OrganizationId' is a required. No value is entered.";
					}
			/* Allow NULL check */
			if (value == Int32.MinValue)
				return rs;
			/* Foreign key check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (appCon.DoForeignKeyChecks && !OrganizationBase.DoesExist(value))
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'OrganizationId' is not valid. (" + value + ")";
				}

			return rs;
		}
		
		/// <summary>
		/// String.Empty returns Success at once. Otherwise the length must be at most 10, so an
		/// 11-character prefix gets "length (11) is greater than 10 characters."
		/// </summary>
		protected static ReturnStatus ValidateNamePrefix(String value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "NamePrefix";
			/* Allow empty string check */
			if (value == String.Empty)
				return rs;
			/* Max length check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (value.Length > 10)
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'NamePrefix' length (" + value.Length + ") is greater than 10 characters.";
				}

			return rs;
		}
		
		/// <summary>
		/// Same pattern with a 30-character limit: 30 characters pass and 31 fail.
		/// </summary>
		protected static ReturnStatus ValidateFirstName(String value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "FirstName";
			/* Allow empty string check */
			if (value == String.Empty)
				return rs;
			/* Max length check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (value.Length > 30)
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'FirstName' length (" + value.Length + ") is greater than 30 characters.";
				}

			return rs;
		}
		
		/// <summary>
		/// Same pattern with a 20-character limit.
		/// </summary>
		protected static ReturnStatus ValidateMiddleName(String value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "MiddleName";
			/* Allow empty string check */
			if (value == String.Empty)
				return rs;
			/* Max length check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (value.Length > 20)
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'MiddleName' length (" + value.Length + ") is greater than 20 characters.";
				}

			return rs;
		}
		
		/// <summary>
		/// Same pattern with a 30-character limit.
		/// </summary>
		protected static ReturnStatus ValidateLastName(String value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "LastName";
			/* Allow empty string check */
			if (value == String.Empty)
				return rs;
			/* Max length check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (value.Length > 30)
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'LastName' length (" + value.Length + ") is greater than 30 characters.";
				}

			return rs;
		}
		
		/// <summary>
		/// Same pattern with a 10-character limit.
		/// </summary>
		protected static ReturnStatus ValidateNameSuffix(String value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "NameSuffix";
			/* Allow empty string check */
			if (value == String.Empty)
				return rs;
			/* Max length check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (value.Length > 10)
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'NameSuffix' length (" + value.Length + ") is greater than 10 characters.";
				}

			return rs;
		}
		
		/// <summary>
		/// Required only when value1 is 3 or 5. There is no early return for String.Empty, so an
		/// empty value with value1 = 1 reaches the length check and passes at length 0. With value1
		/// = 3, the empty value fails as required.
		/// </summary>
		protected static ReturnStatus ValidateDonorAffiliation(String value, Int32 value1)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "DonorAffiliation";
			/* Required with depending field check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if(value1 == 3 || value1 == 5)
					if (value == String.Empty)
					{
						rs.Status = ReturnStatusIndicator.Error;
						rs.ErrorText = "Error: 'DonorAffiliation' is a required. No value is entered.";
					}
			/* Max length check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (value.Length > 50)
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'DonorAffiliation' length (" + value.Length + ") is greater than 50 characters.";
				}

			return rs;
		}
		
		/// <summary>
		/// Same pattern with a 35-character limit, shared with Address2.
		/// </summary>
		protected static ReturnStatus ValidateAddress1(String value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "Address1";
			/* Allow empty string check */
			if (value == String.Empty)
				return rs;
			/* Max length check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (value.Length > 35)
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'Address1' length (" + value.Length + ") is greater than 35 characters.";
				}

			return rs;
		}
		
		protected static ReturnStatus ValidateAddress2(String value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "Address2";
			/* Allow empty string check */
			if (value == String.Empty)
				return rs;
			/* Max length check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (value.Length > 35)
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'Address2' length (" + value.Length + ") is greater than 35 characters.";
				}

			return rs;
		}
		
		/// <summary>
		/// Same pattern with a 30-character limit.
		/// </summary>
		protected static ReturnStatus ValidateCity(String value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "City";
			/* Allow empty string check */
			if (value == String.Empty)
				return rs;
			/* Max length check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (value.Length > 30)
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'City' length (" + value.Length + ") is greater than 30 characters.";
				}

			return rs;
		}
		
		/// <summary>
		/// Optional foreign key, same as InstitutionId: Int32.MinValue passes without a lookup.
		/// </summary>
		protected static ReturnStatus ValidateStateId(Int32 value, ApplicationConnection appCon)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "StateId";
			/* Allow NULL check */
			if (value == Int32.MinValue)
				return rs;
			/* Foreign key check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (appCon.DoForeignKeyChecks && !StateBase.DoesExist(value))
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'StateId' is not valid. (" + value + ")";
				}

			return rs;
		}
		
		/// <summary>
		/// Same pattern with a 10-character limit; the content itself is not checked.
		/// </summary>
		protected static ReturnStatus ValidateZip(String value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "Donor";
			rs.PropertyName = "Zip";
			/* Allow empty string check */
			if (value == String.Empty)
				return rs;
			/* Max length check */
			if(rs.Status == ReturnStatusIndicator.Success)
				if (value.Length > 10)
				{
					rs.Status = ReturnStatusIndicator.Error;
					rs.ErrorText = "Error: 'Zip' length (" + value.Length + ") is greater than 10 characters.";
				}

			return rs;
		}
		
		/// <summary>
		/// Callers must handle WelneriaValidationException, because a failed validation is thrown
		/// rather than returned.
		/// </summary>
		public override ReturnStatus Save()
		{
			// A deleted object is only deleted: nothing is validated or written, and the stored
			// returnStatus is returned as it was.
			if (isDeleted)
			{
				dataSrv.Delete();
				return returnStatus;
			}
			else
			{
				// BypassValidation clears the stored status instead of running Validate.
				if (appCon.BypassValidation)
					returnStatus.Clear();
				else
					returnStatus = Validate();
			
				// A status other than Success throws with its text, class and property before
				// anything reaches storage.
				if (returnStatus.Status != ReturnStatusIndicator.Success)
					throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
			
				// No write happens while isChanged is false, so saving an untouched loaded record
				// returns the status without calling the data service.
				if (isChanged)
				{
					if (isNew)
					{
						// Insert's returned key replaces the Int32.MinValue placeholder, and
						// clearing isNew makes any later Save call Update.
						id = dataSrv.Insert();
						isNew = false;
					}
					else
						dataSrv.Update();

					isChanged = false;
					// Reloading after the write makes the fields match what storage now holds.
					Refresh(); /* Get fresh data for local class level variables */
				}
			}	
			
			return returnStatus;
		}
		
		/// <summary>
		/// Static, so callers can check a key without an instance or connection; the validators of
		/// related entities use the same form.
		/// </summary>
		public static bool DoesExist(int idValue)
		{
			return DonorMsSqlSrv.DoesExist(idValue);
		}
		
		public override String ToString()
		{
			// Returns the key only, so a new unsaved record yields the text of Int32.MinValue.
			return id.ToString();
		}
	
		/// <summary>
		/// Property names are matched exactly and case-sensitively, so ToString("City") returns the
		/// city but ToString("city") falls through to ToString() and returns the id. Int32 fields
		/// are formatted with the current culture.
		/// </summary>
		public virtual String ToString(String prop)
		{
				if(prop == "ID")
					return id.ToString();
				else if(prop == "DonorTypeId")
					return donorTypeId.ToString();
				else if(prop == "InstitutionId")
					return institutionId.ToString();
				else if(prop == "OrganizationId")
					return organizationId.ToString();
				else if(prop == "NamePrefix")
					return namePrefix.ToString();
				else if(prop == "FirstName")
					return firstName.ToString();
				else if(prop == "MiddleName")
					return middleName.ToString();
				else if(prop == "LastName")
					return lastName.ToString();
				else if(prop == "NameSuffix")
					return nameSuffix.ToString();
				else if(prop == "DonorAffiliation")
					return donorAffiliation.ToString();
				else if(prop == "Address1")
					return address1.ToString();
				else if(prop == "Address2")
					return address2.ToString();
				else if(prop == "City")
					return city.ToString();
				else if(prop == "StateId")
					return stateId.ToString();
				else if(prop == "Zip")
					return zip.ToString();
				else if(prop == "Version")
					return version.ToString();
				else
					return ToString();
		}
	}
}
