/*
 * Holds one institution's station settings on top of StationParametersBase: languages, meal
 * authorization, meal days, price, and meal durations and cut-off times. New records come from
 * AddRecord and stored ones from the id constructor. Validate runs the field checks in a fixed
 * chain that stops at the first failure. Save refuses a record marked deleted before it hands off
 * to the base save. Static helpers read the settings table, the meal authorization choices and
 * institution meal parameters through ApplicationConnection, with no instance needed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;
using System.Text.RegularExpressions;
using Welneria.Fennodex.Utility;

namespace Welneria.Vtk.Common
{
	/// <summary>
	/// The record is keyed by an institution: its ID is checked against InstitutionBase and is read
	/// from the InstitutionFK column.
	/// </summary>
	public class StationParameters : StationParametersBase
	{
		/// <summary>
		/// Loads the record whose key is the given institution id through the base constructor.
		/// </summary>
		public StationParameters(int id, ApplicationConnection appCon) : base(id,appCon)
		{
		}

		/// <summary>
		/// Private, so a new unsaved record is obtained through AddRecord, which also prepares it
		/// as new.
		/// </summary>
		private StationParameters(ApplicationConnection appCon) : base(appCon)
		{
		}

		public static StationParameters AddRecord(ApplicationConnection appCon)
		{
			StationParameters stationParameters = new StationParameters(appCon); 
			// Marks the fresh object as a new record in the base before it is handed to the
			// caller.
			stationParameters.FillDataNew(); 
			return stationParameters; 
		}
	
		public override ReturnStatus Validate()
		{
			// The instance status field is cleared and reused, and each later check runs only
			// while it is still Valid. The first failing field therefore decides the result. For
			// example, a bad MealAuthorization leaves the day, price and meal time checks unrun.
			returnStatus.Clear();
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateId(this.ID);
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateIntroductoryText(this.IntroductoryText);
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateIsRequireAlternateLanguage(this.IsRequireAlternateLanguage);
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateDefaultLanguageId(this.DefaultLanguageId, this.appCon);
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateAlternateLanguageId(this.AlternateLanguageId, this.appCon);
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateNumberOfMeals(this.NumberOfMeals);
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateMealAuthorization(this.MealAuthorization);
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateIsSaturdayMeal(this.IsSaturdayMeal);
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateIsSundayMeal(this.IsSundayMeal);
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateIsHolidayMeal(this.IsHolidayMeal);
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateMealPrice(this.MealPrice);
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateDurationForMeal1(this.DurationForMeal1);			
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateCutOffTimeForMeal1(this.CutOffTimeForMeal1);		
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateDurationForMeal2(this.DurationForMeal2);		
			if(returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateCutOffTimeForMeal2(this.CutOffTimeForMeal2);		
			
			return returnStatus;
		}

		/// <summary>
		/// Unlike the other validators, this one does not delegate to the base: the Id must name an
		/// existing institution. If it doesn't, the status is set to Invalid and the rejected value
		/// is quoted in the message, e.g. 42 ends the text with "(42)".
		/// </summary>
		public static new ReturnStatus ValidateId(int value)
		{
			ReturnStatus retStatus = new ReturnStatus();
			retStatus.ClassName = "StationParameters"; 
			retStatus.PropertyName = "Id";

			if(! InstitutionBase.DoesExist(value))
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = " 'Id' ('InstitutionId') "+" is not valid. (" + value.ToString() + ")";
				return retStatus;
			}
			return retStatus;
		}

		/// <summary>
		/// This and the following wrappers hide the base validators with new and return the base
		/// result unchanged. Validate calls these wrappers, so a rule added here takes effect in
		/// Validate.
		/// </summary>
		public static new ReturnStatus ValidateIntroductoryText(string value)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateIntroductoryText(value);
			return retStatus;
		}

		public static new ReturnStatus ValidateIsRequireAlternateLanguage(bool value)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateIsRequireAlternateLanguage(value); 
			return retStatus;
		}

		public static new ReturnStatus ValidateDefaultLanguageId(int value, ApplicationConnection appCon)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateDefaultLanguageId(value, appCon); 

			return retStatus;
		}

		public static new ReturnStatus ValidateAlternateLanguageId(int value, ApplicationConnection appCon)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateAlternateLanguageId(value, appCon); 

			return retStatus;
		}

		public static new ReturnStatus ValidateNumberOfMeals(int value)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateNumberOfMeals(value); 
			return retStatus;
		}

		/// <summary>
		/// Adds a letter check on top of the base rule. A base failure is returned at once, and an
		/// empty string is accepted without the pattern. Otherwise the value must match the pattern
		/// for a standalone L or T, so "L" passes while "X" is marked Invalid with the value
		/// quoted.
		/// </summary>
		public static new ReturnStatus ValidateMealAuthorization(string value)
		{
			ReturnStatus prodSpecStatus = StationParametersBase.ValidateMealAuthorization(value);			
			if(prodSpecStatus.Status==ReturnStatusIndicator.Invalid)
			{
				return prodSpecStatus;
			}

			if (value == string.Empty)
			{
				return prodSpecStatus;
			}
		
			if(! Regex.IsMatch(value, @"\b[L|T]\b"))
			{
				prodSpecStatus.Status = ReturnStatusIndicator.Invalid;
				prodSpecStatus.ErrorText = "Meal Authorization type can be either 'L'ist or 'T'icket. The value entered is not valid. (Type: " +  value + ")";
				return prodSpecStatus;
			}

			return prodSpecStatus;
		}

		public static new ReturnStatus ValidateIsSaturdayMeal(bool value)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateIsSaturdayMeal(value); 
			return retStatus;
		}

		public static new ReturnStatus ValidateIsSundayMeal(bool value)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateIsSundayMeal(value); 
			return retStatus;
		}

		public static new ReturnStatus ValidateIsHolidayMeal(bool value)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateIsHolidayMeal(value); 

			return retStatus;
		}

		public static new ReturnStatus ValidateMealPrice(decimal value)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateMealPrice(value); 
			return retStatus;
		}

		public static new ReturnStatus ValidateDurationForMeal1(int value)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateDurationForMeal1(value); 
			return retStatus;
		}

		public static new ReturnStatus ValidateCutOffTimeForMeal1(string value)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateCutOffTimeForMeal1(value); 
			return retStatus;
		}

		public static new ReturnStatus ValidateDurationForMeal2(int value)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateDurationForMeal2(value); 
			return retStatus;
		}

		public static new ReturnStatus ValidateCutOffTimeForMeal2(string value)
		{
			ReturnStatus retStatus = StationParametersBase.ValidateCutOffTimeForMeal2(value); 
			return retStatus;
		}
        
        /// <summary>
        /// A refused save throws WelneriaValidationException instead of returning the Invalid
        /// status; only a Valid SaveCheck reaches the base save.
        /// </summary>
        public override ReturnStatus Save()
        {
            ReturnStatus returnStatus = SaveCheck();

            if (returnStatus.Status != ReturnStatusIndicator.Valid)
                throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, this.returnStatus.PropertyName);

            return base.Save();
        }

        /// <summary>
        /// Public, so callers can learn whether Save would be refused without catching the
        /// exception. Its only rule is that a record marked deleted cannot be saved.
        /// </summary>
        public ReturnStatus SaveCheck()
        {
            ReturnStatus retStatus = new ReturnStatus();            
			retStatus.ClassName = "StationParameters";
            retStatus.PropertyName = "";
            
            if (isDeleted)
            {
                retStatus.Status = ReturnStatusIndicator.Invalid;
                retStatus.ErrorText = "Deleting Station Parameters is not allowed.";                
            }

            return retStatus;
        }	

		public static DataSet GetQuickList()
		{
			// The aliases are what callers see: InstitutionFK comes back as ID, the language keys
			// as DefaultLanguage and AlternateLanguage, and Ver as Version. Only the first meal's
			// cut-off time and duration are returned, as CutOffTimeForMeal and DurationForMeal.
			string strSql =  "Select InstitutionFK ID, IntroductoryText IntroductoryText, IsRequireAlternateLanguage IsRequireAlternateLanguage, DefaultLanguageFK DefaultLanguage, AlternateLanguageFK AlternateLanguage, MealAuthorization MealAuthorization, IsHolidayMeal IsHolidayMeal, IsSaturdayMeal IsSaturdayMeal, IsSundayMeal IsSundayMeal, MealPrice MealPrice, CutOffTimeForMeal1 CutOffTimeForMeal, DurationForMeal1 DurationForMeal, Ver Version " +
							 " FROM " + StationParametersMsSqlSrv.tableName ;

			return ApplicationConnection.ExecuteQuery (strSql, "StationParametersList");
		}

        public static DataSet GetQuickList(int stationId)
        {
            // Same aliases as the unfiltered list, but Version comes before DurationForMeal, and
            // only the row whose InstitutionFK equals the given station id is returned.
            string strSql = "Select InstitutionFK ID, IntroductoryText IntroductoryText, IsRequireAlternateLanguage IsRequireAlternateLanguage, DefaultLanguageFK DefaultLanguage, AlternateLanguageFK AlternateLanguage, MealAuthorization MealAuthorization, IsHolidayMeal IsHolidayMeal, IsSaturdayMeal IsSaturdayMeal, IsSundayMeal IsSundayMeal, MealPrice MealPrice, CutOffTimeForMeal1 CutOffTimeForMeal, Ver Version, DurationForMeal1 DurationForMeal " +
                             " FROM " + StationParametersMsSqlSrv.tableName + 
                             " WHERE InstitutionFK = '" + stationId + "' ";

            return ApplicationConnection.ExecuteQuery(strSql, "StationParametersList");
        }

        /// <summary>
        /// Builds the choices in memory rather than reading the database: a table keyed on Key
        /// holding L/List and T/Ticket, the same letters ValidateMealAuthorization accepts. Because
        /// Key is the primary key, adding a second row with L or T would throw a constraint
        /// exception.
        /// </summary>
        public static DataSet GetMealAuthorizationList(ApplicationConnection appCon)
		{
			DataSet ds = new DataSet("MealAuthorizationList");
			DataTable dt = new DataTable("MealAuthorizationList");

			DataColumn[] pCol = new DataColumn[1];
			DataColumn col = new DataColumn("Key", System.Type.GetType("System.String"));

			dt.Columns.Add(col); 
			pCol[0] = col; 

			dt.PrimaryKey = pCol; 

			col = new DataColumn("External", System.Type.GetType("System.String"));
			dt.Columns.Add(col);

			DataRow row = dt.NewRow();
			row["Key"] = "L";
			row["External"] = "List";
			dt.Rows.Add(row);

			row = dt.NewRow();
			row["Key"] = "T";
			row["External"] = "Ticket";
			dt.Rows.Add(row);

			ds.Tables.Add(dt); 

			return ds; 
		}


		/// <summary>
		/// Runs VtkInstitutionMealQuery as a text command with the institution id appended and
		/// returns its result set as a DataSet named MealParams.
		/// </summary>
		public static DataSet GetInstitutionMealTicketParams (int InstitutionId)
		{
			int TableIndex = 0; 
			return ApplicationConnection.ExecuteQuery(
				"VtkInstitutionMealQuery " + InstitutionId.ToString(), 
				"MealParams", 
				out TableIndex);
		} 


		/// <summary>
		/// Issues the same VtkInstitutionMealQuery command as GetInstitutionMealTicketParams, but
		/// through ExecuteReader on a text SqlCommand, so the result is a NameObjectCollection
		/// instead of a DataSet.
		/// </summary>
		public static NameObjectCollection GetInstitutionDRMealTicketParams (int InstitutionId)
		{
			System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
			string commandText = "VtkInstitutionMealQuery " + InstitutionId.ToString(); 
			sqlCommand.CommandText = commandText;
			sqlCommand.CommandType = System.Data.CommandType.Text ;
			return ApplicationConnection.ExecuteReader(sqlCommand);
		} 		

		/// <summary>
		/// Sets the base's version field directly, without validation, for code in the same
		/// assembly.
		/// </summary>
		internal void SetVersion(int version)
		{
			this.version = version;
        }
        
	}
}
