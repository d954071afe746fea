/*
 * Maps a games registration entity to the VtkGamesRegistration table: it loads one row by id,
 * copies the row's columns into the entity's fields, and writes changes back through insert,
 * update and delete stored-procedure wrappers. GetIdData fills a DataSet and records it with
 * SetDataSetInfo. Populate() and Update then read that stored row, so GetIdData or SetDataSetInfo
 * must run before either of them. Database NULLs become sentinels on load (int.MinValue,
 * DateTime.MinValue, string.Empty, false), and Insert and Update test the same sentinels to decide
 * which optional parameters to send. Each write opens a transaction, commits when the procedure
 * reports success, and otherwise rolls back and hands the parameters to ErrorHandle.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses
{
	public class GamesRegistrationMsSqlSrv: MsSqlDataSrv, IDataSrv
	{
		/// <summary>
		/// GetIdData uses this name for its DataSet table, GetIdSelectString uses it as the FROM
		/// target, and Initialize copies it into the inherited databaseTableName.
		/// </summary>
		public static string tableName = "VtkGamesRegistration";

		/// <summary>
		/// These column names are shared by Populate, IsSettingValueToNull and SetChangedProperties
		/// when they read a DataRow, so they must match the columns that SELECT * returns.
		/// </summary>
		public const string idField = "Id";
		public const string stationProfilesIdField = "VolunteerStationProfilesFK";
		public const string vaEmployeeStatusIdField = "VAEmployeeStatusFK";
		public const string gameScheduleIdField = "GameScheduleFK";
		public const string shirtSizeIdField = "ShirtSizeFK";
		public const string transportationStatusField = "TransportationStatus";
		public const string transportationStationField = "TransportationStation";
		public const string lodgingCodeField = "LodgingCode";
		public const string firstTimeParticipantField = "FirstTimeParticipant";
		public const string startDateField = "StartDate";
		public const string endDateField = "EndDate";
		public const string versionField = "Ver";

		/// <summary>
		/// This is the entity whose protected internal fields are read for writes and filled on
		/// load. Initialize sets it once.
		/// </summary>
		private GamesRegistrationBase gamesObj;
		///
		/// <constructor name="GamesRegistrationMsSqlSrv">
		/// Initializes an instance of the GamesRegistrationMsSqlSrv class.
		/// </constructor>
		///
		public GamesRegistrationMsSqlSrv(GamesRegistrationBase gamesObj)
		{
			Initialize(gamesObj);
		}
		
		private void Initialize(GamesRegistrationBase gamesObj)
		{
			this.gamesObj = gamesObj;
			// The entity's connection supplies the connect string for loading, and the transaction
			// and connection for every stored-procedure call.
			this.appCon = gamesObj.AppCon;
			this.databaseTableName = GamesRegistrationMsSqlSrv.tableName;
		}

		public void GetIdData()
		{
			Clean();
			SqlDataAdapter table;
			DataSet dataSet;
			string tableName;
			tableName = GamesRegistrationMsSqlSrv.tableName;
			table = new SqlDataAdapter(GamesRegistrationMsSqlSrv.GetIdSelectString( gamesObj.ID ), appCon.ConnectString );
			dataSet = new DataSet();
			// The DataSet is new, so the table that Fill creates under tableName is the only one,
			// and Tables[0] below refers to it.
			table.Fill(dataSet, tableName);
			table.Dispose();
			// Exactly one row is accepted. Zero rows (an unknown id) and duplicate rows both
			// throw. On success, row 0 becomes the row that Populate() and Update read.
			if (dataSet.Tables[0].Rows.Count == 1)
			{
				SetDataSetInfo(dataSet, tableName, 0);
			}
			else
			{
				throw new Exception("Cannot create GamesRegistration instance. Invalid ID: " + gamesObj.ID);
			}
		}
		
		public void Populate()
		{
			// This needs GetIdData or SetDataSetInfo to have run first, because it reads the
			// DataSet, table and row they recorded.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}
		
		public void Populate(DataRow dr)
		{
			// A non-NULL column is copied as it stands. A NULL column becomes a sentinel:
			// int.MinValue for ids and version, false for flags, string.Empty for text,
			// DateTime.MinValue for dates. Insert, IsSettingValueToNull and SetChangedProperties
			// later treat these sentinels as no value.
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.idField))
				gamesObj.id = (int) dr[GamesRegistrationMsSqlSrv.idField];
			else
				gamesObj.id = int.MinValue;
			
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.stationProfilesIdField))
				gamesObj.stationProfilesId = (int) dr[GamesRegistrationMsSqlSrv.stationProfilesIdField];
			else
				gamesObj.stationProfilesId = int.MinValue;
			
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.vaEmployeeStatusIdField))
				gamesObj.vaEmployeeStatusId = (int) dr[GamesRegistrationMsSqlSrv.vaEmployeeStatusIdField];
			else
				gamesObj.vaEmployeeStatusId = int.MinValue;
			
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.gameScheduleIdField))
				gamesObj.gameScheduleId = (int) dr[GamesRegistrationMsSqlSrv.gameScheduleIdField];
			else
				gamesObj.gameScheduleId = int.MinValue;
			
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.shirtSizeIdField))
				gamesObj.shirtSizeId = (int) dr[GamesRegistrationMsSqlSrv.shirtSizeIdField];
			else
				gamesObj.shirtSizeId = int.MinValue;
			
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.transportationStatusField))
				gamesObj.transportationStatus = (bool) dr[GamesRegistrationMsSqlSrv.transportationStatusField];
			else
				gamesObj.transportationStatus = false;
			
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.transportationStationField))
				gamesObj.transportationStation = (string) dr[GamesRegistrationMsSqlSrv.transportationStationField];
			else
				gamesObj.transportationStation = string.Empty;
			
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.lodgingCodeField))
				gamesObj.lodgingCode = (string) dr[GamesRegistrationMsSqlSrv.lodgingCodeField];
			else
				gamesObj.lodgingCode = string.Empty;
			
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.firstTimeParticipantField))
				gamesObj.firstTimeParticipant = (bool) dr[GamesRegistrationMsSqlSrv.firstTimeParticipantField];
			else
				gamesObj.firstTimeParticipant = false;
			
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.startDateField))
				gamesObj.startDate = (DateTime) dr[GamesRegistrationMsSqlSrv.startDateField];
			else
				gamesObj.startDate = DateTime.MinValue;
			
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.endDateField))
				gamesObj.endDate = (DateTime) dr[GamesRegistrationMsSqlSrv.endDateField];
			else
				gamesObj.endDate = DateTime.MinValue;
			
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.versionField))
				gamesObj.version = (int) dr[GamesRegistrationMsSqlSrv.versionField];
			else
				gamesObj.version = int.MinValue;
		}
		
		/// <summary>
		/// Records which DataSet, table and row the later Populate() and Update calls read.
		/// GetIdData passes row 0, but a caller holding a multi-row DataSet can point at any row.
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
			// GameScheduleFK, TransportationStatus, LodgingCode, FirstTimeParticipant and Ver are
			// sent as they stand. Every other column is sent only when it is not its sentinel; for
			// example, a shirtSizeId of int.MinValue leaves _ShirtSizeFK unassigned.
			spI_VtkGamesRegistration spParam;
			StoredProcedures.spI_VtkGamesRegistration sp;
			
			spParam = new spI_VtkGamesRegistration();
			// The transaction and connection are read from appCon after DoBeginTransaction, so the
			// procedure runs inside the transaction just begun.
			DoBeginTransaction();
			
			spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
			
			spParam._GameScheduleFK = gamesObj.gameScheduleId;
			spParam._TransportationStatus = gamesObj.transportationStatus;
			spParam._LodgingCode = gamesObj.lodgingCode;
			spParam._FirstTimeParticipant = gamesObj.firstTimeParticipant;
			spParam._Ver = gamesObj.version;

			if (gamesObj.stationProfilesId != int.MinValue)
				spParam._VolunteerStationProfilesFK = gamesObj.stationProfilesId;
			if (gamesObj.vaEmployeeStatusId != int.MinValue)
				spParam._VAEmployeeStatusFK = gamesObj.vaEmployeeStatusId;
			if (gamesObj.shirtSizeId != int.MinValue)
				spParam._ShirtSizeFK = gamesObj.shirtSizeId;
			if (gamesObj.transportationStation != string.Empty)
				spParam._TransportationStation = gamesObj.transportationStation;
			if (gamesObj.startDate != DateTime.MinValue)
				spParam._StartDate = gamesObj.startDate;
			if (gamesObj.endDate != DateTime.MinValue)
				spParam._EndDate = gamesObj.endDate;
			
			sp = new StoredProcedures.spI_VtkGamesRegistration();
			if (sp.Execute(ref spParam))
			{
				// The new id is copied only when both the return value and the output id are
				// non-null. Otherwise gamesObj.id keeps its earlier value, and that earlier value
				// is what this method returns.
				if (spParam._RETURN_VALUE != null && spParam._Id != null)
					gamesObj.id = (int)spParam._Id;
				DoCommitTransaction();
			}
			else
			{
				// On failure the transaction is rolled back first, and only then does ErrorHandler
				// receive the parameter object.
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("GamesRegistration", "Insert", spParam);
			}
			spParam.Dispose();
			sp.Dispose();
			return gamesObj.id;
		}
		
		///
		/// <method name="Update">
		/// Updates a record for the given instance
		/// </method>
		///
		public void Update()
		{
			// The loaded row serves as the before-image that the entity's current fields are
			// compared against.
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
			spU_VtkGamesRegistration spParam = new spU_VtkGamesRegistration();
			
			// Parameters are filled only for a changed entity that is not new. If any column is
			// being cleared, every value is sent with _ConsiderNull true. Otherwise only values
			// that differ from the row are assigned, with _ConsiderNull false.
			if (gamesObj.IsChanged && !gamesObj.IsNew)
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
			StoredProcedures.spU_VtkGamesRegistration sp = new StoredProcedures.spU_VtkGamesRegistration();
			if (sp.Execute(ref spParam))
			{
				DoCommitTransaction();
			}
			else
			{
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("GamesRegistration", "Update", spParam);
			}
			spParam.Dispose();
			sp.Dispose();
		}

		/// <summary>
		/// Returns true at the first field where the entity holds its sentinel while the loaded row
		/// holds a value. Example: a row with ShirtSizeFK 3 and an entity with shirtSizeId
		/// int.MinValue returns true. Populate also maps NULL to false and string.Empty, so a row
		/// that stores false or an empty string returns true even when the entity is unchanged.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
		{
			//Check value to make sure if any of the properties of the instance are null (most likely is).
			if (gamesObj.stationProfilesId == int.MinValue
				&& !dr.IsNull(GamesRegistrationMsSqlSrv.stationProfilesIdField))
				return true;
			else if (gamesObj.vaEmployeeStatusId == int.MinValue
				&& !dr.IsNull(GamesRegistrationMsSqlSrv.vaEmployeeStatusIdField))
				return true;
			else if (gamesObj.gameScheduleId == int.MinValue
				&& !dr.IsNull(GamesRegistrationMsSqlSrv.gameScheduleIdField))
				return true;
			else if (gamesObj.shirtSizeId == int.MinValue
				&& !dr.IsNull(GamesRegistrationMsSqlSrv.shirtSizeIdField))
				return true;
			else if (gamesObj.transportationStatus == false
				&& !dr.IsNull(GamesRegistrationMsSqlSrv.transportationStatusField))
				return true;
			else if (gamesObj.transportationStation == string.Empty
				&& !dr.IsNull(GamesRegistrationMsSqlSrv.transportationStationField))
				return true;
			else if (gamesObj.lodgingCode == string.Empty
				&& !dr.IsNull(GamesRegistrationMsSqlSrv.lodgingCodeField))
				return true;
			else if (gamesObj.firstTimeParticipant == false
				&& !dr.IsNull(GamesRegistrationMsSqlSrv.firstTimeParticipantField))
				return true;
			else if (gamesObj.startDate == DateTime.MinValue
				&& !dr.IsNull(GamesRegistrationMsSqlSrv.startDateField))
				return true;
			else if (gamesObj.endDate == DateTime.MinValue
				&& !dr.IsNull(GamesRegistrationMsSqlSrv.endDateField))
				return true;
			else if (gamesObj.version == int.MinValue
				&& !dr.IsNull(GamesRegistrationMsSqlSrv.versionField))
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Copies every entity value, using the same sentinel tests as Insert for the nullable
		/// columns. A sentinel leaves that parameter unassigned, and Update pairs this with
		/// _ConsiderNull true.
		/// </summary>
		private void SetAllProperties(spU_VtkGamesRegistration spParam, DataRow dr)
		{
			//Check values before assigning.
			spParam._Id = gamesObj.id;
			spParam._GameScheduleFK = gamesObj.gameScheduleId;
			spParam._TransportationStatus = gamesObj.transportationStatus;
			spParam._LodgingCode = gamesObj.lodgingCode;
			spParam._FirstTimeParticipant = gamesObj.firstTimeParticipant;
			spParam._Ver = gamesObj.version;

			if (gamesObj.stationProfilesId != int.MinValue)
				spParam._VolunteerStationProfilesFK = gamesObj.stationProfilesId;
			if (gamesObj.vaEmployeeStatusId != int.MinValue)
				spParam._VAEmployeeStatusFK = gamesObj.vaEmployeeStatusId;
			if (gamesObj.shirtSizeId != int.MinValue)
				spParam._ShirtSizeFK = gamesObj.shirtSizeId;
			if (gamesObj.transportationStation != string.Empty)
				spParam._TransportationStation = gamesObj.transportationStation;
			if (gamesObj.startDate != DateTime.MinValue)
				spParam._StartDate = gamesObj.startDate;
			if (gamesObj.endDate != DateTime.MinValue)
				spParam._EndDate = gamesObj.endDate;
		}

		private void SetChangedProperties(spU_VtkGamesRegistration spParam, DataRow dr)
		{
			/* Determine which property has changed before assigning it.
			 * For the changed properties, if it can be null and is null, we need to consider null and 
			 * assign value to null, (assigned to Minvalue).
			 * If it has value, we assign it that value.
			 * 
			 * For the properties that has not changed, assign it with it's value, if it has any.
			 */
			
			//  These don't change, assign it with it's value.
			spParam._Id = gamesObj.id;
			spParam._GameScheduleFK = gamesObj.gameScheduleId;
			spParam._TransportationStatus = gamesObj.transportationStatus;
			spParam._LodgingCode = gamesObj.lodgingCode;
			spParam._FirstTimeParticipant = gamesObj.firstTimeParticipant;
			spParam._Ver = gamesObj.version;
			
			
			//   These May Change   //
			//  If changes:take the new value
			//  if no value: set to null (if not allowed for null, exception happens as usual)
			
			//StationProfiles - Can be null
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.stationProfilesIdField))
			{
				// When the row held a value, the parameter is set only if the entity's value
				// differs: row 7 and entity 9 sends 9, while row 7 and entity 7 leaves it
				// unassigned. When the row was NULL, any non-sentinel entity value is sent.
				if (gamesObj.stationProfilesId != (int)dr[GamesRegistrationMsSqlSrv.stationProfilesIdField])
					spParam._VolunteerStationProfilesFK = gamesObj.stationProfilesId;
			}
			else
			{
				if (gamesObj.stationProfilesId != int.MinValue)
					spParam._VolunteerStationProfilesFK = gamesObj.stationProfilesId;
			}
			//VAEmployeeStatus
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.vaEmployeeStatusIdField))
			{
				if (gamesObj.vaEmployeeStatusId != (int)dr[GamesRegistrationMsSqlSrv.vaEmployeeStatusIdField])
					spParam._VAEmployeeStatusFK = gamesObj.vaEmployeeStatusId;
			}
			else
			{
				if (gamesObj.vaEmployeeStatusId != int.MinValue)
					spParam._VAEmployeeStatusFK = gamesObj.vaEmployeeStatusId;
			}
			//ShirtSize
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.shirtSizeIdField))
			{
				if (gamesObj.shirtSizeId != (int)dr[GamesRegistrationMsSqlSrv.shirtSizeIdField])
					spParam._ShirtSizeFK = gamesObj.shirtSizeId;
			}
			else
			{
				if (gamesObj.shirtSizeId != int.MinValue)
					spParam._ShirtSizeFK = gamesObj.shirtSizeId;
			}
			//TransportationStation
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.transportationStationField))
			{
				// The string != operator compares contents, so equal text held in a different
				// instance is not treated as a change.
				if (gamesObj.transportationStation != (string)dr[GamesRegistrationMsSqlSrv.transportationStationField])
					spParam._TransportationStation = gamesObj.transportationStation;
			}
			else
			{
				if (gamesObj.transportationStation != string.Empty)
					spParam._TransportationStation = gamesObj.transportationStation;
			}
			//StartDate
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.startDateField))
			{
				// DateTime comparison includes the time of day, so the same date at a different
				// time counts as a change.
				if (gamesObj.startDate != (DateTime)dr[GamesRegistrationMsSqlSrv.startDateField])
					spParam._StartDate = gamesObj.startDate;
			}
			else
			{
				if (gamesObj.startDate != DateTime.MinValue)
					spParam._StartDate = gamesObj.startDate;
			}
			//EndDate
			if (!dr.IsNull(GamesRegistrationMsSqlSrv.endDateField))
			{
				if (gamesObj.endDate != (DateTime)dr[GamesRegistrationMsSqlSrv.endDateField])
					spParam._EndDate = gamesObj.endDate;
			}
			else
			{
				if (gamesObj.endDate != DateTime.MinValue)
					spParam._EndDate = gamesObj.endDate;
			}
		}
		
		///
		/// <method name="Delete">
		/// Deletes a record for the given instance
		/// </method>
		///
		public void Delete()
		{
			// Only ids above zero reach the procedure. A new entity with id 0, or one whose id is
			// int.MinValue, is skipped without any call or error. Otherwise the loaded version is
			// sent along with the id.
			if (gamesObj.id > 0)
			{
				spD_VtkGamesRegistration spParam = new spD_VtkGamesRegistration();
				
				DoBeginTransaction();
				spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
				spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
	
				spParam._Id = gamesObj.id;
				spParam._Ver = gamesObj.version;
				StoredProcedures.spD_VtkGamesRegistration sp = new StoredProcedures.spD_VtkGamesRegistration();
				if (sp.Execute(ref spParam))
				{
					DoCommitTransaction();
				}
				else
				{
					DoRollbackTransaction();
					ErrorHandle.ErrorHandler("GamesRegistration", "Delete", spParam);
				}
	    		spParam.Dispose();
	    		sp.Dispose();
			}
		}
				
		public static string GetIdSelectString(int id)
		{
			// Example: id 42 yields SELECT * FROM VtkGamesRegistration WHERE Id = '42'.
			return "SELECT * FROM " + GamesRegistrationMsSqlSrv.tableName + " WHERE Id = '" + id.ToString() + "'";
		}

		/// <summary>
		/// Delegates to the inherited three-argument DoesExist, passing this table and its Id
		/// column.
		/// </summary>
		public static bool DoesExist(int idValue, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
		{
			return DoesExist(idValue, tableName, idField);
		}
	}
}
