/*
 * Extends VolunteerBase with the database work for volunteer records: a transactional add,
 * validation, lookup queries, a paged quick list and meal-ticket eligibility. The transactional
 * AddRecord validates a volunteer, its contact information and a station profile in turn, then
 * sends all three to one stored procedure and reads back the new id and an error flag. Validate
 * and ValidateNew run the static per-field checks in a fixed order and stop at the first failure,
 * and most of those checks simply call the VolunteerBase version. The lookup methods build SQL
 * text around identifying codes, social security numbers, station ids and the VtkNextOfKin rows,
 * and hand it to ApplicationConnection. GetVolunteerList and GetQuickListDataSet share paging
 * state through the caller's SelectCriteria, so passing the same object back continues after the
 * last name read. IsMealTicketAppropriate combines the volunteer meal query, the station's meal
 * parameters and the shift time to count meals earned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Text;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.Common;
using Welneria.Fennodex.Utility;

namespace Welneria.Vtk.TimeKeeping
{
	/// <summary>
	///	The Volunteer DataClass represents a volunteer
	/// </summary>
    public class Volunteer : VolunteerBase
    {
        #region Constructor Methods

        /// <summary>
        /// Parameterless constructor that loads nothing and sets no connection; the connection-less
        /// AddRecord overload uses it.
        /// </summary>
        public Volunteer() { }

		/// <summary>
		///	Creates Volunteer from database.
		/// </summary>
		/// <param name="id">The VolunteerId.</param>
		/// <param name="appCon">An application specific DataLayer.</param>
		public Volunteer(int id, ApplicationConnection appCon) : base(id, appCon) {}

		/// <summary>
		///	Creates new Volunteer without initializing from the database.
		/// </summary>
		/// <param name="appCon">An application specific DataLayer.</param>
        private Volunteer(ApplicationConnection appCon) : base(appCon) { }

        #endregion
        #region Load and save methods

        public static Volunteer AddRecord(Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
         {
             // The private constructor passes the connection to the base without reading any
             // database row, so the object starts as an unsaved record.
             Volunteer volunteer = new Volunteer(appCon);
             // FillDataNew runs before the object is returned, so callers get a record already set
             // up as new rather than an empty shell.
             volunteer.FillDataNew();
             return volunteer;
         }

		public static Volunteer AddRecord()
		{
			// Unlike the overload above, this copy has no connection and skips FillDataNew, so its
			// fields keep whatever the parameterless base construction leaves.
			Volunteer newRecord = new Volunteer();
			return newRecord;
		}


        /// <summary>
        /// This is the Transaction method used to save a new Volunteer.
        /// All parameters are required.  It will return the new ID of the
        /// Volunteer
        /// </summary>
        public static int AddRecord(Volunteer NewVolunteer, ContactInformation NewContactInformation, StationProfile NewStationProfile, out ReturnStatus returnStatus)
        {

            // The three objects are validated in order (volunteer, contact information, station
            // profile), and the first failure throws WelneriaValidationException carrying its
            // text, class and property, so no database work starts unless all three pass.
            returnStatus = NewVolunteer.ValidateNew();

            if (returnStatus.Status != 0)
            {
                throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
            }
            // Overwrites the out value from the volunteer check; on success returnStatus ends up
            // holding the station profile's result unless the procedure reports an error below.
            returnStatus = NewContactInformation.ValidateNew();

            if (returnStatus.Status != 0)
            {
                throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
            }

            returnStatus = NewStationProfile.ValidateNew();

            if (returnStatus.Status != 0)
            {
                throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
            }

            // Set up Connection
            SqlConnection connection = new SqlConnection(ApplicationConnection.GetConnectionString());

            // Set up Command
            SqlCommand command = new SqlCommand("sptx_AddVolunteer", connection);
            // sptx_AddVolunteer takes the volunteer, contact and station profile values in one
            // call, so the three inserts succeed or fail together inside that procedure.
            command.CommandType = CommandType.StoredProcedure;

            // Create Parameters
            // Volunteer 
            SqlParameter parameter = command.Parameters.Add("@Id", SqlDbType.Int);
            // InputOutput lets the procedure write the volunteer id back into @Id, which is read
            // after execution as the method's result.
            parameter.Direction = ParameterDirection.InputOutput;
            // For a new volunteer this is normally 0, which also selects a version of 1 for @Ver
            // below.
            parameter.Value = NewVolunteer.ID;

            parameter = command.Parameters.Add("@LastName", SqlDbType.VarChar, 30);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewVolunteer.LastName;

            parameter = command.Parameters.Add("@FirstName", SqlDbType.VarChar, 30);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewVolunteer.FirstName;

            parameter = command.Parameters.Add("@MiddleName", SqlDbType.VarChar, 20);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewVolunteer.MiddleName;

            parameter = command.Parameters.Add("@NickName", SqlDbType.VarChar, 20);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewVolunteer.NickName;

            parameter = command.Parameters.Add("@SocialSecurityNumber", SqlDbType.VarChar, 9);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewVolunteer.SocialSecurityNumber;

            parameter = command.Parameters.Add("@Sex", SqlDbType.VarChar, 1);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewVolunteer.Sex;

            parameter = command.Parameters.Add("@DateOfBirth", SqlDbType.DateTime);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewVolunteer.DateOfBirth;

			parameter = command.Parameters.Add("@IsVAEmployee", SqlDbType.Bit);
			parameter.Direction = ParameterDirection.Input;
			parameter.Value = NewVolunteer.IsVAEmployee;

			parameter = command.Parameters.Add("@IsPseudoSSN", SqlDbType.Bit);
			parameter.Direction = ParameterDirection.Input;
			parameter.Value = NewVolunteer.IsPseudoSSN;


			parameter = command.Parameters.Add("@PreferredLanguageForLoginFK", SqlDbType.Int);
			parameter.Direction = ParameterDirection.Input;
			parameter.Value = NewVolunteer.PreferredLanguageForLoginId;

			parameter = command.Parameters.Add("@Ver", SqlDbType.Int);
			parameter.Direction = ParameterDirection.Input;
			// A record with ID 0 is treated as new and always starts at version 1; an existing id
			// sends its current Version instead.
			parameter.Value = (NewVolunteer.ID == 0) ? 1 : NewVolunteer.Version;  //magic 1

            // Contact Info
            parameter = command.Parameters.Add("@ContactInformationId", SqlDbType.Int);
            // Also InputOutput so the procedure can return the contact information id, though only
            // @Id is read back here.
            parameter.Direction = ParameterDirection.InputOutput;
            parameter.Value = NewContactInformation.ID;

            parameter = command.Parameters.Add("@StreetAddress1", SqlDbType.VarChar, 35);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewContactInformation.StreetAddress1;

            parameter = command.Parameters.Add("@StreetAddress2", SqlDbType.VarChar, 35);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewContactInformation.StreetAddress2;

            parameter = command.Parameters.Add("@City", SqlDbType.VarChar, 30);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewContactInformation.City;

            parameter = command.Parameters.Add("@StateFK", SqlDbType.Int);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewContactInformation.StateId;

            parameter = command.Parameters.Add("@ZipCode", SqlDbType.VarChar, 10);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewContactInformation.ZipCode;

            parameter = command.Parameters.Add("@Telephone", SqlDbType.VarChar, 30);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewContactInformation.Telephone;

            parameter = command.Parameters.Add("@AlternateTelephone", SqlDbType.VarChar, 30);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewContactInformation.AlternateTelephone;

            parameter = command.Parameters.Add("@AlternateTelephone2", SqlDbType.VarChar, 30);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewContactInformation.AlternateTelephone2;

            parameter = command.Parameters.Add("@EMailAddress", SqlDbType.VarChar, 50);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewContactInformation.EMailAddress;

            parameter = command.Parameters.Add("@ContactInformationVer", SqlDbType.Int);
            parameter.Direction = ParameterDirection.Input;
            // Same rule as @Ver: an unsaved contact record with ID 0 goes in as version 1.
            parameter.Value = (NewContactInformation.ID == 0) ? 1 : NewContactInformation.Version;  //magic 1

            // Station Profile
            parameter = command.Parameters.Add("@VolunteerStationProfileId", SqlDbType.Int);
            // InputOutput like the other two ids, with the station profile's current ID as the
            // input value.
            parameter.Direction = ParameterDirection.InputOutput;
            parameter.Value = NewStationProfile.ID;

            parameter = command.Parameters.Add("@StationFK", SqlDbType.Int);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewStationProfile.StationId;

            parameter = command.Parameters.Add("@EntryDate", SqlDbType.DateTime);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewStationProfile.EntryDate;

            parameter = command.Parameters.Add("@EligibleForMeals", SqlDbType.Int);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = NewStationProfile.EligibleForMeals;

            parameter = command.Parameters.Add("@StationProfileVer", SqlDbType.Int);
            parameter.Direction = ParameterDirection.Input;
            // The station profile version is 1 whatever the profile's ID is, unlike the two
            // version parameters above.
            parameter.Value = 1;  //magic 1

            // Returned values
            parameter = command.Parameters.Add("@ERROR_MESSAGE", SqlDbType.VarChar, 50);
            // Output-only parameter the procedure fills with an error text of up to 50 characters.
            parameter.Direction = ParameterDirection.Output;
            // The ReturnValue parameter receives the procedure's RETURN code, and any nonzero
            // value is read as failure below.
            parameter = command.Parameters.Add("RETURN_STATUS", SqlDbType.Int);
            parameter.Direction = ParameterDirection.ReturnValue;

            // Execute Transaction
            connection.Open();
            // Runs the procedure synchronously; the output and return parameters hold their values
            // only after this call completes.
            command.ExecuteNonQuery();

            // Get Returned Values and close
            int newId = Convert.ToInt32(command.Parameters["@Id"].Value);
            // ToString on the output value turns a DBNull into an empty string rather than
            // throwing.
            string errorMessage = command.Parameters["@ERROR_MESSAGE"].Value.ToString();
            // Convert.ToBoolean maps the integer return code so 0 becomes false and any other
            // value true, for example a return of 1 is treated as an error.
            bool returnStatus1 = Convert.ToBoolean(command.Parameters["RETURN_STATUS"].Value);
            // The connection is closed only after all three returned values have been copied into
            // locals.
            connection.Close();
            connection.Dispose();

            // Return Values
            if (returnStatus1)
            {
                // A failed procedure call does not throw; callers detect it by the returned 0
                // together with an Invalid status and the procedure's message.
                returnStatus.Status = ReturnStatusIndicator.Invalid;
                returnStatus.ErrorText = errorMessage;
                return 0;
            }
            else
            {
                // On success the id written back into @Id by the procedure is returned, with
                // returnStatus left as the last validation result.
                return newId;
            }
        }

        #endregion
        #region ValidateMembers methods
        public override ReturnStatus Validate()
        {
            // Clear resets the shared status so the first check always runs; each later check runs
            // only while the status is still Valid.
            this.returnStatus.Clear();

            // The checks are chained, so only the first failing field is reported; a bad LastName
            // hides any later problem such as a bad Sex.
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateLastName(base.LastName); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateFirstName(base.FirstName); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateMiddleName(base.MiddleName); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateNameSuffix(base.NameSuffix); }
            // The social security number check also receives the record's ID, which ValidateNew
            // passes the same way.
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateSocialSecurityNumber(base.SocialSecurityNumber, base.ID); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateSex(base.Sex); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateDateOfBirth(base.DateOfBirth); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateDateOfBirthImprecision(base.DateOfBirthImprecision); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateRemarks(base.Remarks); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateIsVAEmployee(base.IsVAEmployee); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateIsPseudoSSN(base.IsPseudoSSN); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateNickName(base.NickName); }
            // The only check that receives the connection, since the language id check in
            // VolunteerBase is given appCon.
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidatePreferredLanguageForLoginId(base.PreferredLanguageForLoginId, appCon); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateD0(base.D0); }

            // Returns the object held in this.returnStatus, which may be the status returned by
            // the last check that ran.
            return this.returnStatus;
        }

        /// <summary>
        /// Runs 8 of the 14 checks in Validate, leaving out NameSuffix, DateOfBirthImprecision,
        /// Remarks, IsVAEmployee, PreferredLanguageForLoginId and D0; the transactional AddRecord
        /// calls this one.
        /// </summary>
        public override ReturnStatus ValidateNew()
        {
            this.returnStatus.Clear();

            // Same first-failure chaining as Validate, starting from a cleared status.
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateLastName(base.LastName); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateFirstName(base.FirstName); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateMiddleName(base.MiddleName); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateSocialSecurityNumber(base.SocialSecurityNumber, base.ID); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateSex(base.Sex); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateDateOfBirth(base.DateOfBirth); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateIsPseudoSSN(base.IsPseudoSSN); }
            if (this.returnStatus.Status == ReturnStatusIndicator.Valid) { this.returnStatus = ValidateNickName(base.NickName); }

            return this.returnStatus;
        }


       #region LastName
        /// <summary>
        /// Hides the inherited static with new, so calls through Volunteer get the base rules plus
        /// the comma rule.
        /// </summary>
        public static new ReturnStatus ValidateLastName(string value)
        {
            // The base rules run first, and a failure there is returned unchanged before the comma
            // test.
            ReturnStatus returnStatus = VolunteerBase.ValidateLastName(value);
            if (returnStatus.Status != ReturnStatusIndicator.Valid) return returnStatus;
            // Any comma anywhere fails, for example "Smith, Jr" is rejected while "Smith Jr"
            // passes the comma rule.
            if (value.IndexOf(",") > -1)
            {
                returnStatus.Status = ReturnStatusIndicator.Invalid;
                returnStatus.ErrorText = "'LastName' contains a comma ',' and is not allowed.";
            }
            return returnStatus;
        }
       #endregion
       #region FirstName
        /// <summary>
        /// Same pattern as ValidateLastName: base rules first, then a comma anywhere in the first
        /// name makes it Invalid.
        /// </summary>
        public static new ReturnStatus ValidateFirstName(string value)
       {
            ReturnStatus returnStatus = VolunteerBase.ValidateFirstName(value);
            if (returnStatus.Status != ReturnStatusIndicator.Valid) return returnStatus;
            if (value.IndexOf(",") > -1)
            {
                returnStatus.Status = ReturnStatusIndicator.Invalid;
                returnStatus.ErrorText = "'FirstName' contains a comma ',' and is not allowed.";
            }
            return returnStatus;
        }
    #endregion
	#region MiddleName
     /// <summary>
     /// The pass-through validators from here on hide the VolunteerBase statics with new and return
     /// the base result unchanged, keeping one call name per field on Volunteer.
     /// </summary>
     public static new ReturnStatus ValidateMiddleName(string value)
    {
            ReturnStatus returnStatus = VolunteerBase.ValidateMiddleName(value);
            return returnStatus;
        }
#endregion
#region NameSuffix
    public static new ReturnStatus ValidateNameSuffix(string value)
    {
            ReturnStatus returnStatus = VolunteerBase.ValidateNameSuffix(value);
            return returnStatus;
        }
#endregion
#region SocialSecurityNumber
      public static new ReturnStatus ValidateSocialSecurityNumber(string value, int ID)
      {
            ReturnStatus returnStatus = VolunteerBase.ValidateSocialSecurityNumber(value, ID);
            return returnStatus;
        }
#endregion
#region Sex
      /// <summary>
      /// Adds a pattern test on top of the base rules, reached only when the base check passed.
      /// </summary>
      public static new ReturnStatus ValidateSex(string value)
      {
            ReturnStatus returnStatus = VolunteerBase.ValidateSex(value);
            if (returnStatus.Status != ReturnStatusIndicator.Valid) return returnStatus;
            // The pattern needs an M or F with a word boundary on both sides and is
            // case-sensitive: "M" and "F" pass, while "m", "Male" (the 'a' after M blocks the
            // boundary) and "X" fail.
            if (!Regex.IsMatch(value, @"\b[M|F]\b"))
            {
                returnStatus.Status = ReturnStatusIndicator.Invalid;
                returnStatus.ErrorText = "'Sex' is not valid, must be 'M' for Male or 'F' for Female.";
            }
            return returnStatus;
        }
       #endregion
        #region DateOfBirth
    public static new ReturnStatus ValidateDateOfBirth(DateTime value)
    {
            ReturnStatus returnStatus = VolunteerBase.ValidateDateOfBirth(value);
            return returnStatus;
        }
       #endregion
        #region DateOfBirthImprecision
    public static new ReturnStatus ValidateDateOfBirthImprecision(string value)
    {
            ReturnStatus returnStatus = VolunteerBase.ValidateDateOfBirthImprecision(value);

            return returnStatus;
        }
       #endregion
        #region Remarks
     public static new ReturnStatus ValidateRemarks(string value)
     {
         ReturnStatus returnStatus = VolunteerBase.ValidateRemarks(value);
         return returnStatus;
     }
       #endregion
        #region IsVAEmployee
        public static new ReturnStatus ValidateIsVAEmployee(bool value)
        {
            ReturnStatus returnStatus = VolunteerBase.ValidateIsVAEmployee(value);
            return returnStatus;
        }
       #endregion
       #region IsPseudoSSN
     public static new ReturnStatus ValidateIsPseudoSSN(bool value)
     {
         ReturnStatus returnStatus = VolunteerBase.ValidateIsPseudoSSN(value);
         return returnStatus;
     }
       #endregion
       #region NickName
     public static new ReturnStatus ValidateNickName(string value)
     {
         ReturnStatus returnStatus = VolunteerBase.ValidateNickName(value);
         return returnStatus;
     }
 	#endregion
       #region PreferredLanguageForLoginId
     /// <summary>
     /// Passes the connection through because the base check for the language id is given appCon.
     /// </summary>
     public static new  ReturnStatus ValidatePreferredLanguageForLoginId(int value, ApplicationConnection appCon)
     {
         ReturnStatus returnStatus = VolunteerBase.ValidatePreferredLanguageForLoginId(value, appCon);
         return returnStatus;
     }
     #endregion
#endregion
	#region Custom Methods

		/// <summary>
		/// Returns a list of all Volunteers filtered by Volunteer ID
		/// </summary>
		/// <returns>A DataSet containing all Volunteers matching the parameters.</returns>
		public static DataSet GetQuickList(int volId)
		{
			// Returns at most the row whose Id equals volId, as a table named VolunteerList; the
			// aliases give the language foreign key the name PreferredLanguageForLoginId.
			string select = "Select Id ID" + 
				", LastName LastName" + 
				", FirstName FirstName" + 
				", MiddleName MiddleName" + 
                ", NameSuffix NameSuffix" +  
				", LowercaseNameForDisplay LowerCaseNameForDisplay" + 
				", UppercaseNameForDisplay UpperCaseNameForDisplay" + 
				", SocialSecurityNumber SocialSecurityNumber" + 
				", Sex Sex" + 
				", DateOfBirth DateOfBirth" +
                ", Age Age" +
				", IsPseudoSSN IsPseudoSSN" + 
				", NickName NickName" + 
				", PreferredLanguageForLoginFK PreferredLanguageForLoginId" +  
				", IdentifyingCode IdentifyingCode" +
                ", FullNameForReports FullNameForReports " +
                " FROM  " + VolunteerMsSqlSrv.tableName + " WHERE Id = '" + volId + "' ";
			// ExecuteQuery receives the table name used for the single table in the returned
			// DataSet.
			return ApplicationConnection.ExecuteQuery(select, "VolunteerList");
		}

        public static DataSet GetVolunteerListOfStations(int volId)
        {
            // Lists each contact information row of the volunteer with the station it is attached
            // to; StationDisplayName joins institution name and station number, for example a
            // station number 123 gives "Name(123)".
            string select = "SELECT " +
                " VI.NameOfInstitution + '(' + VI.StationNumber + ')' AS StationDisplayName, " +
                " VI.Id AS StationID, " +
                " CON.Id As ContactInformationId, " +
                " CON.StreetAddress1 + ', ' + " +
                " CON.City + ', ' +  " +
                " ST.StateName As ContactInformationDisplayName " +
                " FROM " + 
                ContactInformationMsSqlSrv.tableName + " CON " +
                " INNER JOIN " + StateMsSqlSrv.tableName + " ST ON " +
                "CON.StateFK = ST.Id " +
                " LEFT JOIN VtkVolunteerStationProfiles SPO ON " +
                "CON.Id = SPO.VolunteerContactInfoFK " +
                " LEFT JOIN VtkInstitutions VI ON " +
                "SPO.StationFK = VI.Id " +
                " WHERE " +
                "CON.Id IN ";

            // The subquery picks the volunteer's contact rows by VolunteerFK; the INNER JOIN to
            // states drops contact rows whose StateFK has no match, while the LEFT JOINs keep
            // contact rows without a station profile, with null station columns.
            select += "(SELECT " +
                "CON.Id " +
                "FROM " + ContactInformationMsSqlSrv.tableName + " CON " +
                "WHERE CON.VolunteerFK = '" + volId + "') ";


            return ApplicationConnection.ExecuteQuery(select, "StationListForVolunteer");
        }

        public static DataSet GetVolunteerListOfNOKStations(int volId)
        {
            // One row per station profile of the volunteer; the LEFT OUTER JOIN keeps profiles
            // without a next-of-kin link, whose NextOfKin columns come back null.
            string select = "SELECT " +
                " VI.NameOfInstitution + '(' + VI.StationNumber + ')' AS StationDisplayName, " +
                " VI.Id AS StationID, " +
                " NOK.Id As NextOfKinId, " +
                " NOK.KinsName As NextOfKinDisplayName " +
                " FROM " +
                    "VtkVolunteerStationProfiles SPO LEFT OUTER JOIN " +
                    "VtkNextOfKin NOK ON SPO.NextOfKinFK = NOK.Id, " +
                    "VtkInstitutions VI " + 
                " WHERE " +
                "SPO.VolunteerFK = '" + volId + "' " +
                "AND SPO.StationFK = VI.Id ";

            // The comma join to VtkInstitutions behaves like an inner join through the
            // SPO.StationFK = VI.Id condition, so profiles whose station id matches no institution
            // are left out.
            return ApplicationConnection.ExecuteQuery(select, "StationNOKListForVolunteer");
        }

        public static DataSet GetVolunteerListOfNOKs(int volId)
        {
            // Returns the volunteer's VtkNextOfKin rows that no station profile of the same
            // volunteer points to.
            string select = "SELECT " +
                " NOK.Id As NextOfKinId, " +
                " NOK.KinsName As NextOfKinDisplayName, " +
                " NOK.Relationship As NextOfKinRelationship " +
                " FROM " +
                    "VtkVolunteers V, " +
                    "VtkNextOfKin NOK " + 
                " WHERE " +
                "V.Id = '" + volId + "' " +
                "AND V.Id = NOK.VolunteerFK " +
		        "AND NOK.ID " +
			    "not in (Select Distinct SPO.NextOfKinFK " +
				    "FROM " +
						"VtkVolunteers V, " +
						"VtkVolunteerStationProfiles SPO LEFT OUTER JOIN " +
					    "VtkNextOfKin NOK ON SPO.NextOfKinFK = NOK.Id " +
				    "WHERE " +
				    "V.Id = '" + volId + "' " +
				    "AND SPO.NextOfKinFK is NOT NULL " +
				    "AND V.Id = SPO.VolunteerFK)";

            // The subquery filters out null NextOfKinFK values because NOT IN against a list
            // containing NULL matches nothing, which would empty the whole result.
            return ApplicationConnection.ExecuteQuery(select, "NOKListForVolunteer");
        }

		/// <summary>
		/// Returns a list of all Volunteers filtered by Volunteer Identifier Code
		/// </summary>
		/// <returns>A DataSet containing all Volunteers matching the parameters.</returns>
        public static DataSet GetVolunteerListByIdentifierCode(string volIdenCode, int stationId, bool includeTerminated)
        {
            // The institution join is on the stationId value itself rather than on SP.StationFK,
            // so every row carries that one station's name; the identifying code is quote-escaped
            // before being placed in the literal.
            string select = "SELECT " +
                " VOL.Id Id, " +
                " VOL.FullNameForReports DisplayName, " +
                " VOL.FullNameForReports + ' (' + VOL.SocialSecurityNumber + ')' DisplayNameWithSSN, " +
                " VOL.SocialSecurityNumber SocialSecurityNumber, " +
                " INST.NameOfInstitution StationName, " +
                " SP.TerminationDate TerminationDate, " +
                " SP.StationFK StationId " +
                " FROM " +
                StationProfileMsSqlSrv.tableName + " SP " +
                " INNER JOIN " + VolunteerMsSqlSrv.tableName + " VOL " +
                " ON " +
                "SP.VolunteerFK = VOL.Id " +
                " INNER JOIN " + InstitutionMsSqlSrv.tableName + " INST " +
                "ON INST.Id = '" + stationId + "' " +
                " WHERE " +
                "SP.StationFK = '" + stationId + "' " +
                "AND VOL.IdentifyingCode = '" + EscapeSqlLiteral(volIdenCode) + "' ";

            // Without terminated profiles, rows stay only when TerminationDate is null or later
            // than today's date written in the invariant short pattern (month/day/year), so a
            // profile terminated at midnight today is already excluded.
            if (!includeTerminated)
                select += " AND (SP.TerminationDate " +
                    "Is Null OR SP.TerminationDate" +
                    " > '" + DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo) + "') ";

            // Result columns are Id, DisplayName, DisplayNameWithSSN, SocialSecurityNumber,
            // StationName, TerminationDate and StationId in a table named VolunteerList.
            return ApplicationConnection.ExecuteQuery(select, "VolunteerList");
        }

        public static DataSet GetVolunteerListByIdentifierCode(string volIdenCode, int stationId, bool includeTerminated, int retryCount)
        {
            // Returns only the Id column, enough for a caller that just needs to know whether and
            // which volunteers match the code at this station.
            string select = "SELECT " +
                " VOL.Id Id " +
                " FROM " +
                    VolunteerMsSqlSrv.tableName + " VOL " +
                " INNER JOIN " +
                    StationProfileMsSqlSrv.tableName + " SP " +
                "ON " +
                    "VOL.Id = SP.VolunteerFK " +
                "WHERE VOL.IdentifyingCode = '" + EscapeSqlLiteral(volIdenCode) + "' " +
                    " AND  SP.StationFK = " + stationId + " "; 
            

            if (!includeTerminated)
                select += " AND (SP.TerminationDate " +
                    "Is Null OR SP.TerminationDate" +
                    " > '" + DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo) + "') ";

            // ExecuteQueryRetry is given retryCount, and it is the only query here that goes
            // through that retry call.
            return ApplicationConnection.ExecuteQueryRetry(select, "VolunteerList", retryCount);
        }

        /// <summary>
        /// Builds one of two queries and returns the rows through
        /// ApplicationConnection.ExecuteReader as a NameObjectCollection instead of a DataSet.
        /// </summary>
        public static NameObjectCollection GetVolunteerDRByIdentifierCode(string volIdenCode, int stationId, bool includeTerminated, bool includeVolFullName)
        {
            SqlCommand command = new SqlCommand();

            string select = "";

            // Without the full name, the query reads Vol_Profiles by identifyingCode and stationId
            // and returns only Id.
            if (!includeVolFullName)
            {
                select = "SELECT " +
                "Id " +
                "FROM " +
                "Vol_Profiles " +
                " WHERE " +
                "identifyingCode " +
                "= '" + EscapeSqlLiteral(volIdenCode) + "' " +
                " AND  stationId " +
                "= " + stationId + " ";

                if (!includeTerminated)
                    select += " AND (TerminationDate " +
                        "Is Null OR TerminationDate" +
                        " > '" + DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo) + "') ";
            }
            else
            {
                // With the full name, it joins the volunteer and station profile tables and
                // returns Id and FullNameForReports as DisplayName.
                select = "SELECT " +
                " VOL.Id Id, " +
                " VOL.FullNameForReports DisplayName " +
                " FROM " +
                    VolunteerMsSqlSrv.tableName + " VOL " +
                " INNER JOIN " +
                    StationProfileMsSqlSrv.tableName + " SP " +
                "ON " +
                    "VOL.Id = SP.VolunteerFK " +
                " WHERE " +
                    "SP.StationFK = '" + stationId + "' " +
                "AND VOL.IdentifyingCode = '" + EscapeSqlLiteral(volIdenCode) + "' ";


                if (!includeTerminated)
                    select += " AND (SP.TerminationDate " +
                        "Is Null OR SP.TerminationDate" +
                        " > '" + DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo) + "') ";


            }
            // The command carries only text and type here; ExecuteReader is handed the whole
            // command.
            command.CommandText = select;
            command.CommandType = CommandType.Text;

            return ApplicationConnection.ExecuteReader(command);
        }

        /// <summary>
        /// Returns a list of all Volunteers filtered by Volunteer Identifier Code
        /// </summary>
        /// <returns>A DataSet containing all Volunteers matching the parameters.</returns>
        public static DataSet GetVolunteerListByIdentifierCode(string volIdenCode, int stationId, bool includeTerminated, String ExcludeVolunteerId)
        {
            // Same as the three-argument overload, but one volunteer id is kept out:
            // ExcludeVolunteerId is escaped and placed as a single quoted value inside NOT IN, so
            // it must hold one id, for example "42".
            string select = "SELECT " +
                " VOL.Id Id, " +
                " VOL.FullNameForReports DisplayName, " +
                " VOL.FullNameForReports + ' (' + VOL.SocialSecurityNumber + ')' DisplayNameWithSSN, " +
                " VOL.SocialSecurityNumber SocialSecurityNumber, " +
                " INST.NameOfInstitution StationName, " +
                " SP.TerminationDate TerminationDate, " +
                " SP.StationFK StationId " +
                " FROM " +
                StationProfileMsSqlSrv.tableName + " SP " +
                " INNER JOIN " + VolunteerMsSqlSrv.tableName + " VOL " +
                " ON " +
                "SP.VolunteerFK = VOL.Id " +
                " INNER JOIN " + InstitutionMsSqlSrv.tableName + " INST " +
                "ON INST.Id = '" + stationId + "' " +
                " WHERE " +
                "SP.StationFK = '" + stationId + "' " +
                "AND VOL.Id NOT IN ('" + EscapeSqlLiteral(ExcludeVolunteerId) + "') " +
                "AND VOL.IdentifyingCode = '" + EscapeSqlLiteral(volIdenCode) + "' ";

            if (!includeTerminated)
                select += " AND (SP.TerminationDate " +
                    "Is Null OR SP.TerminationDate" +
                    " > '" + DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo) + "') ";

            return ApplicationConnection.ExecuteQuery(select, "VolunteerList");
        }

		/// <summary>
		/// Returns a list of all Volunteers filtered by Volunteer Identifier Code
		/// </summary>
		/// <returns>A DataSet containing all Volunteers matching the parameters.</returns>
		public static DataSet GetVolunteerListByIdentifierCode(string volIdenCode, bool includeTerminated)
		{				
		    // Searches every station: institutions join on SP.StationFK, DISTINCT drops repeated
		    // rows, and DisplayNameWithSSN ends with the institution name so the same volunteer at
		    // two stations stays distinguishable.
		    string select = "SELECT DISTINCT " +
                "VOL.Id Id, " +
                "VOL.FullNameForReports DisplayName, " +
                "VOL.FullNameForReports + ' (' + VOL.SocialSecurityNumber + ') ' + INST.NameOfInstitution DisplayNameWithSSN, " +
                "VOL.SocialSecurityNumber SocialSecurityNumber, " +
                "INST.NameOfInstitution StationName, " +
                "SP.TerminationDate TerminationDate, " +
                "SP.StationFK StationId, " +
                "Convert(varchar, SP.VolunteerFK) + '&' + Convert(varchar, SP.StationFK) IdAndStationId " +
                "FROM " +
                VolunteerMsSqlSrv.tableName + " VOL " +
                "INNER JOIN " +
                StationProfileMsSqlSrv.tableName +
                " SP ON " +
                "SP.VolunteerFK = VOL.Id " +
                "INNER JOIN " +
                InstitutionMsSqlSrv.tableName +
                " INST ON " +
                "INST.Id = SP.StationFK " +
                "WHERE " +
                "VOL.IdentifyingCode = '" + EscapeSqlLiteral(volIdenCode) + "'";

		    // Same termination filter as the station-specific overloads, appended after the
		    // identifying-code condition.
		    if (!includeTerminated)
			    select += " AND (SP.TerminationDate Is Null OR SP." +
				    "TerminationDate > '" + DateTime.Now.ToString("d",DateTimeFormatInfo.InvariantInfo) + "') ";

            return ApplicationConnection.ExecuteQuery(select, "VolunteerList");
		}


		/// <summary>
		/// Returns a list of all Volunteers filtered by Volunteer Identifier Code
		/// </summary>
		/// <returns>A DataSet containing all Volunteers matching the parameters.</returns>
		public static DataSet GetVolunteerListByIdentifierCode(string volIdenCode, bool includeTerminated, String ExcludeVolunteerId)
		{
			// All-station search like the two-argument overload, without the IdAndStationId column
			// and with one escaped volunteer id excluded through NOT IN.
			string select = "SELECT DISTINCT " +
                " VOL.Id Id, " +
                " VOL.FullNameForReports DisplayName, " +
				" VOL.FullNameForReports + ' (' + VOL.SocialSecurityNumber + ') ' + INST.NameOfInstitution DisplayNameWithSSN, " +
				" VOL.SocialSecurityNumber SocialSecurityNumber, " +
				" INST.NameOfInstitution StationName, " +
				" SP.TerminationDate TerminationDate, " +
				" SP.StationFK StationId " +
				" FROM " +
                VolunteerMsSqlSrv.tableName + " VOL " +
			    " INNER JOIN " +
                StationProfileMsSqlSrv.tableName +
				" SP ON " + 
                "SP.VolunteerFK = VOL.Id " +
			    " INNER JOIN " +
                InstitutionMsSqlSrv.tableName +
				" INST ON " + 
                "INST.Id = SP.StationFK " +
				" WHERE " +
				"VOL.IdentifyingCode = '" + EscapeSqlLiteral(volIdenCode) + "' " +
				    "AND VOL.Id NOT IN ('" + EscapeSqlLiteral(ExcludeVolunteerId) + "')";

		    if (!includeTerminated)
			    select += " AND (SP.TerminationDate Is Null OR SP." +
				    "TerminationDate > '" + DateTime.Now.ToString("d",DateTimeFormatInfo.InvariantInfo) + "') ";

			return ApplicationConnection.ExecuteQuery(select, "VolunteerList");
		}

		/// <summary>
		/// Returns a list of all Volunteers filtered by Social Security Number.
		/// </summary>
		/// <returns>A DataSet containing all Volunteers matching the parameters.</returns>
		public static DataSet GetVolunteerListBySSN(string ssn, int stationId)
		{
			// Matches the exact social security number at one station and, unlike the
			// identifying-code overloads, applies no termination filter.
			string select = "SELECT " +
                " VOL.Id Id, " +
                " VOL.FullNameForReports DisplayName, " +
                " VOL.FullNameForReports + ' (' + VOL.SocialSecurityNumber + ')' DisplayNameWithSSN, " +
                " VOL.SocialSecurityNumber SocialSecurityNumber, " +
                " INST.NameOfInstitution StationName, " +
                " SP.TerminationDate TerminationDate, " +
                " SP.StationFK StationId " +
                " FROM " +
                StationProfileMsSqlSrv.tableName + " SP " +
                " INNER JOIN " + VolunteerMsSqlSrv.tableName + " VOL " +
                " ON " +
                "SP.VolunteerFK = VOL.Id " +
                " INNER JOIN " + InstitutionMsSqlSrv.tableName + " INST " +
                "ON INST.Id = '" + stationId + "' " +
                " WHERE " +
                "SP.StationFK = '" + stationId + "' " +
                " AND VOL.SocialSecurityNumber = '" + EscapeSqlLiteral(ssn) + "' ";

			return ApplicationConnection.ExecuteQuery(select, "VolunteerList");
		}

        public static NameObjectCollection GetVolunteerDRBySSN(string ssn, int stationId, bool includeTerminated)
        {
            SqlCommand command = new SqlCommand();

            string select = "";

                // Reads Id from Vol_Profiles by SocialSecurityNumber and stationId, with stationId
                // placed unquoted as a number.
                select = "SELECT " +
                "Id " +
                "FROM " +
                "Vol_Profiles " +
                " WHERE " +
                "SocialSecurityNumber " +
                "= '" + EscapeSqlLiteral(ssn) + "' " +
                " AND  stationId " +
                "= " + stationId + " ";

                // The optional termination filter uses the same today's-date comparison as the
                // other lookups.
                if (!includeTerminated)
                    select += " AND (TerminationDate " +
                        "Is Null OR TerminationDate" +
                        " > '" + DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo) + "') ";

            // Returned through ExecuteReader as a NameObjectCollection, like
            // GetVolunteerDRByIdentifierCode.
            command.CommandText = select;
            command.CommandType = CommandType.Text;

            return ApplicationConnection.ExecuteReader(command);
        }

		/// <summary>
		/// Returns a list of all Volunteers filtered by Social Security Number.
		/// </summary>
		/// <returns>A DataSet containing all Volunteers matching the parameters.</returns>
		public static DataSet GetVolunteerListBySSN(string ssn, int stationId, String ExcludedVolunteerId)
		{
			// Station-specific SSN search that leaves out one volunteer id, passed as a single
			// escaped value in NOT IN.
			string select = "SELECT " +
                " VOL.Id Id, " +
                " VOL.FullNameForReports DisplayName, " +
                " VOL.FullNameForReports + ' (' + VOL.SocialSecurityNumber + ')' DisplayNameWithSSN, " +
                " VOL.SocialSecurityNumber SocialSecurityNumber, " +
                " INST.NameOfInstitution StationName, " +
                " SP.TerminationDate TerminationDate, " +
                " SP.StationFK StationId " +
                " FROM " +
                StationProfileMsSqlSrv.tableName + " SP " +
                " INNER JOIN " + VolunteerMsSqlSrv.tableName + " VOL " +
                " ON " +
                "SP.VolunteerFK = VOL.Id " +
                " INNER JOIN " + InstitutionMsSqlSrv.tableName + " INST " +
                "ON INST.Id = '" + stationId + "' " +
                " WHERE " +
                "SP.StationFK = '" + stationId + "' " +
                " AND VOL.SocialSecurityNumber = '" + EscapeSqlLiteral(ssn) + "' " +
                "AND VOL.Id NOT IN ('" + EscapeSqlLiteral(ExcludedVolunteerId) + "')";

			return ApplicationConnection.ExecuteQuery(select, "VolunteerList");
		}


		/// <summary>
		/// Returns a list of all Volunteers filtered by Social Security Number.
		/// </summary>
		/// <returns>A DataSet containing all Volunteers matching the parameters.</returns>
		public static DataSet GetVolunteerListBySSN(string ssn)
		{
			// Searches every station with LEFT OUTER JOINs, so a volunteer without any station
			// profile still appears once with null station columns; one with several profiles
			// appears once per profile.
			string select = "SELECT " +
                "VOL.Id Id, " +
				"VOL.FullNameForReports DisplayName, " +
                "VOL.FullNameForReports + ' (' + VOL.SocialSecurityNumber + ') ' + INST.NameOfInstitution DisplayNameWithSSN, " +
				"VOL.SocialSecurityNumber SocialSecurityNumber, " +
				"INST.NameOfInstitution StationName, " +
				"SP.TerminationDate TerminationDate, " +
				"SP.StationFK StationId, " +
				"Convert(varchar, SP.VolunteerFK) + '&' + Convert(varchar, SP.StationFK) IdAndStationId " +
				"FROM " +
                VolunteerMsSqlSrv.tableName + " VOL " +
				"LEFT OUTER JOIN " +
                StationProfileMsSqlSrv.tableName +
				" SP ON " + "SP.VolunteerFK = VOL.Id " +
				"LEFT OUTER JOIN " +
                InstitutionMsSqlSrv.tableName +
				" INST ON " + "INST.Id = SP.StationFK " +
				"WHERE " +
				"VOL.SocialSecurityNumber = '" + EscapeSqlLiteral(ssn) + "'";

			return ApplicationConnection.ExecuteQuery(select, "VolunteerList");
		}
        
		
		/// <summary>
		/// Returns a list of all Volunteers filtered by Social Security Number.
		/// </summary>
		/// <returns>A DataSet containing all Volunteers matching the parameters.</returns>
		public static DataSet GetVolunteerListBySSN(string ssn, String ExcludedVolunteerId)
		{
			// All-station SSN search with outer joins and one excluded volunteer id, without the
			// IdAndStationId column.
			string select = "SELECT " +
                " VOL.Id Id, " +
				" VOL.FullNameForReports DisplayName, " +
                " VOL.FullNameForReports + ' (' + VOL.SocialSecurityNumber + ') ' + INST.NameOfInstitution DisplayNameWithSSN, " +
				" VOL.SocialSecurityNumber SocialSecurityNumber, " +
				" INST.NameOfInstitution StationName, " +
				" SP.TerminationDate TerminationDate, " +
				" SP.StationFK StationId " +
				" FROM " +
                VolunteerMsSqlSrv.tableName + " VOL " +
				" LEFT OUTER JOIN " +
                StationProfileMsSqlSrv.tableName +" SP ON " + "SP.VolunteerFK = VOL.Id " +
				" LEFT OUTER JOIN " +
                InstitutionMsSqlSrv.tableName +	" INST ON " + "INST.Id = SP.StationFK " +
				" WHERE " +
				"VOL.SocialSecurityNumber = '" + EscapeSqlLiteral(ssn) + "' " +
				"AND VOL.Id NOT IN ('" + EscapeSqlLiteral(ExcludedVolunteerId) + "')";

			return ApplicationConnection.ExecuteQuery(select, "VolunteerList");
		}


        public static NameObjectCollection GetVolunteerDRMealAuth(int InstitutionId, int VolunteerId)
        {
            SqlCommand command = new SqlCommand();

            // Sends the procedure name followed by the two ids as positional arguments in a text
            // batch, for example institution 5 and volunteer 42 give "VtkVolunteerMealQuery 5,
            // 42".
            string select = "VtkVolunteerMealQuery " + InstitutionId.ToString() +
            ", " + VolunteerId + "";

            command.CommandText = select;
            command.CommandType = CommandType.Text;
            
            // IsMealTicketAppropriate reads Column1 and Column2 from the first row of this result.
            return ApplicationConnection.ExecuteReader(command);
        }


        public static DataSet GetVolunteerMealAuth(int InstitutionId, int VolunteerId)
        {
            int RecordCount = 0;

            // Same text call as GetVolunteerDRMealAuth, returned as a DataSet in a table named
            // MealAuthorization.
            string select = "VtkVolunteerMealQuery " + InstitutionId.ToString() +
            ", " + VolunteerId + "";

            // The record count from the out parameter is read into RecordCount but not returned.
            return ApplicationConnection.ExecuteQuery(select, "MealAuthorization", out RecordCount);
        }        
        #region D0
		/// <summary>
		/// Hides the base static with new and returns VolunteerBase.ValidateD0's result unchanged,
		/// keeping it callable through Volunteer for Validate.
		/// </summary>
		public static new ReturnStatus ValidateD0(int value)
		{
			ReturnStatus returnStatus = VolunteerBase.ValidateD0(value);
			return returnStatus;
		}

		#endregion

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value stays inside one SQL string literal, for
            // example a'b becomes a''b.
            return value == null ? null : value.Replace("'", "''");
        }
		
		#endregion	

        #region Quicklist related methods
        /// <summary>
        /// Quick list for one station: volunteers whose last name starts with sc.StartsWith and
        /// whose FullNameForReports sorts after sc.StartNextFetchAt, ordered by that name.
        /// </summary>
        public static DataSet GetVolunteerList(SelectCriteria sc, int stationId, ApplicationConnection appCon)
        {
            // The table name is set on the shared criteria before GetQuickListDataSet reads it to
            // name the result table.
            sc.TableName = "VolunteerList";

            // Column order matters: GetQuickListDataSet reads Id at ordinal 0, the name at 1 and
            // TerminationDate at 2.
            string select = "SELECT VOL.Id, VOL.FullNameForReports, SP.TerminationDate TerminationDate FROM " +
                VolunteerMsSqlSrv.tableName + " VOL INNER JOIN " +
                StationProfileMsSqlSrv.tableName + " SP ON " +
                "VOL.Id = SP.VolunteerFK WHERE " +
                "(VOL.LastName LIKE '" + MsSqlTools.PrepareString(sc.StartsWith) +
                "%') AND   (VOL.FullNameForReports > '" + MsSqlTools.PrepareString(sc.StartNextFetchAt) + "') AND   " +
                "(SP.StationFK = '" + stationId + "') ORDER BY " +
                "VOL.FullNameForReports";

            // Paging works by calling again with the same criteria, since GetQuickListDataSet
            // moves StartNextFetchAt to the last name it read.
            return GetQuickListDataSet(select, sc, appCon);
        }

        /// <summary>
        /// Quick list across all stations; it returns one row per volunteer and station profile
        /// because of the INNER JOINs.
        /// </summary>
        public static System.Data.DataSet GetVolunteerList(SelectCriteria sc, ApplicationConnection appCon)
        {
            sc.TableName = "VolunteerList";			

			// DisplayNameWithSSN and IdAndStationId sit at ordinals 3 and 4, which
			// GetQuickListDataSet never reads, so only Id, name and TerminationDate reach the
			// returned table.
			string select = "SELECT VOL.Id, VOL.FullNameForReports, SP.TerminationDate TerminationDate, " +
				"VOL.FullNameForReports + ' (' + VOL.SocialSecurityNumber + ') ' + INST.NameOfInstitution DisplayNameWithSSN, " +
				"Convert(varchar, SP.VolunteerFK) + '&' + Convert(varchar, SP.StationFK) IdAndStationId FROM " +
                VolunteerMsSqlSrv.tableName + " VOL " +
			    "INNER JOIN " +
                StationProfileMsSqlSrv.tableName +
				" SP ON " +
                "SP.VolunteerFK = VOL.Id " +
			    "INNER JOIN " +
                InstitutionMsSqlSrv.tableName +
				" INST ON " +
                "INST.Id = SP.StationFK " +
                "WHERE " +
                "(VOL.LastName" + 
                " LIKE '" + MsSqlTools.PrepareString(sc.StartsWith) +
                "%') " +
                "AND (VOL.FullNameForReports" + 
                " > '" + MsSqlTools.PrepareString(sc.StartNextFetchAt) + "') " +
                "ORDER BY VOL.FullNameForReports";

            return  GetQuickListDataSet(select, sc, appCon);
        }

        /// <summary>
        /// Runs the query with its own connection from appCon.ConnectString and copies up to
        /// sc.MaxRecords rows into a fixed-shape table, updating sc.Count, sc.AtEnd and
        /// sc.StartNextFetchAt for the next page.
        /// </summary>
        private static DataSet GetQuickListDataSet(string select, SelectCriteria sc, ApplicationConnection appCon)
        {
            // Output columns are ID and DisplayName, plus TerminationDate only when the query text
            // mentions it, whatever names the query itself uses.
            DataTable dtVolunteers = new DataTable(sc.TableName);

            DataColumn dcId = new DataColumn("ID", System.Type.GetType("System.Int32"));
            dcId.AllowDBNull = true;
            dtVolunteers.Columns.Add(dcId);

            DataColumn dcDisplayName = new DataColumn("DisplayName", System.Type.GetType("System.String"));
            dcDisplayName.AllowDBNull = true;
            dtVolunteers.Columns.Add(dcDisplayName);

            // Presence is detected by searching the SQL text, so any query with the word
            // TerminationDate after position 0 must also place that column at ordinal 2.
            if (select.IndexOf("TerminationDate") > 0)
            {
                DataColumn dcTerminationDate = new DataColumn("TerminationDate", System.Type.GetType("System.DateTime"));
                dcTerminationDate.AllowDBNull = true;
                dtVolunteers.Columns.Add(dcTerminationDate);
            }

            // Put table in dataset
            DataSet dsVolunteers = new DataSet();
            dsVolunteers.Tables.Add(dtVolunteers);

            // Starts each page with no rows counted and AtEnd true; AtEnd turns false only if
            // another row exists after the page is full.
            sc.Count = 0;
            sc.AtEnd = true;

            DataRow drVolunteers;

            // The command gets a connection opened here and closed at the end of this method, not
            // one supplied by ApplicationConnection.
            SqlCommand sp = new SqlCommand();
            sp.CommandText = select;
            sp.Connection = new SqlConnection(appCon.ConnectString);
            sp.Connection.Open();

            SqlDataReader dr;

            // The reader streams rows in the query's ORDER BY order, which the paging relies on.
            dr = sp.ExecuteReader();

            while (dr.Read())
            {
                // Reads one row past the limit to learn whether more remain, for example with
                // MaxRecords 50 the 51st Read sets AtEnd false and stops without adding that row.
                if (sc.Count == sc.MaxRecords)
                {
                    sc.AtEnd = false;
                    break;
                }
                sc.Count++;
                drVolunteers = dtVolunteers.NewRow();

                // Null checks leave the column as DBNull in the new row instead of throwing from
                // the typed getters.
                if (!dr.IsDBNull(0)) drVolunteers["Id"] = dr.GetInt32(0);
                if (!dr.IsDBNull(1)) drVolunteers["DisplayName"] = dr.GetString(1);
                // The TerminationDate ordinal is read only when the text test above added that
                // column.
                if (select.IndexOf("TerminationDate") > 0 && !dr.IsDBNull(2)) drVolunteers["TerminationDate"] = dr.GetDateTime(2);

                dtVolunteers.Rows.Add(drVolunteers);

                // Each added row moves the paging key to its name, so after the loop it holds the
                // last name returned, which the next call's "> StartNextFetchAt" condition
                // continues after.
                sc.StartNextFetchAt = dr.GetString(1);
            }
            // The reader is closed before the connection it uses.
            dr.Close();

            sp.Connection.Close();

            return dsVolunteers;
        }
        #endregion

        #region Sprint 7 Requirements 

        public static Int32 MergeVolunteers(int SelectedVolunteer, int DepricatedVolunteer)
        {
            // Runs ResetVolunteerFK as text with the selected id first and the other second; the
            // arguments are positional, so their order must follow the procedure's parameter
            // order.
            return ApplicationConnection.ExecuteNonQuery("ResetVolunteerFK " + SelectedVolunteer.ToString()  + ", " + DepricatedVolunteer.ToString());
        }
        #endregion

        #region For use with MealTicket
        internal void SetVersion(Int32 version)
        {
            // Writes the inherited version field directly, without a load or a save.
            this.version = version;
        }

        /// <summary>
        /// Provided to MealTicketService, returns true if a meal ticket is applicable to be printed.
        /// </summary>
        public static bool IsMealTicketAppropriate(int stationId, int volId, DateTime time, int hoursForVol, out decimal price
            , out string volunteerName, out int numberOfMealsProvided,ApplicationConnection appCon, out string debug)
        {
            // All out values get defaults first, so an early false return or the catch leaves them
            // defined: zero meals, price 0 and an empty name unless set before the return.
            debug = "";
            numberOfMealsProvided = 0;

            Int32 MealsOfferedToVA = 0;
            price = 0;
            volunteerName = "";

            try
            {
                NameObjectCollection CollParams = new NameObjectCollection();
                // The meal query's first row gives Column1, read as the volunteer's meal
                // allowance, and Column2, the volunteer's name; with no rows the allowance stays 0
                // and the method ends false.
                NameObjectCollection CollVolData = GetVolunteerDRMealAuth(stationId, volId);
                if (CollVolData.Count > 0)
                {
                    // The cast assumes the first entry of the result is itself a
                    // NameObjectCollection of column values.
                    CollParams = (NameObjectCollection)CollVolData.Get(0);
                    if (CollParams.Count > 0)
                    {
                        volunteerName = (string)CollParams.Get("Column2");
                        MealsOfferedToVA = (Int32)CollParams.Get("Column1");
                    }
                }
                // Both collections are disposed once the two values are copied out; CollParams is
                // the empty placeholder when no row came back.
                CollParams.Dispose();
                CollVolData.Dispose();

                // Convert.ToBoolean treats any nonzero allowance as true, so 1 and 2 both continue
                // and 0 stops here.
                if (Convert.ToBoolean(MealsOfferedToVA))
                {
                    NameObjectCollection iParam = new NameObjectCollection();
                    // Station meal parameters come back as generic ColumnN keys, mapped to
                    // readable names below; Column2 is not read.
                    NameObjectCollection resCol = StationParameters.GetInstitutionDRMealTicketParams(stationId);

                    string mealOffersKey = "Column1";
                    string offersMealsOnSaturdaysKey = "Column3";
                    string offersMealsOnSundaysKey = "Column4";
                    string offersMealsOnHolidaysKey = "Column5";
                    string mealCostKey = "Column6";
                    string breakfastHoursKey = "Column7";
                    string lunchCutoffKey = "Column8";
                    string lunchHoursKey = "Column9";
                    string breakfastCutoffKey = "Column10";
                    // With no parameter row for the station, the method returns false without
                    // counting meals.
                    if (resCol.Count > 0)
                    {

                        iParam = (NameObjectCollection)resCol.Get(0);
                        // Column1 here is the station's meal option count; 0 means the station
                        // offers no meals, leaving the count at 0 and the result false.
                        if ((Int32)iParam.Get(mealOffersKey) > 0)
                        {
                            // A null cost comes back as DBNull, whose ToString is empty, so a
                            // station without a cost never gets a ticket.
                            if (iParam.Get(mealCostKey).ToString() == string.Empty)
                            {
                                return false;
                            }

                            // The price is set before the day and holiday checks, so a false
                            // result from those checks still hands back the station's price.
                            price = (decimal)iParam.Get(mealCostKey);
                            //if meal is applicable, keep going for more processing
                            //check if weekend, and entry is appropriate.
                            string day = time.DayOfWeek.ToString();
                            // DayOfWeek.ToString gives the English enum name, so the comparisons
                            // against "Saturday" and "Sunday" do not depend on culture.
                            if (day == "Saturday" && Convert.ToBoolean(iParam.Get(offersMealsOnSaturdaysKey)) == false)
                            {
                                return false;
                            }
                            else if (day == "Sunday" && Convert.ToBoolean(iParam.Get(offersMealsOnSundaysKey)) == false)
                            {
                                return false;
                            }

                            //Check on the holiday
                            if (Welneria.Vtk.Kernel.Data.SystemTables.Holiday.IsHoliday(time) && Convert.ToBoolean(iParam.Get(offersMealsOnHolidaysKey)) == false)
                            {
                                return false;
                            }

                            //check for the times.
                            TimeSpan ts = time.TimeOfDay;
                            Int32 hours = ts.Hours;
                            Int32 mins = ts.Minutes;                            

                            Int32 mealOptions = Convert.ToInt32(iParam.Get(mealOffersKey));
                            Int32 timeAsInt;

                            // Packs the clock time as hhmm, for example 11:45 becomes 1145, so
                            // cutoff parameters must use the same encoding to compare correctly.
                            timeAsInt = (hours * 100) + mins;

                            // check if two meals will be offered
                            if (mealOptions == 2 && MealsOfferedToVA == 2)
                            {
                                //if so, we may need to find two meal entries here
                                if (IsEligibleForMeal(timeAsInt, hoursForVol, Convert.ToInt32(iParam.Get(breakfastCutoffKey)), Convert.ToInt32(iParam.Get(breakfastHoursKey))))
                                {
                                    // Breakfast is counted with its own cutoff (Column10) and
                                    // required hours (Column7).
                                    numberOfMealsProvided++;
                                }

                                // Lunch is checked independently, so a two-meal day can yield 0, 1
                                // or 2 meals.
                                if (IsEligibleForMeal(timeAsInt, hoursForVol, Convert.ToInt32(iParam.Get(lunchCutoffKey)), Convert.ToInt32(iParam.Get(lunchHoursKey))))
                                {
                                    numberOfMealsProvided++;
                                }
                            }
                            else
                            {
                                if (IsEligibleForMeal(timeAsInt, hoursForVol, Convert.ToInt32(iParam.Get(lunchCutoffKey)), Convert.ToInt32(iParam.Get(breakfastHoursKey))))
                                {
                                    numberOfMealsProvided++;
                                }
                            }                            
                        }

                        //Clean up
                        iParam.Dispose();
                        // Clean-up is reached only after the parameter row was read; the early
                        // false returns above skip it.
                        resCol.Dispose();

                        // The result is true exactly when at least one meal was counted, and
                        // numberOfMealsProvided reports how many.
                        if (numberOfMealsProvided > 0)
                        {
                            return true;
                        }

                        return false;
                    }

                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Any exception, such as a failed cast of a parameter value, ends in false; the
                // out values keep whatever they held, so price may already be set.
                return false;
            }
        }

        /// <summary>
        /// Both bounds are inclusive: the time may equal the cutoff and the hours may equal the
        /// requirement, for example time 1200 with cutoff 1200 and 4 hours against 4 required is
        /// eligible, while 1201 is not.
        /// </summary>
        private static bool IsEligibleForMeal(int actualTime, int actualHours, int cutoffTime, int requiredHours)
        {
            // The time is checked first, so a late entry fails whatever hours were worked.
            if (actualTime > cutoffTime)
            {
                return false;
            }

            // Fewer worked hours than required fails, for example 3 against a requirement of 4.
            if (actualHours < requiredHours)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Packs a yes/no answer and a price into a DataSet of one table with one row.
        /// </summary>
        private static DataSet MoveToDataSet(bool isApp, decimal price)
        {
            DataSet dataSet = new DataSet("IsMealTicketAppropriate");
            // DataSet and table share the name IsMealTicketAppropriate, with Boolean IsAppropriate
            // and Decimal Price columns.
            DataTable dataTable = new DataTable("IsMealTicketAppropriate");

            DataColumn column = new DataColumn("IsAppropriate", System.Type.GetType("System.Boolean"));
            dataTable.Columns.Add(column);
            DataColumn column2 = new DataColumn("Price", System.Type.GetType("System.Decimal"));
            dataTable.Columns.Add(column2);

            // The single row is built from the table so it has both columns before the values are
            // set and it is added.
            DataRow dataRow = dataTable.NewRow();

            dataRow["IsAppropriate"] = isApp;
            dataRow["Price"] = price;

            dataTable.Rows.Add(dataRow);
            dataSet.Tables.Add(dataTable);

            return dataSet;
        }        
        #endregion
    }
}
