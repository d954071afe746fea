/*
 * Holds one station-parameters record (meal rules, language choices, signature lines and related
 * settings) with a setter per field that marks the object changed, plus a
 * StationParametersMsSqlSrv bound to itself for loading and writing. An instance is built from a
 * key and loaded through Refresh, from an existing DataRow, or empty; in the empty case
 * FillDataNew sets each of its fields to a no-value sentinel and marks the object new. The static
 * Validate methods check single values against length, required and foreign-key rules and report
 * through a ReturnStatus. Save deletes, or validates and then inserts or updates, and refreshes
 * after any write.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
   public abstract class StationParametersBase : EntityBase
   {     
      /// <summary>
      /// Protected internal so the data service can fill them directly without setting isChanged.
      /// No-value sentinels are int.MinValue for ints, string.Empty for text, false for flags and
      /// -1 for mealPrice.
      /// </summary>
      protected internal int id;  
      protected internal string introductoryText;
      protected internal bool isRequireAlternateLanguage;
      protected internal int defaultLanguageId;
      protected internal int alternateLanguageId;
      protected internal int numberOfMeals;
      protected internal string mealAuthorization;
      protected internal bool isSaturdayMeal;
      protected internal bool isSundayMeal;
      protected internal bool isHolidayMeal;
      protected internal decimal mealPrice;
      protected internal int durationForMeal1;
      protected internal string cutOffTimeForMeal1;
      protected internal int durationForMeal2;
      protected internal string cutOffTimeForMeal2;
      protected internal string voluntarySignatureLine;
      protected internal bool isVALetterHead;
      protected internal string directorSignatureLine;
	  protected internal decimal valueAmount;
      protected internal int version;

      public int ID
        {
          get {return id;}
          // Every setter sets isChanged before storing, even when the value is the same, and that
          // flag is what makes Save write the record.
          set {isChanged = true; id = value;}
        }
        
      public string IntroductoryText
        {
          get {return introductoryText;}
          set {isChanged = true; introductoryText = value;}
        }
        
      public bool IsRequireAlternateLanguage
        {
          get {return isRequireAlternateLanguage;}
          set {isChanged = true; isRequireAlternateLanguage = value;}
        }

      public int DefaultLanguageId
        {
          get {return defaultLanguageId;}
          set {isChanged = true; defaultLanguageId = value;}
        }
        
      public int AlternateLanguageId
        {
          get {return alternateLanguageId;}
          set {isChanged = true; alternateLanguageId = value;}
        }
        
      public int NumberOfMeals
        {
          get {return numberOfMeals;}
          set {isChanged = true; numberOfMeals = value;}
        }
        
      public string MealAuthorization
        {
          get {return mealAuthorization;}
          set {isChanged = true; mealAuthorization = value;}
        }
        
      public bool IsSaturdayMeal
        {
          get {return isSaturdayMeal;}
          set {isChanged = true; isSaturdayMeal = value;}
        }
        
      public bool IsSundayMeal
        {
          get {return isSundayMeal;}
          set {isChanged = true; isSundayMeal = value;}
        }
      
      public bool IsHolidayMeal
        {
          get {return isHolidayMeal;}
          set {isChanged = true; isHolidayMeal = value;}
        }
        
      public decimal MealPrice
        {
          get {return mealPrice;}
          set {isChanged = true; mealPrice = value;}
        }
        
      public int DurationForMeal1
        {
          get {return durationForMeal1;}
          set {isChanged = true; durationForMeal1 = value;}
        }

      public string CutOffTimeForMeal1
        {
          get {return cutOffTimeForMeal1;}
          set {isChanged = true; cutOffTimeForMeal1 = value;}
        }

      public int DurationForMeal2
        {
          get {return durationForMeal2;}
          set {isChanged = true; durationForMeal2 = value;}
        }
	
      public string CutOffTimeForMeal2
        {
          get {return cutOffTimeForMeal2;}
          set {isChanged = true; cutOffTimeForMeal2 = value;}
        }
	
      public string VoluntarySignatureLine
        {
          get {return voluntarySignatureLine;}
          set {isChanged = true; voluntarySignatureLine = value;}
        }

	  public string DirectorSignatureLine
        {
          get {return directorSignatureLine;}
          set {isChanged = true; directorSignatureLine = value;}
        }

	  public decimal ValueAmount
        {
          get {return valueAmount;}
          set {isChanged = true; valueAmount = value;}
        }

	  public bool IsVALetterHead
        {
          get {return isVALetterHead;}
          set {isChanged = true; isVALetterHead = value;}
        }

      /// <summary>
      /// No setter, so callers cannot change the version; it starts at 1 in FillDataNew.
      /// </summary>
      public int Version
        {
          get {return version;}
        }
              
      #region constructors

      /// <summary>
      /// Leaves every field at its language default; FillDataNew is the step that assigns the
      /// sentinels and creates the data service.
      /// </summary>
      protected StationParametersBase(ApplicationConnection appCon) : base(appCon)
        {
        }

      /// <summary>
      /// Loads an existing record: FillCommon sets the key and creates the data service before
      /// Refresh runs.
      /// </summary>
      protected StationParametersBase(int id, ApplicationConnection appCon)  : base(appCon)
        {
        FillData(id);
        }
      
      /// <summary>
      /// Takes the key from the InstitutionFK column, not an Id column, then copies the row in; the
      /// cast needs a non-null int there.
      /// </summary>
      protected StationParametersBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
        {    
        FillCommon( (int)dr["InstitutionFK"]);
        Populate(dr);   
        }
      #endregion

      /// <summary>
      /// Prepares an unsaved record: FillCommon creates the data service, isNew makes Save call
      /// Insert, and each field gets its sentinel so most validators skip it. FillCommon stores 0
      /// as the id, which the next lines replace with int.MinValue.
      /// </summary>
      protected void FillDataNew()
        {
        FillCommon(0);
        isNew = true;
        id = int.MinValue;
        introductoryText = string.Empty;
        isRequireAlternateLanguage = false;
        defaultLanguageId = int.MinValue;
        alternateLanguageId = int.MinValue;
        numberOfMeals = int.MinValue;
        mealAuthorization = string.Empty;
        isSaturdayMeal = false;
        isSundayMeal = false;
        isHolidayMeal = false;
        mealPrice = -1m;
        durationForMeal1 = int.MinValue;
        cutOffTimeForMeal1 = string.Empty;
        durationForMeal2 = int.MinValue;
        cutOffTimeForMeal2 = string.Empty;
        version = 1;
        }

      private void FillData(int id)
        {
        FillCommon(id);
        Refresh();  
        }
        
      /// <summary>
      /// Shared by every loading path; it enables both allowDelete and allowUnDelete and replaces
      /// any earlier data service with a new one.
      /// </summary>
      private void FillCommon(int id)
        {
        this.id = id; 
        allowDelete = true;  
        allowUnDelete = true;
        dataSrv = new StationParametersMsSqlSrv(this);
        }
        
      //Local business Processing  
        
      public override void Dispose()
        {
        dataSrv.Dispose();
        }
        
      //Static methods 
      protected static ReturnStatus ValidateIntroductoryText(string value)
        {
        // Empty text returns the new status untouched; otherwise up to 240 characters pass, so 241
        // characters sets Invalid with a message naming the length 241.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "IntroductoryText";
        
        if (value == string.Empty)
          {
          return returnStatus;
          }
        
        if (returnStatus.Status == ReturnStatusIndicator.Valid)
          {
          if (value.Length > 240)
            {
            returnStatus.Status = ReturnStatusIndicator.Invalid;
            returnStatus.ErrorText = "'IntroductoryText' length (" + value.Length + ") is greater than 240 characters.";
            }
          }
          
        return returnStatus;
        }

      protected static ReturnStatus ValidateIsRequireAlternateLanguage(bool value)
        {
        // No rule applies to this flag: both values return the status as constructed, labelled
        // with the class and property.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "IsRequireAlternateLanguage";
        
        if (value == false)
          {
          return returnStatus;
          }
          
        return returnStatus;
        }

      protected static ReturnStatus ValidateDefaultLanguageId(int value, ApplicationConnection appCon)
        {
        // int.MinValue means no language chosen and returns unchecked; any other value must name
        // an existing language, but only when the connection has DoForeignKeyChecks on, otherwise
        // it passes.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "DefaultLanguageId";
        
        if (value == int.MinValue)
          {
          return returnStatus;
          }

        if (returnStatus.Status == ReturnStatusIndicator.Valid)
          {
        if (appCon.DoForeignKeyChecks && !LanguageBase.DoesExist(value))
            {
            returnStatus.Status = ReturnStatusIndicator.Invalid;
            returnStatus.ErrorText = "'DefaultLanguageId' is not valid. (" + value + ")";
            }
          }
          
        return returnStatus;
        }
        
      protected static ReturnStatus ValidateAlternateLanguageId(int value, ApplicationConnection appCon)
        {
        // Same rule as the default language: int.MinValue is skipped, and the existence check runs
        // only when DoForeignKeyChecks is on.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "AlternateLanguageId";
        
        if (value == int.MinValue)
          {
          return returnStatus;
          }

        if (returnStatus.Status == ReturnStatusIndicator.Valid)
          {
          if (appCon.DoForeignKeyChecks && !LanguageBase.DoesExist(value))
            {
            returnStatus.Status = ReturnStatusIndicator.Invalid;
            returnStatus.ErrorText = "'AlternateLanguageId' is not valid. (" + value + ")";
            }
          }
          
        return returnStatus;
        }
        
      protected static ReturnStatus ValidateNumberOfMeals(int value)
        {
        // Every value returns the untouched status; int.MinValue returns early and any other count
        // reaches the same return.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "NumberOfMeals";
        
        if (value == int.MinValue)
          {
          return returnStatus;
          }
          
        return returnStatus;
        }
        
      protected static ReturnStatus ValidateMealAuthorization(string value)
        {
        // The one required value here: empty text fails with the required message, and the length
        // test runs only while still valid, so exactly one character passes. For example, "Y"
        // passes and "YN" fails with length 2.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "MealAuthorization";
        
        if (returnStatus.Status == ReturnStatusIndicator.Valid)
          {
          if (value == string.Empty)
            {
            returnStatus.Status = ReturnStatusIndicator.Invalid;
            returnStatus.ErrorText = "'MealAuthorization' is a required. No value is entered.";
            }
          }
        
        if (returnStatus.Status == ReturnStatusIndicator.Valid)
          {
          if (value.Length > 1)
            {
            returnStatus.Status = ReturnStatusIndicator.Invalid;
            returnStatus.ErrorText = "'MealAuthorization' length (" + value.Length + ") is greater than 1 characters.";
            }
          }
          
        return returnStatus;
        }
        
      protected static ReturnStatus ValidateIsSaturdayMeal(bool value)
        {
        // Like the other flags, both values return the untouched status.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "IsSaturdayMeal";
        
        if (value == false)
          {
          return returnStatus;
          }
          
        return returnStatus;
        }
        
      protected static ReturnStatus ValidateIsSundayMeal(bool value)
        {
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "IsSundayMeal";
        
        if (value == false)
          {
          return returnStatus;
          }
          
        return returnStatus;
        }
        
      protected static ReturnStatus ValidateIsHolidayMeal(bool value)
        {
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "IsHolidayMeal";
        
        if (value == false)
          {
          return returnStatus;
          }
          
        return returnStatus;
        }
        
      protected static ReturnStatus ValidateMealPrice(decimal value)
        {
        // -1 is the no-price sentinel from FillDataNew; every price returns the untouched status.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "MealPrice";
        
        if (value == -1m)
          {
          return returnStatus;
          }
          
        return returnStatus;
        }

      protected static ReturnStatus ValidateDurationForMeal1(int value)
        {
        // No range rule: every duration, including the int.MinValue sentinel, returns the
        // untouched status.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "DurationForMeal1";
        
        if (value == int.MinValue)
          {
          return returnStatus;
          }
          
        return returnStatus;
        }
        
      protected static ReturnStatus ValidateCutOffTimeForMeal1(string value)
        {
        // Empty passes; otherwise at most four characters, so "1130" passes while "11:30" fails
        // with length 5.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "CutOffTimeForMeal1";
        
        if (value == string.Empty)
          {
          return returnStatus;
          }

        if (returnStatus.Status == ReturnStatusIndicator.Valid)
          {
          if (value.Length > 4)
            {
            returnStatus.Status = ReturnStatusIndicator.Invalid;
            returnStatus.ErrorText = "Error: 'CutOffTimeForMeal1' length (" + value.Length + ") is greater than 4 characters.";
            }
          }
          
        return returnStatus;
        }

      protected static ReturnStatus ValidateDurationForMeal2(int value)
        {
        // Same as the first duration: every value returns the untouched status.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "DurationForMeal2";
        
        if (value == int.MinValue)
          {
          return returnStatus;
          }
        
        return returnStatus;
        } 

      protected static ReturnStatus ValidateCutOffTimeForMeal2(string value)
        {
        // Same four-character limit as the first cut-off time, with empty text passing.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "CutOffTimeForMeal2";
        
        if (value == string.Empty)
          {
          return returnStatus;
          }

        if (returnStatus.Status == ReturnStatusIndicator.Valid)
          {
          if (value.Length > 4)
            {
            returnStatus.Status = ReturnStatusIndicator.Invalid;
            returnStatus.ErrorText = "Error: 'CutOffTimeForMeal2' length (" + value.Length + ") is greater than 4 characters.";
            }
          }
          
        return returnStatus;
        }

      protected static ReturnStatus ValidateVoluntarySignatureLine(string value)
        {
        // Empty passes; otherwise at most 50 characters, so 51 characters sets Invalid.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "VoluntarySignatureLine";
        
        if (value == string.Empty)
          {
          return returnStatus;
          }

        if (returnStatus.Status == ReturnStatusIndicator.Valid)
          {
          if (value.Length > 50)
            {
            returnStatus.Status = ReturnStatusIndicator.Invalid;
            returnStatus.ErrorText = "Error: 'VoluntarySignatureLine' length (" + value.Length + ") is greater than 50 characters.";
            }
          }
          
        return returnStatus;
        }

      protected static ReturnStatus ValidateDirectorSignatureLine(string value)
        {
        // Same 50-character limit as the voluntary signature line, with empty text passing.
        ReturnStatus returnStatus = new ReturnStatus();

        returnStatus.ClassName    = "StationParameters";
        returnStatus.PropertyName = "DirectorSignatureLine ";
        
        if (value == string.Empty)
          {
          return returnStatus;
          }

        if (returnStatus.Status == ReturnStatusIndicator.Valid)
          {
          if (value.Length > 50)
            {
            returnStatus.Status = ReturnStatusIndicator.Invalid;
            returnStatus.ErrorText = "Error: 'DirectorSignatureLine ' length (" + value.Length + ") is greater than 50 characters.";
            }
          }
          
        return returnStatus;
        }

      /// <summary>
      /// A deleted object is removed through the data service without validation, and the current
      /// returnStatus is returned as it stands. Otherwise the object is validated, an invalid
      /// result throws, and only a changed object is inserted or updated.
      /// </summary>
      public override ReturnStatus Save()
        {
        if (isDeleted)
          {
          dataSrv.Delete();
          return returnStatus;
          }
    
        // BypassValidation skips Validate and clears the existing status instead.
        if (appCon.BypassValidation)
          returnStatus.Clear();
        else
          returnStatus = Validate();
    
        // An invalid result throws with the failing message, class and property, so nothing is
        // written.
        if (returnStatus.Status != ReturnStatusIndicator.Valid) 
          throw new WelneriaValidationException(returnStatus.ErrorText, 
                                           returnStatus.ClassName, 
                                           returnStatus.PropertyName);

        if (isChanged)
          {
          // A new object takes the id returned by Insert and stops being new, so a later Save with
          // further changes updates instead of inserting again.
          if (isNew)
            {
            id = dataSrv.Insert();
            isNew = false;
            }
          else
            {
            dataSrv.Update();
            }
          
          // isChanged is reset before Refresh; an unchanged object skips both the write and the
          // refresh.
          isChanged = false;
          Refresh();                   
          }
        
        return returnStatus;
        }
  
     
      /// <summary>
      /// Checks a key through the data service's static method without creating an instance.
      /// </summary>
      public static bool DoesExist(int idValue)
       {      
       return StationParametersMsSqlSrv.DoesExist(idValue);
       }       
      /// <summary>
      ///   Outputs the object id.
      /// </summary>
      public override string ToString()          
  	  {
  	  return id.ToString();
  	  }	
  	    	  
      /// <summary>
      /// Matches the name exactly and case-sensitively; names not listed here fall back to
      /// ToString(), so ToString("id") returns the id.
      /// </summary>
      public virtual string ToString (string prop)
      {
      if (prop == "ID")  return id.ToString();
      if (prop == "IntroductoryText")  return introductoryText.ToString();
      if (prop == "IsRequireAlternateLanguage")  return isRequireAlternateLanguage.ToString();
      if (prop == "DefaultLanguageId")  return defaultLanguageId.ToString();
      if (prop == "AlternateLanguageId")  return alternateLanguageId.ToString();
      if (prop == "NumberOfMeals")  return numberOfMeals.ToString();
      if (prop == "MealAuthorization")  return mealAuthorization.ToString();
      if (prop == "IsSaturdayMeal")  return isSaturdayMeal.ToString();
      if (prop == "IsSundayMeal")  return isSundayMeal.ToString();
      if (prop == "IsHolidayMeal")  return isHolidayMeal.ToString();
      if (prop == "MealPrice")  return mealPrice.ToString();
      if (prop == "DurationForMeal1")  return durationForMeal1.ToString();
      if (prop == "CutOffTimeForMeal1")  return cutOffTimeForMeal1.ToString();
      if (prop == "DurationForMeal2")  return durationForMeal2.ToString();
      if (prop == "CutOffTimeForMeal2")  return cutOffTimeForMeal2.ToString();
      if (prop == "Version")  return version.ToString();
      
      return ToString();
      }	
   }
}
