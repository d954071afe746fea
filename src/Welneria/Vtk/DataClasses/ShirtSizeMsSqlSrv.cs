using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.Kernel;
using Welneria.Vtk.Kernel.Common;


namespace Welneria.Vtk.DataClasses
{
    /// <summary>
    /// Summary description for ShirtSizeMsSqlSrv.
    /// </summary>
    public class ShirtSizeMsSqlSrv: MsSqlDataSrv, IDataSrv
    {
        /// <summary>
        /// Used both in the select string and as the DataSet table name.
        /// </summary>
        public static string tableName = "VtkShirtSizes";
        
        public const string idField = "Id";
        public const string sizeNameField = "SizeName";
        public const string versionField = "Ver";

        // reference to the ShirtSizeBase instance
        private ShirtSizeBase ssObj;
        
        #region Initialization

        public ShirtSizeMsSqlSrv(ShirtSizeBase ssObj)
        {
            Initialize(ssObj);
        }

        private void Initialize(ShirtSizeBase ssObj)
        {
            this.ssObj = ssObj;
            appCon = ssObj.AppCon;

            //implement database table name
            databaseTableName = tableName;
        }
        #endregion

        #region Data Retrieval

        /// <summary>
        /// Establishes a connection; reads and processes the requested data.
        /// </summary>
        public void GetIdData()
        {
            Clean();

           //Filter just using ID 

            string tableNameLocal = tableName;

            // The adapter gets a connection string rather than a connection, so Fill opens and
            // closes its own connection, apart from any appCon transaction.
            SqlDataAdapter da = new SqlDataAdapter(GetIdSelectString(ssObj.ID), appCon.ConnectString);

            DataSet ds = new DataSet();
            da.Fill(ds, tableNameLocal);
            da.Dispose();

            // Exactly one row is required. No rows, or several, throw with the requested ID after
            // Clean has already run.
            if (ds.Tables[0].Rows.Count == 1)
                SetDataSetInfo(ds, tableNameLocal, 0);
            else
                throw new Exception("Cannot create ShirtSize instance. Invalid ID: " + ssObj.ID);
        }

        public void Populate()
        {
            // Reads the position stored by SetDataSetInfo, which GetIdData sets, so one of them
            // must run first.
            Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);            
        }

        /// <summary>
        /// Null columns become sentinels: int.MinValue for id and version, string.Empty for the
        /// name. IsSettingValueToNull treats these same sentinels as "set to null". The int casts
        /// need Int32 columns.
        /// </summary>
        public void Populate(DataRow dr)
        {
            //protect against nulls
            if (!dr.IsNull(idField)) ssObj.id = (int)dr[idField]; else ssObj.id = int.MinValue;
            if (!dr.IsNull(sizeNameField)) ssObj.sizeName = (string)dr[sizeNameField]; else ssObj.sizeName = string.Empty;
            if (!dr.IsNull(versionField)) ssObj.version = (int)dr[versionField]; else ssObj.version = int.MinValue;
        }

        public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
        {
            dsRec = ds;
            dsRecTableName = tableName;
            dsRecTableRow = tableRow;
        }

        #endregion

        #region IDataSrv Members

        public override void Dispose() 
        {
            //Base clean
            Clean();
        }
        #endregion

        #region Input/Output
        
        /// <summary>
        /// Inserts a new record. The stored procedure ensures a valid ID while doing insert.
        /// </summary>
        /// <returns>The ID of the new record</returns>
        public int Insert()
        {
            spI_VtkShirtSizes spI = new spI_VtkShirtSizes();

            // DoBeginTransaction runs before appCon.Transaction and TransactionConnection are
            // read, so the procedure is bound to the transaction just begun.
            DoBeginTransaction();
            
            //associate stored proc params with conncetion, set params
            spI.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spI.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            // setting properties from RecordBase
            spI._SizeName = ssObj.sizeName;
            spI._Ver = ssObj.version;
            
            StoredProcedures.spI_VtkShirtSizes spIProc = new StoredProcedures.spI_VtkShirtSizes();

            if (spIProc.Execute(ref spI))
            {
                // The new ID is taken only when both the return value and @Id are non-null.
                // Otherwise the earlier id is kept and returned.
                if ((spI._RETURN_VALUE != null) && (spI._Id != null))
                    ssObj.id = (int)spI._Id;

                DoCommitTransaction();
            }
            else
            {
                // Rolls back before the error handler runs. The handler receives spI, whose
                // IErrorInformation carries the error state.
                DoRollbackTransaction();
                //Throw an exception if the execution did not succeed.
                ErrorHandle.ErrorHandler("ShirtSize", "Insert", spI);
            }
            
            //The procedure must be disposed
            spI.Dispose();
            spIProc.Dispose();

            return ssObj.id;
        }

        /// <summary>
        /// Creates a spU_ParametersSet syntax and applies the update 
        /// </summary>
        public void Update()
        {
            DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];

            spU_VtkShirtSizes spU = new spU_VtkShirtSizes();

            // Parameters are filled only for a changed entity that is not new.
            if (ssObj.IsChanged && !ssObj.IsNew)
            {
                if (IsSettingValueToNull(dr))
                {
                    SetAllProperties(spU, dr);
                    spU._ConsiderNull = true;
                }
                else
                {
                    spU._ConsiderNull = false;
                    SetChangedProperties(spU, dr);
                }
            }

            DoBeginTransaction();

            //associate stored proc params with conncetion, set params
            spU.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spU.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            StoredProcedures.spU_VtkShirtSizes spUProc = new StoredProcedures.spU_VtkShirtSizes();

            if (spUProc.Execute(ref spU))
                DoCommitTransaction();
            else
            {
                DoRollbackTransaction();
                //Throw the exception if the execution did not succeed.
                ErrorHandle.ErrorHandler("ShirtSize", "Update", spU);
            }

            //Dispose of instances
            spU.Dispose();
            spUProc.Dispose();
        }

        /// <summary>
        /// True only when the entity holds a sentinel while the loaded row still has a value, e.g.
        /// sizeName emptied while the row stored a name. Id is not checked.
        /// </summary>
        private bool IsSettingValueToNull(DataRow dr)
        {
            //returns true if any of the properties in the entity are set to null
            if (ssObj.sizeName == System.String.Empty) { if (!dr.IsNull(sizeNameField)) return true; }
            if (ssObj.version == System.Int32.MinValue) { if (!dr.IsNull(versionField)) return true; }
            return false;
        }

        private void SetAllProperties(spU_VtkShirtSizes spParam, DataRow dr)
        {
            //parameters will all be set to the RowBase properties
            //this is done if any of the RowBase properties are set to null

            spParam._Id = ssObj.id;
            spParam._SizeName = ssObj.sizeName;
            spParam._Ver = ssObj.version;
        }
        
        /// <summary>
        /// Sends the same three values as SetAllProperties, so the two update paths differ only in
        /// _ConsiderNull. The row is not read.
        /// </summary>
        private void SetChangedProperties(spU_VtkShirtSizes spParam, DataRow dr)
        {
            spParam._Id = ssObj.id;
            spParam._SizeName = ssObj.sizeName;
            spParam._Ver = ssObj.version;
        }

        /// <summary>
        ///  Delete the record with specified ID matched with the ID in the BO
        /// </summary>
        public void Delete()
        {
            // Only ids above 0 are deleted. An id of 0, a negative id or int.MinValue skips the
            // call silently.
            if (ssObj.id > 0)
            {
                spD_VtkShirtSizes spD = new spD_VtkShirtSizes();

                DoBeginTransaction();
                
                //associate stored proc params with conncetion, set params
                spD.SqlTransaction = (SqlTransaction)appCon.Transaction;
                spD.SqlConnection = (SqlConnection)appCon.TransactionConnection;
                spD._Id = ssObj.id;
                spD._Ver = ssObj.version;

                StoredProcedures.spD_VtkShirtSizes spDProc = new StoredProcedures.spD_VtkShirtSizes();

                if (spDProc.Execute(ref spD))
                    DoCommitTransaction();
                else
                {
                    DoRollbackTransaction();
                    //Throw the exception if the execution did not succeed.
                    ErrorHandle.ErrorHandler("ShirtSize", "Delete", spD);
                }
                //Procedure instance dispose
                spD.Dispose();
                spDProc.Dispose();
            }
        }
        #endregion
        
        #region Database Table Info
        
        public static string GetIdSelectString(int id)
        { 
             // The int is placed inside quotes. For id 5, this gives SELECT * FROM VtkShirtSizes
             // WHERE Id = '5'.
             return "SELECT * FROM " + tableName + " WHERE Id = '" + id.ToString() + "'";
        }

        public static bool DoesExist(int idValue)
        {
            return MsSqlDataSrv.DoesExist(idValue, tableName, idField);
        }
        #endregion
    }
}
