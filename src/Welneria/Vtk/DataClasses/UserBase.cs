using System;
using System.Data;
using System.Text.RegularExpressions;
using Welneria.Vtk.Kernel.Common;
namespace Welneria.Vtk.DataClasses
{
    #region User Base Class

    /// <summary>
    ///  Base class for User object
    /// </summary>
    public abstract class UserBase : EntityBase
	{
		#region Protected Class Variables
		
		/// <summary>
        /// Protected access to ID. Inherited by child class.
        /// </summary>
		protected internal int id;

		/// <summary>
        /// Protected access to NTUserName. Inherited by child class.
        /// </summary>
		protected internal string ntUserName;

		/// <summary>
        /// Protected access to LastName. Inherited by child class.
        /// </summary>
		protected internal string lastName;

		/// <summary>
        /// Protected access to FirstName. Inherited by child class.
        /// </summary>
		protected internal string firstName;

		/// <summary>
        /// Protected access to MiddleName. Inherited by child class.
        /// </summary>
		protected internal string middleName;

		/// <summary>
        /// Protected access to PrimaryInstitution. Inherited by child class.
        /// </summary>
		protected internal int primaryInstitution;

		/// <summary>
        /// Protected access to Nickname. Inherited by child class.
        /// </summary>
		protected internal string nickname;

		/// <summary>
        /// Protected access to JobTitleId. Inherited by child class.
        /// </summary>
		protected internal int jobTitleId;

		/// <summary>
        /// Protected access to PositionStartDate. Inherited by child class.
        /// </summary>
		protected internal DateTime positionStartDate;

		/// <summary>
        /// Protected access to Sex. Inherited by child class.
        /// </summary>
		protected internal string sex;

		/// <summary>
        /// Protected access to Grade. Inherited by child class.
        /// </summary>
		protected internal string grade;

		/// <summary>
        /// Protected access to LowercaseNameForDisplay. Inherited by child class.
        /// </summary>
		protected internal string lowercaseNameForDisplay;

		/// <summary>
        /// Protected access to UppercaseNameForDisplay. Inherited by child class.
        /// </summary>
		protected internal string uppercaseNameForDisplay;

		/// <summary>
        /// Protected access to FullNameForReports. Inherited by child class.
        /// </summary>
		protected internal string fullNameForReports;

		/// <summary>
        /// Protected access to EMailAddress. Inherited by child class.
        /// </summary>
		protected internal string eMailAddress;

		/// <summary>
        /// Protected access to DefaultInstitutionId. Inherited by child class.
        /// </summary>
		protected internal int defaultInstitutionId;

		/// <summary>
        /// Protected access to Version. Inherited by child class.
        /// </summary>
		protected internal int version;

        #endregion

        #region Public Properties

        /// <summary>
        /// ID {SystemGenerated Int32}
        /// </summary>
		public int ID
		{
			// ID has no setter. It comes from the constructor, FillDataNew, or the key returned by
			// Insert.
			get { return id; }
		}

		/// <summary>
        /// NTUserName {StringVarying}
        /// </summary>
		public string NtUserName
		{
			get { return ntUserName; }
			set
			{ 
				// Any assignment marks the object changed, even one that stores the same value, so
				// Save will write it.
				isChanged = true; 
				ntUserName = value; 
			}
		}

		/// <summary>
        /// LastName {StringVarying}
        /// </summary>
		public string LastName
		{
			get { return lastName; }
			set
			{ 
				isChanged = true; 
				lastName = value; 
			}
		}

		/// <summary>
        /// FirstName {StringVarying}
        /// </summary>
		public string FirstName
		{
			get { return firstName; }
			set
			{ 
				isChanged = true; 
				firstName = value; 
			}
		}

		/// <summary>
        /// MiddleName {StringVarying}
        /// </summary>
		public string MiddleName
		{
			get { return middleName; }
			set
			{ 
				isChanged = true; 
				middleName = value; 
			}
		}

		/// <summary>
        /// PrimaryInstitution {Int32}
        /// </summary>
		public int PrimaryInstitution
		{
			get { return primaryInstitution; }
			set
			{ 
				isChanged = true; 
				primaryInstitution = value; 
			}
		}

		/// <summary>
        /// Nickname {StringVarying}
        /// </summary>
		public string Nickname
		{
			get { return nickname; }
			set
			{ 
				isChanged = true; 
				nickname = value; 
			}
		}

		/// <summary>
        /// JobTitleId {Int32}
        /// </summary>
		public int JobTitleId
		{
			get { return jobTitleId; }
			set
			{ 
				isChanged = true; 
				jobTitleId = value; 
			}
		}

		/// <summary>
        /// PositionStartDate {DateTime}
        /// </summary>
		public DateTime PositionStartDate
		{
			get { return positionStartDate; }
			set
			{ 
				isChanged = true; 
				positionStartDate = value; 
			}
		}

		/// <summary>
        /// Sex {StringFixed}
        /// </summary>
		public string Sex
		{
			get { return sex; }
			set
			{ 
				isChanged = true; 
				sex = value; 
			}
		}

		/// <summary>
        /// Grade {StringFixed}
        /// </summary>
		public string Grade
		{
			get { return grade; }
			set
			{ 
				isChanged = true; 
				grade = value; 
			}
		}

		/// <summary>
        /// LowercaseNameForDisplay {StringVarying}
        /// </summary>
		public string LowercaseNameForDisplay
		{
			get { return lowercaseNameForDisplay; }
		}

		/// <summary>
        /// UppercaseNameForDisplay {StringVarying}
        /// </summary>
		public string UppercaseNameForDisplay
		{
			get { return uppercaseNameForDisplay; }
		}

		/// <summary>
        /// FullNameForReports {StringVarying}
        /// </summary>
		public string FullNameForReports
		{
			get { return fullNameForReports; }
		}

		/// <summary>
        /// EMailAddress {StringVarying}
        /// </summary>
		public string EMailAddress
		{
			get { return eMailAddress; }
			set
			{ 
				isChanged = true; 
				eMailAddress = value; 
			}
		}

		/// <summary>
        /// DefaultInstitutionId {Int32}
        /// </summary>
		public int DefaultInstitutionId
		{
			get { return defaultInstitutionId; }
			set
			{ 
				isChanged = true; 
				defaultInstitutionId = value; 
			}
		}

		/// <summary>
        /// Version {ConcurrencyLock Int32}
        /// </summary>
		public int Version
		{
			// Version has no setter and is filled from the data class, not by callers.
			get { return version; }
		}
		#endregion

        #region Constructor

        /// <summary>
        /// Constructor that takes only the ApplicationConnection.
        /// </summary>
        protected UserBase(ApplicationConnection appCon)
            : base(appCon)
        {
        }

        /// <summary>
        /// Constructor that takes the ID for the object.
        /// </summary>
		protected UserBase(int id, ApplicationConnection appCon)
            : base(appCon) 
		{
			// Constructing with an id reads from the database at once, because FillData calls
			// Refresh.
			FillData(id);
		}

        /// <summary>
        /// Constructor that takes a DataRow which refers to the
        /// row in the DB that represents this database object.
        /// </summary>
        protected UserBase(DataRow dr, ApplicationConnection appCon)
            : base(appCon)
		{			
			// The row must hold a non-null int "Id". FillCommon runs first, so id and dataSrv
			// exist before Populate reads the row.
			FillCommon((int)dr["Id"]);
			Populate(dr);
        }
        #endregion

        #region EntityBase Fill Data Methods

        /// <summary>
        /// Fills the Object with default values for a new record.
        /// </summary>
		protected void FillDataNew()
		{
			// An id of 0 marks an unsaved record; Delete in the data class acts only on a positive
			// id.
			FillCommon(0);

			isNew = true;
            
			ntUserName = string.Empty;
			lastName = string.Empty;
			firstName = string.Empty;
			middleName = string.Empty;
			// int.MinValue marks an unset integer. The validators treat it as missing for required
			// fields and as absent for optional ones.
			primaryInstitution = int.MinValue;
			nickname = string.Empty;
			jobTitleId = int.MinValue;
			// DateTime.MinValue plays the same role for the date.
			positionStartDate = DateTime.MinValue;
			sex = string.Empty;
			grade = string.Empty;
			lowercaseNameForDisplay = string.Empty;
			uppercaseNameForDisplay = string.Empty;
			fullNameForReports = string.Empty;
			eMailAddress = string.Empty;
			defaultInstitutionId = int.MinValue;
			// A new record starts at version 1.
			version = 1;
		}

		/// <summary>
        /// Fills the Object from the database.
        /// </summary>
		private void FillData(int id)
		{
			FillCommon(id);
            Refresh();
		}

		private void FillCommon(int id)
		{
			this.id = id;
			allowDelete = true;
			allowUnDelete = true;

			// Each call builds a new data class bound to this instance, and Dispose relies on it
			// being set.
			dataSrv = new UserMsSqlSrv(this);
		}

        #endregion

        #region EntityBase Methods

        /// <summary>
        /// Clean up Base Class when the object is being destroyed.
        /// Called from EntityBase interface.
        /// </summary>
        public override void Dispose()
        {
            // dataSrv is set only through FillCommon. An instance built with just the
            // ApplicationConnection needs FillDataNew before Dispose.
            dataSrv.Dispose();
        }

		/// <summary>
		/// Validation: Make sure NTUserName is valid
		/// </summary>
		protected static ReturnStatus ValidateNtUserName(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "NtUserName";
			// An empty name skips both checks and counts as valid. A null value throws at
			// value.Length.
			if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length != 0)
			{
				// Length is checked before the pattern, so a 41-character name reports the length
				// error even if its format is also wrong.
				if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 40)
				{
					returnStatus.Status = ReturnStatusIndicator.Invalid;
					returnStatus.ErrorText = "'NtUserName' length (" + value.Length.ToString() + ") is greater than 40 characters.";
				}
				if (returnStatus.Status == ReturnStatusIndicator.Valid && !Regex.IsMatch(value, "^\\w{1,}\\\\\\w{1,}$"))
				{
					returnStatus.Status = ReturnStatusIndicator.Invalid;
					returnStatus.ErrorText = "The 'NTUserName' must contain the proper [Domain]\\[User] format.";
				}
			}
			return returnStatus;
		}

		/// <summary>
		/// Validation: Verify LastName is not empty
		/// </summary>
		protected static ReturnStatus ValidateLastName(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "LastName";
			// The field is required: an empty value fails at once and the length test is skipped.
			// A null value passes the empty test and then throws at value.Length.
			if (returnStatus.Status == ReturnStatusIndicator.Valid && value == string.Empty)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'LastName' is a required. No value is entered.";
			}
			// The limit is 30 characters: 30 passes, 31 fails.
			if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 30)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'LastName' length (" + value.Length.ToString() + ") is greater than 30 characters.";
			}
			return returnStatus;
		}

		/// <summary>
		/// Validation: Verify FirstName is not empty
		/// </summary>
		protected static ReturnStatus ValidateFirstName(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "FirstName";
			if (returnStatus.Status == ReturnStatusIndicator.Valid && value == string.Empty)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'FirstName' is a required. No value is entered.";
			}
			if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 30)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'FirstName' length (" + value.Length.ToString() + ") is greater than 30 characters.";
			}
			return returnStatus;
		}

		/// <summary>
		/// Validation: Make sure MiddleName is valid
		/// </summary>
		protected static ReturnStatus ValidateMiddleName(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "MiddleName";
			// MiddleName is optional: an empty value returns valid before the 20-character limit
			// applies.
			if (value == string.Empty)
				return returnStatus;
			if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 20)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'MiddleName' length (" + value.Length.ToString() + ") is greater than 20 characters.";
			}
			return returnStatus;
		}

		/// <summary>
		/// Validation: Make sure PrimaryInstitution is valid
		/// </summary>
		protected static ReturnStatus ValidatePrimaryInstitution(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "PrimaryInstitution";
			// int.MinValue is the "not set" sentinel and is rejected here, so DoesExist never runs
			// on it.
			if (returnStatus.Status == ReturnStatusIndicator.Valid && value == int.MinValue)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'PrimaryInstitution' is a required. No value is entered.";
			}
			// The existence lookup runs only when appCon.DoForeignKeyChecks is on. With it off,
			// any value other than the sentinel passes.
			if (returnStatus.Status == ReturnStatusIndicator.Valid && appCon.DoForeignKeyChecks && !InstitutionBase.DoesExist(value))
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'PrimaryInstitution' is not valid. (" + value + ")";
			}
			return returnStatus;
		}

		/// <summary>
		/// Validation: Make sure Nickname is valid
		/// </summary>
		protected static ReturnStatus ValidateNickname(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "Nickname";
			if (value == string.Empty)
				return returnStatus;
			if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 20)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'Nickname' length (" + value.Length.ToString() + ") is greater than 20 characters.";
			}
			return returnStatus;
		}

		/// <summary>
		/// Validation: Make sure JobTitleId is valid
		/// </summary>
		protected static ReturnStatus ValidateJobTitleId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "JobTitleId";
			// Unlike PrimaryInstitution, an unset JobTitleId is allowed and skips the lookup.
			if (value == int.MinValue)
				return returnStatus;
			if (returnStatus.Status == ReturnStatusIndicator.Valid && appCon.DoForeignKeyChecks && !StaffTitleBase.DoesExist(value))
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'JobTitleId' is not valid. (" + value + ")";
			}
			return returnStatus;
		}

		/// <summary>
		/// Validation: Make sure PositionStartDate is valid
		/// </summary>
		protected static ReturnStatus ValidatePositionStartDate(DateTime value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "PositionStartDate";
			if (value == DateTime.MinValue)
				return returnStatus;
			return returnStatus;
		}

		/// <summary>
		/// Validation: Make sure Sex is valid
		/// </summary>
		protected static ReturnStatus ValidateSex(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "Sex";
			if (value == string.Empty)
				return returnStatus;
			// Sex is at most one character; an empty value means unset.
			if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 1)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'Sex' length (" + value.Length.ToString() + ") is greater than 1 characters.";
			}
			return returnStatus;
		}

		/// <summary>
		/// Validation: Make sure Grade is valid
		/// </summary>
		protected static ReturnStatus ValidateGrade(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "Grade";
			if (value == string.Empty)
				return returnStatus;
			if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 6)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'Grade' length (" + value.Length.ToString() + ") is greater than 6 characters.";
			}
			return returnStatus;
		}

		/// <summary>
		/// Validation: Make sure EMailAddress is valid
		/// </summary>
		protected static ReturnStatus ValidateEMailAddress(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "EMailAddress";
			if (value == string.Empty)
				return returnStatus;
			if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 50)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'EMailAddress' length (" + value.Length.ToString() + ") is greater than 50 characters.";
			}
			return returnStatus;
		}

		/// <summary>
		/// Validation: Make sure DefaultInstitutionId is valid
		/// </summary>
		protected static ReturnStatus ValidateDefaultInstitutionId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "User";
			returnStatus.PropertyName = "DefaultInstitutionId";
			// The field is optional: the unset sentinel passes, and the institution lookup runs
			// only for a real value with foreign key checks on.
			if (value == int.MinValue)
				return returnStatus;
			if (returnStatus.Status == ReturnStatusIndicator.Valid && appCon.DoForeignKeyChecks && !InstitutionBase.DoesExist(value))
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "'DefaultInstitutionId' is not valid. (" + value + ")";
			}
			return returnStatus;
		}

        #endregion

		/// <summary>
		/// Save the User Object to the DataRecords.
		/// </summary>
		public override ReturnStatus Save()
        {
            // A pending delete wins over everything else: no validation runs, and the last stored
            // returnStatus is returned unchanged.
            if (isDeleted)
            {
                dataSrv.Delete();
                return returnStatus;
            }

			// BypassValidation clears the status instead of validating, so the check below always
			// passes in that mode.
			if (appCon.BypassValidation)
				returnStatus.Clear();
			else
				returnStatus = Validate();
			if (returnStatus.Status != ReturnStatusIndicator.Valid)
                throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);

            // An unchanged object is neither written nor refreshed.
            if (isChanged)
            {
                // If Insert throws, isNew stays true and the next Save tries the insert again. On
                // return, the key it gives replaces id.
                if (isNew)
                {
                    id = dataSrv.Insert();
                    isNew = false;
                }
                else
					dataSrv.Update();

                // Refresh re-reads the record so read-only values such as Version and the display
                // names reflect what was stored.
                isChanged = false;
                Refresh();
            }

			return returnStatus;
        }

		#region Misc Methods
		
		/// <summary>
		/// Return a true or false to see if the ID to be used is a duplicate or already exists.
		/// </summary>
		public static bool DoesExist(int idValue)
		{
			// Delegates to the data class lookup on its Id column.
			return UserMsSqlSrv.DoesExist(idValue);
		}

		/// <summary>
		/// Return the Primary Key of the User as a String
		/// </summary>
		public override string ToString()
		{
			return id.ToString();
		}

		/// <summary>
		/// Return the value of the property of the User as a String
		/// </summary>
		public virtual string ToString(string prop)
		{
			// Names are matched exactly and case-sensitively ("ID", not "Id"), and an unknown name
			// returns the id. A null string field throws here.
			if (prop == "ID") return id.ToString();
			if (prop == "NtUserName") return ntUserName.ToString();
			if (prop == "LastName") return lastName.ToString();
			if (prop == "FirstName") return firstName.ToString();
			if (prop == "MiddleName") return middleName.ToString();
			if (prop == "PrimaryInstitution") return primaryInstitution.ToString();
			if (prop == "Nickname") return nickname.ToString();
			if (prop == "JobTitleId") return jobTitleId.ToString();
			if (prop == "PositionStartDate") return positionStartDate.ToString();
			if (prop == "Sex") return sex.ToString();
			if (prop == "Grade") return grade.ToString();
			if (prop == "LowercaseNameForDisplay") return lowercaseNameForDisplay.ToString();
			if (prop == "UppercaseNameForDisplay") return uppercaseNameForDisplay.ToString();
			if (prop == "FullNameForReports") return fullNameForReports.ToString();
			if (prop == "EMailAddress") return eMailAddress.ToString();
			if (prop == "DefaultInstitutionId") return defaultInstitutionId.ToString();
			if (prop == "Version") return version.ToString();
			return ToString();
		}
		#endregion
    }

	#endregion
}
