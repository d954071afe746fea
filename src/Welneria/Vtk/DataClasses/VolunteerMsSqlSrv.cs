/*
 * Maps one volunteer object to a row of the VtkVolunteers table keyed by Id. GetIdData selects
 * that row into a DataSet and records it through SetDataSetInfo. Populate copies the row into the
 * object, and Update compares the object against that same recorded row to decide which parameters
 * to send. Insert, Update and Delete each begin a transaction on the object's application
 * connection and run a stored procedure. They commit on success, or roll back and report to
 * ErrorHandle. Empty strings and int.MinValue mark database null in the object, and the write
 * methods leave parameters unassigned when optional fields hold these markers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses
{
	// Do not change the inheritance of this class.
	public class VolunteerMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		/// <summary>
		/// Initialize assigns it to databaseTableName, and GetIdSelectString and DoesExist use it.
		/// </summary>
		public static string			tableName						= "VtkVolunteers";
		/// <summary>
		/// Populate and the null checks use these column names. idField is also passed to the base
		/// DoesExist.
		/// </summary>
		public const string				idField							= "Id";
		public const string				lastNameField					= "LastName";
		public const string				firstNameField					= "FirstName";
		public const string				middleNameField					= "MiddleName";
		public const string				nameSuffixField					= "NameSuffix";
		public const string				lowercaseNameForDisplayField	= "LowercaseNameForDisplay";
		public const string				uppercaseNameForDisplayField	= "UppercaseNameForDisplay";
		public const string				socialSecurityNumberField		= "SocialSecurityNumber";
		public const string				sexField						= "Sex";
		public const string				dateOfBirthField				= "DateOfBirth";
		public const string				dateOfBirthImprecisionField		= "DateOfBirthImprecision";
		public const string				ageField						= "Age";
		public const string				remarksField					= "Remarks";
		public const string				isVAEmployeeField				= "IsVAEmployee";
		public const string				isPseudoSSNField				= "IsPseudoSSN";
		public const string				nickNameField					= "NickName";
		public const string				preferredLanguageForLoginIdField= "PreferredLanguageForLoginFK";
		public const string				identifyingCodeField			= "IdentifyingCode";
		public const string				fullNameForReportsField			= "FullNameForReports";
		public const string				versionField					= "Ver";	
		public const string				d0Field							= "D0";

		/// <summary>
		/// The volunteer object that Populate fills from the row and the stored procedures receive.
		/// </summary>
		private VolunteerBase			volObj;


		//
		// Constructors and Initializers
		//

		public VolunteerMsSqlSrv(VolunteerBase volObj)
		{
			// Any failure is rethrown as a plain Exception that keeps only the message text, so
			// the original type and stack trace are not attached. A failure in Initialize is
			// wrapped twice: "Failed in VolunteerMsSqlSrv.Constructor(VolunteerBase volObj).
			// Message: Failed in VolunteerMsSqlSrv.Initize. Message: " followed by the inner
			// message.
			try
			{
				Initialize(volObj);
			}
			catch(Exception exc)
			{
				throw new Exception("Failed in VolunteerMsSqlSrv.Constructor(VolunteerBase volObj). Message: " + exc.Message);
			}
		}

		private void Initialize(VolunteerBase volObj)
		{
			try
			{
				// Reading AppCon from a null object throws NullReferenceException, which the catch
				// below wraps.
				this.volObj = volObj;
				appCon = volObj.AppCon;
				databaseTableName = tableName;
			}
			catch(Exception exc)
			{
				throw new Exception("Failed in VolunteerMsSqlSrv.Initize. Message: " + exc.Message);
			}
		}

		/// <summary>
		/// Loads the row with the object's ID. Fill opens and closes the adapter's own connection
		/// built from the connection string.
		/// </summary>
		public void GetIdData()
		{
			this.Clean();
			string						tableName		= VolunteerMsSqlSrv.tableName;
			SqlDataAdapter				idDA			= new SqlDataAdapter(GetIdSelectString(volObj.ID), appCon.ConnectString);
			DataSet						idDS			= new DataSet();

			idDA.Fill(idDS, tableName);
			idDA.Dispose();
			// Exactly one row is required. Otherwise the thrown message names the ID.
			if (idDS.Tables[0].Rows.Count == 1)
				SetDataSetInfo(idDS, tableName, 0);
			else
				throw new Exception("Cannot create Volunteer instance. Invalid ID: " + volObj.ID);
		}


		//
		// Misc.
		//
		public void Populate()
		{
			// Needs the row recorded by SetDataSetInfo, directly or through GetIdData.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		/// <summary>
		/// Copies every column into the object and turns database null into int.MinValue for
		/// numbers, an empty string for text, DateTime.MinValue for the birth date and false for
		/// the two flags. Each cast is an unboxing and needs the exact column type, for example int
		/// for Age and Ver.
		/// </summary>
		public void Populate(DataRow dr)
		{
			if (!dr.IsNull(idField)) volObj.id =	(int) dr[idField]; else volObj.id = int.MinValue;
			if (!dr.IsNull(lastNameField)) volObj.lastName = (string) dr[lastNameField]; else volObj.lastName = string.Empty;
			if (!dr.IsNull(firstNameField)) volObj.firstName = (string) dr[firstNameField]; else volObj.firstName = string.Empty;
			if (!dr.IsNull(middleNameField)) volObj.middleName = (string) dr[middleNameField]; else volObj.middleName = string.Empty;
			if (!dr.IsNull(nameSuffixField)) volObj.nameSuffix = (string) dr[nameSuffixField]; else volObj.nameSuffix = string.Empty;
			if (!dr.IsNull(lowercaseNameForDisplayField)) volObj.lowercaseNameForDisplay = (string) dr[lowercaseNameForDisplayField]; else volObj.lowercaseNameForDisplay = string.Empty;
			if (!dr.IsNull(uppercaseNameForDisplayField)) volObj.uppercaseNameForDisplay = (string) dr[uppercaseNameForDisplayField]; else volObj.uppercaseNameForDisplay = string.Empty;
			if (!dr.IsNull(socialSecurityNumberField)) volObj.socialSecurityNumber = (string) dr[socialSecurityNumberField]; else volObj.socialSecurityNumber = string.Empty;
			if (!dr.IsNull(sexField)) volObj.sex = (string) dr[sexField]; else volObj.sex = string.Empty;
			// Formatting as a short date and parsing back in the same culture keeps only the date
			// part, so a stored 3 May 1970 14:30 becomes 3 May 1970 00:00.
			if (!dr.IsNull(dateOfBirthField)) volObj.dateOfBirth = DateTime.Parse(((DateTime) dr[dateOfBirthField]).ToShortDateString()); else volObj.dateOfBirth = DateTime.MinValue;
			if (!dr.IsNull(dateOfBirthImprecisionField)) volObj.dateOfBirthImprecision = (string) dr[dateOfBirthImprecisionField]; else volObj.dateOfBirthImprecision = string.Empty;
			if (!dr.IsNull(ageField)) volObj.age =	(int) dr[ageField]; else volObj.age = int.MinValue;
			if (!dr.IsNull(remarksField)) volObj.remarks = (string) dr[remarksField]; else volObj.remarks = string.Empty;
			if (!dr.IsNull(isVAEmployeeField)) volObj.isVAEmployee = (bool) dr[isVAEmployeeField]; else volObj.isVAEmployee = false;
			if (!dr.IsNull(isPseudoSSNField)) volObj.isPseudoSSN = (bool) dr[isPseudoSSNField]; else volObj.isPseudoSSN = false;
			if (!dr.IsNull(nickNameField)) volObj.nickName = (string) dr[nickNameField]; else volObj.nickName = string.Empty;
			if (!dr.IsNull(preferredLanguageForLoginIdField)) volObj.preferredLanguageForLoginId =	(int) dr[preferredLanguageForLoginIdField]; else volObj.preferredLanguageForLoginId = int.MinValue;
			if (!dr.IsNull(identifyingCodeField)) volObj.identifyingCode = (string) dr[identifyingCodeField]; else volObj.identifyingCode = string.Empty;
			if (!dr.IsNull(fullNameForReportsField)) volObj.fullNameForReports = (string) dr[fullNameForReportsField]; else volObj.fullNameForReports = string.Empty;
			if (!dr.IsNull(versionField)) volObj.version =	(int) dr[versionField]; else volObj.version = int.MinValue;
			if (!dr.IsNull(d0Field)) volObj.d0 = (int) dr[d0Field]; else volObj.d0 = int.MinValue;
		}

		/// <summary>
		/// Records the DataSet, table and row that Populate and Update read later.
		/// </summary>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
		{
			dsRec = ds;
			dsRecTableName = tableName;
			dsRecTableRow = tableRow;
		}

		public override void Dispose()
		{
			Clean();
		}


		//
		// DB Operations
		//
		public int Insert()
		{
			// Returns the object's id after the call. That is the new Id when the procedure
			// reports a return value and an Id, and otherwise the id the object already held.
			Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteers				spParam					= new Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteers();

			DoBeginTransaction();
			spParam.SqlTransaction			= (SqlTransaction) appCon.Transaction;
			spParam.SqlConnection			= (SqlConnection) appCon.TransactionConnection;

			// Required fields are always sent. Each optional field below is assigned only when it
			// is not empty or int.MinValue. The display names, identifying code, report name and
			// age are read by Populate but never sent by Insert or Update.
			spParam._LastName = volObj.lastName;
			spParam._FirstName = volObj.firstName;
			spParam._SocialSecurityNumber = volObj.socialSecurityNumber;
			spParam._Sex = volObj.sex;
			spParam._DateOfBirth = volObj.dateOfBirth;
			spParam._IsVAEmployee = volObj.isVAEmployee;
			spParam._IsPseudoSSN = volObj.isPseudoSSN;
			spParam._Ver = volObj.version;
			
			if (volObj.middleName != string.Empty) 
				spParam._MiddleName = volObj.middleName;
			if (volObj.nameSuffix != string.Empty) 
				spParam._NameSuffix = volObj.nameSuffix;
			if (volObj.dateOfBirthImprecision != string.Empty) 
				spParam._DateOfBirthImprecision = volObj.dateOfBirthImprecision;
			if (volObj.remarks != string.Empty) 
				spParam._Remarks = volObj.remarks;
			if (volObj.nickName != string.Empty) 
				spParam._NickName = volObj.nickName;
			if (volObj.preferredLanguageForLoginId != int.MinValue) 
				spParam._PreferredLanguageForLoginFK = volObj.preferredLanguageForLoginId;
			if (volObj.d0 != int.MinValue)
				spParam._D0 = volObj.d0;

			Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkVolunteers				usp					= new Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkVolunteers();
			if (usp.Execute(ref spParam))
			{
				// The new Id is copied back only when both the return value and the Id output are
				// non-null.
				if (spParam._RETURN_VALUE != null)
					if (spParam._Id != null) volObj.id = (int)spParam._Id;
				DoCommitTransaction();
			}
			else
			{
				// Rolls back, then reports. The id stays unchanged for the return below.
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("Volunteer", "Insert", spParam);
			}

			spParam.Dispose();
			usp.Dispose();

			return volObj.id;
		}

		public void Update()
		{
			// The recorded row holds the values as last loaded, and comparing against it shows
			// which fields were cleared or changed.
			DataRow							dr					= dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];

			Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteers				spParam				= new Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteers();

			// Parameters are filled only for an existing object that has changed. If any field was
			// cleared, every field is sent with _ConsiderNull true. Otherwise only the changed
			// optional fields are sent, with _ConsiderNull false.
			if(volObj.IsChanged && !volObj.IsNew)
				if (IsSettingValueToNull(dr))
				{
					SetAllProperties(spParam, dr);
					spParam._ConsiderNull = true;
				}
				else									// Not setting any value to Null
				{
					spParam._ConsiderNull = false;
					SetChangedProperties(spParam, dr);
				}

			// The transaction begins after the parameters are chosen. Only the transaction and its
			// connection are attached here.
			DoBeginTransaction();
			spParam.SqlTransaction			= (SqlTransaction) appCon.Transaction;
			spParam.SqlConnection			= (SqlConnection) appCon.TransactionConnection;

			Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkVolunteers				usp					= new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkVolunteers();

			if(usp.Execute(ref spParam))
			{
				DoCommitTransaction();
			}
			else
			{
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("Volunteer", "Update", spParam);
			}

			spParam.Dispose();
			usp.Dispose();
		}

		/// <summary>
		/// Returns true at the first field whose object value is its null marker while the loaded
		/// row still holds a value, for example remarks emptied in the object while the Remarks
		/// column contains text. For the two flags, false counts as the marker, so a false flag
		/// over a non-null column also returns true. Id is not checked.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
		{
			if (volObj.lastName == string.Empty && !dr.IsNull(lastNameField)) return true;
			if (volObj.firstName == string.Empty && !dr.IsNull(firstNameField)) return true;
			if (volObj.middleName == string.Empty && !dr.IsNull(middleNameField)) return true;
			if (volObj.nameSuffix == string.Empty && !dr.IsNull(nameSuffixField)) return true;
			if (volObj.socialSecurityNumber == string.Empty && !dr.IsNull(socialSecurityNumberField)) return true;
			if (volObj.sex == string.Empty && !dr.IsNull(sexField)) return true;
			if (volObj.dateOfBirth == DateTime.MinValue && !dr.IsNull(dateOfBirthField)) return true;
			if (volObj.dateOfBirthImprecision == string.Empty && !dr.IsNull(dateOfBirthImprecisionField)) return true;
			if (volObj.remarks == string.Empty && !dr.IsNull(remarksField)) return true;
			if (!volObj.isVAEmployee && !dr.IsNull(isVAEmployeeField)) return true;
			if (!volObj.isPseudoSSN && !dr.IsNull(isPseudoSSNField)) return true;
			if (volObj.nickName == string.Empty && !dr.IsNull(nickNameField)) return true;
			if (volObj.preferredLanguageForLoginId == int.MinValue && !dr.IsNull(preferredLanguageForLoginIdField)) return true;
			if (volObj.version == int.MinValue && !dr.IsNull(versionField)) return true;
			if (volObj.d0 == int.MinValue && !dr.IsNull(d0Field)) return true;
			return false;
		}

		// Set all properties
		private void SetAllProperties(Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteers spParam, DataRow dr)
		{
			// Applies the same rule as Insert, plus the Id: required fields always, optional
			// fields only when they hold a value, so cleared optional fields stay unassigned. dr
			// is not read.
			spParam._Id = volObj.id;
			spParam._LastName = volObj.lastName;
			spParam._FirstName = volObj.firstName;
			spParam._SocialSecurityNumber = volObj.socialSecurityNumber;
			spParam._Sex = volObj.sex;
			spParam._DateOfBirth = volObj.dateOfBirth;
			spParam._IsVAEmployee = volObj.isVAEmployee;
			spParam._IsPseudoSSN = volObj.isPseudoSSN;
			spParam._Ver = volObj.version;
			
			if (volObj.middleName != string.Empty) 
				spParam._MiddleName = volObj.middleName;
			if (volObj.nameSuffix != string.Empty) 
				spParam._NameSuffix = volObj.nameSuffix;
			if (volObj.dateOfBirthImprecision != string.Empty) 
				spParam._DateOfBirthImprecision = volObj.dateOfBirthImprecision;
			if (volObj.remarks != string.Empty) 
				spParam._Remarks = volObj.remarks;
			if (volObj.nickName != string.Empty) 
				spParam._NickName = volObj.nickName;
			if (volObj.preferredLanguageForLoginId != int.MinValue) 
				spParam._PreferredLanguageForLoginFK = volObj.preferredLanguageForLoginId;
			if (volObj.d0 != int.MinValue)
				spParam._D0 = volObj.d0;
		}

		// Set only changed properties
		private void SetChangedProperties(Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteers spParam, DataRow dr)
		{
			// Required fields and Id are always sent. An optional field is sent when it differs
			// from the row's value, or when the column is null and the object now has a value. Row
			// MiddleName 'Ann' with object 'Ann' sends nothing, object 'Anne' sends 'Anne', and a
			// null column with an empty object sends nothing.
			spParam._Id = volObj.id;
			spParam._LastName = volObj.lastName;
			spParam._FirstName = volObj.firstName;
			spParam._SocialSecurityNumber = volObj.socialSecurityNumber;
			spParam._Sex = volObj.sex;
			spParam._DateOfBirth = volObj.dateOfBirth;
			spParam._IsVAEmployee = volObj.isVAEmployee;
			spParam._IsPseudoSSN = volObj.isPseudoSSN;
			spParam._Ver = volObj.version;
			
			if (!dr.IsNull(middleNameField)) 
			{
				if (volObj.middleName != (string) dr[middleNameField]) spParam._MiddleName = volObj.middleName;
			}
			else if (volObj.middleName != string.Empty) spParam._MiddleName = volObj.middleName;

			if (!dr.IsNull(nameSuffixField)) 
			{
				if (volObj.nameSuffix != (string) dr[nameSuffixField]) 	spParam._NameSuffix = volObj.nameSuffix;
			}
			else if (volObj.nameSuffix != string.Empty) spParam._NameSuffix = volObj.nameSuffix;

			if (!dr.IsNull(dateOfBirthImprecisionField)) 
			{
				if (volObj.dateOfBirthImprecision != (string) dr[dateOfBirthImprecisionField]) spParam._DateOfBirthImprecision = volObj.dateOfBirthImprecision;
			}
			else if (volObj.dateOfBirthImprecision != string.Empty) spParam._DateOfBirthImprecision = volObj.dateOfBirthImprecision;

			if (!dr.IsNull(remarksField)) 
			{
				if (volObj.remarks != (string) dr[remarksField]) spParam._Remarks = volObj.remarks;
			}
			else if (volObj.remarks != string.Empty) spParam._Remarks = volObj.remarks;

			if (!dr.IsNull(nickNameField)) 
			{
				if (volObj.nickName != (string) dr[nickNameField]) spParam._NickName = volObj.nickName;
			}
			else if (volObj.nickName != string.Empty) spParam._NickName = volObj.nickName;

			if (!dr.IsNull(preferredLanguageForLoginIdField)) 
			{
				// The unboxing needs an int column. The else branch tests int.MinValue, the marker
				// Populate sets for null.
				if (volObj.preferredLanguageForLoginId != (int) dr[preferredLanguageForLoginIdField]) 
					spParam._PreferredLanguageForLoginFK = volObj.preferredLanguageForLoginId;
			}
			else if (volObj.preferredLanguageForLoginId != int.MinValue) 
				spParam._PreferredLanguageForLoginFK = volObj.preferredLanguageForLoginId;

			if (!dr.IsNull(d0Field)) 
			{
				if (volObj.d0 != (int) dr[d0Field]) spParam._D0 = volObj.d0;
			}
			else if (volObj.d0 != int.MinValue) spParam._D0 = volObj.d0;
		}

		public void Delete()
		{
			// Runs only for a positive id, so an object whose id is int.MinValue or 0 is skipped
			// without error. Only Id and Ver are sent.
			if(volObj.id > 0)
			{
				Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteers			spParam						= new Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteers();

				DoBeginTransaction();
				spParam.SqlTransaction		= (SqlTransaction) appCon.Transaction;
				spParam.SqlConnection		= (SqlConnection) appCon.TransactionConnection;

				spParam._Id					= volObj.id;
				spParam._Ver				= volObj.version;

				Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkVolunteers			usp							= new Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkVolunteers();
				if(usp.Execute(ref spParam))
				{
					DoCommitTransaction();
				}
				else
				{
					DoRollbackTransaction();
					ErrorHandle.ErrorHandler("Volunteer", "Delete", spParam);
				}

				spParam.Dispose();
				usp.Dispose();
			}
		}

		//
		// Misc
		//
		public static string GetIdSelectString(int id)
		{
			// The id is quoted, which leaves SQL Server to convert the text for comparison: id 42
			// gives SELECT * FROM VtkVolunteers WHERE Id = '42'.
			return "SELECT * FROM " + tableName +
				" WHERE " + "Id" + " = " + "'" + id.ToString() + "'";
		}

		public static bool DoesExist(int idValue)
		{
			// Passes the id, this table's name and the Id column name to the base DoesExist.
			return MsSqlDataSrv.DoesExist(idValue, tableName, idField);
		}
	}
}
