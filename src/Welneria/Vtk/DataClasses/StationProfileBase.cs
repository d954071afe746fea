/*
 * Maps one row of the STATION_PROFILE table onto mutable fields and keeps them in step with the
 * database through a StationProfileMsSqlSrv data service that FillCommon creates. Each
 * data-bearing constructor leaves a filled object: a new one gets sentinel defaults from
 * FillDataNew, an existing id is loaded through Refresh, and a DataRow is handed to Populate. Most
 * setters raise isChanged, and Save uses it together with isNew to choose insert or update, after
 * Validate has run unless the connection bypasses validation. Unset ints and dates hold
 * int.MinValue and DateTime.MinValue, which the static Validate* methods read as "no value
 * entered".
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
    /// <summary>
    /// Provides objects for querying and working with data in the STATION_PROFILE table.
    /// </summary>
    public abstract class StationProfileBase : EntityBase
    {
        #region Fields

        /// <summary>
        /// Primary key: FillDataNew sets it to 0 for an unsaved entity, and Save overwrites it with
        /// the value returned by the data service's Insert.
        /// </summary>
        protected internal int id;
        protected internal int stationId;
        protected internal int volunteerId;
        protected internal int contactInfoId;
        /// <summary>
        /// Optional reference: int.MinValue means none, and ValidateNextOfKinId then returns before
        /// doing any existence lookup.
        /// </summary>
        protected internal int nextOfKinId;
        protected internal DateTime entryDate;
        protected internal int yearsAtStation;
        protected internal int priorYearsHoursServed;
        protected internal int currentYearHoursServed;
        protected internal int totalHoursServed;
        protected internal int hoursLastAward;
        protected internal DateTime dateLastAward;
        /// <summary>
        /// Optional like nextOfKinId; ValidateAwardCodesId only checks existence when the value is
        /// not int.MinValue.
        /// </summary>
        protected internal int awardCodesId;
        protected internal DateTime terminationDate;
        protected internal bool isTerminatedWithCause;
        protected internal string remarks;
        protected internal string methodOfTransportation;
        /// <summary>
        /// Held as an int rather than a bool; a new entity starts at 0, not at the int.MinValue
        /// sentinel used by the other int fields.
        /// </summary>
        protected internal int eligibleForMeals;
        /// <summary>
        /// Has no public setter; FillDataNew starts it at 1, and only this type or derived and
        /// same-assembly code can assign it.
        /// </summary>
        protected internal int version;
        #endregion //Fields

        #region Properties
        /// <summary>
        /// This setter does not raise isChanged, so assigning ID alone does not make the next Save
        /// write anything.
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public int StationId
        {
            get { return stationId; }
            // Each tracked setter raises isChanged before storing, even when the new value equals
            // the old one, so reassigning the same value still makes the next Save issue an insert
            // or update.
            set 
            {
                isChanged = true;
                stationId = value; 
            }
        }

        public int VolunteerId
        {
            get { return volunteerId; }
            set 
            {
                isChanged = true;
                volunteerId = value; 
            }
        }

        public int ContactInfoId
        {
            get { return contactInfoId; }
            set 
            {
                isChanged = true;
                contactInfoId = value; 
            }
        }

        public int NextOfKinId
        {
            get { return nextOfKinId; }
            set 
            {
                isChanged = true;
                nextOfKinId = value; 
            }
        }

        public DateTime EntryDate
        {
            get { return entryDate; }
            set 
            {
                isChanged = true;
                entryDate = value; 
            }
        }

        public int YearsAtStation
        {
            get { return yearsAtStation; }
            set 
            {
                isChanged = true;
                yearsAtStation = value; 
            }
        }

        public int PriorYearsHoursServed
        {
            get { return priorYearsHoursServed; }
            set 
            {
                isChanged = true;
                priorYearsHoursServed = value; 
            }
        }

        public int CurrentYearHoursServed
        {
            get { return currentYearHoursServed; }
            set 
            {
                isChanged = true;
                currentYearHoursServed = value; 
            }
        }

        public int TotalHoursServed
        {
            get { return totalHoursServed; }
            // Unlike most setters, this one leaves isChanged untouched, so changing only
            // TotalHoursServed is not enough to make Save write the row.
            set { totalHoursServed = value; }
        }

        public int HoursLastAward
        {
            get { return hoursLastAward; }
            set 
            {
                isChanged = true;
                hoursLastAward = value; 
            }
        }

        public DateTime DateLastAward
        {
            get { return dateLastAward; }
            set 
            {
                isChanged = true;
                dateLastAward = value; 
            }
        }

        public int AwardCodesId
        {
            get { return awardCodesId; }
            set 
            {
                isChanged = true;
                awardCodesId = value; 
            }
        }

        public DateTime TerminationDate
        {
            get { return terminationDate; }
            set 
            {
                isChanged = true;
                terminationDate = value; 
            }
        }

        public bool IsTerminatedWithCause
        {
            get { return isTerminatedWithCause; }
            set 
            {
                isChanged = true;
                isTerminatedWithCause = value; 
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set 
            {
                isChanged = true;
                remarks = value; 
            }
        }

        public string MethodOfTransportation
        {
            get { return methodOfTransportation; }
            set 
            {
                isChanged = true;
                methodOfTransportation = value; 
            }
        }

        public int EligibleForMeals
        {
            get { return eligibleForMeals; }
            set 
            {
                isChanged = true;
                eligibleForMeals = value; 
            }
        }

        public int Version
        {
            get { return version; }
        }
        #endregion //Properties

        #region Constructors

        /// <summary>
        /// Calls neither FillCommon nor a fill method, so no data service is created and no field
        /// is given a sentinel here.
        /// </summary>
        protected StationProfileBase() {}

        //New Object 
        protected StationProfileBase(ApplicationConnection appCon) : base(appCon) { FillDataNew(); }

        //Exists in database
        protected StationProfileBase(int id, ApplicationConnection appCon) : base(appCon) { FillData(id); }

        //Set object with datarow
        protected StationProfileBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
        {
            // FillCommon runs before Populate so the id and data service exist first; the cast
            // requires the "Id" column to hold a boxed int, and DBNull or another numeric type
            // makes it throw InvalidCastException.
            FillCommon((int)dr["Id"]);
            Populate(dr);
        }

        #endregion //Constructors


        #region Private Methods
        /// <summary>
        /// Prepares a never-saved entity: id 0, isNew set, and every int and date field at its
        /// sentinel, so required-field validators fail until a caller assigns real values.
        /// </summary>
        protected void FillDataNew()
        {
            FillCommon(0);
            // With isNew set, the next Save that sees isChanged calls Insert instead of Update.
            isNew = true;
            stationId = int.MinValue;
            volunteerId = int.MinValue;
            contactInfoId = int.MinValue;
            nextOfKinId = int.MinValue;
            entryDate = DateTime.MinValue;
            yearsAtStation = int.MinValue;
            priorYearsHoursServed = int.MinValue;
            currentYearHoursServed = int.MinValue;
            totalHoursServed = int.MinValue;
            hoursLastAward = int.MinValue;
            dateLastAward = DateTime.MinValue;
            awardCodesId = int.MinValue;
            terminationDate = DateTime.MinValue;
            isTerminatedWithCause = false;
            remarks = String.Empty;
            methodOfTransportation = String.Empty;
            // A default of 0 with no failing rule in ValidateEligibleForMeals means a new entity
            // saves with 0 unless a caller sets another value.
            eligibleForMeals = 0;
            version = 1;
        }

        private void FillData(int id)
        {
            FillCommon(id);
            // FillCommon must come first so that the id and the data service are in place when
            // Refresh runs.
            Refresh();
        }

        /// <summary>
        /// Shared by every data-bearing constructor path; it enables both delete and undelete and
        /// gives the entity its own data service bound to this instance.
        /// </summary>
        private void FillCommon(int id)
        {
            this.id = id;
            allowDelete = true;
            allowUnDelete = true;
            dataSrv = new StationProfileMsSqlSrv(this);
        }

        public override void Dispose()
        {
            // Releases the data service that FillCommon created.
            dataSrv.Dispose();
        }
        #endregion //PrivateMethods

        #region Validation
        /// <summary>
        /// Each validator builds a fresh ReturnStatus tagged with class and property names; each
        /// check is guarded by Status == Success, so once one check fails later checks are skipped
        /// and the first error text stands.
        /// </summary>
        protected static ReturnStatus ValidateStationId(int value, ApplicationConnection appCon)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "StationId";
            if(returnStatus.Status == ReturnStatusIndicator.Success 
                   && value == int.MinValue)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'StationId' is a required. No value is entered.";
            }
            // The existence lookup runs only when the connection enables foreign key checks and
            // the required check has passed, so an int.MinValue id never reaches
            // StationParametersBase.DoesExist.
            if(returnStatus.Status == ReturnStatusIndicator.Success 
                   && appCon.DoForeignKeyChecks && !StationParametersBase.DoesExist(value))
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'StationId' is not valid. (" + value + ")";
            }
            return returnStatus;
        }

        protected static ReturnStatus ValidateVolunteerId(int value, ApplicationConnection appCon)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "VolunteerId";
            if(returnStatus.Status == ReturnStatusIndicator.Success 
                   && value == int.MinValue)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'VolunteerId' is a required. No value is entered.";
            }
            if(returnStatus.Status == ReturnStatusIndicator.Success 
                   && appCon.DoForeignKeyChecks && !VolunteerBase.DoesExist(value))
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'VolunteerId' is not valid. (" + value + ")";
            }
            return returnStatus;
        }

        protected static ReturnStatus ValidateContactInfoId(int value, ApplicationConnection appCon)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "ContactInfoId";
            if(returnStatus.Status == ReturnStatusIndicator.Success 
                   && value == int.MinValue)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'ContactInfoId' is a required. No value is entered.";
            }
            if(returnStatus.Status == ReturnStatusIndicator.Success 
                   && appCon.DoForeignKeyChecks && !ContactInformationBase.DoesExist(value))
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'ContactInfoId' is not valid. (" + value + ")";
            }
            return returnStatus;
        }

        protected static ReturnStatus ValidateNextOfKinId(int value, ApplicationConnection appCon)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "NextOfKinId";
            // Early return makes NextOfKinId optional; any other value, including 0, is looked up
            // through NextOfKinBase.DoesExist when foreign key checks are on.
            if(value == int.MinValue)
                return returnStatus;
            if(returnStatus.Status == ReturnStatusIndicator.Success 
                   && appCon.DoForeignKeyChecks && !NextOfKinBase.DoesExist(value))
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'NextOfKinId' is not valid. (" + value + ")";
            }
            return returnStatus;
        }

        protected static ReturnStatus ValidateEntryDate(DateTime value)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "EntryDate";
            // DateTime.MinValue is the "not entered" sentinel from FillDataNew, so a new entity
            // fails here until EntryDate is assigned.
            if(returnStatus.Status == ReturnStatusIndicator.Success 
                   && value == DateTime.MinValue)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'EntryDate' is a required. No value is entered.";
            }
            return returnStatus;
        }

        /// <summary>
        /// Both paths return the untouched status, so any value, the sentinel included, is
        /// accepted; ValidatePriorYearsHoursServed, ValidateCurrentYearHoursServed,
        /// ValidateHoursLastAward, ValidateDateLastAward and ValidateTerminationDate follow the
        /// same shape.
        /// </summary>
        protected static ReturnStatus ValidateYearsAtStation(int value)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "YearsAtStation";
            if(value == int.MinValue)
                return returnStatus;
            return returnStatus;
        }

        protected static ReturnStatus ValidatePriorYearsHoursServed(int value)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "PriorYearsHoursServed";
            if(value == int.MinValue)
                return returnStatus;
            return returnStatus;
        }

        protected static ReturnStatus ValidateCurrentYearHoursServed(int value)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "CurrentYearHoursServed";
            if(value == int.MinValue)
                return returnStatus;
            return returnStatus;
        }

        protected static ReturnStatus ValidateHoursLastAward(int value)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "HoursLastAward";
            if(value == int.MinValue)
                return returnStatus;
            return returnStatus;
        }

        protected static ReturnStatus ValidateDateLastAward(DateTime value)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "DateLastAward";
            if(value == DateTime.MinValue)
                return returnStatus;
            return returnStatus;
        }

        protected static ReturnStatus ValidateAwardCodesId(int value, ApplicationConnection appCon)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "AwardCodesId";
            if(value == int.MinValue)
                return returnStatus;
            if(returnStatus.Status == ReturnStatusIndicator.Success 
                   && appCon.DoForeignKeyChecks && !AwardBase.DoesExist(value))
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'AwardCodesId' is not valid. (" + value + ")";
            }
            return returnStatus;
        }

        protected static ReturnStatus ValidateTerminationDate(DateTime value)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "TerminationDate";
            if(value == DateTime.MinValue)
                return returnStatus;
            return returnStatus;
        }

        /// <summary>
        /// Both paths return the untouched status, so either bool value is accepted.
        /// </summary>
        protected static ReturnStatus ValidateIsTerminatedWithCause(bool value)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "IsTerminatedWithCause";
            if(value == false)
                return returnStatus;
            return returnStatus;
        }

        protected static ReturnStatus ValidateRemarks(string value)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "Remarks";
            // An empty string skips the length rule.
            if(value == String.Empty)
                return returnStatus;
            // The limit is 800: an 801-character value fails with "'Remarks' length (801) is
            // greater than 800 characters.", while 800 passes.
            if(returnStatus.Status == ReturnStatusIndicator.Success 
                   && value.Length > 800)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'Remarks' length (" + value.Length + ") is greater than 800 characters.";
            }
            return returnStatus;
        }

        protected static ReturnStatus ValidateMethodOfTransportation(string value)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "MethodOfTransportation";
            if(value == String.Empty)
                return returnStatus;
            // At most one character: "B" passes, "Bu" fails with a length of 2 in the error text.
            if(returnStatus.Status == ReturnStatusIndicator.Success 
                   && value.Length > 1)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'MethodOfTransportation' length (" + value.Length + ") is greater than 1 characters.";
            }
            return returnStatus;
        }

        /// <summary>
        /// Any int is accepted, so the 0 default from FillDataNew passes.
        /// </summary>
        protected static ReturnStatus ValidateEligibleForMeals(int value)
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "StationProfile";
            returnStatus.PropertyName = "EligibleForMeals";
            if(value == int.MinValue)
                return returnStatus;
            return returnStatus;
        }
        #endregion //Validation

        #region Methods

        /// <summary>
        /// Saves this StationProfile to the database.
        /// </summary>
        public override ReturnStatus Save()
        {
            // A deleted entity is removed without validation and returns the status object from
            // the last save or validation, not a new one.
            if(isDeleted)
            {
                dataSrv.Delete();
                return returnStatus;
            }

            // When validation is bypassed the status is cleared rather than replaced by a Validate
            // result.
            if(appCon.BypassValidation)
                returnStatus.Clear();
            else
                returnStatus = Validate();

            // will only insert or update when the entity is valid and there are changes since the last save
            if(returnStatus.Status != ReturnStatusIndicator.Success)
                throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
            // A valid entity with no tracked changes returns without touching the database.
            if(isChanged)
            {
                if(isNew)
                {
                    // Insert supplies the new key, and isNew is cleared so later saves go through
                    // Update.
                    id = dataSrv.Insert();
                    isNew = false;
                }
                else
                    dataSrv.Update();
                isChanged = false;
                // re-read for incremented concurrency version, etc.
                Refresh();
            }
            return returnStatus;
        }

        #region Finders
        /// <summary>
        /// Delegates to the data service's static existence check; the Validate* methods of related
        /// classes use the same kind of DoesExist call for foreign key checks.
        /// </summary>
        public static bool DoesExist(int idValue)
        {
            return StationProfileMsSqlSrv.DoesExist(idValue);
        }

        #endregion //Finders

        #endregion //Methods

        #region ToScreen

        /// <summary>
        /// Returns a string of the fields values.
        /// </summary>
        public override string ToString()
        {
            // Returns only the key; an unsaved entity prints "0".
            return id.ToString();
        }
        /// <summary>
        /// Returns a string of the specified field's value.
        /// </summary>
        /// <param name="prop">The field name.</param>
        public virtual string ToString(string prop)
        {
            // Matches names exactly and case-sensitively; an unknown name falls back to
            // ToString(), which gives the id, so "stationid" returns the id rather than the
            // station, and an unset int field prints as -2147483648.
            if(prop == "ID")
                return id.ToString();
            else if(prop == "StationId")
                return stationId.ToString();
            else if(prop == "VolunteerId")
                return volunteerId.ToString();
            else if(prop == "ContactInfoId")
                return contactInfoId.ToString();
            else if(prop == "NextOfKinId")
                return nextOfKinId.ToString();
            else if(prop == "EntryDate")
                return entryDate.ToString();
            else if(prop == "YearsAtStation")
                return yearsAtStation.ToString();
            else if(prop == "PriorYearsHoursServed")
                return priorYearsHoursServed.ToString();
            else if(prop == "CurrentYearHoursServed")
                return currentYearHoursServed.ToString();
            else if(prop == "TotalHoursServed")
                return totalHoursServed.ToString();
            else if(prop == "HoursLastAward")
                return hoursLastAward.ToString();
            else if(prop == "DateLastAward")
                return dateLastAward.ToString();
            else if(prop == "AwardCodesId")
                return awardCodesId.ToString();
            else if(prop == "TerminationDate")
                return terminationDate.ToString();
            else if(prop == "IsTerminatedWithCause")
                return isTerminatedWithCause.ToString();
			else if(prop == "Remarks")
                return remarks.ToString();
			else if(prop == "MethodOfTransportation")
                return methodOfTransportation.ToString();
            else if(prop == "EligibleForMeals")
                return eligibleForMeals.ToString();
            else if(prop == "Version")
                return version.ToString();
            else
                return ToString();
        }
        #endregion
    }
}
