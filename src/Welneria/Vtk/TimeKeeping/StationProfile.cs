/*
 * Loads, creates, validates and saves one volunteer's profile at one station, and answers lookup
 * queries about such profiles. Create returns the single existing row for a volunteer/station
 * pair, or builds a new object through AddRecord. ValidateNew and Validate run the field checks
 * inherited from StationProfileBase together with the cross-record checks in ValidateNewRelations
 * and ValidateRelations, and stop at the first failure. Save runs DeleteCheck and then SaveCheck;
 * both read the shared IsDeleted flag, so only one of them does any work, and Save throws before
 * base.Save if a check fails. SaveAwards and the count helpers open their own SqlConnection from
 * appCon.ConnectString, while the GetQuickList methods go through
 * ApplicationConnection.ExecuteQuery.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.TimeKeeping
{
    /// <summary>
    /// StationProfile
    /// </summary>
    public class StationProfile : Welneria.Vtk.DataClasses.StationProfileBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StationProfile() : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary> 
        public StationProfile(int id, ApplicationConnection appCon) : base(id, appCon)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        private StationProfile(DataRow dr, ApplicationConnection appCon) : base(dr, appCon)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary> 
        private StationProfile(ApplicationConnection appCon) : base(appCon)
        {
        }

        /// <summary>
        /// Create new 
        /// </summary>
        /// <returns></returns>
        public static StationProfile AddRecord()
        {
            // This overload uses the parameterless constructor, so the object carries no
            // ApplicationConnection; the appCon overloads below are needed for anything that
            // queries the database.
            StationProfile stationProfileObject = new StationProfile();
            stationProfileObject.FillDataNew();
            return stationProfileObject;
        }


        /// <summary>
        /// Create new 
        /// </summary>
        /// <returns></returns>
        public static StationProfile AddRecord(int volunteerId, ApplicationConnection appCon)
        {
            // The private connection-only constructor is used here, so the object keeps appCon for
            // later validation and count queries.
            StationProfile stationProfileObject = new StationProfile(appCon);
            stationProfileObject.FillDataNew();
            // VolunteerId is assigned only after FillDataNew has run, so the new object carries
            // the caller's volunteer.
            stationProfileObject.VolunteerId = volunteerId;
            return stationProfileObject;
        }


        /// <summary>
        /// Create new 
        /// </summary>
        /// <returns></returns>
        public static StationProfile Create(int volunteerId, int stationId, ApplicationConnection appCon)
        {
            // The SELECT matches on both foreign keys, so the row count decides the branch below:
            // 1 loads, 0 creates, 2 or more throws.
            string queryString = "SELECT * FROM " + StationProfileMsSqlSrv.tableName + " WHERE (VolunteerFK = " + volunteerId.ToString() + ") AND (StationFK = " + stationId.ToString() + ")";
            string tableName = "StationProfiles";
            SqlDataAdapter dataAdapter = new SqlDataAdapter(queryString, appCon.ConnectString);
            DataSet dataSetObj = new DataSet();
            dataAdapter.Fill(dataSetObj, tableName);
            dataAdapter.Dispose();

            StationProfile stationProfileObject;

            // Exactly one match means the profile already exists and is wrapped around that row
            // instead of being created again.
            if (dataSetObj.Tables[tableName].Rows.Count == 1)
            {
                stationProfileObject = new StationProfile(dataSetObj.Tables[tableName].Rows[0], appCon);
                // Records the filled DataSet, the table name and row index 0 on dataSrv, tying the
                // object to the row it was built from.
                stationProfileObject.dataSrv.SetDataSetInfo(dataSetObj, tableName, 0);
            }
            else if (dataSetObj.Tables[tableName].Rows.Count == 0)
            {
                // No match gives a fresh object for the volunteer, and StationId is then set so
                // the new object refers to the requested pair.
                stationProfileObject = StationProfile.AddRecord(volunteerId, appCon);
                stationProfileObject.StationId = stationId;
            }
            else
            {
                // Two or more rows for one pair are refused with an exception naming both ids, for
                // example "VolunteerId: 7" and "StationId: 3".
                string msg = "More than one StationProfile entry already exists: \r\n VolunteerId: " + volunteerId.ToString() + "\r\n StationId: " + stationId.ToString() + "\r\n";
                throw new System.Exception(msg);
            }

            return stationProfileObject;
        }


        /// <summary>
        /// Create new 
        /// </summary>
        /// <returns></returns>
        public static StationProfile AddRecord(ApplicationConnection appCon)
        {
            StationProfile stationProfileObject = new StationProfile(appCon);
            stationProfileObject.FillDataNew();
            return stationProfileObject;
        }

        /// <summary>
        /// ValidateNew.
        /// </summary>
        /// <returns></returns>
        public override ReturnStatus ValidateNew()
        {
            // Each step below runs only while Status is still Success, so the chain depends on
            // Clear leaving Status at Success; otherwise no check would run.
            returnStatus.Clear();

            // Validation for an unsaved record covers fewer fields than Validate: the
            // new-relations check, StationId, EntryDate and EligibleForMeals only.
            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateNewRelations();

            // Each result replaces returnStatus, so the status returned is the first failure, or
            // the last success if every step passes.
            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateStationId(StationId, appCon);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateEntryDate(EntryDate);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateEligibleForMeals(EligibleForMeals);

            return returnStatus;
        }

        /// <summary>
        /// Validate.
        /// </summary>
        /// <returns></returns>
        public override ReturnStatus Validate()
        {
            // Clearing first keeps a failure from an earlier call from skipping every step of this
            // one.
            returnStatus.Clear();

            // ValidateRelations runs before the per-field checks, so a cross-record failure is
            // reported ahead of any single-field error.
            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateRelations();

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateStationId(StationId, appCon);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateVolunteerId(VolunteerId, appCon);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateContactInfoId(ContactInfoId, appCon);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateNextOfKinId(NextOfKinId, appCon);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateEntryDate(EntryDate);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateYearsAtStation(YearsAtStation);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidatePriorYearsHoursServed(PriorYearsHoursServed);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateCurrentYearHoursServed(CurrentYearHoursServed);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateHoursLastAward(HoursLastAward);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateDateLastAward(DateLastAward);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateAwardCodesId(AwardCodesId, appCon);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateTerminationDate(TerminationDate);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateIsTerminatedWithCause(IsTerminatedWithCause);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateRemarks(Remarks);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateMethodOfTransportation(MethodOfTransportation);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateEligibleForMeals(EligibleForMeals);

            return returnStatus;
        }

        /// <summary>
        /// Validates the object for attempted save in the DB.
        /// </summary>
        /// <returns></returns>
        public ReturnStatus ValidateNewRelations()
        {
            // A new ReturnStatus is taken to start at Success; every branch below returns early on
            // failure, so only the first broken rule is reported.
            ReturnStatus status = new ReturnStatus();
            status.ClassName = "StationProfile";
            status.PropertyName = "[Relations Check]";

            // Check HoursLastAward against awardcode hours
            if (awardCodesId >= 1)
            {
                // Only award ids of 1 or more are looked up. If required hours are 100 and
                // totalHoursServed is 80, the check fails; at 100 or more it passes.
                DataRow awardCodesRow = GetAwardRequiredHours(awardCodesId, appCon);
                int awardRequiredHours = (int)(awardCodesRow["RequiredHours"]);
                string youthAward = awardCodesRow["AwardType"].ToString();
                if (totalHoursServed < awardRequiredHours)
                {
                    status.Status = ReturnStatusIndicator.Failure;
                    status.ErrorText = "'AwardCodesId' references a Award that requires more hours than TotalHoursServed.";
                    return status;
                }
            }

            // Both date checks compare against the local clock, so a date later today still passes
            // while any date from tomorrow on fails.
            if (entryDate > System.DateTime.Now)
            {
                status.Status = ReturnStatusIndicator.Failure;
                status.ErrorText = "'Entry Date' can't be a date greater than today's date.";
                return status;
            }

            if (dateLastAward > System.DateTime.Now)
            {
                status.Status = ReturnStatusIndicator.Failure;
                status.ErrorText = "'Date of Last Award' can't be a date greater than todays date.";
                return status;
            }
            // DateTime.MinValue stands for "no termination date", so an unset termination date
            // never conflicts with the entry date.
            if (entryDate > terminationDate && (terminationDate != System.DateTime.MinValue))
            {
                status.Status = ReturnStatusIndicator.Failure;
                status.ErrorText = "'Entry Date' can't occur after the 'Termination Date'";
                return status;
            }

            return status;
        }

        /// <summary>
        /// Validates the object for attempted save of existing object in the DB.
        /// </summary>
        /// <returns></returns>
        public ReturnStatus ValidateRelations()
        {
            // Same shape as ValidateNewRelations, with extra checks that the linked contact and
            // next-of-kin rows belong to this volunteer, plus an age limit for youth awards.
            ReturnStatus status = new ReturnStatus();
            status.ClassName = "StationProfile";
            status.PropertyName = "[Relations Check]";


            // Check contact info for same volunteer
            if (contactInfoId != int.MinValue)
            {
                // int.MinValue marks an unset contact id, so the lookup runs only when one is
                // assigned. A contact belonging to volunteer 12 on a profile for volunteer 15
                // fails.
                int infoVolId = ContactInformation.GetVolunteerId(contactInfoId, appCon);
                if (volunteerId != infoVolId)
                {
                    status.Status = ReturnStatusIndicator.Failure;
                    status.ErrorText = "Entry not allowed.  ContactInformation is for a different VolunteerId (" + infoVolId + ") than the StationProfile VolunteerId (" + volunteerId + "). ";
                    return status;
                }
            }

            // Check next of kin info for same volunteer
            if (nextOfKinId != int.MinValue)
            {
                // The next-of-kin record must belong to the same volunteer as the profile;
                // int.MinValue means none is set and skips the lookup.
                int kinVolId = NextOfKin.GetVolunteerId(nextOfKinId, appCon);
                if (volunteerId != kinVolId)
                {
                    status.Status = ReturnStatusIndicator.Failure;
                    status.ErrorText = "Entry not allowed.  NextOfKin is for a different VolunteerId (" + kinVolId + ") than the StationProfile VolunteerId (" + volunteerId + "). ";
                    return status;
                }
            }

            // Check HoursLastAward against awardcode hours and age for youth awards
            if (awardCodesId >= 1)
            {
                // Fetches RequiredHours and AwardType in one query; the hours rule is checked
                // first, then the youth-award age rule.
                DataRow awardCodesRow = GetAwardRequiredHours(awardCodesId, appCon);
                int awardRequiredHours = (int)(awardCodesRow["RequiredHours"]);
                string youthAward = awardCodesRow["AwardType"].ToString();
                if (totalHoursServed < awardRequiredHours)
                {
                    status.Status = ReturnStatusIndicator.Failure;
                    status.ErrorText = "'AwardCodesId' references a Award that requires more hours than TotalHoursServed.";
                    return status;
                }
                // AwardType "Y" marks a youth award, and only those get the age check against the
                // volunteer's date of birth.
                if (youthAward == "Y")
                {
                    DataSet volInfo = new DataSet();
                    volInfo = Volunteer.GetQuickList(volunteerId);
                    // Reads the first row of the volunteer's quick list, so a volunteer with no
                    // row there makes Rows[0] throw rather than return a failure status.
                    System.DateTime dob = (System.DateTime)volInfo.Tables["VolunteerList"].Rows[0]["DateOfBirth"];
                    System.TimeSpan ageSpan = dateLastAward.Subtract(dob);
                    // ageSpan.Days / 365 is integer division, done before the float conversion, so
                    // the age is rounded down to whole years. For example 8035 days gives 22 and
                    // 8029 days gives 21.
                    float ageYears = ageSpan.Days / 365;

                    // Because ageYears is always a whole number, this fails from 22 years on (8030
                    // days or more between birth and the last award date) and passes at 21.
                    if (ageYears > 21.9999)
                    {
                        status.Status = ReturnStatusIndicator.Failure;
                        status.ErrorText = "'AwardCodesId' is a youth award and the volunteer is over 21.";
                        return status;
                    }
                }
            }

            if (entryDate > System.DateTime.Now)
            {
                status.Status = ReturnStatusIndicator.Failure;
                status.ErrorText = "'Entry Date' can't be a date greater than today's date.";
                return status;
            }

            if (dateLastAward > System.DateTime.Now)
            {
                status.Status = ReturnStatusIndicator.Failure;
                status.ErrorText = "'Date of Last Award' can't be a date greater than todays date.";
                return status;
            }
            if (entryDate > terminationDate && (terminationDate != System.DateTime.MinValue))
            {
                status.Status = ReturnStatusIndicator.Failure;
                status.ErrorText = "'Entry Date' can't occur after the 'Termination Date'";
                return status;
            }

            return status;
        }

        /// <summary>
        /// This wrapper and the similar ones below hand the value to the StationProfileBase check
        /// of the same name and return its status unchanged; only ValidateMethodOfTransportation
        /// adds rules of its own.
        /// </summary>
        public static ReturnStatus ValidateStationId(int value, ApplicationConnection appCon)
        {
            ReturnStatus status = StationProfileBase.ValidateStationId(value, appCon);
            return status;
        }

        public static ReturnStatus ValidateVolunteerId(int value, ApplicationConnection appCon)
        {
            ReturnStatus status = StationProfileBase.ValidateVolunteerId(value, appCon);
            return status;
        }

        /// <summary>
        /// Passes the object's own id so its own row is not counted. Any other row with the same
        /// station and volunteer fails, for example pair 3/7 held by a different Id.
        /// </summary>
        public static ReturnStatus ValidateVolunteerIdStationIdPair(StationProfile staproObj, ApplicationConnection appCon)
        {
            ReturnStatus status = new ReturnStatus();
            status.ClassName = "StationProfile";
            status.PropertyName = "StationId/VolunteerIdPair Already Exists";

            // The helper excludes rows whose Id equals staproObj.id, so saving an existing profile
            // over itself does not count as a duplicate.
            int entryCount = GetVolunteerStationEntryCount(staproObj.id, staproObj.stationId, staproObj.volunteerId, appCon);
            if (entryCount > 0)
            {
                status.Status = ReturnStatusIndicator.Failure;
                status.ErrorText = "Entry not allowed. Another entry exists for this station Id / volunteer Id pair (" + staproObj.stationId.ToString() + "/" + staproObj.volunteerId.ToString() + ")";
            }
            return status;
        }

        public static ReturnStatus ValidateContactInfoId(int value, ApplicationConnection appCon)
        {
            ReturnStatus status = StationProfileBase.ValidateContactInfoId(value, appCon);
            return status;
        }

        public static ReturnStatus ValidateNextOfKinId(int value, ApplicationConnection appCon)
        {
            ReturnStatus status = StationProfileBase.ValidateNextOfKinId(value, appCon);
            return status;
        }

        public static ReturnStatus ValidateEntryDate(System.DateTime value)
        {
            ReturnStatus status = StationProfileBase.ValidateEntryDate(value);
            return status;
        }

        public static ReturnStatus ValidateYearsAtStation(int value)
        {
            ReturnStatus status = StationProfileBase.ValidateYearsAtStation(value);
            return status;
        }

        public static ReturnStatus ValidatePriorYearsHoursServed(int value)
        {
            ReturnStatus status = StationProfileBase.ValidatePriorYearsHoursServed(value);
            return status;
        }

        public static ReturnStatus ValidateCurrentYearHoursServed(int value)
        {
            ReturnStatus status = StationProfileBase.ValidateCurrentYearHoursServed(value);
            return status;
        }

        public static ReturnStatus ValidateHoursLastAward(int value)
        {
            ReturnStatus status = StationProfileBase.ValidateHoursLastAward(value);
            return status;
        }

        public static ReturnStatus ValidateDateLastAward(System.DateTime value)
        {
            ReturnStatus status = StationProfileBase.ValidateDateLastAward(value);
            return status;
        }

        public static ReturnStatus ValidateAwardCodesId(int value, ApplicationConnection appCon)
        {
            ReturnStatus status = StationProfileBase.ValidateAwardCodesId(value, appCon);
            return status;
        }

        /// <summary>
        /// The award row is found by Id and only its first row is returned. If no award has that
        /// Id, Rows[0] throws IndexOutOfRangeException.
        /// </summary>
        static private DataRow GetAwardRequiredHours(int awardCodeId, ApplicationConnection appCon)
        {
            // The column aliases repeat the source names, so callers read "RequiredHours" and
            // "AwardType" by those exact names.
            string sqlCmd = "SELECT AwardName AwardName, RequiredHours RequiredHours, AwardType AwardType  FROM " + AwardMsSqlSrv.tableName + " WHERE Id = '" + awardCodeId + "'";
            SqlDataAdapter da = new SqlDataAdapter(sqlCmd, appCon.ConnectString);
            DataSet ds = new DataSet();
            da.Fill(ds, "AwardData");
            // The row stays readable after the adapter is disposed because it belongs to the
            // filled DataSet, not to the adapter.
            DataRow dr = ds.Tables["AwardData"].Rows[0];
            da.Dispose();
            return dr;
        }

        public static ReturnStatus ValidateTerminationDate(System.DateTime value)
        {
            ReturnStatus status = StationProfileBase.ValidateTerminationDate(value);
            return status;
        }

        public static ReturnStatus ValidateIsTerminatedWithCause(bool value)
        {
            ReturnStatus status = StationProfileBase.ValidateIsTerminatedWithCause(value);
            return status;
        }

        public static ReturnStatus ValidateRemarks(string value)
        {
            ReturnStatus status = StationProfileBase.ValidateRemarks(value);
            return status;
        }

        public static ReturnStatus ValidateMethodOfTransportation(string value)
        {
            ReturnStatus status = StationProfileBase.ValidateMethodOfTransportation(value);

            // The base check runs first and its failure is returned as is. An empty string is
            // accepted here without the pattern test, so only non-empty values reach it.
            if (status.Status != ReturnStatusIndicator.Success)
                return status;
            else if (value == string.Empty)
                return status;

            // IsMatch searches anywhere in the value for a standalone character from the class.
            // "3" passes, while "5" and "12" fail because no single 1–4 stands alone as a word.
            if (!(Regex.IsMatch(value, @"\b[1|2|3|4]\b")))
            {
                status.Status = ReturnStatusIndicator.Failure;
                status.ErrorText = "'MethodOfTransportation' is not valid.";
            }

            return status;
        }

        public static ReturnStatus ValidateEligibleForMeals(int value)
        {
            ReturnStatus status = StationProfileBase.ValidateEligibleForMeals(value);
            return status;
        }

        /// <summary>
        /// Save data in the _DataSet.
        /// </summary>
        public override ReturnStatus Save()
        {
            // DeleteCheck does work only when IsDeleted is true and SaveCheck only when it is
            // false, so exactly one of them applies on each save.
            ReturnStatus status = DeleteCheck();
            if (status.Status != ReturnStatusIndicator.Success)
                throw new WelneriaValidationException(status.ErrorText, status.ClassName, returnStatus.PropertyName);

            // The duplicate-pair rule is enforced here at save time even if
            // ValidateVolunteerIdStationIdPair was never called.
            status = SaveCheck();
            if (status.Status != ReturnStatusIndicator.Success)
                throw new WelneriaValidationException(status.ErrorText, status.ClassName, returnStatus.PropertyName);

            // base.Save is reached only when both checks return Success; any failure has already
            // been thrown as a WelneriaValidationException.
            return base.Save();
        }

        /// <summary>
        /// Sends the award list to the stored procedure in up to four 8000-character varchar
        /// parameters and returns the rows-affected count from ExecuteNonQuery.
        /// </summary>
        static public int SaveAwards(string AwardList, ApplicationConnection appCon)
        {
            SqlParameter parameterObject;
            SqlConnection connectionObject = new SqlConnection(appCon.ConnectString);
            SqlCommand commandObject = new SqlCommand("spU_VtkStationProfilesAwards", connectionObject);
            commandObject.CommandType = CommandType.StoredProcedure;
            int rowsEffected = 0;

            // Each parameter takes at most 8000 characters, so the four slots hold at most 32000
            // characters; anything past that is not sent.
            int charMaxCount = 8000;

            parameterObject = commandObject.Parameters.Add("@AwardList1", SqlDbType.VarChar, charMaxCount);
            parameterObject.Direction = ParameterDirection.Input;
            // Up to 8000 characters go whole into the first slot; a longer list puts its first
            // 8000 here and the rest into the later slots.
            if (AwardList.Length < (charMaxCount * 1) + 1)
                parameterObject.Value = AwardList;
            else
                parameterObject.Value = AwardList.Substring(0, (charMaxCount * 1));

            parameterObject = commandObject.Parameters.Add("@AwardList2", SqlDbType.VarChar, charMaxCount);
            parameterObject.Direction = ParameterDirection.Input;
            // For a 10000-character list, slot 2 gets characters 8000 to 9999, and slots 3 and 4
            // get empty strings. A list of exactly 8000 leaves slot 2 empty.
            if ((AwardList.Length < (charMaxCount * 2) + 1) && (AwardList.Length > (charMaxCount * 1)))
                parameterObject.Value = AwardList.Substring((charMaxCount * 1));
            else if (AwardList.Length > (charMaxCount * 2))
                parameterObject.Value = AwardList.Substring((charMaxCount * 1), (charMaxCount * 1));
            else
                parameterObject.Value = "";

            parameterObject = commandObject.Parameters.Add("@AwardList3", SqlDbType.VarChar, charMaxCount);
            parameterObject.Direction = ParameterDirection.Input;
            if ((AwardList.Length < (charMaxCount * 3) + 1) && (AwardList.Length > (charMaxCount * 2)))
                parameterObject.Value = AwardList.Substring((charMaxCount * 2));
            else if (AwardList.Length > (charMaxCount * 3))
                parameterObject.Value = AwardList.Substring((charMaxCount * 2), (charMaxCount * 1));
            else
                parameterObject.Value = "";

            parameterObject = commandObject.Parameters.Add("@AwardList4", SqlDbType.VarChar, charMaxCount);
            parameterObject.Direction = ParameterDirection.Input;
            if ((AwardList.Length < (charMaxCount * 4) + 1) && (AwardList.Length > (charMaxCount * 3)))
                parameterObject.Value = AwardList.Substring((charMaxCount * 3));
            else if (AwardList.Length > (charMaxCount * 4))
                parameterObject.Value = AwardList.Substring((charMaxCount * 3), (charMaxCount * 1));
            else
                parameterObject.Value = "";


            // The connection is opened only here, after every parameter is set, and the finally
            // block disposes it whether or not the procedure throws.
            try
            {
                connectionObject.Open();
                rowsEffected = commandObject.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw e;
            }
            finally
            {
                connectionObject.Dispose();
            }

            return rowsEffected;
        }

        /// <summary>
        /// Checks for validity of SAVE: no other entry exists for station Id / volunteer Id pair
        /// </summary>
        /// <returns></returns>
        public ReturnStatus SaveCheck()
        {
            ReturnStatus localStatus = new ReturnStatus();
            localStatus.ClassName = "StationProfile";
            localStatus.PropertyName = "SaveCheck Logic";

            // Skip logic if object is being deleted,  we only want to do this if the instance is this object is actually being inserted or updated into the DB
            if (IsDeleted)
                return localStatus;

            // Don't allow entries for the same station Id / volunteer Id pair
            if (localStatus.Status == ReturnStatusIndicator.Success)
            {
                // The count excludes this object's own Id, so a profile being updated does not
                // clash with its own stored row.
                int entryCount = GetVolunteerStationEntryCount(id, stationId, volunteerId, appCon);
                if (entryCount > 0)
                {
                    localStatus.Status = ReturnStatusIndicator.Failure;
                    localStatus.ErrorText = "Entry not allowed. Another entry exists for this station Id / volunteer Id pair (" + stationId.ToString() + "/" + volunteerId.ToString() + ")";
                }
            }

            return localStatus;
        }

        /// <summary>
        /// Checks for validity of DELTE: cannot delete if hours have already been entered for station Id / volunteer Id pair
        /// </summary>
        /// <returns></returns>
        public ReturnStatus DeleteCheck()
        {
            // This status starts at Success, and the IsDeleted test that follows returns it
            // unchanged for any object not marked for deletion.
            ReturnStatus localStatus = new ReturnStatus();
            localStatus.ClassName = "StationProfile";
            localStatus.PropertyName = "DeleteCheck Logic";

            // Skip logic if object is not being deleted, we only want to do this if the instance is this object is actually being deleted in the DB
            if (!IsDeleted)
                return localStatus;

            // Don't allow deletions if hours have been entered for the station Id / volunteer Id pair
            if (localStatus.Status == ReturnStatusIndicator.Success)
            {
                // Deletion is refused while any current-year hours are recorded on the profile; a
                // value of 0 lets the next check run.
                if (currentYearHoursServed != 0)
                {
                    localStatus.Status = ReturnStatusIndicator.Failure;
                    localStatus.ErrorText = "Deletion not allowed. 'Current Year Hours Served' data exists for this station Id / volunteer Id pair (" + stationId.ToString() + "/" + volunteerId.ToString() + ")";
                }
            }
            if (localStatus.Status == ReturnStatusIndicator.Success)
            {
                if (priorYearsHoursServed != 0)
                {
                    localStatus.Status = ReturnStatusIndicator.Failure;
                    localStatus.ErrorText = "Deletion not allowed. 'Prior Year Hours Served' data exists for this station Id / volunteer Id pair (" + stationId.ToString() + "/" + volunteerId.ToString() + ")";
                }
            }
            if (localStatus.Status == ReturnStatusIndicator.Success)
            {
                // The volunteer-hours table is queried only after both stored totals are zero, so
                // the database is hit only when the cheaper checks pass.
                int entryCount = GetVolunteerHoursEntryCount(stationId, volunteerId, appCon);
                if (entryCount > 0)
                {
                    localStatus.Status = ReturnStatusIndicator.Failure;
                    localStatus.ErrorText = "Deletion not allowed. Volunteer hours entries exists for this station Id / volunteer Id pair (" + stationId.ToString() + "/" + volunteerId.ToString() + ")";
                }
            }

            return localStatus;
        }


        /// <summary>
        /// COUNT(*) always returns a single int row, so ExecuteScalar can be cast straight to int;
        /// zero means no hours entries exist for the pair.
        /// </summary>
        static private int GetVolunteerHoursEntryCount(int stationId, int volunteerId, ApplicationConnection appCon)
        {
            string sqlCmd = "SELECT COUNT(*) FROM " + VolunteerHoursMsSqlSrv.tableName + " WHERE StationFK = '" + stationId + "' AND VolunteerFK = '" + volunteerId + "'";
            SqlConnection sqlConn = new SqlConnection(appCon.ConnectString);
            SqlCommand cmd = new SqlCommand(sqlCmd, sqlConn);
            cmd.Connection.Open();
            int entryCount = (int)cmd.ExecuteScalar();
            cmd.Connection.Close();
            cmd.Dispose();
            sqlConn.Dispose();
            return entryCount;
        }

        /// <summary>
        /// Counts profiles with the same station and volunteer but a different Id; any result above
        /// 0 is treated by the callers as a duplicate pair.
        /// </summary>
        static int GetVolunteerStationEntryCount(int id, int stationId, int volunteerId, ApplicationConnection appCon)
        {
            string sqlCmd = "SELECT COUNT(*) FROM " + StationProfileMsSqlSrv.tableName + " WHERE Id <> '" + id + "'  AND StationFK = '" + stationId + "' AND VolunteerFK = '" + volunteerId + "'";
            SqlConnection sqlConn = new SqlConnection(appCon.ConnectString);
            SqlCommand cmd = new SqlCommand(sqlCmd, sqlConn);
            cmd.Connection.Open();
            int entryCount = (int)cmd.ExecuteScalar();
            cmd.Connection.Close();
            cmd.Dispose();
            sqlConn.Dispose();
            return entryCount;
        }


        static public DataSet GetQuickList(int stationProfileId)
        {
            // The aliases rename several columns, for example PriorYearsHoursServed becomes
            // PriorYearsServed, DateLastAward becomes DateLastAwardField and Ver becomes Version,
            // so callers must read the alias names.
            string sqlCmd = "Select Id Id, AwardCodesFK AwardCodeId, VolunteerContactInfoFK ContactInfoId, CurrentYearHoursServed CurrentYearHoursServed, DateLastAward DateLastAwardField, EntryDate EntryDate, HoursLastAward HoursLastAward, TotalHoursServed TotalHoursServed, EligibleForMeals EligibleForMeals, IsTerminatedWithCause IsTerminatedWithCause, MethodOfTransportation MethodOfTransportation, NextOfKinFK NextOfKinId, PriorYearsHoursServed PriorYearsServed, Remarks Remarks, StationFK StationId, TerminationDate TerminationDate, VolunteerFK VolunteerId, Ver Version, YearsAtStation YearsAtStation  FROM " + StationProfileMsSqlSrv.tableName + " WHERE Id = '" + stationProfileId + "' ";
            return ApplicationConnection.ExecuteQuery(sqlCmd, "StationProfileList");
        }

        static public DataSet GetQuickListByVol(int volId)
        {
            // The inner join against VtkInstitutions adds StationNumber, and it leaves out any
            // profile whose StationFK has no matching institution row.
            string sqlCmd = "Select VSP.Id Id, VSP.AwardCodesFK AwardCodeId, VSP.VolunteerContactInfoFK ContactInfoId, VSP.CurrentYearHoursServed CurrentYearHoursServed, VSP.DateLastAward DateLastAwardField, VSP.EntryDate EntryDate, VSP.HoursLastAward HoursLastAward, VSP.TotalHoursServed TotalHoursServed, VSP.EligibleForMeals EligibleForMeals, VSP.IsTerminatedWithCause IsTerminatedWithCause, VSP.MethodOfTransportation MethodOfTransportation, VSP.NextOfKinFK NextOfKinId, VSP.PriorYearsHoursServed PriorYearsServed, VSP.Remarks Remarks, VSP.StationFK StationId, VI.StationNumber StationNumber, VSP.TerminationDate TerminationDate, VSP.VolunteerFK VolunteerId, VSP.Ver Version, VSP.YearsAtStation YearsAtStation  FROM " + StationProfileMsSqlSrv.tableName + " VSP INNER JOIN VtkInstitutions VI ON VSP.StationFK = VI.Id WHERE VolunteerFK = '" + volId + "' ";
            return ApplicationConnection.ExecuteQuery(sqlCmd, "StationProfileList");
        }

        static public DataSet GetQuickListByVolAndSite(int volId, int stationId)
        {
            // Same column set as GetQuickListByVol plus StationName, narrowed to one station; a
            // volunteer/station pair normally gives zero or one row.
            string sqlCmd = "Select VSP.Id Id, VSP.AwardCodesFK AwardCodeId, VSP.VolunteerContactInfoFK ContactInfoId, VSP.CurrentYearHoursServed CurrentYearHoursServed, VSP.DateLastAward DateLastAwardField, VSP.EntryDate EntryDate, VSP.HoursLastAward HoursLastAward, VSP.TotalHoursServed TotalHoursServed, VSP.EligibleForMeals EligibleForMeals, VSP.IsTerminatedWithCause IsTerminatedWithCause, VSP.MethodOfTransportation MethodOfTransportation, VSP.NextOfKinFK NextOfKinId, VSP.PriorYearsHoursServed PriorYearsServed, VSP.Remarks Remarks, VI.StationNumber StationNumber, VI.NameOfInstitution StationName, VSP.StationFK StationId, VSP.TerminationDate TerminationDate, VSP.VolunteerFK VolunteerId, VSP.Ver Version, VSP.YearsAtStation YearsAtStation  FROM " + StationProfileMsSqlSrv.tableName + " VSP INNER JOIN VtkInstitutions VI ON VI.ID = VSP.StationFK WHERE VolunteerFK = '" + volId + "'  AND StationFK = '" + stationId + "' ";
            return ApplicationConnection.ExecuteQuery(sqlCmd, "StationProfileList");
        }

        static public DataSet GetMethodOfTransportationList()
        {
            // Builds the list in memory with no database call; the DataSet and its single table
            // are both named "MethodOfTransportationList".
            DataSet methodOfTransportationList = new DataSet("MethodOfTransportationList");
            DataTable methodOfTransportationTable = new DataTable("MethodOfTransportationList");
            DataColumn[] primaryKey = new DataColumn[1];
            DataColumn keyColumn = new DataColumn("Key", System.Type.GetType("System.String"));
            methodOfTransportationTable.Columns.Add(keyColumn);
            primaryKey[0] = keyColumn;
            // Making Key the primary key means adding a second row with an existing key throws a
            // ConstraintException.
            methodOfTransportationTable.PrimaryKey = primaryKey;

            DataColumn itemColumn = new DataColumn("External", System.Type.GetType("System.String"));
            methodOfTransportationTable.Columns.Add(itemColumn);

            // The keys "1" to "4" are the values ValidateMethodOfTransportation accepts, so new
            // choices must be added there as well.
            DataRow row = methodOfTransportationTable.NewRow();
            row["Key"] = "1";
            row["External"] = "Privately Owned Vehicle";
            methodOfTransportationTable.Rows.Add(row);

            row = methodOfTransportationTable.NewRow();
            row["Key"] = "2";
            row["External"] = "Public Transportation";
            methodOfTransportationTable.Rows.Add(row);

            row = methodOfTransportationTable.NewRow();
            row["Key"] = "3";
            row["External"] = "Walk/Bicycle";
            methodOfTransportationTable.Rows.Add(row);

            row = methodOfTransportationTable.NewRow();
            row["Key"] = "4";
            row["External"] = "Other";
            methodOfTransportationTable.Rows.Add(row);

            methodOfTransportationList.Tables.Add(methodOfTransportationTable);
            return methodOfTransportationList;
        }

        /// <summary>
        /// Sets the version field directly, without going through validation or a save.
        /// </summary>
        internal void SetVersion(int version)
        {
            this.version = version;
        }
    }
}
