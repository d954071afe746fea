/*
 * Maps one row of the VtkVoluntaryServices table to a ServicesBase object and back, by reading the
 * row through a data adapter and writing changes through generated insert, update and delete
 * stored-procedure wrappers. GetIdData loads the row and keeps the DataSet and row position
 * through SetDataSetInfo, and Populate copies those column values into the owner's fields. Update
 * later compares the owner against that same kept row, so Update needs a prior load. SQL NULL is
 * held in the object as a sentinel: string.Empty, int.MinValue, decimal.MinValue,
 * DateTime.MinValue or false. The write paths turn those sentinels back into unset parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
    /// <summary>
    /// MS Sql Server Data Access Class for the Services Class
    ///
    /// </summary>
    public class ServicesMsSqlSrv : MsSqlDataSrv, IDataSrv
    {
        /// <summary>
        /// The key column is InstitutionFK, so the record's ID is also its institution reference;
        /// Insert, Delete, DoesExist and the select string all use this column.
        /// </summary>
        public const string  idField = "InstitutionFK";
        public const string  serviceTitleField = "ServiceTitle";
        public const string  mailStopField = "MailStop";
        public const string  typeIdField = "TypeFK";
        public const string  isOwnVAVSCommitteeField = "IsOwnVAVSCommittee";
        public const string  primaryPhoneField = "PrimaryPhone";
        public const string  secondaryPhoneField = "SecondaryPhone";
        public const string  faxNumberField = "FaxNumber";
        public const string  operatingCostsField = "OperatingCosts";
        public const string  staffCostsField = "StaffCosts";
        public const string  lastUpdatedField = "LastUpdated";
        /// <summary>
        /// The version column is passed on every insert, update and delete, and Populate reads it
        /// back into the owner.
        /// </summary>
        public const string  versionField = "Ver";
        public const string  chiefManagerField = "ChiefManager";

        /// <summary>
        /// The owning entity, whose fields this class reads and writes directly; every method here
        /// depends on it being set by the constructor.
        /// </summary>
        private ServicesBase vsrvObj;
        /// <summary>
        /// A public static field rather than a constant, so GetIdSelectString, DoesExist and
        /// Initialize all use whatever value it holds at call time.
        /// </summary>
        public static string tableName = "VtkVoluntaryServices";

        // Constructors
        public ServicesMsSqlSrv(ServicesBase vsrvObj) { this.Initialize(vsrvObj); }

        /// <summary>
        /// Copies the owner's connection into the inherited appCon, which the transaction helpers
        /// and GetIdData's connection string read later.
        /// </summary>
        private void Initialize(ServicesBase vsrvObj)
        {
            this.vsrvObj = vsrvObj;
            this.appCon = vsrvObj.AppCon;
            this.databaseTableName = tableName;
        }

        /// <summary>
        /// Gets Services record by the Id (primary key)
        ///
        /// </summary>
        public void GetIdData()
        {
            // Clean runs first, so any data set kept from an earlier load is cleared before the
            // new one is fetched.
            this.Clean();

            string tableName = ServicesMsSqlSrv.tableName;
            SqlDataAdapter da;
            DataSet ds;

            // Get data
            da = new SqlDataAdapter(ServicesMsSqlSrv.GetIdSelectString(this.vsrvObj.ID), appCon.ConnectString);
            ds = new DataSet();
            // Fill names the result table after tableName, and Populate later looks the table up
            // by that same name through dsRecTableName.
            da.Fill(ds, tableName);
            da.Dispose();

            // Exactly one row must come back; zero rows for an unknown ID, or more than one, both
            // end in the exception below.
            if (ds.Tables[0].Rows.Count == 1)
            {
                // Set Data Info
                this.SetDataSetInfo(ds, tableName, 0);
            }
            else
            {
                // No data set info is recorded on this path, so Populate and Update cannot run for
                // this owner after the throw.
                throw new Exception("Cannot create Services instance. Invalid ID: " + this.vsrvObj.ID);
            }
        }

        /// <summary>
        /// Extracts values from a datarow and populates the Services Class
        ///
        /// </summary>
        public void Populate()
        { this.Populate(this.dsRec.Tables[this.dsRecTableName].Rows[this.dsRecTableRow]); }

        /// <summary>
        /// Extracts values from a datarow and populates the Services Class
        ///
        /// </summary>
        /// <param name="dr">DataRow with proper fields</param>
        public void Populate(DataRow dr)
        {
            // Each column follows the same rule: a non-null value is cast to the field's type, and
            // a NULL becomes that type's sentinel. For example, a NULL MailStop gives string.Empty
            // and a NULL TypeFK gives int.MinValue.
            if (!dr.IsNull(idField))
                this.vsrvObj.id = (int)dr[idField];
            else
                this.vsrvObj.id = int.MinValue;

            if (!dr.IsNull(serviceTitleField))
                this.vsrvObj.serviceTitle = (string)dr[serviceTitleField];
            else
                this.vsrvObj.serviceTitle = string.Empty;

            if (!dr.IsNull(mailStopField))
                this.vsrvObj.mailStop = (string)dr[mailStopField];
            else
                this.vsrvObj.mailStop = string.Empty;

            if (!dr.IsNull(typeIdField))
                this.vsrvObj.typeId = (int)dr[typeIdField];
            else
                this.vsrvObj.typeId = int.MinValue;

            // NULL and false both become false here, so the object cannot tell a NULL flag from a
            // false one; IsSettingValueToNull depends on this.
            if (!dr.IsNull(isOwnVAVSCommitteeField))
                this.vsrvObj.isOwnVAVSCommittee = (bool)dr[isOwnVAVSCommitteeField];
            else
                this.vsrvObj.isOwnVAVSCommittee = false;

            if (!dr.IsNull(primaryPhoneField))
                this.vsrvObj.primaryPhone = (string)dr[primaryPhoneField];
            else
                this.vsrvObj.primaryPhone = string.Empty;

            if (!dr.IsNull(secondaryPhoneField))
                this.vsrvObj.secondaryPhone = (string)dr[secondaryPhoneField];
            else
                this.vsrvObj.secondaryPhone = string.Empty;

            if (!dr.IsNull(faxNumberField))
                this.vsrvObj.faxNumber = (string)dr[faxNumberField];
            else
                this.vsrvObj.faxNumber = string.Empty;

            // Both cost columns are read as decimal, so the casts need the column to hold a
            // decimal value; a NULL becomes decimal.MinValue.
            if (!dr.IsNull(operatingCostsField))
                this.vsrvObj.operatingCosts = (decimal)dr[operatingCostsField];
            else
                this.vsrvObj.operatingCosts = decimal.MinValue;

            if (!dr.IsNull(staffCostsField))
                this.vsrvObj.staffCosts = (decimal)dr[staffCostsField];
            else
                this.vsrvObj.staffCosts = decimal.MinValue;

            if (!dr.IsNull(lastUpdatedField))
                this.vsrvObj.lastUpdated = (DateTime)dr[lastUpdatedField];
            else
                this.vsrvObj.lastUpdated = DateTime.MinValue;

            // A NULL version becomes int.MinValue, which IsSettingValueToNull treats like any
            // other cleared field.
            if (!dr.IsNull(versionField))
                this.vsrvObj.version = (int)dr[versionField];
            else
                this.vsrvObj.version = int.MinValue;

            if (!dr.IsNull(chiefManagerField))
                this.vsrvObj.chiefManager = (string)dr[chiefManagerField];
            else
                this.vsrvObj.chiefManager = string.Empty;

        }

        /// <summary>
        /// Sets the dataset information so the class knows how to behave.
        ///
        /// </summary>
        /// <param name="ds">Dataset</param>
        /// <param name="tableName">Table Name</param>
        /// <param name="tableRow">Table Row</param>
        public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
        {
            // These three values locate the row that Populate reads and that Update compares
            // against, so they must describe the row last loaded.
            this.dsRec = ds;
            this.dsRecTableName = tableName;
            this.dsRecTableRow = tableRow;
        }

        /// <summary>
        /// Disposing only clears the kept data through Clean; the owner object is left alone.
        /// </summary>
        public override void Dispose() { this.Clean(); }

        /// <summary>
        /// Inserts Services record info into the table
        ///
        /// </summary>
        public int Insert()
        {
            // The transaction starts before its transaction and connection are read from appCon,
            // so the parameters carry what DoBeginTransaction has just set up.
            Parameters.spI_VtkVoluntaryServices spParam = new Parameters.spI_VtkVoluntaryServices();
            this.DoBeginTransaction();
            spParam.SqlTransaction = (SqlTransaction)this.appCon.Transaction;
            spParam.SqlConnection = (SqlConnection)this.appCon.TransactionConnection;

            // The key, title and version are always passed; every other value is passed only when
            // it is not its sentinel, so a sentinel is left unset.
            spParam._InstitutionFK = vsrvObj.id;
            spParam._ServiceTitle = vsrvObj.serviceTitle;
            spParam._Ver = vsrvObj.version;
            if (vsrvObj.mailStop != string.Empty)
                spParam._MailStop = vsrvObj.mailStop;
            if (vsrvObj.typeId != int.MinValue)
                spParam._TypeFK = vsrvObj.typeId;
            // The flag is passed only when true, so false and NULL reach the procedure the same
            // way.
            if (vsrvObj.isOwnVAVSCommittee)
                spParam._IsOwnVAVSCommittee = vsrvObj.isOwnVAVSCommittee;
            if (vsrvObj.primaryPhone != string.Empty)
                spParam._PrimaryPhone = vsrvObj.primaryPhone;
            if (vsrvObj.secondaryPhone != string.Empty)
                spParam._SecondaryPhone = vsrvObj.secondaryPhone;
            if (vsrvObj.faxNumber != string.Empty)
                spParam._FaxNumber = vsrvObj.faxNumber;
            if (vsrvObj.operatingCosts != decimal.MinValue)
                spParam._OperatingCosts = vsrvObj.operatingCosts;
            if (vsrvObj.staffCosts != decimal.MinValue)
                spParam._StaffCosts = vsrvObj.staffCosts;
            // A missing last-updated value is stamped with the local DateTime.Now at insert; a
            // value already set is kept as it is.
            if (vsrvObj.lastUpdated == DateTime.MinValue)
                spParam._LastUpdated = DateTime.Now;
            else
                spParam._LastUpdated = vsrvObj.lastUpdated;
            if (vsrvObj.chiefManager != string.Empty)
                spParam._ChiefManager = vsrvObj.chiefManager;

            StoredProcedures.spI_VtkVoluntaryServices command = new StoredProcedures.spI_VtkVoluntaryServices();
            // On success the ID is taken from the procedure's InstitutionFK output, but only when
            // both it and the return value are non-null; otherwise the ID passed in stays.
            if (command.Execute(ref spParam))
            {
                // Set the ID right afterwards
                if (spParam._RETURN_VALUE != null && spParam._InstitutionFK != null)
                    this.vsrvObj.id = (int)spParam._InstitutionFK;
                this.DoCommitTransaction();
            }
            else
            {
                // The rollback comes before ErrorHandler, so the transaction is closed whatever
                // the handler then does.
                this.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("Services", "Insert", spParam);
            }

            spParam.Dispose();
            command.Dispose();
            // Returns the owner's ID, which ServiceStaffBase-style callers store as their own id
            // after an insert.
            return this.vsrvObj.id;
        }
        /// <summary>
        /// Updates Services record info
        ///
        /// </summary>
        public void Update()
        {
            // Reads the row kept by the last load, so Update throws if GetIdData or SetDataSetInfo
            // never ran for this owner.
            DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
            Parameters.spU_VtkVoluntaryServices spParam = new Parameters.spU_VtkVoluntaryServices();

            // Checks to see if anything in this entity was changed
            if (vsrvObj.IsChanged && !vsrvObj.IsNew)
            {
                // If a field was cleared to its sentinel while the stored row still holds a value,
                // every parameter is rebuilt from the object and _ConsiderNull is set. Example:
                // the stored FaxNumber is non-null and the object's faxNumber is string.Empty, so
                // SetAllProperties runs and leaves _FaxNumber unset.
                if (IsSettingValueToNull(dr))
                {
                    this.SetAllProperties(spParam, dr);
                    spParam._ConsiderNull = true;
                }
                else
                {
                    // With no cleared fields, only values that differ from the stored row are
                    // sent, along with the key, title and version.
                    spParam._ConsiderNull = false;
                    this.SetChangedProperties(spParam, dr);
                }
            }
            // The transaction is opened only after the parameters are built, so reading the kept
            // row happens outside the transaction.
            DoBeginTransaction();
            spParam.SqlTransaction = (SqlTransaction)this.appCon.Transaction;
            spParam.SqlConnection = (SqlConnection)this.appCon.TransactionConnection;
            StoredProcedures.spU_VtkVoluntaryServices command = new StoredProcedures.spU_VtkVoluntaryServices();
            // Commit or rollback follows the wrapper's boolean result, in the same pattern as
            // Insert and Delete.
            if (command.Execute(ref spParam))
                DoCommitTransaction();
            else
            {
                DoRollbackTransaction();
                ErrorHandle.ErrorHandler("Services", "Update", spParam);
            }

            spParam.Dispose();
            command.Dispose();
        }
        /// <summary>
        /// Checks to see if before Update if any field in the class changed to the Nullables.MinValue or empty/null
        ///
        /// </summary>
        /// <param name="dr">DataRow</param>
        private bool IsSettingValueToNull(DataRow dr)
        {

            // Checks serviceTitle
            if (vsrvObj.serviceTitle == string.Empty)
                if (!dr.IsNull(serviceTitleField))
                    return true;

            // Checks mailStop
            if (vsrvObj.mailStop == string.Empty)
                if (!dr.IsNull(mailStopField))
                    return true;

            // Checks typeId
            if (vsrvObj.typeId == int.MinValue)
                if (!dr.IsNull(typeIdField))
                    return true;

            // Checks isOwnVAVSCommittee
            if (vsrvObj.isOwnVAVSCommittee == false)
                if (!dr.IsNull(isOwnVAVSCommitteeField))
                    return true;

            // Checks primaryPhone
            if (vsrvObj.primaryPhone == string.Empty)
                if (!dr.IsNull(primaryPhoneField))
                    return true;

            // Checks secondaryPhone
            if (vsrvObj.secondaryPhone == string.Empty)
                if (!dr.IsNull(secondaryPhoneField))
                    return true;

            // Checks faxNumber
            if (vsrvObj.faxNumber == string.Empty)
                if (!dr.IsNull(faxNumberField))
                    return true;

            // Checks operatingCosts
            if (vsrvObj.operatingCosts == decimal.MinValue)
                if (!dr.IsNull(operatingCostsField))
                    return true;

            // Checks staffCosts
            if (vsrvObj.staffCosts == decimal.MinValue)
                if (!dr.IsNull(staffCostsField))
                    return true;

            // Checks lastUpdated
            if (vsrvObj.lastUpdated == DateTime.MinValue)
                if (!dr.IsNull(lastUpdatedField))
                    return true;

            // Checks version
            if (vsrvObj.version == int.MinValue)
                if (!dr.IsNull(versionField))
                    return true;

            // Checks chiefManager
            if (vsrvObj.chiefManager == string.Empty)
                if (!dr.IsNull(chiefManagerField))
                    return true;

            // Reached only when no field moved from a stored value to its sentinel. A field that
            // was already NULL and stays at its sentinel does not count.
            return false;
        }
        /// <summary>
        /// Sets all Update parameters from Services
        ///
        /// </summary>
        /// <param name="spParam">Update stored procedure parameters</param>
        ///  <param name="dr">DataRow</param>
        private void SetAllProperties(Parameters.spU_VtkVoluntaryServices spParam, DataRow dr)
        {
            // Has the same sentinel rules as Insert, except that a missing last-updated value is
            // left unset here instead of being stamped with the current time.
            spParam._InstitutionFK = vsrvObj.id;

            spParam._ServiceTitle = vsrvObj.serviceTitle;
            spParam._Ver = vsrvObj.version;
            if (vsrvObj.mailStop != string.Empty)
                spParam._MailStop = vsrvObj.mailStop;
            if (vsrvObj.typeId != int.MinValue)
                spParam._TypeFK = vsrvObj.typeId;
            if (vsrvObj.isOwnVAVSCommittee)
                spParam._IsOwnVAVSCommittee = vsrvObj.isOwnVAVSCommittee;
            if (vsrvObj.primaryPhone != string.Empty)
                spParam._PrimaryPhone = vsrvObj.primaryPhone;
            if (vsrvObj.secondaryPhone != string.Empty)
                spParam._SecondaryPhone = vsrvObj.secondaryPhone;
            if (vsrvObj.faxNumber != string.Empty)
                spParam._FaxNumber = vsrvObj.faxNumber;
            if (vsrvObj.operatingCosts != decimal.MinValue)
                spParam._OperatingCosts = vsrvObj.operatingCosts;
            if (vsrvObj.staffCosts != decimal.MinValue)
                spParam._StaffCosts = vsrvObj.staffCosts;
            if (vsrvObj.lastUpdated != DateTime.MinValue)
                spParam._LastUpdated = vsrvObj.lastUpdated;
            if (vsrvObj.chiefManager != string.Empty)
                spParam._ChiefManager = vsrvObj.chiefManager;
        }
        /// <summary>
        /// Check each field if it changed. Set the stored procedure paramater.
        ///
        /// </summary>
        /// <param name="spParam">Update stored procedure paramaters</param>
        ///  <param name="dr">DataRow</param>
        private void SetChangedProperties(Parameters.spU_VtkVoluntaryServices spParam, DataRow dr)
        {
            // Its a required field no matter what
            spParam._InstitutionFK = vsrvObj.id;

            // Title and version are sent even when unchanged; the checks below send a field only
            // when it differs from the row or when a NULL column gains a real value.
            spParam._ServiceTitle = vsrvObj.serviceTitle;
            spParam._Ver = vsrvObj.version;

            if (!dr.IsNull(mailStopField))
            {
                // Example: the stored MailStop is a non-null value and the object holds a
                // different string, so _MailStop is set; equal strings leave it unset.
                if (vsrvObj.mailStop != (string)dr[mailStopField])
                    spParam._MailStop = vsrvObj.mailStop;
            }
            else if (vsrvObj.mailStop != string.Empty)
                spParam._MailStop = vsrvObj.mailStop;

            if (!dr.IsNull(typeIdField))
            {
                if (vsrvObj.typeId != (int)dr[typeIdField])
                    spParam._TypeFK = vsrvObj.typeId;
            }
            else if (vsrvObj.typeId != int.MinValue)
                spParam._TypeFK = vsrvObj.typeId;

            // Because a false flag counts as cleared in IsSettingValueToNull, changing a stored
            // true to false goes through SetAllProperties instead; here only a change to true, or
            // a difference from the stored value, sets the parameter.
            if (!dr.IsNull(isOwnVAVSCommitteeField))
            {
                if (vsrvObj.isOwnVAVSCommittee != (bool)dr[isOwnVAVSCommitteeField])
                    spParam._IsOwnVAVSCommittee = vsrvObj.isOwnVAVSCommittee;
            }
            else if (vsrvObj.isOwnVAVSCommittee)
                spParam._IsOwnVAVSCommittee = vsrvObj.isOwnVAVSCommittee;

            if (!dr.IsNull(primaryPhoneField))
            {
                if (vsrvObj.primaryPhone != (string)dr[primaryPhoneField])
                    spParam._PrimaryPhone = vsrvObj.primaryPhone;
            }
            else if (vsrvObj.primaryPhone != string.Empty)
                spParam._PrimaryPhone = vsrvObj.primaryPhone;

            if (!dr.IsNull(secondaryPhoneField))
            {
                if (vsrvObj.secondaryPhone != (string)dr[secondaryPhoneField])
                    spParam._SecondaryPhone = vsrvObj.secondaryPhone;
            }
            else if (vsrvObj.secondaryPhone != string.Empty)
                spParam._SecondaryPhone = vsrvObj.secondaryPhone;

            if (!dr.IsNull(faxNumberField))
            {
                if (vsrvObj.faxNumber != (string)dr[faxNumberField])
                    spParam._FaxNumber = vsrvObj.faxNumber;
            }
            else if (vsrvObj.faxNumber != string.Empty)
                spParam._FaxNumber = vsrvObj.faxNumber;

            if (!dr.IsNull(operatingCostsField))
            {
                if (vsrvObj.operatingCosts != (decimal)dr[operatingCostsField])
                    spParam._OperatingCosts = vsrvObj.operatingCosts;
            }
            else if (vsrvObj.operatingCosts != decimal.MinValue)
                spParam._OperatingCosts = vsrvObj.operatingCosts;

            if (!dr.IsNull(staffCostsField))
            {
                if (vsrvObj.staffCosts != (decimal)dr[staffCostsField])
                    spParam._StaffCosts = vsrvObj.staffCosts;
            }
            else if (vsrvObj.staffCosts != decimal.MinValue)
                spParam._StaffCosts = vsrvObj.staffCosts;

            // The comparison is exact, so any stored time that differs from the object's
            // lastUpdated is sent, even if it differs by less than a second.
            if (!dr.IsNull(lastUpdatedField))
            {
                if (vsrvObj.lastUpdated != (DateTime)dr[lastUpdatedField])
                    spParam._LastUpdated = vsrvObj.lastUpdated;
            }
            else if (vsrvObj.lastUpdated != DateTime.MinValue)
                spParam._LastUpdated = vsrvObj.lastUpdated;

            if (!dr.IsNull(chiefManagerField))
            {
                if (vsrvObj.chiefManager != (string)dr[chiefManagerField])
                    spParam._ChiefManager = vsrvObj.chiefManager;
            }
            else if (vsrvObj.chiefManager != string.Empty)
                spParam._ChiefManager = vsrvObj.chiefManager;

        }
        /// <summary>
        /// Deletes Services record from the table
        ///
        /// </summary>
        public void Delete()
        {
            // IDs of zero or less, including the int.MinValue sentinel, skip deletion entirely: no
            // transaction is opened and no error is raised.
            if (vsrvObj.id > 0)
            {
                Parameters.spD_VtkVoluntaryServices spParam = new Parameters.spD_VtkVoluntaryServices();
                this.DoBeginTransaction();
                spParam.SqlTransaction = (SqlTransaction)this.appCon.Transaction;
                spParam.SqlConnection = (SqlConnection)this.appCon.TransactionConnection;

                spParam._InstitutionFK = this.vsrvObj.id;
                // The version goes with the key, as it does on insert and update.
                spParam._Ver = this.vsrvObj.version;

                StoredProcedures.spD_VtkVoluntaryServices command = new StoredProcedures.spD_VtkVoluntaryServices();
                if (command.Execute(ref spParam))
                    this.DoCommitTransaction();
                else
                {
                    this.DoRollbackTransaction();
                    ErrorHandle.ErrorHandler("Services", "Delete", spParam);
                }

                spParam.Dispose();
                command.Dispose();
            }
        }

        /// <summary>
        /// Generates a select string for Services by the ID (primary key)
        /// </summary>
        /// <returns>
        /// A string used in querying.
        /// </returns>
        public static string GetIdSelectString(int id)
        {
            // For an ID of 7 this gives SELECT * FROM VtkVoluntaryServices WHERE InstitutionFK =
            // '7', with the number written inside quotes.
            return "SELECT * FROM " + tableName + " WHERE InstitutionFK = '" + id.ToString() + "'";
        }

        /// <summary>
        /// Does a Services record exist?
        /// Return True if it exists and False if not.
        /// </summary>
        /// <param name="idValue">Search Critera</param>
        public static bool DoesExist(int idValue)
        { return DoesExist(idValue, tableName, idField); }

    }


}
