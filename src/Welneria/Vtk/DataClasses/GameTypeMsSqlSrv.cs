/*
 * Moves a GameTypeBase between its object fields and the VtkGameType table. GetIdData reads the
 * row for the object's ID and remembers the DataSet, table name and row index through
 * SetDataSetInfo. Populate copies that row into the object's fields, and Update later reads the
 * same row to compare against. Insert, Update and Delete each run one stored procedure inside a
 * transaction taken from the application connection. On success they commit; on failure they roll
 * back and hand the parameters to ErrorHandle.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses
{
  public class GameTypeMsSqlSrv : MsSqlDataSrv, IDataSrv
  {
    // Database fields.
    public const string idField = "Id";
    public const string nameField = "Name";
    public const string codeField = "Code";
    /// <summary>
    /// The version column is named Ver in the table, unlike the property.
    /// </summary>
    public const string versionField = "Ver";

    // Object to update/insert.
    private GameTypeBase gmtObj;

    public GameTypeMsSqlSrv(GameTypeBase gmtObj)
    {
      Initialize(gmtObj);
    }

    private void Initialize(GameTypeBase gmtObj)
    {
      this.gmtObj = gmtObj;
      appCon = gmtObj.AppCon;
      databaseTableName = GameTypeMsSqlSrv.tableName;
    }

    // Get data by id.
    public void GetIdData()
    {
	  Clean();

      string strDataSetTable = GameTypeMsSqlSrv.tableName;
      // The adapter opens and closes its own connection from the connect string, outside any
      // transaction held by appCon.
      SqlDataAdapter dsCmd = new SqlDataAdapter(GetIdSelectString(gmtObj.ID), appCon.ConnectString);
      DataSet dsTemp = new DataSet();
      dsCmd.Fill(dsTemp, strDataSetTable);
      dsCmd.Dispose();
      // Exactly one row is required; an ID with no row throws, and the stored row index is always
      // 0.
      if(dsTemp.Tables[0].Rows.Count == 1)
	  {
		this.SetDataSetInfo(dsTemp,strDataSetTable, 0);
      }
      else
		throw new Exception("Cannot create GameType instance. Invalid ID: " + gmtObj.ID);
    }// getIdData

    // Populate object.
    // This method populates the object based upon the recordset.
    public void Populate()
    {
      Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
    }

    public void Populate(DataRow dr)
    {
      // Null columns become sentinels instead of nulls: int.MinValue for id and version, and an
      // empty string for name and code. IsSettingValueToNull and the validators in GameTypeBase
      // test for these same sentinels.
      if(!dr.IsNull(idField))
        gmtObj.id = (Int32) dr[idField];
      else
        gmtObj.id = int.MinValue;

      if(!dr.IsNull(nameField))
        gmtObj.name = (string) dr[nameField];
      else
        gmtObj.name = string.Empty;

      if(!dr.IsNull(codeField))
        gmtObj.code = (string) dr[codeField];
      else
        gmtObj.code = string.Empty;

      if(!dr.IsNull(versionField))
        gmtObj.version = (Int32) dr[versionField];
      else
        gmtObj.version = int.MinValue;
    }


    public void SetDataSetInfo(DataSet ds , string tableName , int tableRow)
    {
	  dsRec = ds;
	  dsRecTableName = tableName;
	  dsRecTableRow = tableRow;
    }

    public override void Dispose()
    {
      Clean();
    }

    public int Insert()
    {
	  Parameters.spI_VtkGameType spParam = new Parameters.spI_VtkGameType();

      DoBeginTransaction();

	  // The procedure must run on the transaction's own connection, so both the transaction and
	  // its connection come from appCon after DoBeginTransaction.
	  spParam.SqlTransaction = (SqlTransaction) appCon.Transaction;
	  spParam.SqlConnection = (SqlConnection) appCon.TransactionConnection;

      spParam._Name = gmtObj.name;
      spParam._Code = gmtObj.code;
      spParam._Ver = (object) gmtObj.version;
	
      StoredProcedures.spI_VtkGameType sp = new StoredProcedures.spI_VtkGameType();
      if(sp.Execute(ref spParam))
	  {
        // Only the id assignment is guarded by this test; the commit below runs whenever Execute
        // succeeds. If no id comes back, the object keeps its prior id, and Save then stores that
        // value.
        if (spParam._RETURN_VALUE != null && spParam._Id != null)
          gmtObj.id = (Int32) spParam._Id; ;

          DoCommitTransaction();
      }
      else
      {
        DoRollbackTransaction();
		ErrorHandle.ErrorHandler("GameType", "Insert", spParam);
      }
      spParam.Dispose();
      sp.Dispose();

      return gmtObj.id;
    } // Insert

    public void Update()
    {
      // Update reads the row remembered by SetDataSetInfo, so GetIdData must have run for this
      // object first.
      DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];

      Parameters.spU_VtkGameType spParam = new Parameters.spU_VtkGameType();

      if (gmtObj.IsChanged && !gmtObj.IsNew)
      {
	    // A field reset to its sentinel while the stored row still has a value means the caller
	    // cleared it, so _ConsiderNull is set. For example, a stored name of 'Chess' with the
	    // property now empty gives true.
	    if (IsSettingValueToNull(dr))
	    {
	      SetAllProperties(spParam, dr);
		  spParam._ConsiderNull = (object) true;
	    }
	    else
	    {
		  spParam._ConsiderNull = (object) false;
	      SetChangedProperties(spParam, dr);
	    }
	  }

      DoBeginTransaction();

	  spParam.SqlTransaction = (SqlTransaction) appCon.Transaction;
	  spParam.SqlConnection = (SqlConnection) appCon.TransactionConnection;

      StoredProcedures.spU_VtkGameType sp = new StoredProcedures.spU_VtkGameType();
      if (sp.Execute(ref spParam))
      {
        DoCommitTransaction();
      }
      else
      {        
        DoRollbackTransaction();
        ErrorHandle.ErrorHandler("GameType", "Update", spParam);
      }
	  spParam.Dispose();
	  sp.Dispose();
    }// update

	private bool IsSettingValueToNull(DataRow dr)
	{
	  if (gmtObj.name == string.Empty && !dr.IsNull(nameField))
	    return true;
	  else if (gmtObj.code == string.Empty && !dr.IsNull(codeField))
	    return true;
	  else if (gmtObj.version == int.MinValue && !dr.IsNull(versionField))
	    return true;
	  else
	    return false;
    }

	private void SetAllProperties(Parameters.spU_VtkGameType spParam, DataRow dr)
	{
      spParam._Id = (object) gmtObj.id;
      spParam._Name = gmtObj.name;
      spParam._Code = gmtObj.code;
      spParam._Ver = (object) gmtObj.version;
	}

	private void SetChangedProperties(Parameters.spU_VtkGameType spParam, DataRow dr)
	{
      spParam._Id = (object) gmtObj.id;
      spParam._Name = gmtObj.name;
      spParam._Code = gmtObj.code;
      spParam._Ver = (object) gmtObj.version;
	}

    public void Delete()
    {
      // Ids of 0 or less, such as the 0 given to unsaved objects, make Delete do nothing.
      if (gmtObj.id > 0)
      {
		Parameters.spD_VtkGameType spParam = new Parameters.spD_VtkGameType();

        DoBeginTransaction();

	    spParam.SqlTransaction = (SqlTransaction) appCon.Transaction;
	    spParam.SqlConnection = (SqlConnection) appCon.TransactionConnection;
        spParam._Id = (object) gmtObj.id;
        // The current version is sent with the id to the delete procedure.
        spParam._Ver = (object) gmtObj.version;
    
        StoredProcedures.spD_VtkGameType sp = new StoredProcedures.spD_VtkGameType();
        if (sp.Execute(ref spParam))
        {
          DoCommitTransaction();
        }
        else
        {
          DoRollbackTransaction();
          ErrorHandle.ErrorHandler("GameType", "Delete", spParam);
        }
	  
        spParam.Dispose();
        sp.Dispose();
      }// if we have an id
    } // delete

	public static string tableName = "VtkGameType";

    public static string GetIdSelectString(int id)
	{
      // For id 7 this yields SELECT * FROM VtkGameType WHERE Id = '7'.
      return "SELECT * FROM " + tableName + " WHERE " + idField + " = '" + id + "'";
	}

	public static bool DoesExist(int idValue)
	{
      // Passes this table and its id column to the shared existence check.
      return DoesExist(idValue, GameTypeMsSqlSrv.tableName, GameTypeMsSqlSrv.idField);
	}
  }// class
} // namespace
