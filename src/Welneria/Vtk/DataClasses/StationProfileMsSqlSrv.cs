/*
 * Maps one volunteer station profile between its SQL Server table and an in-memory
 * StationProfileBase, reading with a data adapter and writing through insert, update and delete
 * stored-procedure wrappers. GetIdData loads the row for the entity's id and records the DataSet,
 * table name and row index, which Populate() and Update later read, so it (or SetDataSetInfo) must
 * run before them. Populate turns NULL columns into sentinels (int.MinValue, DateTime.MinValue,
 * false, String.Empty), and the write methods turn those sentinels back into unset parameters or
 * defaults. Each write opens a transaction on the entity's connection, commits on success, and on
 * failure rolls back and reports through ErrorHandle.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// This is the MS SQL implementation of the IDataSrv interface. It
	/// does all the SQL access for the object.
	/// </summary>
	public class StationProfileMsSqlSrv : Welneria.Vtk.Kernel.Common.MsSqlDataSrv, Welneria.Vtk.Kernel.Common.IDataSrv
	{
		/// <summary>
		/// Table name used by Initialize, GetIdData, GetIdSelectString and DoesExist.
		/// </summary>
		public static string tableName = "VtkVolunteerStationProfiles";

		/// <summary>
		/// Column names of the table; Populate, IsSettingValueToNull and SetChangedProperties index
		/// DataRow values by these, so each must match a column returned by the SELECT * query.
		/// </summary>
		public const string idField 							= "Id";
		public const string stationIdField 						= "StationFK";
		public const string volunteerIdField 					= "VolunteerFK";
		public const string contactInfoIdField 					= "VolunteerContactInfoFK";
		public const string nextOfKinIdField 					= "NextOfKinFK";
		public const string entryDateField 						= "EntryDate";
		public const string yearsAtStationField 				= "YearsAtStation";
		public const string priorYearsHoursServedField 			= "PriorYearsHoursServed";
		public const string currentYearHoursServedField 		= "CurrentYearHoursServed";
		public const string totalHoursServedField 				= "TotalHoursServed";
		public const string hoursLastAwardField 				= "HoursLastAward";
		public const string dateLastAwardField 					= "DateLastAward";
		public const string awardCodesIdField 					= "AwardCodesFK";
		public const string terminationDateField 				= "TerminationDate";
		public const string isTerminatedWithCauseField 			= "IsTerminatedWithCause";
		public const string remarksField 						= "Remarks";
		public const string methodOfTransportationField 		= "MethodOfTransportation";
		public const string eligibleForMealsField 				= "EligibleForMeals";
		public const string versionField 						= "Ver";
		
		/// <summary>
		/// The entity this service reads into and writes from; its lowercase fields are assigned
		/// directly rather than through properties.
		/// </summary>
		private StationProfileBase	staproObj;

		/// <summary>
		/// The ctor creates a StationProfileMsSqlSrv object for the passed in StationProfileBase object.
		/// </summary>
		/// <param name="staproObj">A StationProfileBase object.</param>
		public StationProfileMsSqlSrv(StationProfileBase staproObj) : base()
		{
			// All setup happens in Initialize, which needs the entity before any data call can use
			// its connection.
			Initialize(staproObj);
		}

		//PRIVATE FUNCTIONS
		private void Initialize(StationProfileBase staproObj)
		{
			this.staproObj = staproObj;
			// The connection comes from the entity, so every transaction and query here runs
			// against whatever connection the entity was built with.
			appCon = staproObj.AppCon;
			this.databaseTableName = StationProfileMsSqlSrv.tableName; 
		}

		#region IDataSrv Implementation

		/// <summary>
		/// Loads the entity's row by id but does not copy values into the entity; a later
		/// Populate() call does that from the stored row.
		/// </summary>
		public void GetIdData()
		{
			Clean();

			String tableName = StationProfileMsSqlSrv.tableName;

			// The query text comes from GetIdSelectString, so only the row whose Id equals
			// staproObj.ID is fetched.
			SqlDataAdapter da = new SqlDataAdapter(StationProfileMsSqlSrv.GetIdSelectString(staproObj.ID), appCon.ConnectString);
			DataSet ds = new DataSet();
			// The filled table is named after the database table, and that name is what
			// SetDataSetInfo stores for later lookups.
			da.Fill(ds, tableName);
			da.Dispose();

			//This if statement is not really needed as the table is Keyed on the ID field.
			if (ds.Tables[0].Rows.Count == 1)
			{
				// Row 0 is the only row, since the count is exactly one here; zero rows (unknown
				// id) fall to the exception.
				SetDataSetInfo(ds, tableName, 0);
			}
			else
			{
				throw new Exception("Cannot create StationProfile instance. Invalid ID: " + staproObj.ID);
			}

		}//GetIdData

		public void Populate()
		{
			// Reads the row recorded by SetDataSetInfo; calling this before GetIdData or
			// SetDataSetInfo leaves dsRec unset.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		/// <summary>
		/// Copies every column into the entity, replacing NULL with a sentinel; a column holding a
		/// different type than its cast expects throws InvalidCastException.
		/// </summary>
		public void Populate(DataRow dr)
		{
			if (!dr.IsNull(idField))
			{
				// Unboxing cast: the column must hold an Int32, not just a numeric value.
				staproObj.id = (int)dr[idField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.id = int.MinValue;
			}
			if (!dr.IsNull(stationIdField))
			{
				staproObj.stationId = (int)dr[stationIdField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.stationId = int.MinValue;
			}
			if (!dr.IsNull(volunteerIdField))
			{
				staproObj.volunteerId = (int)dr[volunteerIdField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.volunteerId = int.MinValue;
			}
			if (!dr.IsNull(contactInfoIdField))
			{
				staproObj.contactInfoId = (int)dr[contactInfoIdField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.contactInfoId = int.MinValue;
			}
			if (!dr.IsNull(nextOfKinIdField))
			{
				staproObj.nextOfKinId = (int)dr[nextOfKinIdField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.nextOfKinId = int.MinValue;
			}
			if (!dr.IsNull(entryDateField))
			{
				staproObj.entryDate = (DateTime)dr[entryDateField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.entryDate = DateTime.MinValue;
			}
			if (!dr.IsNull(yearsAtStationField))
			{
				staproObj.yearsAtStation = (int)dr[yearsAtStationField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.yearsAtStation = int.MinValue;
			}
			if (!dr.IsNull(priorYearsHoursServedField))
			{
				staproObj.priorYearsHoursServed = (int)dr[priorYearsHoursServedField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.priorYearsHoursServed = int.MinValue;
			}
			if (!dr.IsNull(currentYearHoursServedField))
			{
				staproObj.currentYearHoursServed = (int)dr[currentYearHoursServedField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.currentYearHoursServed = int.MinValue;
			}
			if (!dr.IsNull(totalHoursServedField))
			{
				staproObj.totalHoursServed = (int)dr[totalHoursServedField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.totalHoursServed = int.MinValue;
			}
			if (!dr.IsNull(hoursLastAwardField))
			{
				staproObj.hoursLastAward = (int)dr[hoursLastAwardField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.hoursLastAward = int.MinValue;
			}
			if (!dr.IsNull(dateLastAwardField))
			{
				staproObj.dateLastAward = (DateTime)dr[dateLastAwardField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.dateLastAward = DateTime.MinValue;
			}
			if (!dr.IsNull(awardCodesIdField))
			{
				staproObj.awardCodesId = (int)dr[awardCodesIdField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.awardCodesId = int.MinValue;
			}
			if (!dr.IsNull(terminationDateField))
			{
				staproObj.terminationDate = (DateTime)dr[terminationDateField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.terminationDate = DateTime.MinValue;
			}
			if (!dr.IsNull(isTerminatedWithCauseField))
			{
				staproObj.isTerminatedWithCause = (bool)dr[isTerminatedWithCauseField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.isTerminatedWithCause = false;
			}
			if (!dr.IsNull(remarksField))
			{
				staproObj.remarks = (string)dr[remarksField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.remarks = String.Empty;
			}
			if (!dr.IsNull(methodOfTransportationField))
			{
				staproObj.methodOfTransportation = (string)dr[methodOfTransportationField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.methodOfTransportation = String.Empty;
			}
			if (!dr.IsNull(eligibleForMealsField))
			{
				staproObj.eligibleForMeals = (int)dr[eligibleForMealsField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.eligibleForMeals = int.MinValue;
			}
			if (!dr.IsNull(versionField))
			{
				staproObj.version = (int)dr[versionField];
			}
			else
			{
				//This is the down and dirty way to persist the default value.
				staproObj.version = int.MinValue;
			}
		}

		/// <summary>
		/// Records where the loaded row lives; Populate() and Update both locate the row again from
		/// these three values.
		/// </summary>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
		{
			this.dsRec = ds;
			this.dsRecTableName = tableName;
			this.dsRecTableRow = tableRow;
		}

		public override void Dispose()
		{
			Clean();
		}

		/// <summary>
		/// Inserts the entity as a new row inside a transaction and returns the entity's id,
		/// updated from the procedure output when it supplies one.
		/// </summary>
		public int Insert()
		{
			Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerStationProfiles spParam = new Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerStationProfiles();
			// Must run before the two assignments below, which read the transaction and its
			// connection from appCon.
			this.DoBeginTransaction();
			spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
			// Station, volunteer, contact info, entry date and version are copied unconditionally,
			// sentinels included.
			spParam._StationFK = staproObj.stationId;
			spParam._VolunteerFK = staproObj.volunteerId;
			spParam._VolunteerContactInfoFK = staproObj.contactInfoId;
			spParam._EntryDate = staproObj.entryDate;
			spParam._Ver = staproObj.version;
			// A sentinel next-of-kin id leaves the parameter unassigned rather than sending
			// int.MinValue.
			if (staproObj.nextOfKinId != int.MinValue)
			{
				spParam._NextOfKinFK = staproObj.nextOfKinId;
			}
			// Counts at the int.MinValue sentinel are sent as 0; for example a profile loaded with
			// a NULL YearsAtStation inserts YearsAtStation = 0.
			if (staproObj.yearsAtStation == int.MinValue)
			{
				spParam._YearsAtStation = 0;
			}
			else
			{
				spParam._YearsAtStation = staproObj.yearsAtStation;
			}
			if (staproObj.priorYearsHoursServed == int.MinValue)
			{
				spParam._PriorYearsHoursServed = 0;
			}
			else
			{
				spParam._PriorYearsHoursServed = staproObj.priorYearsHoursServed;
			}
			if (staproObj.currentYearHoursServed == int.MinValue)
			{
				spParam._CurrentYearHoursServed = 0;
			}
			else
			{
				spParam._CurrentYearHoursServed = staproObj.currentYearHoursServed;
			}
			if (staproObj.hoursLastAward == int.MinValue)
			{
				spParam._HoursLastAward = 0;
			}
			else
			{
				spParam._HoursLastAward = staproObj.hoursLastAward;
			}
			// Dates at DateTime.MinValue are left unassigned instead of being sent.
			if (staproObj.dateLastAward != DateTime.MinValue)
			{
				spParam._DateLastAward = staproObj.dateLastAward;
			}
			if (staproObj.awardCodesId != int.MinValue)
			{
				spParam._AwardCodesFK = staproObj.awardCodesId;
			}
			if (staproObj.terminationDate != DateTime.MinValue)
			{
				spParam._TerminationDate = staproObj.terminationDate;
			}
			if (staproObj.isTerminatedWithCause == false)
			{
				spParam._IsTerminatedWithCause = 0;
			}
			else
			{
				spParam._IsTerminatedWithCause = staproObj.isTerminatedWithCause;
			}
			if (staproObj.remarks != String.Empty)
			{
				spParam._Remarks = staproObj.remarks;
			}
			// An empty transport value is replaced by 4; any other string is sent as it stands.
			if (staproObj.methodOfTransportation == String.Empty)
			{
				spParam._MethodOfTransportation = 4;
			}
			else
			{
				spParam._MethodOfTransportation = staproObj.methodOfTransportation;
			}
			if (staproObj.eligibleForMeals == int.MinValue)
			{
				spParam._EligibleForMeals = 0;
			}
			else
			{
				spParam._EligibleForMeals = staproObj.eligibleForMeals;
			}
			Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkVolunteerStationProfiles sp = new Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkVolunteerStationProfiles();
			if (sp.Execute(ref spParam))
			{
				// The new id is taken only when both the return value and the Id output are
				// non-null; otherwise the entity keeps its previous id, which is what the method
				// then returns.
				if ((spParam._RETURN_VALUE != null) && (spParam._Id != null))
				{
					staproObj.id = (int)spParam._Id;
				}
				// Commit happens after the id is copied, so the entity holds the new id by the
				// time the transaction is committed.
				this.DoCommitTransaction();
			}
			else
			{
				this.DoRollbackTransaction();
				// The rollback runs before the error is reported, so nothing from the failed call
				// stays pending on the transaction.
				ErrorHandle.ErrorHandler("StationProfile", "Insert", spParam);
			}
			spParam.Dispose();
			sp.Dispose();
			return staproObj.id;
		}

		/// <summary>
		/// Writes the entity back to its existing row, choosing between a full and a changed-only
		/// parameter set by comparing the entity with the row loaded earlier.
		/// </summary>
		public void Update()
		{
			// The stored row holds the values as last loaded from the database, and serves as the
			// baseline for detecting cleared and changed fields.
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
			Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerStationProfiles spParam = new Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerStationProfiles();
			if (staproObj.IsChanged && !staproObj.IsNew)
			{
				// A field cleared to its sentinel while the stored row still has a value selects
				// the full path; for example stored Remarks "late shift" with remarks now
				// String.Empty sets every non-sentinel property and sets _ConsiderNull to true.
				if (IsSettingValueToNull(dr))
				{
					SetAllProperties(spParam, dr);
					spParam._ConsiderNull = true;
				}
				else
				{
					// In this branch no field was cleared, so only values differing from the
					// stored row are sent, besides the key and required fields.
					spParam._ConsiderNull = false;
					SetChangedProperties(spParam, dr);
				}
			}
			// Transaction setup follows the parameter filling and, as in Insert, precedes the
			// assignments that read it.
			this.DoBeginTransaction();
			spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
			Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkVolunteerStationProfiles sp = new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkVolunteerStationProfiles();
			if (sp.Execute(ref spParam))
			{
				this.DoCommitTransaction();
			}
			else
			{
				this.DoRollbackTransaction();
				ErrorHandle.ErrorHandler("StationProfile", "Update", spParam);
			}
			spParam.Dispose();
			sp.Dispose();
		}

		/// <summary>
		/// Returns true at the first field whose entity value is its sentinel while the stored
		/// column is not NULL; fields are checked in declaration order and the first hit ends the
		/// search.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
		{
			if ((staproObj.stationId == int.MinValue) && !dr.IsNull(stationIdField))
			{
				return true;
			}
			else if ((staproObj.volunteerId == int.MinValue) && !dr.IsNull(volunteerIdField))
			{
				return true;
			}
			else if ((staproObj.contactInfoId == int.MinValue) && !dr.IsNull(contactInfoIdField))
			{
				return true;
			}
			else if ((staproObj.nextOfKinId == int.MinValue) && !dr.IsNull(nextOfKinIdField))
			{
				return true;
			}
			else if ((staproObj.entryDate == DateTime.MinValue) && !dr.IsNull(entryDateField))
			{
				return true;
			}
			else if ((staproObj.yearsAtStation == int.MinValue) && !dr.IsNull(yearsAtStationField))
			{
				return true;
			}
			else if ((staproObj.priorYearsHoursServed == int.MinValue) && !dr.IsNull(priorYearsHoursServedField))
			{
				return true;
			}
			else if ((staproObj.currentYearHoursServed == int.MinValue) && !dr.IsNull(currentYearHoursServedField))
			{
				return true;
			}
			else if ((staproObj.hoursLastAward == int.MinValue) && !dr.IsNull(hoursLastAwardField))
			{
				return true;
			}
			else if ((staproObj.dateLastAward == DateTime.MinValue) && !dr.IsNull(dateLastAwardField))
			{
				return true;
			}
			else if ((staproObj.awardCodesId == int.MinValue) && !dr.IsNull(awardCodesIdField))
			{
				return true;
			}
			else if ((staproObj.terminationDate == DateTime.MinValue) && !dr.IsNull(terminationDateField))
			{
				return true;
			}
			else if ((staproObj.isTerminatedWithCause == false) && !dr.IsNull(isTerminatedWithCauseField))
			{
				return true;
			}
			else if ((staproObj.remarks == String.Empty) && !dr.IsNull(remarksField))
			{
				return true;
			}
			else if ((staproObj.methodOfTransportation == String.Empty) && !dr.IsNull(methodOfTransportationField))
			{
				return true;
			}
			else if ((staproObj.eligibleForMeals == int.MinValue) && !dr.IsNull(eligibleForMealsField))
			{
				return true;
			}
			else if ((staproObj.version == int.MinValue) && !dr.IsNull(versionField))
			{
				return true;
			}
			else 
			{
				return false;
			}
		}

		/// <summary>
		/// Fills the key, required fields and version, then each optional field only when it is not
		/// at its sentinel, so cleared fields stay unassigned on the parameter object.
		/// </summary>
		private void SetAllProperties(Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerStationProfiles spParam, DataRow dr)
		{
			spParam._Id = staproObj.id;
			spParam._StationFK = staproObj.stationId;
			spParam._VolunteerFK = staproObj.volunteerId;
			spParam._VolunteerContactInfoFK = staproObj.contactInfoId;
			spParam._EntryDate = staproObj.entryDate;
			spParam._Ver = staproObj.version;
			if (staproObj.nextOfKinId != int.MinValue)
			{
				spParam._NextOfKinFK = staproObj.nextOfKinId;
			}
			if (staproObj.yearsAtStation != int.MinValue)
			{
				spParam._YearsAtStation = staproObj.yearsAtStation;
			}
			if (staproObj.priorYearsHoursServed != int.MinValue)
			{
				spParam._PriorYearsHoursServed = staproObj.priorYearsHoursServed;
			}
			if (staproObj.currentYearHoursServed != int.MinValue)
			{
				spParam._CurrentYearHoursServed = staproObj.currentYearHoursServed;
			}
			if (staproObj.hoursLastAward != int.MinValue)
			{
				spParam._HoursLastAward = staproObj.hoursLastAward;
			}
			if (staproObj.dateLastAward != DateTime.MinValue)
			{
				spParam._DateLastAward = staproObj.dateLastAward;
			}
			if (staproObj.awardCodesId != int.MinValue)
			{
				spParam._AwardCodesFK = staproObj.awardCodesId;
			}
			if (staproObj.terminationDate != DateTime.MinValue)
			{
				spParam._TerminationDate = staproObj.terminationDate;
			}
			if (staproObj.isTerminatedWithCause != false)
			{
				spParam._IsTerminatedWithCause = staproObj.isTerminatedWithCause;
			}
			if (staproObj.remarks != String.Empty)
			{
				spParam._Remarks = staproObj.remarks;
			}
			if (staproObj.methodOfTransportation != String.Empty)
			{
				spParam._MethodOfTransportation = staproObj.methodOfTransportation;
			}
			if (staproObj.eligibleForMeals != int.MinValue)
			{
				spParam._EligibleForMeals = staproObj.eligibleForMeals;
			}
		}

		/// <summary>
		/// For each optional field, a non-NULL stored value is compared with the entity and sent
		/// only on a difference; a NULL stored value is sent only when the entity is off its
		/// sentinel.
		/// </summary>
		private void SetChangedProperties(Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerStationProfiles spParam, DataRow dr)
		{
			spParam._Id = staproObj.id;
			spParam._StationFK = staproObj.stationId;
			spParam._VolunteerFK = staproObj.volunteerId;
			spParam._VolunteerContactInfoFK = staproObj.contactInfoId;
			spParam._EntryDate = staproObj.entryDate;
			spParam._Ver = staproObj.version;
			// Example: stored NextOfKinFK 7 and entity 7 sends nothing; entity 9 sends 9; stored
			// NULL and entity 9 also sends 9.
			if (!dr.IsNull(nextOfKinIdField))
			{
				// Cleared fields never reach this comparison, because IsSettingValueToNull already
				// routed them to SetAllProperties, so both sides here are real values.
				if (staproObj.nextOfKinId != (int)dr[nextOfKinIdField])
					spParam._NextOfKinFK = staproObj.nextOfKinId;
			}
			else if (staproObj.nextOfKinId != int.MinValue)
				spParam._NextOfKinFK = staproObj.nextOfKinId;
			if (!dr.IsNull(yearsAtStationField))
			{
				if (staproObj.yearsAtStation != (int)dr[yearsAtStationField])
					spParam._YearsAtStation = staproObj.yearsAtStation;
			}
			else if (staproObj.yearsAtStation != int.MinValue)
				spParam._YearsAtStation = staproObj.yearsAtStation;
			if (!dr.IsNull(priorYearsHoursServedField))
			{
				if (staproObj.priorYearsHoursServed != (int)dr[priorYearsHoursServedField])
					spParam._PriorYearsHoursServed = staproObj.priorYearsHoursServed;
			}
			else if (staproObj.priorYearsHoursServed != int.MinValue)
				spParam._PriorYearsHoursServed = staproObj.priorYearsHoursServed;
			if (!dr.IsNull(currentYearHoursServedField))
			{
				if (staproObj.currentYearHoursServed != (int)dr[currentYearHoursServedField])
					spParam._CurrentYearHoursServed = staproObj.currentYearHoursServed;
			}
			else if (staproObj.currentYearHoursServed != int.MinValue)
				spParam._CurrentYearHoursServed = staproObj.currentYearHoursServed;
			if (!dr.IsNull(hoursLastAwardField))
			{
				if (staproObj.hoursLastAward != (int)dr[hoursLastAwardField])
					spParam._HoursLastAward = staproObj.hoursLastAward;
			}
			else if (staproObj.hoursLastAward != int.MinValue)
				spParam._HoursLastAward = staproObj.hoursLastAward;
			if (!dr.IsNull(dateLastAwardField))
			{
				if (staproObj.dateLastAward != (DateTime)dr[dateLastAwardField])
					spParam._DateLastAward = staproObj.dateLastAward;
			}
			else if (staproObj.dateLastAward != DateTime.MinValue)
				spParam._DateLastAward = staproObj.dateLastAward;
			if (!dr.IsNull(awardCodesIdField))
			{
				if (staproObj.awardCodesId != (int)dr[awardCodesIdField])
					spParam._AwardCodesFK = staproObj.awardCodesId;
			}
			else if (staproObj.awardCodesId != int.MinValue)
				spParam._AwardCodesFK = staproObj.awardCodesId;
			if (!dr.IsNull(terminationDateField))
			{
				if (staproObj.terminationDate != (DateTime)dr[terminationDateField])
					spParam._TerminationDate = staproObj.terminationDate;
			}
			else if (staproObj.terminationDate != DateTime.MinValue)
				spParam._TerminationDate = staproObj.terminationDate;
			// Given the routing above, a non-NULL stored flag reaching this branch means the
			// entity holds true, so a difference means the stored value is false.
			if (!dr.IsNull(isTerminatedWithCauseField))
			{
				if (staproObj.isTerminatedWithCause != (bool)dr[isTerminatedWithCauseField])
					spParam._IsTerminatedWithCause = staproObj.isTerminatedWithCause;
			}
			else if (staproObj.isTerminatedWithCause != false)
				spParam._IsTerminatedWithCause = staproObj.isTerminatedWithCause;
			if (!dr.IsNull(remarksField))
			{
				if (staproObj.remarks != (string)dr[remarksField])
					spParam._Remarks = staproObj.remarks;
			}
			else if (staproObj.remarks != String.Empty)
				spParam._Remarks = staproObj.remarks;
			if (!dr.IsNull(methodOfTransportationField))
			{
				if (staproObj.methodOfTransportation != (string)dr[methodOfTransportationField])
					spParam._MethodOfTransportation = staproObj.methodOfTransportation;
			}
			else if (staproObj.methodOfTransportation != String.Empty)
				spParam._MethodOfTransportation = staproObj.methodOfTransportation;
			if (!dr.IsNull(eligibleForMealsField))
			{
				if (staproObj.eligibleForMeals != (int)dr[eligibleForMealsField])
					spParam._EligibleForMeals = staproObj.eligibleForMeals;
			}
			else if (staproObj.eligibleForMeals != int.MinValue)
				spParam._EligibleForMeals = staproObj.eligibleForMeals;
		}

		/// <summary>
		/// Deletes the row by id and version; an id of zero or below, such as a NULL id loaded as
		/// int.MinValue, makes the call do nothing and report nothing.
		/// </summary>
		public void Delete()
		{
			if (staproObj.id > 0)
			{
				Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerStationProfiles spParam = new Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerStationProfiles();
				this.DoBeginTransaction();
				spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
				spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
				spParam._Id = staproObj.id;
				// The version is sent along with the id, so the procedure receives the version the
				// entity last loaded or set.
				spParam._Ver = staproObj.version;
				Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkVolunteerStationProfiles sp = new Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkVolunteerStationProfiles();
				if (sp.Execute(ref spParam))
				{
					this.DoCommitTransaction();
				}
				else
				{
					this.DoRollbackTransaction();
					ErrorHandle.ErrorHandler("StationProfile", "Delete", spParam);
				}
				spParam.Dispose();
				sp.Dispose();
			}
		}
		#endregion IDataSrv Implementation

		/// <summary>
		/// Builds the lookup query for one id; for example id 42 gives SELECT * FROM
		/// VtkVolunteerStationProfiles WHERE Id = '42'.
		/// </summary>
		public static string GetIdSelectString(int id)
		{
			// The id is an int, so its text is only digits with an optional leading minus sign.
			return "SELECT * FROM " + StationProfileMsSqlSrv.tableName + " WHERE Id = '" + id.ToString() + "'";
		}

		/// <summary>
		/// Delegates to the shared existence check, passing this table and its Id column.
		/// </summary>
		public static bool DoesExist(int idValue)
		{
			return Welneria.Vtk.Kernel.Common.MsSqlDataSrv.DoesExist(idValue, StationProfileMsSqlSrv.tableName, StationProfileMsSqlSrv.idField);
		}
	}// END class StationProfileMsSqlSrv
}// END Namespace
