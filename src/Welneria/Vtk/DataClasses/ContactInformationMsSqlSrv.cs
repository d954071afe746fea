using System;
using System.Data.SqlClient;
using System.Data;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Maps one ContactInformationBase to the VtkVolunteerContactInformation table. Reads use a
	/// direct SELECT, while writes go through stored procedures inside the appCon transaction.
	/// </summary>
	public class ContactInformationMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		#region Table / Fields

		/// <summary>
		/// This is static and not const, so an assignment changes the name for every instance and
		/// for the static helpers. It also names the table inside the filled DataSet.
		/// </summary>
		public static string tableName = "VtkVolunteerContactInformation";
		public const string idField = "Id";
		public const string volunteerIdField = "VolunteerFK";
		public const string streetAddress1Field = "StreetAddress1";
		public const string streetAddress2Field = "StreetAddress2";
		public const string cityField = "City";
		public const string stateIdField = "StateFK";
		public const string zipCodeField = "ZipCode";
		public const string telephoneField = "Telephone";
		public const string alternateTelephoneField = "AlternateTelephone";
		public const string alternateTelephone2Field = "AlternateTelephone2";
		public const string eMailAddressField = "EMailAddress";
		public const string versionField = "Ver";
		#endregion

		#region Variables

		/// <summary>
		/// ContactInformation object who needs to communicate with the database.
		/// </summary>
		private ContactInformationBase ciObj;
		#endregion

		#region Constructors

		public ContactInformationMsSqlSrv(ContactInformationBase ciObj)
		{
			Initialize(ciObj);
		}
		#endregion

		#region Functions
		private void Initialize(ContactInformationBase ciObj)
		{
			this.ciObj = ciObj;
			// appCon is read later for the connect string and for the transaction and connection
			// passed to each stored procedure.
			base.appCon = ciObj.AppCon;
			base.databaseTableName = tableName;
		}
		#endregion

		#region Callback Functionality

		/// <summary>
		/// Retrieve a Local ContactInformation dataset from the database based off of the
		/// local ContactInformation's ID.
		/// </summary>
		public void GetIdData()
		{
			Clean();

			string sql = tableName;

			SqlDataAdapter adapter = new SqlDataAdapter(GetIdSelectString(ciObj.ID), appCon.ConnectString);
			DataSet ds = new DataSet();
			adapter.Fill(ds, sql);
			adapter.Dispose();

			// Zero rows and more than one row both throw. The DataSet table is named after
			// tableName, and SetDataSetInfo records that name so Populate() can find the row
			// again.
			if (ds.Tables[0].Rows.Count == 1)
				SetDataSetInfo(ds, sql, 0);
			else
				throw new Exception("Cannot create ContactInformation instance. Invalid ID: " + ciObj.ID);
		}

		/// <summary>
		/// Populate the datarow in the database with the local object's data.
		/// </summary>
		public void Populate()
		{
			// Needs GetIdData or SetDataSetInfo to have run first, because dsRec and its table
			// name and row index are only assigned there.
			Populate(dsRec.Tables[dsRecTableName].Rows[this.dsRecTableRow]);
		}

		/// <summary>
		/// Every database NULL becomes a sentinel: int.MinValue for int columns and string.Empty
		/// for strings. IsSettingValueToNull, Insert and the update helpers test for exactly these
		/// values, so a change to one sentinel has to be made in all of them.
		/// </summary>
		public void Populate(DataRow dr)
		{
			/* MUST BE KEPT INSYNC WITH THE DATA SOURCE */
			if (!dr.IsNull(idField)) ciObj.id = (int)dr[idField];
			else ciObj.id = int.MinValue;
			if (!dr.IsNull(volunteerIdField)) ciObj.volunteerId = (int)dr[volunteerIdField];
			else ciObj.volunteerId = int.MinValue;
			if (!dr.IsNull(streetAddress1Field)) ciObj.streetAddress1 = (string)dr[streetAddress1Field];
			else ciObj.streetAddress1 = string.Empty;
			if (!dr.IsNull(streetAddress2Field)) ciObj.streetAddress2 = (string)dr[streetAddress2Field];
			else ciObj.streetAddress2 = string.Empty;
			if (!dr.IsNull(cityField)) ciObj.city = (string)dr[cityField];
			else ciObj.city = string.Empty;
			if (!dr.IsNull(stateIdField)) ciObj.stateId = (int)dr[stateIdField];
			else ciObj.stateId = int.MinValue;
			if (!dr.IsNull(zipCodeField)) ciObj.zipCode = (string)dr[zipCodeField];
			else ciObj.zipCode = string.Empty;
			if (!dr.IsNull(telephoneField)) ciObj.telephone = (string)dr[telephoneField];
			else ciObj.telephone = string.Empty;
			if (!dr.IsNull(alternateTelephoneField)) ciObj.alternateTelephone = (string)dr[alternateTelephoneField];
			else ciObj.alternateTelephone = string.Empty;
			if (!dr.IsNull(alternateTelephone2Field)) ciObj.alternateTelephone2 = (string)dr[alternateTelephone2Field];
			else ciObj.alternateTelephone2 = string.Empty;
			if (!dr.IsNull(eMailAddressField)) ciObj.eMailAddress = (string)dr[eMailAddressField];
			else ciObj.eMailAddress = string.Empty;
			if (!dr.IsNull(versionField)) ciObj.version = (int)dr[versionField];
			else ciObj.version = int.MinValue;
		}
		#endregion

		#region Data Set Functionality
		/// <summary>
		/// Only stored procedures can insert new rows because a stored procedure inserts Audit fields as well.
		/// </summary>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
		{
			this.dsRec = ds;
			this.dsRecTableName = tableName;
			this.dsRecTableRow = tableRow;
		}
		#endregion

		/// <summary>
		/// Clean up after yourself.
		/// </summary>
		public override void Dispose()
		{
			Clean();
		}

        #region CRUD Functionality

		/// <summary>
		/// Use the database stored procedure to insert this object.
		/// </summary>
		/// <returns>The last inserted identifer.</returns>
		public int Insert()
		{
			spI_VtkVolunteerContactInformation spParam = new spI_VtkVolunteerContactInformation();

			/* The setting the spParam.SqlTransaction is needed to Begin/Commit the transaction to work.
             * Otherwise, it works off of its own transaction.
             */
			DoBeginTransaction();
			// These are read after DoBeginTransaction, so the procedure runs on the transaction
			// that the commit or rollback below ends.
			spParam.SqlTransaction = appCon.Transaction as SqlTransaction;
			spParam.SqlConnection = appCon.TransactionConnection as SqlConnection;

			/* Set the values of the parameters for the SPROC call */
			spParam._VolunteerFK = ciObj.volunteerId;
			spParam._StreetAddress1 = ciObj.streetAddress1;
			spParam._City = ciObj.city;
			spParam._StateFK = ciObj.stateId;
			spParam._ZipCode = ciObj.zipCode;
			spParam._Ver = ciObj.version;
			// Required columns are sent even when they hold a sentinel. Empty optional strings are
			// left unassigned rather than sent as empty text.
			if (ciObj.streetAddress2 != string.Empty)
				spParam._StreetAddress2 = ciObj.streetAddress2;
			if (ciObj.telephone != string.Empty)
				spParam._Telephone = ciObj.telephone;
			if (ciObj.alternateTelephone != string.Empty)
				spParam._AlternateTelephone = ciObj.alternateTelephone;
			if (ciObj.alternateTelephone2 != string.Empty)
				spParam._AlternateTelephone2 = ciObj.alternateTelephone2;
			if (ciObj.eMailAddress != string.Empty)
				spParam._EMailAddress = ciObj.eMailAddress;

			/* We have to create this intermediate variable because VS.NET uses an excepion to tell
             * us that the procedure failed. If you debug the code and inspect the spProc, you'll
             * be using the wrong return value.
             */
			StoredProcedures.spI_VtkVolunteerContactInformation spProc = new StoredProcedures.spI_VtkVolunteerContactInformation();

			/* Execute() returns true if all goes well */
			if (spProc.Execute(ref spParam))
			{
				// The id is copied only when both outputs are non-null. Otherwise ciObj.id keeps
				// its earlier value, and that value is returned.
				if(spParam._RETURN_VALUE != null && spParam._Id != null)
					ciObj.id = (int)spParam._Id;
				DoCommitTransaction();
			}
			else
			{
				// The rollback runs before ErrorHandler, so the transaction is already ended if
				// the handler throws.
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("ContactInformation", "Insert", spParam);
			}

			/* Cleanup */
			spParam.Dispose();
			spProc.Dispose();

			/* Return the last inserted identifer so that our object can use this function to
             * set it's identifer.
             */
			return ciObj.id;
		}

		/// <summary>
		/// Use the database stored procedure to update this object.
		/// </summary>
		public void Update()
		{
			/* Determine if the setting the value is NULLable first of all... */
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[this.dsRecTableRow];
			// Values are copied into spParam only for an object that is changed and not new.
			// Otherwise spParam is executed as constructed.
			spU_VtkVolunteerContactInformation spParam = new spU_VtkVolunteerContactInformation();
			if (ciObj.IsChanged && !ciObj.IsNew)
			{
				/* If you are setting a property to null/empty */
				if (this.IsSettingValueToNull(dr))
				{
					// Optional strings that are empty are left unassigned on spParam, so the
					// parameter object carries no value for them.
					this.SetAllProperties(spParam, dr);
					spParam._ConsiderNull = true;
				}
				else
				{
					/* Send Only the Properties that Have Changed since this is a classic update */
					spParam._ConsiderNull = false;
					// Id and the required columns are always sent. An optional string is sent only
					// when it differs from the row.
					this.SetChangedProperties(spParam, dr);
				}
			}

			// The transaction begins only after the parameters are built from the cached row, so
			// building them reads nothing from the database.
			DoBeginTransaction();
			spParam.SqlTransaction = appCon.Transaction as SqlTransaction;
			spParam.SqlConnection = appCon.TransactionConnection as SqlConnection;
			StoredProcedures.spU_VtkVolunteerContactInformation spProc = new StoredProcedures.spU_VtkVolunteerContactInformation();
			if (spProc.Execute(ref spParam))
				DoCommitTransaction();
			else
			{
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("ContactInformation", "Update", spParam);
			}
			spParam.Dispose();
			spProc.Dispose();
		}

		/// <summary>
		/// Determine if the local object is changing any property to NULL.
		/// If this function returns TRUE, then all properties that are sent to the Update function for the plan will be NULLed/emptied.
		/// If this function returns FALSE, then the Update function will do a "classic" update.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
		{
			// A field counts as being nulled when the local value is its sentinel but the row
			// still holds a value. For example, a stored telephone with an empty local telephone
			// returns true. One such field is enough to switch the whole update to
			// SetAllProperties with _ConsiderNull set.
			if (ciObj.volunteerId == int.MinValue && !dr.IsNull(volunteerIdField)) return true;
			if (ciObj.streetAddress1 == string.Empty && !dr.IsNull(streetAddress1Field)) return true;
			if (ciObj.streetAddress2 == string.Empty && !dr.IsNull(streetAddress2Field)) return true;
			if (ciObj.city == string.Empty && !dr.IsNull(cityField)) return true;
			if (ciObj.stateId == int.MinValue && !dr.IsNull(stateIdField)) return true;
			if (ciObj.zipCode == string.Empty && !dr.IsNull(zipCodeField)) return true;
			if (ciObj.telephone == string.Empty && !dr.IsNull(telephoneField)) return true;
			if (ciObj.alternateTelephone == string.Empty && !dr.IsNull(alternateTelephoneField)) return true;
			if (ciObj.alternateTelephone2 == string.Empty && !dr.IsNull(alternateTelephone2Field)) return true;
			if (ciObj.eMailAddress == string.Empty && !dr.IsNull(eMailAddressField)) return true;
			if (ciObj.version == int.MinValue && !dr.IsNull(versionField)) return true;
			return false;
		}

		/// <summary>
		/// Set all of the stored procedure update parameters with local object's data.
		/// </summary>
		private void SetAllProperties(spU_VtkVolunteerContactInformation spParam, DataRow dr)
		{
			/* Set the values of the parameters for the SPROC call */
			spParam._Id = ciObj.id;
			spParam._VolunteerFK = ciObj.volunteerId;
			spParam._StreetAddress1 = ciObj.streetAddress1;
			spParam._City = ciObj.city;
			spParam._StateFK = ciObj.stateId;
			spParam._ZipCode = ciObj.zipCode;
			spParam._Ver = ciObj.version;
			if (ciObj.streetAddress2 != string.Empty)
				spParam._StreetAddress2 = ciObj.streetAddress2;
			if (ciObj.telephone != string.Empty)
				spParam._Telephone = ciObj.telephone;
			if (ciObj.alternateTelephone != string.Empty)
				spParam._AlternateTelephone = ciObj.alternateTelephone;
			if (ciObj.alternateTelephone2 != string.Empty)
				spParam._AlternateTelephone2 = ciObj.alternateTelephone2;
			if (ciObj.eMailAddress != string.Empty)
				spParam._EMailAddress = ciObj.eMailAddress;
		}

		/// <summary>
		/// Send changed properties to the stored procedure using the spParam object.
		/// </summary>
		/// <param name="spParam"></param>
		private void SetChangedProperties(spU_VtkVolunteerContactInformation spParam, DataRow dr)
		{
			/* Primary Key first and foremost ALWAYS set */
			spParam._Id = ciObj.id;
			spParam._VolunteerFK = ciObj.volunteerId;
			spParam._StreetAddress1 = ciObj.streetAddress1;
			spParam._City = ciObj.city;
			spParam._StateFK = ciObj.stateId;
			spParam._ZipCode = ciObj.zipCode;
			spParam._Ver = ciObj.version;
			// If the row holds "a" and the local value is "a", nothing is sent. If the row is NULL
			// and the local value is "x", "x" is sent. If both are NULL or empty, nothing is sent.
			if (!dr.IsNull(streetAddress2Field))
			{ if (ciObj.streetAddress2 != (string)dr[streetAddress2Field]) spParam._StreetAddress2 = ciObj.streetAddress2; }
			else if (ciObj.streetAddress2 != string.Empty) spParam._StreetAddress2 = ciObj.streetAddress2;
			if (!dr.IsNull(telephoneField))
			{ if (ciObj.telephone != (string)dr[telephoneField]) spParam._Telephone = ciObj.telephone; }
			else if (ciObj.telephone != string.Empty) spParam._Telephone = ciObj.telephone;
			if (!dr.IsNull(alternateTelephoneField))
			{ if (ciObj.alternateTelephone != (string)dr[alternateTelephoneField]) spParam._AlternateTelephone = ciObj.alternateTelephone; }
			else if (ciObj.alternateTelephone != string.Empty) spParam._AlternateTelephone = ciObj.alternateTelephone;
			if (!dr.IsNull(alternateTelephone2Field))
			{ if (ciObj.alternateTelephone2 != (string)dr[alternateTelephone2Field]) spParam._AlternateTelephone2 = ciObj.alternateTelephone2; }
			else if (ciObj.alternateTelephone2 != string.Empty) spParam._AlternateTelephone2 = ciObj.alternateTelephone2;
			if (!dr.IsNull(eMailAddressField))
			{ if (ciObj.eMailAddress != (string)dr[eMailAddressField]) spParam._EMailAddress = ciObj.eMailAddress; }
			else if (ciObj.eMailAddress != string.Empty) spParam._EMailAddress = ciObj.eMailAddress;
		}

		/// <summary>
		/// Use the database stored procedure to delete this object's entry in the database.
		/// </summary>
		public void Delete()
		{
			// Ids of zero or below, including the int.MinValue sentinel of an unloaded object,
			// skip the delete without any error.
			if (ciObj.id > 0)
			{
				spD_VtkVolunteerContactInformation spParam = new spD_VtkVolunteerContactInformation();
				DoBeginTransaction();
				spParam.SqlTransaction = appCon.Transaction as SqlTransaction;
				spParam.SqlConnection = appCon.TransactionConnection as SqlConnection;
				spParam._Id = ciObj.id;
				spParam._Ver = ciObj.version;
				StoredProcedures.spD_VtkVolunteerContactInformation spProc = new StoredProcedures.spD_VtkVolunteerContactInformation();
				if (spProc.Execute(ref spParam))
					DoCommitTransaction();
				else
				{
					DoRollbackTransaction();
					ErrorHandle.ErrorHandler("ContactInformation", "Delete", spParam);
				}
				spParam.Dispose();
				spProc.Dispose();
			}
		}
        #endregion

        #region Static Helper Functions
        /// <summary>
        /// Write a SQL statement to retrieve the local object's data from the database.
        /// </summary>
        /// <param name="id">ContactInformation's ID.</param>
        /// <returns>SQL string.</returns>
		public static string GetIdSelectString(int id)
		{
			// With id 42 this yields "SELECT * FROM VtkVolunteerContactInformation WHERE Id =
			// '42'".
			return (
				"SELECT * FROM " + tableName +
				" WHERE Id = '" + id + "'");
		}

		/// <summary>
		/// Does the value exist in the database.  This is used to test foreign keys are valid.
		/// </summary>
		/// <param name="idValue">T to check.</param>
		/// <returns></returns>
		public static bool DoesExist(int idValue)
		{
			// Checks the Id column of this table, for foreign key tests.
			return MsSqlDataSrv.DoesExist(idValue, tableName, idField);
		}
		#endregion
	}
}
