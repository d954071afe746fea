/*
 * Holds one rollup-run log record: start and end times, a closed month, counts of regular and
 * occasional rows inserted, a success flag, history text and a version. Every public setter raises
 * isChanged. Save combines that flag with the new and deleted flags to call Delete, Insert or
 * Update on a RollupLogMsSqlSrv, then reloads the record through Refresh. Unset values are kept as
 * DateTime.MinValue, Int32.MinValue, false or String.Empty rather than null, and the data service
 * leaves the matching stored-procedure parameters unassigned for them. The static Validate helpers
 * each check a single property and return a ReturnStatus naming it.
 */
using System;

using System.Data;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
    public abstract class RollupLogBase : EntityBase
    {

        /// <summary>
        /// These fields are protected internal so that RollupLogMsSqlSrv.Populate can write them
        /// directly, without raising isChanged through the setters.
        /// </summary>
        protected internal Int32 id;
        protected internal DateTime rollupRun;
        protected internal DateTime rollupEnd;
        protected internal DateTime closedMonth;
        protected internal Int32 regularRowsInserted;
        protected internal Int32 occasionalRowsInserted;
        protected internal Boolean isSuccessful;
        protected internal String history;
        protected internal Int32 version;

        /// <summary>
        /// Read-only. It is assigned by FillCommon, by Populate, and by Save from the value Insert
        /// returns.
        /// </summary>
        public Int32 ID
        {
            get { return id; }
        }

        public DateTime RollupRun
        {
            get { return rollupRun; }
            set
            {
                isChanged = true;
                rollupRun = value;
            }
        }

        public DateTime RollupEnd
        {
            get { return rollupEnd; }
            set
            {
                isChanged = true;
                rollupEnd = value;
            }
        }

        public DateTime ClosedMonth
        {
            get { return closedMonth; }
            set
            {
                isChanged = true;
                closedMonth = value;
            }
        }

        public Int32 RegularRowsInserted
        {
            get { return regularRowsInserted; }
            set
            {
                isChanged = true;
                regularRowsInserted = value;
            }
        }

        public Int32 OccasionalRowsInserted
        {
            get { return occasionalRowsInserted; }
            set
            {
                isChanged = true;
                occasionalRowsInserted = value;
            }
        }

        public Boolean IsSuccessful
        {
            get { return isSuccessful; }
            set
            {
                isChanged = true;
                isSuccessful = value;
            }
        }

        public String History
        {
            get { return history; }
            set
            {
                isChanged = true;
                history = value;
            }
        }

        /// <summary>
        /// Read-only. It starts at 1 for a new record and otherwise comes from the Ver column.
        /// </summary>
        public Int32 Version
        {
            get { return version; }
        }

        // ******
        //
        // Constructors

        protected RollupLogBase(ApplicationConnection appCon) :
            base(appCon)
        {
        }

        /// <summary>
        /// Loads an existing record. FillCommon attaches the data service first, and Refresh then
        /// reads the row for this id.
        /// </summary>
        protected RollupLogBase(Int32 id, ApplicationConnection appCon) :
            base(appCon)
        {
            FillData(id);
        }

        /// <summary>
        /// Builds the record from a row that has already been fetched. The "Id" column is unboxed
        /// straight to Int32, so a DBNull there throws InvalidCastException.
        /// </summary>
        protected RollupLogBase(DataRow dr, ApplicationConnection appCon) :
            base(appCon)
        {
            FillCommon((Int32)dr["Id"]);
            this.Populate(dr);
        }

        // **********
        //
        // Fill Data

        protected void FillDataNew()
        {
            // A new record keeps id 0 until Save stores the key returned by Insert. The row counts
            // start at Int32.MinValue, meaning "not set", which Insert leaves out.
            FillCommon(0);
            isNew = true;

            rollupRun = DateTime.MinValue;
            rollupEnd = DateTime.MinValue;
            closedMonth = DateTime.MinValue;
            regularRowsInserted = Int32.MinValue;
            occasionalRowsInserted = Int32.MinValue;
            isSuccessful = false;
            history = String.Empty;
            version = 1;
        }

        private void FillData(Int32 id)
        {
            FillCommon(id);

            // Fill other data from database.
            Refresh();
        }

        /// <summary>
        /// Every loading constructor and FillDataNew pass through here, so a data service bound to
        /// this object exists before Refresh, Save or Dispose use it.
        /// </summary>
        private void FillCommon(Int32 id)
        {
            this.id = id;

            // Enable Soft Deletes (the following property can be changed to false if deletes are not needed
            allowDelete = true;
            // Together with allowDelete, this sets up soft-delete support for every instance.
            allowUnDelete = true;

            // The service holds a reference back to this entity and reads and writes its fields
            // directly.
            dataSrv = new RollupLogMsSqlSrv(this);
        }

        /// <summary>
        /// Releases only the data service. If FillCommon never ran, dataSrv is unset here.
        /// </summary>
        public override void Dispose()
        {
            dataSrv.Dispose();
        }


        // ***********
        //
        // Validation

        protected static ReturnStatus ValidateRollupRun(DateTime value)
        {
            ReturnStatus rs = new ReturnStatus();
            rs.ClassName = "RollupLog";
            rs.PropertyName = "RollupRun";

            // RollupRun is required. The "unset" marker DateTime.MinValue produces a Warning
            // rather than being accepted.
            if (rs.Status == ReturnStatusIndicator.None &&
                (value == DateTime.MinValue))
            {
                rs.Status = ReturnStatusIndicator.Warning;
                rs.ErrorText = "'RollupRun' is a required. No value is entered.";
            }

            return rs;
        }
        protected static ReturnStatus ValidateRollupEnd(DateTime value)
        {
            ReturnStatus rs = new ReturnStatus();
            rs.ClassName = "RollupLog";
            rs.PropertyName = "RollupEnd";

            if (rs.Status == ReturnStatusIndicator.None &&
                (value == DateTime.MinValue))
            {
                rs.Status = ReturnStatusIndicator.Warning;
                rs.ErrorText = "'RollupEnd' is a required. No value is entered.";
            }

            return rs;
        }
        protected static ReturnStatus ValidateClosedMonth(DateTime value)
        {
            ReturnStatus rs = new ReturnStatus();
            rs.ClassName = "RollupLog";
            rs.PropertyName = "ClosedMonth";

            if ((value == DateTime.MinValue))
                return rs;


            return rs;
        }
        protected static ReturnStatus ValidateRegularRowsInserted(Int32 value)
        {
            ReturnStatus rs = new ReturnStatus();
            rs.ClassName = "RollupLog";
            rs.PropertyName = "RegularRowsInserted";

            if ((value == Int32.MinValue))
                return rs;


            return rs;
        }
        protected static ReturnStatus ValidateOccasionalRowsInserted(Int32 value)
        {
            ReturnStatus rs = new ReturnStatus();
            rs.ClassName = "RollupLog";
            rs.PropertyName = "OccasionalRowsInserted";

            if ((value == Int32.MinValue))
                return rs;


            return rs;
        }
        protected static ReturnStatus ValidateIsSuccessful(Boolean value)
        {
            ReturnStatus rs = new ReturnStatus();
            rs.ClassName = "RollupLog";
            rs.PropertyName = "IsSuccessful";

            if ((!value))
                return rs;


            return rs;
        }
        protected static ReturnStatus ValidateHistory(String value)
        {
            ReturnStatus rs = new ReturnStatus();
            rs.ClassName = "RollupLog";
            rs.PropertyName = "History";

            // An empty History is accepted immediately, so only non-empty text reaches the length
            // rule.
            if ((value == String.Empty))
                return rs;

            // Text longer than 2000 characters gives a Warning. A length of 2001, for example,
            // reports "'History' length (2001) is greater than 2000 characters."
            if (rs.Status == ReturnStatusIndicator.None &&
                value.Length > 2000)
            {
                rs.Status = ReturnStatusIndicator.Warning;
                rs.ErrorText = "'History' length (" + value.Length +
                    ") is greater than 2000 characters.";
            }

            return rs;
        }


        // **********
        //
        // Refresh and Save

        public override ReturnStatus Save()
        {
            // A record marked deleted is removed without validation, and its current status is
            // returned unchanged.
            if (isDeleted)
            {
                dataSrv.Delete();
                return returnStatus;
            }

            // When the connection bypasses validation, the status is simply cleared. Otherwise
            // Validate supplies it.
            if (appCon.BypassValidation)
                returnStatus.Clear();
            else
                returnStatus = Validate();
            // Any status other than None, a Warning included, throws before the database is
            // touched.
            if (returnStatus.Status != ReturnStatusIndicator.None)
                throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);

            // An unchanged record is not written. A new record takes the id returned by Insert and
            // stops being new, so the next change leads to Update instead.
            if (isChanged)
            {
                if (isNew)
                {
                    id = dataSrv.Insert();
                    isNew = false;
                }
                else
                    dataSrv.Update();

                // The flag is cleared before Refresh reloads the fields from the database.
                isChanged = false;
                Refresh();
            }

            return returnStatus;
        }

        // ********************
        //
        // Common Static Methods

        public static Boolean DoesExist(Int32 idValue)
        {
            return RollupLogMsSqlSrv.DoesExist(idValue);
        }

        public override String ToString()
        {
            return id.ToString();
        }

        /// <summary>
        /// Maps a property name to the text of its field. The match is exact and case-sensitive,
        /// and any other name falls back to ToString(), which gives the id.
        /// </summary>
        public virtual String ToString(String prop)
        {
            if (prop == "ID")
                return id.ToString();
            else if (prop == "RollupRun")
                return rollupRun.ToString();
            else if (prop == "RollupEnd")
                return rollupEnd.ToString();
            else if (prop == "ClosedMonth")
                return closedMonth.ToString();
            else if (prop == "RegularRowsInserted")
                return regularRowsInserted.ToString();
            else if (prop == "OccasionalRowsInserted")
                return occasionalRowsInserted.ToString();
            else if (prop == "IsSuccessful")
                return isSuccessful.ToString();
            else if (prop == "History")
                return history.ToString();
            else if (prop == "Version")
                return version.ToString();
            else
                return this.ToString();
        }

    }
}
