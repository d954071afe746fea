/*
 * Holds one game type record (id, name, code and version) and decides how it is saved. The id and
 * row constructors and FillDataNew all go through FillCommon, which attaches a GameTypeMsSqlSrv
 * bound to this object. Property setters flag the object as changed. Save uses that flag together
 * with isNew and isDeleted to choose between delete, insert, update or doing nothing, and it
 * validates first unless the connection bypasses validation.
 */
using System;
using System.Data;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
  public abstract class GameTypeBase : EntityBase
  {
    #region Data Members ...

    /// <summary>
    /// Fields are protected internal so GameTypeMsSqlSrv can write them directly while loading a
    /// row; this bypasses the setters and so leaves the changed flag alone.
    /// </summary>
    protected internal int id;
    protected internal string name;
    protected internal string code;
    protected internal int version;

    #endregion Data Members

    #region Public Members ...

    /// <summary>
    /// ID has no setter; id changes only when a row is loaded or when Save stores the key returned
    /// by an insert.
    /// </summary>
    public int ID
    {
      get {return id;}
    }

    public string Name
    {
      get {return name;}
      // Any assignment marks the object changed, even one that repeats the current value, so the
      // next Save writes it back.
      set
      {
        isChanged = true;
        name = (string) value;
      }
    }

    public string Code
    {
      get {return code;}
      set
      {
        isChanged = true;
        code = (string) value;
      }
    }

    public int Version
    {
      get {return version;}
    }

    #endregion Public Members

    #region Constructors and Destructor ...

    protected GameTypeBase(ApplicationConnection appCon) : base(appCon)
    {
      // This constructor has been provided to keep the
      // inheritance chain behavior intact.
    }

    // Constructor is protected because derived classes
    // make instances of this class.
    protected GameTypeBase(Int32 id, ApplicationConnection appCon) : base(appCon)
    {
      FillData(id);
    }

    protected GameTypeBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
    {
      // The row's Id column must hold a non-null int; a DBNull there makes this cast throw before
      // anything is loaded.
      FillCommon((int) dr["Id"]);
      Populate(dr);
    }


    /// <summary>
    /// Prepares an unsaved object with id 0, version 1, an empty name and code, and isNew set so
    /// that the first Save inserts instead of updating.
    /// </summary>
    protected void FillDataNew()
    {
      FillCommon(0);
      isNew   = true;
      name   = string.Empty;
      code   = string.Empty;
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
      // The data service is created here, before Refresh or Populate run, because Save's insert,
      // update and delete all go through it.
      dataSrv = new GameTypeMsSqlSrv(this);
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

    #region Name

    protected static ReturnStatus ValidateName(string value)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "GameType";
      returnStatus.PropertyName = "Name";

      // Each check runs only while the status is still Valid, so an empty name reports only the
      // required message. A 51-character name passes the first check and fails the second with
      // length (51).
      if (returnStatus.Status == ReturnStatusIndicator.Valid && value == string.Empty)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "Error: 'Name' is a required. No value is entered.";
      }

      if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 50)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "Error: 'Name' length (" + value.Length + ") is greater than 50 characters.";
      }

      return returnStatus;
    }

    #endregion Name

    #region Code

    protected static ReturnStatus ValidateCode(string value)
    {
      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "GameType";
      returnStatus.PropertyName = "Code";

      if (returnStatus.Status == ReturnStatusIndicator.Valid && value == string.Empty)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "Error: 'Code' is a required. No value is entered.";
      }

      // Code is capped at 5 characters: 'ABCDE' passes and 'ABCDEF' fails with length (6).
      if (returnStatus.Status == ReturnStatusIndicator.Valid && value.Length > 5)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "Error: 'Code' length (" + value.Length + ") is greater than 5 characters.";
      }

      return returnStatus;
    }

    #endregion Code

    #endregion Business Rules

    #region Database Methods ...

    public override ReturnStatus Save()
    {
      // A deleted object is removed without validation and returns the status left from earlier,
      // not a fresh one.
      if (isDeleted)
      {
        dataSrv.Delete();
        return returnStatus;
      }
      else
      {
        if (appCon.BypassValidation)
          returnStatus.Clear();
        else
          returnStatus = Validate();

        // Any status other than Valid aborts the save by throwing, so nothing reaches the
        // database.
        if (returnStatus.Status != ReturnStatusIndicator.Valid)
          throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);

        if (isChanged)
        {
	      if (isNew)
	      {
	        // Insert returns the key to keep, and clearing isNew makes the next Save update this
	        // row.
	        id = dataSrv.Insert();
	        isNew = false;
          }
	      else
	      {
	        dataSrv.Update();
	      }
          // The flag is cleared before Refresh; an unchanged object skips both the write and the
          // reload.
          isChanged = false;
          Refresh();
        }
        return returnStatus;
      }
    }

    public static bool DoesExist(int idValue)
    {
      return GameTypeMsSqlSrv.DoesExist(idValue);
    }

    #endregion Database Methods

    public override string ToString()
    {
      return id.ToString();
    }


    /// <summary>
    /// Property names must match exactly, including case; anything else, such as "name", falls back
    /// to ToString and returns the id.
    /// </summary>
    public virtual string ToString(string prop)
    {
      if(prop == "ID")
        return id.ToString();
      else if(prop == "Name")
        return name.ToString();
      else if(prop == "Code")
        return code.ToString();
      else if(prop == "Version")
        return version.ToString();
      else //your default...
        return ToString();
    }

  }
}
