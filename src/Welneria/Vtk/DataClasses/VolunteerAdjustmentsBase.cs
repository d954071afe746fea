/*
 * Holds one volunteer adjustment record: its fields, validation rules and save logic, with
 * VolunteerAdjustmentsMsSqlSrv attached as the data service in FillCommon. Property setters raise
 * isChanged. FillDataNew prepares an unsaved record whose fields sit at the sentinels
 * (Int32.MinValue, DateTime.MinValue, String.Empty) that the Validate methods reject as missing.
 * Save validates unless the connection bypasses validation, throws on an invalid result, and
 * inserts only a new, changed record, keeping the returned ID. For an existing record, Save only
 * clears the change flag, and deletion goes to the data service's Delete, whose body is empty.
 */
using System;
using System.Data;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	[Serializable]
	public abstract class VolunteerAdjustmentsBase : EntityBase
	{
		/// <summary>
		/// Fields are protected internal so the data service in the same assembly can write id and
		/// version, which have no setters.
		/// </summary>
		protected internal int id;
		protected internal int stationId;
		protected internal int profileId;
		protected internal int volunteerId;
		protected internal DateTime adjustmentDate;
		protected internal int adjustmentHours;
		protected internal string adjustmentDescription;
		protected internal int version;

		#region Public Properties

        public int ID
        {
            get { return this.id; }
        }

        public int StationId
        {
            get { return this.stationId; }
            set //--should never set/change StationId
            {
                this.isChanged = true;
                this.stationId = value;
            }
        }

        public int ProfileId
        {
            get { return this.profileId; }
            set //--should never set/change Profiles
            {
                this.isChanged = true;
                this.profileId = value;
            }
        }

        public int VolunteerId
        {
            get { return this.volunteerId; }
            set //--should never set/change VolunteerId
            {
                this.isChanged = true;
                this.volunteerId = value;
            }
        }

        public DateTime AdjustmentDate
        {
            get { return this.adjustmentDate; }
            set
            {
                this.isChanged = true;
                this.adjustmentDate = value;
            }
        }

        public int AdjustmentHours
        {
            get { return this.adjustmentHours; }
            set
            {
                this.isChanged = true;
                this.adjustmentHours = value;
            }
        }

        public string AdjustmentDescription
		{
            get {  return this.adjustmentDescription;}
            set
            {
                this.isChanged = true;
                this.adjustmentDescription = value;
            }
        }

        /// <summary>
        /// Changes only through FillDataNew or the data service's Populate.
        /// </summary>
        public int Version
        {
            get { return this.version; }
        }

        #endregion

        /// <summary>
        /// Sets nothing. FillDataNew is what attaches a data service and sets defaults for a new
        /// record.
        /// </summary>
        protected VolunteerAdjustmentsBase()
		{
		}
		
		/// <summary>
		/// FillCommon attaches the data service for this id, and then Refresh is called to load it.
		/// </summary>
		protected VolunteerAdjustmentsBase(int id)
		{
			this.FillData(id);
		}

		/// <summary>
		/// The Id column must be non-null, since casting DBNull to int throws.
		/// </summary>
		protected VolunteerAdjustmentsBase(DataRow dr)
		{
			this.FillCommon( (int)dr["Id"]);
			this.Populate(dr);
		}

		/// <summary>
		/// id starts at 0 and version at 1. isChanged is not set here, so Save inserts only after
		/// at least one setter has run.
		/// </summary>
		protected void FillDataNew()
		{
			this.FillCommon ( 0 );
			isNew = true;
			stationId = Int32.MinValue;
			profileId = Int32.MinValue;
			volunteerId = Int32.MinValue;
			adjustmentDate = DateTime.MinValue;
			adjustmentHours = Int32.MinValue;
			adjustmentDescription = String.Empty;
			version = 1;
		}

		private void FillData(int id)
		{
			this.FillCommon(id);
			this.Refresh();
		}

		private void FillCommon(int id)
		{
			this.id = id;
			dataSrv = new VolunteerAdjustmentsMsSqlSrv(this);
		}

		/// <summary>
		/// Releases the data service created in FillCommon.
		/// </summary>
		override public void Dispose()
		{
			this.dataSrv.Dispose();
        }

		#region Validation
		/// <summary>
		/// Each check runs only while the status is still Valid, so the first failure's text is
		/// kept. The existence lookup runs only when DoForeignKeyChecks is on and the value is not
		/// the sentinel.
		/// </summary>
		protected static ReturnStatus ValidateStationId( int value, ApplicationConnection appCon )
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName = "VolunteerAdjustments";
			retVal.PropertyName = "StationId";

			// Check for nulls
			if (retVal.Status == ReturnStatusIndicator.Valid && value == Int32.MinValue)
			{
				retVal.Status = ReturnStatusIndicator.Invalid;
				retVal.ErrorText = "'StationId' is a required. No value is entered.";
			}
			// Check validity of column if having constraint.
			if (retVal.Status == ReturnStatusIndicator.Valid && appCon.DoForeignKeyChecks 
				&& !StationParametersBase.DoesExist(value) ) 
			{
				retVal.Status = ReturnStatusIndicator.Invalid;
				retVal.ErrorText = "'StationId' is not valid. (" + value + ")";
			}

			return retVal;
		}

		/// <summary>
		/// Same order as ValidateStationId, with StationProfileBase.DoesExist as the existence
		/// check.
		/// </summary>
		protected static ReturnStatus ValidateProfileId( int value, ApplicationConnection appCon )
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName = "VolunteerAdjustments";
			retVal.PropertyName = "ProfileId";

			// Check for nulls
			if (retVal.Status == ReturnStatusIndicator.Valid && value == Int32.MinValue)
			{
				retVal.Status = ReturnStatusIndicator.Invalid;
				retVal.ErrorText = "'StationProfileId' is a required. No value is entered.";
			}
			// Check validity of column if having constraint.
			if (retVal.Status == ReturnStatusIndicator.Valid && appCon.DoForeignKeyChecks 
				&& !StationProfileBase.DoesExist(value) ) 
			{
				retVal.Status = ReturnStatusIndicator.Invalid;
				retVal.ErrorText = "'StationProfileId' is not valid. (" + value + ")";
			}

			return retVal;
		}

		/// <summary>
		/// Same order as ValidateStationId, with VolunteerBase.DoesExist as the existence check.
		/// </summary>
		protected static ReturnStatus ValidateVolunteerId( int value, ApplicationConnection appCon )
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName = "VolunteerAdjustments";
			retVal.PropertyName = "VolunteerId";

			// Check for nulls
			if (retVal.Status == ReturnStatusIndicator.Valid && value == Int32.MinValue)
			{
				retVal.Status = ReturnStatusIndicator.Invalid;
				retVal.ErrorText = "'VolunteerId' is a required. No value is entered.";
			}
			// Check validity of column if having constraint.
			if (retVal.Status == ReturnStatusIndicator.Valid && appCon.DoForeignKeyChecks 
				&& !VolunteerBase.DoesExist(value) ) 
			{
				retVal.Status = ReturnStatusIndicator.Invalid;
				retVal.ErrorText = "'VolunteerId' is not valid. (" + value + ")";
			}

			return retVal;
		}

		/// <summary>
		/// The future-date test ignores the earlier status. DateTime.MinValue is never later than
		/// now, so it never replaces the missing-date message. Example: tomorrow's date yields the
		/// future-date error.
		/// </summary>
		protected static ReturnStatus ValidateAdjustmentDate( System.DateTime value )
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName = "VolunteerAdjustments";
			retVal.PropertyName = "AdjustmentDate";

			// Check for nulls
			if (retVal.Status == ReturnStatusIndicator.Valid && value == DateTime.MinValue)
			{
				retVal.Status = ReturnStatusIndicator.Invalid;
				retVal.ErrorText = "'AdjustmentDate' is a required. No value is entered.";
			}
			if ( value > DateTime.Now )
			{
				retVal.Status = ReturnStatusIndicator.Invalid;
				retVal.ErrorText = "'AdjustmentDate' can not be a future date.";
			}

			return retVal;
		}

		/// <summary>
		/// Only the sentinel is rejected; zero and negative hours pass.
		/// </summary>
		protected static ReturnStatus ValidateAdjustmentHours( int value )
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName = "VolunteerAdjustments";
			retVal.PropertyName = "AdjustmentHours";

			// Check for nulls
			if (retVal.Status == ReturnStatusIndicator.Valid && value == Int32.MinValue)
			{
				retVal.Status = ReturnStatusIndicator.Invalid;
				retVal.ErrorText = "'AdjustmentHours' is a required. No value is entered.";
			}
			return retVal;
		}

		/// <summary>
		/// Example: a 257-character text fails with a message citing length (257), while exactly
		/// 256 characters pass.
		/// </summary>
		protected static ReturnStatus ValidateAdjustmentDescription( string value )
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName = "VolunteerAdjustments";
			retVal.PropertyName = "AdjustmentDescription";

			// Check for nulls
			if (retVal.Status == ReturnStatusIndicator.Valid && value == String.Empty)
			{
				retVal.Status = ReturnStatusIndicator.Invalid;
				retVal.ErrorText = "'AdjustmentDescription' is a required field. No value is entered.";
			}
			// Check length of value
			if ( retVal.Status == ReturnStatusIndicator.Valid && value.Length > 256 )
			{
				retVal.Status = ReturnStatusIndicator.Invalid;
				retVal.ErrorText = "'AdjustmentDescription' length (" + value.Length + ") is greater than 256 characters.";
			}
			return retVal;
		}
		#endregion
		
        /// <summary>
        /// Deletion takes priority; a record marked deleted goes to the data service without any
        /// validation.
        /// </summary>
        public override ReturnStatus Save()
        {
            if (this.isDeleted)
            {
                this.dataSrv.Delete();
            }
            else
            {
                // With BypassValidation set, the status is cleared and Validate is not called.
                if (this.appCon.BypassValidation)
                    this.returnStatus.Clear();
                else
                    this.returnStatus = this.Validate();

                // Any non-Valid status becomes an exception carrying the failing class and
                // property names.
                if (this.returnStatus.Status != ReturnStatusIndicator.Valid)
                    throw new WelneriaValidationException(this.returnStatus.ErrorText, this.returnStatus.ClassName, this.returnStatus.PropertyName);

                // An existing record reaches no data-service call here; only isChanged is reset.
                if (this.isChanged)
                {
                    if (this.isNew)
                    {
                        // Insert returns the key produced by the stored procedure, which becomes
                        // this record's id.
                        this.id = this.dataSrv.Insert();
                        this.isNew = false;
                    }
                    this.isChanged = false;
                }
            }
            return this.returnStatus;
        }

        /// <summary>
        /// Existence check against the VtkVolunteerAdjustments table.
        /// </summary>
        public static bool DoesExist(int idValue)
		{
			return VolunteerAdjustmentsMsSqlSrv.DoesExist(idValue);
		}

		public override string ToString()
		{
            return id.ToString();
		}

        /// <summary>
        /// Names are matched exactly and case-sensitively. Any other name falls back to ToString(),
        /// which returns the id.
        /// </summary>
        public virtual string ToString(string prop)
		{
			if (prop == "ID")
                return id.ToString();
            if (prop == "StationId")
                return this.stationId.ToString();
			if (prop == "ProfileId")
				return this.profileId.ToString();
            if (prop == "VolunteerId")
                return this.VolunteerId.ToString();
            if (prop == "AdjustmentDate")
                return this.adjustmentDate.ToString();
            if (prop == "AdjustmentHours")
                return this.adjustmentHours.ToString();
            if (prop == "AdjustmentDescription")
                return this.adjustmentDescription.ToString();
            if (prop == "Version")
                return this.version.ToString();
			return this.ToString();
        }
	}
}
