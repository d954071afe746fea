/*
 * Maps one row of the VtkVoluntaryStationParameters table, keyed by InstitutionFK, onto a
 * StationParametersBase object and writes changes back through stored procedures. GetIdData reads
 * the row into a DataSet and records which table and row to use. Populate copies that row into
 * spObj and turns each NULL into a marker value: int.MinValue, decimal.MinValue, String.Empty or
 * false. Insert, Update and Delete each begin a transaction through the base class, fill a
 * parameter object from spObj, run the matching procedure, and then commit, or roll back and call
 * ErrorHandle. Update compares spObj with the recorded row, so GetIdData or SetDataSetInfo must
 * run before it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;
using Welneria.Vtk.Kernel.Common;

//-----------------------------------------------------------------
namespace Welneria.Vtk.DataClasses //-------------------
{
    /// <summary>
    /// Summary description for StationParametersMsSqlSrv.
    /// </summary>
    public class StationParametersMsSqlSrv : Welneria.Vtk.Kernel.Common.MsSqlDataSrv, Welneria.Vtk.Kernel.Common.IDataSrv
    {
        /// <summary>
        /// Static rather than const. Initialize copies it into the base databaseTableName, and the
        /// static GetIdSelectString and DoesExist read it without an instance.
        /// </summary>
        public static  string tableName = "VtkVoluntaryStationParameters";

        /// <summary>
        /// Populate, IsSettingValueToNull and SetChangedProperties index DataRow columns by these
        /// names, so each must match a column name returned by SELECT * exactly. idField is the key
        /// column and is also passed to the base DoesExist.
        /// </summary>
        public const string idField = "InstitutionFK";
        public const string introductoryTextField = "IntroductoryText";
        public const string isRequireAlternateLanguageField = "IsRequireAlternateLanguage";
        public const string defaultLanguageIdField = "DefaultLanguageFK";
        public const string alternateLanguageIdField = "AlternateLanguageFK";
        public const string numberOfMealsField = "NumberOfMeals";
        public const string mealAuthorizationField = "MealAuthorization";
        public const string isSaturdayMealField = "IsSaturdayMeal";
        public const string isSundayMealField = "IsSundayMeal";
        public const string isHolidayMealField = "IsHolidayMeal";
        public const string mealPriceField = "MealPrice";
        public const string durationForMeal1Field = "DurationForMeal1";
        public const string cutOffTimeForMeal1Field = "CutOffTimeForMeal1";
        public const string durationForMeal2Field = "DurationForMeal2";
        public const string cutOffTimeForMeal2Field = "CutOffTimeForMeal2";
        public const string voluntarySignatureLineField = "VoluntarySignatureLine";
        public const string directorSignatureLineField = "DirectorSignatureLine";
        public const string valueAmountField = "ValueAmount";
        public const string isVALetterHeadField = "isVALetterHead";
        /// <summary>
        /// Read into spObj.version by Populate and sent as _Ver by Insert, Update and Delete
        /// alongside the key.
        /// </summary>
        public const string versionField = "Ver";

        /// <summary>
        /// The business object that every method reads from and writes to. Populate and Insert
        /// assign its fields directly.
        /// </summary>
        private StationParametersBase spObj = null;

        public StationParametersMsSqlSrv(StationParametersBase spObj)
        {
            // All setup happens in Initialize. A null spObj fails there at spObj.AppCon.
            Initialize(spObj);
        }

        private void Initialize(StationParametersBase spObj)
        {
            this.spObj = spObj;
            // appCon supplies the connection string for GetIdData and the transaction and
            // connection for each write.
            this.appCon = spObj.AppCon;
            databaseTableName = tableName;
        }

        //...........

        public void GetIdData()
        {
            // Runs the same base Clean step that Dispose uses, before any new data is loaded.
            base.Clean();

            string gitdTableName = tableName;
            // The adapter is built from a connection string, so Fill uses its own connection
            // rather than the transaction connection. The query comes from GetIdSelectString,
            // filtered on spObj.ID.
            SqlDataAdapter adap = new SqlDataAdapter(GetIdSelectString(spObj.ID), appCon.ConnectString);
            DataSet ds = new DataSet();
            // Fill names the DataTable after tableName. SetDataSetInfo records that name, and
            // Populate and Update later look the table up by it.
            adap.Fill(ds, gitdTableName);
            adap.Dispose();

            // Exactly one row is required. No row for the ID, or more than one, ends in the
            // exception below.
            if (ds.Tables[0].Rows.Count == 1)
            {
                // Only records the DataSet, table name and row 0. Nothing is copied into spObj
                // here; a later Populate() call reads this recorded row.
                SetDataSetInfo(ds, gitdTableName, 0);
            }
            else
                throw new Exception("Cannot create StationParameters instance. Invalid ID: " + spObj.ID);
        }

        //...............

        /// <summary>
        /// Use when you want to populate StationParametersMsSqlSrv data using internal Data Set 
        /// values.  User must know specific details regarding dataset info and population.
        /// </summary>
        public void Populate()
        {
            // Reads the row chosen by SetDataSetInfo, either directly or through GetIdData, so one
            // of them must run first.
            Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
        }
        //------------------
        public void Populate(DataRow dr)
        {
            // Every column follows the same rule: a non-NULL value is unboxed straight into spObj,
            // and NULL becomes the type's marker. The markers are int.MinValue for int,
            // decimal.MinValue for decimal, String.Empty for string and false for bool. Because
            // these are direct unboxing casts, a column whose stored type differs (for example a
            // smallint read as int) throws InvalidCastException.
            if (!dr.IsNull(idField))
                spObj.id = (int)dr[idField];
            else
                spObj.id = int.MinValue;

            if (!dr.IsNull(introductoryTextField))
                spObj.introductoryText = (string)dr[introductoryTextField];
            else
                spObj.introductoryText = String.Empty;

            if (!dr.IsNull(isRequireAlternateLanguageField))
                spObj.isRequireAlternateLanguage = (bool)dr[isRequireAlternateLanguageField];
            else
                spObj.isRequireAlternateLanguage = false;

            if (!dr.IsNull(defaultLanguageIdField))
                spObj.defaultLanguageId = (int)dr[defaultLanguageIdField];
            else
                spObj.defaultLanguageId = int.MinValue;

            if (!dr.IsNull(alternateLanguageIdField))
                spObj.alternateLanguageId = (int)dr[alternateLanguageIdField];
            else
                spObj.alternateLanguageId = int.MinValue;

            if (!dr.IsNull(numberOfMealsField))
                spObj.numberOfMeals = (int)dr[numberOfMealsField];
            else
                spObj.numberOfMeals = int.MinValue;

            if (!dr.IsNull(mealAuthorizationField))
                spObj.mealAuthorization = (string)dr[mealAuthorizationField];
            else
                spObj.mealAuthorization = String.Empty;

            if (!dr.IsNull(isSaturdayMealField))
                spObj.isSaturdayMeal = (bool)dr[isSaturdayMealField];
            else
                spObj.isSaturdayMeal = false;

            if (!dr.IsNull(isSundayMealField))
                spObj.isSundayMeal = (bool)dr[isSundayMealField];
            else
                spObj.isSundayMeal = false;

            if (!dr.IsNull(isHolidayMealField))
                spObj.isHolidayMeal = (bool)dr[isHolidayMealField];
            else
                spObj.isHolidayMeal = false;

            // A NULL MealPrice becomes decimal.MinValue. Insert, IsSettingValueToNull and both
            // Update helpers treat that value as "no price".
            if (!dr.IsNull(mealPriceField))
                spObj.mealPrice = (decimal)dr[mealPriceField];
            else
                spObj.mealPrice = decimal.MinValue;

            if (!dr.IsNull(durationForMeal1Field))
                spObj.durationForMeal1 = (int)dr[durationForMeal1Field];
            else
                spObj.durationForMeal1 = int.MinValue;

            if (!dr.IsNull(cutOffTimeForMeal1Field))
                spObj.cutOffTimeForMeal1 = (string)dr[cutOffTimeForMeal1Field];
            else
                spObj.cutOffTimeForMeal1 = String.Empty;

            if (!dr.IsNull(durationForMeal2Field))
                spObj.durationForMeal2 = (int)dr[durationForMeal2Field];
            else
                spObj.durationForMeal2 = int.MinValue;

            if (!dr.IsNull(cutOffTimeForMeal2Field))
                spObj.cutOffTimeForMeal2 = (string)dr[cutOffTimeForMeal2Field];
            else
                spObj.cutOffTimeForMeal2 = String.Empty;

            if (!dr.IsNull(voluntarySignatureLineField))
                spObj.voluntarySignatureLine = (string)dr[voluntarySignatureLineField];
            else
                spObj.voluntarySignatureLine = String.Empty;

            if (!dr.IsNull(directorSignatureLineField))
                spObj.directorSignatureLine = (string)dr[directorSignatureLineField];
            else
                spObj.directorSignatureLine = String.Empty;

            if (!dr.IsNull(valueAmountField))
                spObj.valueAmount = (decimal)dr[valueAmountField];
            else
                spObj.valueAmount = decimal.MinValue;

            if (!dr.IsNull(isVALetterHeadField))
                spObj.isVALetterHead = (bool)dr[isVALetterHeadField];
            else
                spObj.isVALetterHead = false;

            // A NULL Ver becomes int.MinValue, and IsSettingValueToNull checks it like the other
            // fields.
            if (!dr.IsNull(versionField))
                spObj.version = (int)dr[versionField];
            else
                spObj.version = int.MinValue;
        }

        //...............

        public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
        {
            // Lets a caller point this object at a row of a DataSet it has already filled, for
            // example one row of a multi-row result, instead of calling GetIdData. Populate() and
            // Update both read the row recorded here.
            dsRec = ds;
            dsRecTableName = tableName;
            dsRecTableRow = tableRow;
        }

        //...............

        /// <summary>
        /// Releases resources and disconnects from useage
        /// </summary>
        public override void Dispose()
        {
            // Performs only the base Clean step. It does not dispose spObj.
            base.Clean();
        }

        //.........................................................
        //  INSERT METHODS
        //.........................................................

        public int Insert()
        {
            // the data row to insert
            Parameters.spI_VtkVoluntaryStationParameters spParam = new Parameters.spI_VtkVoluntaryStationParameters();

            //# transaction ------------------------------------
            //# Begin Transaction
            base.DoBeginTransaction();
            // Transaction and connection are read from appCon only after DoBeginTransaction, so
            // the procedure runs inside the transaction just begun.
            spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
            // Key and version are copied as they are, with no marker check.
            spParam._InstitutionFK = spObj.id;
            spParam._Ver = spObj.version;

            // For optional columns, a marker value in spObj leaves the matching parameter property
            // unset.
            if (spObj.introductoryText != string.Empty) spParam._IntroductoryText = spObj.introductoryText;
            // A true flag is copied; false is written explicitly as 0 instead of being left unset.
            // IsSaturdayMeal, IsSundayMeal, IsHolidayMeal and IsVALetterHead below follow the same
            // pattern.
            if(spObj.isRequireAlternateLanguage != false ) spParam._IsRequireAlternateLanguage = spObj.isRequireAlternateLanguage;
            else spParam._IsRequireAlternateLanguage = 0;
            if (spObj.defaultLanguageId != Int32.MinValue) spParam._DefaultLanguageFK = spObj.defaultLanguageId;

            if (spObj.alternateLanguageId != Int32.MinValue) spParam._AlternateLanguageFK = spObj.alternateLanguageId;

            // Example: an object loaded from a row whose NumberOfMeals was NULL holds
            // int.MinValue, so the insert sends 1.
            if (spObj.numberOfMeals != Int32.MinValue) spParam._NumberOfMeals = spObj.numberOfMeals;
            else
            { // prevent insert with "not nulls" being null
                spParam._NumberOfMeals = 1;
            }
            if (spObj.mealAuthorization != string.Empty) spParam._MealAuthorization = spObj.mealAuthorization;
            else
            { // prevent insert with "not nulls" being null
                // An empty mealAuthorization is replaced by the fixed fallback "L", just as a
                // missing meal count becomes 1.
                spParam._MealAuthorization = "L";
            }
            if (spObj.isSaturdayMeal != false ) spParam._IsSaturdayMeal = spObj.isSaturdayMeal;
            else spParam._IsSaturdayMeal = 0;
            if (spObj.isSundayMeal != false ) spParam._IsSundayMeal = spObj.isSundayMeal;
            else spParam._IsSundayMeal = 0;
            if (spObj.isHolidayMeal != false ) spParam._IsHolidayMeal = spObj.isHolidayMeal;
            else spParam._IsHolidayMeal = 0;

            if (spObj.mealPrice != decimal.MinValue) spParam._MealPrice = spObj.mealPrice;

            if (spObj.durationForMeal1 != Int32.MinValue) spParam._DurationForMeal1 = spObj.durationForMeal1;

            if (spObj.cutOffTimeForMeal1 != string.Empty) spParam._CutOffTimeForMeal1 = spObj.cutOffTimeForMeal1;

            if (spObj.durationForMeal2 != Int32.MinValue) spParam._DurationForMeal2 = spObj.durationForMeal2;

            if (spObj.cutOffTimeForMeal2 != string.Empty) spParam._CutOffTimeForMeal2 = spObj.cutOffTimeForMeal2;

            if (spObj.voluntarySignatureLine != string.Empty) spParam._VoluntarySignatureLine = spObj.voluntarySignatureLine;

            if (spObj.directorSignatureLine != string.Empty) spParam._DirectorSignatureLine = spObj.directorSignatureLine;

            if (spObj.valueAmount != decimal.MinValue) spParam._ValueAmount = spObj.valueAmount;

            if (spObj.isVALetterHead != false ) spParam._IsVALetterHead = spObj.isVALetterHead;
            else spParam._IsVALetterHead = 0;

            StoredProcedures.spI_VtkVoluntaryStationParameters sp = new StoredProcedures.spI_VtkVoluntaryStationParameters();

            // Execute receives spParam by ref, so output values such as _RETURN_VALUE and
            // _InstitutionFK are read back from it afterwards. A false result rolls back and hands
            // the class name, operation name and parameter object to ErrorHandle. If that call
            // returns, the disposal and return below still run.
            if (sp.Execute(ref spParam))
            {

                // After success, spObj.id takes the key returned by the procedure, but only when
                // both the return value and the key output are non-null. Otherwise the id sent in
                // is kept.
                if (spParam._RETURN_VALUE != null && spParam._InstitutionFK != null ) spObj.id = (int)spParam._InstitutionFK;

                //# Commit Transaction
                base.DoCommitTransaction();
            }
            else
            {
                //# Rollback Transaction
                base.DoRollbackTransaction();
                // data handle
                ErrorHandle.ErrorHandler("StationParameters", "Insert", spParam);
            }

            // Both objects are disposed after either commit or rollback.
            spParam.Dispose();
            sp.Dispose();

            // Returns spObj.id, possibly refreshed from the procedure output. After a failed
            // execute it is the id passed in.
            return spObj.id;
        } // /Insert()


        //.........................................................
        //  UPDATE METHODS
        //.........................................................


        public void Update()
        {
            // the dataset/dataset row to compare
            DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
            // the data row to update
            Parameters.spU_VtkVoluntaryStationParameters spParam = new Parameters.spU_VtkVoluntaryStationParameters();

            // **** If - Setting field to its default value which could be null: 
            //   (1) Create a parameter object with all properties userSpProp == true, (2) Update._ConsiderNull = true, (3) SP link = SetAll, 
            // else 
            //   (1) Create a parameter object with user specified changed properties, (2) Update._ConsiderNull = false, (3) SP link = SetCustom

            // was settings a property with it's default value deemed as NULL   
            if (spObj.IsChanged == true && spObj.IsNew == false)
                if (IsSettingValueToNull(dr) == true)
                {
                    // Example: the row holds IntroductoryText "Welcome" and spObj.introductoryText
                    // is String.Empty, so IsSettingValueToNull returns true. SetAllProperties then
                    // leaves _IntroductoryText unset, and _ConsiderNull is set to true.
                    SetAllProperties(spParam, dr);
                    spParam._ConsiderNull = true;
                }
                else
                {
                    // Reached only when no checked field pairs a marker in spObj with a non-NULL
                    // column. SetChangedProperties can therefore assume every column holding a
                    // value is matched by a non-marker value in spObj.
                    spParam._ConsiderNull = false;
                    SetChangedProperties(spParam, dr);
                }

            //***** transaction ----------------------
            //# Begin Transaction
            base.DoBeginTransaction();
            // This block runs whether or not either helper ran above. When spObj is new or
            // unchanged, the procedure is executed with the parameter object as first constructed.
            spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
            spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;

            // The commit, rollback and ErrorHandle sequence below mirrors Insert, with "Update" as
            // the operation name.
            StoredProcedures.spU_VtkVoluntaryStationParameters sp = new StoredProcedures.spU_VtkVoluntaryStationParameters();

            if (sp.Execute(ref spParam))
            {
                //# Commit Transaction
                base.DoCommitTransaction();
            }
            else
            {
                //# Rollback Transaction
                base.DoRollbackTransaction();
                // data handle
                ErrorHandle.ErrorHandler("StationParameters", "Update", spParam);
            }
            // Disposed on both the success and failure paths.
            spParam.Dispose();
            sp.Dispose();
        }

        //...........

        private bool IsSettingValueToNull(DataRow dr)
        {
            // Compares spObj with the stored row field by field in a single else-if chain and
            // returns true at the first field where spObj holds its marker while the column is
            // non-NULL. Example: mealPrice is decimal.MinValue and MealPrice holds 4.50, so it
            // returns true. For bool fields, false is treated as the marker, so a non-NULL column
            // paired with false in spObj also returns true, even when the column itself holds
            // false. The key column is not checked, but Ver is.
            bool isSettingValueToNull = false;

            if (spObj.introductoryText == string.Empty && !dr.IsNull(introductoryTextField)) isSettingValueToNull = true;
            else if (spObj.isRequireAlternateLanguage == false && !dr.IsNull(isRequireAlternateLanguageField)) isSettingValueToNull = true;
            else if (spObj.defaultLanguageId == Int32.MinValue && !dr.IsNull(defaultLanguageIdField)) isSettingValueToNull = true;
            else if (spObj.alternateLanguageId == Int32.MinValue && !dr.IsNull(alternateLanguageIdField)) isSettingValueToNull = true;
            else if (spObj.numberOfMeals == Int32.MinValue && !dr.IsNull(numberOfMealsField)) isSettingValueToNull = true;
            else if (spObj.mealAuthorization == string.Empty && !dr.IsNull(mealAuthorizationField)) isSettingValueToNull = true;
            else if (spObj.isSaturdayMeal == false && !dr.IsNull(isSaturdayMealField)) isSettingValueToNull = true;
            else if (spObj.isSundayMeal == false && !dr.IsNull(isSundayMealField)) isSettingValueToNull = true;
            else if (spObj.isHolidayMeal == false && !dr.IsNull(isHolidayMealField)) isSettingValueToNull = true;
            else if (spObj.mealPrice == decimal.MinValue && !dr.IsNull(mealPriceField)) isSettingValueToNull = true;
            else if (spObj.durationForMeal1 == Int32.MinValue && !dr.IsNull(durationForMeal1Field)) isSettingValueToNull = true;
            else if (spObj.cutOffTimeForMeal1 == string.Empty && !dr.IsNull(cutOffTimeForMeal1Field)) isSettingValueToNull = true;
            else if (spObj.durationForMeal2 == Int32.MinValue && !dr.IsNull(durationForMeal2Field)) isSettingValueToNull = true;
            else if (spObj.cutOffTimeForMeal2 == string.Empty && !dr.IsNull(cutOffTimeForMeal2Field)) isSettingValueToNull = true;
            else if (spObj.voluntarySignatureLine == string.Empty && !dr.IsNull(voluntarySignatureLineField)) isSettingValueToNull = true;
            else if (spObj.directorSignatureLine == string.Empty && !dr.IsNull(directorSignatureLineField)) isSettingValueToNull = true;
            else if (spObj.valueAmount == decimal.MinValue && !dr.IsNull(valueAmountField)) isSettingValueToNull = true;
            else if (spObj.isVALetterHead == false && !dr.IsNull(isVALetterHeadField)) isSettingValueToNull = true;

            else if (spObj.version == Int32.MinValue && !dr.IsNull(versionField)) isSettingValueToNull = true;

            else isSettingValueToNull = false;

            // False only when every branch above failed to match.
            return isSettingValueToNull;
        }

        //...........

        /// <summary>
        /// Set properties in sp parameter object to station parameters object properties
        /// * All values required by SP must be put in sp prop
        /// </summary>
        /// <param name="spParam"></param>
        /// <param name="dr"></param>
        private void SetAllProperties(Parameters.spU_VtkVoluntaryStationParameters spParam, DataRow dr)
        {
            // Put in all required for the SP:
            spParam._InstitutionFK = spObj.id;

            // Key and version are always sent. Every other property is set only when spObj holds a
            // non-marker value.
            spParam._Ver = spObj.version;

            // Unlike Insert, this applies no 0 for false flags and no fallback for NumberOfMeals
            // or MealAuthorization. Under _ConsiderNull a marker leaves the property unset.
            if (spObj.introductoryText != string.Empty) spParam._IntroductoryText = spObj.introductoryText;
            if (spObj.isRequireAlternateLanguage != false ) spParam._IsRequireAlternateLanguage = spObj.isRequireAlternateLanguage;

            if (spObj.defaultLanguageId != Int32.MinValue) spParam._DefaultLanguageFK = spObj.defaultLanguageId;

            if (spObj.alternateLanguageId != Int32.MinValue) spParam._AlternateLanguageFK = spObj.alternateLanguageId;

            if (spObj.numberOfMeals != Int32.MinValue) spParam._NumberOfMeals = spObj.numberOfMeals;

            if (spObj.mealAuthorization != string.Empty) spParam._MealAuthorization = spObj.mealAuthorization;
            // Only true flags are copied, so a false flag stays unset here.
            if (spObj.isSaturdayMeal != false ) spParam._IsSaturdayMeal = spObj.isSaturdayMeal;
            if (spObj.isSundayMeal != false ) spParam._IsSundayMeal = spObj.isSundayMeal;
            if (spObj.isHolidayMeal != false ) spParam._IsHolidayMeal = spObj.isHolidayMeal;

            // A decimal.MinValue price leaves _MealPrice unset, which is the case that sends
            // Update down this path.
            if (spObj.mealPrice != decimal.MinValue) spParam._MealPrice = spObj.mealPrice;

            if (spObj.durationForMeal1 != Int32.MinValue) spParam._DurationForMeal1 = spObj.durationForMeal1;

            if (spObj.cutOffTimeForMeal1 != string.Empty) spParam._CutOffTimeForMeal1 = spObj.cutOffTimeForMeal1;


            if (spObj.durationForMeal2 != Int32.MinValue) spParam._DurationForMeal2 = spObj.durationForMeal2;

            if (spObj.cutOffTimeForMeal2 != string.Empty) spParam._CutOffTimeForMeal2 = spObj.cutOffTimeForMeal2;


            if (spObj.voluntarySignatureLine != string.Empty) spParam._VoluntarySignatureLine = spObj.voluntarySignatureLine;

            if (spObj.directorSignatureLine != string.Empty) spParam._DirectorSignatureLine = spObj.directorSignatureLine;

            if (spObj.valueAmount != decimal.MinValue) spParam._ValueAmount = spObj.valueAmount;

            // Last optional field. Unset properties are what the _ConsiderNull path relies on.
            if (spObj.isVALetterHead != false ) spParam._IsVALetterHead = spObj.isVALetterHead;
        }

        //...........

        /// <summary>
        /// Compare object properties (whose user specified they wanted changed) to dataset properties, 
        /// the difference being changed properties.
        /// Value considered changed is based upon User Object value != dataset value
        /// * All values required by SP must be put in sp prop, even the one's that'll be changed
        /// </summary>
        /// <param name="spParam"></param>
        /// <param name="dr"></param>
        private void SetChangedProperties(Parameters.spU_VtkVoluntaryStationParameters spParam, DataRow dr)
        {
            // properties required by the SP Parameter object
            spParam._InstitutionFK = spObj.id;

            // Key and version are always set, as in SetAllProperties, even though the comparisons
            // below only add properties.
            spParam._Ver = spObj.version;

            // compare user values with dataset values, if different than update
            if (!dr.IsNull(introductoryTextField)) {
                // Every block below uses the same two-way test. When the column has a value, the
                // property is sent only if spObj differs from it. When the column is NULL, the
                // property is sent only if spObj holds a non-marker value. String comparison with
                // != is by value, not by reference.
                if (spObj.introductoryText != (string)dr[introductoryTextField]) spParam._IntroductoryText = spObj.introductoryText;
            }
            else if (spObj.introductoryText != string.Empty) {
                spParam._IntroductoryText = spObj.introductoryText;
            }


            // For bools: if the row holds true and spObj holds true, nothing is sent. A non-NULL
            // column with false in spObj never reaches here, because IsSettingValueToNull already
            // routed it to SetAllProperties.
            if (!dr.IsNull(isRequireAlternateLanguageField)) {
                if (spObj.isRequireAlternateLanguage != (bool)dr[isRequireAlternateLanguageField]) spParam._IsRequireAlternateLanguage = spObj.isRequireAlternateLanguage;
            }
            else if (spObj.isRequireAlternateLanguage != false )
            {
                spParam._IsRequireAlternateLanguage = spObj.isRequireAlternateLanguage;
            }


            if (!dr.IsNull(defaultLanguageIdField)) {
                if (spObj.defaultLanguageId != (int)dr[defaultLanguageIdField]) spParam._DefaultLanguageFK = spObj.defaultLanguageId;
            }
            else if (spObj.defaultLanguageId != Int32.MinValue) {
                spParam._DefaultLanguageFK = spObj.defaultLanguageId;
            }


            if (!dr.IsNull(alternateLanguageIdField)) {
                if (spObj.alternateLanguageId != (int)dr[alternateLanguageIdField]) spParam._AlternateLanguageFK = spObj.alternateLanguageId;
            }
            else if (spObj.alternateLanguageId != Int32.MinValue) {
                spParam._AlternateLanguageFK = spObj.alternateLanguageId;
            }


            if (!dr.IsNull(numberOfMealsField)) {
                // Example: the row holds 2 and spObj holds 3, so _NumberOfMeals becomes 3. With 2
                // and 2, nothing is sent. A NULL column with int.MinValue in spObj also sends
                // nothing.
                if (spObj.numberOfMeals != (int)dr[numberOfMealsField]) spParam._NumberOfMeals = spObj.numberOfMeals;
            }
            else if (spObj.numberOfMeals != Int32.MinValue) {
                spParam._NumberOfMeals = spObj.numberOfMeals;
            }


            if (!dr.IsNull(mealAuthorizationField)) {
                // The existing column value is compared, not the "L" fallback Insert uses, so an
                // empty string here is only sent when the column is NULL (and then skipped).
                if (spObj.mealAuthorization != (string)dr[mealAuthorizationField]) spParam._MealAuthorization = spObj.mealAuthorization;
            }
            else if (spObj.mealAuthorization != string.Empty) {
                spParam._MealAuthorization = spObj.mealAuthorization;
            }


            if (!dr.IsNull(isSaturdayMealField)) {
                if (spObj.isSaturdayMeal != (bool)dr[isSaturdayMealField]) spParam._IsSaturdayMeal = spObj.isSaturdayMeal;
            }
            else if (spObj.isSaturdayMeal != false )
            {
                spParam._IsSaturdayMeal = spObj.isSaturdayMeal;
            }


            if (!dr.IsNull(isSundayMealField)) {
                if (spObj.isSundayMeal != (bool)dr[isSundayMealField]) spParam._IsSundayMeal = spObj.isSundayMeal;
            }
            else if (spObj.isSundayMeal != false )
            {
                spParam._IsSundayMeal = spObj.isSundayMeal;
            }


            if (!dr.IsNull(isHolidayMealField)) {
                if (spObj.isHolidayMeal != (bool)dr[isHolidayMealField]) spParam._IsHolidayMeal = spObj.isHolidayMeal;
            }
            else if (spObj.isHolidayMeal != false )
            {
                spParam._IsHolidayMeal = spObj.isHolidayMeal;
            }


            if (!dr.IsNull(mealPriceField)) {
                // Decimal comparison is by numeric value, so 4.50 and 4.5 count as equal and are
                // not sent.
                if (spObj.mealPrice != (decimal)dr[mealPriceField]) spParam._MealPrice = spObj.mealPrice;
            }
            else if (spObj.mealPrice != decimal.MinValue) {
                spParam._MealPrice = spObj.mealPrice;
            }


            if (!dr.IsNull(durationForMeal1Field)) {
                if (spObj.durationForMeal1 != (int)dr[durationForMeal1Field]) spParam._DurationForMeal1 = spObj.durationForMeal1;
            }
            else if (spObj.durationForMeal1 != Int32.MinValue) {
                spParam._DurationForMeal1 = spObj.durationForMeal1;
            }


            if (!dr.IsNull(cutOffTimeForMeal1Field)) {
                // A text column set back to NULL never appears in this path; that case was caught
                // earlier and handled by SetAllProperties.
                if (spObj.cutOffTimeForMeal1 != (string)dr[cutOffTimeForMeal1Field]) spParam._CutOffTimeForMeal1 = spObj.cutOffTimeForMeal1;
            }
            else if (spObj.cutOffTimeForMeal1 != string.Empty) {
                spParam._CutOffTimeForMeal1 = spObj.cutOffTimeForMeal1;
            }


            if (!dr.IsNull(durationForMeal2Field)) {
                if (spObj.durationForMeal2 != (int)dr[durationForMeal2Field]) spParam._DurationForMeal2 = spObj.durationForMeal2;
            }
            else if (spObj.durationForMeal2 != Int32.MinValue) {
                spParam._DurationForMeal2 = spObj.durationForMeal2;
            }


            if (!dr.IsNull(cutOffTimeForMeal2Field)) {
                if (spObj.cutOffTimeForMeal2 != (string)dr[cutOffTimeForMeal2Field]) spParam._CutOffTimeForMeal2 = spObj.cutOffTimeForMeal2;
            }
            else if (spObj.cutOffTimeForMeal2 != string.Empty) {
                spParam._CutOffTimeForMeal2 = spObj.cutOffTimeForMeal2;
            }


            if (!dr.IsNull(voluntarySignatureLineField)) {
                if (spObj.voluntarySignatureLine != (string)dr[voluntarySignatureLineField]) spParam._VoluntarySignatureLine = spObj.voluntarySignatureLine;
            }
            else if (spObj.voluntarySignatureLine != string.Empty) {
                spParam._VoluntarySignatureLine = spObj.voluntarySignatureLine;
            }


            if (!dr.IsNull(directorSignatureLineField)) {
                if (spObj.directorSignatureLine != (string)dr[directorSignatureLineField]) spParam._DirectorSignatureLine = spObj.directorSignatureLine;
            }
            else if (spObj.directorSignatureLine != string.Empty) {
                spParam._DirectorSignatureLine = spObj.directorSignatureLine;
            }


            if (!dr.IsNull(valueAmountField)) {
                // Same rule as MealPrice, with decimal.MinValue as the marker.
                if (spObj.valueAmount != (decimal)dr[valueAmountField]) spParam._ValueAmount = spObj.valueAmount;
            }
            else if (spObj.valueAmount != decimal.MinValue) {
                spParam._ValueAmount = spObj.valueAmount;
            }


            if (!dr.IsNull(isVALetterHeadField)) {
                // The last compared field. Ver is sent unconditionally above rather than compared.
                if (spObj.isVALetterHead != (bool)dr[isVALetterHeadField]) spParam._IsVALetterHead = spObj.isVALetterHead;
            }
            else if (spObj.isVALetterHead != false )
            {
                spParam._IsVALetterHead = spObj.isVALetterHead;
            }
        }


        //.........................................................
        //  DELETE METHODS
        //.........................................................


        public void Delete()
        {
            // Only a positive id deletes anything. Zero, a negative id or the int.MinValue marker
            // from an unloaded object returns without touching the database or starting a
            // transaction.
            if (spObj.id > 0)
            {
                Parameters.spD_VtkVoluntaryStationParameters spParam = new Parameters.spD_VtkVoluntaryStationParameters();

                //***** transaction ----------------------
                //# Begin Transaction
                base.DoBeginTransaction();
                spParam.SqlTransaction = (SqlTransaction)appCon.Transaction;
                spParam.SqlConnection = (SqlConnection)appCon.TransactionConnection;
                // Only the key and version are sent; no other field is needed to delete.
                spParam._InstitutionFK = spObj.id;
                spParam._Ver = spObj.version;

                StoredProcedures.spD_VtkVoluntaryStationParameters sp = new StoredProcedures.spD_VtkVoluntaryStationParameters();

                // Same commit, rollback and ErrorHandle sequence as Insert and Update, with
                // "Delete" as the operation name.
                if (sp.Execute(ref spParam))
                {
                    //# Commit Transaction
                    base.DoCommitTransaction();

                }
                else
                {
                    //# Rollback Transaction
                    base.DoRollbackTransaction();

                    // data handle
                    ErrorHandle.ErrorHandler("StationParameters", "Delete", spParam);
                }
                // Disposed inside the id check, after either outcome.
                spParam.Dispose();
                sp.Dispose();
            }
        } // /Delete()

        //...............

        //.........................................................


        public static string GetIdSelectString(int id)
        {
            // Builds the query text by concatenation. Example: id 42 gives "SELECT * FROM
            // VtkVoluntaryStationParameters WHERE InstitutionFK = '42'". The column name is
            // written literally here rather than taken from idField.
            return "SELECT * FROM " + tableName + " WHERE InstitutionFK = '" + id + "'";
        }

        //...............

        public static bool DoesExist(int idValue)
        {
            // Delegates to the static base DoesExist, passing this table and its key column, so no
            // instance or loaded row is needed.
            return Welneria.Vtk.Kernel.Common.MsSqlDataSrv.DoesExist(idValue, tableName, idField);
        } // /DoesExist
    } // /class
} // /namespace
