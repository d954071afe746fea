/*
 * Holds one contact-information record (volunteer reference, address, phone numbers, e-mail,
 * version) and manages its lifecycle against the database through a ContactInformationMsSqlSrv
 * instance created for each object. Every constructor runs FillCommon first, which sets the id and
 * creates that data service; a record is then either filled with blank defaults, reloaded with
 * Refresh, or filled from a row already fetched. Property setters raise the inherited isChanged
 * flag, and Save reads isDeleted, isNew and isChanged to choose between delete, insert, update or
 * doing nothing. Static per-field validators return a ReturnStatus naming the failing property,
 * and string fields use string.Empty while integer fields use int.MinValue to mean "no value".
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	[Serializable]
	public abstract class ContactInformationBase : EntityBase
	{
		#region Properties
		/// <summary>
		/// Zero for a record not yet inserted, otherwise the database key; the data service's
		/// Delete only runs its procedure when this is greater than zero.
		/// </summary>
		protected internal int id;
		/// <summary>
		/// Unlike the other setters, assigning ID does not set isChanged, so a Save does not write
		/// to the database because of it alone.
		/// </summary>
		public int ID
		{
			get {return id;}
			set {id = value;}
		}

		/// <summary>
		/// Holds int.MinValue when no volunteer is set, which ValidateVolunteerId reports as a
		/// missing required value.
		/// </summary>
		protected internal int volunteerId;
		/// <summary>
		/// The volunteer table.
		/// </summary>
		public int VolunteerId
		{
			get
			{
				return volunteerId;
			}
			set
			{
				// Any assignment marks the object changed, even one that repeats the current
				// value, so Save will then insert or update.
				isChanged = true;
				volunteerId = value;
			}
		}

		protected internal string streetAddress1;
		/// <summary>
		/// The organization's street address (line 1).
		/// </summary>
		public string StreetAddress1
		{
			get
			{
				return streetAddress1;
			}
			set
			{
				isChanged = true;
				streetAddress1 = value;
			}
		}

		protected internal string streetAddress2;
		/// <summary>
		/// The organization's street address (line 2).
		/// </summary>
		public string StreetAddress2
		{
			get
			{
				return streetAddress2;
			}
			set
			{
				isChanged = true;
				streetAddress2 = value;
			}
		}

		protected internal string city;
		/// <summary>
		/// The organization's street address city.
		/// </summary>
		public string City
		{
			get
			{
				return city;
			}
			set
			{
				isChanged = true;
				city = value;
			}
		}

		/// <summary>
		/// Uses the same int.MinValue "no value" marker as volunteerId, checked by ValidateStateId.
		/// </summary>
		protected internal int stateId;
		/// <summary>
		/// The State table.
		/// </summary>
		public int StateId
		{
			get
			{
				return stateId;
			}
			set
			{
				isChanged = true;
				stateId = value;
			}
		}

		protected internal string zipCode;
		/// <summary>
		/// The organization's street address zip code.
		/// </summary>
		public string ZipCode
		{
			get
			{
				return zipCode;
			}
			set
			{
				isChanged = true;
				zipCode = value;
			}
		}

		protected internal string telephone;
		/// <summary>
		/// The organization's main telephone number.
		/// </summary>
		public string Telephone
		{
			get
			{
				return telephone;
			}
			set
			{
				isChanged = true;
				telephone = value;
			}
		}

		protected internal string alternateTelephone;
		/// <summary>
		/// The organization's main alternate telephone number.
		/// </summary>
		public string AlternateTelephone
		{
			get
			{
				return alternateTelephone;
			}
			set
			{
				isChanged = true;
				alternateTelephone = value;
			}
		}

		protected internal string alternateTelephone2;
		/// <summary>
		/// The organization's second alternate telephone number.
		/// </summary>
		public string AlternateTelephone2
		{
			get
			{
				return alternateTelephone2;
			}
			set
			{
				isChanged = true;
				alternateTelephone2 = value;
			}
		}

		protected internal string eMailAddress;
		/// <summary>
		/// The organization's E-mail address.
		/// </summary>
		public string EMailAddress
		{
			get
			{
				return eMailAddress;
			}
			set
			{
				isChanged = true;
				eMailAddress = value;
			}
		}

		/// <summary>
		/// Has no setter; only FillDataNew or the data service's Populate assign it, and it is sent
		/// as the version parameter to the insert, update and delete procedures.
		/// </summary>
		protected internal int version;
		/// <summary>
		/// Version control identifier.
		/// </summary>
		public int Version
		{
			get {return version;}
		}
		#endregion

        #region Constructors
        /// <summary>
        /// Builds an unsaved record with default values and does not read the database.
        /// </summary>
        protected ContactInformationBase()
		{
			this.FillDataNew();
		}

		/// <summary>
		/// FillData sets the id and data service before Refresh reloads the record for that id.
		/// </summary>
		protected ContactInformationBase(int id)
		{
			this.FillData(id);
		}

		/// <summary>
		/// The row must carry a non-null integer "Id" column, because the cast throws on any other
		/// value.
		/// </summary>
		protected ContactInformationBase(DataRow dr)
		{
			FillCommon((int)dr["Id"]);
			Populate(dr);
		}
		#endregion

		#region Functions
		/// <summary>
		/// These defaults are the same markers that the validators and the data service compare
		/// against, so a new object fails validation on every required field until they are set.
		/// </summary>
		protected void FillDataNew()
		{
			this.FillCommon(0);
			this.isNew = true;
			this.volunteerId = int.MinValue;	/* default */
			this.streetAddress1 = string.Empty;	/* default */
			this.streetAddress2 = string.Empty;	/* default */
			this.city = string.Empty;	/* default */
			this.stateId = int.MinValue;	/* default */
			this.zipCode = string.Empty;	/* default */
			this.telephone = string.Empty;	/* default */
			this.alternateTelephone = string.Empty;	/* default */
			this.alternateTelephone2 = string.Empty;	/* default */
			this.eMailAddress = string.Empty;	/* default */
			// A new record starts at version 1, and the insert procedure receives this value.
			this.version = 1;	/* default */
		}

		private void FillData(int id)
		{
			this.FillCommon(id);
			this.Refresh();
		}

		/// <summary>
		/// Also switches on allowDelete and allowUnDelete, and gives each instance its own data
		/// service bound to this object.
		/// </summary>
		private void FillCommon(int id)
		{
			this.id = id;
			this.allowDelete = true;
			this.allowUnDelete = true;
			this.dataSrv = new ContactInformationMsSqlSrv(this);
		}
		#endregion

		#region DataSrv Functions
		/// <summary>
		/// Disposes the data service created in FillCommon, which in turn clears its cached data
		/// set.
		/// </summary>
		public override void Dispose()
		{
			dataSrv.Dispose();
		}
		#endregion

		#region Validation
		/// <summary>
		/// Each check runs only while the status is still Success, so only the first failure's
		/// message is kept; the existence check runs only when the connection has
		/// DoForeignKeyChecks turned on.
		/// </summary>
		protected static ReturnStatus ValidateVolunteerId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "ContactInformation";			
			returnStatus.PropertyName = "VolunteerId";
			/* Field is required, but no value was entered. */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value == int.MinValue)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'VolunteerId' is a required. No value is entered.";
			}
			/* Make sure that the foreign key is valid */
			if (returnStatus.Status == ReturnStatusIndicator.Success && appCon.DoForeignKeyChecks && !VolunteerBase.DoesExist(value))
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'VolunteerId' is not valid. (" + value + ")";
			}
			return returnStatus;
		}

		/// <summary>
		/// A required field: an empty value fails first, and a 40-character address then fails with
		/// "length (40) is greater than 35 characters."
		/// </summary>
		protected static ReturnStatus ValidateStreetAddress1(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "ContactInformation";			
			returnStatus.PropertyName = "StreetAddress1";
			/* Field is required, but no value was entered. */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value == string.Empty)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'StreetAddress1' is a required. No value is entered.";
			}
			/* Make sure that the string isn't greater than the database */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value.Length > 35)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'StreetAddress1' length (" + value.Length + ") is greater than 35 characters.";
			}
			return returnStatus;
		}

		protected static ReturnStatus ValidateStreetAddress2(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "ContactInformation";			
			returnStatus.PropertyName = "StreetAddress2";
			// The field is optional, so an empty value returns at once and skips the length check.
			if (value == string.Empty) return returnStatus;
			/* Make sure that the string isn't greater than the database */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value.Length > 35)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'StreetAddress2' length (" + value.Length + ") is greater than 35 characters.";
			}
			return returnStatus;
		}

		/// <summary>
		/// Required like StreetAddress1, but limited to 30 characters.
		/// </summary>
		protected static ReturnStatus ValidateCity(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "ContactInformation";			
			returnStatus.PropertyName = "City";
			/* Field is required, but no value was entered. */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value == string.Empty)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'City' is a required. No value is entered.";
			}
			/* Make sure that the string isn't greater than the database */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value.Length > 30)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'City' length (" + value.Length + ") is greater than 30 characters.";
			}
			return returnStatus;
		}

		/// <summary>
		/// Checks the "no value" marker first and, when foreign key checks are enabled, asks
		/// StateBase.DoesExist whether the state exists.
		/// </summary>
		protected static ReturnStatus ValidateStateId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "ContactInformation";			
			returnStatus.PropertyName = "StateId";
			/* Field is required, but no value was entered. */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value == int.MinValue)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'StateId' is a required. No value is entered.";
			}
			/* Make sure that the foreign key is valid */
			if (returnStatus.Status == ReturnStatusIndicator.Success && appCon.DoForeignKeyChecks && !StateBase.DoesExist(value))
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'StateId' is not valid. (" + value + ")";
			}
			return returnStatus;
		}

		/// <summary>
		/// Required and limited to 10 characters, so an 11-character value fails.
		/// </summary>
		protected static ReturnStatus ValidateZipCode(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "ContactInformation";			
			returnStatus.PropertyName = "ZipCode";
			/* Field is required, but no value was entered. */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value == string.Empty)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'ZipCode' is a required. No value is entered.";
			}
			/* Make sure that the string isn't greater than the database */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value.Length > 10)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'ZipCode' length (" + value.Length + ") is greater than 10 characters.";
			}
			return returnStatus;
		}

		protected static ReturnStatus ValidateTelephone(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "ContactInformation";			
			returnStatus.PropertyName = "Telephone";
			if (value == string.Empty) return returnStatus;
			/* Make sure that the string isn't greater than the database */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value.Length > 30)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'Telephone' length (" + value.Length + ") is greater than 30 characters.";
			}
			return returnStatus;
		}

		protected static ReturnStatus ValidateAlternateTelephone(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "ContactInformation";			
			returnStatus.PropertyName = "AlternateTelephone";
			if (value == string.Empty) return returnStatus;
			/* Make sure that the string isn't greater than the database */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value.Length > 30)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'AlternateTelephone' length (" + value.Length + ") is greater than 30 characters.";
			}
			return returnStatus;
		}

		protected static ReturnStatus ValidateAlternateTelephone2(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "ContactInformation";			
			returnStatus.PropertyName = "AlternateTelephone2";
			if (value == string.Empty) return returnStatus;
			/* Make sure that the string isn't greater than the database */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value.Length > 30)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'AlternateTelephone2' length (" + value.Length + ") is greater than 30 characters.";
			}
			return returnStatus;
		}

		/// <summary>
		/// Optional, and limited to 50 characters rather than the 30 used for the telephone fields.
		/// </summary>
		protected static ReturnStatus ValidateEMailAddress(string value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "ContactInformation";			
			returnStatus.PropertyName = "EMailAddress";
			if (value == string.Empty) return returnStatus;
			/* Make sure that the string isn't greater than the database */
			if (returnStatus.Status == ReturnStatusIndicator.Success && value.Length > 50)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "'EMailAddress' length (" + value.Length + ") is greater than 50 characters.";
			}
			return returnStatus;
		}
		#endregion

		#region Save
		/// <summary>
		/// Validation runs only for records that are not deleted, and it happens before any insert
		/// or update.
		/// </summary>
		public override ReturnStatus Save()
		{
			// The delete path skips validation and returns the existing returnStatus unchanged; a
			// record with id 0 is never inserted, so its Delete sends nothing.
			if (isDeleted)
			{
				dataSrv.Delete();
				return returnStatus;
			}

			/* Validate the object just before the Save.
             * This can do simple validation on the client side to limit the number of trips to the sever.
             */
			if (appCon.BypassValidation)
				returnStatus.Clear();
			else
				returnStatus = Validate();

			// A failed validation aborts the save with the failing class and property attached,
			// and nothing is written.
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
			
			// An object that is unchanged skips the database entirely and is not refreshed.
			if (isChanged)
			{
				if (isNew)
				{
					// Insert returns the key the stored procedure assigned, and clearing isNew
					// makes the next changed Save an update.
					this.id = dataSrv.Insert();
					isNew = false;
				}
				else
					dataSrv.Update();

				isChanged = false;
				// The record is reloaded after the write, so the values it holds afterwards come
				// from the database.
				this.Refresh();
			}

			return returnStatus;
		}
		#endregion

        #region Static Functions
		/// <summary>
		/// Delegates to the data service, which checks the contact table's Id column for the value.
		/// </summary>
		public static bool DoesExist(int idValue)
		{
			return ContactInformationMsSqlSrv.DoesExist(idValue);
		}
        #endregion

        public override string ToString()
		{
			return id.ToString();
		}

		/// <summary>
		/// Matches the property name exactly and case-sensitively; for example, ToString("City")
		/// returns the city and ToString("Version") returns the version as text.
		/// </summary>
		public virtual string ToString(string prop)
		{
			if (prop == "ID") return id.ToString();
			else if (prop == "VolunteerId") return volunteerId.ToString();
			else if (prop == "StreetAddress1") return streetAddress1.ToString();
			else if (prop == "StreetAddress2") return streetAddress2.ToString();
			else if (prop == "City") return city.ToString();
			else if (prop == "StateId") return stateId.ToString();
			else if (prop == "ZipCode") return zipCode.ToString();
			else if (prop == "Telephone") return telephone.ToString();
			else if (prop == "AlternateTelephone") return alternateTelephone.ToString();
			else if (prop == "AlternateTelephone2") return alternateTelephone2.ToString();
			else if (prop == "EMailAddress") return eMailAddress.ToString();
			else if (prop == "Version") return version.ToString();
			// Any name that does not match falls back to the id, so ToString("city") in lowercase
			// returns the id, not the city.
			return ToString();
		}
    }
}
