/*
 * Holds one meals-provided record. Its public setters mark the object changed, static validators
 * report on one field each through a ReturnStatus, and Save chooses among delete, insert and
 * update. FillDataNew prepares a new record with markers (Int32.MinValue, DateTime.MinValue,
 * string.Empty) that the validators read as "no value". An existing record comes either by id,
 * through FillCommon and then Refresh, or from a DataRow. Save deletes when isDeleted is set.
 * Otherwise it validates unless the connection bypasses validation, throws on failure, and calls
 * MealsProvidedMsSqlSrv only when something changed.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
  public abstract class MealsProvidedBase : EntityBase
  {

    #region FIELDS

    /// <summary>
    /// These fields are protected internal, so code in this assembly can write them without the
    /// setters, and such writes leave isChanged untouched.
    /// </summary>
    protected internal int id;
    protected internal DateTime dateOfMeal;
    protected internal int institutionId;
    protected internal int volunteerId;
    protected internal int numberOfMeals;
    protected internal bool isUnscheduled;
    protected internal string nameOfUnscheduled;
    protected internal string howAdded;
    protected internal bool isReprinted;
    protected internal DateTime timeLastPrinted;
    protected internal bool isRemovedFromList;
    protected internal int version;

    #endregion


    #region Properties

    /// <summary>
    /// There is no setter; id changes only through FillCommon or through the value that Insert
    /// returns in Save.
    /// </summary>
    public int ID
    {
      get 
      {
        return id;
      }
    }
    
    public DateTime DateOfMeal
    {
      get 
      {
        return dateOfMeal;
      }
      // Each setter sets isChanged even when the new value equals the old one, which is enough to
      // make Save write to the database.
      set 
      {
        isChanged = true;
        dateOfMeal = value;
      }
    }
    
    public int InstitutionId
    {
      get 
      {
        return institutionId;
      }
      set 
      {
        isChanged = true;
        institutionId = value;
      }
    }
    
    public int VolunteerId
    {
      get 
      {
        return volunteerId;
      }
      set 
      {
        isChanged = true;
        volunteerId = value;
      }
    }
    
    public int NumberOfMeals
    {
      get 
      {
        return numberOfMeals;
      }
      set 
      {
        isChanged = true;
        numberOfMeals = value;
      }
    }
    
    public bool IsUnscheduled
    {
      get 
      {
        return isUnscheduled;
      }
      set 
      {
        isChanged = true;
        isUnscheduled = value;
      }
    }
    
    public string NameOfUnscheduled
    {
      get 
      {
        return nameOfUnscheduled;
      }
      set 
      {
        isChanged = true;
        nameOfUnscheduled = value;
      }
    }
    
    public string HowAdded
    {
      get 
      {
        return howAdded;
      }
      set 
      {
        isChanged = true;
        howAdded = value;
      }
    }
    
    public bool IsReprinted
    {
      get 
      {
        return isReprinted;
      }
      set 
      {
        isChanged = true;
        isReprinted = value;
      }
    }
    
    public DateTime TimeLastPrinted
    {
      get 
      {
        return timeLastPrinted;
      }
      set 
      {
        isChanged = true;
        timeLastPrinted = value;
      }
    }
    
    public bool IsRemovedFromList
    {
      get 
      {
        return isRemovedFromList;
      }
      set 
      {
        isChanged = true;
        isRemovedFromList = value;
      }
    }
    
    /// <summary>
    /// This is read-only from outside; FillDataNew starts it at 1.
    /// </summary>
    public int Version
    {
      get 
      {
        return version;
      }
    }
    
    #endregion

    #region Constructors

    /// <summary>
    /// This constructor sets no fields and creates no data service; FillDataNew is the protected
    /// step that prepares a new record from this state.
    /// </summary>
    protected MealsProvidedBase(ApplicationConnection appCon) : base(appCon)
    {
    }


    protected MealsProvidedBase(int id, ApplicationConnection appCon) : base(appCon)
    {
      FillData(id);
    }

    /// <summary>
    /// The Id column must be a non-null int; FillCommon runs before Populate so the data service
    /// exists when the row is handed over.
    /// </summary>
    protected MealsProvidedBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
    {      
      FillCommon((int) dr["Id"]);
      Populate(dr);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Id 0 is a placeholder until Insert returns the real id; isNew sends Save down the Insert
    /// branch.
    /// </summary>
    protected void FillDataNew()
    {
      FillCommon(0);
      isNew              = true;

      // DateOfMeal, InstitutionId, NumberOfMeals and HowAdded start at markers that their
      // validators reject as missing, while the VolunteerId and NameOfUnscheduled markers pass as
      // "no value".
      dateOfMeal = DateTime.MinValue;
      institutionId = int.MinValue;
      volunteerId = int.MinValue;
      numberOfMeals = int.MinValue;
      isUnscheduled = false;
      nameOfUnscheduled = string.Empty;
      howAdded = string.Empty;
      isReprinted = false;
      timeLastPrinted = DateTime.MinValue;
      isRemovedFromList = false;
      version = 1;
    }
    
    private void FillData(int id)
    {
      FillCommon(id);
      Refresh();
    }

    /// <summary>
    /// All three construction paths (by id, from a DataRow and FillDataNew) go through here, so
    /// each gets both allow flags and a data service bound to this object.
    /// </summary>
    private void FillCommon(int id)
    {
      this.id = id;
      allowDelete = true;
      allowUnDelete = true;
      dataSrv = new MealsProvidedMsSqlSrv(this);
    }


    public override void Dispose()
    {
      dataSrv.Dispose();
    }
    
    #endregion


    #region Validate

    protected static ReturnStatus ValidateDateOfMeal(DateTime value) 
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "MealsProvided";
      returnStatus.PropertyName = "DateOfMeal";

      if (returnStatus.Status == ReturnStatusIndicator.Success) 
      {
        // Only DateTime.MinValue fails; any other date, past or future, passes.
        if (value == System.DateTime.MinValue) 
        {
          returnStatus.Status = ReturnStatusIndicator.BusinessFailure;
          returnStatus.ErrorText = "Error: 'DateOfMeal' is a required. No value is entered.";
        }
      }
      return returnStatus;
    }


    /// <summary>
    /// The required check comes first; Int32.MinValue fails and skips the lookup. Otherwise
    /// InstitutionBase.DoesExist is queried only when appCon.DoForeignKeyChecks is on. For example,
    /// 42 with no institution gives "Error: 'InstitutionId' is not valid. (42)".
    /// </summary>
    protected static ReturnStatus ValidateInstitutionId(int value, ApplicationConnection appCon) 
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "MealsProvided";
      returnStatus.PropertyName = "InstitutionId";

      if (returnStatus.Status == ReturnStatusIndicator.Success) 
      {
        if (value == System.Int32.MinValue) 
        {
         returnStatus.Status = ReturnStatusIndicator.BusinessFailure;
         returnStatus.ErrorText = "Error: 'InstitutionId' is a required. No value is entered.";
        }
      }

      if (returnStatus.Status == ReturnStatusIndicator.Success) 
      {
        if (appCon.DoForeignKeyChecks) 
        {
          if (!InstitutionBase.DoesExist(value)) 
          {
            returnStatus.Status = ReturnStatusIndicator.BusinessFailure;
            returnStatus.ErrorText = "Error: 'InstitutionId' is not valid. (" + value + ")";
          }
        }
      }
      return returnStatus;
    }


    protected static ReturnStatus ValidateVolunteerId(int value, ApplicationConnection appCon) 
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "MealsProvided";
      returnStatus.PropertyName = "VolunteerId";

      // This field is optional: Int32.MinValue returns the untouched status at once, so no
      // existence lookup runs for it.
      if (value == System.Int32.MinValue) 
      {
        return returnStatus;
      }

      if (returnStatus.Status == ReturnStatusIndicator.Success) 
      {
        if (appCon.DoForeignKeyChecks) 
        {
          if (!VolunteerBase.DoesExist(value)) 
          {
            returnStatus.Status = ReturnStatusIndicator.BusinessFailure;
            returnStatus.ErrorText = "Error: 'VolunteerId' is not valid. (" + value + ")";
          }
        }
      }
      return returnStatus;
    }


    /// <summary>
    /// Only Int32.MinValue fails; zero and negative counts pass.
    /// </summary>
    protected static ReturnStatus ValidateNumberOfMeals(int value) 
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "MealsProvided";
      returnStatus.PropertyName = "NumberOfMeals";

      if (returnStatus.Status == ReturnStatusIndicator.Success) 
      {
        if (value == System.Int32.MinValue) 
        {
          returnStatus.Status = ReturnStatusIndicator.BusinessFailure;
          returnStatus.ErrorText = "Error: 'NumberOfMeals' is a required. No value is entered.";
        }
      }
      return returnStatus;
    }


    /// <summary>
    /// Both branches return the untouched status, so either bool value passes; the same holds for
    /// IsReprinted, TimeLastPrinted and IsRemovedFromList below.
    /// </summary>
    protected static ReturnStatus ValidateIsUnscheduled(bool value) 
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "MealsProvided";
      returnStatus.PropertyName = "IsUnscheduled";

      if (value == false) 
      {
        return returnStatus;
      }
      return returnStatus;
    }


    protected static ReturnStatus ValidateNameOfUnscheduled(string value)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "MealsProvided";
      returnStatus.PropertyName = "NameOfUnscheduled";

      // An empty name passes as optional. A null value does not equal string.Empty, so it reaches
      // value.Length and throws NullReferenceException.
      if (value == string.Empty) 
      {
        return returnStatus;
      }

      if (returnStatus.Status == ReturnStatusIndicator.Success) 
      {
        // Length 50 passes; length 51 gives "Error: 'NameOfUnscheduled' length (51) is greater
        // than 50 characters."
        if (value.Length > 50) 
        {
          returnStatus.Status = ReturnStatusIndicator.BusinessFailure;
          returnStatus.ErrorText = "Error: 'NameOfUnscheduled' length (" + value.Length + ") is greater than 50 characters.";
        }
      }
      return returnStatus;
    }


    /// <summary>
    /// The value is required and limited to one character, so only a one-character string passes.
    /// "" fails as missing, and "AB" fails with length (2).
    /// </summary>
    protected static ReturnStatus ValidateHowAdded(string value)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "MealsProvided";
      returnStatus.PropertyName = "HowAdded";

      if (returnStatus.Status == ReturnStatusIndicator.Success) 
      {
        if (value == string.Empty) 
        {
          returnStatus.Status = ReturnStatusIndicator.BusinessFailure;
          returnStatus.ErrorText = "Error: 'HowAdded' is a required. No value is entered.";
        }
      }

      if (returnStatus.Status == ReturnStatusIndicator.Success) 
      {
        if (value.Length > 1) 
        {
          returnStatus.Status = ReturnStatusIndicator.BusinessFailure;
          returnStatus.ErrorText = "Error: 'HowAdded' length (" + value.Length + ") is greater than 1 characters.";
        }
      }
      return returnStatus;
    }


    protected static ReturnStatus ValidateIsReprinted(bool value) 
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "MealsProvided";
      returnStatus.PropertyName = "IsReprinted";

      if (value == false) 
      {
        return returnStatus;
      }
      return returnStatus;
    }


    protected static ReturnStatus ValidateTimeLastPrinted(DateTime value) 
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "MealsProvided";
      returnStatus.PropertyName = "TimeLastPrinted";

      if (value == System.DateTime.MinValue) 
      {
        return returnStatus;
      }
      return returnStatus;
    }


    protected static ReturnStatus ValidateIsRemovedFromList(bool value) 
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "MealsProvided";
      returnStatus.PropertyName = "IsRemovedFromList";

      if (value == false) 
      {
        return returnStatus;
      }
      return returnStatus;
    }

    #endregion


    #region Save

    public override ReturnStatus Save()
    {
      // Deletion takes priority over pending changes: Delete runs with no validation, and the
      // current returnStatus is returned as it is.
      if (isDeleted)
      {
        dataSrv.Delete();
        return returnStatus;
      }
      else
      {
        // BypassValidation clears the status rather than validating, so the change check below is
        // reached whatever the field values are.
        if (appCon.BypassValidation)
          returnStatus.Clear();
        else
          returnStatus = this.Validate();

        // A failing status throws WelneriaValidationException before any database write, so
        // callers see validation failures as exceptions rather than as a returned status.
        if (returnStatus.Status != ReturnStatusIndicator.Success)
          throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
          
        // isNew alone does not trigger Insert; a new record is written only after some setter has
        // set isChanged.
        if (this.isChanged)
        {
          if (this.isNew)
          {
            // The id returned by Insert replaces the placeholder 0 before Refresh runs.
            id = dataSrv.Insert();
            isNew = false;
          }
          else
          {
            dataSrv.Update();
          }
          // Both flags are cleared before Refresh, so a later Save with no new setter calls skips
          // the database.
          isChanged = false;
          this.Refresh();
        }
        
        return this.returnStatus;
      }
    }

    #endregion


    #region Static Methods


    public static bool DoesExist(int idValue)
    {      
      return MealsProvidedMsSqlSrv.DoesExist(idValue);
    }


    #endregion

    #region ToString Methods

    public override string ToString()
    {
      return id.ToString();
    }

    /// <summary>
    /// Unknown names fall back to the id. DateOfMeal and TimeLastPrinted are formatted with the
    /// current culture, and a string field that was set to null through its setter throws here.
    /// </summary>
    public virtual string ToString(string prop)
    {
      if (prop == "ID")
        return id.ToString();
      else if (prop == "DateOfMeal")
        return dateOfMeal.ToString();
      else if (prop == "InstitutionId")
        return institutionId.ToString();
      else if (prop == "VolunteerId")
        return volunteerId.ToString();
      else if (prop == "NumberOfMeals")
        return numberOfMeals.ToString();
      else if (prop == "IsUnscheduled")
        return isUnscheduled.ToString();
      else if (prop == "NameOfUnscheduled")
        return nameOfUnscheduled.ToString();
      else if (prop == "HowAdded")
        return howAdded.ToString();
      else if (prop == "IsReprinted")
        return isReprinted.ToString();
      else if (prop == "TimeLastPrinted")
        return timeLastPrinted.ToString();
      else if (prop == "IsRemovedFromList")
        return isRemovedFromList.ToString();
      else if (prop == "Version")
        return version.ToString();
      else 
        return ToString();
    }

    #endregion
  }
}
