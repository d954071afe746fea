/*
 * Reads holiday rows from the VtkHolidays table into a HolidayBase. GetIdData fetches the row for
 * the object's ID and records the DataSet and row position with SetDataSetInfo. Populate then
 * copies that row, or a row supplied directly, into the object's fields.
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
  public class HolidayMsSqlSrv : MsSqlDataSrv, IDataSrv
  {
    // Database fields.
    public const string idField = "Id";
    public const string observanceDateField = "ObservanceDate";
    public const string holidayNameField = "HolidayName";
    public const string isFederalHolidayField = "IsFederalHoliday";
    public const string versionField = "Ver";

    // Object to update/insert.
    private HolidayBase holObj;

    public HolidayMsSqlSrv(HolidayBase holObj)
    {
      Initialize(holObj);
    }

    private void Initialize(HolidayBase holObj)
    {
      this.holObj = holObj;
      appCon = holObj.AppCon;
      databaseTableName = HolidayMsSqlSrv.tableName;
    }

    // Get data by id.
    public void GetIdData()
    {
	  Clean();

      string strDataSetTable = HolidayMsSqlSrv.tableName;
      // The select uses the object's current ID, so FillCommon must have set it before this runs.
      SqlDataAdapter dsCmd = new SqlDataAdapter(GetIdSelectString(holObj.ID), appCon.ConnectString);
      DataSet dsTemp = new DataSet();
      dsCmd.Fill(dsTemp, strDataSetTable);
      dsCmd.Dispose();
      // An ID that matches no row, or more than one, throws with the ID in the message.
      if(dsTemp.Tables[0].Rows.Count == 1)
	  {
		this.SetDataSetInfo(dsTemp,strDataSetTable, 0);
      }
      else
		throw new Exception("Cannot create Holiday instance. Invalid ID: " + holObj.ID);
    }// getIdData

    // Populate object.
    // This method populates the object based upon the recordset.
    public void Populate()
    {
      Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
    }

    public void Populate(DataRow dr)
    {
      // Nulls map to sentinels: int.MinValue for id and version, DateTime.MinValue for the date,
      // an empty name, and false for the federal flag. As a result, a null flag cannot be told
      // apart from a stored false.
      if(!dr.IsNull(idField))
        holObj.id = (Int32) dr[idField];
      else
        holObj.id = int.MinValue;

      if(!dr.IsNull(observanceDateField))
        holObj.observanceDate = (System.DateTime) dr[observanceDateField];
      else
        holObj.observanceDate = System.DateTime.MinValue;

      if(!dr.IsNull(holidayNameField))
        holObj.holidayName = (string) dr[holidayNameField];
      else
        holObj.holidayName = string.Empty;

      if(!dr.IsNull(isFederalHolidayField))
        holObj.isFederalHoliday = (bool) dr[isFederalHolidayField];
      else
        holObj.isFederalHoliday = false;

      if(!dr.IsNull(versionField))
        holObj.version = (Int32) dr[versionField];
      else
        holObj.version = int.MinValue;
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
      return 0;
    } // Insert

    public void Update()
    {
    }// update


    public void Delete()
    {
    } // delete

	public static string tableName = "VtkHolidays";

    public static string GetIdSelectString(int id)
	{
      // For id 12 this gives SELECT * FROM VtkHolidays WHERE Id = '12'.
      return "SELECT * FROM " + tableName + " WHERE " + idField + " = '" + id + "'";
	}

	public static bool DoesExist(int idValue)
	{
      // Passes this table and its id column to the shared existence check.
      return DoesExist(idValue, HolidayMsSqlSrv.tableName, HolidayMsSqlSrv.idField);
	}
  }// class
} // namespace
