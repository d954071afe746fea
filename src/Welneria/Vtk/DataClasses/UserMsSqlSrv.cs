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
	/// Microsoft Sql Server Database datasource for Vtk User class.
	/// </summary>
	public class UserMsSqlSrv : MsSqlDataSrv, IDataSrv {

		#region Fields

		/// <summary>
		/// The database tableName for this class.
		/// </summary>
		public static string tableName = "VtkUsers";

		/// <summary>
		/// Database column name ID.
		/// </summary>
		public const string idField = "Id";

		/// <summary>
		/// Database column name NT_USER_NAME.
		/// </summary>
		public const string ntUserNameField = "NtUserName";

		/// <summary>
		/// Database column name LAST_NAME.
		/// </summary>
		public const string lastNameField = "LastName";

		/// <summary>
		/// Database column name FIRST_NAME.
		/// </summary>
		public const string firstNameField = "FirstName";

		/// <summary>
		/// Database column name MIDDLE_NAME.
		/// </summary>
		public const string middleNameField = "MiddleName";

		/// <summary>
		/// Database column name PRIMARY_INSTITUTION_FK.
		/// </summary>
		public const string primaryInstitutionField = "PrimaryInstitutionFK";

		/// <summary>
		/// Database column name NICKNAME.
		/// </summary>
		public const string nicknameField = "Nickname";

		/// <summary>
		/// Database column name JOB_TITLE_FK.
		/// </summary>
		public const string jobTitleIdField = "JobTitleFK";

		/// <summary>
		/// Database column name POSITION_START_DATE.
		/// </summary>
		public const string positionStartDateField = "PositionStartDate";

		/// <summary>
		/// Database column name SEX.
		/// </summary>
		public const string sexField = "Sex";

		/// <summary>
		/// Database column name GRADE.
		/// </summary>
		public const string gradeField = "Grade";

		/// <summary>
		/// Database column name LOWERCASE_NAME_FOR_DISPLAY.
		/// </summary>
		public const string lowercaseNameForDisplayField = "LowercaseNameForDisplay";

		/// <summary>
		/// Database column name UPPERCASE_NAME_FOR_DISPLAY.
		/// </summary>
		public const string uppercaseNameForDisplayField = "UppercaseNameForDisplay";

		/// <summary>
		/// Database column name FULL_NAME_FOR_REPORTS.
		/// </summary>
		public const string fullNameForReportsField = "FullNameForReports";

		/// <summary>
		/// Database column name E_MAIL_ADDRESS.
		/// </summary>
		public const string eMailAddressField = "EMailAddress";

		/// <summary>
		/// Database column name DEFAULT_INSTITUTION.
		/// </summary>
		public const string defaultInstitutionIdField = "DefaultInstitutionFK";

		/// <summary>
		/// Database column name VER.
		/// </summary>
		public const string versionField = "Ver";

		/// <summary>
		/// In this object, String.Empty, Int32.MinValue and DateTime.MinValue stand for a database
		/// NULL. All the methods below read and write that convention.
		/// </summary>
		private UserBase userObj;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="userObj">A User.</param>
		public UserMsSqlSrv(UserBase userObj) {
			Initialize(userObj);
		}

		/// <summary>
		/// appCon comes from the user object, so the user must carry a connection context before
		/// construction.
		/// </summary>
		private void Initialize(UserBase userObj) {
			this.userObj = userObj;

			// initialize appCon and databaseTableName.
			appCon = userObj.AppCon;
			databaseTableName = tableName;
		}

		#endregion // Constructor

		#region Public Methods

		/// <summary>
		/// Fill the row rec with the given ID.
		/// </summary>
		public void GetIdData() {
			// Earlier dataset state is cleared first, so a failed load does not leave a stale row
			// behind.
			Clean();

			string tableName = UserMsSqlSrv.tableName;
			// The adapter opens and closes its own connection from the connect string, outside any
			// transaction begun through appCon.
			SqlDataAdapter da = new SqlDataAdapter(GetIdSelectString(userObj.ID), appCon.ConnectString);
			DataSet ds = new DataSet();

			da.Fill(ds, tableName);
			da.Dispose();

			// Exactly one row is required. With no row for the ID, it throws instead of leaving
			// the user half filled.
			if (ds.Tables[0].Rows.Count == 1) {
				// initialize dataset information to this instance.
				SetDataSetInfo(ds, tableName, 0);
			} else {
				throw new Exception("Cannot create User instance. Invalid ID: " + userObj.ID);
			}
		}


		/// <summary>
		/// Populate user properties with data.
		/// </summary>
		public void Populate() {
			// Requires GetIdData or SetDataSetInfo first; otherwise dsRec has no row to read.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		/// <summary>
		/// Populate user properties with data.
		/// </summary>
		/// <param name="dr">A DataRow containing the user information.</param>
		public void Populate(DataRow dr) {
			// NULL columns become the sentinels above. The casts need the exact column types (int,
			// string, DateTime), or they throw InvalidCastException.
			if (!dr.IsNull(idField)) userObj.id = (int) dr[idField]; else userObj.id = Int32.MinValue;
			if (!dr.IsNull(ntUserNameField)) userObj.ntUserName = (string) dr[ntUserNameField]; else userObj.ntUserName = String.Empty;
			if (!dr.IsNull(lastNameField)) userObj.lastName = (string) dr[lastNameField]; else userObj.lastName = String.Empty;
			if (!dr.IsNull(firstNameField)) userObj.firstName = (string) dr[firstNameField]; else userObj.firstName = String.Empty;
			if (!dr.IsNull(middleNameField)) userObj.middleName = (string) dr[middleNameField]; else userObj.middleName = String.Empty;
			if (!dr.IsNull(primaryInstitutionField)) userObj.primaryInstitution = (int) dr[primaryInstitutionField]; else userObj.primaryInstitution = Int32.MinValue;
			if (!dr.IsNull(nicknameField)) userObj.nickname = (string) dr[nicknameField]; else userObj.nickname = String.Empty;
			if (!dr.IsNull(jobTitleIdField)) userObj.jobTitleId = (int) dr[jobTitleIdField]; else userObj.jobTitleId = Int32.MinValue;
			if (!dr.IsNull(positionStartDateField)) userObj.positionStartDate = (DateTime) dr[positionStartDateField]; else userObj.positionStartDate = DateTime.MinValue;
			if (!dr.IsNull(sexField)) userObj.sex = (string) dr[sexField]; else userObj.sex = String.Empty;
			if (!dr.IsNull(gradeField)) userObj.grade = (string) dr[gradeField]; else userObj.grade = String.Empty;
			if (!dr.IsNull(lowercaseNameForDisplayField)) userObj.lowercaseNameForDisplay = (string) dr[lowercaseNameForDisplayField]; else userObj.lowercaseNameForDisplay = String.Empty;
			if (!dr.IsNull(uppercaseNameForDisplayField)) userObj.uppercaseNameForDisplay = (string) dr[uppercaseNameForDisplayField]; else userObj.uppercaseNameForDisplay = String.Empty;
			if (!dr.IsNull(fullNameForReportsField)) userObj.fullNameForReports = (string) dr[fullNameForReportsField]; else userObj.fullNameForReports = String.Empty;
			if (!dr.IsNull(eMailAddressField)) userObj.eMailAddress = (string) dr[eMailAddressField]; else userObj.eMailAddress = String.Empty;
			if (!dr.IsNull(defaultInstitutionIdField)) userObj.defaultInstitutionId = (int) dr[defaultInstitutionIdField]; else userObj.defaultInstitutionId = Int32.MinValue;
			if (!dr.IsNull(versionField)) userObj.version = (int) dr[versionField]; else userObj.version = Int32.MinValue;
		}

		/// <summary>
		/// Set the DataSet info to this instance.
		/// </summary>
		/// <param name="ds">A DataSet.</param>
		/// <param name="tableName">The name of the table in the DataSet.</param>
		/// <param name="tableRow">The row in the DataSet.</param>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow) {
			// The stored row later serves Update as the record of what the database holds, for
			// detecting changes and cleared values.
			dsRec = ds;
			dsRecTableName = tableName;
			dsRecTableRow = tableRow;
		}

		/// <summary>
		/// Dispose of the object.
		/// </summary>
		public override void Dispose() {
			// Only the base dataset state is cleaned here. The user object itself is untouched.
			base.Clean();
		}

		#endregion // Public methods

		#region SQL CRUD

		/// <summary>
		/// Insert a User entity record using stored procedure spI_VtkUsers
		/// </summary>
		/// <returns>The ID of the new record.</returns>
		public int Insert() {
			Parameters.spI_VtkUsers spParam = new Parameters.spI_VtkUsers();

			// The transaction must be begun before its transaction and connection are copied into
			// the parameters, because those are what the procedure runs on.
			base.DoBeginTransaction();
			spParam.SqlTransaction = (SqlTransaction) appCon.Transaction;
			spParam.SqlConnection = (SqlConnection) appCon.TransactionConnection;

			// required parameters
			spParam._LastName = userObj.lastName;
			spParam._FirstName = userObj.firstName;
			spParam._PrimaryInstitutionFK = userObj.primaryInstitution;
			spParam._Ver = userObj.version;

			// non-required parameters
			if (userObj.ntUserName != String.Empty) spParam._NtUserName = userObj.ntUserName;
			if (userObj.middleName != String.Empty) spParam._MiddleName = userObj.middleName;
			if (userObj.nickname != String.Empty) spParam._Nickname = userObj.nickname;
			if (userObj.jobTitleId != Int32.MinValue) spParam._JobTitleFK = userObj.jobTitleId;
			if (userObj.positionStartDate != DateTime.MinValue) spParam._PositionStartDate = userObj.positionStartDate;
			if (userObj.sex != String.Empty) spParam._Sex = userObj.sex;
			if (userObj.grade != String.Empty) spParam._Grade = userObj.grade;
			if (userObj.eMailAddress != String.Empty) spParam._EMailAddress = userObj.eMailAddress;
			if (userObj.defaultInstitutionId != Int32.MinValue) spParam._DefaultInstitutionFK = userObj.defaultInstitutionId;

			StoredProcedures.spI_VtkUsers sp = new StoredProcedures.spI_VtkUsers();
			if (sp.Execute(ref spParam)) {
				// The new ID is copied only when the procedure returned a value and produced an
				// Id. Otherwise the method returns the ID the object already had.
				if (spParam._RETURN_VALUE != null && spParam._Id != null) userObj.id = (int)spParam._Id;
				base.DoCommitTransaction();
			} else {
				base.DoRollbackTransaction();
				ErrorHandle.ErrorHandler("User", "Insert", spParam);
			}

			spParam.Dispose();
			sp.Dispose();

			return userObj.id;
		}

		/// <summary>
		/// Update a User entity record using stored procedure spU_VtkUsers
		/// </summary>
		public void Update() {
			// This row holds the values last loaded from the database and is compared with the
			// object's current values.
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];

			Parameters.spU_VtkUsers spParam = new Parameters.spU_VtkUsers();

			// Parameters are filled only for a changed user that already exists. Otherwise the
			// procedure is still called, with none of the user's values set.
			if (userObj.IsChanged && !userObj.IsNew) {
				// When any field was cleared, every value is sent along with ConsiderNull = true.
				// Example: row nickname "Bo", object nickname String.Empty.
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

			// Begun after the parameters are built, so nothing above runs inside the transaction.
			base.DoBeginTransaction();
			spParam.SqlTransaction = (SqlTransaction) appCon.Transaction;
			spParam.SqlConnection = (SqlConnection) appCon.TransactionConnection;

			StoredProcedures.spU_VtkUsers sp = new StoredProcedures.spU_VtkUsers();
			if (sp.Execute(ref spParam)) {
				base.DoCommitTransaction();
			} else {
				base.DoRollbackTransaction();
				ErrorHandle.ErrorHandler("User", "Update", spParam);
			}

			spParam.Dispose();
			sp.Dispose();
		}

		/// <summary>
		/// True when the object holds a sentinel where the row has a value, meaning the user
		/// cleared that field. Example: jobTitleId Int32.MinValue against row value 7.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr) {
			if (userObj.ntUserName == String.Empty && !dr.IsNull(ntUserNameField)) return true;
			if (userObj.lastName == String.Empty && !dr.IsNull(lastNameField)) return true;
			if (userObj.firstName == String.Empty && !dr.IsNull(firstNameField)) return true;
			if (userObj.middleName == String.Empty && !dr.IsNull(middleNameField)) return true;
			if (userObj.primaryInstitution == Int32.MinValue && !dr.IsNull(primaryInstitutionField)) return true;
			if (userObj.nickname == String.Empty && !dr.IsNull(nicknameField)) return true;
			if (userObj.jobTitleId == Int32.MinValue && !dr.IsNull(jobTitleIdField)) return true;
			if (userObj.positionStartDate == DateTime.MinValue && !dr.IsNull(positionStartDateField)) return true;
			if (userObj.sex == String.Empty && !dr.IsNull(sexField)) return true;
			if (userObj.grade == String.Empty && !dr.IsNull(gradeField)) return true;
			if (userObj.eMailAddress == String.Empty && !dr.IsNull(eMailAddressField)) return true;
			if (userObj.defaultInstitutionId == Int32.MinValue && !dr.IsNull(defaultInstitutionIdField)) return true;
			if (userObj.version == Int32.MinValue && !dr.IsNull(versionField)) return true;

			return false;
		}

		/// <summary>
		/// Cleared fields are sent as unset parameters here. Set fields are sent with their current
		/// values.
		/// </summary>
		private void SetAllProperties(Parameters.spU_VtkUsers spParam, DataRow dr) {
			// required parameters
			spParam._Id = userObj.id;
			spParam._LastName = userObj.lastName;
			spParam._FirstName = userObj.firstName;
			spParam._PrimaryInstitutionFK = userObj.primaryInstitution;
			spParam._Ver = userObj.version;

			// non-required parameters
			if (userObj.ntUserName != String.Empty) spParam._NtUserName = userObj.ntUserName;
			if (userObj.middleName != String.Empty) spParam._MiddleName = userObj.middleName;
			if (userObj.nickname != String.Empty) spParam._Nickname = userObj.nickname;
			if (userObj.jobTitleId != Int32.MinValue) spParam._JobTitleFK = userObj.jobTitleId;
			if (userObj.positionStartDate != DateTime.MinValue) spParam._PositionStartDate = userObj.positionStartDate;
			if (userObj.sex != String.Empty) spParam._Sex = userObj.sex;
			if (userObj.grade != String.Empty) spParam._Grade = userObj.grade;
			if (userObj.eMailAddress != String.Empty) spParam._EMailAddress = userObj.eMailAddress;
			if (userObj.defaultInstitutionId != Int32.MinValue) spParam._DefaultInstitutionFK = userObj.defaultInstitutionId;
		}

		/// <summary>
		/// Required values are always sent. Optional ones are set only when they differ from the
		/// row. This branch runs only when IsSettingValueToNull is false, so any differing value
		/// here is a real value, never a sentinel.
		/// </summary>
		private void SetChangedProperties(Parameters.spU_VtkUsers spParam, DataRow dr) {
			// required parameters
			spParam._Id = userObj.id;
			spParam._LastName = userObj.lastName;
			spParam._FirstName = userObj.firstName;
			spParam._PrimaryInstitutionFK = userObj.primaryInstitution;
			spParam._Ver = userObj.version;

			// non-required parameters
			if (!dr.IsNull(ntUserNameField)) {
				// existing value was not null - object property has changed if object property is different
				if (userObj.ntUserName != (string) dr[ntUserNameField]) spParam._NtUserName = userObj.ntUserName;
			} else {
				// existing value was null - object property has changed if object property contains a value
				if (userObj.ntUserName != String.Empty) spParam._NtUserName = userObj.ntUserName;
			}
			
			// String comparison is ordinal and case-sensitive, so changing "ann" to "Ann" counts
			// as a change.
			if (!dr.IsNull(middleNameField)) {
				// existing value was not null - object property has changed if object property is different
				if (userObj.middleName != (string) dr[middleNameField]) spParam._MiddleName = userObj.middleName;
			} else {
				// existing value was null - object property has changed if object property contains a value
				if (userObj.middleName != String.Empty) spParam._MiddleName = userObj.middleName;
			}
			
			if (!dr.IsNull(nicknameField)) {
				// existing value was not null - object property has changed if object property is different
				if (userObj.nickname != (string) dr[nicknameField]) spParam._Nickname = userObj.nickname;
			} else {
				// existing value was null - object property has changed if object property contains a value
				if (userObj.nickname != String.Empty) spParam._Nickname = userObj.nickname;
			}
			
			if (!dr.IsNull(jobTitleIdField)) {
				// existing value was not null - object property has changed if object property is different
				if (userObj.jobTitleId != (int) dr[jobTitleIdField]) spParam._JobTitleFK = userObj.jobTitleId;
			} else {
				// existing value was null - object property has changed if object property contains a value
				if (userObj.jobTitleId != Int32.MinValue) spParam._JobTitleFK = userObj.jobTitleId;
			}
			
			if (!dr.IsNull(positionStartDateField)) {
				// existing value was not null - object property has changed if object property is different
				if (userObj.positionStartDate != (DateTime) dr[positionStartDateField]) spParam._PositionStartDate = userObj.positionStartDate;
			} else {
				// existing value was null - object property has changed if object property contains a value
				if (userObj.positionStartDate != DateTime.MinValue) spParam._PositionStartDate = userObj.positionStartDate;
			}
			
			if (!dr.IsNull(sexField)) {
				// existing value was not null - object property has changed if object property is different
				if (userObj.sex != (string) dr[sexField]) spParam._Sex = userObj.sex;
			} else {
				// existing value was null - object property has changed if object property contains a value
				if (userObj.sex != String.Empty) spParam._Sex = userObj.sex;
			}
			
			if (!dr.IsNull(gradeField)) {
				// existing value was not null - object property has changed if object property is different
				if (userObj.grade != (string) dr[gradeField]) spParam._Grade = userObj.grade;
			} else {
				// existing value was null - object property has changed if object property contains a value
				if (userObj.grade != String.Empty) spParam._Grade = userObj.grade;
			}
			
			if (!dr.IsNull(eMailAddressField)) {
				// existing value was not null - object property has changed if object property is different
				if (userObj.eMailAddress != (string) dr[eMailAddressField]) spParam._EMailAddress = userObj.eMailAddress;
			} else {
				// existing value was null - object property has changed if object property contains a value
				if (userObj.eMailAddress != String.Empty) spParam._EMailAddress = userObj.eMailAddress;
			}
			
			if (!dr.IsNull(defaultInstitutionIdField)) {
				// existing value was not null - object property has changed if object property is different
				if (userObj.defaultInstitutionId != (int) dr[defaultInstitutionIdField]) spParam._DefaultInstitutionFK = userObj.defaultInstitutionId;
			} else {
				// existing value was null - object property has changed if object property contains a value
				if (userObj.defaultInstitutionId != Int32.MinValue) spParam._DefaultInstitutionFK = userObj.defaultInstitutionId;
			}
		}

		/// <summary>
		/// Delete a User entity record using stored procedure spD_VtkUsers
		/// </summary>
		public void Delete() {
			// Users without a positive ID, including the Int32.MinValue sentinel, are skipped
			// without any call or error.
			if (userObj.id > 0) {
				Parameters.spD_VtkUsers spParam = new Parameters.spD_VtkUsers();

				base.DoBeginTransaction();
				spParam.SqlTransaction = (SqlTransaction) appCon.Transaction;
				spParam.SqlConnection = (SqlConnection) appCon.TransactionConnection;
				spParam._Id = userObj.id;
				spParam._Ver = userObj.version;

				StoredProcedures.spD_VtkUsers sp = new StoredProcedures.spD_VtkUsers();
				if (sp.Execute(ref spParam)) {
					base.DoCommitTransaction();
				} else {
					base.DoRollbackTransaction();
					ErrorHandle.ErrorHandler("User", "Delete", spParam);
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
			// Example: id 42 gives SELECT * FROM VtkUsers WHERE Id = '42', and SQL Server converts
			// the quoted value to int. tableName is a public static field, so reassigning it
			// changes every query built here.
			return "SELECT * FROM " + tableName +
				" WHERE Id = '" + id + "'";
		}

		/// <summary>
		/// Indicates if the given record exists in the database.
		/// </summary>
		/// <param name="idValue">The user record primary key to check.</param>
		/// <returns>True, if database record exists; otherwise, false.</returns>
		public static bool DoesExist(int idValue) {
			return DoesExist(idValue, tableName, idField);
		}

		#endregion // SQL CRUD
	}
}
