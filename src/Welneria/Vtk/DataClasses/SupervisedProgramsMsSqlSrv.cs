using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.StoredProcedures;
using Welneria.Vtk.DataClasses.Parameters;
namespace Welneria.Vtk.DataClasses
{
    #region SupervisedProgramsMsSqlSrv Class

    /// <summary>
    ///  Data class for SupervisedPrograms object
    /// </summary>
	public class SupervisedProgramsMsSqlSrv : MsSqlDataSrv, IDataSrv
    {
		#region Constants

		/// <summary>
        /// The name of 'Id' database field.
        /// </summary>
		public const string idField = "Id";
        
		/// <summary>
        /// The name of 'ProgramFK' database field.
        /// </summary>
		public const string programIdField = "ProgramFK";
        
		/// <summary>
        /// The name of 'InstitutionFK' database field.
        /// </summary>
		public const string institutionIdField = "InstitutionFK";
        
		/// <summary>
        /// The name of 'Ver' database field.
        /// </summary>
		public const string versionField = "Ver";

        #endregion

        #region Class Variables

        private SupervisedProgramsBase ssdObj;

        /// <summary>
        /// The name of the database table.
        /// </summary>
        public static string tableName = "VtkSupervisedPrograms";

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for SupervisedProgramsMsSqlSrv object
        /// </summary>
		public SupervisedProgramsMsSqlSrv(SupervisedProgramsBase ssdObj)
        {
            Initialize(ssdObj);
        }

        /// <summary>
        /// Initialize the class by storing a reference to the object that uses the class as a data class.
        /// Also stores a reference to the ApplicationConnection.
        /// This method is contained in the constructor.
        /// </summary>
        private void Initialize(SupervisedProgramsBase ssdObj)
        {
            // appCon and databaseTableName belong to the base class and must be set here, before
            // any get, insert, update or delete runs.
            this.ssdObj = ssdObj;
            appCon = ssdObj.AppCon;
            databaseTableName = tableName;
        }

        #endregion

        #region Get Data Methods

        /// <summary>
        /// Gets the data via the ID property.
        /// </summary>
        public void GetIdData()
        {
            // Clean runs first so earlier dataset state is cleared before the new fetch.
            Clean();
            //Build the SQL string used for the SqlDataAdapter.
            string dsRecTableName = tableName;
            SqlDataAdapter adapter = new SqlDataAdapter(GetIdSelectString(ssdObj.ID), appCon.ConnectString);
            DataSet ds = new DataSet();
            adapter.Fill(ds, dsRecTableName);
            adapter.Dispose();
            // Exactly one row must come back. Zero rows (unknown ID) and more than one row both
            // throw. Fill names the table tableName, so Tables[0] is that result.
            if (ds.Tables[0].Rows.Count == 1)
                SetDataSetInfo(ds, dsRecTableName, 0);
            else    //Only one row should return.
                throw new Exception("Cannot create SupervisedPrograms instance. Invalid ID: " + ssdObj.ID);
        }

        #endregion

        #region Populate Methods

        /// <summary>
        /// Populate the given SupervisedPrograms Object with the class with the data from the selected DataRecord.
        /// </summary>
        public void Populate()
        {
            // Reads the row chosen by SetDataSetInfo, so GetIdData or SetDataSetInfo must have run
            // first.
            Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
        }

        /// <summary>
        /// Populate the given SupervisedPrograms Object with the class with the data from the selected DataRecord.
        /// </summary>
		public void Populate(DataRow dr)
		{
            // A database NULL becomes int.MinValue, the sentinel that IsSettingValueToNull reads
            // as "no value".
            if (!dr.IsNull(idField)) ssdObj.id = (int)dr[idField];
            else ssdObj.id = int.MinValue;
            if (!dr.IsNull(programIdField)) ssdObj.programId = (int)dr[programIdField];
            else ssdObj.programId = int.MinValue;
            if (!dr.IsNull(institutionIdField)) ssdObj.institutionId = (int)dr[institutionIdField];
            else ssdObj.institutionId = int.MinValue;
            if (!dr.IsNull(versionField)) ssdObj.version = (int)dr[versionField];
            else ssdObj.version = int.MinValue;
		}

        #endregion

        #region IDataSrv Members

        /// <summary>
        /// Store the Dataset, Table and Row to be used
        /// </summary>
        public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
        {
            this.dsRec = ds;
            this.dsRecTableName = tableName;
            this.dsRecTableRow = tableRow;
        }
 
        /// <summary>
        /// Clean up data class when the object is being destroyed.
        /// Called from Dispose() method.
        /// </summary>
        public override void Dispose()
        {
            // Dispose only calls Clean; the owning object is left as it is.
            Clean();
        }

        #endregion

        #region Insert Methods

        /// <summary>
        /// Insert the SupervisedPrograms Object into the DataRecords.
        /// </summary>
        public int Insert()
        {
            Parameters.spI_VtkSupervisedPrograms spParam = new Parameters.spI_VtkSupervisedPrograms();

            // DoBeginTransaction comes first because the next two lines take the transaction and
            // its connection from appCon.
            DoBeginTransaction();

            spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            spParam._ProgramFK = ssdObj.programId;
            spParam._InstitutionFK = ssdObj.institutionId;
            spParam._Ver = ssdObj.version;

            StoredProcedures.spI_VtkSupervisedPrograms procI = new StoredProcedures.spI_VtkSupervisedPrograms();
            if (procI.Execute(ref spParam))
            {
                // The new key is copied back only when both the return value and the output Id are
                // non-null. Otherwise ssdObj.id keeps its prior value, and that value is what the
                // method returns.
                if (spParam._RETURN_VALUE != null && spParam._Id != null)
                    ssdObj.id = (int)spParam._Id;
                
                DoCommitTransaction();
            }
            else
            {
                // The rollback comes before the error handler, so the transaction is closed
                // whichever way the handler exits.
                DoRollbackTransaction();
                ErrorHandle.ErrorHandler("SupervisedPrograms", "Insert", spParam);
            }

            spParam.Dispose();
            procI.Dispose();

            return ssdObj.id;
        }

        #endregion

        #region Update Methods

        /// <summary>
        /// Update the SupervisedPrograms Object in the DataRecords.
        /// </summary>
        public void Update()
        {
            DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
            Parameters.spU_VtkSupervisedPrograms spParam = new Parameters.spU_VtkSupervisedPrograms();
            //Set Null Values using ConsiderNull flag
            if (ssdObj.IsChanged && !ssdObj.IsNew)

                if (IsSettingValueToNull(dr))
                {
                    // Clearing a field sends every property with _ConsiderNull set to true.
                    // Otherwise _ConsiderNull is false and the changed-property path fills the
                    // parameters. The branch is taken only for a loaded object that has changed.
                    SetAllProperties(spParam, dr);
                    spParam._ConsiderNull = true;
                }
                else
                {
                    spParam._ConsiderNull = false;
                    SetChangedProperties(spParam, dr);
                }
            DoBeginTransaction();

            spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            StoredProcedures.spU_VtkSupervisedPrograms procU = new StoredProcedures.spU_VtkSupervisedPrograms();
            if (procU.Execute(ref spParam))
                DoCommitTransaction();
            else
            {
                DoRollbackTransaction();
                ErrorHandle.ErrorHandler("SupervisedPrograms", "Update", spParam);
            }

            spParam.Dispose();
            procU.Dispose();
        }

        /// <summary>
        /// Determine if trying to set a value to Null
        /// </summary>
        private bool IsSettingValueToNull(DataRow dr)
        {
            // A field holding the int.MinValue sentinel while the stored row still has a value
            // means the caller cleared it. Any one such field is enough to send Update down the
            // ConsiderNull path.
            if (ssdObj.programId == int.MinValue && !dr.IsNull(programIdField)) return true;
            if (ssdObj.institutionId == int.MinValue && !dr.IsNull(institutionIdField)) return true;
            if (ssdObj.version == int.MinValue && !dr.IsNull(versionField)) return true;
            return false;
        }

        private void SetAllProperties(Parameters.spU_VtkSupervisedPrograms spParam, DataRow dr)
        {
            spParam._Id = (object)ssdObj.id;
            spParam._ProgramFK = (object)ssdObj.programId;
            spParam._InstitutionFK = (object)ssdObj.institutionId;
            spParam._Ver = (object)ssdObj.version;
        }
        
        private void SetChangedProperties(Parameters.spU_VtkSupervisedPrograms spParam, DataRow dr)
        {
            spParam._Id = (object)ssdObj.id;
            spParam._ProgramFK = (object)ssdObj.programId;
            spParam._InstitutionFK = (object)ssdObj.institutionId;
            spParam._Ver = (object)ssdObj.version;
        }

        #endregion

        #region Delete Methods

        /// <summary>
        /// Delete the SupervisedPrograms Object from the DataRecords.
        /// </summary>
        public void Delete()
        {
            // Only a stored record is deleted. An id of 0 or the int.MinValue sentinel is not
            // positive, so nothing is sent and no transaction starts.
            if (ssdObj.id > 0)
            {
                Parameters.spD_VtkSupervisedPrograms spParam = new Parameters.spD_VtkSupervisedPrograms();

                DoBeginTransaction();

                spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
                spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
				
                spParam._Id = ssdObj.id;
                spParam._Ver = ssdObj.version;

                StoredProcedures.spD_VtkSupervisedPrograms procD = new StoredProcedures.spD_VtkSupervisedPrograms();
                if (procD.Execute(ref spParam))
                    DoCommitTransaction();
                else
                {
                    DoRollbackTransaction();
                    ErrorHandle.ErrorHandler("SupervisedPrograms", "Delete", spParam);
                }

                spParam.Dispose();
                procD.Dispose();
            }
        }

        #endregion
        #region Misc Methods

        /// <summary>
        /// Return SQL SELECT statement for the given id
        /// </summary>
        public static string GetIdSelectString(int id)
        {
            return "SELECT * FROM " + tableName +
                " WHERE Id = '" + id + "'";
        }
        
		/// <summary>
        /// Return a true or false to see if the ID to be used is a duplicate or already exists.
        /// </summary>
        public static bool DoesExist(int idValue)
        {
            // Looks up idValue in this table's Id column through the shared base helper.
            return MsSqlDataSrv.DoesExist(idValue, tableName, SupervisedProgramsMsSqlSrv.idField);
		}

        #endregion
    }
    #endregion
}
