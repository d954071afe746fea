/*
 * Moves one occasional volunteer time-sheet record between an OccasionalHoursBase entity and the
 * VtkOccasionalVolunteerTimeSheets table. GetIdData loads the row for the entity's ID and stores
 * the DataSet, table name and row index. Populate copies that stored row into the entity, and
 * Update later compares the entity against the same row, so GetIdData or SetDataSetInfo must run
 * before either of them. Insert, Update and Delete each begin a transaction through the base class
 * and hand its transaction and connection to a stored-procedure parameter object. Each then
 * commits on success, or rolls back and reports through ErrorHandle. Database nulls map to
 * int.MinValue, string.Empty or DateTime.MinValue on the entity, and the null checks in Update
 * rely on those same values.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Summary description for OccasionalHoursMsSqlSrv.
	/// </summary>		
	public class OccasionalHoursMsSqlSrv : MsSqlDataSrv, IDataSrv
	{	
		//  Set strings that should be used for the table and fields used.
		public static string tableName = "VtkOccasionalVolunteerTimeSheets";
		/// <summary>
		/// Column names used to read the stored DataRow in Populate, IsSettingValueToNull and
		/// SetChangedProperties; idField also goes to the shared existence check in DoesExist.
		/// </summary>
		public const string idField = "Id";
		public const string stationIdField = "StationFK";
		public const string commentsField = "Comments";
		public const string organizationIdField = "OrganizationFK";
		public const string serviceAssignmentIdField = "ServiceAssignmentFK";
		public const string numberInGroupField = "NumberInGroup";
		public const string totalHoursField = "TotalHours";
		public const string dateWorkProvidedField = "DateWorkProvided";
		public const string recordStatusField = "RecordStatus";
		public const string versionField = "Ver";

		/// <summary>
		/// The entity whose protected internal fields this class reads for Insert, Update and
		/// Delete and writes in Populate; set once by Initialize.
		/// </summary>
		private OccasionalHoursBase ohrsObj;

		public OccasionalHoursMsSqlSrv(OccasionalHoursBase ohrsObj)
		{
			Initialize(ohrsObj);
		}

		/// <summary>
		/// Gives the base class the entity's connection and this table name. The DML methods read
		/// appCon.Transaction and appCon.TransactionConnection right after the base begins a
		/// transaction.
		/// </summary>
		private void Initialize(OccasionalHoursBase ohrsObj)
		{
			this.ohrsObj = ohrsObj;
			this.appCon = ohrsObj.AppCon;
			this.databaseTableName = tableName;
		}

		public void GetIdData()
		{			
			// Runs the base Clean before reloading, the same call Dispose makes.
			base.Clean();
			string workTableName = tableName;
			SqlDataAdapter adapt = new SqlDataAdapter(GetIdSelectString(ohrsObj.ID), appCon.ConnectString);
			DataSet ds = new DataSet();
			adapt.Fill(ds, workTableName);
			adapt.Dispose();

			// Exactly one row must match. Zero rows (an unknown ID) or more than one throws. On
			// success, row 0 becomes the row that Populate and Update read.
			if (ds.Tables[0].Rows.Count == 1)
				SetDataSetInfo(ds, workTableName, 0);
			else
				throw new Exception("Cannot create OccasionalHours instance. Invalid ID: " + ohrsObj.ID);
		}

		public void Populate()
		{
			// Reads the row stored by SetDataSetInfo, so this overload must follow GetIdData or an
			// explicit SetDataSetInfo call.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		public void Populate(DataRow dr)
		{
			// Each column falls back to a marker value when the database value is null:
			// int.MinValue for numbers, string.Empty for text, DateTime.MinValue for the date. The
			// casts expect the columns to hold exactly int, string and DateTime values.
			if (! dr.IsNull(idField)) 
				ohrsObj.id = (int) dr[idField]; 
			else 
				ohrsObj.id = int.MinValue;

			if (! dr.IsNull(stationIdField)) 
				ohrsObj.stationId = (int) dr[stationIdField];
			else 
				ohrsObj.stationId = int.MinValue;

			if (! dr.IsNull(commentsField)) 
				ohrsObj.comments = (string) dr[commentsField];
			else 
				ohrsObj.comments = string.Empty;

			if (! dr.IsNull(organizationIdField)) 
				ohrsObj.organizationId = (int) dr[organizationIdField];
			else 
				ohrsObj.organizationId = int.MinValue;

			if (! dr.IsNull(serviceAssignmentIdField)) 
				ohrsObj.serviceAssignmentId = (int) dr[serviceAssignmentIdField];
			else 
				ohrsObj.serviceAssignmentId = int.MinValue;

			if (! dr.IsNull(numberInGroupField)) 
				ohrsObj.numberInGroup = (int) dr[numberInGroupField];
			else 
				ohrsObj.numberInGroup = int.MinValue;

			if (! dr.IsNull(totalHoursField)) 
				ohrsObj.totalHours = (int) dr[totalHoursField];
			else 
				ohrsObj.totalHours = int.MinValue;

			if (! dr.IsNull(dateWorkProvidedField)) 
				ohrsObj.dateWorkProvided = (DateTime) dr[dateWorkProvidedField];
			else 
				ohrsObj.dateWorkProvided = DateTime.MinValue;

			if (! dr.IsNull(recordStatusField)) 
				ohrsObj.recordStatus = (string) dr[recordStatusField];
			else 
				ohrsObj.recordStatus = string.Empty;

			if (! dr.IsNull(versionField)) 
				ohrsObj.version = (int) dr[versionField];
			else 
				ohrsObj.version = int.MinValue;
			
		}

		/// <summary>
		/// Records which DataSet, table and row index stand for the entity's stored state. A caller
		/// that already holds a loaded row can use this instead of GetIdData.
		/// </summary>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
		{
			this.dsRec = ds;
			this.dsRecTableName = tableName;
			this.dsRecTableRow = tableRow;
		}
		
		// *******
		// Dispose methods
		public override void Dispose()
		{
			// Delegates to the base Clean, the same step GetIdData runs before loading.
			Clean();
		}

		#region DML Methods

		//  ==========================================================

		/// <summary>
		/// Insert method, calls stored procedure to execute.  
		/// Returns an int based on the ID inserted.
		/// </summary>
		/// <returns>int</returns>
		/// <example> This sample shows how to call the Insert method.
		/// <code> 
		///   OccasionalHours ohrsObj = new OccasionalHours(appCon);
		///   OccasionalHoursMsSqlSrv dataSrv = new OccasionalHoursMsSqlSrv(ohrsObj);
		///   ohrsObj.Id = dataSrv.Insert();
		/// </code>
		/// </example>		
		public int Insert()
		{

			Parameters.spI_VtkOccasionalVolunteerTimeSheets spI_VtkOccasionalVolunteerTimeSheetsParam = new Parameters.spI_VtkOccasionalVolunteerTimeSheets();

			// The transaction must begin before the next two lines copy appCon.Transaction and
			// TransactionConnection into the parameter object.
			base.DoBeginTransaction();
			spI_VtkOccasionalVolunteerTimeSheetsParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spI_VtkOccasionalVolunteerTimeSheetsParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
			// Setup and call (execute) the sp.

			spI_VtkOccasionalVolunteerTimeSheetsParam._StationFK = ohrsObj.stationId;
			spI_VtkOccasionalVolunteerTimeSheetsParam._OrganizationFK = ohrsObj.organizationId;
			spI_VtkOccasionalVolunteerTimeSheetsParam._ServiceAssignmentFK = ohrsObj.serviceAssignmentId;			
			spI_VtkOccasionalVolunteerTimeSheetsParam._NumberInGroup = ohrsObj.numberInGroup;			
			spI_VtkOccasionalVolunteerTimeSheetsParam._TotalHours = ohrsObj.totalHours;
			spI_VtkOccasionalVolunteerTimeSheetsParam._DateWorkProvided = ohrsObj.dateWorkProvided;	
			spI_VtkOccasionalVolunteerTimeSheetsParam._RecordStatus = ohrsObj.recordStatus;

			// Empty comments leave the Comments parameter unassigned rather than sending an empty
			// string.
			if (ohrsObj.comments != string.Empty)
				spI_VtkOccasionalVolunteerTimeSheetsParam._Comments = ohrsObj.comments;
						
			// An unset version (int.MinValue) is sent as 1, so a new record starts at version 1;
			// any other version passes through unchanged.
			if (ohrsObj.version == int.MinValue) 
				spI_VtkOccasionalVolunteerTimeSheetsParam._Ver = 1;
			else 
				spI_VtkOccasionalVolunteerTimeSheetsParam._Ver = ohrsObj.version;

			StoredProcedures.spI_VtkOccasionalVolunteerTimeSheets spI_VtkOccasionalVolunteerTimeSheets = new StoredProcedures.spI_VtkOccasionalVolunteerTimeSheets();
			if (spI_VtkOccasionalVolunteerTimeSheets.Execute(ref spI_VtkOccasionalVolunteerTimeSheetsParam))
			{
				// The new key is copied back only when the procedure reported both a return value
				// and an Id. Otherwise ohrsObj.id keeps its earlier value, and that is what the
				// method returns.
				if (spI_VtkOccasionalVolunteerTimeSheetsParam._RETURN_VALUE != null && spI_VtkOccasionalVolunteerTimeSheetsParam._Id != null)
					ohrsObj.id = (int) spI_VtkOccasionalVolunteerTimeSheetsParam._Id;
				base.DoCommitTransaction();
			}
			else
			{
				// The transaction is rolled back before the error is reported with the parameter
				// object.
				base.DoRollbackTransaction(); 
				ErrorHandle.ErrorHandler("OccasionalHours", "Insert", spI_VtkOccasionalVolunteerTimeSheetsParam); 
			}
			spI_VtkOccasionalVolunteerTimeSheetsParam.Dispose();
			spI_VtkOccasionalVolunteerTimeSheets.Dispose();

			
			return ohrsObj.id;

		}

		//  ==========================================================
		/// <summary>
		/// Update method, calls stored procedure to execute.  
		/// </summary>
		/// <returns></returns>
		public void Update()
		{

			// Get the current DataRow to compare against changes to the object.
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];

			Parameters.spU_VtkOccasionalVolunteerTimeSheets spU_VtkOccasionalVolunteerTimeSheetsParam = new Parameters.spU_VtkOccasionalVolunteerTimeSheets();

			// When the entity is new or unchanged, no values are copied into the parameter object
			// before it executes.
			if (ohrsObj.IsChanged && ! ohrsObj.IsNew)
			{
				// If any field was cleared to its null marker while the stored column still holds
				// a value, every field is sent with _ConsiderNull true. Otherwise _ConsiderNull is
				// false and SetChangedProperties fills the parameters.
				if (IsSettingValueToNull(dr))
				{
					SetAllProperties(spU_VtkOccasionalVolunteerTimeSheetsParam, dr);
					spU_VtkOccasionalVolunteerTimeSheetsParam._ConsiderNull = true;
				}
				else
				{
					spU_VtkOccasionalVolunteerTimeSheetsParam._ConsiderNull = false;
					SetChangedProperties(spU_VtkOccasionalVolunteerTimeSheetsParam, dr);
				}
			}


			base.DoBeginTransaction();
			spU_VtkOccasionalVolunteerTimeSheetsParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spU_VtkOccasionalVolunteerTimeSheetsParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

			// Setup and call (execute) the sp.
			StoredProcedures.spU_VtkOccasionalVolunteerTimeSheets spU_VtkOccasionalVolunteerTimeSheets = new StoredProcedures.spU_VtkOccasionalVolunteerTimeSheets();
			if (spU_VtkOccasionalVolunteerTimeSheets.Execute(ref spU_VtkOccasionalVolunteerTimeSheetsParam))
			{
				base.DoCommitTransaction(); 
			}
			else
			{
				base.DoRollbackTransaction(); 
				ErrorHandle.ErrorHandler("OccasionalHours", "Update", spU_VtkOccasionalVolunteerTimeSheetsParam); 
			}
			
			spU_VtkOccasionalVolunteerTimeSheetsParam.Dispose();
			spU_VtkOccasionalVolunteerTimeSheets.Dispose();
		}

		/// <summary>
		/// Returns true at the first field whose entity value is its null marker while the stored
		/// row holds a non-null value. Example: stationId is int.MinValue and StationFK holds 5, so
		/// the update has to clear that column. The Id is not checked.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
		{
			//Handles nullable value types.
			if ((ohrsObj.stationId == int.MinValue) &&  ! dr.IsNull(stationIdField)) 
				return true;

			if ((ohrsObj.comments == string.Empty) &&  ! dr.IsNull(commentsField)) 
				return true;

			if ((ohrsObj.organizationId == int.MinValue) &&  ! dr.IsNull(organizationIdField)) 
				return true;

			if ((ohrsObj.serviceAssignmentId == int.MinValue) &&  ! dr.IsNull(serviceAssignmentIdField)) 
				return true;

			if ((ohrsObj.numberInGroup == int.MinValue) &&  ! dr.IsNull(numberInGroupField)) 
				return true;

			if ((ohrsObj.totalHours == int.MinValue) &&  ! dr.IsNull(totalHoursField)) 
				return true;

			if ((ohrsObj.dateWorkProvided == DateTime.MinValue) &&  ! dr.IsNull(dateWorkProvidedField)) 
				return true;

			if ((ohrsObj.recordStatus == string.Empty) &&  ! dr.IsNull(recordStatusField)) 
				return true;

			if ((ohrsObj.version == int.MinValue) &&  ! dr.IsNull(versionField)) 
				return true;

			return false;
		}

		/// <summary>
		/// Copies every field for the null-aware update. Comments is assigned only when non-empty,
		/// so an emptied comment leaves that parameter unassigned.
		/// </summary>
		private void SetAllProperties(Parameters.spU_VtkOccasionalVolunteerTimeSheets spParam, DataRow dr)
		{
			//Handles nullabe types.
			spParam._Id = ohrsObj.id;
			spParam._StationFK = ohrsObj.stationId;
			spParam._OrganizationFK = ohrsObj.organizationId;
			spParam._ServiceAssignmentFK = ohrsObj.serviceAssignmentId;			
			spParam._NumberInGroup = ohrsObj.numberInGroup;			
			spParam._TotalHours = ohrsObj.totalHours;
			spParam._DateWorkProvided = ohrsObj.dateWorkProvided;	
			spParam._RecordStatus = ohrsObj.recordStatus;
			spParam._Ver = ohrsObj.version;

			if (ohrsObj.comments != string.Empty)
				spParam._Comments = ohrsObj.comments;
			
			return;
		}

		/// <summary>
		/// Copies every column except Comments unconditionally. Comments is assigned only when it
		/// differs from the stored value: stored 'late' with entity 'late' leaves it unassigned,
		/// while stored null with entity 'late' assigns it.
		/// </summary>
		private void SetChangedProperties(Parameters.spU_VtkOccasionalVolunteerTimeSheets spParam, DataRow dr)
		{
			//Handles nullabe types.
			spParam._Id = ohrsObj.id;
			spParam._StationFK = ohrsObj.stationId;
			spParam._OrganizationFK = ohrsObj.organizationId;
			spParam._ServiceAssignmentFK = ohrsObj.serviceAssignmentId;			
			spParam._NumberInGroup = ohrsObj.numberInGroup;			
			spParam._TotalHours = ohrsObj.totalHours;
			spParam._DateWorkProvided = ohrsObj.dateWorkProvided;	
			spParam._RecordStatus = ohrsObj.recordStatus;
			spParam._Ver = ohrsObj.version;


			if (! dr.IsNull(commentsField)) 
			{
				if (ohrsObj.comments != (string) dr[commentsField]) 
					spParam._Comments = ohrsObj.comments;
			}
			else
			{
				if (ohrsObj.comments != string.Empty) 
					spParam._Comments = ohrsObj.comments;
			}
						
			return;
		}

		//  ==========================================================
		/// <summary>
		/// Delete method, calls stored procedure to execute.  
		/// <para>	NOTE: Since this method does not check to see if 
		/// the item being deleted exists, it may cause unpredictable
		/// results. Imagine a two-tiered DB where the item being
		/// deleted is actually deleted by another resource.  This
		/// class would assume the item still exists and the datarow
		/// would have a timestamp that would prevent the object from
		/// performing the delete.</para>	
		/// </summary>
		/// <returns></returns>
		public void Delete()
		{
			// Only a positive id reaches the database; a new entity with id 0, or one holding
			// int.MinValue, returns without a call.
			if (ohrsObj.id > 0)
			{
				Parameters.spD_VtkOccasionalVolunteerTimeSheets spD_VtkOccasionalVolunteerTimeSheetsParam = new Parameters.spD_VtkOccasionalVolunteerTimeSheets();

				base.DoBeginTransaction();
				spD_VtkOccasionalVolunteerTimeSheetsParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
				spD_VtkOccasionalVolunteerTimeSheetsParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

				spD_VtkOccasionalVolunteerTimeSheetsParam._Id = ohrsObj.id;
				// The version the entity holds is sent along with the id.
				spD_VtkOccasionalVolunteerTimeSheetsParam._Ver = ohrsObj.version;
				StoredProcedures.spD_VtkOccasionalVolunteerTimeSheets spD_VtkOccasionalVolunteerTimeSheets = new StoredProcedures.spD_VtkOccasionalVolunteerTimeSheets();
				if (spD_VtkOccasionalVolunteerTimeSheets.Execute(ref spD_VtkOccasionalVolunteerTimeSheetsParam))
				{
					base.DoCommitTransaction();
				}
				else
				{
					base.DoRollbackTransaction(); 
					ErrorHandle.ErrorHandler("OccasionalHours", "Delete", spD_VtkOccasionalVolunteerTimeSheetsParam); 
				}
				spD_VtkOccasionalVolunteerTimeSheetsParam.Dispose();
				spD_VtkOccasionalVolunteerTimeSheets.Dispose();
			}
			
			return;
		}

		#endregion

		#region Static methods

		//  ==========================================================

		/// <summary>
		/// Returns a string for a SELECT WHERE Id = '' SQL statement.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>		  
		public static string GetIdSelectString(int id)
		{
			// Example: id 42 gives SELECT * FROM VtkOccasionalVolunteerTimeSheets WHERE Id = '42'.
			return "SELECT * FROM " + tableName + " WHERE Id = '" + id + "'";
		}

		public static bool DoesExist(int idValue)
		{
			// Delegates to the base class's static check, passing this table and its Id column.
			return MsSqlDataSrv.DoesExist(idValue, tableName, idField);
		}
		#endregion
	}
}
