/*
 * Maps one VtkVolunteerAdjustments row to and from a VolunteerAdjustmentsBase object. GetIdData
 * loads and remembers the row for the object's ID, and Populate copies it into the object. Insert
 * writes a new row through a stored procedure inside a transaction on the entity's connection.
 * Update and Delete have empty bodies, so once inserted, an adjustment is neither changed nor
 * removed through this class.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Summary description for VolunteerAdjustmentMsSqlSrv.
	/// </summary>
	public class VolunteerAdjustmentsMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		// Field variables
		public const string idField = "Id";
        /// <summary>
        /// Column names read by Populate and written through the insert parameters.
        /// </summary>
        public const string stationIdField = "StationFK";
        public const string profilesIdField = "ProfilesFK";
        public const string volunteerIdField = "VolunteerFK";
        public const string adjustmentDateField = "AdjustmentDate";
        public const string adjustmentHoursField = "AdjustmentHours";
        public const string adjustmentDescriptionField = "AdjustmentDescription";
        public const string versionField = "Ver";

		/// <summary>
		/// Entity whose values are loaded and inserted.
		/// </summary>
		private VolunteerAdjustmentsBase vaObj;
		
		public VolunteerAdjustmentsMsSqlSrv(VolunteerAdjustmentsBase vaObj)
		{
			this.Initialize(vaObj);
		}

		/// <summary>
		/// Takes the connection from the entity and points databaseTableName at the static
		/// tableName.
		/// </summary>
		private void Initialize(VolunteerAdjustmentsBase vaObj)
		{
			this.vaObj = vaObj;
			this.appCon = vaObj.AppCon;
			this.databaseTableName = tableName;
		}

		#region GetResult Methods

		/// <summary>
		/// Reloads the row for the entity's ID and keeps it for Populate.
		/// </summary>
		public void GetIdData()
		{
			this.Clean();
			string dsTableName = tableName;
			string sqlString = GetIdSelectString(this.vaObj.ID);
			SqlDataAdapter DataAdapter = new SqlDataAdapter(sqlString, this.appCon.ConnectString);
			DataSet ds = new DataSet();
			DataAdapter.Fill(ds, dsTableName );
			DataAdapter.Dispose();
			// Exactly one row must match, or an exception is thrown.
			if ( ds.Tables[0].Rows.Count == 1)
				this.SetDataSetInfo(ds, dsTableName, 0);
			else
				throw new Exception("Cannot create VolunteerAdjustments instance. Invalid ID: " + this.vaObj.ID);
		}

		#endregion

		#region Populate Methods

		/// <summary>
		/// Requires SetDataSetInfo, usually called through GetIdData, to have stored the DataSet
		/// first.
		/// </summary>
		public void Populate()
		{
			this.Populate(dsRec.Tables[dsRecTableName].Rows[ dsRecTableRow]);
		}
	
		/// <summary>
		/// The id and version fields are written directly, but the other values go through the
		/// public setters. Loading a row therefore leaves the entity's isChanged true. Nulls become
		/// the same sentinels FillDataNew uses.
		/// </summary>
		public void Populate(DataRow dr)
		{
			if ( !dr.IsNull(idField) ) 
				this.vaObj.id = (int)dr[idField];
			else 
				this.vaObj.id = Int32.MinValue;
			if ( !dr.IsNull(stationIdField) ) 
				this.vaObj.StationId = (int)dr[stationIdField];
			else 
				this.vaObj.StationId = Int32.MinValue;
			if ( !dr.IsNull(profilesIdField) )
				this.vaObj.ProfileId = (int)dr[profilesIdField];
			else 
				this.vaObj.ProfileId = Int32.MinValue;
			if ( !dr.IsNull(volunteerIdField) )
				this.vaObj.VolunteerId = (int)dr[volunteerIdField];
			else 
				this.vaObj.VolunteerId = Int32.MinValue;
			if ( !dr.IsNull(adjustmentDateField) )
				this.vaObj.AdjustmentDate = (DateTime)dr[adjustmentDateField];
			else 
				this.vaObj.AdjustmentDate = DateTime.MinValue;
			if ( !dr.IsNull(adjustmentHoursField) )
				this.vaObj.AdjustmentHours = (int)dr[adjustmentHoursField];
			else 
				this.vaObj.AdjustmentHours = Int32.MinValue;
			if ( !dr.IsNull(adjustmentDescriptionField) )
				this.vaObj.AdjustmentDescription = (string)dr[adjustmentDescriptionField];
			else 
				this.vaObj.AdjustmentDescription = string.Empty;
			if ( !dr.IsNull(versionField) )
				this.vaObj.version = (int)dr[versionField];
			else 
				this.vaObj.version = Int32.MinValue;
		}

		/// <summary>
		/// Records the DataSet, table name and row index that Populate reads.
		/// </summary>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
		{
			this.dsRec = ds;
			this.dsRecTableName = tableName;
			this.dsRecTableRow = tableRow;
		}

		#endregion

		// Instance Functions
		#region IDataSrv Members

		override public void Dispose()
		{
			this.Clean();
		}

		#endregion
		
		#region Insert Methods

		/// <summary>
		/// Every value is sent as held, sentinels included. Save's validation is what rejects
		/// missing values before this runs, unless validation is bypassed.
		/// </summary>
		public int Insert()
		{
            Parameters.spI_VtkVolunteerAdjustments spParam = new Parameters.spI_VtkVolunteerAdjustments();

			// Start Transaction
			this.DoBeginTransaction();
			// When the transaction is passed in the sqlCommand, the transaction and the save will be in the same actual transaction.
			spParam.SqlTransaction = (SqlTransaction) this.appCon.Transaction;
			// Binding both the transaction and its connection keeps the insert inside the
			// transaction begun above.
			spParam.SqlConnection = (SqlConnection) this.appCon.TransactionConnection;
				
			spParam._StationFK = this.vaObj.StationId;
			spParam._ProfilesFK = this.vaObj.ProfileId;
			spParam._VolunteerFK = this.vaObj.VolunteerId;
			spParam._AdjustmentDate = this.vaObj.AdjustmentDate;
			spParam._AdjustmentHours = this.vaObj.AdjustmentHours;
			spParam._AdjustmentDescription = this.vaObj.AdjustmentDescription;
			spParam._Ver = this.vaObj.version;
            
			StoredProcedures.spI_VtkVolunteerAdjustments proc = new StoredProcedures.spI_VtkVolunteerAdjustments();
			if ( proc.Execute(ref spParam) )
			{
				// The new key is taken only when both the return value and the Id output are
				// non-null.
				if ( spParam._RETURN_VALUE != null && spParam._Id != null )
					this.vaObj.id = (int)spParam._Id;
				this.DoCommitTransaction();
			}
			else
			{
				// Rolls back before reporting, so a failed insert leaves no row.
				this.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("VolunteerAdjustments", "Insert", spParam);
            }
			spParam.Dispose();
			proc.Dispose();
			// Returns the new key on success; otherwise the id the entity already had.
			return this.vaObj.id;
		}

		#endregion

		#region Update Methods

		public void Update()
		{
			// volunteer adjustment should not allow to be updated once saved, 
			// so this method does nothing.
		} // End Update


		private bool IsSettingValueToNull(DataRow dr)
		{
            if (this.vaObj.StationId == Int32.MinValue && !dr.IsNull(stationIdField))
				return true;
            else if (this.vaObj.ProfileId == Int32.MinValue && !dr.IsNull(profilesIdField))
                return true;
            else if (this.vaObj.VolunteerId == Int32.MinValue && !dr.IsNull(volunteerIdField))
                return true;
            else if (this.vaObj.AdjustmentDate == DateTime.MinValue && !dr.IsNull(adjustmentDateField))
                return true;
            else if (this.vaObj.AdjustmentHours == Int32.MinValue && !dr.IsNull(adjustmentHoursField))
                return true;
            else if (this.vaObj.AdjustmentDescription == string.Empty && !dr.IsNull(adjustmentDescriptionField))
				return true;
			else if (this.vaObj.version == Int32.MinValue && !dr.IsNull(versionField))	// nulled the cell value.
				return true;
			else
				return false;
		}
		#endregion

		#region Delete Methods

		public void Delete()
		{
			// volunteer adjust should not allow to be deleted or voided after saving the mapping succsseful.
		}

		#endregion

		#region Static Methods

		public static string tableName = "VtkVolunteerAdjustments";

		public static string GetIdSelectString(int id)
		{
			// Example: id 7 gives SELECT * FROM VtkVolunteerAdjustments WHERE Id = '7'.
			return "SELECT * FROM " + tableName + " WHERE Id = '" + id + "'";
		}


		public static bool DoesExist(int idValue)
		{
			// Passes this table and its Id column to the inherited DoesExist overload.
			return DoesExist(idValue, tableName, idField);
		}

		#endregion
	}
}
