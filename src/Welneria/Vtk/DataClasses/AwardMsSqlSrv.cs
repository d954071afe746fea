/*
 * Reads, inserts, updates and deletes rows of the VtkVolunteerAwards table for one AwardBase
 * entity, writing straight into its internal fields. GetIdData loads the row for the entity's ID
 * and records it through SetDataSetInfo. Populate copies that row into the entity, turning
 * database nulls into int.MinValue or string.Empty. Update reads the same stored row again to tell
 * which values were cleared, so a record must be loaded first. Insert, Update and Delete each open
 * a transaction, bind the stored-procedure parameters to it, then commit on success or roll back
 * and report through ErrorHandle.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses
{
   /// <summary>
   /// MS SQL Server related logic for Award.
   /// </summary>

   public class AwardMsSqlSrv : MsSqlDataSrv, IDataSrv
   {

      #region Class fields.
      /// <summary>
      /// Table queried by GetIdSelectString and DoesExist, and handed to the base class as
      /// databaseTableName in Initialize.
      /// </summary>
      public static string tableName     = "VtkVolunteerAwards";

      /// <summary>
      /// Column names read from loaded rows by Populate, IsSettingValueToNull and
      /// SetChangedProperties; idField is also passed to DoesExist.
      /// </summary>
      public const string idField          = "Id";
      public const string awardNameField   = "AwardName";
      public const string awardCodeField   = "AwardCode";
      public const string requiredHoursField = "RequiredHours";
      public const string awardHoursField  = "AwardHours";
      public const string awardTypeField   = "AwardType";
      public const string versionField     = "Ver";

      #endregion Class fields.

      #region Instance fields.

      private AwardBase awObj;
      #endregion Instance fields.


      #region Constructors

      public AwardMsSqlSrv( AwardBase awObj )
      {
         Initialize(awObj);
      }

      /// <summary>
      /// Takes the connection from the entity, so the transactions opened here run on the entity's
      /// ApplicationConnection.
      /// </summary>
      private void Initialize( AwardBase awObj )
      {
         this.awObj    = awObj;

         appCon        = awObj.AppCon;

         databaseTableName = tableName;
      }
      #endregion Constructors


      #region IDataSrv Implementation


      /// <summary>
      /// Loads the entity's row and keeps it as the current record. Zero rows or more than one row
      /// throw, with the ID in the message.
      /// </summary>
      public void GetIdData()
      {
         base.Clean();

         string tablename = tableName;
         // For ID 42 the query is SELECT * FROM VtkVolunteerAwards WHERE Id = '42'.
         SqlDataAdapter da = new SqlDataAdapter( GetIdSelectString(awObj.ID), appCon.ConnectString );
         DataSet ds = new DataSet();
         da.Fill(ds, tablename);
         da.Dispose();
         if( ds.Tables[0].Rows.Count == 1 )
            SetDataSetInfo(ds, tablename, 0);
         else
            throw new Exception("Cannot create Award instance. Invalid ID: " + awObj.ID );
      }

      /// <summary>
      /// Reads the DataSet, table name and row index stored by SetDataSetInfo, so GetIdData or
      /// SetDataSetInfo must have run first.
      /// </summary>
      public void Populate()
      {
         Populate( dsRec.Tables[dsRecTableName].Rows[dsRecTableRow] );
      }

      /// <summary>
      /// Each null column becomes a sentinel: int.MinValue for numbers and string.Empty for text.
      /// IsSettingValueToNull treats these same values as cleared, so a value loaded as null and
      /// left alone is not taken as a change to null.
      /// </summary>
      public void Populate(DataRow dr)
      {
         if( !dr.IsNull( idField ) )
            awObj.id                     = (int)dr[idField];
         else
            awObj.id                     = int.MinValue;

         if( !dr.IsNull( awardNameField ) )
            awObj.awardName              = (string)dr[awardNameField];
         else
            awObj.awardName              = string.Empty;

         if( !dr.IsNull( awardCodeField ) )
            awObj.awardCode              = (string)dr[awardCodeField];
         else
            awObj.awardCode              = string.Empty;

         if( !dr.IsNull( requiredHoursField ) )
            awObj.requiredHours          = (int)dr[requiredHoursField];
         else
            awObj.requiredHours          = int.MinValue;

         if( !dr.IsNull( awardHoursField ) )
            awObj.awardHours             = (int)dr[awardHoursField];
         else
            awObj.awardHours             = int.MinValue;

         if( !dr.IsNull( awardTypeField ) )
            awObj.awardType              = (string)dr[awardTypeField];
         else
            awObj.awardType              = string.Empty;

         if( !dr.IsNull( versionField ) )
            awObj.version                = (int)dr[versionField];
         else
            awObj.version                = int.MinValue;
      }

      public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
      {
         dsRec                         = ds;
         dsRecTableName                = tableName;
         dsRecTableRow                 = tableRow;
      }
      #endregion IDataSrv Implementation
    
      public override void Dispose()
      {
         base.Clean();
      }

      /// <summary>
      /// Writes the entity as a new row inside a transaction and returns its id. If the procedure
      /// fails or reports no new ID, the entity's existing id is returned.
      /// </summary>
      public int Insert()
      {
         spI_VtkVolunteerAwards spParam     = new spI_VtkVolunteerAwards();

         DoBeginTransaction();

         spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
         spParam.SqlConnection  = (SqlConnection)appCon.TransactionConnection;

         spParam._AwardName           = awObj.awardName;
         spParam._AwardCode           = awObj.awardCode;
         spParam._RequiredHours       = awObj.requiredHours;
         spParam._AwardHours          = awObj.awardHours;
         spParam._Ver                 = awObj.version;

         // AwardType is sent only when it has text, so an empty type leaves that parameter unset.
         if( awObj.awardType != string.Empty )
            spParam._AwardType        = awObj.awardType;

         StoredProcedures.spI_VtkVolunteerAwards sp = new StoredProcedures.spI_VtkVolunteerAwards();
         if( ( sp.Execute(ref spParam) ) == true )
         {
            // The generated ID is taken only when both the return value and the Id output came
            // back.
            if( ( spParam._RETURN_VALUE != null ) && ( spParam._Id != null ) )
               awObj.id = (int)spParam._Id;

            DoCommitTransaction();
         }
         else
         {
            DoRollbackTransaction();           
            ErrorHandle.ErrorHandler("Award","Insert",spParam);
         }
         spParam.Dispose();
         sp.Dispose();

         return awObj.id;
      }

      /// <summary>
      /// Rewrites the stored row, reading the record loaded by GetIdData to compare old and new
      /// values.
      /// </summary>
      public void Update()
      {
         DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];

         spU_VtkVolunteerAwards spParam     = new spU_VtkVolunteerAwards();
      
         // Field values are copied only for a changed object that is not new; otherwise only the
         // transaction and connection are set before the procedure runs.
         if ( awObj.IsChanged && !awObj.IsNew)
         {
            // If any field was cleared while the loaded column still holds a value, all fields go
            // out with _ConsiderNull true. For example, the row holds AwardCode 'A1' and the
            // entity now holds string.Empty.
            if ( IsSettingValueToNull( dr ) )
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
         spParam.SqlConnection  = (SqlConnection)appCon.TransactionConnection;

         StoredProcedures.spU_VtkVolunteerAwards sp = new StoredProcedures.spU_VtkVolunteerAwards();
         if( ( sp.Execute(ref spParam) ) == true )
            DoCommitTransaction();
         else
         {
            DoRollbackTransaction();
            ErrorHandle.ErrorHandler("Award","Update",spParam);
         }
         spParam.Dispose();
         sp.Dispose();
      }

      /// <summary>
      /// Checks the fields in order and returns true at the first one that holds its empty sentinel
      /// while the same column in the loaded row is not null.
      /// </summary>
      private bool IsSettingValueToNull( DataRow dr )
      {
         if( ( awObj.awardName == string.Empty ) && ( !dr.IsNull(awardNameField) ) )
            return true;
         else
            if( ( awObj.awardCode == string.Empty ) && ( !dr.IsNull(awardCodeField) ) )
            return true;
         else
            if( ( awObj.requiredHours == int.MinValue ) && ( !dr.IsNull(requiredHoursField) ) )
            return true;
         else
            if( ( awObj.awardHours == int.MinValue ) && ( !dr.IsNull(awardHoursField) ) )
            return true;
         else
            if( ( awObj.awardType == string.Empty ) && ( !dr.IsNull(awardTypeField) ) )
            return true;
         else
            if( ( awObj.version == int.MinValue ) && ( !dr.IsNull(versionField) ) )
            return true;
         else
            return false;
      }

      private void SetAllProperties(spU_VtkVolunteerAwards spParam, DataRow dr)
      {
         spParam._Id                = awObj.id;

         spParam._AwardName       = awObj.awardName;
         spParam._AwardCode       = awObj.awardCode;
         spParam._RequiredHours   = awObj.requiredHours;
         spParam._AwardHours      = awObj.awardHours;
         spParam._Ver             = awObj.version;

         if( awObj.awardType != string.Empty )
            spParam._AwardType    = awObj.awardType;
      }
 
      /// <summary>
      /// Copies every field except AwardType, which is sent only when it differs from the loaded
      /// value, or when the loaded column was null and the entity now has text. Example: row 'Gold'
      /// and entity 'Gold' leave _AwardType unset; a null row and entity 'Silver' send 'Silver'.
      /// </summary>
      private void SetChangedProperties(spU_VtkVolunteerAwards spParam, DataRow dr)
      {
         spParam._Id                = awObj.id;

         spParam._AwardName       = awObj.awardName;
         spParam._AwardCode       = awObj.awardCode;
         spParam._RequiredHours   = awObj.requiredHours;
         spParam._AwardHours      = awObj.awardHours;
         spParam._Ver             = awObj.version;

         if( !dr.IsNull(awardTypeField) )
         {
            if( awObj.awardType != (string)dr[awardTypeField] )
               spParam._AwardType = awObj.awardType;
         }
         else
            if( awObj.awardType != string.Empty )
            spParam._AwardType    = awObj.awardType;
      }

      /// <summary>
      /// Runs only for a positive ID, so an entity never inserted (ID 0) or loaded with a null Id
      /// (int.MinValue) is skipped. The version is sent along with the ID.
      /// </summary>
      public void Delete()
      {
         if( awObj.id > 0 )
         { 
            spD_VtkVolunteerAwards spParam     = new spD_VtkVolunteerAwards();
            
            DoBeginTransaction();
            
            spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spParam.SqlConnection  = (SqlConnection)appCon.TransactionConnection;

            spParam._Id          = awObj.id;
            spParam._Ver         = awObj.version;

            StoredProcedures.spD_VtkVolunteerAwards sp = new StoredProcedures.spD_VtkVolunteerAwards();
            if( ( sp.Execute(ref spParam) ) == true )
               DoCommitTransaction();
            else
            {
               DoRollbackTransaction();
               ErrorHandle.ErrorHandler("Award","Delete",spParam);
            }
            spParam.Dispose();
            sp.Dispose();
         }
      }
    
      public static string GetIdSelectString(int id)
      {
         return "SELECT * FROM " + tableName + " WHERE Id = '" + id.ToString() + "'";
      }

      /// <summary>
      /// Delegates to the base class check, passing this table and its Id column.
      /// </summary>
      public static bool DoesExist(int idValue)
      {
         return MsSqlDataSrv.DoesExist( idValue, tableName, idField );
      }
    }
}
