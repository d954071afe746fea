/*
 * Maps VtkParkingSticker rows to and from a ParkingStickerBase entity. GetIdData loads and caches
 * the row for the entity's id, and Populate copies a row into the entity, turning nulls into
 * int.MinValue or string.Empty. Insert, Update and Delete each run a stored procedure inside a
 * transaction on the entity's application connection, committing on success and rolling back
 * before error handling on failure. Update compares the entity with the cached row to choose
 * between sending all values, with nulls considered, and sending only the changed optional ones.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
    public class ParkingStickerMsSqlSrv : MsSqlDataSrv, IDataSrv
    {
        /// <summary>
        /// Read by GetIdSelectString, DoesExist and GetIdData's cached table name.
        /// </summary>
        public static string tableName = "VtkParkingSticker";
        #region Fields
        public const string idField = "Id";
        public const string stationProfileIdField = "StationProfileFK";
        public const string stickerNumberField = "StickerNumber";
        public const string stateIdField = "StateFK";
        public const string licensePlateField = "LicensePlate";
        public const string versionField = "Ver";
        #endregion
        #region Constructor/Destructor
        /// <summary>
        /// Populate writes this entity's protected internal fields directly, so loading never sets
        /// isChanged.
        /// </summary>
        private ParkingStickerBase psObj;

        public ParkingStickerMsSqlSrv(ParkingStickerBase psObj)
        {
            Initialize(psObj);
        }
        private void Initialize(ParkingStickerBase psObj)
        {
            this.psObj = psObj;
            this.appCon = psObj.AppCon;
            this.databaseTableName = tableName;
        }
        #endregion
        #region IDataSrv Members
        /// <summary>
        /// Exactly one matching row is cached; an id with no row throws, and nothing is cached.
        /// </summary>
        public void GetIdData()
        {
            this.Clean();
            string newTableName = tableName;
            SqlDataAdapter da = new SqlDataAdapter(GetIdSelectString(psObj.ID), appCon.ConnectString);
            DataSet ds = new DataSet();
            da.Fill(ds, newTableName);
            da.Dispose();
            if (ds.Tables[0].Rows.Count == 1)
                this.SetDataSetInfo(ds, newTableName, 0);
            else
                throw new Exception("Cannot create ParkingSticker instance. Invalid ID: " + psObj.ID);
        }
        public void Populate()
        {
            // Relies on the table name and row index recorded by SetDataSetInfo.
            this.Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
        }
        public void Populate(DataRow dr)
        {
            // A null column becomes its sentinel, which is the same value Insert and the update
            // helpers treat as "no value".
            if (!dr.IsNull(idField))
                psObj.id = (int)dr[idField];
            else
                psObj.id = int.MinValue;
            if (!dr.IsNull(stationProfileIdField))
                psObj.stationProfileId = (int)dr[stationProfileIdField];
            else
                psObj.stationProfileId = int.MinValue;
            if (!dr.IsNull(stickerNumberField))
                psObj.stickerNumber = (string)dr[stickerNumberField];
            else
                psObj.stickerNumber = string.Empty;
            if (!dr.IsNull(stateIdField))
                psObj.stateId = (int)dr[stateIdField];
            else
                psObj.stateId = int.MinValue;
            if (!dr.IsNull(licensePlateField))
                psObj.licensePlate = (string)dr[licensePlateField];
            else
                psObj.licensePlate = string.Empty;
            if (!dr.IsNull(versionField))
                psObj.version = (int)dr[versionField];
            else
                psObj.version = int.MinValue;

        }
        /// <summary>
        /// Several entities can share one DataSet, each pointing at its own row.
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
        /// StationProfileFK, StickerNumber and Ver are always sent. StateFK and LicensePlate are
        /// sent only when not at their sentinels.
        /// </summary>
        public int Insert()
        {
            Parameters.spI_VtkParkingSticker myParams = new Parameters.spI_VtkParkingSticker();
            // The transaction is begun before the parameter object reads appCon.Transaction and
            // TransactionConnection.
            this.DoBeginTransaction();
            myParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
            myParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            myParams._StationProfileFK = psObj.stationProfileId;
            myParams._StickerNumber = psObj.stickerNumber;
            myParams._Ver = psObj.version;

            if (psObj.stateId != int.MinValue)
                myParams._StateFK = psObj.stateId;
            if (psObj.licensePlate != String.Empty)
                myParams._LicensePlate = psObj.licensePlate;

            Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkParkingSticker mySP = new Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkParkingSticker();
            if (mySP.Execute(ref myParams))
            {
                // The entity's id is replaced only when the procedure returns both values;
                // otherwise the earlier id (0 for a new sticker) is returned.
                if (myParams._RETURN_VALUE != null && myParams._Id != null)
                    psObj.id = (int)myParams._Id;
                this.DoCommitTransaction();
            }
            else
            {
                // Rolls back first, so the transaction is closed before ErrorHandler runs.
                this.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("ParkingSticker", "Insert", myParams);
            }
            myParams.Dispose();
            mySP.Dispose();
            return psObj.id;
        }
        public void Update()
        {
            // Needs the cached row from GetIdData or SetDataSetInfo.
            DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
            Parameters.spU_VtkParkingSticker myParams = new Parameters.spU_VtkParkingSticker();

            // If the entity is unchanged or new, neither branch runs and the procedure executes
            // with nothing assigned.
            if (psObj.IsChanged && !psObj.IsNew)
                if (IsSettingValueToNull(dr))
                {
                    // A value being cleared sends the full set, with _ConsiderNull true.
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

            Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkParkingSticker mySP = new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkParkingSticker();
            if (mySP.Execute(ref myParams))
                this.DoCommitTransaction();
            else
            {
                this.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("ParkingSticker", "Update", myParams);
            }
            myParams.Dispose();
            mySP.Dispose();
        }
        /// <summary>
        /// Returns true when any field sits at its sentinel over a non-null stored value. For
        /// example, a licensePlate of "" over a stored "ABC123" returns true.
        /// </summary>
        private bool IsSettingValueToNull(DataRow dr)
        {
            if (psObj.stationProfileId == int.MinValue && !dr.IsNull(stationProfileIdField))
                return true;
            else if (psObj.stickerNumber == string.Empty && !dr.IsNull(stickerNumberField))
                return true;
            else if (psObj.stateId == int.MinValue && !dr.IsNull(stateIdField))
                return true;
            else if (psObj.licensePlate == string.Empty && !dr.IsNull(licensePlateField))
                return true;
            else if (psObj.version == int.MinValue && !dr.IsNull(versionField))
                return true;
            return false;
        }
        /// <summary>
        /// The full set for an update that clears a value; optional fields at their sentinel stay
        /// unassigned.
        /// </summary>
        private void SetAllProperties(Parameters.spU_VtkParkingSticker spParam, DataRow dr)
        {
            spParam._Id = psObj.id;
            spParam._StationProfileFK = psObj.stationProfileId;
            spParam._StickerNumber = psObj.stickerNumber;
            spParam._Ver = psObj.version;

            if (psObj.stateId != int.MinValue)
                spParam._StateFK = psObj.stateId;
            if (psObj.licensePlate != String.Empty)
                spParam._LicensePlate = psObj.licensePlate;
        }
        /// <summary>
        /// The required fields always go. StateFK and LicensePlate go only when they differ from
        /// the row, or when the row is null and the entity now has a value. For example, a stored
        /// StateFK of 3 with an entity value of 3 sends nothing for it, and 4 sends 4.
        /// Sentinel-over-value cases were already routed to SetAllProperties.
        /// </summary>
        private void SetChangedProperties(Parameters.spU_VtkParkingSticker spParam, DataRow dr)
        {
            spParam._Id = psObj.id;
            spParam._StationProfileFK = psObj.stationProfileId;
            spParam._StickerNumber = psObj.stickerNumber;
            spParam._Ver = psObj.version;

            if (!dr.IsNull(stateIdField))
                {if (psObj.stateId != (int)dr[stateIdField]) spParam._StateFK = psObj.stateId;}
            else
                if (psObj.stateId != int.MinValue) spParam._StateFK = psObj.stateId;
            if (!dr.IsNull(licensePlateField))
                {if (psObj.licensePlate != (string)dr[licensePlateField]) spParam._LicensePlate = psObj.licensePlate;}
            else
                if (psObj.licensePlate != string.Empty) spParam._LicensePlate = psObj.licensePlate;
        }
        public void Delete()
        {
            // Skips ids of zero or below, so an unsaved sticker (id 0) produces no call and no
            // error.
            if (psObj.id > 0)
            {
                Parameters.spD_VtkParkingSticker myParams = new Parameters.spD_VtkParkingSticker();
                this.DoBeginTransaction();
                myParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
                myParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;

                // Sends the version with the id for the delete procedure.
                myParams._Id = psObj.id;
                myParams._Ver = psObj.version;

                Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkParkingSticker mySP = new Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkParkingSticker();
                if (mySP.Execute(ref myParams))
                    this.DoCommitTransaction();
                else
                {
                    this.DoRollbackTransaction();
                    ErrorHandle.ErrorHandler("ParkingSticker", "Delete", myParams);
                }
                myParams.Dispose();
                mySP.Dispose();
            }
        }
        public static string GetIdSelectString(int id)
        {
            // For example, id 7 gives SELECT * FROM VtkParkingSticker WHERE Id = '7'.
            return "SELECT * FROM " + tableName + " WHERE Id = '" + id.ToString() + "'";
        }
        public static bool DoesExist(int idValue)
        {
            // Delegates to the inherited lookup with this table and its Id column.
            return DoesExist(idValue, tableName, idField);
        }
        #endregion

        #endregion
    }
}
