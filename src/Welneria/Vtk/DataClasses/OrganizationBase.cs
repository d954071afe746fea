/*
 * Holds the fields of one organization record, tracks whether it is new or changed, validates each
 * property and persists itself through an OrganizationMsSqlSrv that it creates. Property setters
 * flag the object as changed. Save then validates, inserts or updates through the data service,
 * clears the flag and calls Refresh, or deletes when the object is marked deleted. The id and
 * DataRow constructors run FillCommon first, so the data service exists before Refresh or Populate
 * runs. The appCon-only constructor does not; FillDataNew is the protected routine that sets up a
 * new object. Unset numbers hold int.MinValue, which the validators accept as an empty optional
 * value.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	///  Represents the VtkOrganizations Base.
	/// </summary>
	
	public abstract class OrganizationBase : EntityBase
	{
		#region Private members 

		/// <summary>
		/// These fields are protected internal, so code in the same assembly can fill them without
		/// going through the setters, which would set isChanged.
		/// </summary>
		protected internal int id;
		protected internal string code;
		protected internal string organizationName;
		protected internal string abbreviation;
		protected internal bool isInactive;
		protected internal string scope;
		protected internal int stationId;
		protected internal bool isOnNationalAdvisoryCommittee;
		protected internal bool isNACExecutiveMember;
		protected internal int nACMembershipStatusId;
		protected internal int annualJointReviewMonth;
		protected internal int version;


		#endregion

		#region Public

		/// <summary>
		/// Read-only: the id changes only through construction, FillDataNew, or the key that Insert
		/// returns in Save.
		/// </summary>
		public int ID
		{
			get {return this.id;}
		}

		public string Code
		{
			get { return this.code;}
			// Every setter marks the object changed, even when the new value equals the old one,
			// so Save writes after any assignment.
			set
			{
				this.isChanged = true;
				this.code = value;
			}
		}

		public string OrganizationName
		{
			get { return this.organizationName;}
			set
			{
				this.isChanged = true;
				this.organizationName = value;
			}
		}

		public string Abbreviation
		{
			get { return this.abbreviation;}
			set
			{
				this.isChanged = true;
				this.abbreviation = value;
			}
		}

		public bool IsInactive
		{
			get { return this.isInactive;}
			set
			{
				this.isChanged = true;
				this.isInactive = value;
			}
		}

		public string Scope
		{
			get { return this.scope;}
			set
			{
				this.isChanged = true;
				this.scope = value;
			}
		}

		public int StationId
		{
			get { return this.stationId;}
			set
			{
				this.isChanged = true;
				this.stationId = value;
			}
		}

		public bool IsOnNationalAdvisoryCommittee
		{
			get { return this.isOnNationalAdvisoryCommittee;}
			set
			{
				this.isChanged = true;
				this.isOnNationalAdvisoryCommittee = value;
			}
		}

		public bool IsNACExecutiveMember
		{
			get { return this.isNACExecutiveMember;}
			set
			{
				this.isChanged = true;
				this.isNACExecutiveMember = value;
			}
		}

		public int NACMembershipStatusId
		{
			get { return this.nACMembershipStatusId;}
			set
			{
				this.isChanged = true;
				this.nACMembershipStatusId = value;
			}
		}

		public int AnnualJointReviewMonth
		{
			get { return this.annualJointReviewMonth;}
			set
			{
				this.isChanged = true;
				this.annualJointReviewMonth = value;
			}
		}

		/// <summary>
		/// Read-only: FillDataNew sets it to 1, and otherwise it changes only through code that
		/// writes the field directly.
		/// </summary>
		public int Version
		{
			get {return this.version;}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Does not call FillCommon, so no data service exists until FillDataNew or another fill
		/// routine runs.
		/// </summary>
		protected OrganizationBase(ApplicationConnection appCon) : base(appCon) {}

		protected OrganizationBase(int id, ApplicationConnection appCon) : base(appCon)
		{
			FillData(id);
		}
		
		protected OrganizationBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
		{
			// The key is read from the row's Id column and the data service is bound to this
			// object before Populate runs.
			FillCommon((int) dr["Id"]);
			Populate(dr);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Prepares an unsaved object: id 0, isNew set, strings empty, flags false, optional keys
		/// and the month at int.MinValue, version 1. isChanged is not set here, so Save writes
		/// nothing until a property is assigned.
		/// </summary>
		protected void FillDataNew()
		{
			FillCommon(0);
			this.isNew = true;

			this.code = string.Empty;
			this.organizationName = string.Empty;
			this.abbreviation = string.Empty;
			this.isInactive = false;
			this.scope = string.Empty;
			this.stationId = int.MinValue;
			this.isOnNationalAdvisoryCommittee = false;
			this.isNACExecutiveMember = false;
			this.nACMembershipStatusId = int.MinValue;
			this.annualJointReviewMonth = int.MinValue;
			this.version = 1;
		}
		
		/// <summary>
		/// Binds the data service for this id, then Refresh loads the fields.
		/// </summary>
		private void FillData(int id)
		{
			FillCommon(id);
			Refresh();
		}

		/// <summary>
		/// Creates a new OrganizationMsSqlSrv bound to this object on every call, replacing any
		/// earlier one, and allows both delete and undelete.
		/// </summary>
		private void FillCommon(int id)
		{
			this.id = id;
			allowDelete = true;
			allowUnDelete = true;
			dataSrv = new OrganizationMsSqlSrv(this);						
		}

	
		#endregion

		#region Dispose

		/// <summary>
		/// Requires that FillCommon has already created dataSrv.
		/// </summary>
		public override void Dispose()
		{
			((IDataSrv ) dataSrv).Dispose();
		}

		#endregion

		#region Validation Methods

		/// <summary>
		/// Each check runs only while the status is still Valid, so the first failure's message is
		/// kept. Code is required and may be at most 3 characters: 'ABCD' fails with length 4.
		/// </summary>
		protected static ReturnStatus ValidateCode(string value)
		{
			ReturnStatus status = new ReturnStatus();
			status.ClassName = "Organization";
			status.PropertyName = "Code";

			if (status.Status == ReturnStatusIndicator.Valid && value == string.Empty)
			{
				status.Status = ReturnStatusIndicator.Invalid;
				status.ErrorText = "Error: 'Code' is a required. No value is entered.";
			}

			if (status.Status == ReturnStatusIndicator.Valid && value.Length  > 3)
			{
				status.Status = ReturnStatusIndicator.Invalid;
				status.ErrorText = "Error: 'Code' length (" + value.Length + ") is greater than 3 characters.";
			}


			return status;
		}

		/// <summary>
		/// Required, and at most 35 characters.
		/// </summary>
		protected static ReturnStatus ValidateOrganizationName(string value)
		{
			ReturnStatus status = new ReturnStatus();
			status.ClassName = "Organization";
			status.PropertyName = "OrganizationName";

			if (status.Status == ReturnStatusIndicator.Valid && value == string.Empty)
			{
				status.Status = ReturnStatusIndicator.Invalid;
				status.ErrorText = "Error: 'OrganizationName' is a required. No value is entered.";
			}

			if (status.Status == ReturnStatusIndicator.Valid && value.Length  > 35)
			{
				status.Status = ReturnStatusIndicator.Invalid;
				status.ErrorText = "Error: 'OrganizationName' length (" + value.Length + ") is greater than 35 characters.";
			}


			return status;
		}

		/// <summary>
		/// Optional: an empty abbreviation returns at once; otherwise it may be at most 6
		/// characters.
		/// </summary>
		protected static ReturnStatus ValidateAbbreviation(string value)
		{
			ReturnStatus status = new ReturnStatus();
			status.ClassName = "Organization";
			status.PropertyName = "Abbreviation";

			if (value == string.Empty)
				return status;

			if (status.Status == ReturnStatusIndicator.Valid && value.Length  > 6)
			{
				status.Status = ReturnStatusIndicator.Invalid;
				status.ErrorText = "Error: 'Abbreviation' length (" + value.Length + ") is greater than 6 characters.";
			}


			return status;
		}

		protected static ReturnStatus ValidateIsInactive(bool value)
		{
			ReturnStatus status = new ReturnStatus();
			status.ClassName = "Organization";
			status.PropertyName = "IsInactive";


			return status;
		}

		/// <summary>
		/// Required and exactly one character, because empty fails the first check and anything
		/// longer than 1 fails the second.
		/// </summary>
		protected static ReturnStatus ValidateScope(string value)
		{
			ReturnStatus status = new ReturnStatus();
			status.ClassName = "Organization";
			status.PropertyName = "Scope";

			if (status.Status == ReturnStatusIndicator.Valid && value == string.Empty)
			{
				status.Status = ReturnStatusIndicator.Invalid;
				status.ErrorText = "Error: 'Scope' is a required. No value is entered.";
			}

			if (status.Status == ReturnStatusIndicator.Valid && value.Length  > 1)
			{
				status.Status = ReturnStatusIndicator.Invalid;
				status.ErrorText = "Error: 'Scope' length (" + value.Length + ") is greater than 1 characters.";
			}


			return status;
		}

		/// <summary>
		/// int.MinValue means no station and is accepted. Other values are looked up only when the
		/// connection has DoForeignKeyChecks on.
		/// </summary>
		protected static ReturnStatus ValidateStationId(int value, ApplicationConnection appCon)
		{
			ReturnStatus status = new ReturnStatus();
			status.ClassName = "Organization";
			status.PropertyName = "StationId";

			if (value == int.MinValue)
				return status;

			if ((status.Status == ReturnStatusIndicator.Valid) && appCon.DoForeignKeyChecks && ! StationParametersBase.DoesExist(value))
			{
				status.Status = ReturnStatusIndicator.Invalid;
				status.ErrorText = "Error: 'StationId' is not valid. (" + value + ")";
			}

			return status;
		}

		protected static ReturnStatus ValidateIsOnNationalAdvisoryCommittee(bool value)
		{
			ReturnStatus status = new ReturnStatus();
			status.ClassName = "Organization";
			status.PropertyName = "IsOnNationalAdvisoryCommittee";


			return status;
		}

		protected static ReturnStatus ValidateIsNACExecutiveMember(bool value)
		{
			ReturnStatus status = new ReturnStatus();
			status.ClassName = "Organization";
			status.PropertyName = "IsNACExecutiveMember";


			return status;
		}

		protected static ReturnStatus ValidateNACMembershipStatusId(int value, ApplicationConnection appCon)
		{
			ReturnStatus status = new ReturnStatus();
			status.ClassName = "Organization";
			status.PropertyName = "NACMembershipStatusId";

			if (value == int.MinValue)
				return status;

			if ((status.Status == ReturnStatusIndicator.Valid) && appCon.DoForeignKeyChecks && ! NACStatusBase.DoesExist(value))
			{
				status.Status = ReturnStatusIndicator.Invalid;
				status.ErrorText = "Error: 'NACMembershipStatusId' is not valid. (" + value + ")";
			}

			return status;
		}

		/// <summary>
		/// Accepts every value: int.MinValue returns early, and any other month reaches the same
		/// return.
		/// </summary>
		protected static ReturnStatus ValidateAnnualJointReviewMonth(int value)
		{
			ReturnStatus status = new ReturnStatus();
			status.ClassName = "Organization";
			status.PropertyName = "AnnualJointReviewMonth";

			if (value == int.MinValue)
				return status;

			return status;
		}

		public override ReturnStatus Save()
		{
			// Deletion takes precedence: a deleted object is removed without validation, and the
			// current returnStatus is returned.
			if (isDeleted)
			{
				dataSrv.Delete();
				return returnStatus;
			}

			// BypassValidation skips Validate and clears the previous status instead.
			if (appCon.BypassValidation)
				returnStatus.Clear();
			else
				returnStatus = this.Validate();

			// Any status other than Valid throws before the database is touched, carrying the
			// failing class and property names.
			if (returnStatus.Status != ReturnStatusIndicator.Valid)
				throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);

			// An unchanged object skips the database and Refresh entirely.
			if (isChanged)
			{
				if (isNew)
				{
					// Insert returns the new key, which replaces the 0 set by FillDataNew.
					this.id = dataSrv.Insert();
					isNew = false;
				}
				else
				{
					dataSrv.Update();
				}
				isChanged = false;
				Refresh();
			}
			return returnStatus;
		}

		public static bool DoesExist(int idValue)
		{
			return OrganizationMsSqlSrv.DoesExist(idValue);
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Returns the objects Id.
		/// </summary>
		/// <returns>string</returns>
		public override string ToString()
		{
			return id.ToString();
		}

		/// <summary>
		/// Property names are matched exactly, including case. An unknown name such as 'scope'
		/// falls back to ToString(), which returns the id.
		/// </summary>
		public virtual string ToString(string prop)
		{
			if (prop == "ID")
				return this.id.ToString();
			if (prop == "Code")
				return this.code.ToString();
			if (prop == "OrganizationName")
				return this.organizationName.ToString();
			if (prop == "Abbreviation")
				return this.abbreviation.ToString();
			if (prop == "IsInactive")
				return this.isInactive.ToString();
			if (prop == "Scope")
				return this.scope.ToString();
			if (prop == "StationId")
				return this.stationId.ToString();
			if (prop == "IsOnNationalAdvisoryCommittee")
				return this.isOnNationalAdvisoryCommittee.ToString();
			if (prop == "IsNACExecutiveMember")
				return this.isNACExecutiveMember.ToString();
			if (prop == "NACMembershipStatusId")
				return this.nACMembershipStatusId.ToString();
			if (prop == "AnnualJointReviewMonth")
				return this.annualJointReviewMonth.ToString();
			if (prop == "Version")
				return this.version.ToString();


			return this.ToString();
		}

		#endregion
	}
}
