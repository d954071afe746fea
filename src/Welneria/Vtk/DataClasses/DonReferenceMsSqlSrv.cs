/*
 * Persists one donation-reference entity to a SQL Server table. It reads a row by ID into a
 * DataSet, copies that row's columns into the entity's fields, and writes the entity back through
 * insert, update and delete stored procedures. The constructor binds the service to one entity and
 * takes that entity's connection, so every later call acts on that entity. GetIdData or
 * SetDataSetInfo must record a DataSet, table name and row index before Populate() or Update()
 * reads the stored row. Each write begins a transaction and commits when the stored procedure
 * reports success; otherwise it rolls back and hands the parameter object to
 * ErrorHandle.ErrorHandler, which throws.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
    public class DonReferenceMsSqlSrv : MsSqlDataSrv, IDataSrv
    {
        #region Constants
        /// <summary>
        /// Used by the ID query, by DoesExist and as the base class's table name. It is a static
        /// field rather than a const, so reassigning it changes the table for every instance.
        /// </summary>
        public static string tableName = "VtkDonReference";
        public const string idField = "ID";
        public const string instituionFKField = "InstitutionFK";
        public const string donationReferenceField = "DonationReference";
        #endregion

        #region Class Variables
        /// <summary>
        /// The entity this service reads into and writes from. Populate assigns its fields directly
        /// rather than through its properties.
        /// </summary>
        private DonReferenceBase dnrefObj;
        #endregion

        #region Constructor
        public DonReferenceMsSqlSrv(DonReferenceBase dnrefObj)
        {
            Initialize(dnrefObj);
        }
        #endregion

        #region Initialize
        private void Initialize(DonReferenceBase dnrefObj)
        {
            this.dnrefObj = dnrefObj;
            // The connection comes from the entity, so the entity must already hold one when this
            // service is built.
            appCon = dnrefObj.AppCon;
            databaseTableName = tableName;
        }
        #endregion

        #region GetIdData
        public void GetIdData() 
        {
            // Clean runs first, which is the same step Dispose takes, before this read records a
            // new DataSet.
            Clean();

            String myTableName = tableName;
            // The adapter gets a connection string rather than an open connection, so Fill opens
            // and closes its own connection outside any transaction this service has begun.
            SqlDataAdapter myAdapter = new SqlDataAdapter(GetIdSelectString(dnrefObj.ID), appCon.ConnectString);
            DataSet ds = new DataSet();
            myAdapter.Fill(ds, myTableName);
            myAdapter.Dispose();

            // Exactly one row must come back. An unknown ID (zero rows) throws, and only a single
            // match is recorded as row 0 for Populate and Update.
            if (ds.Tables[0].Rows.Count == 1)
                SetDataSetInfo(ds, myTableName, 0);
            else
                throw new Exception("Cannot create DonReference instance. Invalid ID: " + dnrefObj.ID);
        }
        #endregion

        #region Populate
        public void Populate()
        {
            // Reads the row recorded by GetIdData or SetDataSetInfo, so one of those must run
            // first.
            Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
        }

        public void Populate(DataRow dr)
        {
            // Database NULLs become sentinels: int.MinValue for the integer columns and
            // String.Empty for the text column. IsSettingValueToNull later compares the entity
            // against these same sentinels.
            if (!dr.IsNull(idField)) // ID in DataBase
                dnrefObj.id = (Int32)dr[idField];
            else
                dnrefObj.id = int.MinValue;
            if (!dr.IsNull(instituionFKField)) // InstitutionFK in DataBase
                dnrefObj.institutionfk = (Int32)dr[instituionFKField];
            else
                dnrefObj.institutionfk = int.MinValue;
            if (!dr.IsNull(donationReferenceField)) // DonationReference in DataBase
                dnrefObj.donationreference = (String)dr[donationReferenceField];
            else
                dnrefObj.donationreference = String.Empty;
        }
        #endregion

        #region SetDataSetInfo
        /// <summary>
        /// Points this service at a row of a DataSet the caller already holds, without running
        /// another query.
        /// </summary>
        public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
        {
            dsRec = ds;
            dsRecTableName = tableName;
            dsRecTableRow = tableRow;
        }
        #endregion

        #region Dispose
        public override void Dispose()
        {
            Clean();
        }
        #endregion

        #region Insert
        /// <summary>
        /// ErrorHandler throws on failure, so the return below is reached only after a successful
        /// commit.
        /// </summary>
        public int Insert()
        {
            Welneria.Vtk.DataClasses.Parameters.spI_VtkDonReference spParam = new Welneria.Vtk.DataClasses.Parameters.spI_VtkDonReference();
            
            // The transaction is begun first because the parameter object must carry that
            // transaction and its connection to the command.
            DoBeginTransaction();
            spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            spParam._InstitutionFK = dnrefObj.institutionfk; 
            spParam._DonationReference = dnrefObj.donationreference;  
            
            Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkDonReference cmd = new Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkDonReference();
            if (cmd.Execute(ref spParam))
            {
                // The new key is copied back only when the procedure returned both a return value
                // and an ID. Otherwise the entity keeps its previous id, and that id is returned.
                if (spParam._RETURN_VALUE != null && spParam._ID != null)
                    dnrefObj.id = (int)spParam._ID; 
                DoCommitTransaction();
            }
            else
            {
                DoRollbackTransaction();
                ErrorHandle.ErrorHandler("DonReference", "Insert", spParam);
            }
            spParam.Dispose();
            cmd.Dispose();
            return dnrefObj.id;
        }
        #endregion

        #region Update
        public void Update()
        {
            DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
            Welneria.Vtk.DataClasses.Parameters.spU_VtkDonReference spParam = new Welneria.Vtk.DataClasses.Parameters.spU_VtkDonReference();
             
            // Parameter values are filled only when the entity has unsaved changes and is already
            // stored.
            if (dnrefObj.IsChanged && !dnrefObj.IsNew)
            { 
                // This takes the first branch when a field was cleared to its sentinel while the
                // stored column still holds a value. For example, DonationReference changed from
                // "ABC" to empty passes _ConsiderNull as true.
                if (IsSettingValueToNull(dr))
                {
                    SetAllProperties(spParam, dr);
                    spParam._ConsiderNull = true;
                }
                else
                {
                    spParam._ConsiderNull = false;
                    SetChangedProperties(spParam, dr);
                }
            }

            DoBeginTransaction();
            spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
            Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkDonReference cmd = new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkDonReference();
            if (cmd.Execute(ref spParam))
                DoCommitTransaction();
            else
            {
                DoRollbackTransaction();
                ErrorHandle.ErrorHandler("DonReference", "Update", spParam);
            }
            spParam.Dispose();
            cmd.Dispose();
        }
        #endregion

        #region IsSettingValueToNull
        /// <summary>
        /// Returns true when the entity holds a sentinel for a field whose stored column is not
        /// NULL. DonationReference is checked before InstitutionFK, and either one alone is enough.
        /// </summary>
        private bool IsSettingValueToNull(DataRow dr)
        {
            if (dnrefObj.DonationReference == String.Empty && !dr.IsNull(donationReferenceField))
                return true;
            else if (dnrefObj.InstitutionFK == int.MinValue && !dr.IsNull(instituionFKField))
                return true; 
            return false;

        }
        #endregion

        #region SetAllProperties
        private void SetAllProperties(Welneria.Vtk.DataClasses.Parameters.spU_VtkDonReference spParam, DataRow dr)
        {
            spParam._ID = dnrefObj.id; 
            spParam._InstitutionFK = dnrefObj.institutionfk; 
            spParam._DonationReference = dnrefObj.donationreference; 
        }
        #endregion

        #region SetChangedProperties
        private void SetChangedProperties(Welneria.Vtk.DataClasses.Parameters.spU_VtkDonReference spParam, DataRow dr)
        {
            spParam._ID = dnrefObj.id; 
            spParam._InstitutionFK = dnrefObj.institutionfk; 
            spParam._DonationReference = dnrefObj.donationreference; 
        }
        #endregion

        #region Delete
        /// <summary>
        /// Ids of zero or below are skipped, which includes the int.MinValue that Populate sets for
        /// a NULL ID.
        /// </summary>
        public void Delete()
        {
            if (dnrefObj.id > 0)
            {
                Welneria.Vtk.DataClasses.Parameters.spD_VtkDonReference spParam = new Welneria.Vtk.DataClasses.Parameters.spD_VtkDonReference();
    
                DoBeginTransaction();
                spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
                spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

                spParam._ID = dnrefObj.id;

                Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkDonReference cmd = new Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkDonReference();
                if (cmd.Execute(ref spParam))
                    DoCommitTransaction();
                else
                {
                    DoRollbackTransaction();
                    ErrorHandle.ErrorHandler("DonReference", "Delete", spParam);
                }
                spParam.Dispose();
                cmd.Dispose();
            }
        }
        #endregion

        #region GetIdSelectString
        /// <summary>
        /// For id 42 this yields SELECT * FROM VtkDonReference WHERE ID = '42'.
        /// </summary>
        public static string GetIdSelectString(int id)
        {
            return "SELECT * FROM " + tableName + " WHERE ID = '" + id.ToString() + "'";
        }
        #endregion

        #region Exists
        /// <summary>
        /// The new modifier hides an inherited DoesExist with this signature. This version passes
        /// this table and its ID column to the three-argument overload.
        /// </summary>
        public static new bool DoesExist(int idValue)
        {
            return DoesExist(idValue, tableName, idField);
        }
        #endregion

    }
}
