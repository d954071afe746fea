/*
 * Represents one institution record, with its name, station number, parent institution,
 * administrative parent, address and state, and governs how it is checked and saved. The id and
 * row constructors and FillDataNew share FillCommon, which attaches an InstitutionMsSqlSrv, and
 * every setter marks the object changed. The per-field validators treat empty strings and
 * int.MinValue as not entered and enforce length limits. When the connection asks for foreign key
 * checks, they also look up referenced ids through DoesExist on this class, AdministrativeUnitBase
 * and StateBase. Save picks delete, insert, update or nothing from the deleted, new and changed
 * flags.
 */
using System;
using System.Data;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
  public abstract class InstitutionBase : EntityBase
  {
    #region Data Members ...

    /// <summary>
    /// Fields are protected internal so the data service can write them while loading; this
    /// bypasses the setters and leaves the changed flag untouched. Unset int references hold
    /// int.MinValue.
    /// </summary>
    protected internal int id;
    protected internal string nameOfInstitution;
    protected internal string stationNumber;
    protected internal int parentInstitutionId;
    protected internal int administrativeParentId;
    protected internal string streetAddress1;
    protected internal string streetAddress2;
    protected internal string city;
    protected internal int stateId;
    protected internal string zipCode;
    protected internal int version;

    #endregion Data Members

    #region Public Members ...

    public int ID
    {
      get {return id;}
    }

    public string NameOfInstitution
    {
      get {return nameOfInstitution;}
      // Every setter flags the object changed on any assignment, even of the same value, so the
      // next Save writes it.
      set
      {
        isChanged = true;
        nameOfInstitution = (string) value;
      }
    }

    public string StationNumber
    {
      get {return stationNumber;}
      set
      {
        isChanged = true;
        stationNumber = (string) value;
      }
    }

    /// <summary>
    /// ParentInstitutionId refers to another institution, and int.MinValue means there is none.
    /// </summary>
    public int ParentInstitutionId
    {
      get {return parentInstitutionId;}
      set
      {
        isChanged = true;
        parentInstitutionId = (int) value;
      }
    }

    public int AdministrativeParentId
    {
      get {return administrativeParentId;}
      set
      {
        isChanged = true;
        administrativeParentId = (int) value;
      }
    }

    public string StreetAddress1
    {
      get {return streetAddress1;}
      set
      {
        isChanged = true;
        streetAddress1 = (string) value;
      }
    }

    public string StreetAddress2
    {
      get {return streetAddress2;}
      set
      {
        isChanged = true;
        streetAddress2 = (string) value;
      }
    }

    public string City
    {
      get {return city;}
      set
      {
        isChanged = true;
        city = (string) value;
      }
    }

    public int StateId
    {
      get {return stateId;}
      set
      {
        isChanged = true;
        stateId = (int) value;
      }
    }

    public string ZipCode
    {
      get {return zipCode;}
      set
      {
        isChanged = true;
        zipCode = (string) value;
      }
    }


    public int Version
    {
      get {return version;}
    }

    #endregion Public Members

    #region Constructors and Destructor ...

    /// <summary>
    /// Unlike the other two constructors, this one does not call FillCommon; for a new object,
    /// FillDataNew does that.
    /// </summary>
    protected InstitutionBase(ApplicationConnection appCon) : base(appCon)
    {
      // This constructor has been provided to keep the
      // inheritance chain behavior intact.
    }

    // Constructor is protected because derived classes
    // make instances of this class.
    protected InstitutionBase(Int32 id, ApplicationConnection appCon) : base(appCon)
    {
      FillData(id);
    }

    protected InstitutionBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
    {
      // The Id column must hold a non-null int; a DBNull makes this cast throw.
      FillCommon((int) dr["Id"]);
      Populate(dr);
    }


    /// <summary>
    /// A fresh institution has id 0, version 1, empty strings and int.MinValue in every reference
    /// id. StateId therefore fails validation until a real state is assigned, while the two parent
    /// ids stay optional.
    /// </summary>
    protected void FillDataNew()
    {
      FillCommon(0);
      isNew   = true;
      nameOfInstitution   = string.Empty;
      stationNumber   = string.Empty;
      parentInstitutionId   = int.MinValue;
      administrativeParentId   = int.MinValue;
      streetAddress1   = string.Empty;
      streetAddress2   = string.Empty;
      city   = string.Empty;
      stateId   = int.MinValue;
      zipCode   = string.Empty;
      version   = 1;
    }

    private void FillData(Int32 id)
    {
      FillCommon(id);
      Refresh();
    }

    private void FillCommon(Int32 id)
    {
      this.id = id;
      allowDelete = true;
      allowUnDelete = true;
      // The data service receives this object so that it can read and write the protected internal
      // fields directly.
      dataSrv = new InstitutionMsSqlSrv(this);
    }

    public override void Dispose()
    {
      dataSrv.Dispose();
    }

    #endregion Constructors and Destructor

    #region Business Rules ...

    // Business rules are assertions about the data. 
    // These are not the same as validation rules. Validation
    // rules are context specific, business rules are not.

    #region NameOfInstitution

    protected static ReturnStatus ValidateNameOfInstitution(string value)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "Institution";
      returnStatus.PropertyName = "NameOfInstitution";

      // The name is required and capped at 30 characters, so a 31-character name fails with length
      // (31). The second check is skipped once the first has failed.
      if (returnStatus.Status == ReturnStatusIndicator.Valid && value == string.Empty)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'NameOfInstitution' is a required. No value is entered.";
      }

      if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 30)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'NameOfInstitution' length (" + value.Length + ") is greater than 30 characters.";
      }

      return returnStatus;
    }

    #endregion NameOfInstitution

    #region StationNumber

    protected static ReturnStatus ValidateStationNumber(string value)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "Institution";
      returnStatus.PropertyName = "StationNumber";

      if (returnStatus.Status == ReturnStatusIndicator.Valid && value == string.Empty)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'StationNumber' is a required. No value is entered.";
      }

      // Station numbers are required and hold up to 7 characters: '1234567' passes and '12345678'
      // fails with length (8).
      if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 7)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'StationNumber' length (" + value.Length + ") is greater than 7 characters.";
      }

      return returnStatus;
    }

    #endregion StationNumber

    #region ParentInstitutionId 

    protected static ReturnStatus ValidateParentInstitutionId(int value, ApplicationConnection appCon)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "Institution";
      returnStatus.PropertyName = "ParentInstitutionId";

      // int.MinValue means no parent; that is valid and skips the lookup.
      if (value == int.MinValue)
		return returnStatus;

      // The parent must be an existing institution, looked up through this class's own DoesExist.
      // With DoForeignKeyChecks off, any id passes.
      if (returnStatus.Status == ReturnStatusIndicator.Valid && appCon.DoForeignKeyChecks && !DoesExist(value))
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'ParentInstitutionId' is not valid. (" + value + ")";
      }

      return returnStatus;
    }

    #endregion ParentInstitutionId 

    #region AdministrativeParentId 

    protected static ReturnStatus ValidateAdministrativeParentId(int value, ApplicationConnection appCon)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "Institution";
      returnStatus.PropertyName = "AdministrativeParentId";

      if (value == int.MinValue)
		return returnStatus;

      // The administrative parent is looked up among administrative units, not among institutions.
      if (returnStatus.Status == ReturnStatusIndicator.Valid && appCon.DoForeignKeyChecks && !AdministrativeUnitBase.DoesExist(value))
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'AdministrativeParentId' is not valid. (" + value + ")";
      }

      return returnStatus;
    }

    #endregion AdministrativeParentId 

    #region StreetAddress1

    protected static ReturnStatus ValidateStreetAddress1(string value)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "Institution";
      returnStatus.PropertyName = "StreetAddress1";

      // The street address is optional: an empty value returns at once, and only entered values
      // are held to 35 characters.
      if (value == string.Empty)
		return returnStatus;

      if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 35)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'StreetAddress1' length (" + value.Length + ") is greater than 35 characters.";
      }

      return returnStatus;
    }

    #endregion StreetAddress1

    #region StreetAddress2

    protected static ReturnStatus ValidateStreetAddress2(string value)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "Institution";
      returnStatus.PropertyName = "StreetAddress2";

      if (value == string.Empty)
		return returnStatus;

      if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 35)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'StreetAddress2' length (" + value.Length + ") is greater than 35 characters.";
      }

      return returnStatus;
    }

    #endregion StreetAddress2

    #region City

    protected static ReturnStatus ValidateCity(string value)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "Institution";
      returnStatus.PropertyName = "City";

      // The city is optional; entered values longer than 30 characters fail.
      if (value == string.Empty)
		return returnStatus;

      if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 30)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'City' length (" + value.Length + ") is greater than 30 characters.";
      }

      return returnStatus;
    }

    #endregion City

    #region StateId 

    protected static ReturnStatus ValidateStateId(int value, ApplicationConnection appCon)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "Institution";
      returnStatus.PropertyName = "StateId";

	  // Unlike the parent ids, StateId is required and int.MinValue is rejected. That failure also
	  // skips the foreign key lookup, so only the required message is reported.
	  if (returnStatus.Status == ReturnStatusIndicator.Valid && value == int.MinValue)
	  {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'StateId' is a required. No value is entered.";
	  }

      // With foreign key checks on, an id that StateBase.DoesExist does not find is rejected.
      if (returnStatus.Status == ReturnStatusIndicator.Valid && appCon.DoForeignKeyChecks && !StateBase.DoesExist(value))
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'StateId' is not valid. (" + value + ")";
      }

      return returnStatus;
    }

    #endregion StateId 

    #region ZipCode

    protected static ReturnStatus ValidateZipCode(string value)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "Institution";
      returnStatus.PropertyName = "ZipCode";

      // The zip code is optional, and an entered value of 11 characters fails with length (11).
      if (value == string.Empty)
		return returnStatus;

      if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 10)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "'ZipCode' length (" + value.Length + ") is greater than 10 characters.";
      }

      return returnStatus;
    }

    #endregion ZipCode

    #endregion Business Rules

    #region Database Methods ...

    public override ReturnStatus Save()
    {
      // A deleted institution is removed without validation and returns the status kept from
      // earlier.
      if (isDeleted)
      {
        dataSrv.Delete();
        return returnStatus;
      }
      else
      {
        // With BypassValidation on, the stored status is cleared rather than recomputed by
        // Validate.
        if (appCon.BypassValidation)
          returnStatus.Clear();
        else
          returnStatus = Validate();

        // A non-Valid status stops the save with a WelneriaValidationException that carries the
        // failing class and property names.
        if (returnStatus.Status != ReturnStatusIndicator.Valid)
          throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);

        if (isChanged)
        {
	      if (isNew)
	      {
	        // The key returned by the insert replaces id 0, and clearing isNew makes later saves
	        // update instead.
	        id = dataSrv.Insert();
	        isNew = false;
          }
	      else
	      {
	        dataSrv.Update();
	      }
          // The changed flag is cleared before Refresh reloads the record; an unchanged object
          // skips both the write and the reload.
          isChanged = false;
          Refresh();
        }
        return returnStatus;
      }
    }

    public static bool DoesExist(int idValue)
    {
      // ValidateParentInstitutionId also relies on this method to confirm that a parent
      // institution exists.
      return InstitutionMsSqlSrv.DoesExist(idValue);
    }

    #endregion Database Methods

    public override string ToString()
    {
      return id.ToString();
    }


    /// <summary>
    /// Names must match exactly, including case, and unknown ones return the id. Unset reference
    /// ids print as -2147483648, so a new object's ToString("StateId") shows that value until a
    /// state is set.
    /// </summary>
    public virtual string ToString(string prop)
    {
      if(prop == "ID")
        return id.ToString();
      else if(prop == "NameOfInstitution")
        return nameOfInstitution.ToString();
      else if(prop == "StationNumber")
        return stationNumber.ToString();
      else if(prop == "ParentInstitutionId")
        return parentInstitutionId.ToString();
      else if(prop == "AdministrativeParentId")
        return administrativeParentId.ToString();
      else if(prop == "StreetAddress1")
        return streetAddress1.ToString();
      else if(prop == "StreetAddress2")
        return streetAddress2.ToString();
      else if(prop == "City")
        return city.ToString();
      else if(prop == "StateId")
        return stateId.ToString();
      else if(prop == "ZipCode")
        return zipCode.ToString();

      else if(prop == "Version")
        return version.ToString();
      else //your default...
        return ToString();
    }

  }
}
