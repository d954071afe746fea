/*
 * Reads rows of the VtkLanguages table into a LanguageBase object. GetIdData queries by the
 * object's id, requires exactly one row, and records that DataSet and row position through
 * SetDataSetInfo. The parameterless Populate reads the recorded row, so GetIdData or
 * SetDataSetInfo must run first. Populate(DataRow) copies each column into the object's fields and
 * maps NULL to string.Empty for text or Int32.MinValue for integers.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses
{
  public class LanguageMsSqlSrv : MsSqlDataSrv, IDataSrv
  {
    public const string idField = "Id";
    public const string languageNameField = "LanguageName";
    public const string cultureField = "Culture";
    public const string cultureIdentifierField = "CultureIdentifier";
    public const string countryOrRegionField = "CountryOrRegion";
    public const string languageWithLocaleField = "LanguageWithLocale";
    public const string versionField = "Ver";


    /// <summary>
    /// The field is static so the static GetIdSelectString and DoesExist use the same table name as
    /// the instances.
    /// </summary>
    public static string tableName = "VtkLanguages";
    /// <summary>
    /// This is the entity whose protected internal fields Populate writes directly.
    /// </summary>
    private LanguageBase langObj;

    public LanguageMsSqlSrv(LanguageBase langObj)
    {
      Initialize(langObj);
    }

    private void Initialize(LanguageBase langObj)
    {
      this.langObj = langObj;
      appCon = langObj.AppCon;
      databaseTableName = tableName;
    }


    public void GetIdData()
    {
      // Clean the data helper member variables
      base.Clean();
      string idTableName = tableName;

      // The adapter is built from the connection string, so this read uses its own connection
      // rather than appCon's transaction connection.
      SqlDataAdapter da = new SqlDataAdapter(GetIdSelectString(langObj.ID), appCon.ConnectString);
      DataSet ds = new DataSet();
      da.Fill(ds, idTableName);
      da.Dispose();

      // Exactly one row is required; for example, an id of 7 with no matching row throws "Invalid
      // ID: 7" and SetDataSetInfo is not called.
      if (ds.Tables[0].Rows.Count == 1)
        SetDataSetInfo(ds, idTableName, 0);
      else
        throw new Exception("Cannot create Language instance. Invalid ID: " + langObj.ID);
    }


    /// <summary>
    /// This indexes the recorded DataSet by table name and row, so it fails if no DataSet has been
    /// recorded yet.
    /// </summary>
    public void Populate()
    {
      Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
    }

    /// <summary>
    /// The casts assume Id and Ver hold int and the other columns hold strings; because NULL
    /// becomes a marker, no string field is left null.
    /// </summary>
    public void Populate(DataRow dr)
    {
      // Entity identifier
      if (!dr.IsNull(idField))
        langObj.id = (int) dr[idField];
      else
        langObj.id = System.Int32.MinValue;

      // Text field
      if (!dr.IsNull(languageNameField))
        langObj.languageName = (string) dr[languageNameField];
      else
        langObj.languageName = string.Empty;

      // Text field
      if (!dr.IsNull(cultureField))
        langObj.culture = (string) dr[cultureField];
      else
        langObj.culture = string.Empty;

      // Text field
      if (!dr.IsNull(cultureIdentifierField))
        langObj.cultureIdentifier = (string) dr[cultureIdentifierField];
      else
        langObj.cultureIdentifier = string.Empty;

      // Text field
      if (!dr.IsNull(countryOrRegionField))
        langObj.countryOrRegion = (string) dr[countryOrRegionField];
      else
        langObj.countryOrRegion = string.Empty;

      // Text field
      if (!dr.IsNull(languageWithLocaleField))
        langObj.languageWithLocale = (string) dr[languageWithLocaleField];
      else
        langObj.languageWithLocale = string.Empty;

      // Concurrency violation field
      if (!dr.IsNull(versionField))
        langObj.version = (int) dr[versionField];
      else
        langObj.version = System.Int32.MinValue;                                                    
    }


    /// <summary>
    /// The values are stored as given, with no check that the table or row exists; the check
    /// happens later when Populate indexes them.
    /// </summary>
    public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
    {
      dsRec = ds;
      dsRecTableName = tableName;
      dsRecTableRow = tableRow;
    }
                
    
    public override void Dispose()
    {
      base.Clean ();     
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
    /// The id is inserted as a quoted literal; for example, 7 gives SELECT * FROM VtkLanguages
    /// WHERE Id = '7'.
    /// </summary>
    public static string GetIdSelectString(int id)
    {
      return "SELECT * FROM " + tableName + " WHERE Id = '" + id + "'";
    }


    /// <summary>
    /// Passes this table and its Id column to the shared existence check.
    /// </summary>
    public static bool DoesExist(int idValue)
    {
      return MsSqlDataSrv.DoesExist(idValue, tableName, idField);
    }
  }
}
