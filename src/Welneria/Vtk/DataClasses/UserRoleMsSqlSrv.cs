using System; 
using System.Data; 
using System.Runtime.Remoting.Messaging;
using System.Data.SqlTypes; 
using System.Data.SqlClient; 
using Welneria.Vtk.DataClasses.Parameters; 
using Welneria.Vtk.DataClasses.StoredProcedures; 
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses { 
	/// <summary>
	/// Microsoft Sql Server Database datasource for Vtk UserRole class.
	/// </summary>
	public class UserRoleMsSqlSrv : MsSqlDataSrv, IDataSrv {

		#region Fields
		/// <summary>
		/// The database tableName for this class.
		/// </summary>
		public static string tableName = "VtkUserRoles";


		/// <summary>
		/// Database column name ID.
		/// </summary>
        public const string idField = "Id";


		/// <summary>
		/// Database column name INSTITUTION_FK.
		/// </summary>
        public const string institutionIdField = "InstitutionFK";


		/// <summary>
		/// Database column name USER_FK.
		/// </summary>
        public const string userIdField = "UserFK";


		/// <summary>
		/// Database column name ROLE_FK.
		/// </summary>
        public const string roleIdField = "RoleFK";


		/// <summary>
		/// Database column name VER.
		/// </summary>
        public const string versionField = "Ver";


        /// <summary>
        /// The entity this service reads and writes. Populate assigns its fields directly, so every
        /// load overwrites any unsaved values on it.
        /// </summary>
        private UserRoleBase usroleObj;

		#endregion // Fields


		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
        /// <param name="usroleObj">A UserRole.</param>
        public UserRoleMsSqlSrv(UserRoleBase usroleObj) {
			Initialize(usroleObj);
		}

        /// <summary>
        /// appCon and databaseTableName must be set here, before any query: appCon supplies the
        /// connection string and the transaction used by Insert, Update and Delete.
        /// </summary>
        private void Initialize(UserRoleBase usroleObj) {
			this.usroleObj = usroleObj;

			// initialize appCon and databaseTableName.
			appCon = usroleObj.AppCon;
			// Base-class members that read databaseTableName therefore target the table named by
			// the static tableName.
			databaseTableName = tableName;
		}

		#endregion // Constructor


		#region Public Methods

		/// <summary>
		/// Fill the row rec with the given ID.
		/// </summary>
		public void GetIdData() {
			// Clean runs before the fill, so its reset happens even when the ID lookup below
			// throws.
			Clean();

			string tableName = UserRoleMsSqlSrv.tableName;
			// The adapter opens and closes its own connection from the connection string, so this
			// read is outside any transaction held by appCon.
			SqlDataAdapter da = new SqlDataAdapter(GetIdSelectString(usroleObj.ID), appCon.ConnectString);
			DataSet ds = new DataSet();

			// The DataSet is new, so the table filled here is the only one and ds.Tables[0] below
			// refers to it.
			da.Fill(ds, tableName);
			da.Dispose();

			// Exactly one row is required. Zero rows (unknown ID) and more than one row both
			// throw.
			if (ds.Tables[0].Rows.Count == 1) {
				// initialize dataset information to this instance.
				SetDataSetInfo(ds, tableName, 0);
			} else {
				throw new Exception("Cannot create UserRole instance. Invalid ID: " + usroleObj.ID);
			}
		}

		/// <summary>
		/// Populate usrole properties with data.
		/// </summary>
		public void Populate() {
			// Precondition: GetIdData or SetDataSetInfo has run. Otherwise dsRec does not point at
			// this entity's row.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		/// <summary>
		/// Populate usrole properties with data.
		/// </summary>
		/// <param name="dr">A DataRow containing the usrole information.</param>
		public void Populate(DataRow dr) {
            // A NULL column becomes Int32.MinValue, the value IsSettingValueToNull reads as
            // "cleared". A column that is not an int makes the cast throw.
            if (!dr.IsNull(idField)) usroleObj.id = (int)dr[idField]; else usroleObj.id = Int32.MinValue;
            if (!dr.IsNull(institutionIdField)) usroleObj.institutionId = (int)dr[institutionIdField]; else usroleObj.institutionId = Int32.MinValue;
            if (!dr.IsNull(userIdField)) usroleObj.userId = (int)dr[userIdField]; else usroleObj.userId = Int32.MinValue;
            if (!dr.IsNull(roleIdField)) usroleObj.roleId = (int)dr[roleIdField]; else usroleObj.roleId = Int32.MinValue;
            if (!dr.IsNull(versionField)) usroleObj.version = (int)dr[versionField]; else usroleObj.version = Int32.MinValue;
		}

		/// <summary>
		/// Set the DataSet info to this instance.
		/// </summary>
		/// <param name="ds">A DataSet.</param>
		/// <param name="tableName">The name of the table in the DataSet.</param>
		/// <param name="tableRow">The row in the DataSet.</param>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow) {
			// Only a reference to the DataSet and a row position are kept. Update later compares
			// against this row, so it must hold the last values read from the database.
			dsRec = ds;
			dsRecTableName = tableName;
			dsRecTableRow = tableRow;
		}

		/// <summary>
		/// Dispose of the object.
		/// </summary>
		public override void Dispose() {
			base.Clean();
		}

		#endregion // Public methods


		#region SQL CRUD

		/// <summary>
		/// Insert a UserRole entity record using stored procedure spI_VtkUserRoles
		/// </summary>
		/// <returns>The ID of the new record.</returns>
        public int Insert() {
            Parameters.spI_VtkUserRoles spParam = new Parameters.spI_VtkUserRoles();

			// The transaction is begun first so the SqlTransaction and SqlConnection read below
			// are the ones just started.
			base.DoBeginTransaction();
            spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

			// required parameters
			spParam._InstitutionFK = usroleObj.institutionId;
			spParam._UserFK = usroleObj.userId;
			spParam._RoleFK = usroleObj.roleId;
			spParam._Ver = usroleObj.version;

            StoredProcedures.spI_VtkUserRoles sp = new StoredProcedures.spI_VtkUserRoles();
			if (sp.Execute(ref spParam)) {
				// The new Id is taken only when both outputs are non-null. Otherwise usroleObj.id
				// keeps its earlier value, and Insert returns that.
				if (spParam._RETURN_VALUE != null && spParam._Id != null) usroleObj.id = (int)spParam._Id;
				base.DoCommitTransaction();
			} else {
				// Rollback comes before ErrorHandler, so the transaction ends even if ErrorHandler
				// throws. In that case the Dispose calls below do not run.
				base.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("UserRole", "Insert", spParam);
			}

			spParam.Dispose();
			sp.Dispose();

			return usroleObj.id;
		}

		/// <summary>
		/// Update a UserRole entity record using stored procedure spU_VtkUserRoles
		/// </summary>
		public void Update() {
			// dr holds the values as last loaded, which are compared with the entity's current
			// values.
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];

            Parameters.spU_VtkUserRoles spParam = new Parameters.spU_VtkUserRoles();

			// When the entity is unchanged or new, no value is set on spParam, yet the procedure
			// below still runs.
			if (usroleObj.IsChanged && !usroleObj.IsNew) {
				// A field at Int32.MinValue whose loaded column was not NULL means a value was
				// cleared. For example, roleId = Int32.MinValue over a stored RoleFK of 7 takes
				// this branch.
				if (IsSettingValueToNull(dr)) {
					// pass all properties plus a flag to consider setting values to null.
					SetAllProperties(spParam, dr);

					spParam._ConsiderNull = true;
				} else {
					// default the flag to not consider null.
					spParam._ConsiderNull = false;

					// check for properties that have changed.
					SetChangedProperties(spParam, dr);
				}
			}

			base.DoBeginTransaction();
            spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            StoredProcedures.spU_VtkUserRoles sp = new StoredProcedures.spU_VtkUserRoles();
			if (sp.Execute(ref spParam)) {
				base.DoCommitTransaction();
			} else {
				base.DoRollbackTransaction();
                ErrorHandle.ErrorHandler("UserRole", "Update", spParam);
			}

			spParam.Dispose();
			sp.Dispose();
		}

		/// <summary>
		/// Returns true on the first field that holds Int32.MinValue while its loaded column is
		/// non-NULL. Id is not checked.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr) {
			if (usroleObj.institutionId == Int32.MinValue && !dr.IsNull(institutionIdField)) return true;
			if (usroleObj.userId == Int32.MinValue && !dr.IsNull(userIdField)) return true;
			if (usroleObj.roleId == Int32.MinValue && !dr.IsNull(roleIdField)) return true;
			if (usroleObj.version == Int32.MinValue && !dr.IsNull(versionField)) return true;

			return false;
		}

        private void SetAllProperties(Parameters.spU_VtkUserRoles spParam, DataRow dr) {
			// required parameters
			spParam._Id = usroleObj.id;
			spParam._InstitutionFK = usroleObj.institutionId;
			spParam._UserFK = usroleObj.userId;
			spParam._RoleFK = usroleObj.roleId;
			spParam._Ver = usroleObj.version;
		}

        /// <summary>
        /// Assigns the same fields as SetAllProperties. The two Update branches differ only in
        /// _ConsiderNull.
        /// </summary>
        private void SetChangedProperties(Parameters.spU_VtkUserRoles spParam, DataRow dr) {
			// required parameters
			spParam._Id = usroleObj.id;
			spParam._InstitutionFK = usroleObj.institutionId;
			spParam._UserFK = usroleObj.userId;
			spParam._RoleFK = usroleObj.roleId;
			spParam._Ver = usroleObj.version;
		}

		/// <summary>
		/// Delete a UserRole entity record using stored procedure spD_VtkUserRoles
		/// </summary>
		public void Delete() {
			// Only positive ids are deleted. For a new entity (id 0) or Int32.MinValue, no
			// transaction is started and nothing runs.
			if (usroleObj.id > 0) {
                Parameters.spD_VtkUserRoles spParam = new Parameters.spD_VtkUserRoles();

				base.DoBeginTransaction();
                spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
                spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
				spParam._Id = usroleObj.id;
				spParam._Ver = usroleObj.version;

                StoredProcedures.spD_VtkUserRoles sp = new StoredProcedures.spD_VtkUserRoles();
				if (sp.Execute(ref spParam)) {
					base.DoCommitTransaction();
				} else {
					base.DoRollbackTransaction();
                    ErrorHandle.ErrorHandler("UserRole", "Delete", spParam);
				}

				spParam.Dispose();
				sp.Dispose();
			}
		}

		/// <summary>
		/// Get the select statement for the given ID.
		/// </summary>
		/// <param name="id">The ID.</param>
		/// <returns>The select statement.</returns>
		public static string GetIdSelectString(int id) {
			// id is an int, so only digits and an optional minus sign enter the text. For example,
			// 42 gives "SELECT * FROM VtkUserRoles WHERE Id = '42'".
			return "SELECT * FROM " + tableName +
				" WHERE Id = '" + id + "'";
		}

		/// <summary>
		/// Indicates if the given record exists in the database.
		/// </summary>
		/// <param name="idValue">The usrole record primary key to check.</param>
		/// <returns>True, if database record exists; otherwise, false.</returns>
		public static bool DoesExist(int idValue) { 
			// Delegates to the base lookup with this table's name and key column.
			return DoesExist(idValue, tableName, idField); 
		} 

		#endregion // SQL CRUD

	} // end class

} // end namespace
