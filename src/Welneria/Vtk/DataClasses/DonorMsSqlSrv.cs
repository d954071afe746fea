/*
 * Moves one donor record between the VtkDonor table and a DonorBase object. It reads the row with
 * a plain SELECT by ID and writes through the spI, spU and spD donor stored procedures. GetIdData
 * loads the row into a DataSet and records where it sits through SetDataSetInfo. Populate copies
 * that row into the donor's fields, turning database nulls into int.MinValue or String.Empty, and
 * Insert and Update turn those sentinels back into unset parameters. Update also reads the same
 * stored row as its baseline, so GetIdData or SetDataSetInfo must run before Populate() or
 * Update(). Each write opens a transaction on the donor's application connection and commits on
 * success; otherwise it rolls back and calls ErrorHandle.ErrorHandler.
 */
namespace Welneria.Vtk.DataClasses
{
	using System;
	using Welneria.Vtk.Kernel.Common;
	using System.Data.SqlClient;
	using System.Data;

	#region DonorMsSqlSrv
	/// <summary>
	/// Donor MS SQL Data Service
	/// </summary>
	public class DonorMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		#region Constants
		/// <summary>
		/// The column names below are the keys that Populate, IsSettingValueToNull and
		/// SetChangedProperties use to index the loaded DataRow. GetIdSelectString and DoesExist
		/// read tableName at call time.
		/// </summary>
		public static string tableName = "VtkDonor";
		public const string idField = "ID";
		public const string donorTypeIdField = "DonorTypeFK";
		public const string institutionIdField = "InstitutionFK";
		public const string organizationIdField = "OrganizationFK";
		public const string namePrefixField = "NamePrefix";
		public const string firstNameField = "FirstName";
		public const string middleNameField = "MiddleName";
		public const string lastNameField = "LastName";
		public const string nameSuffixField = "NameSuffix";
		public const string donorAffiliationField = "DonorAffiliation";
		public const string address1Field = "Address1";
		public const string address2Field = "Address2";
		public const string cityField = "City";
		public const string stateIdField = "StateFK";
		public const string zipField = "Zip";
		public const string versionField = "Ver";
		#endregion

		#region Class fields
		/// <summary>
		/// The entity this service reads into and writes from. Its fields are accessed directly, so
		/// Populate overwrites every mapped field and Insert may replace its id.
		/// </summary>
		private DonorBase dnrObj;
		#endregion

		#region Class constructors/destructors
		/// <summary>
		/// DonorMsSqlSrv constructor
		/// </summary>
		public DonorMsSqlSrv(DonorBase dnrObj)
		{
			Initialize(dnrObj);
		}

		/// <summary>
		/// Initialization of the class
		/// </summary>
		private void Initialize(DonorBase dnrObj)
		{
			// The donor supplies the application connection, so every transaction here runs on the
			// connection the entity was built with. databaseTableName is handed to the base class.
			this.dnrObj = dnrObj;
			appCon = dnrObj.AppCon;
			databaseTableName = tableName;
		}
		#endregion

		#region IDataSrv Members

		#region GetIdData
		/// <summary>
		/// Gets the data from the data base based on the ID of the Donor
		/// </summary>
		public void GetIdData()
		{
			base.Clean();

			// The filled table takes this name, and SetDataSetInfo stores the same name so that
			// Populate and Update can find the table again.
			string DATA = tableName;
			SqlDataAdapter sDA = new SqlDataAdapter(GetIdSelectString(dnrObj.ID), appCon.ConnectString);
			DataSet dS = new DataSet();

			// The adapter was given a connection string rather than an open connection, so Fill
			// opens and closes a connection of its own.
			sDA.Fill(dS, DATA);
			sDA.Dispose();

			// Exactly one row is required. Zero rows for an unknown ID and any result with two or
			// more rows both throw, and no DataSet position is recorded.
			if (dS.Tables[0].Rows.Count == 1)
			{
				SetDataSetInfo(dS, DATA, 0);
			}
			else
			{
				throw new Exception("Cannot create Donor instance. Invalid ID: " + dnrObj.ID);
			}
		}
		#endregion

		#region Populate
		/// <summary>
		/// Populates the Donor
		/// </summary>
		public void Populate()
		{
			// Reads the row recorded by SetDataSetInfo, so GetIdData or an external SetDataSetInfo
			// call must come first.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		/// <summary>
		/// Populates the Donor
		/// </summary>
		public void Populate(DataRow dr)
		{
			// Each column follows the same rule: a database null becomes int.MinValue for integer
			// fields or String.Empty for text, and the write methods treat those two values as no
			// value. For example, a row whose InstitutionFK is NULL leaves institutionId at
			// int.MinValue, and Insert then never sets _InstitutionFK.
			if(!dr.IsNull(idField))
			{
				// The direct cast needs the column to hold a boxed int; a column of another
				// numeric type throws InvalidCastException.
				dnrObj.id=(int)dr[idField];
			}
			else
			{
				dnrObj.id=int.MinValue;
			}

			if(!dr.IsNull(donorTypeIdField))
			{
				dnrObj.donorTypeId=(int)dr[donorTypeIdField];
			}
			else
			{
				dnrObj.donorTypeId=int.MinValue;
			}

			if(!dr.IsNull(institutionIdField))
			{
				dnrObj.institutionId=(int)dr[institutionIdField];
			}
			else
			{
				dnrObj.institutionId=int.MinValue;
			}

			if(!dr.IsNull(organizationIdField))
			{
				dnrObj.organizationId=(int)dr[organizationIdField];
			}
			else
			{
				dnrObj.organizationId=int.MinValue;
			}

			if(!dr.IsNull(namePrefixField))
			{
				dnrObj.namePrefix=(string)dr[namePrefixField];
			}
			else
			{
				dnrObj.namePrefix=String.Empty;
			}

			if(!dr.IsNull(firstNameField))
			{
				dnrObj.firstName=(string)dr[firstNameField];
			}
			else
			{
				dnrObj.firstName=String.Empty;
			}

			if(!dr.IsNull(middleNameField))
			{
				dnrObj.middleName=(string)dr[middleNameField];
			}
			else
			{
				dnrObj.middleName=String.Empty;
			}

			if(!dr.IsNull(lastNameField))
			{
				dnrObj.lastName=(string)dr[lastNameField];
			}
			else
			{
				dnrObj.lastName=String.Empty;
			}

			if(!dr.IsNull(nameSuffixField))
			{
				dnrObj.nameSuffix=(string)dr[nameSuffixField];
			}
			else
			{
				dnrObj.nameSuffix=String.Empty;
			}

			if(!dr.IsNull(donorAffiliationField))
			{
				dnrObj.donorAffiliation=(string)dr[donorAffiliationField];
			}
			else
			{
				dnrObj.donorAffiliation=String.Empty;
			}

			if(!dr.IsNull(address1Field))
			{
				dnrObj.address1=(string)dr[address1Field];
			}
			else
			{
				dnrObj.address1=String.Empty;
			}

			if(!dr.IsNull(address2Field))
			{
				dnrObj.address2=(string)dr[address2Field];
			}
			else
			{
				dnrObj.address2=String.Empty;
			}

			if(!dr.IsNull(cityField))
			{
				dnrObj.city=(string)dr[cityField];
			}
			else
			{
				dnrObj.city=String.Empty;
			}

			if(!dr.IsNull(stateIdField))
			{
				dnrObj.stateId=(int)dr[stateIdField];
			}
			else
			{
				dnrObj.stateId=int.MinValue;
			}

			if(!dr.IsNull(zipField))
			{
				dnrObj.zip=(string)dr[zipField];
			}
			else
			{
				dnrObj.zip=String.Empty;
			}

			// The version is copied like the other columns and is later passed back unchanged by
			// Insert, Update and Delete.
			if(!dr.IsNull(versionField))
			{
				dnrObj.version=(int)dr[versionField];
			}
			else
			{
				dnrObj.version=int.MinValue;
			}
		}
		#endregion

		#region SetDataSetInfo
		/// <summary>
		/// Sets the current data set information
		/// </summary>
		public void SetDataSetInfo(DataSet ds,string tableName,int tableRow)
		{
			// Only the position is recorded. Populate() and Update() index into this DataSet
			// later, so it must stay alive and hold the loaded values until then.
			dsRec=ds;
			dsRecTableName=tableName;
			dsRecTableRow=tableRow;
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Dispose
		/// </summary>
		public override void Dispose()
		{
			// Cleanup
			base.Clean();
		}
		#endregion

		#region Insert
		/// <summary>
		/// Inserts the data into the database (based on the stored procedure spI_VtkDonor) - 
		/// Assigns the 'ID' value to the Donor
		/// </summary>
		public int Insert()
		{
			Parameters.spI_VtkDonor spParam = new Parameters.spI_VtkDonor();

			// Transaction
			base.DoBeginTransaction();

			// Set the Connection to the current Transaction
			spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
			// Both values are read from appCon after DoBeginTransaction, so they reflect the
			// transaction that call has just opened.
			spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

			// Set the parameters
			spParam._DonorTypeFK = dnrObj.donorTypeId;

			// Donor type and version are always sent, even when they hold int.MinValue. Every
			// other field below is sent only when it differs from its sentinel.
			spParam._Ver=dnrObj.version;

			#region Set parameters where rules allow for null value
			// A sentinel value leaves the parameter null. Example: a donor with stateId
			// int.MinValue and zip "12345" sets _Zip but never touches _StateFK.
			if (dnrObj.institutionId != int.MinValue) spParam._InstitutionFK = dnrObj.institutionId;
			if (dnrObj.organizationId != int.MinValue) spParam._OrganizationFK = dnrObj.organizationId;
			if (dnrObj.namePrefix != String.Empty) spParam._NamePrefix = dnrObj.namePrefix;
			if (dnrObj.firstName != String.Empty) spParam._FirstName = dnrObj.firstName;
			if (dnrObj.middleName != String.Empty) spParam._MiddleName = dnrObj.middleName;
			if (dnrObj.lastName != String.Empty) spParam._LastName = dnrObj.lastName;
			if (dnrObj.nameSuffix != String.Empty) spParam._NameSuffix = dnrObj.nameSuffix;
			if (dnrObj.donorAffiliation != String.Empty) spParam._DonorAffiliation = dnrObj.donorAffiliation;
			if (dnrObj.address1 != String.Empty) spParam._Address1 = dnrObj.address1;
			if (dnrObj.address2 != String.Empty) spParam._Address2 = dnrObj.address2;
			if (dnrObj.city != String.Empty) spParam._City = dnrObj.city;
			if (dnrObj.stateId != int.MinValue) spParam._StateFK = dnrObj.stateId;
			if (dnrObj.zip != String.Empty) spParam._Zip = dnrObj.zip;
		#endregion

			// Execute the Insert
			StoredProcedures.spI_VtkDonor spObj = new StoredProcedures.spI_VtkDonor();

			// Execute takes the parameter object by ref and reports success as a bool; the new key
			// comes back in spParam._ID.
			if (spObj.Execute(ref spParam))
			{
				// The id is copied only when both the return value and _ID came back non-null;
				// otherwise dnrObj.id keeps whatever it held before the call.
				if(spParam._RETURN_VALUE != null && spParam._ID != null)
				{
					dnrObj.id=(int)spParam._ID;
				}

				base.DoCommitTransaction();
			}
			else
			{
				// The rollback comes before the error handler, so the transaction is closed
				// whatever ErrorHandler does next.
				base.DoRollbackTransaction();
				ErrorHandle.ErrorHandler("Donor", "Insert", spParam);
			}

			// The parameter and procedure objects are disposed on both paths, provided
			// ErrorHandler returns.
			spParam.Dispose();
			spObj.Dispose();

			// Returns the id after the attempt: the new key on success, or the unchanged previous
			// id if the insert failed and ErrorHandler returned.
			return dnrObj.id;
		}
		#endregion

		#region Update
		/// <summary>
		/// Updates the data into the database (based on the stored procedures spU_VtkDonor)
		/// </summary>
		public void Update()
		{
			// The stored row is the baseline for deciding which fields changed, so it must still
			// hold the values that were loaded before the entity was edited.
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
			Parameters.spU_VtkDonor spParam = new Parameters.spU_VtkDonor();
		
			// Set the parameters
			if (dnrObj.IsChanged && !dnrObj.IsNew)
			{
				// First check to see if setting to null
				if (IsSettingValueToNull(dr))
				{
					// At least one field was cleared to its sentinel while the stored row still
					// has a value, so every field is sent, with _ConsiderNull set to true.
					SetAllProperties(spParam, dr);
					spParam._ConsiderNull = true;
				}
				else
				{
					// No field is being cleared, so only values that differ from the stored row
					// are set, with _ConsiderNull false.
					spParam._ConsiderNull = false;
					SetChangedProperties(spParam, dr);
				}
			}

			// Transaction
			base.DoBeginTransaction();

			// Set the Connection to the current Transaction
			spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
			// The connection and transaction are attached after the parameters are filled but
			// before Execute, and both come from the transaction just begun.
			spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
		
			// Execute the Update
			StoredProcedures.spU_VtkDonor spObj = new StoredProcedures.spU_VtkDonor();

			// Success commits; failure rolls back and hands the parameters, with their error
			// details, to ErrorHandler.
			if (spObj.Execute(ref spParam))
			{
				base.DoCommitTransaction();
			}
			else
			{
				base.DoRollbackTransaction();
				ErrorHandle.ErrorHandler("Donor", "Update", spParam);
			}

			spParam.Dispose();
			spObj.Dispose();
		}
		#endregion

		#region PrivateSPUpdate Methods
		/// <summary>
		/// Check to see if setting any values to null
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
		{
			// Returns true at the first field that holds its sentinel while the matching column in
			// the stored row is not null. Example: the row has a City value and dnrObj.city is
			// String.Empty, so the city check returns true. A field that is a sentinel and also
			// null in the row counts as unchanged.
			if (dnrObj.donorTypeId == int.MinValue && !dr.IsNull(donorTypeIdField)) return true;
			if (dnrObj.institutionId == int.MinValue && !dr.IsNull(institutionIdField)) return true;
			if (dnrObj.organizationId == int.MinValue && !dr.IsNull(organizationIdField)) return true;
			if (dnrObj.namePrefix == String.Empty && !dr.IsNull(namePrefixField)) return true;
			if (dnrObj.firstName == String.Empty && !dr.IsNull(firstNameField)) return true;
			if (dnrObj.middleName == String.Empty && !dr.IsNull(middleNameField)) return true;
			if (dnrObj.lastName == String.Empty && !dr.IsNull(lastNameField)) return true;
			if (dnrObj.nameSuffix == String.Empty && !dr.IsNull(nameSuffixField)) return true;
			if (dnrObj.donorAffiliation == String.Empty && !dr.IsNull(donorAffiliationField)) return true;
			if (dnrObj.address1 == String.Empty && !dr.IsNull(address1Field)) return true;
			if (dnrObj.address2 == String.Empty && !dr.IsNull(address2Field)) return true;
			if (dnrObj.city == String.Empty && !dr.IsNull(cityField)) return true;
			if (dnrObj.stateId == int.MinValue && !dr.IsNull(stateIdField)) return true;
			if (dnrObj.zip == String.Empty && !dr.IsNull(zipField)) return true;
			if (dnrObj.version == int.MinValue && !dr.IsNull(versionField)) return true;

			return false;
		}

		/// <summary>
		/// Sets all properties for the update
		/// </summary>
		private void SetAllProperties(Parameters.spU_VtkDonor spParam,DataRow dr)
		{
			// Every field is considered. ID, donor type and version are set unconditionally; the
			// rest follow the Insert rule, so a cleared field stays null alongside _ConsiderNull
			// true.
			spParam._ID = dnrObj.id;
			spParam._DonorTypeFK = dnrObj.donorTypeId;

			spParam._Ver=dnrObj.version;

			#region Set parameters where rules allow for null value
			if (dnrObj.institutionId != int.MinValue) spParam._InstitutionFK = dnrObj.institutionId;
			if (dnrObj.organizationId != int.MinValue) spParam._OrganizationFK = dnrObj.organizationId;
			if (dnrObj.namePrefix != String.Empty) spParam._NamePrefix = dnrObj.namePrefix;
			if (dnrObj.firstName != String.Empty) spParam._FirstName = dnrObj.firstName;
			if (dnrObj.middleName != String.Empty) spParam._MiddleName = dnrObj.middleName;
			if (dnrObj.lastName != String.Empty) spParam._LastName = dnrObj.lastName;
			if (dnrObj.nameSuffix != String.Empty) spParam._NameSuffix = dnrObj.nameSuffix;
			if (dnrObj.donorAffiliation != String.Empty) spParam._DonorAffiliation = dnrObj.donorAffiliation;
			if (dnrObj.address1 != String.Empty) spParam._Address1 = dnrObj.address1;
			if (dnrObj.address2 != String.Empty) spParam._Address2 = dnrObj.address2;
			if (dnrObj.city != String.Empty) spParam._City = dnrObj.city;
			if (dnrObj.stateId != int.MinValue) spParam._StateFK = dnrObj.stateId;
			if (dnrObj.zip != String.Empty) spParam._Zip = dnrObj.zip;
		#endregion
		}

		/// <summary>
		/// Sets the Properties that are not the same for the update
		/// </summary>
		private void SetChangedProperties(Parameters.spU_VtkDonor spParam,DataRow dr)
		{
			// ID, donor type and version are always sent; each other field is sent only when it
			// differs from the stored row.
			spParam._ID = dnrObj.id;
			spParam._DonorTypeFK = dnrObj.donorTypeId;

			spParam._Ver=dnrObj.version;

			// When the row has a value, the field is sent only if it differs. For example, stored
			// InstitutionFK 7 with institutionId 9 sends 9, while 7 and 7 leaves _InstitutionFK
			// null.
			if (!dr.IsNull(institutionIdField))
			{
				if (dnrObj.institutionId != ((int)dr[institutionIdField])) spParam._InstitutionFK = dnrObj.institutionId;
			}
			else
			{
				// When the row holds null, any non-sentinel value counts as new and is sent.
				if (dnrObj.institutionId != int.MinValue) spParam._InstitutionFK = dnrObj.institutionId;
			}

			if (!dr.IsNull(organizationIdField))
			{
				if (dnrObj.organizationId != ((int)dr[organizationIdField])) spParam._OrganizationFK = dnrObj.organizationId;
			}
			else
			{
				if (dnrObj.organizationId != int.MinValue) spParam._OrganizationFK = dnrObj.organizationId;
			}

			// String fields are compared with the string != operator, which is ordinal and
			// case-sensitive, so a change that differs only in letter case is still sent.
			if (!dr.IsNull(namePrefixField))
			{
				if (dnrObj.namePrefix != ((string)dr[namePrefixField])) spParam._NamePrefix = dnrObj.namePrefix;
			}
			else
			{
				if (dnrObj.namePrefix != String.Empty) spParam._NamePrefix = dnrObj.namePrefix;
			}

			if (!dr.IsNull(firstNameField))
			{
				if (dnrObj.firstName != ((string)dr[firstNameField])) spParam._FirstName = dnrObj.firstName;
			}
			else
			{
				if (dnrObj.firstName != String.Empty) spParam._FirstName = dnrObj.firstName;
			}

			if (!dr.IsNull(middleNameField))
			{
				if (dnrObj.middleName != ((string)dr[middleNameField])) spParam._MiddleName = dnrObj.middleName;
			}
			else
			{
				if (dnrObj.middleName != String.Empty) spParam._MiddleName = dnrObj.middleName;
			}

			if (!dr.IsNull(lastNameField))
			{
				if (dnrObj.lastName != ((string)dr[lastNameField])) spParam._LastName = dnrObj.lastName;
			}
			else
			{
				if (dnrObj.lastName != String.Empty) spParam._LastName = dnrObj.lastName;
			}

			if (!dr.IsNull(nameSuffixField))
			{
				if (dnrObj.nameSuffix != ((string)dr[nameSuffixField])) spParam._NameSuffix = dnrObj.nameSuffix;
			}
			else
			{
				if (dnrObj.nameSuffix != String.Empty) spParam._NameSuffix = dnrObj.nameSuffix;
			}

			if (!dr.IsNull(donorAffiliationField))
			{
				if (dnrObj.donorAffiliation != ((string)dr[donorAffiliationField])) spParam._DonorAffiliation = dnrObj.donorAffiliation;
			}
			else
			{
				if (dnrObj.donorAffiliation != String.Empty) spParam._DonorAffiliation = dnrObj.donorAffiliation;
			}

			if (!dr.IsNull(address1Field))
			{
				if (dnrObj.address1 != ((string)dr[address1Field])) spParam._Address1 = dnrObj.address1;
			}
			else
			{
				if (dnrObj.address1 != String.Empty) spParam._Address1 = dnrObj.address1;
			}

			if (!dr.IsNull(address2Field))
			{
				if (dnrObj.address2 != ((string)dr[address2Field])) spParam._Address2 = dnrObj.address2;
			}
			else
			{
				if (dnrObj.address2 != String.Empty) spParam._Address2 = dnrObj.address2;
			}

			if (!dr.IsNull(cityField))
			{
				if (dnrObj.city != ((string)dr[cityField])) spParam._City = dnrObj.city;
			}
			else
			{
				if (dnrObj.city != String.Empty) spParam._City = dnrObj.city;
			}

			if (!dr.IsNull(stateIdField))
			{
				if (dnrObj.stateId != ((int)dr[stateIdField])) spParam._StateFK = dnrObj.stateId;
			}
			else
			{
				if (dnrObj.stateId != int.MinValue) spParam._StateFK = dnrObj.stateId;
			}

			if (!dr.IsNull(zipField))
			{
				if (dnrObj.zip != ((string)dr[zipField])) spParam._Zip = dnrObj.zip;
			}
			else
			{
				if (dnrObj.zip != String.Empty) spParam._Zip = dnrObj.zip;
			}
		}
		#endregion

		#region Delete
		/// <summary>
		/// Deletes the data in the database (based on the stored procedures spD_VtkDonor)
		/// </summary>
		public void Delete()
		{
			// Only positive ids are deleted; zero, negative ids and the int.MinValue sentinel
			// leave the database untouched without error.
			if (dnrObj.id > 0)
			{

				Parameters.spD_VtkDonor spParam = new Parameters.spD_VtkDonor();

				// Transaction
				base.DoBeginTransaction();

				// Set the Connection to the current Transaction
				spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
				spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

				// The version travels with the id to the delete procedure.
				spParam._ID = dnrObj.id;
				spParam._Ver = dnrObj.version;

				// Execute the Delete
				StoredProcedures.spD_VtkDonor spObj = new StoredProcedures.spD_VtkDonor();

				if (spObj.Execute(ref spParam))
				{
					base.DoCommitTransaction();
				}
				else
				{
					base.DoRollbackTransaction();
					ErrorHandle.ErrorHandler("Donor", "Delete", spParam);
				}

				spParam.Dispose();
				spObj.Dispose();
			}
		}
		#endregion

		#endregion IDataSrv Members

		#region Class methods
		/// <summary>
		/// SelectString for when searching based on the ID
		/// </summary>
		public static string GetIdSelectString(int id)
		{
			// Builds the lookup by concatenating the id inside quotes; for id 42 the result is
			// SELECT * FROM VtkDonor WHERE ID = '42'.
			return "SELECT * FROM " + tableName + " WHERE ID = '" + id + "'";
		}

		/// <summary>
		/// Check for the existance of the Donor by id
		/// </summary>
		public static bool DoesExist(int idValue)
		{
			// Delegates to the shared base check, passing this table and its ID column.
			return MsSqlDataSrv.DoesExist(idValue, tableName, idField);
		}
		#endregion
	}
	#endregion
}
