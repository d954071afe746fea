/*
 * Holds one volunteer combination assignment in memory: four foreign keys, a code, an inactive
 * flag and a version. On Save it decides whether the record is deleted, inserted or updated
 * through a CombinationAssignmentMsSqlSrv. Each public setter sets isChanged, but the data service
 * writes the protected internal fields directly, so loading never marks the object changed. A new
 * object gets its empty sentinels from FillDataNew, while the id constructor sets the ID, creates
 * the data service and calls Refresh. The static Validate methods fail on a missing value or, when
 * foreign-key checks are on, on a key that does not exist.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
    [Serializable]
    public abstract class CombinationAssignmentBase : EntityBase
    {
        #region Fields

        #region Primitives
        /// <summary>
        /// An int.MinValue here means no value, both for a new object and for a null column loaded
        /// by the data service.
        /// </summary>
        protected internal int id;
        protected internal int stationProfileId;
        protected internal int organizationId;
        protected internal int workdayScheduleId;
        protected internal int benefitingServiceId;
        protected internal string combinationCode;
        protected internal bool isInactive;
        protected internal int version;
        #endregion

        #endregion

        #region Properties
        #region Primitives
        /// <summary>
        /// ID and Version have no setters; they change only through the data service and Save.
        /// </summary>
        public int ID
        {
            get { return id; }
        }
        public int StationProfileId
        {
            get { return stationProfileId; }
            set { isChanged = true; stationProfileId = value; }
        }
        public int OrganizationId
        {
            get { return organizationId; }
            set { isChanged = true; organizationId = value; }
        }
        public int WorkdayScheduleId
        {
            get { return workdayScheduleId; }
            set { isChanged = true; workdayScheduleId = value; }
        }
        public int BenefitingServiceId
        {
            get { return benefitingServiceId; }
            set { isChanged = true; benefitingServiceId = value; }
        }
        public string CombinationCode
        {
            get { return combinationCode; }
            set { isChanged = true; combinationCode = value; }
        }
        public bool IsInactive
        {
            get { return isInactive; }
            set { isChanged = true; isInactive = value; }
        }
        public int Version
        {
            get { return version; }
        }
        #endregion

        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// Sets no fields and creates no data service; FillDataNew does both for a new object.
        /// </summary>
        protected CombinationAssignmentBase(ApplicationConnection appCon) : base(appCon) { }

        protected CombinationAssignmentBase(int id, ApplicationConnection appCon) : base(appCon)
        {
            FillData(id);
        }

        /// <summary>
        /// Prepares an unsaved object. It gets ID 0, isNew true, foreign keys at int.MinValue so
        /// the ID validators report them as missing, and version 1, which Insert sends as the
        /// starting version.
        /// </summary>
        protected void FillDataNew() {
            FillCommon(0);
            isNew = true;
            
            stationProfileId = int.MinValue;
            organizationId = int.MinValue;
            workdayScheduleId = int.MinValue;
            benefitingServiceId = int.MinValue;
            combinationCode = string.Empty;
            isInactive = false;
            version = 1;
        }
        /// <summary>
        /// FillCommon must run before Refresh so that the ID and the data service are already in
        /// place.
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
            // The data service keeps a reference to this object and reads and writes its fields.
            dataSrv = new CombinationAssignmentMsSqlSrv(this);
        }
        #region IDisposable
        /// <summary>
        /// Releases only the data service.
        /// </summary>
        public override void Dispose()
        {
            dataSrv.Dispose();
        }
        #endregion

        #endregion
        #region Methods
        #region Validation
        /// <summary>
        /// Each check runs only while the status is still Success, so the first failure's text is
        /// kept. A value of int.MinValue fails as missing. Otherwise, only when
        /// appCon.DoForeignKeyChecks is true, StationProfileBase.DoesExist must find the ID, so no
        /// lookup is made for a missing value.
        /// </summary>
        protected static ReturnStatus ValidateStationProfileId(int value, ApplicationConnection appCon)
        {
            ReturnStatus myReturn = new ReturnStatus();
            myReturn.ClassName = "CombinationAssignment";
            myReturn.PropertyName = "StationProfileId";
            if (myReturn.Status == ReturnStatusIndicator.Success && value == int.MinValue)
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'StationProfileId' is a required. No value is entered.";
            }
            if (myReturn.Status == ReturnStatusIndicator.Success && appCon.DoForeignKeyChecks && !StationProfileBase.DoesExist(value))
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'StationProfileId' is not valid. (" + value + ")";
            }
            return myReturn;
        }
        /// <summary>
        /// Same steps as ValidateStationProfileId, with the existence check done by
        /// OrganizationBase.
        /// </summary>
        protected static ReturnStatus ValidateOrganizationId(int value, ApplicationConnection appCon)
        {
            ReturnStatus myReturn = new ReturnStatus();
            myReturn.ClassName = "CombinationAssignment";
            myReturn.PropertyName = "OrganizationId";
            if (myReturn.Status == ReturnStatusIndicator.Success && value == int.MinValue)
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'OrganizationId' is a required. No value is entered.";
            }
            if (myReturn.Status == ReturnStatusIndicator.Success && appCon.DoForeignKeyChecks && !OrganizationBase.DoesExist(value))
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'OrganizationId' is not valid. (" + value + ")";
            }
            return myReturn;
        }
        /// <summary>
        /// Same steps, with the ID checked against ScheduleWorkdayBase.
        /// </summary>
        protected static ReturnStatus ValidateWorkdayScheduleId(int value, ApplicationConnection appCon)
        {
            ReturnStatus myReturn = new ReturnStatus();
            myReturn.ClassName = "CombinationAssignment";
            myReturn.PropertyName = "WorkdayScheduleId";
            if (myReturn.Status == ReturnStatusIndicator.Success && value == int.MinValue)
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'WorkdayScheduleId' is a required. No value is entered.";
            }
            if (myReturn.Status == ReturnStatusIndicator.Success && appCon.DoForeignKeyChecks && !ScheduleWorkdayBase.DoesExist(value))
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'WorkdayScheduleId' is not valid. (" + value + ")";
            }
            return myReturn;
        }
        /// <summary>
        /// Same steps, with the ID checked against ServiceBase.
        /// </summary>
        protected static ReturnStatus ValidateBenefitingServiceId(int value, ApplicationConnection appCon)
        {
            ReturnStatus myReturn = new ReturnStatus();
            myReturn.ClassName = "CombinationAssignment";
            myReturn.PropertyName = "BenefitingServiceId";
            if (myReturn.Status == ReturnStatusIndicator.Success && value == int.MinValue)
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'BenefitingServiceId' is a required. No value is entered.";
            }
            if (myReturn.Status == ReturnStatusIndicator.Success && appCon.DoForeignKeyChecks && !ServiceBase.DoesExist(value))
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'BenefitingServiceId' is not valid. (" + value + ")";
            }
            return myReturn;
        }
        /// <summary>
        /// An empty code fails as missing; otherwise a code over 8 characters fails. Example:
        /// 'ABCDEFGHI' gives "'CombinationCode' length (9) is greater than 8 characters."
        /// </summary>
        protected static ReturnStatus ValidateCombinationCode(string value)
        {
            ReturnStatus myReturn = new ReturnStatus();
            myReturn.ClassName = "CombinationAssignment";
            myReturn.PropertyName = "CombinationCode";
            if (myReturn.Status == ReturnStatusIndicator.Success && value == String.Empty)
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'CombinationCode' is a required field. No value is entered.";
            }
            if (myReturn.Status == ReturnStatusIndicator.Success && value.Length > 8)
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'CombinationCode' length (" + value.Length + ") is greater than 8 characters.";
            }
            return myReturn;
        }
        /// <summary>
        /// Applies no checks, so any bool yields the status as constructed.
        /// </summary>
        protected static ReturnStatus ValidateIsInactive(bool value)
        {
            ReturnStatus myReturn = new ReturnStatus();
            myReturn.ClassName = "CombinationAssignment";
            myReturn.PropertyName = "IsInactive";
            return myReturn;
        }
        #endregion Validation
        #region EntityDataSrv specific
        /// <summary>
        /// A deleted object is removed without validation, and the current returnStatus is
        /// returned. Otherwise validation runs unless appCon.BypassValidation is set. Any status
        /// other than Success throws WelneriaValidationException before anything is written.
        /// </summary>
        public override ReturnStatus Save()
        {
            if (isDeleted) {
                dataSrv.Delete();
                return returnStatus;
            }
            if (appCon.BypassValidation)
                returnStatus.Clear();
            else
                returnStatus = Validate();
            if (returnStatus.Status != ReturnStatusIndicator.Success)
                throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
            // An unchanged object is not written. A new one is inserted and takes the ID that
            // Insert returns, and an existing one is updated. isChanged is cleared before Refresh
            // runs.
            if (isChanged) {
                if (isNew) {
                    id = dataSrv.Insert();
                    isNew = false;
                }
                else
                    dataSrv.Update();
                isChanged = false;
                Refresh();
            }
            return returnStatus;
        }
        #endregion EntityDataSrv specific
        #endregion
    }
}
