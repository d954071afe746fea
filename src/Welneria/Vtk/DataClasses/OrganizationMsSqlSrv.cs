/*
 * Moves volunteer organization records between the VtkVolunteerOrganizations table and an
 * OrganizationBase entity. GetIdData loads the one row for the entity's id and remembers it
 * through SetDataSetInfo. Populate then copies that row into the entity's internal fields, turning
 * database nulls into sentinel values. Insert, Update and Delete each open a transaction on the
 * shared application connection, fill a parameter object, run the matching stored procedure, and
 * then commit or roll back. Update needs the cached row, because it compares the entity with it to
 * choose which values to send and whether cleared values must be written as nulls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
    public class OrganizationMsSqlSrv : MsSqlDataSrv, IDataSrv
    {
        /// <summary>
        /// Static rather than const; GetIdSelectString, DoesExist and the cached-table name used by
        /// GetIdData all read it.
        /// </summary>
        public static string tableName = "VtkVolunteerOrganizations";
        #region Fields
        /// <summary>
        /// Column names shared by Populate, IsSettingValueToNull and SetChangedProperties, so a
        /// renamed column only needs changing here.
        /// </summary>
        public const string idField = "Id";
        public const string codeField = "Code";
        public const string organizationNameField = "OrganizationName";
        public const string abbreviationField = "Abbreviation";
        public const string isInactiveField = "IsInactive";
        public const string scopeField = "Scope";
        public const string stationIdField = "StationFK";
        public const string isOnNationalAdvisoryCommitteeField = "IsOnNationalAdvisoryCommittee";
        public const string isNACExecutiveMemberField = "IsNACExecutiveMember";
        public const string nACMembershipStatusIdField = "NACMembershipStatusFK";
        public const string annualJointReviewMonthField = "AnnualJointReviewMonth";
        public const string versionField = "Ver";
        #endregion
        #region Constructor/Destructor
        /// <summary>
        /// The entity this service serves; Populate writes its protected internal fields directly,
        /// which bypasses the property setters.
        /// </summary>
        private OrganizationBase orgObj;

        public OrganizationMsSqlSrv(OrganizationBase orgObj)
        {
            Initialize(orgObj);
        }
        private void Initialize(OrganizationBase orgObj)
        {
            this.orgObj = orgObj;
            // The data service uses the entity's connection, so its transactions join whatever the
            // entity's connection already has open.
            this.appCon = orgObj.AppCon;
            this.databaseTableName = tableName;
        }
        #endregion
        #region IDataSrv Members
        /// <summary>
        /// Clean runs first, then a fresh DataSet is filled from the id query, and the row is
        /// cached for Populate and Update to use later.
        /// </summary>
        public void GetIdData()
        {
            this.Clean();
            string newTableName = tableName;
            SqlDataAdapter da = new SqlDataAdapter(GetIdSelectString(orgObj.ID), appCon.ConnectString);
            DataSet ds = new DataSet();
            da.Fill(ds, newTableName);
            da.Dispose();
            // Exactly one row is required; zero rows (an unknown id) or more than one both throw,
            // and nothing is cached.
            if (ds.Tables[0].Rows.Count == 1)
                this.SetDataSetInfo(ds, newTableName, 0);
            else
                throw new Exception("Cannot create Organization instance. Invalid ID: " + orgObj.ID);
        }
        public void Populate()
        {
            // Needs GetIdData or SetDataSetInfo to have run first, since it reads the row they
            // recorded.
            this.Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
        }
        /// <summary>
        /// Each nullable column maps to a sentinel: int.MinValue for integers, string.Empty for
        /// strings, false for bits. Insert and the update helpers read these same sentinels as
        /// meaning "no value".
        /// </summary>
        public void Populate(DataRow dr)
        {
            // A null Id gives int.MinValue, which Delete's id > 0 test then treats as a record it
            // cannot delete.
            if (!dr.IsNull(idField))
                orgObj.id = (int)dr[idField];
            else
                orgObj.id = int.MinValue;
            if (!dr.IsNull(codeField))
                orgObj.code = (string)dr[codeField];
            else
                orgObj.code = string.Empty;
            if (!dr.IsNull(organizationNameField))
                orgObj.organizationName = (string)dr[organizationNameField];
            else
                orgObj.organizationName = string.Empty;
            if (!dr.IsNull(abbreviationField))
                orgObj.abbreviation = (string)dr[abbreviationField];
            else
                orgObj.abbreviation = string.Empty;
            if (!dr.IsNull(isInactiveField))
                orgObj.isInactive = (bool)dr[isInactiveField];
            else
                orgObj.isInactive = false;
            if (!dr.IsNull(scopeField))
                orgObj.scope = (string)dr[scopeField];
            else
                orgObj.scope = string.Empty;
            if (!dr.IsNull(stationIdField))
                orgObj.stationId = (int)dr[stationIdField];
            else
                orgObj.stationId = int.MinValue;
            if (!dr.IsNull(isOnNationalAdvisoryCommitteeField))
                orgObj.isOnNationalAdvisoryCommittee = (bool)dr[isOnNationalAdvisoryCommitteeField];
            else
                orgObj.isOnNationalAdvisoryCommittee = false;
            if (!dr.IsNull(isNACExecutiveMemberField))
                orgObj.isNACExecutiveMember = (bool)dr[isNACExecutiveMemberField];
            else
                orgObj.isNACExecutiveMember = false;
            if (!dr.IsNull(nACMembershipStatusIdField))
                orgObj.nACMembershipStatusId = (int)dr[nACMembershipStatusIdField];
            else
                orgObj.nACMembershipStatusId = int.MinValue;
            if (!dr.IsNull(annualJointReviewMonthField))
                orgObj.annualJointReviewMonth = (int)dr[annualJointReviewMonthField];
            else
                orgObj.annualJointReviewMonth = int.MinValue;
            // Ver is copied as read, so the same version goes back to the update and delete
            // procedures.
            if (!dr.IsNull(versionField))
                orgObj.version = (int)dr[versionField];
            else
                orgObj.version = int.MinValue;

        }
        /// <summary>
        /// Records where the entity's row lives, so one DataSet holding many rows can back many
        /// entities, each with its own table name and row index.
        /// </summary>
        public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
        {
            dsRec = ds;
            dsRecTableName = tableName;
            dsRecTableRow = tableRow;
        }
        #region IEntityDataSrv
        /// <summary>
        /// Only Clean is called here; the entity's own Dispose is what reaches this method.
        /// </summary>
        public override void Dispose()
        {
            this.Clean();
        }
        /// <summary>
        /// Sends every column except Id, which the insert procedure returns. The return value is
        /// the entity's id after the call.
        /// </summary>
        public int Insert()
        {
            Parameters.spI_VtkVolunteerOrganizations myParams = new Parameters.spI_VtkVolunteerOrganizations();
            // The transaction is begun before the parameters are filled, so that
            // appCon.Transaction and TransactionConnection are set when they are read.
            this.DoBeginTransaction();
            myParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
            myParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            myParams._Code = orgObj.code;
            myParams._OrganizationName = orgObj.organizationName;
            myParams._IsInactive = orgObj.isInactive;
            myParams._Scope = orgObj.scope;
            myParams._IsOnNationalAdvisoryCommittee = orgObj.isOnNationalAdvisoryCommittee;
            myParams._IsNACExecutiveMember = orgObj.isNACExecutiveMember;
            myParams._Ver = orgObj.version;

            // Optional columns are assigned only when they hold a real value; an empty
            // abbreviation or an int.MinValue key is left unassigned. Code, name and scope are
            // always sent, even when empty.
            if (orgObj.abbreviation != String.Empty)
                myParams._Abbreviation = orgObj.abbreviation;
            if (orgObj.stationId != int.MinValue)
                myParams._StationFK = orgObj.stationId;
            if (orgObj.nACMembershipStatusId != int.MinValue)
                myParams._NACMembershipStatusFK = orgObj.nACMembershipStatusId;
            if (orgObj.annualJointReviewMonth != int.MinValue)
                myParams._AnnualJointReviewMonth = orgObj.annualJointReviewMonth;

            Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkVolunteerOrganizations mySP = new Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkVolunteerOrganizations();
            if (mySP.Execute(ref myParams))
            {
                // The entity's id changes only when both the return value and the output Id are
                // present; otherwise it keeps its earlier value.
                if (myParams._RETURN_VALUE != null && myParams._Id != null)
                    orgObj.id = (int)myParams._Id;
                this.DoCommitTransaction();
            }
            else
            {
                // The rollback happens before ErrorHandler, so the transaction is already closed
                // whatever the handler does.
                this.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("Organization", "Insert", myParams);
            }
            myParams.Dispose();
            mySP.Dispose();
            // On failure this returns whatever id the entity held before the call.
            return orgObj.id;
        }
        /// <summary>
        /// Chooses between two ways of filling the parameters, both based on the cached row, then
        /// runs the update procedure in its own transaction.
        /// </summary>
        public void Update()
        {
            // Reads the cached row before anything else, so the GetIdData or SetDataSetInfo
            // precondition applies here too.
            DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
            Parameters.spU_VtkVolunteerOrganizations myParams = new Parameters.spU_VtkVolunteerOrganizations();

            // When the entity is unchanged or new, neither branch runs and the procedure is
            // executed with no values assigned.
            if (orgObj.IsChanged && !orgObj.IsNew)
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

            Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkVolunteerOrganizations mySP = new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkVolunteerOrganizations();
            if (mySP.Execute(ref myParams))
                this.DoCommitTransaction();
            else
            {
                this.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("Organization", "Update", myParams);
            }
            myParams.Dispose();
            mySP.Dispose();
        }
        /// <summary>
        /// Returns true as soon as any field holds its sentinel while the stored column is not
        /// null. For example, stationId int.MinValue over a stored StationFK of 5 counts as a
        /// clear. A false bool counts as a clear whenever its column holds any value, including a
        /// stored false.
        /// </summary>
        private bool IsSettingValueToNull(DataRow dr)
        {
            if (orgObj.code == string.Empty && !dr.IsNull(codeField))
                return true;
            else if (orgObj.organizationName == string.Empty && !dr.IsNull(organizationNameField))
                return true;
            else if (orgObj.abbreviation == string.Empty && !dr.IsNull(abbreviationField))
                return true;
            else if (orgObj.isInactive == false && !dr.IsNull(isInactiveField))
                return true;
            else if (orgObj.scope == string.Empty && !dr.IsNull(scopeField))
                return true;
            else if (orgObj.stationId == int.MinValue && !dr.IsNull(stationIdField))
                return true;
            else if (orgObj.isOnNationalAdvisoryCommittee == false && !dr.IsNull(isOnNationalAdvisoryCommitteeField))
                return true;
            else if (orgObj.isNACExecutiveMember == false && !dr.IsNull(isNACExecutiveMemberField))
                return true;
            else if (orgObj.nACMembershipStatusId == int.MinValue && !dr.IsNull(nACMembershipStatusIdField))
                return true;
            else if (orgObj.annualJointReviewMonth == int.MinValue && !dr.IsNull(annualJointReviewMonthField))
                return true;
            else if (orgObj.version == int.MinValue && !dr.IsNull(versionField))
                return true;
            return false;
        }
        /// <summary>
        /// Used when at least one value is being cleared. It sends every set value and leaves
        /// cleared optional values unassigned, and Update pairs this with _ConsiderNull = true.
        /// </summary>
        private void SetAllProperties(Parameters.spU_VtkVolunteerOrganizations spParam, DataRow dr)
        {
            spParam._Id = orgObj.id;
            spParam._Code = orgObj.code;
            spParam._OrganizationName = orgObj.organizationName;
            spParam._IsInactive = orgObj.isInactive;
            spParam._Scope = orgObj.scope;
            spParam._IsOnNationalAdvisoryCommittee = orgObj.isOnNationalAdvisoryCommittee;
            spParam._IsNACExecutiveMember = orgObj.isNACExecutiveMember;
            spParam._Ver = orgObj.version;

            if (orgObj.abbreviation != String.Empty)
                spParam._Abbreviation = orgObj.abbreviation;
            if (orgObj.stationId != int.MinValue)
                spParam._StationFK = orgObj.stationId;
            if (orgObj.nACMembershipStatusId != int.MinValue)
                spParam._NACMembershipStatusFK = orgObj.nACMembershipStatusId;
            if (orgObj.annualJointReviewMonth != int.MinValue)
                spParam._AnnualJointReviewMonth = orgObj.annualJointReviewMonth;
        }
        /// <summary>
        /// Always sends the id, version and non-nullable-looking fields. The four optional ones are
        /// sent only when they differ from the stored row, or when the row is null and the entity
        /// now has a value.
        /// </summary>
        private void SetChangedProperties(Parameters.spU_VtkVolunteerOrganizations spParam, DataRow dr)
        {
            spParam._Id = orgObj.id;
            spParam._Code = orgObj.code;
            spParam._OrganizationName = orgObj.organizationName;
            spParam._IsInactive = orgObj.isInactive;
            spParam._Scope = orgObj.scope;
            spParam._IsOnNationalAdvisoryCommittee = orgObj.isOnNationalAdvisoryCommittee;
            spParam._IsNACExecutiveMember = orgObj.isNACExecutiveMember;
            spParam._Ver = orgObj.version;

            // Example: stored Abbreviation "ABC" and entity "ABC" leave it unassigned, while "XYZ"
            // assigns it. An empty entity value over a stored "ABC" never gets here, because
            // IsSettingValueToNull sends that case to SetAllProperties.
            if (!dr.IsNull(abbreviationField))
                {if (orgObj.abbreviation != (string)dr[abbreviationField]) spParam._Abbreviation = orgObj.abbreviation;}
            else
                if (orgObj.abbreviation != string.Empty) spParam._Abbreviation = orgObj.abbreviation;
            if (!dr.IsNull(stationIdField))
                {if (orgObj.stationId != (int)dr[stationIdField]) spParam._StationFK = orgObj.stationId;}
            else
                if (orgObj.stationId != int.MinValue) spParam._StationFK = orgObj.stationId;
            if (!dr.IsNull(nACMembershipStatusIdField))
                {if (orgObj.nACMembershipStatusId != (int)dr[nACMembershipStatusIdField]) spParam._NACMembershipStatusFK = orgObj.nACMembershipStatusId;}
            else
                if (orgObj.nACMembershipStatusId != int.MinValue) spParam._NACMembershipStatusFK = orgObj.nACMembershipStatusId;
            if (!dr.IsNull(annualJointReviewMonthField))
                {if (orgObj.annualJointReviewMonth != (int)dr[annualJointReviewMonthField]) spParam._AnnualJointReviewMonth = orgObj.annualJointReviewMonth;}
            else
                if (orgObj.annualJointReviewMonth != int.MinValue) spParam._AnnualJointReviewMonth = orgObj.annualJointReviewMonth;
        }
        /// <summary>
        /// Only ids above zero are deleted. A new entity (id 0) or a null-id row (int.MinValue)
        /// returns without touching the database or reporting anything.
        /// </summary>
        public void Delete()
        {
            if (orgObj.id > 0)
            {
                Parameters.spD_VtkVolunteerOrganizations myParams = new Parameters.spD_VtkVolunteerOrganizations();
                this.DoBeginTransaction();
                myParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
                myParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;

                myParams._Id = orgObj.id;
                myParams._Ver = orgObj.version;

                Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkVolunteerOrganizations mySP = new Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkVolunteerOrganizations();
                if (mySP.Execute(ref myParams))
                    this.DoCommitTransaction();
                else
                {
                    this.DoRollbackTransaction();
                    ErrorHandle.ErrorHandler("Organization", "Delete", myParams);
                }
                myParams.Dispose();
                mySP.Dispose();
            }
        }
        /// <summary>
        /// Builds the query GetIdData runs. For example, id 42 gives SELECT * FROM
        /// VtkVolunteerOrganizations WHERE Id = '42'.
        /// </summary>
        public static string GetIdSelectString(int id)
        {
            return "SELECT * FROM " + tableName + " WHERE Id = '" + id.ToString() + "'";
        }
        /// <summary>
        /// Passes this table and its Id column to the inherited three-argument DoesExist.
        /// </summary>
        public static bool DoesExist(int idValue)
        {
            return DoesExist(idValue, tableName, idField);
        }
        #endregion

        #endregion
    }
}
