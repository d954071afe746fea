/*
 * Represents a workday-schedule entry with a one-character code, a days text, an appears-as label
 * and a version. Loading constructors and FillDataNew go through FillCommon to attach a
 * ScheduleWorkdayMsSqlSrv. Setters raise isChanged, and Save chooses delete, insert or update
 * before reloading with Refresh. ValidateCode also calls the spS_ScheduleWorkdayExists stored
 * procedure, so validating a code needs a reachable database.
 */
using System;

using System.Data;
using Welneria.Vtk.Kernel.Common;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses
{
    public abstract class ScheduleWorkdayBase : EntityBase
    {

        /// <summary>
        /// These fields are protected internal so that the data service can fill them directly,
        /// without raising isChanged.
        /// </summary>
        protected internal Int32 id;
        protected internal String code;
        protected internal String days;
        protected internal String appearsAs;
        protected internal Int32 version;

        public Int32 ID
        {
            get { return id; }
        }

        public String Code
        {
            get { return code; }
            set
            {
                isChanged = true;
                code = value;
            }
        }

        public String Days
        {
            get { return days; }
            set
            {
                isChanged = true;
                days = value;
            }
        }

        public String AppearsAs
        {
            get { return appearsAs; }
            set
            {
                isChanged = true;
                appearsAs = value;
            }
        }

        public Int32 Version
        {
            get { return version; }
        }

        // ******
        //
        // Constructors

        protected ScheduleWorkdayBase()
        {
        }

        /// <summary>
        /// Loads an existing entry. FillCommon attaches the data service before Refresh reads the
        /// row.
        /// </summary>
        protected ScheduleWorkdayBase(Int32 id)
        {
            FillData(id);
        }

        /// <summary>
        /// The "Id" column is unboxed straight to Int32, so a DBNull there throws
        /// InvalidCastException.
        /// </summary>
        protected ScheduleWorkdayBase(DataRow dr)
        {
            FillCommon((Int32)dr["Id"]);
            this.Populate(dr);
        }

        // **********
        //
        // Fill Data

        protected void FillDataNew()
        {
            // The parameterless constructor attaches no data service, so this call is what makes a
            // new entry ready for Save or Dispose. Its id stays 0 until Insert supplies one.
            FillCommon(0);
            isNew = true;

            code = String.Empty;
            days = String.Empty;
            appearsAs = String.Empty;
            version = 1;
        }

        private void FillData(Int32 id)
        {
            FillCommon(id);

            // Fill other data from database.
            Refresh();
        }

        /// <summary>
        /// Sets the id and the soft-delete flags, then binds a data service that reads and writes
        /// this object's fields.
        /// </summary>
        private void FillCommon(Int32 id)
        {
            this.id = id;

            // Enable Soft Deletes (the following property can be changed to false if deletes are not needed
            allowDelete = true;
            allowUnDelete = true;

            dataSrv = new ScheduleWorkdayMsSqlSrv(this);
        }

        /// <summary>
        /// Releases only the data service, which is unset if neither FillCommon path ran.
        /// </summary>
        public override void Dispose()
        {
            dataSrv.Dispose();
        }


        // ***********
        //
        // Validation

        protected static ReturnStatus ValidateCode(String value)
        {
            ReturnStatus rs = new ReturnStatus();
            rs.ClassName = "ScheduleWorkday";
            rs.PropertyName = "Code";

            // A code is required and must be exactly one character. An empty value gets the
            // "required" Warning, and "AB" gets "'Code' length (2) is greater than 1 characters."
            if (rs.Status == ReturnStatusIndicator.None &&
                (value == String.Empty))
            {
                rs.Status = ReturnStatusIndicator.Warning;
                rs.ErrorText = "'Code' is a required. No value is entered.";
            }

            // Each rule tests for None first, so only the first failure's message is kept.
            if (rs.Status == ReturnStatusIndicator.None &&
                value.Length > 1)
            {
                rs.Status = ReturnStatusIndicator.Warning;
                rs.ErrorText = "'Code' length (" + value.Length +
                    ") is greater than 1 characters.";
            }

            // The duplicate check always queries the database, even after an earlier rule has
            // failed. It is static, so it opens its own connection from
            // ApplicationConnection.GetConnectionString rather than using an instance connection.
            SqlConnection conn = new SqlConnection(ApplicationConnection.GetConnectionString());
            SqlCommand cmd = new SqlCommand("spS_ScheduleWorkdayExists", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter rtn = cmd.Parameters.Add("RETURN_VALUE", SqlDbType.Int);
            rtn.Direction = ParameterDirection.ReturnValue;

            SqlParameter param;
            param = cmd.Parameters.Add("@Code", SqlDbType.VarChar, 1);
            param.Direction = ParameterDirection.Input;
            param.Value = value;

            conn.Open();
            cmd.ExecuteNonQuery();
            // The procedure's return value is read after execution, and a positive value is taken
            // to mean the code is already present.
            Int32 ret = Convert.ToInt32(cmd.Parameters["RETURN_VALUE"].Value);
            conn.Close();

            // An empty code has already set a Warning, so its message is kept even when ret is
            // positive.
            if (rs.Status == ReturnStatusIndicator.None &&
                ret > 0)
            {
                rs.Status = ReturnStatusIndicator.Warning;
                rs.ErrorText = "The code already exists, please try another code.";
            }


            return rs;
        }
        protected static ReturnStatus ValidateDays(String value)
        {
            ReturnStatus rs = new ReturnStatus();
            rs.ClassName = "ScheduleWorkday";
            rs.PropertyName = "Days";

            // Days is required and may be up to 40 characters long. For example, 41 characters
            // produce the length Warning.
            if (rs.Status == ReturnStatusIndicator.None &&
                (value == String.Empty))
            {
                rs.Status = ReturnStatusIndicator.Warning;
                rs.ErrorText = "'Days' is a required. No value is entered.";
            }

            if (rs.Status == ReturnStatusIndicator.None &&
                value.Length > 40)
            {
                rs.Status = ReturnStatusIndicator.Warning;
                rs.ErrorText = "'Days' length (" + value.Length +
                    ") is greater than 40 characters.";
            }

            return rs;
        }
        protected static ReturnStatus ValidateAppearsAs(String value)
        {
            ReturnStatus rs = new ReturnStatus();
            rs.ClassName = "ScheduleWorkday";
            rs.PropertyName = "AppearsAs";

            // AppearsAs is required and may be up to 8 characters long. For example, a 9-character
            // label produces the length Warning.
            if (rs.Status == ReturnStatusIndicator.None &&
                (value == String.Empty))
            {
                rs.Status = ReturnStatusIndicator.Warning;
                rs.ErrorText = "'AppearsAs' is a required. No value is entered.";
            }

            if (rs.Status == ReturnStatusIndicator.None &&
                value.Length > 8)
            {
                rs.Status = ReturnStatusIndicator.Warning;
                rs.ErrorText = "'AppearsAs' length (" + value.Length +
                    ") is greater than 8 characters.";
            }

            return rs;
        }


        // **********
        //
        // Refresh and Save

        public override ReturnStatus Save()
        {
            // A deleted entry is removed without validation.
            if (isDeleted)
            {
                dataSrv.Delete();
                return returnStatus;
            }

            // Under BypassValidation the status is cleared. Otherwise Validate runs, and any
            // non-None result throws before any write.
            if (appCon.BypassValidation)
                returnStatus.Clear();
            else
                returnStatus = Validate();
            if (returnStatus.Status != ReturnStatusIndicator.None)
                throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);

            // An unchanged entry is not written. A new one takes its id from Insert, and after
            // either write it is reloaded through Refresh.
            if (isChanged)
            {
                if (isNew)
                {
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

        // ********************
        //
        // Common Static Methods

        public static Boolean DoesExist(Int32 idValue)
        {
            return ScheduleWorkdayMsSqlSrv.DoesExist(idValue);
        }

        public override String ToString()
        {
            return id.ToString();
        }

        /// <summary>
        /// Exact, case-sensitive names return the matching field. Any other name falls back to the
        /// id.
        /// </summary>
        public virtual String ToString(String prop)
        {
            if (prop == "ID")
                return id.ToString();
            else if (prop == "Code")
                return code.ToString();
            else if (prop == "Days")
                return days.ToString();
            else if (prop == "AppearsAs")
                return appearsAs.ToString();
            else if (prop == "Version")
                return version.ToString();
            else
                return this.ToString();
        }

    }
}
