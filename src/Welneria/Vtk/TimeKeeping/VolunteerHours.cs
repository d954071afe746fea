/*
 * Represents one volunteer's hours for a station, organization, schedule, benefiting service and
 * day, and adds lookup, validation, save guards and list queries to the inherited record logic.
 * GetVolunteerHoursInstance finds a record by its five foreign keys and date. It loads the one
 * match, returns a new unsaved instance when none matches, or throws when several match. Validate
 * runs the relation check and then the field checks, and returns the first failure. Save calls
 * SaveCheck first and turns any failure into an exception before the base save runs. The static
 * query methods build SQL text from their arguments and run it through ApplicationConnection,
 * returning a DataSet or a NameObjectCollection.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.Globalization;

using Welneria.Vtk.Common;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;
using Welneria.Fennodex.Utility;

namespace Welneria.Vtk.TimeKeeping
{
    /// <summary>
    /// Object Model implementation of the VolunteerHours Entity.
    /// </summary>
    public class VolunteerHours : VolunteerHoursBase
    {
        #region Constructors / Finalizer

        /// <summary>
        /// Passes the five foreign keys and the work date straight to the base constructor;
        /// GetVolunteerHoursInstance uses this constructor for a record it found.
        /// </summary>
        public VolunteerHours(int VolunteerId, int StationId, int OrganizationId, int ScheduleId, int BenefitingServiceId,
                              DateTime DateWorked, ApplicationConnection appCon)
            : base(VolunteerId, StationId, OrganizationId, ScheduleId, BenefitingServiceId, DateWorked, appCon)
        {
        }

        /// <summary>
        /// Private, so new blank records come only through AddRecord.
        /// </summary>
        private VolunteerHours(ApplicationConnection appCon)
            : base(appCon){}

        #endregion

        #region AddRecord

        /// <summary>
        /// Adds a new record to the database and returns an instance of object, with no keys.
        /// </summary>
        public static VolunteerHours AddRecord(int VolunteerId, ApplicationConnection appCon)
        {
            // The instance starts from the connection-only constructor, so it carries no key
            // values until they are set.
            VolunteerHours myVolunteerHours = new VolunteerHours(appCon);
            // FillDataNew runs before VolunteerId is assigned, so the volunteer id set below is
            // not overwritten by it.
            myVolunteerHours.FillDataNew();
            myVolunteerHours.VolunteerId = VolunteerId;
            return myVolunteerHours;
        }

        #endregion

        #region Get

        /// <summary>
        /// Gets an instance of the object, populated with VolunteerHours data. Uses the foreign keys and date instead of the primary key.
        /// </summary>
        public static VolunteerHours GetVolunteerHoursInstance(DataRow dr, DateTime dateWorked, ApplicationConnection appCon)
        {
            // Only the foreign-key columns come from the row; the work date is the dateWorked
            // argument, not a value read from dr. VolunteerId and StationId go through ToString
            // before conversion, while the other three columns are converted directly.
            return GetVolunteerHoursInstance(Convert.ToInt32(dr["VolunteerId"].ToString()), Convert.ToInt32(dr["StationId"].ToString()),
                                             Convert.ToInt32(dr["OrganizationId"]), Convert.ToInt32(dr["ScheduleId"]), Convert.ToInt32(dr["BenefitingServiceId"]), dateWorked, appCon);
        }

        /// <summary>
        /// Gets an instance of the object, populated with VolunteerHours data. Uses the foreign keys and date instead of the primary key.
        /// </summary>
        public static VolunteerHours GetVolunteerHoursInstance(int volunteerId, int stationId, int organizationId, int scheduleId,
                                                               int benefitingServiceId, DateTime dateWorked, ApplicationConnection appCon)
        {
            //Build Query
            string myQuery = "EXEC spS_GetVolunteerHoursInstance " + volunteerId + ", " + stationId + ", " +
                             organizationId + ", " + scheduleId + ", " + benefitingServiceId + ", '" + dateWorked.ToString("d", DateTimeFormatInfo.InvariantInfo) + "'";

            //Execute Query
            SqlDataAdapter da = new SqlDataAdapter(myQuery, appCon.ConnectString);

            //Fill dataset with data from Table
            DataSet ds = new DataSet();
            // Fill opens and closes the connection itself, so the adapter can be disposed at once
            // after the rows are read.
            da.Fill(ds, "VolunteerHours");
            da.Dispose();

            //Execute VolunteerHours constructor based on count of dataset.
            VolunteerHours myVolunteerHours;
            // Exactly one match loads the existing record by the keys stored in that row; the
            // row's FK columns and DateWorked replace the arguments.
            if (ds.Tables["VolunteerHours"].Rows.Count == 1)
            {
                int myVolunteerFK = Convert.ToInt32(ds.Tables["VolunteerHours"].Rows[0]["VolunteerFK"]);
                int myStationFK = Convert.ToInt32(ds.Tables["VolunteerHours"].Rows[0]["StationFK"]);
                int myOrganizationFK = Convert.ToInt32(ds.Tables["VolunteerHours"].Rows[0]["OrganizationFK"]);
                int myScheduleFK = Convert.ToInt32(ds.Tables["VolunteerHours"].Rows[0]["ScheduleFK"]);
                int myBenefitingServiceFK = Convert.ToInt32(ds.Tables["VolunteerHours"].Rows[0]["BenefitingServiceFK"]);
                // The direct cast needs DateWorked to come back as a non-null SQL date or
                // datetime; a DBNull here throws InvalidCastException.
                DateTime myDateWorked = (DateTime)ds.Tables["VolunteerHours"].Rows[0]["DateWorked"];

                // The date from the row is used, so a stored time of day is kept instead of the
                // caller's value.
                myVolunteerHours = new VolunteerHours(myVolunteerFK, myStationFK, myOrganizationFK, myScheduleFK, myBenefitingServiceFK, myDateWorked, appCon);
            }
            else if (ds.Tables["VolunteerHours"].Rows.Count == 0)
            {
                // With no match, the caller still gets an instance carrying every key and the
                // date. Nothing is written until Save, so a later save creates the record.
                myVolunteerHours = VolunteerHours.AddRecord(Convert.ToInt32(volunteerId), appCon);
                myVolunteerHours.VolunteerId = volunteerId;
                myVolunteerHours.StationId = stationId;
                myVolunteerHours.OrganizationId = organizationId;
                myVolunteerHours.ScheduleId = scheduleId;
                myVolunteerHours.BenefitingServiceId = benefitingServiceId;
                myVolunteerHours.DateWorked = dateWorked;
            }
            else
            {
                // Two or more rows for one key-and-date combination are treated as a data error,
                // and the message lists every key so the duplicate can be found.
                string myMessage = "More than one VolunteerHours entry already exists: \r\n VolunteerId: " + volunteerId.ToString() + "\r\n StationId: " +
                                    stationId.ToString() + "\r\n OrganizationId: " + organizationId.ToString() + "\r\n ScheduleId: " + scheduleId.ToString() +
                                    "\r\n BenefitingServiceId: " + benefitingServiceId.ToString() + "\r\n DateWorked: " + dateWorked.ToString("d", DateTimeFormatInfo.InvariantInfo) + "\r\n";
                throw new Exception(myMessage);
            }

            return myVolunteerHours;
        }
        #endregion

        #region Validate

        public override ReturnStatus Validate()
        {
            // returnStatus is the inherited field; clearing it lets each check below start from a
            // passing state and replace the field only while everything so far has passed.
            returnStatus.Clear();

            // The relation check comes first, so a record that breaks a station rule reports that
            // before any single-field error.
            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateRelations();

            // Each following check runs only if all earlier ones succeeded, so at most one failure
            // is reported, in the order shown.
            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateVolunteerId(this.VolunteerId, this.appCon);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateStationId(this.StationId, this.appCon);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateOrganizationId(this.OrganizationId, this.appCon);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateScheduleId(this.ScheduleId, this.appCon);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateBenefitingServiceId(this.BenefitingServiceId, this.appCon);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateDateWorked(this.DateWorked);

            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = ValidateHoursWorked(this.HoursWorked);

            return returnStatus;
        }

        /// <summary>
        /// Checks the organization first and then the benefiting service, stopping at the first
        /// failure. If nothing fails, it returns the status it created, with only ClassName and
        /// PropertyName set.
        /// </summary>
        public ReturnStatus ValidateRelations()
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "VolunteerHour";
            returnStatus.PropertyName = "[Relations Check]";

            // Builds the related organization from the inherited organizationId; what it loads
            // comes from Organization's own constructor.
            Organization myOrganization = new Organization(base.organizationId, base.appCon);
            // An inactive organization fails before its scope is checked.
            if(myOrganization.IsInactive)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "Only active organizations are allowed. (Organization: " + myOrganization.OrganizationName +
                                        " (ID: " + base.organizationId.ToString() + ") is inactive)";
                return returnStatus;
            }
            else if(myOrganization.Scope == "L" && myOrganization.StationId != base.StationId)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "Current station is not associated with the local organization code entered." +
                                        "\r\n (Invalid Code / StationId: " + myOrganization.Code + " / " + base.StationId + ")";
                return returnStatus;
            }

            Service myService = new Service(base.benefitingServiceId, base.appCon);
            // The service follows the same rule as the organization: with Scope "L", its StationId
            // must equal this record's StationId.
            if (myService.Scope == "L" && myService.StationId != base.StationId)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "Current station is not associated with the local service code entered." +
                                        "\r\n (Invalid Code / StationId: " + myService.Code + " / " + base.StationId + ")";
                return returnStatus;
            }

            return returnStatus;
        }

        /// <summary>
        /// These five static methods only forward to the base rule of the same name, so callers of
        /// this class and of the base get the same result.
        /// </summary>
        public static ReturnStatus ValidateVolunteerId(int value, ApplicationConnection appCon)
        {
            ReturnStatus returnStatus = VolunteerHoursBase.ValidateVolunteerId(value, appCon);
            return returnStatus;
        }

        public static ReturnStatus ValidateStationId(int value, ApplicationConnection appCon)
        {
            ReturnStatus returnStatus = VolunteerHoursBase.ValidateStationId(value, appCon);
            return returnStatus;
        }

        public static ReturnStatus ValidateOrganizationId(int value, ApplicationConnection appCon)
        {
            ReturnStatus returnStatus = VolunteerHoursBase.ValidateOrganizationId(value, appCon);
            return returnStatus;
        }

        public static ReturnStatus ValidateScheduleId(int value, ApplicationConnection appCon)
        {
            ReturnStatus returnStatus = VolunteerHoursBase.ValidateScheduleId(value, appCon);
            return returnStatus;
        }

        public static ReturnStatus ValidateBenefitingServiceId(int value, ApplicationConnection appCon)
        {
            ReturnStatus returnStatus = VolunteerHoursBase.ValidateBenefitingServiceId(value, appCon);
            return returnStatus;
        }

        /// <summary>
        /// Runs the base date rule first and adds the future-date test only if that rule passed, so
        /// a base failure keeps its own message.
        /// </summary>
        public static ReturnStatus ValidateDateWorked(DateTime value)
        {
            ReturnStatus returnStatus = VolunteerHoursBase.ValidateDateWorked(value);

            // Comparing value.Date with the local machine's Today lets any time on today's date
            // pass, while any moment of tomorrow or later fails.
            if (returnStatus.Status == ReturnStatusIndicator.Success && value.Date > System.DateTime.Today)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'DateWorked' can not be greater than today's date.";
            }
            return returnStatus;
        }

        /// <summary>
        /// The base rule handles the other limits on HoursWorked; this adds an upper bound of 12.
        /// </summary>
        public static ReturnStatus ValidateHoursWorked(int value)
        {
            ReturnStatus returnStatus = VolunteerHoursBase.ValidateHoursWorked(value);

            // 12 passes and 13 fails. The check runs only when the base rule succeeded.
            if (returnStatus.Status == ReturnStatusIndicator.Success && value > 12)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "'HoursWorked cannot be greater than 12. (Entered Value: " + value + ")";
            }
            return returnStatus;
        }
        #endregion

        #region Save

        /// <summary>
        /// A failed SaveCheck never comes back as a returned status; it becomes a
        /// WelneriaValidationException carrying the error text, class name and property name, and
        /// base.Save is not reached.
        /// </summary>
        public override ReturnStatus Save()
        {
            ReturnStatus checkStatus = this.SaveCheck();
            if (checkStatus.Status != ReturnStatusIndicator.Success)
                throw new WelneriaValidationException(checkStatus.ErrorText, checkStatus.ClassName, checkStatus.PropertyName);

            return base.Save();
        }

        /// <summary>
        /// Applies the save rules in order: a closed record is refused first, then a duplicate
        /// combination for the day.
        /// </summary>
        public ReturnStatus SaveCheck()
        {
            ReturnStatus returnStatus = new ReturnStatus();
            returnStatus.ClassName = "VolunteerHours";
            returnStatus.PropertyName = "RecordStatus";

            // A RecordStatus of "C" blocks every save, and the error text names both updates and
            // deletes.
            if (this.RecordStatus == "C")
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "Updates and deletes are not allowed for an VolunteerHours entry with a 'Record Status' of 'Closed'.";
            }

            // Returning here keeps a closed record from running the count query below.
            if (returnStatus.Status != ReturnStatusIndicator.Success)
                return returnStatus;

            // The count is read from the database for this record's keys and date. A count of 1
            // passes, and 2 or more fails.
            if (this.GetCombinationCodePerDayCount(appCon) > 1)
            {
                returnStatus.Status = ReturnStatusIndicator.Failure;
                returnStatus.ErrorText = "Only one entry for a combinationCode per day is Allowed";
            }

            return returnStatus;
        }

        private int GetCombinationCodePerDayCount(ApplicationConnection appCon)
        {
            // Argument order for this procedure is volunteer, station, organization, benefiting
            // service, then schedule. This differs from spS_GetVolunteerHoursInstance, which takes
            // schedule before service, so keep each call matched to its own procedure. The "/" in
            // the custom date format is the current culture's date separator, not a fixed slash.
            string    strSQL = "EXEC spS_GetCombinationCodePerDayCount " + this.volunteerId +
                ", " +      this.StationId  + 
                ", " +      this.organizationId +                
                ", " +      this.benefitingServiceId + 
                ", " +      this.scheduleId +
                ", '" +     this.dateWorked.ToString("MM/dd/yyyy") + "'";

            SqlConnection conn = new SqlConnection(appCon.ConnectString);
            SqlCommand cmd = new SqlCommand(strSQL, conn);
            cmd.Connection.Open();
            // The unboxing cast needs the procedure's scalar to be a SQL int; a NULL or another
            // numeric type throws InvalidCastException.
            int iReturnValue = (int)cmd.ExecuteScalar();
            // The connection is opened and closed around the single scalar call, then the command
            // and connection are disposed.
            cmd.Connection.Close();

            cmd.Dispose();
            conn.Dispose();

            return iReturnValue;
        }

        #endregion

        #region QuickList

        /// <summary>
        /// includeClosedRecords is sent as the quoted text "True" or "False". The date uses
        /// ToShortDateString, which follows the current culture, unlike the invariant "d" format
        /// used elsewhere here.
        /// </summary>
        public static DataSet GetQuickList(int volId, int stnId, int orgId, int schId, int svcId, DateTime dateWorked, bool includeClosedRecords)
        {
            string strSQL = "EXEC spS_GetQuickList " + volId.ToString() +
                ", " + stnId.ToString() +
                ", " + orgId.ToString() +
                ", " + schId.ToString() +
                ", " + svcId.ToString() +
                ", '" + dateWorked.ToShortDateString() +
                "', '" + includeClosedRecords.ToString() + "'";

            // Runs through the static ApplicationConnection.ExecuteQuery, with no instance
            // connection passed in.
            DataSet dsVolunteerHours = ApplicationConnection.ExecuteQuery(strSQL, "VolunteerHourList");
            return dsVolunteerHours;
        }


        /// <summary>
        /// Leaves closed records out by passing false.
        /// </summary>
        public static DataSet GetQuickList(int volId, int stnId, int orgId, int schId, int svcId, DateTime dateWorked)
        {
            return GetQuickList(volId, stnId, orgId, schId, svcId, dateWorked, false);
        }
        

        /// <summary>
        /// Leaves closed records out by passing false.
        /// </summary>
        public static DataSet GetVolunteersMonthlyQuickList(int volId, int stationId, int month, int year)
        {
            return GetVolunteersMonthlyQuickList(volId, stationId, month, year, false);
        }

        public static DataSet GetVolunteersMonthlyQuickList(int volId, int stationId, int month, int year, bool includeClosedRecords)
        {
            // The range covers the whole calendar month. For month 2 of a leap year, startDate is
            // the 1st and endDate is the 29th. For month 12, AddMonths moves to January 1 of the
            // next year and AddDays(-1) steps back to December 31. A month outside 1 to 12 throws
            // ArgumentOutOfRangeException.
            DateTime startDate = new DateTime(year, month, 1);
            DateTime endDate = startDate.AddMonths(1).AddDays(-1);

            // The procedure is called without EXEC, which T-SQL accepts when the call is the first
            // statement of the batch.
            string strSQL = "spS_GetVolunteersMonthlyQuickList " + volId.ToString() +
                ", " + stationId.ToString() +
                ", '" + startDate.ToString("d", DateTimeFormatInfo.InvariantInfo) +
                "', '" + endDate.ToString("d", DateTimeFormatInfo.InvariantInfo) + 
                "', '" + includeClosedRecords.ToString() + "'";

            return ApplicationConnection.ExecuteQuery(strSQL, "VolunteerHourListMonthly");
        }

        /// <summary>
        /// Uses the same month range and arguments as GetVolunteersMonthlyQuickList but calls a
        /// different procedure and returns a NameObjectCollection from ExecuteReader.
        /// </summary>
        public static NameObjectCollection GetVolunteersDRMonthlyQuickList(int volId, int stationId, int month, int year, bool includeClosedRecords)
        {
            DateTime startDate = new DateTime(year, month, 1);
            DateTime endDate = startDate.AddMonths(1).AddDays(-1);
            // The command gets text and type here, and no connection is set on it before it is
            // handed to ApplicationConnection.ExecuteReader.
            SqlCommand cmd = new SqlCommand();

            string strSQL = "spS_GetVolunteersDRMonthlyQuickList " + volId.ToString() +
                ", " + stationId.ToString() +
                ", '" + startDate.ToString("d", DateTimeFormatInfo.InvariantInfo) +
                "', '" + endDate.ToString("d", DateTimeFormatInfo.InvariantInfo) +
                "', '" + includeClosedRecords.ToString() + "'";

            cmd.CommandText = strSQL;
            cmd.CommandType = CommandType.Text;
            return ApplicationConnection.ExecuteReader(cmd);
        }
 
        
        public static DataSet GetQuickListForStationForDate(int stationId, DateTime workDay)
        {
            return GetQuickListForStationForDate(stationId, workDay, false);
        }

        /// <summary>
        /// Sends the station, the invariant short date (month first) and the closed-records flag as
        /// "True" or "False" to the daily list procedure.
        /// </summary>
        public static DataSet GetQuickListForStationForDate(int stationId, DateTime workDay, bool includeClosedRecords)
        {
            string strSQL = "spS_GetQuickListForStationForDate " + stationId.ToString() +
                ", '" + workDay.ToString("d", DateTimeFormatInfo.InvariantInfo) +
                "', '" + includeClosedRecords.ToString() + "'";

            return ApplicationConnection.ExecuteQuery(strSQL, "VolunteerHourListDaily");
        }

        /// <summary>
        /// Returns the record id plus one column chosen by sOption: hours worked, organization
        /// name, service name or volunteer display name. The three name options add an inner join
        /// to the related table. Every option leaves out closed records.
        /// </summary>
        public static NameObjectCollection GetQuickDRSortListForStationForDate(int stationId, DateTime workDay, string sFilter, string sOrderBy, string sOption)
        {
            SqlCommand cmd = new SqlCommand();
            string sSql = "Select VH.id ID ";
            switch (sOption)
            {
                case "HoursWorked":
                    sSql += ", VH.HoursWorked HoursWorked " +
                        " FROM " + VolunteerHoursMsSqlSrv.tableName + " VH " +
                        " WHERE VH.StationFK = '" + stationId + "' " +
                        " AND VH.DateWorked = '" + workDay.ToString("d", DateTimeFormatInfo.InvariantInfo) + "' ";
                    sSql += " AND (VH.RecordStatus <> 'C') ";
                    break;
                case "OrganizationName":
                    sSql += ", ORG.OrganizationName OrganizationName " +
                        " FROM " + VolunteerHoursMsSqlSrv.tableName + " VH " +
                        " INNER JOIN " + OrganizationMsSqlSrv.tableName + " ORG " +
                        " ON ORG.Id = VH.OrganizationFK" +
                        " WHERE VH.StationFK = '" + stationId + "' " +
                        " AND VH.DateWorked = '" + workDay.ToString("d", DateTimeFormatInfo.InvariantInfo) + "' ";
                    sSql += " AND (VH.RecordStatus <> 'C') ";
                    break;
                case "ServiceName":
                    sSql += ", SRV.ServiceName ServiceName " +
                        " FROM " + VolunteerHoursMsSqlSrv.tableName + " VH " +
                        " INNER JOIN " + ServiceMsSqlSrv.tableName + " SRV " +
                        " ON SRV.Id = VH.BenefitingServiceFK" +
                        " WHERE VH.StationFK = '" + stationId + "' " +
                        " AND VH.DateWorked = '" + workDay.ToString("d", DateTimeFormatInfo.InvariantInfo) + "' ";
                    sSql += " AND (VH.RecordStatus <> 'C') ";
                    break;
                case "VolunteerDisplayName":
                    sSql += ", VRS.FullNameForReports VolunteerDisplayName " +
                        " FROM " + VolunteerHoursMsSqlSrv.tableName + " VH " +
                        " INNER JOIN " + VolunteerMsSqlSrv.tableName + " VRS " +
                        "ON VRS.Id = VH.VolunteerFK" +
                        " WHERE VH.StationFK = '" + stationId + "' " +
                        " AND VH.DateWorked = '" + workDay.ToString("d", DateTimeFormatInfo.InvariantInfo) + "' ";
                    sSql += " AND (VH.RecordStatus <> 'C') ";
                    break;
            }

            // sFilter is appended after AND exactly as given, so it must be a complete SQL
            // condition.
            if (sFilter != string.Empty)
                sSql += " AND " + sFilter;

            // sOrderBy is appended with no separator or keyword, so the caller supplies a leading
            // space and the ORDER BY clause itself.
            if (sOrderBy != string.Empty)
                sSql += sOrderBy;

            cmd.CommandText = sSql;
            cmd.CommandType = CommandType.Text;
            return ApplicationConnection.ExecuteReader(cmd);
        }

        /// <summary>
        /// Returns at most 10 rows for the station and day. The inner joins drop any hours row
        /// whose volunteer, organization or service has no matching row.
        /// </summary>
        public static NameObjectCollection GetQuickDRListForStationForDate(int stationId, DateTime workDay, bool includeClosedRecords, string sFilter, string sOrderBy)
        {
            SqlCommand cmd = new SqlCommand();
            string sSql = "Select TOP 10 VH.id ID, " +
                " VH.DateWorked DateWorked, " +
                " VH.HoursWorked HoursWorked, " +
                " VH.OrganizationFK OrganizationId, " +
                " VH.BenefitingServiceFK BenefitingServiceId, " +
                " VH.RecordStatus RecordStatus, " +
                " ORG.OrganizationName OrganizationName, " +
                " SRV.ServiceName ServiceName, " +
                " VRS.FullNameForReports VolunteerDisplayName, " +
                " VRS.Id VolunteerId " +
                " FROM " + VolunteerHoursMsSqlSrv.tableName + " VH " +
                " INNER JOIN " + VolunteerMsSqlSrv.tableName + " VRS" +
                " ON VRS.Id = VH.VolunteerFK" +
                " INNER JOIN " + OrganizationMsSqlSrv.tableName + " ORG " +
                " ON ORG.Id = VH.OrganizationFK" +
                " INNER JOIN " + ServiceMsSqlSrv.tableName + " SRV " +
                " ON SRV.Id = VH.BenefitingServiceFK" +
                " WHERE VH.StationFK = '" + stationId + "' " +
                " AND VH.DateWorked = '" + workDay.ToString("d", DateTimeFormatInfo.InvariantInfo) + "' ";

            // Closed records are left out unless the caller asks for them.
            if (!includeClosedRecords)
                sSql += " AND (VH.RecordStatus <> 'C') ";

            if (sFilter != string.Empty)
                sSql += " AND " + sFilter;

            // As in the sort list, sOrderBy must start with a space and contain its own ORDER BY.
            // When it is given, TOP 10 takes the first ten rows in that order.
            if (sOrderBy != string.Empty)
                sSql += sOrderBy;

            cmd.CommandText = sSql;
            cmd.CommandType = CommandType.Text;
            return ApplicationConnection.ExecuteReader(cmd);
        }

        public static DataSet GetQuickListForGamesByDate(DateTime WorkDay, string GameTypeCode)
        {
            // A null GameTypeCode becomes empty text, and single quotes are doubled so the value
            // stays inside its SQL string literal.
            string[] strSQL = {"spS_VolunteerHours_GetQuickListForGamesByDate '", WorkDay.ToShortDateString(), "', '", (GameTypeCode ?? string.Empty).Replace("'", "''"), "'"};
            return ApplicationConnection.ExecuteQuery(String.Concat(strSQL), "GetQuickListForGamesByDate");
        }

        public static DataSet GetQuickListForGamesByVolunteer(int VolunteerId, DateTime BeginDate, DateTime EndDate, string GameTypeCode)
        {

            // Begin and end dates use the current culture's short date format, and the game type
            // code is quoted the same way as in GetQuickListForGamesByDate.
            string[] strSQL = { 
                "spS_VolunteerHours_GetQuickListForGamesByVolunteer ", VolunteerId.ToString(), ", '", BeginDate.ToShortDateString(), "', '", EndDate.ToShortDateString(), 
                "', '", (GameTypeCode ?? string.Empty).Replace("'", "''"), "'" };
            return ApplicationConnection.ExecuteQuery(String.Concat(strSQL), "GetQuickListForGamesByVolunteer");
        }

        #endregion

        public static DataSet GetQuickListDataForVS01Report(int FiscalYear, int Months)
        {
            // The fiscal year and month count are sent as plain numbers; ExecuteQueryTimeout runs
            // the call instead of ExecuteQuery.
            StringBuilder sqlCmd = new StringBuilder("spQN_VtkServicesRSOccHours_VS01_excel_report " + FiscalYear.ToString() + ", " + Months.ToString());
            return ApplicationConnection.ExecuteQueryTimeout(sqlCmd.ToString(), "GetQuickListDataForVS01Report");
        }
        
        public static DataSet GetQuickListDataForVolByOrgReport(string orglist, DateTime begindate, DateTime enddate)
        {
            // The first procedure argument is the fixed text '^'. orglist is passed as one quoted
            // string with its single quotes doubled, and a null list becomes empty text.
            string[] strSQL = {
                "spQN_VtkVolunteersByOrganization '^', '", (orglist ?? string.Empty).Replace("'", "''"), "', '", begindate.ToShortDateString(), "', '", 
                enddate.ToShortDateString(), "'" };
            StringBuilder sqlCmd = new StringBuilder(String.Concat(strSQL));
            return ApplicationConnection.ExecuteQueryTimeout(sqlCmd.ToString(), "GetQuickListDataForVolByOrgReport");
        }

        /// <summary>
        /// Lets code in the same assembly set the inherited version field directly, without going
        /// through any base property.
        /// </summary>
        internal void SetVersion(int version)
        {
            this.version = version;
        }

    }
}
