/*
 * Maps one VtkVoluntaryServiceStaff row to and from a ServiceStaffBase object and writes changes
 * through stored procedures. GetIdData loads the row for the object's ID and records the DataSet,
 * table name and row index. Populate copies that row into the object's fields, and Update later
 * compares the object with the same stored row to decide which parameters to send. Insert, Update
 * and Delete each begin a transaction on the entity's application connection, bind the procedure
 * parameters to it, and then either commit or roll back and report through ErrorHandle. Missing
 * database values become Int32.MinValue, false or string.Empty, and the write paths treat those
 * same values as "no value".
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
	/// Summary description for ServiceStaffMsSqlSrv.
	/// </summary>
	public class ServiceStaffMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		// Field variables
		public const string idField = "Id";
		/// <summary>
		/// Column names used both to read the loaded row and to check which columns the entity has
		/// cleared since loading.
		/// </summary>
		public const string userIdField = "UserFK";
		public const string institutionIdField = "InstitutionFK";
		public const string reportOrderField = "ReportOrder";
		public const string isChiefField = "IsChief";
        public const string isVISNLiaisonField = "IsVISNLiaison";
        public const string programIdField = "ProgramFK";
		public const string commentField = "Comment";
		public const string versionField = "Ver";

		/// <summary>
		/// Entity this service reads into and writes from; its fields are assigned directly here
		/// rather than through properties.
		/// </summary>
		private ServiceStaffBase fennodexObj;

		public ServiceStaffMsSqlSrv(ServiceStaffBase fennodexObj)
		{
			this.Initialize(fennodexObj);
		}

		/// <summary>
		/// Takes the connection from the entity, so queries and transactions use the entity's
		/// AppCon; databaseTableName comes from the static tableName.
		/// </summary>
		private void Initialize(ServiceStaffBase fennodexObj)
		{
			this.fennodexObj = fennodexObj;
			this.appCon = fennodexObj.AppCon;
			this.databaseTableName = tableName;
		}

		#region GetResult Methods

		/// <summary>
		/// Reloads the row for the entity's current ID and keeps it as the baseline for Populate
		/// and Update, after Clean has run.
		/// </summary>
		public void GetIdData()
		{
			this.Clean();
			string dsTableName = tableName;
			string sqlString = GetIdSelectString(this.fennodexObj.ID);
			SqlDataAdapter DataAdapter = new SqlDataAdapter(sqlString, this.appCon.ConnectString);
			DataSet ds = new DataSet();
			DataAdapter.Fill(ds, dsTableName );
			DataAdapter.Dispose();
			// Exactly one row must come back. Zero rows for an unknown ID, or more than one,
			// throw, and the stored row index is always 0.
			if ( ds.Tables[0].Rows.Count == 1)
				this.SetDataSetInfo(ds, dsTableName, 0);
			else
				throw new Exception("Cannot create ServiceStaff instance. Invalid ID: " + this.fennodexObj.ID);
		}

		#endregion

		#region Populate Methods

		/// <summary>
		/// Needs SetDataSetInfo, normally called through GetIdData, to have run first, because it
		/// reads the stored DataSet, table name and row index.
		/// </summary>
		public void Populate()
		{
			this.Populate(dsRec.Tables[dsRecTableName].Rows[ dsRecTableRow]);
		}
	
		/// <summary>
		/// Database nulls become sentinels: Int32.MinValue for integer columns, false for the two
		/// flags and string.Empty for the comment. Insert, Update and IsSettingValueToNull read
		/// these same values as "no value".
		/// </summary>
		public void Populate(DataRow dr)
		{
			if ( !dr.IsNull(idField) ) 
				this.fennodexObj.id = (int)dr[idField];
			else 
				this.fennodexObj.id = Int32.MinValue;
			if ( !dr.IsNull(userIdField) ) 
				this.fennodexObj.userId = (int)dr[userIdField];
			else 
				this.fennodexObj.userId = Int32.MinValue;
			if ( !dr.IsNull(institutionIdField) ) 
				this.fennodexObj.institutionId = (int)dr[institutionIdField];
			else 
				this.fennodexObj.institutionId = Int32.MinValue;
			if ( !dr.IsNull(reportOrderField) )
				this.fennodexObj.reportOrder = (int)dr[reportOrderField];
			else 
				this.fennodexObj.reportOrder = Int32.MinValue;
			if ( !dr.IsNull(isChiefField) )
				this.fennodexObj.isChief = (bool)dr[isChiefField];
			else 
				this.fennodexObj.isChief = false;
            if (!dr.IsNull(isVISNLiaisonField))
                this.fennodexObj.isVISNLiaison = (bool)dr[isVISNLiaisonField];
            else
                this.fennodexObj.isVISNLiaison = false;
            if ( !dr.IsNull(programIdField) )
				this.fennodexObj.programId = (int)dr[programIdField];
			else 
				this.fennodexObj.programId = Int32.MinValue;
			if ( !dr.IsNull(commentField) )
				this.fennodexObj.comment = (string)dr[commentField];
			else 
				this.fennodexObj.comment = string.Empty;
			if ( !dr.IsNull(versionField) )
				this.fennodexObj.version = (int)dr[versionField];
			else 
				this.fennodexObj.version = Int32.MinValue;
		}

		/// <summary>
		/// Update reads this same row as the loaded values it compares the entity against.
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
		/// Returns the entity's id after the attempt. That is the new key on success, or the
		/// previous id when no key came back.
		/// </summary>
		public int Insert()
		{
			Parameters.spI_VtkVoluntaryServiceStaff spParam = new Parameters.spI_VtkVoluntaryServiceStaff();

			// Start Transaction
			this.DoBeginTransaction();
			// When the transaction is passed in the sqlCommand, the transaction and the save will be in the same actual transaction.
			spParam.SqlTransaction = (SqlTransaction) this.appCon.Transaction;
			// Binding both the transaction and its connection puts the insert inside the
			// transaction begun above, so a rollback undoes it.
			spParam.SqlConnection = (SqlConnection) this.appCon.TransactionConnection;
				
			spParam._UserFK = fennodexObj.userId;
			spParam._InstitutionFK = fennodexObj.institutionId;
			spParam._ReportOrder = fennodexObj.reportOrder;
			spParam._Ver = fennodexObj.version;
			// A false flag is sent as 0, and a true one as the bool itself.
			if (!fennodexObj.isChief)
				spParam._IsChief = 0;
			else
				spParam._IsChief = fennodexObj.isChief;
            if (!fennodexObj.isVISNLiaison)
                spParam._IsVISNLiaison = 0;
            else
                spParam._IsVISNLiaison = fennodexObj.isVISNLiaison;
            // ProgramFK and Comment are assigned only when they hold a real value. At their
            // sentinels the parameters are left as constructed.
            if( fennodexObj.programId != Int32.MinValue)
				spParam._ProgramFK = fennodexObj.programId;
			if( fennodexObj.comment != string.Empty)
				spParam._Comment = fennodexObj.comment;
			StoredProcedures.spI_VtkVoluntaryServiceStaff proc = new StoredProcedures.spI_VtkVoluntaryServiceStaff();
			if ( proc.Execute(ref spParam) )
			{
				// The new key is copied only when both the return value and the Id output are
				// non-null.
				if ( spParam._RETURN_VALUE != null && spParam._Id != null )
					fennodexObj.id = (int)spParam._Id;
				this.DoCommitTransaction();
			}
			else
			{
				// Rolls back before reporting, so the failed insert leaves nothing in the
				// transaction.
				this.DoRollbackTransaction();
				ErrorHandle.ErrorHandler("ServiceStaff", "Insert", spParam);
			}
			spParam.Dispose();
			proc.Dispose();
			return fennodexObj.id;
		}

		#endregion

		#region Update Methods

		/// <summary>
		/// Chooses between a full and a changed-only parameter set by comparing the entity with the
		/// row stored by SetDataSetInfo.
		/// </summary>
		public void Update()
		{
			DataRow drRec = dsRec.Tables[dsRecTableName].Rows[ dsRecTableRow];

			Parameters.spU_VtkVoluntaryServiceStaff spParam = new Parameters.spU_VtkVoluntaryServiceStaff();
             
			// The else belongs to the inner if. When the entity is unchanged or new, neither
			// branch runs, and the procedure still executes with only the transaction and
			// connection set.
			if (fennodexObj.IsChanged && !fennodexObj.IsNew)
				if (this.IsSettingValueToNull(drRec))
				{
					// Clearing a column sends the whole parameter set with _ConsiderNull true.
					// Example: a comment loaded as "abc" and now string.Empty takes this path.
					SetAllProperties(spParam, drRec);
					spParam._ConsiderNull = true;
				} 
				else
				{
					// With no cleared columns, the required values are sent along with only those
					// optional values that differ from the loaded row.
					spParam._ConsiderNull = false;
					SetChangedProperties(spParam, drRec);
				}

			// Start Transaction
			this.DoBeginTransaction();
			// When the transaction is passed in the sqlCommand, the transaction and the save will be in the same actual transaction.
			spParam.SqlTransaction = (SqlTransaction) this.appCon.Transaction;
			spParam.SqlConnection = (SqlConnection) this.appCon.TransactionConnection;
			StoredProcedures.spU_VtkVoluntaryServiceStaff proc = new StoredProcedures.spU_VtkVoluntaryServiceStaff();
			if (proc.Execute(ref spParam))
			{
				this.DoCommitTransaction();
			}
			else
			{
				this.DoRollbackTransaction();
				ErrorHandle.ErrorHandler("ServiceStaff", "Update", spParam);
			}
			spParam.Dispose();
			proc.Dispose();
		} // End Update


		/// <summary>
		/// Returns true at the first field whose in-memory value is its sentinel while the loaded
		/// column is non-null. Because false is the flag sentinel, a row whose IsChief holds false
		/// while isChief is still false also returns true.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
		{
			if (this.fennodexObj.userId == Int32.MinValue && !dr.IsNull(userIdField))	// nulled the cell value.
				return true;
			else if (this.fennodexObj.institutionId == Int32.MinValue && !dr.IsNull(institutionIdField))	// nulled the cell value.
				return true;
			else if (this.fennodexObj.reportOrder == Int32.MinValue && !dr.IsNull(reportOrderField))	// nulled the cell value.
				return true;
			else if (this.fennodexObj.isChief == false && !dr.IsNull(isChiefField))	// nulled the cell value.
				return true;
            else if (this.fennodexObj.isVISNLiaison == false && !dr.IsNull(isVISNLiaisonField))  // nulled the cell value.
                return true;
            else if (this.fennodexObj.programId == Int32.MinValue && !dr.IsNull(programIdField))	// nulled the cell value.
				return true;
			else if (this.fennodexObj.comment == string.Empty && !dr.IsNull(commentField))	// nulled the cell value.
				return true;
			else if (this.fennodexObj.version == Int32.MinValue && !dr.IsNull(versionField))	// nulled the cell value.
				return true;
			else
				return false;
		}
        
		/// <summary>
		/// Id, the two foreign keys, ReportOrder and Ver are always set. The flags are set only
		/// when true, and ProgramFK and Comment only when not at their sentinels.
		/// </summary>
		private void SetAllProperties(Parameters.spU_VtkVoluntaryServiceStaff spParam, DataRow dr)
		{
			spParam._Id = fennodexObj.id;
			spParam._UserFK = fennodexObj.userId;
			spParam._InstitutionFK = fennodexObj.institutionId;
			spParam._ReportOrder = fennodexObj.reportOrder;
			spParam._Ver = fennodexObj.version;
			if (fennodexObj.isChief)
				spParam._IsChief = fennodexObj.isChief;
            if (fennodexObj.isVISNLiaison)
                spParam._IsVISNLiaison = fennodexObj.isVISNLiaison;
            if (fennodexObj.programId != Int32.MinValue)
				spParam._ProgramFK = fennodexObj.programId;
			if (fennodexObj.comment != string.Empty)
				spParam._Comment = fennodexObj.comment;
		}

		/// <summary>
		/// Required values are always set. Each optional value is set only when it differs from the
		/// loaded column, or, when that column was null, only when it now holds a non-sentinel
		/// value.
		/// </summary>
		private void SetChangedProperties(Parameters.spU_VtkVoluntaryServiceStaff spParam, DataRow dr)
		{
			spParam._Id = fennodexObj.id;
			spParam._UserFK = fennodexObj.userId;
			spParam._InstitutionFK = fennodexObj.institutionId;
			spParam._ReportOrder = fennodexObj.reportOrder;
			spParam._Ver = fennodexObj.version;
			// Example: IsChief loaded as true and now false sets _IsChief to false, while an
			// unchanged true leaves it unset.
			if (!dr.IsNull(isChiefField)) 
			{
				if (fennodexObj.isChief != (bool)dr[isChiefField])
					spParam._IsChief = fennodexObj.isChief;
			}
			else
			{
				if (fennodexObj.isChief)
					spParam._IsChief = fennodexObj.isChief;
			}
            if (!dr.IsNull(isVISNLiaisonField))
            {
                if (fennodexObj.isVISNLiaison != (bool)dr[isVISNLiaisonField])
                    spParam._IsVISNLiaison = fennodexObj.isVISNLiaison;
            }
            else 
            {
                if (fennodexObj.isVISNLiaison)
                    spParam._IsVISNLiaison = fennodexObj.isVISNLiaison;
             }
             // Example: ProgramFK loaded as 5 and changed to 7 sends 7, while an unchanged 5
             // leaves _ProgramFK unset.
             if (!dr.IsNull(programIdField)) 
			{
				if (fennodexObj.programId != (int)dr[programIdField])
					spParam._ProgramFK = fennodexObj.programId;
			}
			else
			{
				if (fennodexObj.programId != Int32.MinValue)
					spParam._ProgramFK = fennodexObj.programId;
			}
			if (!dr.IsNull(commentField)) 
			{
				if (fennodexObj.comment != (string)dr[commentField])
					spParam._Comment = fennodexObj.comment;
			}
			else
			{
				if (fennodexObj.comment != string.Empty)
					spParam._Comment = fennodexObj.comment;
			}
			
		}
		#endregion

		#region Delete Methods

		/// <summary>
		/// Deletes the row by Id and Ver inside its own transaction.
		/// </summary>
		public void Delete()
		{
			// An id of 0 or Int32.MinValue skips the call without any error.
			if( fennodexObj.id > 0 )
			{
				Parameters.spD_VtkVoluntaryServiceStaff spParam = new Parameters.spD_VtkVoluntaryServiceStaff();
				// Start Transaction
				this.DoBeginTransaction();
				// When the transaction is passed in the sqlCommand, the transaction and the save will be in the same actual transaction.
				spParam.SqlTransaction = (SqlTransaction) this.appCon.Transaction;
				spParam.SqlConnection = (SqlConnection) this.appCon.TransactionConnection;
				spParam._Id = fennodexObj.id ;
				spParam._Ver = fennodexObj.version ;
				StoredProcedures.spD_VtkVoluntaryServiceStaff proc = new StoredProcedures.spD_VtkVoluntaryServiceStaff();
				if( proc.Execute(ref spParam) )
				{ 
					this.DoCommitTransaction();
				}
				else
				{
					this.DoRollbackTransaction();
					ErrorHandle.ErrorHandler("ServiceStaff", "Delete", spParam);
				}
				spParam.Dispose();
				proc.Dispose();
			}
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Shared by Initialize, GetIdData and GetIdSelectString.
		/// </summary>
		public static string tableName = "VtkVoluntaryServiceStaff";

		public static string GetIdSelectString(int id)
		{
			// Example: id 42 gives SELECT * FROM VtkVoluntaryServiceStaff WHERE Id = '42'.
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
