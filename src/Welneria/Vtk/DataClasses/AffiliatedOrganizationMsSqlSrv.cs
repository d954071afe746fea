/*
 * Reads and writes affiliated organization rows for an AffiliatedOrganizationBase. Reads go
 * through GetIdData, which records the single matching row, and Populate, which copies its columns
 * into the owner's fields. Writes run the spI, spU and spD stored procedures for
 * VtkAffiliatedOrganizations. Each write begins a transaction and binds the parameter object to
 * the connection's current transaction and connection. It then commits when Execute returns true,
 * and otherwise rolls back and passes the parameters to ErrorHandle.ErrorHandler. Update compares
 * the owner against the recorded row, so a row must have been loaded before it runs.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses
{
   /// <summary>
   /// MS SQL Server related logic for AffiliatedOrganization.
   /// </summary>

   public class AffiliatedOrganizationMsSqlSrv : MsSqlDataSrv, IDataSrv
   {

      #region Class fields.
      public static string tableName     = "VtkAffiliatedOrganizations";

      public const string idField          = "Id";
      /// <summary>
      /// The foreign keys are stored in the StationFK and OrganizationFK columns, while the owner
      /// exposes them as StationId and OrganizationId.
      /// </summary>
      public const string stationIdField = "StationFK";
      public const string organizationIdField = "OrganizationFK";
      public const string versionField     = "Ver";

      #endregion Class fields.

      #region Instance fields.

      private AffiliatedOrganizationBase aoObj;
      #endregion Instance fields.


      #region Constructors

      public AffiliatedOrganizationMsSqlSrv( AffiliatedOrganizationBase aoObj )
      {
         Initialize(aoObj);
      }

      private void Initialize( AffiliatedOrganizationBase aoObj )
      {
         this.aoObj    = aoObj;

         appCon        = aoObj.AppCon;

         databaseTableName = tableName;
      }
      #endregion Constructors


      #region IDataSrv Implementation


      public void GetIdData()
      {
         base.Clean();

         string tablename = tableName;
         SqlDataAdapter da = new SqlDataAdapter( GetIdSelectString(aoObj.ID), appCon.ConnectString );
         DataSet ds = new DataSet();
         da.Fill(ds, tablename);
         da.Dispose();
         // Only a single matching row is accepted. Otherwise an Exception reports the id and no
         // row is recorded.
         if( ds.Tables[0].Rows.Count == 1 )
            SetDataSetInfo(ds, tablename, 0);
         else
            throw new Exception("Cannot create AffiliatedOrganization instance. Invalid ID: " + aoObj.ID );
      }

      public void Populate()
      {
         Populate( dsRec.Tables[dsRecTableName].Rows[dsRecTableRow] );
      }

      /// <summary>
      /// DBNull in any column becomes int.MinValue, the same sentinel the validators treat as not
      /// entered, so a NULL StationFK reads back as a missing station.
      /// </summary>
      public void Populate(DataRow dr)
      {
         if( !dr.IsNull( idField ) )
            aoObj.id                     = (int)dr[idField];
         else
            aoObj.id                     = int.MinValue;

         if( !dr.IsNull( stationIdField ) )
            aoObj.stationId            = (int)dr[stationIdField];
         else
            aoObj.stationId            = int.MinValue;

         if( !dr.IsNull( organizationIdField ) )
            aoObj.organizationId       = (int)dr[organizationIdField];
         else
            aoObj.organizationId       = int.MinValue;

         if( !dr.IsNull( versionField ) )
            aoObj.version                = (int)dr[versionField];
         else
            aoObj.version                = int.MinValue;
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

      public int Insert()
      {
         spI_VtkAffiliatedOrganizations spParam     = new spI_VtkAffiliatedOrganizations();

         // The parameters are bound to appCon.Transaction and TransactionConnection after the
         // transaction is begun, so the insert runs inside that transaction.
         DoBeginTransaction();

         spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
         spParam.SqlConnection  = (SqlConnection)appCon.TransactionConnection;

         spParam._StationFK           = aoObj.stationId;
         spParam._OrganizationFK      = aoObj.organizationId;
         spParam._Ver                 = aoObj.version;

         StoredProcedures.spI_VtkAffiliatedOrganizations sp = new StoredProcedures.spI_VtkAffiliatedOrganizations();
         if( ( sp.Execute(ref spParam) ) == true )
         {
            // The new key is copied only when both the return value and the output Id are present.
            // Otherwise aoObj.id keeps its earlier value, which is 0 for an object made by
            // FillDataNew.
            if( ( spParam._RETURN_VALUE != null ) && ( spParam._Id != null ) )
               aoObj.id = (int)spParam._Id;

            DoCommitTransaction();
         }
         else
         {
            DoRollbackTransaction();           
            ErrorHandle.ErrorHandler("AffiliatedOrganization","Insert",spParam);
         }
         // Both the parameter object and the procedure wrapper are disposed after either outcome,
         // as long as ErrorHandler returns.
         spParam.Dispose();
         sp.Dispose();

         // Save stores this result as the object's id.
         return aoObj.id;
      }

      public void Update()
      {
         // Reads the row recorded at load time, so GetIdData or SetDataSetInfo must have run
         // first, which has not happened for a new object.
         DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];

         spU_VtkAffiliatedOrganizations spParam     = new spU_VtkAffiliatedOrganizations();
      
         // Save calls Update only for a changed, loaded object, so that is the case in which this
         // branch fills the parameters.
         if ( aoObj.IsChanged && !aoObj.IsNew)
         {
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

         StoredProcedures.spU_VtkAffiliatedOrganizations sp = new StoredProcedures.spU_VtkAffiliatedOrganizations();
         if( ( sp.Execute(ref spParam) ) == true )
            DoCommitTransaction();
         else
         {
            DoRollbackTransaction();
            ErrorHandle.ErrorHandler("AffiliatedOrganization","Update",spParam);
         }
         spParam.Dispose();
         sp.Dispose();
      }

      /// <summary>
      /// Returns true when a field now holds int.MinValue while the loaded row still has a value
      /// there, meaning the value is being cleared. For example, stationId int.MinValue against a
      /// row with StationFK 7 returns true. Fields are checked in order, and the first match
      /// decides.
      /// </summary>
      private bool IsSettingValueToNull( DataRow dr )
      {
         if( ( aoObj.stationId == int.MinValue ) && ( !dr.IsNull(stationIdField) ) )
            return true;
         else
            if( ( aoObj.organizationId == int.MinValue ) && ( !dr.IsNull(organizationIdField) ) )
            return true;
         else
            if( ( aoObj.version == int.MinValue ) && ( !dr.IsNull(versionField) ) )
            return true;
         else
            return false;
      }

      private void SetAllProperties(spU_VtkAffiliatedOrganizations spParam, DataRow dr)
      {
         spParam._Id                = aoObj.id;

         spParam._StationFK       = aoObj.stationId;
         spParam._OrganizationFK  = aoObj.organizationId;
         spParam._Ver             = aoObj.version;
      }
 
      private void SetChangedProperties(spU_VtkAffiliatedOrganizations spParam, DataRow dr)
      {
         spParam._Id                = aoObj.id;

         spParam._StationFK       = aoObj.stationId;
         spParam._OrganizationFK  = aoObj.organizationId;
         spParam._Ver             = aoObj.version;
      }

      public void Delete()
      {
         // Only ids above 0 reach the database, so an object from FillDataNew that was never
         // inserted is skipped silently.
         if( aoObj.id > 0 )
         { 
            spD_VtkAffiliatedOrganizations spParam     = new spD_VtkAffiliatedOrganizations();
            
            DoBeginTransaction();
            
            spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spParam.SqlConnection  = (SqlConnection)appCon.TransactionConnection;

            spParam._Id          = aoObj.id;
         spParam._Ver             = aoObj.version;

            StoredProcedures.spD_VtkAffiliatedOrganizations sp = new StoredProcedures.spD_VtkAffiliatedOrganizations();
            if( ( sp.Execute(ref spParam) ) == true )
               DoCommitTransaction();
            else
            {
               DoRollbackTransaction();
               ErrorHandle.ErrorHandler("AffiliatedOrganization","Delete",spParam);
            }
            spParam.Dispose();
            sp.Dispose();
         }
      }
    
      /// <summary>
      /// For id 7 this yields SELECT * FROM VtkAffiliatedOrganizations WHERE Id = '7'.
      /// </summary>
      public static string GetIdSelectString(int id)
      {
         return "SELECT * FROM " + tableName + " WHERE Id = '" + id.ToString() + "'";
      }

      /// <summary>
      /// Delegates to the shared MsSqlDataSrv.DoesExist with this table name and its Id column.
      /// </summary>
      public static bool DoesExist(int idValue)
      {
         return MsSqlDataSrv.DoesExist( idValue, tableName, idField );
      }
    }
}
