/*
 * Moves one schedule-workday record between the VtkVolunteerScheduleWorkdays table and the
 * ScheduleWorkdayBase object passed to the constructor. GetIdData loads the row matching the
 * object's ID and records its DataSet, table and row. Populate copies that row into the object's
 * fields, and Update rereads the same row to compare stored values with current ones. Insert,
 * Update and Delete each open a transaction through the base class and give its transaction and
 * connection to a stored-procedure parameter object. They then run the procedure and commit, or
 * roll back and call ErrorHandle.ErrorHandler.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses
{
    public class ScheduleWorkdayMsSqlSrv : MsSqlDataSrv, IDataSrv
    {
        #region Constructors

        public ScheduleWorkdayMsSqlSrv(ScheduleWorkdayBase swdObj) { Initialize(swdObj); }		

        #endregion

        #region Methods

        private void Initialize(ScheduleWorkdayBase swdObj)
		{
			// appCon is taken from the entity, so this object and the entity share the same
			// connection and transaction state.
			this.swdObj  = swdObj;
			appCon       = swdObj.AppCon;
			databaseTableName = tableName;
        }

        public void GetIdData()
		{
			base.Clean();    // Get rid of any old datasets
 
			string tempTableName = tableName; 	
			// The query uses the object's current ID, so that ID must be set before this call; the
			// adapter opens its own connection from the connection string, outside any transaction
			// opened through appCon.
			SqlDataAdapter da = new SqlDataAdapter(ScheduleWorkdayMsSqlSrv.GetIdSelectString(swdObj.ID),appCon.ConnectString);
			DataSet ds = new DataSet();
			da.Fill(ds, tempTableName);
			da.Dispose();
			
			// Exactly one row is accepted; zero rows (an unknown ID) or several rows throw, and
			// the loaded DataSet is then not recorded.
			if (ds.Tables[0].Rows.Count == 1)
				SetDataSetInfo(ds,tempTableName,0);
			else
				throw new Exception("Cannot create ScheduleWorkday instance. Invalid ID: "+swdObj.ID);
		}

        /// <summary>
        /// Reads the row recorded by SetDataSetInfo, so GetIdData or SetDataSetInfo must run before
        /// this overload.
        /// </summary>
        public void Populate() { Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]); }
	
		public void Populate(DataRow dr)
		{
			// Database nulls become sentinels, int.MinValue for integers and String.Empty for
			// strings; for example, a null Days column leaves days as "". IsSettingValueToNull
			// tests for these same sentinels.
			if (!dr.IsNull(idField))                   swdObj.id = (int)dr[idField];
			else                                  swdObj.id = int.MinValue;

			if (!dr.IsNull(codeField))                   swdObj.code = (string)dr[codeField];
			else                                  swdObj.code = String.Empty;

			if (!dr.IsNull(daysField))                   swdObj.days = (string)dr[daysField];
			else                                  swdObj.days = String.Empty;

			if (!dr.IsNull(appearsAsField))                   swdObj.appearsAs = (string)dr[appearsAsField];
			else                                  swdObj.appearsAs = String.Empty;

			if (!dr.IsNull(versionField))                 swdObj.version = (int)dr[versionField];
			else                                  swdObj.version = int.MinValue;
        }
		
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
		{
			dsRec = ds;
			dsRecTableName = tableName;
			dsRecTableRow = tableRow;
		}
		
		public override void Dispose() { base.Clean(); }		

		/// <summary>
		/// Returns swdObj.id. The procedure's output Id replaces it only when both that Id and the
		/// return value are non-null; otherwise the caller gets the id the object already held.
		/// </summary>
		public int Insert()
		{
			Parameters.spI_VtkVolunteerScheduleWorkdays spParam = new Parameters.spI_VtkVolunteerScheduleWorkdays();
			
			base.DoBeginTransaction();
			// DoBeginTransaction is called first so that these two properties carry the
			// transaction it has just opened.
			spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
			spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;

            spParam._Code = swdObj.code;
            spParam._Days = swdObj.days;
            spParam._AppearsAs = swdObj.appearsAs;
            spParam._Ver = swdObj.version;

			StoredProcedures.spI_VtkVolunteerScheduleWorkdays  sp = new StoredProcedures.spI_VtkVolunteerScheduleWorkdays ();
			if (sp.Execute(ref spParam))
			{
				if (spParam._RETURN_VALUE != null && spParam._Id != null)
					swdObj.id = (int)spParam._Id;
				
				base.DoCommitTransaction();
			}
			else
			{
				base.DoRollbackTransaction();
				
				ErrorHandle.ErrorHandler("ScheduleWorkday","Insert",spParam);
			}	

			spParam.Dispose();
			sp.Dispose();
		
			return swdObj.id;
		}

		public void Update()
		{
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
	
			Parameters.spU_VtkVolunteerScheduleWorkdays spParam = new Parameters.spU_VtkVolunteerScheduleWorkdays();	
						
			// The parameter is filled only for a changed object that is not new, but the procedure
			// below runs in every case.
			if (swdObj.IsChanged && !swdObj.IsNew)			
			{		
				// If any field has gone back to its sentinel while its column in the stored row is
				// non-null, all values are sent with _ConsiderNull true; for example, appearsAs is
				// "" but the row still holds a value.
				if (IsSettingValueToNull(dr))
				{
					SetAllProperties(spParam,dr);
					spParam._ConsiderNull = true;
				}
				else
				{
					spParam._ConsiderNull = false;
					SetChangedProperties(spParam,dr);
				}
			}
			base.DoBeginTransaction();
			spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
			spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;
		    
			StoredProcedures.spU_VtkVolunteerScheduleWorkdays sp = new StoredProcedures.spU_VtkVolunteerScheduleWorkdays();
			if (sp.Execute(ref spParam))
				base.DoCommitTransaction();
			else
			{
				base.DoRollbackTransaction();
				ErrorHandle.ErrorHandler("ScheduleWorkday","Update",spParam);			
			}	

			spParam.Dispose();
			sp.Dispose();
		}

		/// <summary>
		/// Checks code, days, appearsAs and version in that order. Returns true at the first field
		/// that holds its sentinel (String.Empty or int.MinValue) while its stored column is not
		/// null; id is not checked.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
		{
				if (swdObj.code == String.Empty && !dr.IsNull(codeField))
						return true;
				else if (swdObj.days == String.Empty && !dr.IsNull(daysField))
						return true;
				else if (swdObj.appearsAs == String.Empty && !dr.IsNull(appearsAsField))
						return true;
				else if (swdObj.version == int.MinValue && !dr.IsNull(versionField))
						return true;

				else return false;
		}		
		
		/// <summary>
		/// Copies all five fields, id included; dr is not read here.
		/// </summary>
		private void SetAllProperties(Parameters.spU_VtkVolunteerScheduleWorkdays spParam,DataRow dr)
		{
            spParam._Id = swdObj.id;
            spParam._Code = swdObj.code;
            spParam._Days = swdObj.days;
            spParam._AppearsAs = swdObj.appearsAs;
            spParam._Ver = swdObj.version;
		 		
		}
				
		/// <summary>
		/// Sends the same five values as SetAllProperties, so the two Update paths differ only in
		/// the _ConsiderNull value set by the caller.
		/// </summary>
		private void SetChangedProperties(Parameters.spU_VtkVolunteerScheduleWorkdays spParam,DataRow dr)
		{
            spParam._Id = swdObj.id;
            spParam._Code = swdObj.code;
            spParam._Days = swdObj.days;
            spParam._AppearsAs = swdObj.appearsAs;
            spParam._Ver = swdObj.version;
		}
		
		/// <summary>
		/// Does nothing unless id is positive, so a new object (id 0) or one loaded with a null Id
		/// (int.MinValue) makes no procedure call; the version is passed along with the id.
		/// </summary>
		public void Delete()
		{
			if (swdObj.id > 0)
			{
				Parameters.spD_VtkVolunteerScheduleWorkdays spParam = new Parameters.spD_VtkVolunteerScheduleWorkdays();
				
				base.DoBeginTransaction();
				spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
				spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;
				
				spParam._Id = swdObj.id;
				spParam._Ver = swdObj.version;
				

				StoredProcedures.spD_VtkVolunteerScheduleWorkdays sp = new StoredProcedures.spD_VtkVolunteerScheduleWorkdays();
				if (sp.Execute(ref spParam))
					base.DoCommitTransaction();
				else
				{
					base.DoRollbackTransaction();
					
					ErrorHandle.ErrorHandler("ScheduleWorkday","Delete",spParam);
				}
				
				spParam.Dispose();
				sp.Dispose();

			}
		}


		
		public static bool DoesExist(int idValue)
		{
			return DoesExist(idValue, tableName, idField);	
		}

        /// <summary>
        /// For id 7 this yields SELECT * FROM VtkVolunteerScheduleWorkdays WHERE Id = '7', built
        /// from the static tableName.
        /// </summary>
        public static string GetIdSelectString(int id)
		{
			return "SELECT * FROM "+tableName+" WHERE Id = '"+id+"'";
		}

        #endregion

        #region ColumnNames

        /// <summary>
        /// Column names used for every DataRow lookup; the version column is named Ver.
        /// </summary>
        public const string idField = "Id";
        public const string codeField = "Code";
        public const string daysField = "Days";
        public const string appearsAsField = "AppearsAs";
        public const string versionField = "Ver";

        #endregion ColumnNames
        #region Data Members

        /// <summary>
        /// Read by GetIdSelectString and DoesExist, and copied into databaseTableName when each
        /// instance is built.
        /// </summary>
        public static string tableName = "VtkVolunteerScheduleWorkdays";
		private ScheduleWorkdayBase swdObj;

        #endregion
    }
}
