/*
 * Wraps a volunteer's contact record and adds a stricter e-mail check and some read-only queries.
 * AddRecord creates an empty record through FillDataNew, optionally already tied to a volunteer.
 * Validate walks the field validators in a fixed order and stops at the first one whose Status is
 * non-zero. The static queries build SQL text against the contact, volunteer, station-profile and
 * institution tables, fill a DataSet through a SqlDataAdapter on the caller's connection string
 * and return it. GetVolunteerId reduces its result to a single id.
 */
#region Using

using System;
using System.Data.SqlTypes;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Data;
using Welneria.Vtk.Kernel.Common;

using Welneria.Vtk.Common;
using Welneria.Vtk.DataClasses;

#endregion

namespace Welneria.Vtk.TimeKeeping
{
	public class ContactInformation : Welneria.Vtk.DataClasses.ContactInformationBase
	{
		public ContactInformation(int id) 	: base (id) {}

		/// <summary>
		/// Private, so new records are created only through the AddRecord overloads.
		/// </summary>
		private ContactInformation() {}

		public static ContactInformation AddRecord()
		{
			ContactInformation reference = new ContactInformation();
			reference.FillDataNew();
			return reference;
		}

		/// <summary>
		/// Same as the parameterless AddRecord, but it links the new contact to the given volunteer
		/// before returning it.
		/// </summary>
		public static ContactInformation AddRecord(int volunteerId)
		{
			ContactInformation contactInformation = new ContactInformation();
			contactInformation.FillDataNew();
			contactInformation.VolunteerId = volunteerId;
			return contactInformation;
		}

		public override ReturnStatus Validate()
		{
			// As in the other validators, each check runs only while the previous one left Status
			// at 0, so only the first failing field is reported.
			returnStatus.Clear();

			if (returnStatus.Status == 0) returnStatus = ValidateVolunteerId(this.VolunteerId, appCon);
			if (returnStatus.Status == 0) returnStatus = ValidateStreetAddress1(this.StreetAddress1);
			if (returnStatus.Status == 0) returnStatus = ValidateStreetAddress2(this.StreetAddress2);
			if (returnStatus.Status == 0) returnStatus = ValidateCity(this.City);
			if (returnStatus.Status == 0) returnStatus = ValidateStateId(this.StateId, appCon);
			if (returnStatus.Status == 0) returnStatus = ValidateZipCode(this.ZipCode);
			if (returnStatus.Status == 0) returnStatus = ValidateTelephone(this.Telephone);
			if (returnStatus.Status == 0) returnStatus = ValidateAlternateTelephone(this.AlternateTelephone);
			if (returnStatus.Status == 0) returnStatus = ValidateAlternateTelephone2(this.AlternateTelephone2);
			if (returnStatus.Status == 0) returnStatus = ValidateEMailAddress(this.EMailAddress);

			return returnStatus;
		}

		/// <summary>
		/// These static validators hide the base versions with new; all but ValidateEMailAddress
		/// forward to the base and return its result unchanged.
		/// </summary>
		public static new ReturnStatus ValidateVolunteerId(int value, ApplicationConnection appCon)
		{
			ReturnStatus				returnStatus		= ContactInformationBase.ValidateVolunteerId(value, appCon);

			return returnStatus;
		}

		public static new ReturnStatus ValidateStreetAddress1(string value)
		{
			ReturnStatus				returnStatus		= ContactInformationBase.ValidateStreetAddress1(value);

			return returnStatus;
		}

		public static new ReturnStatus ValidateStreetAddress2(string value)
		{
			ReturnStatus				returnStatus		= ContactInformationBase.ValidateStreetAddress2(value);

			return returnStatus;
		}

		public static new ReturnStatus ValidateCity(string value)
		{
			ReturnStatus				returnStatus		= ContactInformationBase.ValidateCity(value);

			return returnStatus;
		}

		public static new ReturnStatus ValidateStateId(int value, ApplicationConnection appCon)
		{
			ReturnStatus				returnStatus		= ContactInformationBase.ValidateStateId(value, appCon);

			return returnStatus;
		}

		public static new ReturnStatus ValidateZipCode(string value)
		{

			ReturnStatus				returnStatus		= ContactInformationBase.ValidateZipCode(value);

			return returnStatus;
		}

		public static new ReturnStatus ValidateTelephone(string value)
		{
			ReturnStatus				returnStatus		= ContactInformationBase.ValidateTelephone(value);

			return returnStatus;
		}

		public static new ReturnStatus ValidateAlternateTelephone(string value)
		{
			ReturnStatus				returnStatus		= ContactInformationBase.ValidateAlternateTelephone(value);

			return returnStatus;
		}

		public static new ReturnStatus ValidateAlternateTelephone2(string value)
		{
			ReturnStatus				returnStatus		= ContactInformationBase.ValidateAlternateTelephone2(value);

			return returnStatus;
		}

        public static new ReturnStatus ValidateEMailAddress(string value)
		{
			ReturnStatus				returnStatus		= ContactInformationBase.ValidateEMailAddress(value);
			
			// The extra e-mail rule runs only when the base check passed; a base failure is
			// returned as is.
			if (returnStatus.Status != 0) return returnStatus;

			// An empty address passes. Otherwise the length must be at least 3 and the first '@'
			// must come after position 0. Example: "a@b" passes (length 3, '@' at index 1), "@ab"
			// fails (index 0) and "ab" fails (length 2).
			if (value.Length > 0)
				if (value.Length < 3 || value.IndexOf("@") < 1)
				{
					returnStatus.Status						= ReturnStatusIndicator.Error;
					returnStatus.ErrorText					= "'EMailAddress' must be longer than 3 characters and contain an '@' after the first character.";
				}

			return returnStatus;
		}

		public static DataSet GetQuickList(int volId, ApplicationConnection appCon)
		{
			// Returns every contact row for the volunteer, with columns aliased to the property
			// names (id as ID, VolunteerFK as VolunteerId, StateFK as StateId), in a table named
			// "ContactInformationList".
			string sql			=	"Select "  +
										"id ID, " +
										"VolunteerFK VolunteerId, " +
										"StreetAddress1 StreetAddress1, " +
										"StreetAddress2 StreetAddress2, " +
										"City City, " +
										"StateFK StateId, " +
										"ZipCode ZipCode, " +
										"Telephone Telephone, " +
										"AlternateTelephone AlternateTelephone, " +
										"AlternateTelephone2 AlternateTelephone2, " +
										"EMailAddress EMailAddress " +
										" FROM " + ContactInformationMsSqlSrv.tableName +
										" WHERE VolunteerFK = '" + volId + "' ";


			SqlDataAdapter		da			= new SqlDataAdapter(sql, appCon.ConnectString);
			DataSet				ds			= new DataSet();
			
			da.Fill(ds, "ContactInformationList");

			da.Dispose();

			return ds;
		}

		/// <summary>
		/// Gets list of associated stations to the volunteer contact
		/// </summary>
		/// <param name="contactId">Contact Id</param>
		/// <param name="appCon">Application Connection</param>
		/// <returns>List of stations for the volunteer contact</returns>
		public static DataSet GetListOfStationsForContact(int contactId, ApplicationConnection appCon)
		{
			// Follows contact to volunteer to station profile to institution, so a contact gets
			// one row per station-profile row of its volunteer. The display name has the form
			// "Name (StationNumber) ", including the trailing space.
			string				sql			=	"SELECT  " +
				                                    "VI.NameOfInstitution + ' (' + VI.StationNumber + ') ' AS StationDisplayName,  " +
				                                    "VI.Id AS StationID  " +
				                                    "FROM " +
				                                    ContactInformationMsSqlSrv.tableName + " CONT  INNER JOIN " +
				                                    VolunteerMsSqlSrv.tableName + " VOL ON CONT.VolunteerFK = VOL.Id  INNER JOIN " +
				                                    StationProfileMsSqlSrv.tableName + " VOLSP ON VOL.Id  = VOLSP. VolunteerFK INNER JOIN " +
				                                    InstitutionMsSqlSrv.tableName + " VI ON VI.Id = VOLSP.StationFK  " +
				                                    "WHERE CONT.Id = '" + contactId + "' ";
				// The adapter opens and closes its own connection from the connection string
				// during Fill.
				SqlDataAdapter		da			= new SqlDataAdapter(sql, appCon.ConnectString);
				DataSet				ds			= new DataSet();
			
				da.Fill(ds, "StationListForContact");

				da.Dispose();

				return ds;
		}

		public static int GetVolunteerId(int contactId, ApplicationConnection appCon)
		{
			int volId = 0;
				
			// Reads the volunteer foreign key of the single contact row with the given id.
			string				sql			=	"SELECT VolunteerFK AS VolunteerId  " +
												"FROM " +
												ContactInformationMsSqlSrv.tableName + " WHERE Id = '" + contactId + "' ";
			SqlDataAdapter		da			= new SqlDataAdapter(sql, appCon.ConnectString);
			DataSet				ds			= new DataSet();

			da.Fill(ds, "VolId");

			da.Dispose();

			// When no contact matches, volId keeps its initial 0, so callers get 0 instead of an
			// exception; when rows are found, only the first is read.
			if(ds.Tables["VolId"].Rows.Count > 0)
			{
				DataRow readRow							= ds.Tables["VolId"].Rows[0];

				volId = (int)readRow["VolunteerId"];
			}
			ds.Dispose();

			return volId;
		}


		/// <summary>
		/// Writes the version field directly, bypassing any property logic.
		/// </summary>
		internal void SetVersion(int version)
		{
			this.version			= version;
		}
	}
}
