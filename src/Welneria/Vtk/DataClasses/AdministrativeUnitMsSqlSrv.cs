/*
 * Loads administrative unit rows from the VtkAdministrativeUnits table into an
 * AdministrativeUnitBase. GetIdData queries by the owner's id and records the single matching row
 * through SetDataSetInfo. Populate() then reads that recorded row, and Populate(DataRow) copies
 * its columns into the owner's fields, turning DBNull into int.MinValue or string.Empty. The
 * static DoesExist and GetIdSelectString need no instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
   /// <summary>
   /// MS SQL Server related logic for AdministrativeUnit.
   /// </summary>

   public class AdministrativeUnitMsSqlSrv : MsSqlDataSrv, IDataSrv
   {

      #region Class fields.
      public static string tableName       = "VtkAdministrativeUnits";

      public const string idField          = "Id";
      public const string unitNameField    = "UnitName";
      public const string unitNumberField  = "UnitNumber";
      public const string typeField        = "Type";
      /// <summary>
      /// The version column is named Ver, not Version, so rows must be read through these constants
      /// rather than through property names.
      /// </summary>
      public const string versionField     = "Ver";

      #endregion Class fields.

      #region Instance fields.

      private AdministrativeUnitBase auObj;
      #endregion Instance fields.


      #region Constructors

      public AdministrativeUnitMsSqlSrv( AdministrativeUnitBase auObj )
      {
         Initialize(auObj);
      }

      private void Initialize( AdministrativeUnitBase auObj )
      {
         this.auObj    = auObj;

         appCon        = auObj.AppCon;

         databaseTableName = tableName;
      }
      #endregion Constructors


      #region IDataSrv Implementation


      public void GetIdData()
      {
         base.Clean();

         string tablename = tableName;
         SqlDataAdapter da = new SqlDataAdapter( GetIdSelectString(auObj.ID), appCon.ConnectString );
         DataSet ds = new DataSet();
         da.Fill(ds, tablename);
         da.Dispose();
         // Exactly one row must come back. Zero or several rows throw an Exception that names the
         // id, and SetDataSetInfo is not called.
         if( ds.Tables[0].Rows.Count == 1 )
            SetDataSetInfo(ds, tablename, 0);
         else
            throw new Exception("Cannot create AdministrativeUnit instance. Invalid ID: " + auObj.ID );
      }

      public void Populate()
      {
         // Reads the row recorded by SetDataSetInfo, so GetIdData must have succeeded first.
         Populate( dsRec.Tables[dsRecTableName].Rows[dsRecTableRow] );
      }

      /// <summary>
      /// Each null column maps to a sentinel. For example, a row with UnitNumber NULL gives
      /// unitNumber int.MinValue, and a NULL Type gives string.Empty, so callers test for those
      /// values rather than for null.
      /// </summary>
      public void Populate(DataRow dr)
      {
         if( !dr.IsNull( idField ) )
            auObj.id                     = (int)dr[idField];
         else
            auObj.id                     = int.MinValue;

         if( !dr.IsNull( unitNameField ) )
            auObj.unitName               = (string)dr[unitNameField];
         else
            auObj.unitName               = string.Empty;

         if( !dr.IsNull( unitNumberField ) )
            auObj.unitNumber             = (int)dr[unitNumberField];
         else
            auObj.unitNumber             = int.MinValue;

         if( !dr.IsNull( typeField ) )
            auObj.type                   = (string)dr[typeField];
         else
            auObj.type                   = string.Empty;

         if( !dr.IsNull( versionField ) )
            auObj.version                = (int)dr[versionField];
         else
            auObj.version                = int.MinValue;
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
         return 0;
      }

      public void Update()
      {
      }

      public void Delete()
      {
      }

      /// <summary>
      /// For id 42 this yields SELECT * FROM VtkAdministrativeUnits WHERE Id = '42', so the quoted
      /// number is compared against the Id column.
      /// </summary>
      public static string GetIdSelectString(int id)
      {
         return "SELECT * FROM " + tableName + " WHERE Id = '" + id.ToString() + "'";
      }

      public static bool DoesExist(int idValue)
      {
         return MsSqlDataSrv.DoesExist( idValue, tableName, idField );
      }
    }
}
