using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;
namespace Welneria.Vtk.DataClasses {

	/// <summary>
	/// The is a genenerically generated DataClass file. <para/>
	/// Modifications made here will not be overwritten. <para/>
	/// </summary>
	public class ProgramsMsSqlSrv : MsSqlDataSrv, IDataSrv {

		/// <summary>
		/// Every query and DoesExist call in this class reads this name, and Initialize copies it
		/// into databaseTableName.
		/// </summary>
		public static string tableName = "VtkVoluntaryPrograms";
		public const string idField = "Id";
		public const string codeField = "Code";
		public const string programNameField = "ProgramName";
		public const string scopeField = "Scope";
		public const string institutionIdField = "InstitutionFK";
		public const string versionField = "Ver";

		private ProgramsBase vprgObj;

		public ProgramsMsSqlSrv(ProgramsBase vprgObj) {
			Initialize(vprgObj);
		}

		private void Initialize(ProgramsBase vprgObj) {
			this.vprgObj = vprgObj;
			appCon = vprgObj.AppCon;
			databaseTableName = tableName;
		}

		/// <summary>
		/// Default data view. Uses Database PRIMARY KEY as filter.
		/// </summary>
		public void GetIdData() {
			Clean();
			
			string tableName2 = tableName;
			SqlDataAdapter dataAdapter = new SqlDataAdapter(
				GetIdSelectString(vprgObj.ID), appCon.ConnectString);

			DataSet ds = new DataSet();
			dataAdapter.Fill(ds, tableName2);
			dataAdapter.Dispose();
			// Exactly one row must match. An unknown id returns zero rows and throws.
			if (ds.Tables[0].Rows.Count == 1) {
				SetDataSetInfo(ds, tableName2, 0);
			} else throw new Exception("Cannot create Programs instance. Invalid ID: " + vprgObj.ID);
		}

		/// <summary>
		/// This method is used internally by this framework to populate the current instance.
		/// </summary>
		public void Populate() {
			// Requires SetDataSetInfo to have stored a DataSet, table name and row index first.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		/// <summary>
		/// This method is used internally by this framework to populate the current instance.
		/// </summary>
		/// <param name="dr">Data DataRow from VtkVoluntaryPrograms.</param>
		public void Populate(DataRow dr) {
// A NULL column becomes int.MinValue or string.Empty. IsSettingValueToNull, Insert and the update
// setters test for exactly these values, so both sides must use the same ones.
if (! dr.IsNull(idField)) vprgObj.id = (int)dr[idField];
	else vprgObj.id = int.MinValue;

if (! dr.IsNull(codeField)) vprgObj.code = (int)dr[codeField];
	else vprgObj.code = int.MinValue;

if (! dr.IsNull(programNameField)) vprgObj.programName = (string)dr[programNameField];
	else vprgObj.programName = string.Empty;

if (! dr.IsNull(scopeField)) vprgObj.scope = (string)dr[scopeField];
	else vprgObj.scope = string.Empty;

if (! dr.IsNull(institutionIdField)) vprgObj.institutionId = (int)dr[institutionIdField];
	else vprgObj.institutionId = int.MinValue;

if (! dr.IsNull(versionField)) vprgObj.version = (int)dr[versionField];
	else vprgObj.version = int.MinValue;
		}

        /// <summary>
        /// Sets the dataset rec.
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <param name="tableName">Table Name</param>
        /// <param name="tableRow">Number of DataRow</param>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow) {
			dsRec = ds;
			dsRecTableName = tableName;
			dsRecTableRow = tableRow;
		}

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        public override void Dispose() {
			Clean();
		}

		/// <summary>
		/// Create record in database based on Programs.
		///	code			int		, NULL allowed
		///	programName		string	, default = ""
		///	scope			string	, default = ""
		///	institutionId	int		, NULL allowed
		/// </summary>
		/// <returns>int</returns>
		public int Insert() {
			spI_VtkVoluntaryPrograms spParam = new spI_VtkVoluntaryPrograms();
			
			DoBeginTransaction();
			
			// These are read after DoBeginTransaction so the parameters use the transaction just
			// begun.
			spParam.SqlTransaction = (SqlTransaction) appCon.Transaction;
			spParam.SqlConnection = (SqlConnection) appCon.TransactionConnection;

			spParam._Code = vprgObj.code;
			spParam._ProgramName = vprgObj.programName;
			spParam._Scope = vprgObj.scope;
			spParam._Ver = vprgObj.version;
			// InstitutionFK stays unset when the object has no institution, so the column may stay
			// NULL.
			if (vprgObj.institutionId != int.MinValue) spParam._InstitutionFK = vprgObj.institutionId;
			
			StoredProcedures.spI_VtkVoluntaryPrograms sp = new StoredProcedures.spI_VtkVoluntaryPrograms();
			if (sp.Execute(ref spParam)) {
				// The new key is copied back only when both the return value and _Id came back.
				// Otherwise vprgObj.id keeps its old value, and that value is returned.
				if (spParam._RETURN_VALUE != null && spParam._Id != null) 
					vprgObj.id = (int) spParam._Id;
				DoCommitTransaction();
			}	else {
				// Rollback runs before ErrorHandler, so the transaction is closed before the error
				// is handled.
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("Programs", "Insert", spParam);
			}
			
			spParam.Dispose();
			sp.Dispose();

			return vprgObj.id;
		}

		/// <summary>
		/// Update record in database based on Programs.
		/// </summary>
		public void Update() {
			// This is the row stored by SetDataSetInfo. Update compares the object against it, so
			// GetIdData or SetDataSetInfo must have run first.
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
			spU_VtkVoluntaryPrograms spParam = new spU_VtkVoluntaryPrograms();
		
			// For a new or unchanged object spParam keeps its defaults, but the procedure below
			// still runs inside its own transaction.
			if (vprgObj.IsChanged && ! vprgObj.IsNew) {
				// If any field holds its empty value while the loaded row still has data, every
				// field is sent and _ConsiderNull is set true. Otherwise _ConsiderNull is false
				// and SetChangedProperties fills the parameters.
				if (IsSettingValueToNull(dr)) {
					SetAllProperties(spParam, dr);
					spParam._ConsiderNull = true;
				} else {
					spParam._ConsiderNull = false;
					SetChangedProperties(spParam, dr);
				}
			}

			DoBeginTransaction();
			
			spParam.SqlTransaction = (SqlTransaction) appCon.Transaction;
			spParam.SqlConnection = (SqlConnection) appCon.TransactionConnection;

			StoredProcedures.spU_VtkVoluntaryPrograms sp = new StoredProcedures.spU_VtkVoluntaryPrograms();
			if (sp.Execute(ref spParam)) {
				DoCommitTransaction();
			} else {
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("Programs", "Update", spParam);
			}

			spParam.Dispose();
			sp.Dispose();
		}

		private bool IsSettingValueToNull(DataRow dr) {
			if (vprgObj.code == int.MinValue && ! dr.IsNull(codeField)) return true;
			if (vprgObj.programName == string.Empty && ! dr.IsNull(programNameField)) return true;
			if (vprgObj.scope == string.Empty && ! dr.IsNull(scopeField)) return true;
			if (vprgObj.institutionId == int.MinValue && ! dr.IsNull(institutionIdField)) return true;
			if (vprgObj.version == int.MinValue && ! dr.IsNull(versionField)) return true;

			return false;
	    }
	
		private void SetAllProperties(spU_VtkVoluntaryPrograms spParam, DataRow dr) {
			spParam._Id = vprgObj.id;
			spParam._Code = vprgObj.code;
			spParam._ProgramName = vprgObj.programName;
			spParam._Scope = vprgObj.scope;
			spParam._Ver = vprgObj.version;
			if (vprgObj.institutionId != int.MinValue) spParam._InstitutionFK = vprgObj.institutionId;
		}

		private void SetChangedProperties(spU_VtkVoluntaryPrograms spParam, DataRow dr) {
				spParam._Id = vprgObj.id;
				spParam._Code = vprgObj.code;
				spParam._ProgramName = vprgObj.programName;
				spParam._Scope = vprgObj.scope;
				spParam._Ver = vprgObj.version;
				if (! dr.IsNull(institutionIdField)) {
					// InstitutionFK is sent only when it differs from the loaded row, or when the
					// row was NULL and the object now holds a value. With stored 12 and object 12
					// it is not sent; with stored NULL and object int.MinValue it is not sent
					// either.
					if (vprgObj.institutionId != (int) dr[institutionIdField]) spParam._InstitutionFK = vprgObj.institutionId;
				}	else if (vprgObj.institutionId != int.MinValue) spParam._InstitutionFK = vprgObj.institutionId;
		}


		/// <summary>
		/// Delete record from database. 
		/// </summary>
		public void Delete() {
			// An id of 0 or below, including the int.MinValue of a record never saved, skips the
			// delete entirely with no database call.
			if (vprgObj.id > 0) {
				spD_VtkVoluntaryPrograms spParam = new spD_VtkVoluntaryPrograms();
				
				DoBeginTransaction();
				
				spParam.SqlTransaction = (SqlTransaction) appCon.Transaction;
				spParam.SqlConnection = (SqlConnection) appCon.TransactionConnection;

				spParam._Id = vprgObj.id;
				spParam._Ver = vprgObj.version;
								
				StoredProcedures.spD_VtkVoluntaryPrograms sp = new StoredProcedures.spD_VtkVoluntaryPrograms();
				if (sp.Execute(ref spParam)) {
					DoCommitTransaction();
				}	else {
					DoRollbackTransaction();
					ErrorHandle.ErrorHandler("Programs", "Delete", spParam);
				}

				spParam.Dispose();
				sp.Dispose();
			}
		}

		/// <summary>
		/// Data View. Filtered by Database PRIMARY KEY
		/// </summary>
		/// <param name="id"></param>
		/// <returns>string</returns>
		public static string GetIdSelectString(int id) {
			// id is an int, so the text is only digits or a minus sign, e.g. id 42 gives WHERE Id
			// = '42'.
			return "SELECT * FROM " + tableName + " WHERE Id = '" + id + "'";
		}
		
		/// <summary>
		/// Verify if record exists in database based on Id.
		/// </summary>
		/// <param name="idValue"></param>
		/// <returns>bool</returns>
		public static bool DoesExist(int idValue) {
			return DoesExist(idValue, tableName, idField);
		}
	}
}
