/*
 * Holds a parking sticker's values in memory and saves them through a ParkingStickerMsSqlSrv that
 * each constructor creates in FillCommon. Loading by id goes through Refresh, loading from a row
 * goes through Populate, and FillDataNew prepares an unsaved record with sentinel values. Setters
 * only mark the entity changed. Save then checks the values with the static Validate helpers
 * unless the connection bypasses validation, and it calls Insert, Update or Delete on the data
 * service before reloading.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
    [Serializable]
    public abstract class ParkingStickerBase : EntityBase
    {
        #region Fields

        #region Primitives
        /// <summary>
        /// Sentinels follow the data service: int.MinValue for no key, string.Empty for no text.
        /// </summary>
        protected internal int id;
        protected internal int stationProfileId;
        protected internal string stickerNumber;
        protected internal int stateId;
        protected internal string licensePlate;
        protected internal int version;
        #endregion

        #endregion

        #region Properties
        #region Primitives
        public int ID
        {
            get { return id; }
        }
        public int StationProfileId
        {
            get { return stationProfileId; }
            // Every setter sets isChanged, even when the new value equals the old one, so any
            // assignment makes Save write.
            set { isChanged = true; stationProfileId = value; }
        }
        public string StickerNumber
        {
            get { return stickerNumber; }
            set { isChanged = true; stickerNumber = value; }
        }
        public int StateId
        {
            get { return stateId; }
            set { isChanged = true; stateId = value; }
        }
        public string LicensePlate
        {
            get { return licensePlate; }
            set { isChanged = true; licensePlate = value; }
        }
        public int Version
        {
            get { return version; }
        }
        #endregion

        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// Leaves the data service unset; FillDataNew must run before Save or Dispose, because both
        /// use dataSrv.
        /// </summary>
        protected ParkingStickerBase() { }

        protected ParkingStickerBase(int id)
        {
            FillData(id);
        }
        protected ParkingStickerBase(DataRow dr)
        {
            // FillCommon runs first so the id and data service exist before Populate loads the
            // row's values.
            FillCommon((int)dr["Id"]);
            Populate(dr);
        }

        /// <summary>
        /// id 0 and isNew true send the next Save to Insert. Version starts at 1, and the required
        /// fields get sentinels that the validators reject until they are set.
        /// </summary>
        protected void FillDataNew() {
            FillCommon(0);
            isNew = true;
            
            stationProfileId = int.MinValue;
            stickerNumber = string.Empty;
            stateId = int.MinValue;
            licensePlate = string.Empty;
            version = 1;
        }
        private void FillData(int id)
        {
            FillCommon(id);
            Refresh();
        }
        private void FillCommon(int id)
        {
            this.id = id;
            // Both flags are always true for parking stickers.
            allowDelete = true;
            allowUnDelete = true;
            dataSrv = new ParkingStickerMsSqlSrv(this);
        }
        #region IDisposable
        public override void Dispose()
        {
            dataSrv.Dispose();
        }
        #endregion

        #endregion
        #region Methods
        #region Validation
        /// <summary>
        /// Required foreign key. The existence check runs only after the required check passes and
        /// only when the connection asks for foreign key checks.
        /// </summary>
        protected static ReturnStatus ValidateStationProfileId(int value, ApplicationConnection appCon)
        {
            ReturnStatus myReturn = new ReturnStatus();
            myReturn.ClassName = "ParkingSticker";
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
        /// Each check is guarded by Status, so the first failure's message is the one kept. For
        /// example, a 14-character value passes the empty check and then fails the length check,
        /// while 13 characters pass.
        /// </summary>
        protected static ReturnStatus ValidateStickerNumber(string value)
        {
            ReturnStatus myReturn = new ReturnStatus();
            myReturn.ClassName = "ParkingSticker";
            myReturn.PropertyName = "StickerNumber";
            if (myReturn.Status == ReturnStatusIndicator.Success && value == String.Empty)
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'StickerNumber' is a required field. No value is entered.";
            }
            if (myReturn.Status == ReturnStatusIndicator.Success && value.Length > 13)
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'StickerNumber' length (" + value.Length + ") is greater than 13 characters.";
            }
            return myReturn;
        }
        /// <summary>
        /// Optional: int.MinValue returns the fresh status at once, so an unset state skips the
        /// existence lookup.
        /// </summary>
        protected static ReturnStatus ValidateStateId(int value, ApplicationConnection appCon)
        {
            ReturnStatus myReturn = new ReturnStatus();
            myReturn.ClassName = "ParkingSticker";
            myReturn.PropertyName = "StateId";
            if (value == int.MinValue)
                return myReturn;
            if (myReturn.Status == ReturnStatusIndicator.Success && appCon.DoForeignKeyChecks && !StateBase.DoesExist(value))
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'StateId' is not valid. (" + value + ")";
            }
            return myReturn;
        }
        /// <summary>
        /// Optional: an empty plate returns early, and anything longer than 12 characters fails.
        /// </summary>
        protected static ReturnStatus ValidateLicensePlate(string value)
        {
            ReturnStatus myReturn = new ReturnStatus();
            myReturn.ClassName = "ParkingSticker";
            myReturn.PropertyName = "LicensePlate";
            if (value == String.Empty)
                return myReturn;
            if (myReturn.Status == ReturnStatusIndicator.Success && value.Length > 12)
            {
                myReturn.Status = ReturnStatusIndicator.Fail;
                myReturn.ErrorText = "'LicensePlate' length (" + value.Length + ") is greater than 12 characters.";
            }
            return myReturn;
        }
        #endregion Validation
        #region EntityDataSrv specific
        /// <summary>
        /// Deletion comes first and skips validation, returning the status left by an earlier call.
        /// A validation failure throws instead of returning. Unchanged entities reach no database
        /// call. After Insert or Update, Refresh reloads the stored values, including the version.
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
            if (isChanged) {
                if (isNew) {
                    // The id returned by Insert replaces the 0 set by FillDataNew; isNew is
                    // cleared so the next change goes through Update.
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
        #region Static EntityDataSrv specific
        public static bool DoesExist(int idValue)
        {
            return ParkingStickerMsSqlSrv.DoesExist(idValue);
        }
        #endregion Static EntityDataSrv specific
        #endregion EntityDataSrv specific
        #region Translation
        public override string ToString()
        {
            return id.ToString();
        }
        /// <summary>
        /// Unknown property names fall back to ToString(), which gives the id.
        /// </summary>
        public virtual string ToString(string prop)
        {
            if (prop == "ID")
                return id.ToString();
            else if (prop == "StationProfileId")
                return stationProfileId.ToString();
            else if (prop == "StickerNumber")
                return stickerNumber.ToString();
            else if (prop == "StateId")
                return stateId.ToString();
            else if (prop == "LicensePlate")
                return licensePlate.ToString();
            else if (prop == "Version")
                return version.ToString();
            else
                return ToString();
        }
        #endregion
        #endregion
    }
}
