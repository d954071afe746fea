/*
 * Maps one row of the VtkVoluntaryNationalOfficials table to and from the NationalOfficialsBase
 * object held in vnoObj. GetIdData loads the row by id into a DataSet and records its table name
 * and row index through SetDataSetInfo. Populate then copies that row's columns into the object,
 * turning database NULLs into marker values: String.Empty, int.MinValue, DateTime.MinValue or
 * false. Insert, Update and Delete each run a stored procedure inside a transaction taken from the
 * shared appCon, commit on success, and roll back and call ErrorHandle on failure. Update needs
 * the DataSet recorded earlier, because it compares the object against the loaded row to choose
 * which parameters to send.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses
{
	///<summary>
	///
	/// Source File Name:   NationalOfficialsMsSqlSrv.cs
	///
	/// Description:        Class for NationalOfficialsMsSqlSrv
	///
	///---------------------------------------------------------------------------
	///</summary>
	public class NationalOfficialsMsSqlSrv : MsSqlDataSrv, IDataSrv 
	{
		/// <summary>
		/// Business object whose fields Populate writes and whose fields Insert, Update and Delete
		/// read; set once in the constructor.
		/// </summary>
		NationalOfficialsBase vnoObj;

		public NationalOfficialsMsSqlSrv(NationalOfficialsBase vnoObj)
		{
			Initialize(vnoObj);
		}

		private void Initialize(NationalOfficialsBase vnoObj)
		{
			this.vnoObj = vnoObj;
			// appCon supplies the connection string for GetIdData and the transaction and
			// connection for the stored-procedure calls.
			appCon = vnoObj.AppCon;
			databaseTableName = NationalOfficialsMsSqlSrv.tableName;	//Override EntityBase default tableName by the instance tableName.		
		}

		public void GetIdData()
		{    
		
			Clean();	// Clean up any previous data before retrieving data.
			
			string _databaseTable = NationalOfficialsMsSqlSrv.tableName;
			// The adapter is built from the id SELECT and the connection string, so Fill manages
			// its own connection rather than using the appCon transaction.
			System.Data.SqlClient.SqlDataAdapter sqlDA = new System.Data.SqlClient.SqlDataAdapter(
				GetIdSelectString(vnoObj.ID), appCon.ConnectString
				);

			DataSet ds = new DataSet();
			// The DataTable is given the name _databaseTable, which SetDataSetInfo stores so that
			// Populate() and Update can find it by name later.
			sqlDA.Fill(ds, _databaseTable);
			sqlDA.Dispose();
			// Exactly one row is accepted. Zero rows, as for an unknown id, throw, so a successful
			// call always records row index 0.
			if( ds.Tables[0].Rows.Count == 1)
				SetDataSetInfo(ds, _databaseTable, 0);
			else
				throw new Exception("Cannot create NationalOfficials instance. Invalid ID: " + vnoObj.ID);
		}

		public void Populate()
		{
			// Reads the location that SetDataSetInfo stored, so GetIdData or an explicit
			// SetDataSetInfo call must come first.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		/// <summary>
		/// Each column is tested for DBNull before the cast, because casting DBNull.Value to int,
		/// string, DateTime or bool throws. NULL becomes the type's marker value.
		/// IsSettingValueToNull, Insert and the update helpers treat the same markers as "no
		/// value". Example: a NULL Telephone column leaves telephone as String.Empty, so a later
		/// Insert does not send _Telephone.
		/// </summary>
		public void Populate(DataRow dr)
		{    
		
			// convert DB NULL to Business Object's defined NULL to keep consistency.
			if (! dr.IsNull(idField) )
				vnoObj.id = (int)dr[idField];
			else
				vnoObj.id = int.MinValue;
			
			if (! dr.IsNull(lastNameField) )
				vnoObj.lastName = (string)dr[lastNameField];
			else
				vnoObj.lastName = String.Empty;
			
			if (! dr.IsNull(firstNameField) )
				vnoObj.firstName = (string)dr[firstNameField];
			else
				vnoObj.firstName = String.Empty;
			
			if (! dr.IsNull(middleNameField) )
				vnoObj.middleName = (string)dr[middleNameField];
			else
				vnoObj.middleName = String.Empty;
			
			if (! dr.IsNull(namePrefixField) )
				vnoObj.namePrefix = (string)dr[namePrefixField];
			else
				vnoObj.namePrefix = String.Empty;
			
			if (! dr.IsNull(nameSuffixField) )
				vnoObj.nameSuffix = (string)dr[nameSuffixField];
			else
				vnoObj.nameSuffix = String.Empty;
			
			// The three display and report name columns are read here, but Insert and the update
			// helpers never send them back.
			if (! dr.IsNull(lowerCaseNameForDisplayField) )
				vnoObj.lowerCaseNameForDisplay = (string)dr[lowerCaseNameForDisplayField];
			else
				vnoObj.lowerCaseNameForDisplay = String.Empty;
			
			if (! dr.IsNull(uppercaseNameForDisplayField) )
				vnoObj.uppercaseNameForDisplay = (string)dr[uppercaseNameForDisplayField];
			else
				vnoObj.uppercaseNameForDisplay = String.Empty;
			
			if (! dr.IsNull(fullNameForReportsField) )
				vnoObj.fullNameForReports = (string)dr[fullNameForReportsField];
			else
				vnoObj.fullNameForReports = String.Empty;
			
			if (! dr.IsNull(titleField) )
				vnoObj.title = (string)dr[titleField];
			else
				vnoObj.title = String.Empty;
			
			if (! dr.IsNull(organizationIdField) )
				vnoObj.organizationId = (int)dr[organizationIdField];
			else
				vnoObj.organizationId = int.MinValue;
			
			if (! dr.IsNull(streetAddress1Field) )
				vnoObj.streetAddress1 = (string)dr[streetAddress1Field];
			else
				vnoObj.streetAddress1 = String.Empty;
			
			if (! dr.IsNull(cityField) )
				vnoObj.city = (string)dr[cityField];
			else
				vnoObj.city = String.Empty;
			
			if (! dr.IsNull(stateIdField) )
				vnoObj.stateId = (int)dr[stateIdField];
			else
				vnoObj.stateId = int.MinValue;
			
			if (! dr.IsNull(zipField) )
				vnoObj.zip = (string)dr[zipField];
			else
				vnoObj.zip = String.Empty;
			
			if (! dr.IsNull(telephoneField) )
				vnoObj.telephone = (string)dr[telephoneField];
			else
				vnoObj.telephone = String.Empty;
			
			if (! dr.IsNull(dateAppointedField) )
				vnoObj.dateAppointed = (DateTime)dr[dateAppointedField];
			else
				vnoObj.dateAppointed = DateTime.MinValue;
			
			if (! dr.IsNull(isNationalCertifyingOfficialField) )
				vnoObj.isNationalCertifyingOfficial = (bool)dr[isNationalCertifyingOfficialField];
			else
				vnoObj.isNationalCertifyingOfficial = false;
			
			// The version read here is sent back as _Ver by Insert, Update and Delete.
			if (! dr.IsNull(versionField) )
				vnoObj.version = (int)dr[versionField];
			else
				vnoObj.version = int.MinValue;
			
			if (! dr.IsNull(nationalRepORNationalDepField) )
				vnoObj.nationalRepORNationalDep = (string)dr[nationalRepORNationalDepField];
			else
				vnoObj.nationalRepORNationalDep = String.Empty;
		}

		/// <summary>
		/// Records where the current row lives; Populate() and Update read these three values. A
		/// caller that already holds a DataSet can point the object at any row index.
		/// </summary>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow) 
		{
			dsRec = ds;
			dsRecTableName = tableName;
			dsRecTableRow = tableRow;
		}

		public override void Dispose() 
		{
			Clean();	// Clean up any previous data before retrieving data.
		}

		/// <summary>
		/// Returns vnoObj.id. It is overwritten only when the procedure succeeds and both
		/// _RETURN_VALUE and _Id are non-null; otherwise the earlier id is returned.
		/// </summary>
		public int Insert()
		{  
		
			Parameters.spI_VtkVoluntaryNationalOfficials spParam = new Parameters.spI_VtkVoluntaryNationalOfficials();

			// The transaction must be started before appCon.Transaction and TransactionConnection
			// are read, because both are copied into the parameter object so that the procedure
			// runs inside that transaction.
			DoBeginTransaction();
			spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
			spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;

			//required properties                 
			spParam._LastName = (string)vnoObj.lastName;
			
			// Required fields are copied without filtering the markers, so an unset organizationId
			// reaches the procedure as int.MinValue.
			spParam._OrganizationFK = (int)vnoObj.organizationId;
			
			spParam._StreetAddress1 = (string)vnoObj.streetAddress1;
			
			spParam._City = (string)vnoObj.city;
			
			spParam._StateFK = (int)vnoObj.stateId;
			
			spParam._Zip = (string)vnoObj.zip;
			
			spParam._IsNationalCertifyingOfficial = (bool)vnoObj.isNationalCertifyingOfficial;
			
			spParam._Ver = (int)vnoObj.version;
            
			//optional properties- send the value if it is given, if not, don't send the parameters and DB defaults are used.			
			if( vnoObj.firstName != String.Empty)
			{
				spParam._FirstName = (string)vnoObj.firstName;
			}
			
			if( vnoObj.middleName != String.Empty)
			{
				spParam._MiddleName = (string)vnoObj.middleName;
			}
			
			if( vnoObj.namePrefix != String.Empty)
			{
				spParam._NamePrefix = (string)vnoObj.namePrefix;
			}
			
			if( vnoObj.nameSuffix != String.Empty)
			{
				spParam._NameSuffix = (string)vnoObj.nameSuffix;
			}
			
			if( vnoObj.title != String.Empty)
			{
				spParam._Title = (string)vnoObj.title;
			}
			
			if( vnoObj.telephone != String.Empty)
			{
				spParam._Telephone = (string)vnoObj.telephone;
			}
			
			// DateTime.MinValue is the "not given" marker for the date, matching what Populate
			// stores for a NULL column.
			if( vnoObj.dateAppointed != DateTime.MinValue)
			{
				spParam._DateAppointed = (DateTime)vnoObj.dateAppointed;
			}
			
			if( vnoObj.nationalRepORNationalDep != String.Empty)
			{
				spParam._NationalRepORNationalDep = (string)vnoObj.nationalRepORNationalDep;
			}
			

            StoredProcedures.spI_VtkVoluntaryNationalOfficials sp = new StoredProcedures.spI_VtkVoluntaryNationalOfficials();
            if (sp.Execute(ref spParam))
            {
                // The new id is copied only when both output values came back non-null.
                if (spParam._RETURN_VALUE != null && spParam._Id != null)
                    vnoObj.id = (int)spParam._Id;
                DoCommitTransaction();
            }
            else
            {
                DoRollbackTransaction();
                ErrorHandle.ErrorHandler("NationalOfficials", "Insert", spParam);
            }
			
			spParam.Dispose();
			sp.Dispose();             
			return vnoObj.id;
		}

		/// <summary>
		/// Reads the originally loaded row, so the DataSet recorded by GetIdData or SetDataSetInfo
		/// must still be present. Parameters are filled only for an object that is changed and not
		/// new. The transaction is started after the parameters are prepared.
		/// </summary>
		public void Update()
		{
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
			Parameters.spU_VtkVoluntaryNationalOfficials spParam = new Parameters.spU_VtkVoluntaryNationalOfficials();
			if( vnoObj.IsChanged && !vnoObj.IsNew )
			{                           
				// Chooses between two ways of filling the parameters. Example: the row holds Title
				// "Dr" and the object's title is now String.Empty, so this returns true.
				// SetAllProperties then leaves _Title unset, and _ConsiderNull is true. With no
				// field cleared, only the changed fields are sent and _ConsiderNull is false.
				if (IsSettingValueToNull(dr))
				{
					SetAllProperties(spParam,dr);
					spParam._ConsiderNull = true ;  
				}
				else
				{
					spParam._ConsiderNull = false ;  
					SetChangedProperties(spParam,dr);
				}
			}
				
			DoBeginTransaction();
			spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
			spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;
			StoredProcedures.spU_VtkVoluntaryNationalOfficials sp = new StoredProcedures.spU_VtkVoluntaryNationalOfficials();
            if (sp.Execute(ref spParam))
            {
                DoCommitTransaction();
            }
            else
            {
                DoRollbackTransaction();
                ErrorHandle.ErrorHandler("NationalOfficials", "Update", spParam);
            }
			spParam.Dispose();
			sp.Dispose(); 
		}
		/// <summary>
		/// Returns true at the first field whose object value is its marker while the loaded column
		/// is not NULL, that is, a value that was present and has been cleared. It returns false
		/// only when no field matches. The three display and report name columns are not checked.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
			
		{
			
			if(vnoObj.lastName == string.Empty && !dr.IsNull(lastNameField) )
				return true ;
			
			
			if(vnoObj.firstName == string.Empty && !dr.IsNull(firstNameField) )
				return true ;
			
			
			if(vnoObj.middleName == string.Empty && !dr.IsNull(middleNameField) )
				return true ;
			
			
			if(vnoObj.namePrefix == string.Empty && !dr.IsNull(namePrefixField) )
				return true ;
			
			
			if(vnoObj.nameSuffix == string.Empty && !dr.IsNull(nameSuffixField) )
				return true ;
			
			
			if(vnoObj.title == string.Empty && !dr.IsNull(titleField) )
				return true ;
			
			
			if(vnoObj.organizationId == int.MinValue && !dr.IsNull(organizationIdField) )
				return true ;
			
			
			if(vnoObj.streetAddress1 == string.Empty && !dr.IsNull(streetAddress1Field) )
				return true ;
			
			
			if(vnoObj.city == string.Empty && !dr.IsNull(cityField) )
				return true ;
			
			
			if(vnoObj.stateId == int.MinValue && !dr.IsNull(stateIdField) )
				return true ;
			
			
			if(vnoObj.zip == string.Empty && !dr.IsNull(zipField) )
				return true ;
			
			
			if(vnoObj.telephone == string.Empty && !dr.IsNull(telephoneField) )
				return true ;
			
			
			if(vnoObj.dateAppointed == System.DateTime.MinValue && !dr.IsNull(dateAppointedField) )
				return true ;
			
			
			// For the flag, false is both a real value and the marker, so any non-NULL stored
			// value, including a stored false, makes this return true whenever the object holds
			// false.
			if(vnoObj.isNationalCertifyingOfficial == false && !dr.IsNull(isNationalCertifyingOfficialField) )
				return true ;
			
			
			if(vnoObj.version == int.MinValue && !dr.IsNull(versionField) )
				return true ;
			
			
			if(vnoObj.nationalRepORNationalDep == string.Empty && !dr.IsNull(nationalRepORNationalDepField) )
				return true ;
			
			return false;
		}
		
		/// <summary>
		/// Always sends the id and the required fields. Optional fields are sent only when they
		/// hold a non-marker value, so cleared fields stay unset. The caller pairs this with
		/// _ConsiderNull = true.
		/// </summary>
		private void SetAllProperties(Parameters.spU_VtkVoluntaryNationalOfficials spParam, DataRow dr)
		{                             
			spParam._Id = (int)vnoObj.id;
			
			spParam._LastName = (string)vnoObj.lastName;
			
			spParam._OrganizationFK = (int)vnoObj.organizationId;
			
			spParam._StreetAddress1 = (string)vnoObj.streetAddress1;
			
			spParam._City = (string)vnoObj.city;
			
			spParam._StateFK = (int)vnoObj.stateId;
			
			spParam._Zip = (string)vnoObj.zip;
			
			spParam._IsNationalCertifyingOfficial = (bool)vnoObj.isNationalCertifyingOfficial;
			
			spParam._Ver = (int)vnoObj.version;
            
			if( vnoObj.firstName != String.Empty)
			{
				spParam._FirstName = (string)vnoObj.firstName;
			}
			
			if( vnoObj.middleName != String.Empty)
			{
				spParam._MiddleName = (string)vnoObj.middleName;
			}
			
			if( vnoObj.namePrefix != String.Empty)
			{
				spParam._NamePrefix = (string)vnoObj.namePrefix;
			}
			
			if( vnoObj.nameSuffix != String.Empty)
			{
				spParam._NameSuffix = (string)vnoObj.nameSuffix;
			}
			
			if( vnoObj.title != String.Empty)
			{
				spParam._Title = (string)vnoObj.title;
			}
			
			if( vnoObj.telephone != String.Empty)
			{
				spParam._Telephone = (string)vnoObj.telephone;
			}
			
			if( vnoObj.dateAppointed != System.DateTime.MinValue)
			{
				spParam._DateAppointed = (DateTime)vnoObj.dateAppointed;
			}
			
			if( vnoObj.nationalRepORNationalDep != String.Empty)
			{
				spParam._NationalRepORNationalDep = (string)vnoObj.nationalRepORNationalDep;
			}
			
		}

		/// <summary>
		/// Always sends the id and the required fields. Each optional field is compared with the
		/// loaded row. When the column is NULL, the field is sent if the object holds a non-marker
		/// value. Otherwise it is sent if the value differs. Example: the row's FirstName is "Ann";
		/// an object value of "Ann" is not sent, while "Anna" is.
		/// </summary>
		private void SetChangedProperties(Parameters.spU_VtkVoluntaryNationalOfficials spParam, DataRow dr)
		{                            
			spParam._Id = (int)vnoObj.id;                        
			spParam._LastName = (string)vnoObj.lastName;                        
			spParam._OrganizationFK = (int)vnoObj.organizationId;                        
			spParam._StreetAddress1 = (string)vnoObj.streetAddress1;                        
			spParam._City = (string)vnoObj.city;                        
			spParam._StateFK = (int)vnoObj.stateId;                        
			spParam._Zip = (string)vnoObj.zip;                        
			spParam._IsNationalCertifyingOfficial = (bool)vnoObj.isNationalCertifyingOfficial;                        
			spParam._Ver = (int)vnoObj.version;                                 
			if(!dr.IsNull(firstNameField))
			{
				if(vnoObj.firstName != (string)dr[firstNameField])
					spParam._FirstName = (string)vnoObj.firstName;                                             
			}
			else
			{
				if(vnoObj.firstName != String.Empty)
					spParam._FirstName = (string)vnoObj.firstName;
			}					
			if(!dr.IsNull(middleNameField))
			{
				if(vnoObj.middleName != (string)dr[middleNameField])
					spParam._MiddleName = (string)vnoObj.middleName;                                             
			}
			else
			{
				if(vnoObj.middleName != String.Empty)
					spParam._MiddleName = (string)vnoObj.middleName;
			}					
			if(!dr.IsNull(namePrefixField))
			{
				if(vnoObj.namePrefix != (string)dr[namePrefixField])
					spParam._NamePrefix = (string)vnoObj.namePrefix;                                             
			}
			else
			{
				if(vnoObj.namePrefix != String.Empty)
					spParam._NamePrefix = (string)vnoObj.namePrefix;
			}					
			if(!dr.IsNull(nameSuffixField))
			{
				if(vnoObj.nameSuffix != (string)dr[nameSuffixField])
					spParam._NameSuffix = (string)vnoObj.nameSuffix;                                             
			}
			else
			{
				if(vnoObj.nameSuffix != String.Empty)
					spParam._NameSuffix = (string)vnoObj.nameSuffix;
			}					
			if(!dr.IsNull(titleField))
			{
				if(vnoObj.title != (string)dr[titleField])
					spParam._Title = (string)vnoObj.title;                                             
			}
			else
			{
				if(vnoObj.title != String.Empty)
					spParam._Title = (string)vnoObj.title;
			}					
			if(!dr.IsNull(telephoneField))
			{
				if(vnoObj.telephone != (string)dr[telephoneField])
					spParam._Telephone = (string)vnoObj.telephone;                                             
			}
			else
			{
				if(vnoObj.telephone != String.Empty)
					spParam._Telephone = (string)vnoObj.telephone;
			}					
			if(!dr.IsNull(dateAppointedField))
			{
				// DateTime values are compared by value, so a change to the time part alone still
				// counts as a difference.
				if(vnoObj.dateAppointed != (DateTime)dr[dateAppointedField])
					spParam._DateAppointed = (DateTime)vnoObj.dateAppointed;                                             
			}
			else
			{
				if(vnoObj.dateAppointed != DateTime.MinValue)
					spParam._DateAppointed = (DateTime)vnoObj.dateAppointed;
			}					
			if(!dr.IsNull(nationalRepORNationalDepField))
			{
				if(vnoObj.nationalRepORNationalDep != (string)dr[nationalRepORNationalDepField])
					spParam._NationalRepORNationalDep = (string)vnoObj.nationalRepORNationalDep;                                             
			}
			else
			{
				if(vnoObj.nationalRepORNationalDep != String.Empty)
					spParam._NationalRepORNationalDep = (string)vnoObj.nationalRepORNationalDep;
			}					
		}

		/// <summary>
		/// Runs only for a positive id. An id of 0, a negative id or the int.MinValue marker does
		/// nothing, and no transaction is begun.
		/// </summary>
		public void Delete()
		{
			
			if( vnoObj.id > 0 ) 
			{
				Parameters.spD_VtkVoluntaryNationalOfficials spParam = new Parameters.spD_VtkVoluntaryNationalOfficials();
				DoBeginTransaction();
				spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
				spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;

				spParam._Id = (int)vnoObj.id;
               
				// The stored version is sent along with the id.
				spParam._Ver = (int)vnoObj.version;
                
				StoredProcedures.spD_VtkVoluntaryNationalOfficials sp = new StoredProcedures.spD_VtkVoluntaryNationalOfficials();
                if (sp.Execute(ref spParam))
                {
                    DoCommitTransaction();
                }
                else
                {
                    DoRollbackTransaction();
                    ErrorHandle.ErrorHandler("NationalOfficials", "Delete", spParam);
                }
				spParam.Dispose();
				sp.Dispose();
			}
		}          

		public static string GetIdSelectString (int id) 
		{

			// The integer id is written as a quoted literal. Example: id 42 gives "SELECT * FROM
			// VtkVoluntaryNationalOfficials WHERE Id = '42'".
			return "SELECT * FROM " + NationalOfficialsMsSqlSrv.tableName + " WHERE Id = '" + id + "'";
			
		}//end GetIdSelectString

		public static bool DoesExist (int idValue)
		{

			// Delegates to the shared MsSqlDataSrv check, passing this class's table name and id
			// column.
			return MsSqlDataSrv.DoesExist(idValue, tableName, idField);

		}//end DoesExist
		
		//Table name
		public static string tableName = "VtkVoluntaryNationalOfficials";

		
		//DataRow names
		public const string idField = "Id";
		/// <summary>
		/// These names index DataRow columns in Populate, IsSettingValueToNull and
		/// SetChangedProperties, so each must exactly match a column of the table.
		/// </summary>
		public const string lastNameField = "LastName";
		public const string firstNameField = "FirstName";
		public const string middleNameField = "MiddleName";
		public const string namePrefixField = "NamePrefix";
		public const string nameSuffixField = "NameSuffix";
		public const string lowerCaseNameForDisplayField = "LowerCaseNameForDisplay";
		public const string uppercaseNameForDisplayField = "UppercaseNameForDisplay";
		public const string fullNameForReportsField = "FullNameForReports";
		public const string titleField = "Title";
		/// <summary>
		/// Several column names differ from the object's field names: organizationId maps to
		/// OrganizationFK, stateId to StateFK and version to Ver.
		/// </summary>
		public const string organizationIdField = "OrganizationFK";
		public const string streetAddress1Field = "StreetAddress1";
		public const string cityField = "City";
		public const string stateIdField = "StateFK";
		public const string zipField = "Zip";
		public const string telephoneField = "Telephone";
		public const string dateAppointedField = "DateAppointed";
		public const string isNationalCertifyingOfficialField = "IsNationalCertifyingOfficial";
		public const string versionField = "Ver";
		public const string nationalRepORNationalDepField = "NationalRepORNationalDep";
		
	}//End of class
}//End of namespace
