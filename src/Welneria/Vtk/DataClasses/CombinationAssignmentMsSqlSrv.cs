/*
 * Moves one CombinationAssignmentBase between its object and the
 * VtkVolunteerCombinationAssignments table. GetIdData fetches the row for the object's ID and
 * stores the DataSet, table name and row index. Populate copies that row into the object's fields,
 * and Update reads it again to compare. Insert, Update and Delete each run a matching stored
 * procedure inside a transaction on the object's ApplicationConnection. They commit when Execute
 * returns true, and otherwise roll back and hand the parameters to ErrorHandle. Missing values
 * travel as int.MinValue, string.Empty or false in both directions.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
    public class CombinationAssignmentMsSqlSrv : MsSqlDataSrv, IDataSrv
    {
        /// <summary>
        /// Table used by GetIdSelectString and given to the base class as databaseTableName.
        /// </summary>
        public static string tableName = "VtkVolunteerCombinationAssignments";
        #region Fields
        /// <summary>
        /// Database column names; the key columns differ from the property names, so
        /// StationProfileId, for example, is read from VolunteerStationProfilesFK.
        /// </summary>
        public const string idField = "Id";
        public const string stationProfileIdField = "VolunteerStationProfilesFK";
        public const string organizationIdField = "OrganizationFK";
        public const string workdayScheduleIdField = "WorkdayScheduleFK";
        public const string benefitingServiceIdField = "BenefitingServiceFK";
        public const string combinationCodeField = "CombinationCode";
        public const string isInactiveField = "IsInactive";
        public const string versionField = "Ver";
        #endregion
        #region Constructor/Destructor
        /// <summary>
        /// The object whose protected internal fields are loaded and saved.
        /// </summary>
        private CombinationAssignmentBase caObj;

        public CombinationAssignmentMsSqlSrv(CombinationAssignmentBase caObj)
        {
            Initialize(caObj);
        }
        /// <summary>
        /// The connection comes from the object, so the data service and the entity share one
        /// ApplicationConnection.
        /// </summary>
        private void Initialize(CombinationAssignmentBase caObj)
        {
            this.caObj = caObj;
            this.appCon = caObj.AppCon;
            this.databaseTableName = tableName;
        }
        #endregion
        #region IDataSrv Members
        /// <summary>
        /// Exactly one row must come back; none or several throw with the ID in the message. Only
        /// row 0 is recorded as the current record.
        /// </summary>
        public void GetIdData()
        {
            this.Clean();
            string newTableName = tableName;
            // For ID 7 the query text is SELECT * FROM VtkVolunteerCombinationAssignments WHERE Id
            // = '7'.
            SqlDataAdapter da = new SqlDataAdapter(GetIdSelectString(caObj.ID), appCon.ConnectString);
            DataSet ds = new DataSet();
            da.Fill(ds, newTableName);
            da.Dispose();
            if (ds.Tables[0].Rows.Count == 1)
                this.SetDataSetInfo(ds, newTableName, 0);
            else
                throw new Exception("Cannot create CombinationAssignment instance. Invalid ID: " + caObj.ID);
        }
        /// <summary>
        /// Needs a record stored by GetIdData or SetDataSetInfo.
        /// </summary>
        public void Populate()
        {
            this.Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
        }
        /// <summary>
        /// Null columns become int.MinValue, string.Empty or false. These are the values a new
        /// object starts with and the values IsSettingValueToNull treats as empty.
        /// </summary>
        public void Populate(DataRow dr)
        {
            if (!dr.IsNull(idField))
                caObj.id = (int)dr[idField];
            else
                caObj.id = int.MinValue;
            if (!dr.IsNull(stationProfileIdField))
                caObj.stationProfileId = (int)dr[stationProfileIdField];
            else
                caObj.stationProfileId = int.MinValue;
            if (!dr.IsNull(organizationIdField))
                caObj.organizationId = (int)dr[organizationIdField];
            else
                caObj.organizationId = int.MinValue;
            if (!dr.IsNull(workdayScheduleIdField))
                caObj.workdayScheduleId = (int)dr[workdayScheduleIdField];
            else
                caObj.workdayScheduleId = int.MinValue;
            if (!dr.IsNull(benefitingServiceIdField))
                caObj.benefitingServiceId = (int)dr[benefitingServiceIdField];
            else
                caObj.benefitingServiceId = int.MinValue;
            if (!dr.IsNull(combinationCodeField))
                caObj.combinationCode = (string)dr[combinationCodeField];
            else
                caObj.combinationCode = string.Empty;
            if (!dr.IsNull(isInactiveField))
                caObj.isInactive = (bool)dr[isInactiveField];
            else
                caObj.isInactive = false;
            if (!dr.IsNull(versionField))
                caObj.version = (int)dr[versionField];
            else
                caObj.version = int.MinValue;

        }
        /// <summary>
        /// Records which DataSet, table and row later Populate and Update calls read.
        /// </summary>
        public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
        {
            dsRec = ds;
            dsRecTableName = tableName;
            dsRecTableRow = tableRow;
        }
        #region IEntityDataSrv
        public override void Dispose()
        {
            this.Clean();
        }
        /// <summary>
        /// Inserts the object's values in a transaction and returns the object's id. That id is
        /// replaced by the generated Id only when the procedure succeeds and returns both the
        /// return value and the Id.
        /// </summary>
        public int Insert()
        {
            Parameters.spI_VtkVolunteerCombinationAssignments myParams = new Parameters.spI_VtkVolunteerCombinationAssignments();
            this.DoBeginTransaction();
            myParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
            myParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            // The ID is not set here; it is read back after Execute.
            myParams._VolunteerStationProfilesFK = caObj.stationProfileId;
            myParams._OrganizationFK = caObj.organizationId;
            myParams._WorkdayScheduleFK = caObj.workdayScheduleId;
            myParams._BenefitingServiceFK = caObj.benefitingServiceId;
            myParams._CombinationCode = caObj.combinationCode;
            myParams._IsInactive = caObj.isInactive;
            myParams._Ver = caObj.version;

            Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkVolunteerCombinationAssignments mySP = new Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkVolunteerCombinationAssignments();
            if (mySP.Execute(ref myParams))
            {
                if (myParams._RETURN_VALUE != null && myParams._Id != null)
                    caObj.id = (int)myParams._Id;
                this.DoCommitTransaction();
            }
            else
            {
                this.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("CombinationAssignment", "Insert", myParams);
            }
            myParams.Dispose();
            mySP.Dispose();
            return caObj.id;
        }
        /// <summary>
        /// Rewrites the stored row, using the record loaded by GetIdData, which must be present.
        /// </summary>
        public void Update()
        {
            DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
            Parameters.spU_VtkVolunteerCombinationAssignments myParams = new Parameters.spU_VtkVolunteerCombinationAssignments();

            // Field values are copied only for a changed object that is not new. Save calls Update
            // only in that case, since it inserts new objects and skips unchanged ones.
            // _ConsiderNull is true when some field was cleared to its empty value while the
            // loaded column is not null.
            if (caObj.IsChanged && !caObj.IsNew)
                if (IsSettingValueToNull(dr))
                {
                    SetAllProperties(myParams, dr);
                    myParams._ConsiderNull = true;
                }
                else
                {
                    myParams._ConsiderNull = false;
                    SetChangedProperties(myParams, dr);
                }
            this.DoBeginTransaction();
            myParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
            myParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkVolunteerCombinationAssignments mySP = new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkVolunteerCombinationAssignments();
            if (mySP.Execute(ref myParams))
                this.DoCommitTransaction();
            else
            {
                this.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("CombinationAssignment", "Update", myParams);
            }
            myParams.Dispose();
            mySP.Dispose();
        }
        /// <summary>
        /// Returns true at the first field holding its empty value (int.MinValue, string.Empty or
        /// false) whose loaded column is not null. Example: the loaded row has CombinationCode 'C1'
        /// and the object now has string.Empty.
        /// </summary>
        private bool IsSettingValueToNull(DataRow dr)
        {
            if (caObj.stationProfileId == int.MinValue && !dr.IsNull(stationProfileIdField))
                return true;
            else if (caObj.organizationId == int.MinValue && !dr.IsNull(organizationIdField))
                return true;
            else if (caObj.workdayScheduleId == int.MinValue && !dr.IsNull(workdayScheduleIdField))
                return true;
            else if (caObj.benefitingServiceId == int.MinValue && !dr.IsNull(benefitingServiceIdField))
                return true;
            else if (caObj.combinationCode == string.Empty && !dr.IsNull(combinationCodeField))
                return true;
            else if (caObj.isInactive == false && !dr.IsNull(isInactiveField))
                return true;
            else if (caObj.version == int.MinValue && !dr.IsNull(versionField))
                return true;
            return false;
        }
        private void SetAllProperties(Parameters.spU_VtkVolunteerCombinationAssignments spParam, DataRow dr)
        {
            spParam._Id = caObj.id;
            spParam._VolunteerStationProfilesFK = caObj.stationProfileId;
            spParam._OrganizationFK = caObj.organizationId;
            spParam._WorkdayScheduleFK = caObj.workdayScheduleId;
            spParam._BenefitingServiceFK = caObj.benefitingServiceId;
            spParam._CombinationCode = caObj.combinationCode;
            spParam._IsInactive = caObj.isInactive;
            spParam._Ver = caObj.version;
        }
        /// <summary>
        /// Copies every field just as SetAllProperties does, so the two Update branches differ only
        /// in _ConsiderNull. Neither method reads the row argument.
        /// </summary>
        private void SetChangedProperties(Parameters.spU_VtkVolunteerCombinationAssignments spParam, DataRow dr)
        {
            spParam._Id = caObj.id;
            spParam._VolunteerStationProfilesFK = caObj.stationProfileId;
            spParam._OrganizationFK = caObj.organizationId;
            spParam._WorkdayScheduleFK = caObj.workdayScheduleId;
            spParam._BenefitingServiceFK = caObj.benefitingServiceId;
            spParam._CombinationCode = caObj.combinationCode;
            spParam._IsInactive = caObj.isInactive;
            spParam._Ver = caObj.version;
        }
        /// <summary>
        /// Only a positive ID is deleted, so a new object (ID 0) or one loaded with a null Id is
        /// skipped. The ID and version are sent together.
        /// </summary>
        public void Delete()
        {
            if (caObj.id > 0)
            {
                Parameters.spD_VtkVolunteerCombinationAssignments myParams = new Parameters.spD_VtkVolunteerCombinationAssignments();
                this.DoBeginTransaction();
                myParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
                myParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;

                myParams._Id = caObj.id;
                myParams._Ver = caObj.version;

                Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkVolunteerCombinationAssignments mySP = new Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkVolunteerCombinationAssignments();
                if (mySP.Execute(ref myParams))
                    this.DoCommitTransaction();
                else
                {
                    this.DoRollbackTransaction();
                    ErrorHandle.ErrorHandler("CombinationAssignment", "Delete", myParams);
                }
                myParams.Dispose();
                mySP.Dispose();
            }
        }
        /// <summary>
        /// Builds the single-row select used by GetIdData.
        /// </summary>
        public static string GetIdSelectString(int id)
        {
            return "SELECT * FROM " + tableName + " WHERE Id = '" + id.ToString() + "'";
        }
        #endregion

        #endregion
    }
}
