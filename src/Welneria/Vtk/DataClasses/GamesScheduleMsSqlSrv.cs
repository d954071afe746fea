/*
 * Maps a games schedule entity to the VtkGamesSchedule table. GetIdData loads exactly one row by
 * id and records it with SetDataSetInfo. Populate copies that row's columns into the entity,
 * turning NULLs into int.MinValue or DateTime.MinValue. Insert, Update and Delete call
 * stored-procedure wrappers inside a transaction taken from the entity's connection, committing on
 * success and otherwise rolling back and reporting through ErrorHandle. Insert and Update send
 * every column as it stands, without sentinel checks.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses
{
	public class GamesScheduleMsSqlSrv: MsSqlDataSrv, IDataSrv
	{
		public static string tableName = "VtkGamesSchedule";

		public const string idField = "Id";
		public const string hostStationFkField = "HostStationFk";
		public const string gameTypeFkField = "GameTypeFk";
		public const string startDateField = "StartDate";
		public const string endDateField = "EndDate";
		public const string versionField = "Ver";

		/// <summary>
		/// This is the entity whose protected internal fields are filled on load and read for
		/// writes. Initialize sets it once.
		/// </summary>
		private GamesScheduleBase gmsObj;
		///
		/// <constructor name="GamesScheduleMsSqlSrv">
		/// Initializes an instance of the GamesScheduleMsSqlSrv class.
		/// </constructor>
		///
		public GamesScheduleMsSqlSrv(GamesScheduleBase gmsObj)
		{
			Initialize(gmsObj);
		}
		
		private void Initialize(GamesScheduleBase gmsObj)
		{
			this.gmsObj = gmsObj;
			// The entity's connection supplies the connect string for loading, and the transaction
			// and connection for each stored-procedure call.
			this.appCon = gmsObj.AppCon;
			this.databaseTableName = GamesScheduleMsSqlSrv.tableName;
		}

		public void GetIdData()
		{
			Clean();
			SqlDataAdapter table;
			DataSet dataSet;
			string tableName;
			tableName = GamesScheduleMsSqlSrv.tableName;
			table = new SqlDataAdapter(GamesScheduleMsSqlSrv.GetIdSelectString( gmsObj.ID ), appCon.ConnectString );
			dataSet = new DataSet();
			table.Fill(dataSet, tableName);
			table.Dispose();
			// Zero rows (an unknown id) and duplicate rows both throw. On success, row 0 is
			// recorded for Populate() and Update.
			if (dataSet.Tables[0].Rows.Count == 1)
			{
				SetDataSetInfo(dataSet, tableName, 0);
			}
			else
			{
				throw new Exception("Cannot create GamesSchedule instance. Invalid ID: " + gmsObj.ID);
			}
		}
		
		public void Populate()
		{
			// This needs GetIdData or SetDataSetInfo to have run first.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}
		
		public void Populate(DataRow dr)
		{
			// A NULL column becomes int.MinValue or DateTime.MinValue. These are the same
			// sentinels that IsSettingValueToNull tests and that GamesScheduleBase's validators
			// reject.
			if (!dr.IsNull(GamesScheduleMsSqlSrv.idField))
				gmsObj.id = (int) dr[GamesScheduleMsSqlSrv.idField];
			else
				gmsObj.id = int.MinValue;
			
			if (!dr.IsNull(GamesScheduleMsSqlSrv.hostStationFkField))
				gmsObj.hostStationFk = (int) dr[GamesScheduleMsSqlSrv.hostStationFkField];
			else
				gmsObj.hostStationFk = int.MinValue;
			
			if (!dr.IsNull(GamesScheduleMsSqlSrv.gameTypeFkField))
				gmsObj.gameTypeFk = (int) dr[GamesScheduleMsSqlSrv.gameTypeFkField];
			else
				gmsObj.gameTypeFk = int.MinValue;
			
			if (!dr.IsNull(GamesScheduleMsSqlSrv.startDateField))
				gmsObj.startDate = (DateTime) dr[GamesScheduleMsSqlSrv.startDateField];
			else
				gmsObj.startDate = DateTime.MinValue;
			
			if (!dr.IsNull(GamesScheduleMsSqlSrv.endDateField))
				gmsObj.endDate = (DateTime) dr[GamesScheduleMsSqlSrv.endDateField];
			else
				gmsObj.endDate = DateTime.MinValue;
			
			if (!dr.IsNull(GamesScheduleMsSqlSrv.versionField))
				gmsObj.version = (int) dr[GamesScheduleMsSqlSrv.versionField];
			else
				gmsObj.version = int.MinValue;
		}
		
		/// <summary>
		/// Records the DataSet, table and row that the later Populate() and Update calls read.
		/// GetIdData always passes row 0.
		/// </summary>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
		{
			dsRec = ds;
			dsRecTableName = tableName;
			dsRecTableRow = tableRow;
		}

		public override void Dispose()
		{
			this.Clean();
		}
		
		///
		/// <method name="Insert">
		/// Insert a record for the given instance
		/// </method>
		///
		public int Insert()
		{
			spI_VtkGamesSchedule spParam;
			StoredProcedures.spI_VtkGamesSchedule sp;
			
			spParam = new spI_VtkGamesSchedule();
			DoBeginTransaction();
			
			spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
			
			// All four values and the version are sent as they stand. An unset field therefore
			// reaches the procedure as int.MinValue or DateTime.MinValue, the values the Validate
			// methods in GamesScheduleBase report as missing.
			spParam._HostStationFk = gmsObj.hostStationFk;
			spParam._GameTypeFk = gmsObj.gameTypeFk;
			spParam._StartDate = gmsObj.startDate;
			spParam._EndDate = gmsObj.endDate;
			spParam._Ver = gmsObj.version;

			sp = new StoredProcedures.spI_VtkGamesSchedule();
			if (sp.Execute(ref spParam))
			{
				// The new id is copied only when both the return value and the output id are
				// non-null. Otherwise the entity keeps its earlier id, which is what this method
				// returns.
				if (spParam._RETURN_VALUE != null && spParam._Id != null)
					gmsObj.id = (int)spParam._Id;
				DoCommitTransaction();
			}
			else
			{
				// The transaction is rolled back before ErrorHandler receives the parameter
				// object.
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("GamesSchedule", "Insert", spParam);
			}
			spParam.Dispose();
			sp.Dispose();
			return gmsObj.id;
		}
		
		///
		/// <method name="Update">
		/// Updates a record for the given instance
		/// </method>
		///
		public void Update()
		{
			// The loaded row is the before-image compared against the entity's fields.
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
			spU_VtkGamesSchedule spParam = new spU_VtkGamesSchedule();
			
			// Parameters are filled only for a changed entity that is not new.
			// IsSettingValueToNull decides only _ConsiderNull here, because SetAllProperties and
			// SetChangedProperties assign the same six values, so both branches send every field.
			if (gmsObj.IsChanged && !gmsObj.IsNew)
			{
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
			StoredProcedures.spU_VtkGamesSchedule sp = new StoredProcedures.spU_VtkGamesSchedule();
			if (sp.Execute(ref spParam))
			{
				DoCommitTransaction();
			}
			else
			{
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("GamesSchedule", "Update", spParam);
			}
			spParam.Dispose();
			sp.Dispose();
		}

		/// <summary>
		/// Returns true at the first field where the entity holds its sentinel while the row holds
		/// a value. Example: a row with HostStationFk 5 and an entity with hostStationFk
		/// int.MinValue returns true.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
		{
			//Check value to make sure if any of the properties of the instance are null (most likely is).
			if (gmsObj.hostStationFk == int.MinValue
				&& !dr.IsNull(GamesScheduleMsSqlSrv.hostStationFkField))
				return true;
			else if (gmsObj.gameTypeFk == int.MinValue
				&& !dr.IsNull(GamesScheduleMsSqlSrv.gameTypeFkField))
				return true;
			else if (gmsObj.startDate == DateTime.MinValue
				&& !dr.IsNull(GamesScheduleMsSqlSrv.startDateField))
				return true;
			else if (gmsObj.endDate == DateTime.MinValue
				&& !dr.IsNull(GamesScheduleMsSqlSrv.endDateField))
				return true;
			else if (gmsObj.version == int.MinValue
				&& !dr.IsNull(GamesScheduleMsSqlSrv.versionField))
				return true;
			else
				return false;
		}
		
		private void SetAllProperties(spU_VtkGamesSchedule spParam, DataRow dr)
		{
			spParam._Id = gmsObj.id;
			spParam._HostStationFk = gmsObj.hostStationFk;
			spParam._GameTypeFk = gmsObj.gameTypeFk;
			spParam._StartDate = gmsObj.startDate;
			spParam._EndDate = gmsObj.endDate;
			spParam._Ver = gmsObj.version;
		}

		private void SetChangedProperties(spU_VtkGamesSchedule spParam, DataRow dr)
		{
			//  These don't change, assign it with it's value.
			spParam._Id = gmsObj.id;
			spParam._HostStationFk = gmsObj.hostStationFk;
			spParam._GameTypeFk = gmsObj.gameTypeFk;
			spParam._StartDate = gmsObj.startDate;
			spParam._EndDate = gmsObj.endDate;
			spParam._Ver = gmsObj.version;
			
		}
		
		///
		/// <method name="Delete">
		/// Deletes a record for the given instance
		/// </method>
		///
		public void Delete()
		{
			// Only ids above zero reach the procedure. A new entity with id 0 is skipped without
			// any call or error. The loaded version is sent along with the id.
			if (gmsObj.id > 0)
			{
				spD_VtkGamesSchedule spParam = new spD_VtkGamesSchedule();
				
				DoBeginTransaction();
				spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
				spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
	
				spParam._Id = gmsObj.id;
				spParam._Ver = gmsObj.version;
				StoredProcedures.spD_VtkGamesSchedule sp = new StoredProcedures.spD_VtkGamesSchedule();
				if (sp.Execute(ref spParam))
				{
					DoCommitTransaction();
				}
				else
				{
					DoRollbackTransaction();
					ErrorHandle.ErrorHandler("GamesSchedule", "Delete", spParam);
				}
	    		spParam.Dispose();
	    		sp.Dispose();
			}
		}
				
		public static string GetIdSelectString(int id)
		{
			// Example: id 42 yields SELECT * FROM VtkGamesSchedule WHERE Id = '42'.
			return "SELECT * FROM " + GamesScheduleMsSqlSrv.tableName + " WHERE Id = '" + id.ToString() + "'";
		}

		public static bool DoesExist(int idValue)
		{
			// Delegates to the inherited three-argument DoesExist, passing this table and its Id
			// column.
			return DoesExist(idValue, tableName, idField);
		}
	}
}
