/*
 * Moves one staff-title record between the VtkStaffTitles table and a StaffTitleBase object.
 * GetIdData loads the row for the object's ID into a DataSet and records where it sits, Populate
 * copies that row's columns into the object's fields, and Insert, Update and Delete write the
 * object back through stored-procedure wrappers inside a transaction opened on the shared
 * application connection. Database nulls become sentinels on read (int.MinValue, string.Empty,
 * false), and the write paths test for those same sentinels to decide which parameters to set.
 * Update compares the object against the row last recorded by GetIdData or SetDataSetInfo, so one
 * of them must run before Populate() or Update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses
{
public class StaffTitleMsSqlSrv : Welneria.Vtk.Kernel.Common.MsSqlDataSrv, Welneria.Vtk.Kernel.Common.IDataSrv
    {  
        //DataSet and fields as it relates to the Source (Database)
        public static string tableName = "VtkStaffTitles";
        /// <summary>
        /// Column names read by Populate and compared in IsSettingValueToNull and
        /// SetChangedProperties; idField is also the key column passed to DoesExist.
        /// </summary>
        public const string idField = "Id";
        public const string titleField = "Title";
        public const string isVolChiefSupervisorField = "IsVolChiefSupervisor";  
        public const string descriptionField = "Description";
        public const string scopeField = "Scope";
        public const string institutionIdField = "InstitutionFK";
        public const string versionField = "Ver";
          
        /// <summary>
        /// The entity this instance reads into and writes from; Populate fills its fields directly,
        /// and its ID, version and values feed every stored-procedure call.
        /// </summary>
        private StaffTitleBase sttlObj;
        
        #region constructors
        public StaffTitleMsSqlSrv(StaffTitleBase sttlObj)
            {
            Initialize(sttlObj);
            }
        #endregion    
        
        /// <summary>
        /// Binds the entity and takes its connection, so the data adapter and the transaction
        /// helpers below all use the same application connection.
        /// </summary>
        private void Initialize(StaffTitleBase sttlObj)
            {
      		this.sttlObj = sttlObj;
      		appCon        = sttlObj.AppCon;
      		databaseTableName = tableName;   		
        	}
        
        /// <summary>
        /// Loads the row for sttlObj.ID into a fresh DataSet and records its position with
        /// SetDataSetInfo, which Populate() and Update later read.
        /// </summary>
        public void GetIdData()
            {
            base.Clean();

            // Local copy of the static name, used both as the DataSet table name and in
            // SetDataSetInfo, so Populate() later finds the row under the same name.
            string tableName = StaffTitleMsSqlSrv.tableName;
            SqlDataAdapter sda = new SqlDataAdapter(GetIdSelectString(sttlObj.ID), appCon.ConnectString);
            
            DataSet ds = new DataSet();
            sda.Fill(ds, tableName);      
            sda.Dispose();
           
            // Exactly one row is accepted; zero rows (unknown ID) or several rows throw with the
            // requested ID in the message, and this call then records nothing.
            if (ds.Tables[0].Rows.Count == 1)
                SetDataSetInfo(ds, tableName, 0);     
            else
                throw new Exception("Cannot create StaffTitle instance. Invalid ID: " + sttlObj.ID);
            }

        public void Populate()
            {
            // Reads the row recorded by SetDataSetInfo, so GetIdData or SetDataSetInfo must have
            // run first on this instance.
            Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
            }
        
        /// <summary>
        /// Copies each column into the entity, replacing a database null with the sentinel the
        /// write methods treat as no value: int.MinValue for Id, InstitutionFK and Ver,
        /// string.Empty for text, false for IsVolChiefSupervisor. For example, a row with a null
        /// InstitutionFK leaves institutionId at int.MinValue, and Insert then leaves that
        /// parameter unset.
        /// </summary>
        public void Populate(DataRow dr)
            {
            if (!dr.IsNull(idField)) 
              sttlObj.id = (int) dr[idField]; 
            else 
              sttlObj.id = int.MinValue;
              
            if (!dr.IsNull(titleField)) 
              sttlObj.title = (string) dr[titleField]; 
            else 
              sttlObj.title = string.Empty;
              
            if (!dr.IsNull(isVolChiefSupervisorField)) 
              sttlObj.isVolChiefSupervisor = (bool) dr[isVolChiefSupervisorField]; 
            else 
              sttlObj.isVolChiefSupervisor = false;
              
            if (!dr.IsNull(descriptionField)) 
              sttlObj.description = (string) dr[descriptionField]; 
            else 
              sttlObj.description = string.Empty;
              
            if (!dr.IsNull(scopeField)) 
              sttlObj.scope = (string) dr[scopeField]; 
            else 
              sttlObj.scope = string.Empty;
              
            if (!dr.IsNull(institutionIdField)) 
              sttlObj.institutionId = (int) dr[institutionIdField]; 
            else 
              sttlObj.institutionId = int.MinValue;
              
            if (!dr.IsNull(versionField)) 
              sttlObj.version = (int) dr[versionField]; 
            else 
              sttlObj.version = int.MinValue;
            } 

        /// <summary>
        /// Records which DataSet, table and row this instance represents, letting a caller that
        /// already holds a row skip GetIdData.
        /// </summary>
        public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
            {
            dsRec = ds;
            dsRecTableName = tableName;
            dsRecTableRow = tableRow;
            }
                       
        public override void Dispose()
            {
            base.Clean();
            }

        /// <summary>
        /// Sends the entity's values to the insert procedure inside a transaction and, on success,
        /// stores the generated Id on the entity before committing. Returns sttlObj.id, which stays
        /// as it was when the procedure fails or reports no return value or Id.
        /// </summary>
        public int Insert()
            {
             spI_VtkStaffTitles SP     = new spI_VtkStaffTitles();
           
            //make the connection 
            base.DoBeginTransaction();
            // The transaction and its connection exist only after DoBeginTransaction, so these
            // assignments must follow it; the procedure call below runs inside that transaction.
            SP.SqlTransaction   = (SqlTransaction)appCon.Transaction;
            SP.SqlConnection    = (SqlConnection)appCon.TransactionConnection;
       
       
            //assign values 
            SP._Title = sttlObj.title;
            SP._Ver = (object)sttlObj.version;
            // A false flag is sent as 0 rather than left unset, so this parameter is assigned for
            // both values.
            if (sttlObj.isVolChiefSupervisor == false)
            {
              SP._IsVolChiefSupervisor = 0;
            }
            else
            {
              SP._IsVolChiefSupervisor = (object)sttlObj.isVolChiefSupervisor;
            }
            
            // Sentinel values (empty text, int.MinValue institution) leave their parameters unset,
            // so the procedure receives no value for them.
            if (sttlObj.description != string.Empty)
              SP._Description = sttlObj.description;
              
            if (sttlObj.scope != string.Empty)
              SP._Scope = sttlObj.scope;
              
            if (sttlObj.institutionId != int.MinValue)
              SP._InstitutionFK = (object)sttlObj.institutionId;
              
       
            StoredProcedures.spI_VtkStaffTitles spObj = new StoredProcedures.spI_VtkStaffTitles();
            
            // Success commits; failure rolls back and passes SP to ErrorHandler together with the
            // class and method names.
            if (spObj.Execute(ref SP))                    
                {
                if (SP._RETURN_VALUE != null)
                  {
                  if (SP._Id != null)
                    sttlObj.id = (int) SP._Id;          
                  }
                base.DoCommitTransaction();
                }  
            else
                {
                base.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("StaffTitle", "Insert", SP);    
                }
            
            SP.Dispose();
            spObj.Dispose();

            return sttlObj.id;  
            }
        
        /// <summary>
        /// Writes the entity through the update procedure. SP is filled only when the entity is
        /// changed and not new; the transaction and execution below run in either case.
        /// </summary>
        public void Update()
            {  
            // Reads the recorded row up front, so GetIdData or SetDataSetInfo must have run on
            // this instance.
            DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
 
            spU_VtkStaffTitles SP     = new spU_VtkStaffTitles();
  
            //Update the StaffTitle
            if (sttlObj.IsChanged && !sttlObj.IsNew)
                {
                // If any field was cleared to its sentinel while the stored column still holds a
                // value, every non-sentinel parameter is sent with _ConsiderNull true; otherwise
                // _ConsiderNull is false and only differing columns are sent besides Id, Title and
                // Ver.
                if (IsSettingValueToNull(dr))
                    {
                    SetAllProperties(SP, dr);
                    SP._ConsiderNull = true;
                    }
                else
                    {
                    SP._ConsiderNull = false;
                    SetChangedProperties(SP, dr);
                    }
                }  
       
            //make the connection 
            base.DoBeginTransaction();  
            SP.SqlTransaction   = (SqlTransaction)appCon.Transaction;
            SP.SqlConnection    = (SqlConnection)appCon.TransactionConnection;  

            StoredProcedures.spU_VtkStaffTitles spObj = new StoredProcedures.spU_VtkStaffTitles();
            
            if (spObj.Execute(ref SP))                   
                base.DoCommitTransaction();                
            else
                {
                base.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("StaffTitle", "Update", SP);    
                }
              
            SP.Dispose();
            spObj.Dispose();
            }
            
        /// <summary>
        /// Detects a field cleared in memory: a sentinel value (empty text, false, int.MinValue)
        /// whose column in the loaded row is not null. The flag is compared only against null, so
        /// stored IsVolChiefSupervisor = 0 with isVolChiefSupervisor = false also returns true and
        /// selects the full-write path.
        /// </summary>
        private bool IsSettingValueToNull(DataRow dr)
            {
            if (sttlObj.title == string.Empty && !dr.IsNull(titleField)) return true;
            if (sttlObj.isVolChiefSupervisor == false && !dr.IsNull(isVolChiefSupervisorField)) return true;
            if (sttlObj.description == string.Empty && !dr.IsNull(descriptionField)) return true;
            if (sttlObj.scope == string.Empty && !dr.IsNull(scopeField)) return true;
            if (sttlObj.institutionId == int.MinValue && !dr.IsNull(institutionIdField)) return true;
            if (sttlObj.version == int.MinValue && !dr.IsNull(versionField)) return true;
            
            return false;
            }
            
        /// <summary>
        /// Sets Id, Title and Ver unconditionally and every other parameter whose entity value is
        /// not its sentinel; sentinel fields stay unset. The dr parameter is not read.
        /// </summary>
        private void SetAllProperties(spU_VtkStaffTitles spParam, DataRow dr)
            {  
            spParam._Id = (object)sttlObj.id;
            spParam._Title = sttlObj.title;
            spParam._Ver = (object)sttlObj.version;
   
            if (sttlObj.isVolChiefSupervisor == true)
              spParam._IsVolChiefSupervisor = (object)sttlObj.isVolChiefSupervisor;
              
            if (sttlObj.description != string.Empty)
              spParam._Description = sttlObj.description;
              
            if (sttlObj.scope != string.Empty)
              spParam._Scope = sttlObj.scope;
              
            if (sttlObj.institutionId != int.MinValue)
              spParam._InstitutionFK = (object)sttlObj.institutionId;
              
            }
            
        /// <summary>
        /// Sets Id, Title and Ver unconditionally, then each other column only if it differs from
        /// the loaded row, or, where the row holds null, only if the entity holds a non-sentinel
        /// value. For example, stored Description "A" and entity "B" sends "B", while stored null
        /// and entity "" sends nothing.
        /// </summary>
        private void SetChangedProperties(spU_VtkStaffTitles spParam, DataRow dr)
            {  
            spParam._Id = (object)sttlObj.id;
            spParam._Title = sttlObj.title;
            spParam._Ver = (object)sttlObj.version;
   
            if (!dr.IsNull(isVolChiefSupervisorField))
              {
              if (sttlObj.isVolChiefSupervisor != (bool)dr[isVolChiefSupervisorField]) spParam._IsVolChiefSupervisor = (object)sttlObj.isVolChiefSupervisor;
              }
            else
              {
              if (sttlObj.isVolChiefSupervisor == true) spParam._IsVolChiefSupervisor = (object)sttlObj.isVolChiefSupervisor;
              }
              
            if (!dr.IsNull(descriptionField))
              {
              if (sttlObj.description != (string)dr[descriptionField]) spParam._Description = sttlObj.description;
              }
            else
              {
              if (sttlObj.description != string.Empty) spParam._Description = sttlObj.description;
              }
              
            if (!dr.IsNull(scopeField))
              {
              if (sttlObj.scope != (string)dr[scopeField]) spParam._Scope = sttlObj.scope;
              }
            else
              {
              if (sttlObj.scope != string.Empty) spParam._Scope = sttlObj.scope;
              }
              
            if (!dr.IsNull(institutionIdField))
              {
              if (sttlObj.institutionId != (int)dr[institutionIdField]) spParam._InstitutionFK = (object)sttlObj.institutionId;
              }
            else
              {
              if (sttlObj.institutionId != int.MinValue) spParam._InstitutionFK = (object)sttlObj.institutionId;
              }
              
            }
            
        /// <summary>
        /// Runs the delete procedure with Id and Ver only for a positive id; zero or a negative id,
        /// including the int.MinValue sentinel, skips the database entirely.
        /// </summary>
        public void Delete()
            {           
            if (sttlObj.id > 0)
                {
                spD_VtkStaffTitles SP     = new spD_VtkStaffTitles();
              
                //get the connection setup     
                base.DoBeginTransaction();
                SP.SqlTransaction   = (SqlTransaction)appCon.Transaction;
                SP.SqlConnection    = (SqlConnection)appCon.TransactionConnection; 
        
                //put in the values          
                SP._Id = sttlObj.id;
                SP._Ver = sttlObj.version;
        
                StoredProcedures.spD_VtkStaffTitles spObj = new StoredProcedures.spD_VtkStaffTitles();
            
                if (spObj.Execute(ref SP))                   
                    base.DoCommitTransaction();                
                else
                    {
                    base.DoRollbackTransaction();
                    ErrorHandle.ErrorHandler("StaffTitle", "Delete", SP);    
                    }
              
                SP.Dispose();
                spObj.Dispose(); 
                }
            }
            
        /// <summary>
        /// Builds the select for one row by key, quoting the number as text; for example, id 7
        /// gives SELECT * FROM VtkStaffTitles WHERE Id = '7'.
        /// </summary>
        public static string GetIdSelectString(int id)
            {                   
            return "SELECT * FROM " + StaffTitleMsSqlSrv.tableName + 
                   " WHERE Id = '" + id + "'";
            }  
           
        /// <summary>
        /// Delegates to the shared base check, passing this table and its Id column.
        /// </summary>
        public static bool DoesExist(int idValue)
            {
            return MsSqlDataSrv.DoesExist(idValue, tableName, idField);                                       
            }        
    }
}
