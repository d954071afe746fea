/*
 * Maps one volunteer-hours object to a row of the VtkVolunteerHours table, identified by five
 * foreign keys plus the date worked. GetIdData selects that row into a DataSet and records it
 * through SetDataSetInfo. Populate then copies the row's columns into the object, and Update also
 * needs that recorded row. Insert, Update and Delete each begin a transaction on the object's
 * application connection and pass the object's values to a stored procedure. They commit on
 * success, or roll back and report to ErrorHandle on failure. The recorded DataSet, table name and
 * row index are inherited state shared by these methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses
{
	// Do not change the inheritance of this class.
	public class VolunteerHoursMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		/// <summary>
		/// Static rather than const. Initialize assigns it to databaseTableName, and
		/// GetIdSelectString and GetIdData read it too.
		/// </summary>
		public static string			tableName							= "VtkVolunteerHours";
		/// <summary>
		/// Populate uses these column names to read a loaded row. GetIdSelectString writes its key
		/// column names as literals instead, so renaming one of these does not change that query.
		/// </summary>
		public const string				volunteerIdField					= "VolunteerFK";
		public const string				stationIdField						= "StationFK";
		public const string				organizationIdField					= "OrganizationFK";
		public const string				scheduleIdField						= "ScheduleFK";
		public const string				benefitingServiceIdField			= "BenefitingServiceFK";
		public const string				dateWorkedField						= "DateWorked";
		public const string				hoursWorkedField					= "HoursWorked";
		public const string				recordStatusField					= "RecordStatus";
		public const string				versionField						= "Ver";

		/// <summary>
		/// The business object whose fields Populate fills and whose values the stored procedures
		/// receive.
		/// </summary>
		private VolunteerHoursBase		vhrsObj;


		//
		// Constructors and Initializers
		//

		public VolunteerHoursMsSqlSrv(VolunteerHoursBase vhrsObj)
		{
			Initialize(vhrsObj);
		}

		/// <summary>
		/// Takes the application connection from the business object, so the object must already
		/// carry one. A null object fails here when AppCon is read.
		/// </summary>
		private void Initialize(VolunteerHoursBase vhrsObj)
		{
			this.vhrsObj = vhrsObj;
			appCon = vhrsObj.AppCon;
			databaseTableName = tableName;
		}

		/// <summary>
		/// Loads the row matching the object's current five keys and date, then records it for
		/// Populate and Update.
		/// </summary>
		public void GetIdData()
		{
			this.Clean();
			string						tableName			= VolunteerHoursMsSqlSrv.tableName;
			SqlDataAdapter				idDA				= new SqlDataAdapter(GetIdSelectString(vhrsObj.VolunteerId, vhrsObj.StationId, vhrsObj.OrganizationId, vhrsObj.ScheduleId, vhrsObj.BenefitingServiceId, vhrsObj.DateWorked), appCon.ConnectString);
			DataSet						idDS				= new DataSet();

			// An adapter built from a connection string opens and closes its own connection during
			// Fill, so it can be disposed right after.
			idDA.Fill(idDS, tableName);
			idDA.Dispose();
			// Exactly one matching row is required. Zero rows or duplicates both throw, and the
			// message lists all six key values.
			if (idDS.Tables[0].Rows.Count == 1)
				SetDataSetInfo(idDS, tableName, 0);
			else
				throw new Exception("Cannot create VolunteerHours instance. Invalid VolunteerId: " + vhrsObj.VolunteerId + " or StationId: " + vhrsObj.StationId + " or OrganizationId: " + vhrsObj.OrganizationId + " or ScheduleId: " + vhrsObj.ScheduleId + " or BenefitingServiceIdId: " + vhrsObj.BenefitingServiceId + " or DateWorked: " + vhrsObj.DateWorked);
		}


		//
		// Methods
		//
		public void Populate()
		{
			// Reads the row recorded by SetDataSetInfo, so GetIdData or SetDataSetInfo must run
			// first.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		/// <summary>
		/// Copies every column into the object's fields and replaces database nulls with markers:
		/// int.MinValue for the volunteer key, short.MinValue for the other keys and the version,
		/// DateTime.MinValue for the date, 0 for hours and an empty string for the status. Each
		/// cast is an unboxing, so it throws InvalidCastException unless the column's CLR type
		/// matches exactly, for example a smallint column for each short cast.
		/// </summary>
		public void Populate(DataRow dr)
		{
			vhrsObj.id = 1;
			if (!dr.IsNull(volunteerIdField)) vhrsObj.volunteerId =	(int) dr[volunteerIdField]; else vhrsObj.volunteerId = int.MinValue;
			if (!dr.IsNull(stationIdField)) vhrsObj.stationId =	(short) dr[stationIdField]; else vhrsObj.stationId = short.MinValue;
			if (!dr.IsNull(organizationIdField)) vhrsObj.organizationId =	(short) dr[organizationIdField]; else vhrsObj.organizationId = short.MinValue;
			if (!dr.IsNull(scheduleIdField)) vhrsObj.scheduleId =	(short) dr[scheduleIdField]; else vhrsObj.scheduleId = short.MinValue;
			if (!dr.IsNull(benefitingServiceIdField)) vhrsObj.benefitingServiceId =	(short) dr[benefitingServiceIdField]; else vhrsObj.benefitingServiceId = short.MinValue;
			if (!dr.IsNull(dateWorkedField)) vhrsObj.dateWorked = (DateTime) dr[dateWorkedField]; else vhrsObj.dateWorked = DateTime.MinValue;
			if (!dr.IsNull(hoursWorkedField)) vhrsObj.hoursWorked =	(byte) dr[hoursWorkedField]; else vhrsObj.hoursWorked = 0;
			if (!dr.IsNull(recordStatusField)) vhrsObj.recordStatus = (string) dr[recordStatusField]; else vhrsObj.recordStatus = string.Empty;
			if (!dr.IsNull(versionField)) vhrsObj.version =	(short) dr[versionField]; else vhrsObj.version = short.MinValue;
		}

		/// <summary>
		/// Records which DataSet, table and row later Populate and Update calls read. tableRow
		/// indexes that table's Rows, so 0 is the first row.
		/// </summary>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
		{
			dsRec = ds;
			dsRecTableName = tableName;
			dsRecTableRow = tableRow;
		}

		public override void Dispose()
		{
			Clean();
		}


		//
		// DB Operations
		//
		public int Insert()
		{
			// Returns 1 when the stored procedure succeeds and 0 when it fails.
			int								retVal									= 0;

			Parameters.spI_VtkVolunteerHours			spParam									= new Parameters.spI_VtkVolunteerHours();

			// Keep this call ahead of the two assignments below, which read the transaction and
			// its connection from appCon.
			DoBeginTransaction();
			spParam.SqlTransaction			= (SqlTransaction) appCon.Transaction;
			spParam.SqlConnection			= (SqlConnection) appCon.TransactionConnection;

			spParam._VolunteerFK			= vhrsObj.volunteerId;
			spParam._StationFK				= vhrsObj.stationId;
			spParam._OrganizationFK			= vhrsObj.organizationId;
			spParam._ScheduleFK				= vhrsObj.scheduleId;
			spParam._BenefitingServiceFK	= vhrsObj.benefitingServiceId;
			spParam._DateWorked				= vhrsObj.dateWorked;
			spParam._HoursWorked			= vhrsObj.hoursWorked;
			spParam._RecordStatus			= vhrsObj.recordStatus;
			spParam._Ver					= vhrsObj.version;

			Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkVolunteerHours			usp								= new Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkVolunteerHours();
			// Execute takes the parameters by reference, so the values read below come from
			// spParam as it stands after the call.
			if (usp.Execute(ref spParam))
			{
				// Key fields and the date are copied back only when the return value and that
				// field are both non-null. Hours, status and version are not read back.
				if (spParam._RETURN_VALUE != null)
				{
					if (spParam._VolunteerFK != null) vhrsObj.volunteerId = (int)spParam._VolunteerFK;
					if (spParam._StationFK != null) vhrsObj.stationId = (int)spParam._StationFK;
					if (spParam._OrganizationFK != null) vhrsObj.organizationId = (int)spParam._OrganizationFK;
					if (spParam._ScheduleFK != null) vhrsObj.scheduleId = (int)spParam._ScheduleFK;
					if (spParam._BenefitingServiceFK != null) vhrsObj.benefitingServiceId = (int)spParam._BenefitingServiceFK;
					if (spParam._DateWorked != null) vhrsObj.dateWorked = (DateTime)spParam._DateWorked;
				}
				DoCommitTransaction();
				retVal = 1;
			}
			else
			{
				// Rolls back first, then hands the class name, method name and parameters to
				// ErrorHandle.
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("VolunteerHours", "Insert", spParam);
				retVal = 0;
			}

			spParam.Dispose();
			usp.Dispose();

			return retVal;
		}

		public void Update()
		{
			// Needs the row recorded by SetDataSetInfo or GetIdData. SetAllProperties below does
			// not read it and sends every field from the object.
			DataRow							dr									= dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];

			Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerHours			spParam								= new Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerHours();

			// Parameters are filled before the transaction begins. Only the transaction and its
			// connection are attached afterwards.
			SetAllProperties(spParam, dr);

			DoBeginTransaction();
			spParam.SqlTransaction			= (SqlTransaction) appCon.Transaction;
			spParam.SqlConnection			= (SqlConnection) appCon.TransactionConnection;

			Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkVolunteerHours			usp									= new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkVolunteerHours();

			// Success commits. Failure rolls back and reports to ErrorHandle, and the method
			// returns nothing to signal either case.
			if(usp.Execute(ref spParam))
			{
				DoCommitTransaction();
			}
			else
			{
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("VolunteerHours", "Update", spParam);
			}

			spParam.Dispose();
			usp.Dispose();
		}

		private bool IsSettingValueToNull(DataRow dr)
		{
			if (vhrsObj.volunteerId == int.MinValue && !dr.IsNull(volunteerIdField)) return true;
			if (vhrsObj.stationId == int.MinValue && !dr.IsNull(stationIdField)) return true;
			if (vhrsObj.organizationId == int.MinValue && !dr.IsNull(organizationIdField)) return true;
			if (vhrsObj.scheduleId == int.MinValue && !dr.IsNull(scheduleIdField)) return true;
			if (vhrsObj.benefitingServiceId == int.MinValue && !dr.IsNull(benefitingServiceIdField)) return true;
			if (vhrsObj.dateWorked == DateTime.MinValue && !dr.IsNull(dateWorkedField)) return true;
			if (vhrsObj.hoursWorked == int.MinValue && !dr.IsNull(hoursWorkedField)) return true;
			if (vhrsObj.recordStatus == string.Empty && !dr.IsNull(recordStatusField)) return true;
			if (vhrsObj.version == int.MinValue && !dr.IsNull(versionField)) return true;
			return false;
		}

		// Set all properties
		private void SetAllProperties(Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerHours spParam, DataRow dr)
		{
			// All nine object fields are sent as they are, including any null markers that
			// Populate set.
			spParam._VolunteerFK			= (vhrsObj.volunteerId);
			spParam._StationFK				= (vhrsObj.stationId);
			spParam._OrganizationFK			= (vhrsObj.organizationId);
			spParam._ScheduleFK				= (vhrsObj.scheduleId);
			spParam._BenefitingServiceFK	= (vhrsObj.benefitingServiceId);
			spParam._DateWorked				= (vhrsObj.dateWorked);
			spParam._HoursWorked			= (vhrsObj.hoursWorked);
			spParam._RecordStatus			= (vhrsObj.recordStatus);
			spParam._Ver					= (vhrsObj.version);
		}

		private void SetChangedProperties(Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerHours spParam, DataRow dr)
		{
			spParam._VolunteerFK			= (vhrsObj.volunteerId);
			spParam._StationFK				= (vhrsObj.stationId);
			spParam._OrganizationFK			= (vhrsObj.organizationId);
			spParam._ScheduleFK				= (vhrsObj.scheduleId);
			spParam._BenefitingServiceFK	= (vhrsObj.benefitingServiceId);
			spParam._DateWorked				= (vhrsObj.dateWorked);
			spParam._HoursWorked			= (vhrsObj.hoursWorked);
			spParam._RecordStatus			= (vhrsObj.recordStatus);
			spParam._Ver					= (vhrsObj.version);
		}

		public void Delete()
		{
			// Runs only when all five keys are positive, so an object holding zero or a null
			// marker in any key is skipped without error. Only the keys, date and version are
			// sent, not hours or status.
			if(vhrsObj.volunteerId > 0
				&& vhrsObj.stationId > 0
				&& vhrsObj.organizationId > 0
				&& vhrsObj.scheduleId > 0
				&& vhrsObj.benefitingServiceId > 0)
			{
				Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerHours		spParam							= new Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerHours();

				DoBeginTransaction();
				spParam.SqlTransaction		= (SqlTransaction) appCon.Transaction;
				spParam.SqlConnection		= (SqlConnection) appCon.TransactionConnection;

				spParam._VolunteerFK		= vhrsObj.volunteerId;
				spParam._StationFK			= vhrsObj.stationId;
				spParam._OrganizationFK			= vhrsObj.organizationId;
				spParam._ScheduleFK			= vhrsObj.scheduleId;
				spParam._BenefitingServiceFK		= vhrsObj.benefitingServiceId;
				spParam._DateWorked			= vhrsObj.dateWorked;
				spParam._Ver					= vhrsObj.version;

				Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkVolunteerHours		usp								= new Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkVolunteerHours();
				if(usp.Execute(ref spParam))
				{
					DoCommitTransaction();
				}
				else
				{
					DoRollbackTransaction();
					ErrorHandle.ErrorHandler("VolunteerHours", "Delete", spParam);
				}

				spParam.Dispose();
				usp.Dispose();
			}
		}

		//
		// Misc.
		//
		public static string GetIdSelectString(int iVolunteerFK, int iStationFK, int iOrganizationFK, int iScheduleFK, int iBenefitingServiceFK, DateTime dDateWorked)
		{
			// Builds the query by concatenation. The numbers go in unquoted, and the date goes in
			// quotes using DateTime.ToString() in the current culture's format. For keys 12, 3, 1,
			// 7 and 2 the clause reads VolunteerFK = 12 AND StationFK = 3 AND OrganizationFK = 1
			// AND ScheduleFK = 7 AND BenefitingServiceFK = 2, followed by the quoted date text.
			return "SELECT * FROM " + tableName +
				" WHERE " + "VolunteerFK" + " = " + iVolunteerFK.ToString() +
				" AND " + "StationFK" + " = " + iStationFK.ToString() +
				" AND " + "OrganizationFK" + " = " + iOrganizationFK.ToString() +
				" AND " + "ScheduleFK" + " = " + iScheduleFK.ToString() +
				" AND " + "BenefitingServiceFK" + " = " + iBenefitingServiceFK.ToString() +
				" AND " + "DateWorked" + " = " + "'" + dDateWorked.ToString() + "'";
		}

		public static bool DoesExist(int iVolunteerFK, int iStationFK, int iOrganizationFK, int iScheduleFK, int iBenefitingServiceFK, DateTime dDateWorked)
		{
			// Hands all six key values to the MsSqlDataSrv overload of DoesExist; no table name is
			// passed here.
			return MsSqlDataSrv.DoesExist(iVolunteerFK, iStationFK, iOrganizationFK, iScheduleFK, iBenefitingServiceFK, dDateWorked);
		}
    }
}
