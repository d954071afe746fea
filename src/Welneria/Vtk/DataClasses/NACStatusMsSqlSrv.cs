using System;
using System.Data.SqlClient;
using System.Data;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.StoredProcedures;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Class for performing any data connections for NACStatus objects in SQL Server.
	/// </summary>
	public class NACStatusMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		/// <summary>
		/// Column names the data row is read and compared by; they must match the table's columns
		/// exactly.
		/// </summary>
		public const string idField = "Id";
		public const string membershipStatusField = "MembershipStatus";
		public const string descriptionField = "Description";
		public const string versionField = "Ver";
		public static string tableName = "VtkNACStatuses";

		private NACStatusBase nacObj;

		/// <summary>
		/// Constructor for creating a data connection for a specific NACStatus object
		/// </summary>
		/// <param name="nacObj">
		/// An instance of a NACStatus.
		/// </param>
		public NACStatusMsSqlSrv(NACStatusBase nacObj)
		{
			Initialize(nacObj);
		}

		/// <summary>
		/// Initializes the instance of the NACStatusMsSqlSrv data connection.
		/// </summary>
		/// <param name="nacObj">
		/// An instance of a NACStatus.
		/// </param>
		private void Initialize(NACStatusBase nacObj)
		{
			this.nacObj = nacObj;
			appCon = nacObj.AppCon;
			databaseTableName = tableName;
		}

		/// <summary>
		/// Gets all of the data for a specfic instance of a NACStatus by it's id.
		/// </summary>
		public void GetIdData()
		{
			Clean();
			string SelectString = GetIdSelectString(nacObj.ID);
			string tabname = tableName;
			SqlDataAdapter da = new SqlDataAdapter(SelectString, appCon.ConnectString);
			DataSet ds = new DataSet();
			da.Fill(ds, tabname);
			da.Dispose();
			// Zero or duplicate rows both throw, so the snapshot always refers to exactly one row.
			if (ds.Tables[0].Rows.Count == 1) // there should only be one row returned
				SetDataSetInfo(ds, tabname, 0);
			else
				throw new Exception("Cannot create NACStatus instance. Invalid ID: " + nacObj.ID);
		}
		/// <summary>
		/// Populates a NACStatus instance with the current row of the NACStatus dataset.
		/// </summary>
		public void Populate()
		{
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}
		/// <summary>
		/// Populates a NACStatus instance with that contained in a data row.
		/// </summary>
		public void Populate(DataRow dr)
		{
			// NULL columns become sentinels: int.MinValue for ints and string.Empty for strings.
			// Insert and Update treat those same values as NULL.
			if (!dr.IsNull(idField))
				nacObj.id = (int)dr[idField];
			else
				nacObj.id = int.MinValue;
			if (!dr.IsNull(membershipStatusField))
				nacObj.membershipStatus = (string)dr[membershipStatusField];
			else
				nacObj.membershipStatus = string.Empty;
			if (!dr.IsNull(descriptionField))
				nacObj.description = (string)dr[descriptionField];
			else
				nacObj.description = string.Empty;
			if (!dr.IsNull(versionField))
				nacObj.version = (int)dr[versionField];
			else
				nacObj.version = int.MinValue;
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
			Parameters.spI_VtkNACStatuses spIns = new Parameters.spI_VtkNACStatuses();
			// The transaction must exist before its connection and transaction are read from
			// appCon.
			DoBeginTransaction();
			spIns.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spIns.SqlConnection = (SqlConnection)appCon.TransactionConnection;
			spIns._MembershipStatus = nacObj.membershipStatus;
			spIns._Ver = nacObj.version;
			// An empty description is left unassigned, so it is inserted as NULL.
			if (nacObj.description != string.Empty)
				spIns._Description = nacObj.description;
			StoredProcedures.spI_VtkNACStatuses spInsert = new StoredProcedures.spI_VtkNACStatuses();
			if (spInsert.Execute(ref spIns))
			{
				// The new key is taken only when both values came back; otherwise nacObj.id keeps
				// its value, 0 for a new instance, and that is returned.
				if (spIns._RETURN_VALUE != null && spIns._Id != null)
					nacObj.id = (int)spIns._Id;
				DoCommitTransaction();
			}
			else
			{
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("NACStatus", "Insert", spIns);
			}
			spIns.Dispose();
			spInsert.Dispose();
			return nacObj.id;
		}
		/// <summary>
		/// Performs instance data update, called when the instance is not new.
		/// </summary>
		public void Update()
		{
			// The row loaded by GetIdData or SetDataSetInfo is the baseline for the comparisons,
			// so dsRec must be set first.
			DataRow principalRow = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
			Parameters.spU_VtkNACStatuses spUp = new Parameters.spU_VtkNACStatuses();
			if (nacObj.IsChanged && !nacObj.IsNew)
			{
				// A field cleared to its sentinel while the stored row still holds a value forces
				// a full parameter set with _ConsiderNull. Otherwise only changed optional fields
				// are sent.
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
			StoredProcedures.spU_VtkNACStatuses spUpdate = new StoredProcedures.spU_VtkNACStatuses();
			if (spUpdate.Execute(ref spUp))
				DoCommitTransaction();
			else
			{
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("NACStatus", "Update", spUp);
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
			if (nacObj.membershipStatus == string.Empty
				&& !dr.IsNull(membershipStatusField))
				return true;
			if (nacObj.description == string.Empty
				&& !dr.IsNull(descriptionField))
				return true;
			if (nacObj.version == int.MinValue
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
		private void SetAllProperties(Parameters.spU_VtkNACStatuses spParam, DataRow dr)
		{
			spParam._Id = nacObj.id;
			spParam._MembershipStatus = nacObj.membershipStatus;
			spParam._Ver = nacObj.version;
			if (nacObj.description != string.Empty)
				spParam._Description = nacObj.description;
		}
		/// <summary>
		/// Sets all properties that exists on the stored procedure
		/// and has changed on the instance.
		/// Used when only fields that changed should be set.
		/// This method is used to set fields that changed on
		/// update to the database.
		/// </summary>
		private void SetChangedProperties(Parameters.spU_VtkNACStatuses spParam, DataRow dr)
		{
			spParam._Id = nacObj.id;
			spParam._MembershipStatus = nacObj.membershipStatus;
			spParam._Ver = nacObj.version;
			// Description is sent only if it differs from the snapshot, or if the snapshot is NULL
			// and the new value is not empty. For example, stored "A" and new "B" sends "B", while
			// "A" and "A" sends nothing.
			if (!dr.IsNull(descriptionField))
			{
				if (nacObj.description != (string)dr[descriptionField])
					spParam._Description = nacObj.description;
			}
			else
			{
				if (nacObj.description != string.Empty)
					spParam._Description = nacObj.description;
			}
		}
		/// <summary>
		/// Performs instance data delete.
		/// </summary>
		public void Delete()
		{
			// Unsaved instances have id 0 or int.MinValue and are skipped.
			if (nacObj.id > 0)
			{
				Parameters.spD_VtkNACStatuses spDel = new Parameters.spD_VtkNACStatuses();
				DoBeginTransaction();
				spDel.SqlTransaction = (SqlTransaction)appCon.Transaction;
				spDel.SqlConnection = (SqlConnection)appCon.TransactionConnection;
				spDel._Id = nacObj.id;
				spDel._Ver = nacObj.version;
				StoredProcedures.spD_VtkNACStatuses spDelete = new StoredProcedures.spD_VtkNACStatuses();
				if (spDelete.Execute(ref spDel))
					DoCommitTransaction();
				else
				{
					DoRollbackTransaction();
					ErrorHandle.ErrorHandler("NACStatus", "Delete", spDel);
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
			// For id 5 this yields SELECT * FROM VtkNACStatuses WHERE Id = '5'.
			return
				"SELECT * FROM " + tableName
				+ " WHERE Id = '" + id.ToString() + "'"
		;
		}
		/// <summary>
		/// Checks to see if a VtkNACStatuses entity object with the passed in ID value
		/// exists in the database.
		/// </summary>
		public static bool DoesExist(int idValue)
		{
			return DoesExist(idValue, tableName, idField);
		}
	}
}
