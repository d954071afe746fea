/*
 * Reads one row of VtkState into a StateBase. GetIdData fetches the row for the entity's ID into a
 * new DataSet and records its table and position with SetDataSetInfo, and Populate() then reads
 * that recorded row and copies each column into the entity's protected internal fields. The
 * entity's connection supplies the connection string, so the constructor's Initialize step must
 * run before any load.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
public class StateMsSqlSrv : MsSqlDataSrv, IDataSrv
    {  
        //DataSet and fields as it relates to the Source (Database)
        public static string tableName = "VtkState";
        public const string idField = "Id";
        public const string stateNameField = "StateName";
        public const string abbreviationField = "Abbreviation";
        public const string vACodeField = "VACode";
        public const string versionField = "Ver";

        /// <summary>
        /// The entity that Populate fills; its ID also selects the row in GetIdData.
        /// </summary>
        private StateBase stateObj;
        
        #region constructors
        public StateMsSqlSrv(StateBase stateObj)
            {
            Initialize(stateObj);
            }
        #endregion
        
        private void Initialize(StateBase stateObj)
            {
      			this.stateObj = stateObj;
      			appCon        = stateObj.AppCon;
      			databaseTableName = tableName;   		
        		}
        
        public void GetIdData()
            {
            base.Clean();

            string tableName = StateMsSqlSrv.tableName;
            SqlDataAdapter sda = new SqlDataAdapter(GetIdSelectString(stateObj.ID), appCon.ConnectString);
            
            DataSet ds = new DataSet();
            sda.Fill(ds, tableName);      
            sda.Dispose();
           
            // Only a single match is accepted; no row or several rows throw with the requested ID
            // in the message.
            if (ds.Tables[0].Rows.Count == 1)
                SetDataSetInfo(ds, tableName, 0);     
            else
                throw new Exception("Cannot create State instance. Invalid ID: " + stateObj.ID);
            }

        public void Populate()
            {
            Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
            }
        
        /// <summary>
        /// Null columns become string.Empty for the text fields and int.MinValue for Id and Ver, so
        /// the entity never holds DBNull; a non-null value of another type fails the cast.
        /// </summary>
        public void Populate(DataRow dr)
            {
            if (!dr.IsNull(idField)) 
              stateObj.id = (int) dr[idField]; 
            else 
              stateObj.id = int.MinValue;
              
            if (!dr.IsNull(stateNameField)) 
              stateObj.stateName = (string) dr[stateNameField]; 
            else 
              stateObj.stateName = string.Empty;
              
            if (!dr.IsNull(abbreviationField)) 
              stateObj.abbreviation = (string) dr[abbreviationField]; 
            else 
              stateObj.abbreviation = string.Empty;
              
            if (!dr.IsNull(vACodeField)) 
              stateObj.vACode = (string) dr[vACodeField]; 
            else 
              stateObj.vACode = string.Empty;
              
            if (!dr.IsNull(versionField)) 
              stateObj.version = (int) dr[versionField]; 
            else 
              stateObj.version = int.MinValue;
            } 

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
            
        public int Insert()
        {
        return 0;
        }
        
        public void Update()
        {
        }
          
        public void Delete()
        {
        }
        
        /// <summary>
        /// Embeds the id as a quoted literal; for example, 12 gives SELECT * FROM VtkState WHERE Id
        /// = '12'.
        /// </summary>
        public static string GetIdSelectString(int id)
            {                   
            return "SELECT * FROM " + StateMsSqlSrv.tableName + 
                   " WHERE Id = '" + id + "'";
            }
           
        /// <summary>
        /// Passes this table and its Id column to the shared base check; StateBase.DoesExist calls
        /// this.
        /// </summary>
        public static bool DoesExist(int idValue)
            {
            return MsSqlDataSrv.DoesExist(idValue, tableName, idField);                                       
            }
    }
}
