using System;
using System.Data.SqlClient;
using System.Data;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.StoredProcedures;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Class for performing any data connections for MealsProvided objects in SQL Server.
	/// </summary>
	public class MealsProvidedMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		/// <summary>
		/// Column names the data row is read and compared by; they must match the table's columns
		/// exactly or Populate and the update comparisons fail.
		/// </summary>
		public const string idField = "Id";
		public const string dateOfMealField = "DateOfMeal";
		public const string institutionIdField = "InstitutionFK";
		public const string volunteerIdField = "VolunteerFK";
		public const string numberOfMealsField = "NumberOfMeals";
		public const string isUnscheduledField = "IsUnscheduled";
		public const string nameOfUnscheduledField = "NameOfUnscheduled";
		public const string howAddedField = "HowAdded";
		public const string isReprintedField = "IsReprinted";
		public const string timeLastPrintedField = "TimeLastPrinted";
		public const string isRemovedFromListField = "IsRemovedFromList";
		public const string versionField = "Ver";
		public static string tableName = "VtkMealsProvided";

		/// <summary>
		/// Entity this service reads into and writes from; its fields are set directly, bypassing
		/// the property setters.
		/// </summary>
		private MealsProvidedBase mtObj;

		/// <summary>
		/// Constructor for creating a data connection for a specific MealsProvided object
		/// </summary>
		/// <param name="mtObj">
		/// An instance of a MealsProvided.
		/// </param>
		public MealsProvidedMsSqlSrv(MealsProvidedBase mtObj)
		{
			Initialize(mtObj);
		}

		/// <summary>
		/// Initializes the instance of the MealsProvidedMsSqlSrv data connection.
		/// </summary>
		/// <param name="mtObj">
		/// An instance of a MealsProvided.
		/// </param>
		private void Initialize(MealsProvidedBase mtObj)
		{
			this.mtObj = mtObj;
			appCon = mtObj.AppCon;
			databaseTableName = tableName;
		}

		/// <summary>
		/// Gets all of the data for a specfic instance of a MealsProvided by it's id.
		/// </summary>
		public void GetIdData()
		{
			// Releases what the previous load held before a new result set replaces it.
			Clean();
			string SelectString = GetIdSelectString(mtObj.ID);
			string tabname = tableName;
			SqlDataAdapter da = new SqlDataAdapter(SelectString, appCon.ConnectString);
			DataSet ds = new DataSet();
			da.Fill(ds, tabname);
			da.Dispose();
			// Zero or duplicate rows both throw, so the dataset snapshot always refers to exactly
			// one row.
			if (ds.Tables[0].Rows.Count == 1) // there should only be one row returned
				SetDataSetInfo(ds, tabname, 0);
			else
				throw new Exception("Cannot create MealsProvided instance. Invalid ID: " + mtObj.ID);
		}
		/// <summary>
		/// Populates a MealsProvided instance with the current row of the MealsProvided dataset.
		/// </summary>
		public void Populate()
		{
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}
		/// <summary>
		/// Populates a MealsProvided instance with that contained in a data row.
		/// </summary>
		public void Populate(DataRow dr)
		{
			// A NULL column becomes a sentinel: int.MinValue, DateTime.MinValue, string.Empty or
			// false. Insert and Update read those same sentinels back as NULL, so the two mappings
			// must stay paired.
			if (!dr.IsNull(idField))
				mtObj.id = (int)dr[idField];
			else
				mtObj.id = int.MinValue;
			if (!dr.IsNull(dateOfMealField))
				mtObj.dateOfMeal = (DateTime)dr[dateOfMealField];
			else
				mtObj.dateOfMeal = DateTime.MinValue;
			if (!dr.IsNull(institutionIdField))
				mtObj.institutionId = (int)dr[institutionIdField];
			else
				mtObj.institutionId = int.MinValue;
			if (!dr.IsNull(volunteerIdField))
				mtObj.volunteerId = (int)dr[volunteerIdField];
			else
				mtObj.volunteerId = int.MinValue;
			if (!dr.IsNull(numberOfMealsField))
				mtObj.numberOfMeals = (int)dr[numberOfMealsField];
			else
				mtObj.numberOfMeals = int.MinValue;
			if (!dr.IsNull(isUnscheduledField))
				mtObj.isUnscheduled = (bool)dr[isUnscheduledField];
			else
				mtObj.isUnscheduled = false;
			if (!dr.IsNull(nameOfUnscheduledField))
				mtObj.nameOfUnscheduled = (string)dr[nameOfUnscheduledField];
			else
				mtObj.nameOfUnscheduled = string.Empty;
			if (!dr.IsNull(howAddedField))
				mtObj.howAdded = (string)dr[howAddedField];
			else
				mtObj.howAdded = string.Empty;
			if (!dr.IsNull(isReprintedField))
				mtObj.isReprinted = (bool)dr[isReprintedField];
			else
				mtObj.isReprinted = false;
			if (!dr.IsNull(timeLastPrintedField))
				mtObj.timeLastPrinted = (DateTime)dr[timeLastPrintedField];
			else
				mtObj.timeLastPrinted = DateTime.MinValue;
			if (!dr.IsNull(isRemovedFromListField))
				mtObj.isRemovedFromList = (bool)dr[isRemovedFromListField];
			else
				mtObj.isRemovedFromList = false;
			if (!dr.IsNull(versionField))
				mtObj.version = (int)dr[versionField];
			else
				mtObj.version = int.MinValue;
		}
		/// <summary>
		/// Sets the datasets references for persistence on large data list objects.
		/// The dataset will hold the data values for the object.
		/// </summary>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
		{
			dsRec = ds;
			dsRecTableName = tableName;
			dsRecTableRow = tableRow;
		}
		/// <summary>
		/// Clean all db resources held for this instance.
		/// </summary>
		/// <remarks>
		/// Due to the indeterminate nature of the .NET garbage collector
		/// some resources are tied up after reading databases because the
		/// connections hang around until the garbage collection occurs.
		/// Using Dispose to release the connections works better.
		/// </remarks>
		public override void Dispose()
		{
			Clean();
		}
		/// <summary>
		/// Perform instance data insert, called when the instance is new.
		/// </summary>
		/// <returns>
		/// The new ID for the instance.
		/// </returns>
		public int Insert()
		{
			Parameters.spI_VtkMealsProvided spIns = new Parameters.spI_VtkMealsProvided();
			// The transaction must be started first, because the transaction and connection
			// assigned next come from appCon.
			DoBeginTransaction();
			spIns.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spIns.SqlConnection = (SqlConnection)appCon.TransactionConnection;
			spIns._DateOfMeal = mtObj.dateOfMeal;
			spIns._InstitutionFK = mtObj.institutionId;
			spIns._NumberOfMeals = mtObj.numberOfMeals;
			spIns._HowAdded = mtObj.howAdded;
			spIns._Ver = mtObj.version;
			// Optional columns are only assigned when they are not at their sentinel, so a
			// sentinel value is inserted as NULL.
			if (mtObj.volunteerId != int.MinValue)
				spIns._VolunteerFK = mtObj.volunteerId;
			if (mtObj.isUnscheduled == false)
				spIns._IsUnscheduled = 0;
			else
				spIns._IsUnscheduled = mtObj.isUnscheduled;
			if (mtObj.nameOfUnscheduled != string.Empty)
				spIns._NameOfUnscheduled = mtObj.nameOfUnscheduled;
			if (mtObj.isReprinted == false)
				spIns._IsReprinted = 0;
			else
				spIns._IsReprinted = mtObj.isReprinted;
			if (mtObj.timeLastPrinted != DateTime.MinValue)
				spIns._TimeLastPrinted = mtObj.timeLastPrinted;
			if (mtObj.isRemovedFromList == false)
				spIns._IsRemovedFromList = 0;
			else
				spIns._IsRemovedFromList = mtObj.isRemovedFromList;
			StoredProcedures.spI_VtkMealsProvided spInsert = new StoredProcedures.spI_VtkMealsProvided();
			if (spInsert.Execute(ref spIns))
			{
				// The new key is taken only when the procedure returned both values; otherwise
				// mtObj.id keeps its previous value and that is what is returned.
				if (spIns._RETURN_VALUE != null && spIns._Id != null)
					mtObj.id = (int)spIns._Id;
				DoCommitTransaction();
			}
			else
			{
				// Roll back before reporting, so the transaction is closed whatever ErrorHandler
				// does next.
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("MealsProvided", "Insert", spIns);
			}
			spIns.Dispose();
			spInsert.Dispose();
			return mtObj.id;
		}
		/// <summary>
		/// Performs instance data update, called when the instance is not new.
		/// </summary>
		public void Update()
		{
			// The row last loaded by GetIdData or set by SetDataSetInfo is the baseline for
			// detecting changes, so dsRec must be set before Update is called.
			DataRow principalRow = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
			Parameters.spU_VtkMealsProvided spUp = new Parameters.spU_VtkMealsProvided();
			if (mtObj.IsChanged && !mtObj.IsNew)
			{
				// If any field has been reset to its sentinel while the stored row still has a
				// value, every field is sent and _ConsiderNull is set. Otherwise only changed
				// optional fields are sent.
				if (IsSettingValueToNull(principalRow))
				{
					SetAllProperties(spUp, principalRow);
					spUp._ConsiderNull = true;
				}
				else
				{
					spUp._ConsiderNull = false;
					SetChangedProperties(spUp, principalRow);
				}
			}
			DoBeginTransaction();
			spUp.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spUp.SqlConnection = (SqlConnection)appCon.TransactionConnection;
			StoredProcedures.spU_VtkMealsProvided spUpdate = new StoredProcedures.spU_VtkMealsProvided();
			if (spUpdate.Execute(ref spUp))
				DoCommitTransaction();
			else
			{
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("MealsProvided", "Update", spUp);
			}
			spUp.Dispose();
			spUpdate.Dispose();
		}
		/// <summary>
		/// Checks to see if data is not to be updated on fields that currently
		/// have values.  This method is used to determine whether all fields
		/// that could be null should be overridden to null.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
		{
			// A flag at false against any non-null stored bit also returns true, including a
			// stored false.
			if (mtObj.dateOfMeal == DateTime.MinValue
				&& !dr.IsNull(dateOfMealField))
				return true;
			if (mtObj.institutionId == int.MinValue
				&& !dr.IsNull(institutionIdField))
				return true;
			if (mtObj.volunteerId == int.MinValue
				&& !dr.IsNull(volunteerIdField))
				return true;
			if (mtObj.numberOfMeals == int.MinValue
				&& !dr.IsNull(numberOfMealsField))
				return true;
			if (mtObj.isUnscheduled == false
				&& !dr.IsNull(isUnscheduledField))
				return true;
			if (mtObj.nameOfUnscheduled == string.Empty
				&& !dr.IsNull(nameOfUnscheduledField))
				return true;
			if (mtObj.howAdded == string.Empty
				&& !dr.IsNull(howAddedField))
				return true;
			if (mtObj.isReprinted == false
				&& !dr.IsNull(isReprintedField))
				return true;
			if (mtObj.timeLastPrinted == DateTime.MinValue
				&& !dr.IsNull(timeLastPrintedField))
				return true;
			if (mtObj.isRemovedFromList == false
				&& !dr.IsNull(isRemovedFromListField))
				return true;
			if (mtObj.version == int.MinValue
				&& !dr.IsNull(versionField))
				return true;
			return false;
		}
		/// <summary>
		/// Sets all properties that exists on the stored procedure.
		/// Used when the override of all fields could occur.
		/// This method is used to set all fields on insert,
		/// and on update when any field could be set to it's default
		/// value.
		/// </summary>
		private void SetAllProperties(Parameters.spU_VtkMealsProvided spParam, DataRow dr)
		{
			// Required columns are always sent; optional ones at their sentinel are left unset.
			spParam._Id = mtObj.id;
			spParam._DateOfMeal = mtObj.dateOfMeal;
			spParam._InstitutionFK = mtObj.institutionId;
			spParam._NumberOfMeals = mtObj.numberOfMeals;
			spParam._HowAdded = mtObj.howAdded;
			spParam._Ver = mtObj.version;
			if (mtObj.volunteerId != int.MinValue)
				spParam._VolunteerFK = mtObj.volunteerId;
			if (mtObj.isUnscheduled != false)
				spParam._IsUnscheduled = mtObj.isUnscheduled;
			if (mtObj.nameOfUnscheduled != string.Empty)
				spParam._NameOfUnscheduled = mtObj.nameOfUnscheduled;
			if (mtObj.isReprinted != false)
				spParam._IsReprinted = mtObj.isReprinted;
			if (mtObj.timeLastPrinted != DateTime.MinValue)
				spParam._TimeLastPrinted = mtObj.timeLastPrinted;
			if (mtObj.isRemovedFromList != false)
				spParam._IsRemovedFromList = mtObj.isRemovedFromList;
		}
		/// <summary>
		/// Sets all properties that exists on the stored procedure
		/// and has changed on the instance.
		/// Used when only fields that changed should be set.
		/// This method is used to set fields that changed on
		/// update to the database.
		/// </summary>
		private void SetChangedProperties(Parameters.spU_VtkMealsProvided spParam, DataRow dr)
		{
			spParam._Id = mtObj.id;
			spParam._DateOfMeal = mtObj.dateOfMeal;
			spParam._InstitutionFK = mtObj.institutionId;
			spParam._NumberOfMeals = mtObj.numberOfMeals;
			spParam._HowAdded = mtObj.howAdded;
			spParam._Ver = mtObj.version;
			// Optional columns are sent only when they differ from the snapshot, or when the
			// snapshot is NULL and the value is not a sentinel. For example, stored VolunteerFK 7
			// and object 9 sends 9, while 7 and 7 sends nothing.
			if (!dr.IsNull(volunteerIdField))
			{
				if (mtObj.volunteerId != (int)dr[volunteerIdField])
					spParam._VolunteerFK = mtObj.volunteerId;
			}
			else
			{
				if (mtObj.volunteerId != int.MinValue)
					spParam._VolunteerFK = mtObj.volunteerId;
			}
			if (!dr.IsNull(isUnscheduledField))
			{
				if (mtObj.isUnscheduled != (bool)dr[isUnscheduledField])
					spParam._IsUnscheduled = mtObj.isUnscheduled;
			}
			else
			{
				if (mtObj.isUnscheduled != false)
					spParam._IsUnscheduled = mtObj.isUnscheduled;
			}
			if (!dr.IsNull(nameOfUnscheduledField))
			{
				if (mtObj.nameOfUnscheduled != (string)dr[nameOfUnscheduledField])
					spParam._NameOfUnscheduled = mtObj.nameOfUnscheduled;
			}
			else
			{
				if (mtObj.nameOfUnscheduled != string.Empty)
					spParam._NameOfUnscheduled = mtObj.nameOfUnscheduled;
			}
			if (!dr.IsNull(isReprintedField))
			{
				if (mtObj.isReprinted != (bool)dr[isReprintedField])
					spParam._IsReprinted = mtObj.isReprinted;
			}
			else
			{
				if (mtObj.isReprinted != false)
					spParam._IsReprinted = mtObj.isReprinted;
			}
			if (!dr.IsNull(timeLastPrintedField))
			{
				if (mtObj.timeLastPrinted != (DateTime)dr[timeLastPrintedField])
					spParam._TimeLastPrinted = mtObj.timeLastPrinted;
			}
			else
			{
				if (mtObj.timeLastPrinted != DateTime.MinValue)
					spParam._TimeLastPrinted = mtObj.timeLastPrinted;
			}
			if (!dr.IsNull(isRemovedFromListField))
			{
				if (mtObj.isRemovedFromList != (bool)dr[isRemovedFromListField])
					spParam._IsRemovedFromList = mtObj.isRemovedFromList;
			}
			else
			{
				if (mtObj.isRemovedFromList != false)
					spParam._IsRemovedFromList = mtObj.isRemovedFromList;
			}
		}
		/// <summary>
		/// Performs instance data delete.
		/// </summary>
		public void Delete()
		{
			// Instances never inserted have id 0 or int.MinValue, so Delete does nothing for them.
			if (mtObj.id > 0)
			{
				Parameters.spD_VtkMealsProvided spDel = new Parameters.spD_VtkMealsProvided();
				DoBeginTransaction();
				spDel.SqlTransaction = (SqlTransaction)appCon.Transaction;
				spDel.SqlConnection = (SqlConnection)appCon.TransactionConnection;
				spDel._Id = mtObj.id;
				spDel._Ver = mtObj.version;
				StoredProcedures.spD_VtkMealsProvided spDelete = new StoredProcedures.spD_VtkMealsProvided();
				if (spDelete.Execute(ref spDel))
					DoCommitTransaction();
				else
				{
					DoRollbackTransaction();
					ErrorHandle.ErrorHandler("MealsProvided", "Delete", spDel);
				}
				spDel.Dispose();
				spDelete.Dispose();
			}
		}
		/// <summary>
		/// Gets the select string by an id.
		/// </summary>
		/// <param name="id">
		/// The ID value that should be used in the select string.
		/// </param>
		/// <returns>
		/// The string containing the select statement.
		/// </returns>
		public static string GetIdSelectString(int id)
		{
			// For id 42 this yields SELECT * FROM VtkMealsProvided WHERE Id = '42'.
			return
				"SELECT * FROM " + tableName
				+ " WHERE Id = '" + id.ToString() + "'"
		;
		}
		/// <summary>
		/// Checks to see if a VtkMealsProvided entity object with the passed in ID value
		/// exists in the database.
		/// </summary>
		public static bool DoesExist(int idValue)
		{
			return DoesExist(idValue, tableName, idField);
		}
	}
}
