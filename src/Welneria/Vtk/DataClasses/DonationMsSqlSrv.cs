/*
 * Moves donation records between a SQL Server table and a DonationBase object: it loads a row by
 * ID, copies a row into the object's fields, and saves through insert, update and delete stored
 * procedures. The constructor binds the service to one donation and takes that donation's
 * application connection. GetIdData or SetDataSetInfo must run before the parameterless Populate
 * or Update, because both read the recorded data set, table name and row index. The object
 * represents database NULL with sentinels: int.MinValue, DateTime.MinValue, String.Empty and
 * false. Populate writes those sentinels for NULL columns, and the save paths leave the matching
 * procedure parameter unassigned while a field holds its sentinel. Each save opens a transaction,
 * runs its procedure on that transaction's connection, then commits on success or rolls back and
 * reports the parameters.
 */
namespace Welneria.Vtk.DataClasses
{
	using System;
	using Welneria.Vtk.Kernel.Common;
	using System.Data.SqlClient;
	using System.Data;

	#region DonationMsSqlSrv
	/// <summary>
	/// Donation MS SQL Data Service
	/// </summary>
	public class DonationMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		#region Constants
		/// <summary>
		/// GetIdData, GetIdSelectString and DoesExist query this table, and Initialize hands it to
		/// the base class. It is a static field rather than a const, so assigning it changes the
		/// table for every instance.
		/// </summary>
		public static string tableName = "VtkDonationSummary";
		/// <summary>
		/// Populate, IsSettingValueToNull and SetChangedProperties read these column names from a
		/// DataRow, so each must match the result set exactly; indexing a DataRow by a name it
		/// lacks throws.
		/// </summary>
		public const string idField = "ID";
		public const string donationTypeIdField = "DonationTypeFK";
		public const string donorIdField = "DonorFK";
		public const string institutionIdField = "InstitutionFK";
		public const string donationValueField = "DonationValue";
		public const string isMonetaryField = "IsMonetary";
		public const string checkNumberField = "CheckNumber";
		public const string checkDateField = "CheckDate";
		public const string donationDateField = "DonationDate";
		public const string acknowledgementDateField = "AcknowledgementDate";
		public const string donationReferenceFKField = "DonationReferenceFK";
		public const string donationDescriptionField = "DonationDescription";
		public const string generalPostFundField = "GeneralPostFund";
		public const string fieldServiceReceiptField = "FieldServiceReceipt";
		public const string designationField = "Designation";
		public const string post_Unit_ChapterField = "Post_Unit_Chapter";
		public const string inMemoryOfField = "InMemoryOf";
		public const string salutationField = "Salutation";
		public const string cc1Field = "CC1";
		public const string cc2Field = "CC2";
		public const string cc3Field = "CC3";
		public const string cc4Field = "CC4";
		public const string cc5Field = "CC5";
		public const string familyContactField = "FamilyContact";
		/// <summary>
		/// The version column is copied into the object and passed as _Ver on insert, update and
		/// delete.
		/// </summary>
		public const string versionField = "Ver";
		#endregion

		#region Class fields
		/// <summary>
		/// Set once in Initialize. Every data method reads or writes this donation's fields, so one
		/// service instance works on exactly one donation.
		/// </summary>
		private DonationBase dntsObj;
		#endregion

		#region Class constructors/destructors
		/// <summary>
		/// DonationMsSqlSrv constructor
		/// </summary>
		public DonationMsSqlSrv(DonationBase dntsObj)
		{
			// The donation must not be null, since Initialize reads its AppCon immediately.
			Initialize(dntsObj);
		}

		/// <summary>
		/// Initialization of the class
		/// </summary>
		private void Initialize(DonationBase dntsObj)
		{
			this.dntsObj = dntsObj;
			// Loads and saves use whatever connection and transaction the donation's connection
			// object carries.
			appCon = dntsObj.AppCon;
			databaseTableName = tableName;
		}
		#endregion

		#region IDataSrv Members

		#region GetIdData
		/// <summary>
		/// Gets the data from the data base based on the ID of the Donation
		/// </summary>
		public void GetIdData()
		{
			// Base cleanup runs before a new data set is loaded.
			base.Clean();

			// The adapter fills a table under this name. SetDataSetInfo stores the same name, so
			// later lookups through dsRec.Tables[dsRecTableName] find that table.
			string DATA = tableName;
			// Example: ID 42 yields SELECT * FROM VtkDonationSummary WHERE ID = '42' with the
			// current table name.
			SqlDataAdapter sDA = new SqlDataAdapter(GetIdSelectString(dntsObj.ID), appCon.ConnectString);
			DataSet dS = new DataSet();

			sDA.Fill(dS, DATA);
			sDA.Dispose();

			// Exactly one row is accepted. With no match the exception below is raised and
			// SetDataSetInfo is not called. Tables[0] is the filled table because the data set was
			// empty before Fill.
			if (dS.Tables[0].Rows.Count == 1)
			{
				// Records row 0 for Populate() and Update(). Populate is not called here, so the
				// donation's fields stay unchanged until the caller populates.
				SetDataSetInfo(dS, DATA, 0);
			}
			else
			{
				throw new Exception("Cannot create Donation instance. Invalid ID: " + dntsObj.ID);
			}
		}
		#endregion

		#region Populate
		/// <summary>
		/// Populates the Donation
		/// </summary>
		public void Populate()
		{
			// Reads the row recorded by SetDataSetInfo and fails if no data set was recorded or
			// the index is out of range.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		/// <summary>
		/// Populates the Donation
		/// </summary>
		public void Populate(DataRow dr)
		{
			// Every column follows the same pattern: a non-NULL value is cast to the field's type,
			// and a NULL becomes the field's sentinel. The casts are unboxing casts, so the column
			// must hold exactly that type; a bigint value cast to int throws InvalidCastException.
			if(!dr.IsNull(idField))
			{
				dntsObj.id=(int)dr[idField];
			}
			else
			{
				// A NULL ID becomes int.MinValue. Delete acts only on positive IDs, so such an
				// object is never deleted.
				dntsObj.id=int.MinValue;
			}

			if(!dr.IsNull(donationTypeIdField))
			{
				dntsObj.donationTypeId=(int)dr[donationTypeIdField];
			}
			else
			{
				dntsObj.donationTypeId=int.MinValue;
			}

			if(!dr.IsNull(donorIdField))
			{
				dntsObj.donorId=(int)dr[donorIdField];
			}
			else
			{
				dntsObj.donorId=int.MinValue;
			}

			if(!dr.IsNull(institutionIdField))
			{
				dntsObj.institutionId=(int)dr[institutionIdField];
			}
			else
			{
				dntsObj.institutionId=int.MinValue;
			}

			// false is also the NULL sentinel here, so a stored false and a NULL look the same in
			// the object.
			if(!dr.IsNull(isMonetaryField))
			{
				dntsObj.isMonetary=(bool)dr[isMonetaryField];
			}
			else
			{
				dntsObj.isMonetary=false;
			}

			if(!dr.IsNull(checkNumberField))
			{
				dntsObj.checkNumber=(string)dr[checkNumberField];
			}
			else
			{
				// An empty string stored in the column and a NULL both end up as String.Empty, so
				// the two cannot be told apart afterwards.
				dntsObj.checkNumber=String.Empty;
			}

			if(!dr.IsNull(checkDateField))
			{
				dntsObj.checkDate=(DateTime)dr[checkDateField];
			}
			else
			{
				// DateTime.MinValue marks a NULL date. The save paths compare against exactly this
				// value.
				dntsObj.checkDate=DateTime.MinValue;
			}

			if(!dr.IsNull(donationDateField))
			{
				dntsObj.donationDate=(DateTime)dr[donationDateField];
			}
			else
			{
				dntsObj.donationDate=DateTime.MinValue;
			}

			if(!dr.IsNull(acknowledgementDateField))
			{
				dntsObj.acknowledgementDate=(DateTime)dr[acknowledgementDateField];
			}
			else
			{
				dntsObj.acknowledgementDate=DateTime.MinValue;
			}

			if(!dr.IsNull(donationReferenceFKField))
			{
				dntsObj.donationReferenceFK=(int)dr[donationReferenceFKField];
			}
			else
			{
				dntsObj.donationReferenceFK=int.MinValue;
			}

			if(!dr.IsNull(donationDescriptionField))
			{
				dntsObj.donationDescription=(string)dr[donationDescriptionField];
			}
			else
			{
				dntsObj.donationDescription=String.Empty;
			}

			if(!dr.IsNull(generalPostFundField))
			{
				dntsObj.generalPostFund=(string)dr[generalPostFundField];
			}
			else
			{
				dntsObj.generalPostFund=String.Empty;
			}

			if(!dr.IsNull(fieldServiceReceiptField))
			{
				dntsObj.fieldServiceReceipt=(string)dr[fieldServiceReceiptField];
			}
			else
			{
				dntsObj.fieldServiceReceipt=String.Empty;
			}

			if(!dr.IsNull(designationField))
			{
				dntsObj.designation=(string)dr[designationField];
			}
			else
			{
				dntsObj.designation=String.Empty;
			}

			if(!dr.IsNull(post_Unit_ChapterField))
			{
				dntsObj.post_Unit_Chapter=(string)dr[post_Unit_ChapterField];
			}
			else
			{
				dntsObj.post_Unit_Chapter=String.Empty;
			}

			if(!dr.IsNull(inMemoryOfField))
			{
				dntsObj.inMemoryOf=(string)dr[inMemoryOfField];
			}
			else
			{
				dntsObj.inMemoryOf=String.Empty;
			}

			if(!dr.IsNull(salutationField))
			{
				dntsObj.salutation=(string)dr[salutationField];
			}
			else
			{
				dntsObj.salutation=String.Empty;
			}

			if(!dr.IsNull(cc1Field))
			{
				dntsObj.cc1=(string)dr[cc1Field];
			}
			else
			{
				dntsObj.cc1=String.Empty;
			}

			if(!dr.IsNull(cc2Field))
			{
				dntsObj.cc2=(string)dr[cc2Field];
			}
			else
			{
				dntsObj.cc2=String.Empty;
			}

			if(!dr.IsNull(cc3Field))
			{
				dntsObj.cc3=(string)dr[cc3Field];
			}
			else
			{
				dntsObj.cc3=String.Empty;
			}

			if(!dr.IsNull(cc4Field))
			{
				dntsObj.cc4=(string)dr[cc4Field];
			}
			else
			{
				dntsObj.cc4=String.Empty;
			}

			if(!dr.IsNull(cc5Field))
			{
				dntsObj.cc5=(string)dr[cc5Field];
			}
			else
			{
				dntsObj.cc5=String.Empty;
			}

			if(!dr.IsNull(familyContactField))
			{
				dntsObj.familyContact=(string)dr[familyContactField];
			}
			else
			{
				dntsObj.familyContact=String.Empty;
			}

			if(!dr.IsNull(versionField))
			{
				// A NULL version becomes int.MinValue, which is still passed to the procedures as
				// _Ver.
				dntsObj.version=(int)dr[versionField];
			}
			else
			{
				dntsObj.version=int.MinValue;
			}
		}
		#endregion

		#region SetDataSetInfo
		/// <summary>
		/// Sets the current data set information
		/// </summary>
		public void SetDataSetInfo(DataSet ds,string tableName,int tableRow)
		{
			// Stores the snapshot that Populate() and Update() index into. Update compares the
			// donation against this row as it was loaded, so replacing it changes which fields
			// count as changed or cleared.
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
		/// Inserts the data into the database (based on the stored procedure spI_VtkDonation) - 
		/// Assigns the 'ID' value to the Donation
		/// </summary>
		public int Insert()
		{
			Parameters.spI_VtkDonation spParam = new Parameters.spI_VtkDonation();

			// Transaction
			base.DoBeginTransaction();

			// Set the Connection to the current Transaction
			spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
			// The transaction and connection are read only after DoBeginTransaction, so the
			// procedure runs inside the transaction just opened; the commit or rollback below ends
			// it.
			spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

			// Set the parameters
			spParam._DonationTypeFK = dntsObj.donationTypeId;
			// Type, donor, institution, monetary flag and donation date are always passed, even
			// when they hold sentinels, unlike the guarded fields below.
			spParam._DonorFK = dntsObj.donorId;
			spParam._InstitutionFK = dntsObj.institutionId;
			spParam._IsMonetary = dntsObj.isMonetary;
			spParam._DonationDate = dntsObj.donationDate;

			// The version travels as _Ver together with the data.
			spParam._Ver=dntsObj.version;

			#region Set parameters where rules allow for null value
			// Each optional field is assigned only when it differs from its sentinel, and an
			// unassigned parameter keeps whatever it was constructed with. Example: a checkNumber
			// of String.Empty leaves _CheckNumber untouched, while "1042" is passed.
			if (dntsObj.checkNumber != String.Empty) spParam._CheckNumber = dntsObj.checkNumber;
			if (dntsObj.checkDate != DateTime.MinValue) spParam._CheckDate = dntsObj.checkDate;
			if (dntsObj.acknowledgementDate != DateTime.MinValue) spParam._AcknowledgementDate = dntsObj.acknowledgementDate;
			if (dntsObj.donationReferenceFK != int.MinValue) spParam._DonationReferenceFK = dntsObj.donationReferenceFK;
			if (dntsObj.donationDescription != String.Empty) spParam._DonationDescription = dntsObj.donationDescription;
			if (dntsObj.generalPostFund != String.Empty) spParam._GeneralPostFund = dntsObj.generalPostFund;
			if (dntsObj.fieldServiceReceipt != String.Empty) spParam._FieldServiceReceipt = dntsObj.fieldServiceReceipt;
			if (dntsObj.designation != String.Empty) spParam._Designation = dntsObj.designation;
			if (dntsObj.post_Unit_Chapter != String.Empty) spParam._Post_Unit_Chapter = dntsObj.post_Unit_Chapter;
			if (dntsObj.inMemoryOf != String.Empty) spParam._InMemoryOf = dntsObj.inMemoryOf;
			if (dntsObj.salutation != String.Empty) spParam._Salutation = dntsObj.salutation;
			if (dntsObj.cc1 != String.Empty) spParam._CC1 = dntsObj.cc1;
			if (dntsObj.cc2 != String.Empty) spParam._CC2 = dntsObj.cc2;
			if (dntsObj.cc3 != String.Empty) spParam._CC3 = dntsObj.cc3;
			if (dntsObj.cc4 != String.Empty) spParam._CC4 = dntsObj.cc4;
			if (dntsObj.cc5 != String.Empty) spParam._CC5 = dntsObj.cc5;
			if (dntsObj.familyContact != String.Empty) spParam._FamilyContact = dntsObj.familyContact;
		#endregion

			// Execute the Insert
			StoredProcedures.spI_VtkDonation spObj = new StoredProcedures.spI_VtkDonation();

			// Execute takes the parameters by ref, and output values such as _ID and _RETURN_VALUE
			// are read from spParam afterwards.
			if (spObj.Execute(ref spParam))
			{
				// The new key is copied only when both the return value and the output ID came
				// back; otherwise dntsObj.id keeps its earlier value.
				if(spParam._RETURN_VALUE != null && spParam._ID != null)
				{
					dntsObj.id=(int)spParam._ID;
				}

				// Commit happens after the ID is copied, on the success path only.
				base.DoCommitTransaction();
			}
			else
			{
				// Rollback comes before the error report, so the failed insert is undone whatever
				// ErrorHandler then does.
				base.DoRollbackTransaction();
				ErrorHandle.ErrorHandler("Donation", "Insert", spParam);
			}

			// Both objects are disposed once the transaction has ended, on either path.
			spParam.Dispose();
			spObj.Dispose();

			// This is the new key only when the assignment above ran; the caller stores it as the
			// donation's ID.
			return dntsObj.id;
		}
		#endregion

		#region Update
		/// <summary>
		/// Updates the data into the database (based on the stored procedures spU_VtkDonation)
		/// </summary>
		public void Update()
		{
			// The loaded row is the baseline for deciding which fields changed or were cleared, so
			// dsRec must have been set by GetIdData or SetDataSetInfo.
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
			// If the donation is unchanged or new, the branch below assigns nothing and the
			// procedure still runs with the parameters as constructed.
			Parameters.spU_VtkDonation spParam = new Parameters.spU_VtkDonation();
		
			// Set the parameters
			if (dntsObj.IsChanged && !dntsObj.IsNew)
			{
				// First check to see if setting to null
				if (IsSettingValueToNull(dr))
				{
					// When any field went from a stored value to its sentinel, the full record is
					// sent with _ConsiderNull true. The cleared fields stay unassigned, because
					// SetAllProperties skips sentinels.
					SetAllProperties(spParam, dr);
					spParam._ConsiderNull = true;
				}
				else
				{
					// Otherwise _ConsiderNull is false, and only the key, the required fields, the
					// version and the optional fields that differ from the row are sent.
					spParam._ConsiderNull = false;
					SetChangedProperties(spParam, dr);
				}
			}

			// Transaction
			base.DoBeginTransaction();

			// Set the Connection to the current Transaction
			spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
		
			// Execute the Update
			StoredProcedures.spU_VtkDonation spObj = new StoredProcedures.spU_VtkDonation();

			// Same transaction pattern as Insert: commit on success, or roll back and then report
			// the parameters.
			if (spObj.Execute(ref spParam))
			{
				base.DoCommitTransaction();
			}
			else
			{
				base.DoRollbackTransaction();
				ErrorHandle.ErrorHandler("Donation", "Update", spParam);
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
			// Returns true at the first field whose object value is its sentinel while the loaded
			// column is not NULL, meaning a value was cleared. Example: the row has CheckNumber
			// "1042" and the object holds String.Empty, so the checkNumber test returns true.
			if (dntsObj.donationTypeId == int.MinValue && !dr.IsNull(donationTypeIdField)) return true;
			if (dntsObj.donorId == int.MinValue && !dr.IsNull(donorIdField)) return true;
			if (dntsObj.institutionId == int.MinValue && !dr.IsNull(institutionIdField)) return true;
			// Because false is the sentinel, a non-NULL IsMonetary column with the object at false
			// always returns true here. This holds whether the row held true or false, and the
			// full record is then sent.
			if (dntsObj.isMonetary == false && !dr.IsNull(isMonetaryField)) return true;
			if (dntsObj.checkNumber == String.Empty && !dr.IsNull(checkNumberField)) return true;
			if (dntsObj.checkDate == DateTime.MinValue && !dr.IsNull(checkDateField)) return true;
			if (dntsObj.donationDate == DateTime.MinValue && !dr.IsNull(donationDateField)) return true;
			if (dntsObj.acknowledgementDate == DateTime.MinValue && !dr.IsNull(acknowledgementDateField)) return true;
			if (dntsObj.donationReferenceFK == int.MinValue && !dr.IsNull(donationReferenceFKField)) return true;
			if (dntsObj.donationDescription == String.Empty && !dr.IsNull(donationDescriptionField)) return true;
			if (dntsObj.generalPostFund == String.Empty) return true;
			if (dntsObj.fieldServiceReceipt == String.Empty && !dr.IsNull(fieldServiceReceiptField)) return true;
			if (dntsObj.designation == String.Empty && !dr.IsNull(designationField)) return true;
			if (dntsObj.post_Unit_Chapter == String.Empty && !dr.IsNull(post_Unit_ChapterField)) return true;
			if (dntsObj.inMemoryOf == String.Empty && !dr.IsNull(inMemoryOfField)) return true;
			if (dntsObj.salutation == String.Empty && !dr.IsNull(salutationField)) return true;
			if (dntsObj.cc1 == String.Empty && !dr.IsNull(cc1Field)) return true;
			if (dntsObj.cc2 == String.Empty && !dr.IsNull(cc2Field)) return true;
			if (dntsObj.cc3 == String.Empty && !dr.IsNull(cc3Field)) return true;
			if (dntsObj.cc4 == String.Empty && !dr.IsNull(cc4Field)) return true;
			if (dntsObj.cc5 == String.Empty && !dr.IsNull(cc5Field)) return true;
			if (dntsObj.familyContact == String.Empty && !dr.IsNull(familyContactField)) return true;
			if (dntsObj.version == int.MinValue && !dr.IsNull(versionField)) return true;

			// No field was cleared, so Update sends only the differences.
			return false;
		}

		/// <summary>
		/// Sets all properties for the update
		/// </summary>
		private void SetAllProperties(Parameters.spU_VtkDonation spParam,DataRow dr)
		{
			// Mirrors Insert's assignments with the key added. Optional fields holding sentinels
			// stay unassigned, which Update pairs with _ConsiderNull true.
			spParam._ID = dntsObj.id;
			spParam._DonationTypeFK = dntsObj.donationTypeId;
			spParam._DonorFK = dntsObj.donorId;
			spParam._InstitutionFK = dntsObj.institutionId;
			spParam._IsMonetary = dntsObj.isMonetary;
			spParam._DonationDate = dntsObj.donationDate;

			spParam._Ver=dntsObj.version;

			#region Set parameters where rules allow for null value
			if (dntsObj.checkNumber != String.Empty) spParam._CheckNumber = dntsObj.checkNumber;
			if (dntsObj.checkDate != DateTime.MinValue) spParam._CheckDate = dntsObj.checkDate;
			if (dntsObj.acknowledgementDate != DateTime.MinValue) spParam._AcknowledgementDate = dntsObj.acknowledgementDate;
			if (dntsObj.donationReferenceFK != int.MinValue) spParam._DonationReferenceFK = dntsObj.donationReferenceFK;
			if (dntsObj.donationDescription != String.Empty) spParam._DonationDescription = dntsObj.donationDescription;
			if (dntsObj.generalPostFund != String.Empty) spParam._GeneralPostFund = dntsObj.generalPostFund;
			if (dntsObj.fieldServiceReceipt != String.Empty) spParam._FieldServiceReceipt = dntsObj.fieldServiceReceipt;
			if (dntsObj.designation != String.Empty) spParam._Designation = dntsObj.designation;
			if (dntsObj.post_Unit_Chapter != String.Empty) spParam._Post_Unit_Chapter = dntsObj.post_Unit_Chapter;
			if (dntsObj.inMemoryOf != String.Empty) spParam._InMemoryOf = dntsObj.inMemoryOf;
			if (dntsObj.salutation != String.Empty) spParam._Salutation = dntsObj.salutation;
			if (dntsObj.cc1 != String.Empty) spParam._CC1 = dntsObj.cc1;
			if (dntsObj.cc2 != String.Empty) spParam._CC2 = dntsObj.cc2;
			if (dntsObj.cc3 != String.Empty) spParam._CC3 = dntsObj.cc3;
			if (dntsObj.cc4 != String.Empty) spParam._CC4 = dntsObj.cc4;
			if (dntsObj.cc5 != String.Empty) spParam._CC5 = dntsObj.cc5;
			if (dntsObj.familyContact != String.Empty) spParam._FamilyContact = dntsObj.familyContact;
		#endregion
		}

		/// <summary>
		/// Sets the Properties that are not the same for the update
		/// </summary>
		private void SetChangedProperties(Parameters.spU_VtkDonation spParam,DataRow dr)
		{
			// The key, the required fields and the version are sent unconditionally; each optional
			// field below is compared separately.
			spParam._ID = dntsObj.id;
			spParam._DonationTypeFK = dntsObj.donationTypeId;
			spParam._DonorFK = dntsObj.donorId;
			spParam._InstitutionFK = dntsObj.institutionId;
			spParam._IsMonetary = dntsObj.isMonetary;
			spParam._DonationDate = dntsObj.donationDate;

			spParam._Ver=dntsObj.version;

			// If the column is non-NULL, the field is sent only when it differs: with row "1042",
			// an object value of "1043" sends "1043" and "1042" sends nothing. If the column is
			// NULL, the field is sent when the object holds a real value rather than its sentinel.
			if (!dr.IsNull(checkNumberField))
			{
				if (dntsObj.checkNumber != ((string)dr[checkNumberField])) spParam._CheckNumber = dntsObj.checkNumber;
			}
			else
			{
				if (dntsObj.checkNumber != String.Empty) spParam._CheckNumber = dntsObj.checkNumber;
			}

			if (!dr.IsNull(checkDateField))
			{
				// DateTime inequality compares ticks exactly, so any difference in time of day
				// counts as a change.
				if (dntsObj.checkDate != ((DateTime)dr[checkDateField])) spParam._CheckDate = dntsObj.checkDate;
			}
			else
			{
				if (dntsObj.checkDate != DateTime.MinValue) spParam._CheckDate = dntsObj.checkDate;
			}

			if (!dr.IsNull(acknowledgementDateField))
			{
				if (dntsObj.acknowledgementDate != ((DateTime)dr[acknowledgementDateField])) spParam._AcknowledgementDate = dntsObj.acknowledgementDate;
			}
			else
			{
				if (dntsObj.acknowledgementDate != DateTime.MinValue) spParam._AcknowledgementDate = dntsObj.acknowledgementDate;
			}

			if (!dr.IsNull(donationReferenceFKField))
			{
				if (dntsObj.donationReferenceFK != ((int)dr[donationReferenceFKField])) spParam._DonationReferenceFK = dntsObj.donationReferenceFK;
			}
			else
			{
				if (dntsObj.donationReferenceFK != int.MinValue) spParam._DonationReferenceFK = dntsObj.donationReferenceFK;
			}

			if (!dr.IsNull(donationDescriptionField))
			{
				if (dntsObj.donationDescription != ((string)dr[donationDescriptionField])) spParam._DonationDescription = dntsObj.donationDescription;
			}
			else
			{
				if (dntsObj.donationDescription != String.Empty) spParam._DonationDescription = dntsObj.donationDescription;
			}

			// generalPostFund is sent whenever it is non-empty, without comparing it to the row.
			if (dntsObj.generalPostFund != String.Empty) spParam._GeneralPostFund = dntsObj.generalPostFund;

			if (!dr.IsNull(fieldServiceReceiptField))
			{
				if (dntsObj.fieldServiceReceipt != ((string)dr[fieldServiceReceiptField])) spParam._FieldServiceReceipt = dntsObj.fieldServiceReceipt;
			}
			else
			{
				if (dntsObj.fieldServiceReceipt != String.Empty) spParam._FieldServiceReceipt = dntsObj.fieldServiceReceipt;
			}

			if (!dr.IsNull(designationField))
			{
				if (dntsObj.designation != ((string)dr[designationField])) spParam._Designation = dntsObj.designation;
			}
			else
			{
				if (dntsObj.designation != String.Empty) spParam._Designation = dntsObj.designation;
			}

			if (!dr.IsNull(post_Unit_ChapterField))
			{
				if (dntsObj.post_Unit_Chapter != ((string)dr[post_Unit_ChapterField])) spParam._Post_Unit_Chapter = dntsObj.post_Unit_Chapter;
			}
			else
			{
				if (dntsObj.post_Unit_Chapter != String.Empty) spParam._Post_Unit_Chapter = dntsObj.post_Unit_Chapter;
			}

			if (!dr.IsNull(inMemoryOfField))
			{
				if (dntsObj.inMemoryOf != ((string)dr[inMemoryOfField])) spParam._InMemoryOf = dntsObj.inMemoryOf;
			}
			else
			{
				if (dntsObj.inMemoryOf != String.Empty) spParam._InMemoryOf = dntsObj.inMemoryOf;
			}

			if (!dr.IsNull(salutationField))
			{
				if (dntsObj.salutation != ((string)dr[salutationField])) spParam._Salutation = dntsObj.salutation;
			}
			else
			{
				if (dntsObj.salutation != String.Empty) spParam._Salutation = dntsObj.salutation;
			}

			if (!dr.IsNull(cc1Field))
			{
				if (dntsObj.cc1 != ((string)dr[cc1Field])) spParam._CC1 = dntsObj.cc1;
			}
			else
			{
				if (dntsObj.cc1 != String.Empty) spParam._CC1 = dntsObj.cc1;
			}

			if (!dr.IsNull(cc2Field))
			{
				if (dntsObj.cc2 != ((string)dr[cc2Field])) spParam._CC2 = dntsObj.cc2;
			}
			else
			{
				if (dntsObj.cc2 != String.Empty) spParam._CC2 = dntsObj.cc2;
			}

			if (!dr.IsNull(cc3Field))
			{
				if (dntsObj.cc3 != ((string)dr[cc3Field])) spParam._CC3 = dntsObj.cc3;
			}
			else
			{
				if (dntsObj.cc3 != String.Empty) spParam._CC3 = dntsObj.cc3;
			}

			if (!dr.IsNull(cc4Field))
			{
				if (dntsObj.cc4 != ((string)dr[cc4Field])) spParam._CC4 = dntsObj.cc4;
			}
			else
			{
				if (dntsObj.cc4 != String.Empty) spParam._CC4 = dntsObj.cc4;
			}

			if (!dr.IsNull(cc5Field))
			{
				if (dntsObj.cc5 != ((string)dr[cc5Field])) spParam._CC5 = dntsObj.cc5;
			}
			else
			{
				if (dntsObj.cc5 != String.Empty) spParam._CC5 = dntsObj.cc5;
			}

			if (!dr.IsNull(familyContactField))
			{
				if (dntsObj.familyContact != ((string)dr[familyContactField])) spParam._FamilyContact = dntsObj.familyContact;
			}
			else
			{
				if (dntsObj.familyContact != String.Empty) spParam._FamilyContact = dntsObj.familyContact;
			}
		}
		#endregion

		#region Delete
		/// <summary>
		/// Deletes the data in the database (based on the stored procedures spD_VtkDonation)
		/// </summary>
		public void Delete()
		{
			// Only positive IDs are deleted. An object whose ID is 0 or int.MinValue does nothing
			// and raises no error.
			if (dntsObj.id > 0)
			{

				Parameters.spD_VtkDonation spParam = new Parameters.spD_VtkDonation();

				// Transaction
				base.DoBeginTransaction();

				// Set the Connection to the current Transaction
				spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
				spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

				spParam._ID = dntsObj.id;
				// The version is sent with the key on delete as well.
				spParam._Ver = dntsObj.version;

				// Execute the Delete
				StoredProcedures.spD_VtkDonation spObj = new StoredProcedures.spD_VtkDonation();

				// Same pattern as the other saves: commit on success, or roll back and then
				// report.
				if (spObj.Execute(ref spParam))
				{
					base.DoCommitTransaction();
				}
				else
				{
					base.DoRollbackTransaction();
					ErrorHandle.ErrorHandler("Donation", "Delete", spParam);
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
			// The ID is an int, so the quoted value contains only digits and an optional minus
			// sign, e.g. WHERE ID = '-5'.
			return "SELECT * FROM " + tableName + " WHERE ID = '" + id + "'";
		}

		/// <summary>
		/// Check for the existance of the Donation by id
		/// </summary>
		public static bool DoesExist(int idValue)
		{
			// Delegates to the base existence check with this table and its ID column.
			return MsSqlDataSrv.DoesExist(idValue, tableName, idField);
		}
		#endregion
	}
	#endregion
}
