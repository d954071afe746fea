using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Holds one volunteer row. Every public setter except ID sets isChanged, and Save writes only
	/// when isChanged is true.
	/// </summary>
	public abstract class VolunteerBase : EntityBase
	{
		// fields
		protected internal Int32 id;
		protected internal String lastName;
		protected internal String firstName;
		protected internal String middleName;
		protected internal String nameSuffix;
		protected internal String lowercaseNameForDisplay;
		protected internal String uppercaseNameForDisplay;
		protected internal String socialSecurityNumber;
		protected internal String sex;
		protected internal DateTime dateOfBirth;
		protected internal String dateOfBirthImprecision;
		protected internal Int32 age;
		protected internal String remarks;
		protected internal Boolean isVAEmployee;
		protected internal Boolean isPseudoSSN;
		protected internal String nickName;
		protected internal Int32 preferredLanguageForLoginId;
		protected internal String identifyingCode;
		protected internal String fullNameForReports;
		protected internal Int32 version;
		protected internal Int32 d0;

		/// <summary>
		/// Setting ID does not set isChanged, so changing only the ID makes Save write nothing.
		/// </summary>
		public int ID
		{
			get {      
				return this.id; 
			}
			set {      
				this.id = value; 
			}
		}

		public string LastName
		{
			get {      
				return this.lastName; 
			}
			set {      
				this.isChanged = true;
				this.lastName = value; 
			}
		}

		public string FirstName
		{
			get {      
				return this.firstName; 
			}
			set {      
				this.isChanged = true;
				this.firstName = value; 
			}
		}

		public string MiddleName
		{
			get {      
				return this.middleName; 
			}
			set {      
				this.isChanged = true;
				this.middleName = value; 
			}
		}

		public string NameSuffix
		{
			get {      
				return this.nameSuffix; 
			}
			set {      
				this.isChanged = true;
				this.nameSuffix = value; 
			}
		}

		/// <summary>
		/// No setter: this value comes only from FillDataNew or from loading.
		/// </summary>
		public string LowercaseNameForDisplay
		{
			// This is read-only
			get {      
				return this.lowercaseNameForDisplay; 
			}
		}

		public string UppercaseNameForDisplay
		{
			// This is read-only
			get {      
				return this.uppercaseNameForDisplay; 
			}
		}

		public string SocialSecurityNumber
		{
			get {      
				return this.socialSecurityNumber; 
			}
			set {      
				this.isChanged = true;
				this.socialSecurityNumber = value; 
			}
		}

		public string Sex
		{
			get {      
				return this.sex; 
			}
			set {      
				this.isChanged = true;
				this.sex = value; 
			}
		}

		public DateTime DateOfBirth
		{
			get {      
				return this.dateOfBirth; 
			}
			set {      
				this.isChanged = true;
				this.dateOfBirth = value; 
			}
		}

		public string DateOfBirthImprecision
		{
			get {      
				return this.dateOfBirthImprecision; 
			}
			set {      
				this.isChanged = true;
				this.dateOfBirthImprecision = value; 
			}
		}

		public int Age
		{
			// This is read-only
			get {      
				return this.age; 
			}
		}

		public string Remarks
		{
			get {      
				return this.remarks; 
			}
			set {      
				this.isChanged = true;
				this.remarks = value; 
			}
		}

		public bool IsVAEmployee
		{
			get 
			{      
				return this.isVAEmployee; 
			}
			set 
			{      
				this.isChanged = true;
				this.isVAEmployee = value; 
			}
		}

		public bool IsPseudoSSN
		{
			get 
			{      
				return this.isPseudoSSN; 
			}
			set 
			{      
				this.isChanged = true;
				this.isPseudoSSN = value; 
			}
		}

		public string NickName
		{
			get {      
				return this.nickName; 
			}
			set {      
				this.isChanged = true;
				this.nickName = value; 
			}
		}

		public int PreferredLanguageForLoginId
		{
			get {      
				return this.preferredLanguageForLoginId; 
			}
			set {      
				this.isChanged = true;
				this.preferredLanguageForLoginId = value; 
			}
		}

		public string IdentifyingCode
		{
			// This is read-only
			get {      
				return this.identifyingCode; 
			}
		}

		public string FullNameForReports
		{
			// This is read-only
			get {      
				return this.fullNameForReports; 
			}
		}

		public int Version
		{
			// This is read-only
			get {      
				return this.version; 
			}
		}

		public int D0
		{
			// This is read-only
			get {      
				return this.d0; 
			}
		}

		// constructors
		protected VolunteerBase() {}

		/// <summary>
		///  Volunteers created with default values.
		/// </summary>
		/// <param name="appCon"></param>
		protected VolunteerBase(ApplicationConnection appCon) : base(appCon) {}

		/// <summary>
		/// Only ID is needed when creating a volunteer from code
		/// </summary>
		/// <param name="id"></param>
		/// <param name="appCon"></param>
		protected VolunteerBase(int id, ApplicationConnection appCon) : base(appCon)
		{
			this.FillData(id);
		}

		/// <summary>
		/// Used for creating a volunteer using a DataRow
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="appCon"></param>
		protected VolunteerBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
		{
			// The "Id" column must be a non-NULL int. FillCommon runs first so dataSrv exists
			// before Populate.
			this.FillCommon((Int32) dr["Id"]);
			this.Populate(dr);
		}

		/// <summary>
		/// Fill the entity with default values for a new entity.
		/// </summary>
		protected void FillDataNew()
		{
			// A new entity gets id 0. Int32.MinValue below is the "no value" sentinel, and version
			// starts at 1.
			this.FillCommon(0);

			this.isNew = true;
			this.lastName = string.Empty;
			this.firstName = string.Empty;
			this.middleName = string.Empty;
			this.nameSuffix = string.Empty;
			this.lowercaseNameForDisplay = string.Empty;
			this.uppercaseNameForDisplay = string.Empty;
			this.socialSecurityNumber = string.Empty;
			this.sex = string.Empty;
			this.dateOfBirth = DateTime.MinValue;
			this.dateOfBirthImprecision = string.Empty;
			this.age = Int32.MinValue;
			this.remarks = string.Empty;
			this.isVAEmployee = false;
			this.isPseudoSSN = false;
			this.nickName = string.Empty;
			this.preferredLanguageForLoginId = Int32.MinValue;
			this.identifyingCode = string.Empty;
			this.fullNameForReports = string.Empty;
			this.version = 1;
			this.d0 = Int32.MinValue;
		}

		/// <summary>
		/// Fill this entity with data when using the ID
		/// </summary>
		/// <param name="id"></param>
		private void FillData(Int32 id)
		{
			this.FillCommon(id);
			this.Refresh();
		}

		/// <summary>
		/// Fill this kind of entity
		/// </summary>
		/// <param name="id"></param>
		private void FillCommon(Int32 id)
		{
			this.id = id;
			this.allowDelete = true;
			this.allowUnDelete = true;

			// create our data service object
			this.dataSrv = new VolunteerMsSqlSrv(this);
		}

		/// <summary>
		/// Release unmanaged resources.
		/// </summary>
		public override void Dispose()
		{
            // Precondition: FillCommon has run. The parameterless and appCon-only constructors
            // leave dataSrv unset until FillDataNew or a load.
            this.dataSrv.Dispose();
		}

		/// <summary>
		/// Validate the proposed property 'LastName' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateLastName(String value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "LastName";
        
			// VT (varchar): null = Y,  
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				// A null value passes this check, and value.Length below then throws
				// NullReferenceException.
				if (value == string.Empty)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'LastName' is a required. No value is entered.";
				}
			}

			// Each check runs only while the status is still Valid, so only the first error is
			// reported.
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value.Length > 30)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'LastName' length (" + value.Length + ") is greater than 30 characters.";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'FirstName' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateFirstName(String value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "FirstName";
        
			// VT (varchar): null = Y,  
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value == string.Empty)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'FirstName' is a required. No value is entered.";
				}
			}

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value.Length > 30)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'FirstName' length (" + value.Length + ") is greater than 30 characters.";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'MiddleName' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateMiddleName(String value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "MiddleName";
        
			// VT (varchar): null = Y,  
			if (value == string.Empty) 
				return results;

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value.Length > 20)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'MiddleName' length (" + value.Length + ") is greater than 20 characters.";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'NameSuffix' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateNameSuffix(String value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "NameSuffix";
        
			// VT (varchar): null = Y,  
			if (value == string.Empty) 
				return results;

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value.Length > 10)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'NameSuffix' length (" + value.Length + ") is greater than 10 characters.";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'SocialSecurityNumber' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateSocialSecurityNumber(String value, int ID)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "SocialSecurityNumber";
        
			// VT (varchar): null = Y,  
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value == String.Empty)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'SocialSecurityNumber' is a required. No value is entered.";
				}
			}

			// Dashes are removed before matching, so "123-45-6789" becomes "123456789" and passes.
			value = value.Replace("-", string.Empty);

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				// The pattern is anchored and requires exactly nine digits. Letters, spaces, or
				// eight or ten digits all fail.
				if (!System.Text.RegularExpressions.Regex.IsMatch(value, @"\A(\d{9})\z")) //Regular expression - 9 digits
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'SocialSecurityNumber' length (" + value.Length + ") is greater than 9 characters.";
				}
			}

			// check if the exact SSN with the same Id exists in the database

			SqlConnection sqlCon = new SqlConnection(ApplicationConnection.GetConnectionString());

			SqlCommand cmd = new SqlCommand("VtkSSNExistsQuery", sqlCon);
			cmd.CommandType = CommandType.StoredProcedure;
			
			SqlParameter p;

			p = cmd.Parameters.Add("RETURN_VALUE", SqlDbType.Int);
			p.Direction = ParameterDirection.ReturnValue;

			p = cmd.Parameters.Add("@SSN", SqlDbType.VarChar, 9);
			p.Direction = ParameterDirection.Input;
			p.Value = value;

			// Int32.MinValue, the unsaved sentinel, is sent as NULL for @VolId instead of as a
			// number.
			if (ID != int.MinValue)
			{
				p = cmd.Parameters.Add("@VolId", SqlDbType.Int);
				p.Direction = ParameterDirection.Input;
				p.Value = ID;
			}
			else
			{
				p = cmd.Parameters.Add("@VolId", SqlDbType.Int);
				p.Direction = ParameterDirection.Input;
				p.Value = DBNull.Value;
			}

			p = cmd.Parameters.Add("@IsSSNExisting", SqlDbType.Int);        
			p.Direction = ParameterDirection.Output;

			sqlCon.Open();
			cmd.ExecuteNonQuery();

			// Only an output of 1 marks the SSN as existing. Any other value passes.
			byte IsSSNExisting = Convert.ToByte(cmd.Parameters["@IsSSNExisting"].Value);

			sqlCon.Close();

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (IsSSNExisting == 1)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "A Volunteer already exists with this Social Security Number.";
				}
			}		

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'Sex' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateSex(String value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "Sex";
        
			// VT (varchar): null = Y,  
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value == string.Empty)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'Sex' is a required. No value is entered.";
				}
			}

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value.Length > 1)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'Sex' length (" + value.Length + ") is greater than 1 characters.";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'DateOfBirth' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateDateOfBirth(DateTime value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "DateOfBirth";
        
			// SDT  (smalldatetime) : null = Y,  
			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value == DateTime.MinValue)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'DateOfBirth' is a required. No value is entered.";
				}
			}
            
			// This check runs regardless of the earlier status and overwrites its ErrorText.
			// DateTime.MinValue is never later than Now, so the required error survives.
			if (value > DateTime.Now)
			{            	                								
				results.Status = ReturnStatusIndicator.Invalid;
				results.ErrorText = "'DateOfBirth' can not be a future date.";
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'DateOfBirthImprecision' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateDateOfBirthImprecision(String value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "DateOfBirthImprecision";
        
			// VT (varchar): null = Y,  
			if (value == string.Empty) 
				return results;

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value.Length > 1)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "Error: 'DateOfBirthImprecision' length (" + value.Length + ") is greater than 1 characters.";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'Remarks' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateRemarks(String value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "Remarks";
        
			// VT (varchar): null = Y,  
			if (value == string.Empty) 
				return results;

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value.Length > 1000)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "Error: 'Remarks' length (" + value.Length + ") is greater than 1000 characters.";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'IsVAEmployee' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateIsVAEmployee(Boolean value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "IsVAEmployee";
        
			// BIT: null = N,  
			return results;
		}

		/// <summary>
		/// Validate the proposed property 'IsPseudoSSN' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateIsPseudoSSN(Boolean value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "IsPseudoSSN";
        
			// BIT: null = N,  
			return results;
		}

		/// <summary>
		/// Validate the proposed property 'NickName' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateNickName(String value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "NickName";
        
			// VT (varchar): null = Y,  
			if (value == string.Empty) 
				return results;

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				if (value.Length > 20)
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'NickName' length (" + value.Length + ") is greater than 20 characters.";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'PreferredLanguageForLoginId' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidatePreferredLanguageForLoginId(int value, ApplicationConnection appCon)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "PreferredLanguageForLoginId";
        
			//int
			//Check for Foreign Key if exists                
			if (value == int.MinValue)
				return results;

			if (results.Status == ReturnStatusIndicator.Valid)
			{
				// The existence lookup runs only when foreign-key checks are enabled on the
				// connection.
				if (appCon.DoForeignKeyChecks && !LanguageBase.DoesExist(value))
				{
					results.Status = ReturnStatusIndicator.Invalid;
					results.ErrorText = "'PreferredLanguageForLoginId' is not valid. (" + value + ")";
				}
			}

			return results;
		}

		/// <summary>
		/// Validate the proposed property 'D0' value to determine if it is valid.
		/// </summary>
		/// <param name="value">proposed value</param>
		/// <returns>holds IsValid, ErrorText</returns>
		protected static ReturnStatus ValidateD0(int value)
		{
			ReturnStatus results = new ReturnStatus();

			results.ClassName = "Volunteer";
			results.PropertyName = "D0";
        
			//int
			if (value == int.MinValue)
				return results;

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
				this.dataSrv.Delete();
				return this.returnStatus;
			}
			
			// otherwise insert/update it
			if (this.appCon.BypassValidation)
				this.returnStatus.Clear();
			else
				this.returnStatus = this.Validate();

			// An invalid status throws before any write, so nothing reaches the database.
			if (this.returnStatus.Status != ReturnStatusIndicator.Valid)
				throw new WelneriaValidationException(this.returnStatus.ErrorText, this.returnStatus.ClassName, this.returnStatus.PropertyName);

			if (this.isChanged)
			{
				if (this.isNew)
				{
					// isNew is cleared only after Insert returns. If Insert throws, the entity
					// stays new and a later Save inserts again.
					this.id = this.dataSrv.Insert();
					this.isNew = false;
				}
				else
				{
					this.dataSrv.Update();
				}

				// Both steps run only when something was written. An unchanged entity is neither
				// reloaded nor reset.
				this.isChanged = false;
				this.Refresh();
			}
			
			return this.returnStatus;
		}

		/// <summary>
		/// Determines whether a record with a specific key exists.
		/// </summary>
		/// <param name="idValue">Key provided by user</param>
		/// <returns>true if the entity exists, else false</returns>
		public static bool DoesExist(System.Int32 idValue)
		{
			return VolunteerMsSqlSrv.DoesExist(idValue);
		}

		#region ToString methods

		/// <summary>
		/// Return the String representation of the primary key value.
		/// </summary>
		public override string ToString()
		{
			return this.id.ToString();
		}

		/// <summary>
		/// Return the String representation of the named property.
		/// </summary>
		/// <param name="prop">property name</param>
		public virtual string ToString(string prop)
		{			
			// Id          
			if (prop == "ID") 
				return this.id.ToString();

			// LastName          
			if (prop == "LastName")
				return this.lastName.ToString();

			// FirstName          
			if (prop == "FirstName")
				return this.firstName.ToString();

			// MiddleName          
			if (prop == "MiddleName")
				return this.middleName.ToString();

			// NameSuffix          
			if (prop == "NameSuffix")
				return this.nameSuffix.ToString();

			// LowercaseNameForDisplay          
			if (prop == "LowercaseNameForDisplay")
				return this.lowercaseNameForDisplay.ToString();

			// UppercaseNameForDisplay          
			if (prop == "UppercaseNameForDisplay")
				return this.uppercaseNameForDisplay.ToString();

			// SocialSecurityNumber          
			if (prop == "SocialSecurityNumber")
				return this.socialSecurityNumber.ToString();

			// Sex          
			if (prop == "Sex")
				return this.sex.ToString();

			// DateOfBirth          
			if (prop == "DateOfBirth")
				return this.dateOfBirth.ToString();

			// DateOfBirthImprecision          
			if (prop == "DateOfBirthImprecision")
				return this.dateOfBirthImprecision.ToString();

			// Age          
			if (prop == "Age")
				return this.age.ToString();

			// Remarks          
			if (prop == "Remarks")
				return this.remarks.ToString();

			// IsVAEmployee          
			if (prop == "IsVAEmployee")
				return this.isVAEmployee.ToString();

			// IsPseudoSSN          
			if (prop == "IsPseudoSSN")
				return this.isPseudoSSN.ToString();

			// NickName          
			if (prop == "NickName")
				return this.nickName.ToString();

			// PreferredLanguageForLoginId          
			if (prop == "PreferredLanguageForLoginId")
				return this.preferredLanguageForLoginId.ToString();

			// IdentifyingCode          
			if (prop == "IdentifyingCode")
				return this.identifyingCode.ToString();

			// FullNameForReports          
			if (prop == "FullNameForReports")
				return this.fullNameForReports.ToString();

			// Version          
			if (prop == "Version")
				return this.version.ToString();

			// D0          
			if (prop == "D0")
				return this.d0.ToString();
			
			// An unrecognized name falls back to the id, so a misspelled name returns the key
			// instead of failing.
			return this.ToString();
		}
		#endregion ToString methods
	}
}
