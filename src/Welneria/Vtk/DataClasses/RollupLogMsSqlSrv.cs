/*
 * Moves RollupLogBase records between the object and the VtkRollupLog table. GetIdData reads the
 * row for the object's ID and records it, and Populate copies that row onto the object, turning
 * nulls into the object's "unset" markers. Insert, Update and Delete each begin a transaction on
 * the application connection and run a stored-procedure wrapper. On success they commit; on
 * failure they roll back and pass the parameter object to ErrorHandle. Update compares the object
 * with the recorded row, so that row has to be the database image the object was loaded from.
 */
using System;

using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses
{
    public class RollupLogMsSqlSrv : MsSqlDataSrv, IDataSrv
    {
        /// <summary>
        /// The entity whose fields this service reads and writes. It is set once, in the
        /// constructor.
        /// </summary>
        private RollupLogBase rulObj;

        public RollupLogMsSqlSrv(RollupLogBase rulObj)
        {
            this.Initialize(rulObj);
        }

        private void Initialize(RollupLogBase rulObj)
        {
            this.rulObj = rulObj;
            this.appCon = rulObj.AppCon;
            this.databaseTableName = tableName;
        }

        public void GetIdData()
        {
            Clean();

            string localTableName = tableName;
            // Whatever the query returns, ds.Tables[0] below refers to the table filled here.
            SqlDataAdapter da = new SqlDataAdapter(GetIdSelectString(rulObj.ID), appCon.ConnectString);

            DataSet ds = new DataSet();
            da.Fill(ds, localTableName);
            da.Dispose();

            // Exactly one matching row is required. In any other case the exception names the ID.
            if (ds.Tables[0].Rows.Count == 1)
                this.SetDataSetInfo(ds, localTableName, 0);
            else
                throw new Exception("Cannot create RollupLog instance. Invalid ID: " + rulObj.ID);
        }

        public void Populate()
        {
            this.Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
        }

        /// <summary>
        /// Writes the entity's fields rather than its properties, so loading data never raises
        /// isChanged.
        /// </summary>
        public void Populate(DataRow dr)
        {
            // ID
            if (!dr.IsNull(idField))
                rulObj.id = (Int32)dr[idField];
            else
                rulObj.id = Int32.MinValue;

            // RollupRun
            if (!dr.IsNull(rollupRunField))
                rulObj.rollupRun = (DateTime)dr[rollupRunField];
            else
                rulObj.rollupRun = DateTime.MinValue;

            // RollupEnd
            if (!dr.IsNull(rollupEndField))
                rulObj.rollupEnd = (DateTime)dr[rollupEndField];
            else
                rulObj.rollupEnd = DateTime.MinValue;

            // ClosedMonth
            if (!dr.IsNull(closedMonthField))
                rulObj.closedMonth = (DateTime)dr[closedMonthField];
            else
                rulObj.closedMonth = DateTime.MinValue;

            // RegularRowsInserted
            if (!dr.IsNull(regularRowsInsertedField))
                rulObj.regularRowsInserted = (Int32)dr[regularRowsInsertedField];
            else
                rulObj.regularRowsInserted = Int32.MinValue;

            // OccasionalRowsInserted
            if (!dr.IsNull(occasionalRowsInsertedField))
                rulObj.occasionalRowsInserted = (Int32)dr[occasionalRowsInsertedField];
            else
                rulObj.occasionalRowsInserted = Int32.MinValue;

            // IsSuccessful
            if (!dr.IsNull(isSuccessfulField))
                rulObj.isSuccessful = (Boolean)dr[isSuccessfulField];
            else
                rulObj.isSuccessful = false;

            // History
            if (!dr.IsNull(historyField))
                rulObj.history = (String)dr[historyField];
            else
                rulObj.history = String.Empty;

            // Version
            if (!dr.IsNull(versionField))
                rulObj.version = (Int32)dr[versionField];
            else
                rulObj.version = Int32.MinValue;
        }

        /// <summary>
        /// Records the DataSet, table and row index used later by the parameterless Populate and by
        /// Update.
        /// </summary>
        public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
        {
            dsRec = ds;
            dsRecTableName = tableName;
            dsRecTableRow = tableRow;
        }


        public override void Dispose()
        {
            Clean();
        }


        public Int32 Insert()
        {
            // sp holds the parameters. The separate wrapper instance s executes them, further
            // down.
            spI_VtkRollupLog sp = new spI_VtkRollupLog();
            // The transaction must start first, because the wrapper takes its transaction and
            // connection from appCon right after.
            base.DoBeginTransaction();
            sp.SqlTransaction = (SqlTransaction)appCon.Transaction;
            sp.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            sp._RollupRun = rulObj.rollupRun;
            sp._RollupEnd = rulObj.rollupEnd;
            sp._Ver = rulObj.version;
            // RollupRun, RollupEnd and Ver are always sent. The optional columns are assigned only
            // when they differ from their unset markers.
            if (rulObj.closedMonth != DateTime.MinValue)
                sp._ClosedMonth = rulObj.closedMonth;
            if (rulObj.regularRowsInserted != Int32.MinValue)
                sp._RegularRowsInserted = rulObj.regularRowsInserted;
            if (rulObj.occasionalRowsInserted != Int32.MinValue)
                sp._OccasionalRowsInserted = rulObj.occasionalRowsInserted;
            // A false flag is sent as 0 and a true flag as the Boolean itself.
            if (!rulObj.isSuccessful)
                sp._IsSuccessful = 0;
            else
                sp._IsSuccessful = rulObj.isSuccessful;
            if (!(rulObj.history == string.Empty))
                sp._History = rulObj.history;


            // Execute takes the parameters by ref, so output values such as _Id can be read from
            // sp afterwards.
            StoredProcedures.spI_VtkRollupLog s = new StoredProcedures.spI_VtkRollupLog();
            if (s.Execute(ref sp))
            {
                // The new key is copied only when both the return value and the output Id are
                // present. Otherwise rulObj.id keeps its earlier value, 0 for a new record, and
                // Insert returns that.
                if (sp._RETURN_VALUE != null && sp._Id != null)
                    rulObj.id = (Int32)sp._Id;
                base.DoCommitTransaction();
            }
            else
            {
                base.DoRollbackTransaction();
                // After the rollback, the failure is reported with the entity name, the operation
                // and the parameter object.
                ErrorHandle.ErrorHandler("RollupLog", "Insert", sp);
            }

            sp.Dispose();
            s.Dispose();

            // Save assigns this result back to the entity's id.
            return rulObj.id;
        }

        public void Update()
        {
            // The recorded row holds the values as they were last read from the database, before
            // the object's edits.
            DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
            spU_VtkRollupLog sp = new spU_VtkRollupLog();
            // The parameters are filled only for a changed record that is already stored.
            if (rulObj.IsChanged && !rulObj.IsNew)
            {
                // If any field was cleared to its marker while the stored column still has a
                // value, every property is sent and _ConsiderNull is set. Otherwise _ConsiderNull
                // is false and only differences from the stored row are sent.
                if (IsSettingValueToNull(dr))
                {
                    SetAllProperties(sp, dr);
                    sp._ConsiderNull = true;
                }
                else
                {
                    sp._ConsiderNull = false;
                    SetChangedProperties(sp, dr);
                }
            }

            // The transaction starts after the parameters are built, and the wrapper is then bound
            // to it as in Insert.
            base.DoBeginTransaction();
            sp.SqlTransaction = (SqlTransaction)appCon.Transaction;
            sp.SqlConnection = (SqlConnection)appCon.TransactionConnection;
            StoredProcedures.spU_VtkRollupLog s = new StoredProcedures.spU_VtkRollupLog();
            if (s.Execute(ref sp))
                base.DoCommitTransaction();
            else
            {
                base.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("RollupLog", "Update", sp);
            }

            sp.Dispose();
            s.Dispose();
        }

        /// <summary>
        /// Returns true at the first field that holds its unset marker while the stored column is
        /// non-null. For example, a History of "" against a stored "done" returns true.
        /// </summary>
        private Boolean IsSettingValueToNull(DataRow dr)
        {
            if ((rulObj.rollupRun == DateTime.MinValue) && !(dr.IsNull(rollupRunField)))
                return true;
            if ((rulObj.rollupEnd == DateTime.MinValue) && !(dr.IsNull(rollupEndField)))
                return true;
            if ((rulObj.closedMonth == DateTime.MinValue) && !(dr.IsNull(closedMonthField)))
                return true;
            if ((rulObj.regularRowsInserted == Int32.MinValue) && !(dr.IsNull(regularRowsInsertedField)))
                return true;
            if ((rulObj.occasionalRowsInserted == Int32.MinValue) && !(dr.IsNull(occasionalRowsInsertedField)))
                return true;
            // false counts as unset here, so a stored false IsSuccessful with an object value of
            // false also returns true.
            if ((!rulObj.isSuccessful) && !(dr.IsNull(isSuccessfulField)))
                return true;
            if ((rulObj.history == String.Empty) && !(dr.IsNull(historyField)))
                return true;
            if ((rulObj.version == Int32.MinValue) && !(dr.IsNull(versionField)))
                return true;

            return false;
        }

        /// <summary>
        /// Follows the same scheme as Insert, with Id added, except that IsSuccessful is assigned
        /// only when it is true.
        /// </summary>
        private void SetAllProperties(spU_VtkRollupLog spParam, DataRow dr)
        {
            spParam._Id = rulObj.id;
            spParam._RollupRun = rulObj.rollupRun;
            spParam._RollupEnd = rulObj.rollupEnd;
            spParam._Ver = rulObj.version;
            if (rulObj.closedMonth != DateTime.MinValue)
                spParam._ClosedMonth = rulObj.closedMonth;
            if (rulObj.regularRowsInserted != Int32.MinValue)
                spParam._RegularRowsInserted = rulObj.regularRowsInserted;
            if (rulObj.occasionalRowsInserted != Int32.MinValue)
                spParam._OccasionalRowsInserted = rulObj.occasionalRowsInserted;
            if (rulObj.isSuccessful)
                spParam._IsSuccessful = rulObj.isSuccessful;
            if (!(rulObj.history == string.Empty))
                spParam._History = rulObj.history;

        }

        /// <summary>
        /// Id, RollupRun, RollupEnd and Ver are always sent. Each other column is sent when its
        /// stored value differs from the object's value, or, when the stored value is null, when
        /// the object holds a real value.
        /// </summary>
        private void SetChangedProperties(spU_VtkRollupLog spParam, DataRow dr)
        {
            spParam._Id = rulObj.id;
            spParam._RollupRun = rulObj.rollupRun;
            spParam._RollupEnd = rulObj.rollupEnd;
            spParam._Ver = rulObj.version;
            // For example, a stored RegularRowsInserted of 10 with an object value of 12 sends 12.
            // A stored null with Int32.MinValue in the object sends nothing.
            if (!dr.IsNull(closedMonthField))
            {
                if ((DateTime)dr[closedMonthField] != rulObj.closedMonth)
                    spParam._ClosedMonth = rulObj.closedMonth;
            }
            else
            {
                if (rulObj.closedMonth != DateTime.MinValue)
                    spParam._ClosedMonth = rulObj.closedMonth;
            }
            if (!dr.IsNull(regularRowsInsertedField))
            {
                if ((Int32)dr[regularRowsInsertedField] != rulObj.regularRowsInserted)
                    spParam._RegularRowsInserted = rulObj.regularRowsInserted;
            }
            else
            {
                if (rulObj.regularRowsInserted != Int32.MinValue)
                    spParam._RegularRowsInserted = rulObj.regularRowsInserted;
            }
            if (!dr.IsNull(occasionalRowsInsertedField))
            {
                if ((Int32)dr[occasionalRowsInsertedField] != rulObj.occasionalRowsInserted)
                    spParam._OccasionalRowsInserted = rulObj.occasionalRowsInserted;
            }
            else
            {
                if (rulObj.occasionalRowsInserted != Int32.MinValue)
                    spParam._OccasionalRowsInserted = rulObj.occasionalRowsInserted;
            }
            if (!dr.IsNull(isSuccessfulField))
            {
                if ((Boolean)dr[isSuccessfulField] != rulObj.isSuccessful)
                    spParam._IsSuccessful = rulObj.isSuccessful;
            }
            else
            {
                if (rulObj.isSuccessful)
                    spParam._IsSuccessful = rulObj.isSuccessful;
            }
            if (!dr.IsNull(historyField))
            {
                if ((string)dr[historyField] != rulObj.history)
                    spParam._History = rulObj.history;
            }
            else
            {
                if (!(rulObj.history == string.Empty))
                    spParam._History = rulObj.history;
            }

        }


        public void Delete()
        {
            // Only positive ids reach the database. A new record with id 0, or an id of
            // Int32.MinValue, leaves Delete doing nothing.
            if (rulObj.id > 0)
            {
                spD_VtkRollupLog sp = new spD_VtkRollupLog();
                base.DoBeginTransaction();
                sp.SqlTransaction = (SqlTransaction)appCon.Transaction;
                sp.SqlConnection = (SqlConnection)appCon.TransactionConnection;
                sp._Id = rulObj.id;
                // The version travels with the id in the delete call.
                sp._Ver = rulObj.version;
                StoredProcedures.spD_VtkRollupLog s = new StoredProcedures.spD_VtkRollupLog();
                if (s.Execute(ref sp))
                    base.DoCommitTransaction();
                else
                {
                    base.DoRollbackTransaction();
                    ErrorHandle.ErrorHandler("RollupLog", "Delete", sp);
                }

                sp.Dispose();
                s.Dispose();
            }
        }


        /// <summary>
        /// For id 42 this yields SELECT * FROM VtkRollupLog WHERE Id = '42'.
        /// </summary>
        public static String GetIdSelectString(Int32 id)
        {
            return "SELECT * FROM " + tableName + " WHERE " + idField + " = '" + id.ToString() + "'";
        }

        public static Boolean DoesExist(Int32 idValue)
        {
            return DoesExist(idValue, tableName, idField);
        }


        // ******
        //
        // Fields

        public const String idField = "Id";
        public const String rollupRunField = "RollupRun";
        public const String rollupEndField = "RollupEnd";
        public const String closedMonthField = "ClosedMonth";
        public const String regularRowsInsertedField = "RegularRowsInserted";
        public const String occasionalRowsInsertedField = "OccasionalRowsInserted";
        public const String isSuccessfulField = "IsSuccessful";
        public const String historyField = "History";
        public const String versionField = "Ver";

        /// <summary>
        /// This static field is not readonly. Initialize copies it into databaseTableName.
        /// </summary>
        public static String tableName = "VtkRollupLog";
    }
}
