using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
  /// <summary>
  /// StaffTitleBase Class: Base Class to the component StaffTitleBase object class.
  /// 
  /// This is the StaffTitleBase object class.
  /// It provides access to the properties of a single row within
  /// the StaffTitle table. It derives from the Welneria.Vtk.Kernel.Common.EntityBase
  /// class.
  /// </summary>
  public abstract class StaffTitleBase : EntityBase
  {
    #region Protected Class Field Members
    protected internal int id;
    protected internal string title;
    protected internal bool isVolChiefSupervisor;
    protected internal string description;
    protected internal string scope;
    protected internal int institutionId;
    protected internal int version;  // Note: Version is not updateable
    #endregion

    #region Construction
    /// <summary>
    /// Default Constructor.
    /// 
    /// This is the default constructor that creates an
    /// empty object.
    /// </summary>
    protected StaffTitleBase(ApplicationConnection appCon)
    : base (appCon)
    {
    }

    /// <summary>
    /// Primary Key Constructor.
    /// 
    /// This constructor creates a object based its PK.
    /// </summary>
    protected StaffTitleBase(int id, ApplicationConnection appCon)
    : base (appCon)
    {
      FillData(id);
    }

    protected StaffTitleBase(DataRow dr, ApplicationConnection appCon)
    : base (appCon)
    {
      // The row must have an int "Id" column. Populate fills the remaining fields.
      FillCommon((int)dr["Id"]);
      Populate(dr);
    }

    /// <summary>
    /// FillDataNew creates a new and empty object ready to insert a new row.
    /// </summary>
    protected void FillDataNew()
    {
      // Common Settings
      FillCommon(0);
      isNew = true; // Note: Explicity set, as differs from base
      
      // Defaults
           
      title = string.Empty;
      isVolChiefSupervisor = false;
      description = string.Empty;
      scope = string.Empty;
      // int.MinValue marks no institution, and ValidateInstitutionId skips it.
      institutionId = System.Int32.MinValue;
      version = 1;
    }

    /// <summary>
    /// FillData fills the object with data.
    /// </summary>
    /// <param name="id">The Id.</param>
    private void FillData(int id)
    {
      // Common Settings
      FillCommon(id);

      // Data Operation
      Refresh();
    }

    /// <summary>
    /// FillCommon fills common data across all object constructors.
    /// </summary>
    private void FillCommon(int id)
    {
      this.id = id;
      allowDelete = true;
      allowUnDelete = true;
      // Every constructor path ends here, so dataSrv is set before Refresh, Save or Dispose use
      // it.
      dataSrv = new StaffTitleMsSqlSrv(this);
    }

    public override void Dispose()
    {
      dataSrv.Dispose();
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Id: Get Only.
    /// </summary>
    public int ID
    {
      get { return id; }
    }

    /// <summary>
    /// Title.
    /// </summary>
    /// <note>
    /// Allow nulls: False
    /// Minimum length: 1
    /// Maximum length: 30
    /// </note>
    public string Title
    {
      get
        {
        return title;
        }

      set  
        {
        isChanged = true;
        title = value;
        }
    }

    /// <summary>
    /// IsVolChiefSupervisor.
    /// </summary>
    /// <note>
    /// Allow nulls: False
    /// </note>
    public bool IsVolChiefSupervisor
    {
      get
        {
        return isVolChiefSupervisor;
        }

      set  
        {
        isChanged = true;
        isVolChiefSupervisor = value;
        }
    }

    /// <summary>
    /// Description.
    /// </summary>
    /// <note>
    /// Allow nulls: True
    /// Minimum length: 0
    /// Maximum length: 250
    /// </note>
    public string Description
    {
      get
        {
        return description;
        }

      set  
        {
        isChanged = true;
        description = value;
        }
    }

    /// <summary>
    /// Scope.
    /// </summary>
    /// <note>
    /// Allow nulls: True
    /// Minimum length: 0
    /// Maximum length: 1
    /// </note>
    public string Scope
    {
      get
        {
        return scope;
        }

      set  
        {
        isChanged = true;
        scope = value;
        }
    }

    /// <summary>
    /// InstitutionId.
    /// </summary>
    /// <note>
    /// Allow nulls: True
    /// </note>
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

    /// <summary>
    /// Version: Get Only.
    /// This is the concurrency Version that is incremented by SQL Server each time a row changes.
    /// </summary>
    /// <returns>Version.</returns>
    public int Version
    {
      get { return version; }
    }
    #endregion

    #region Protected Static Validation Methods
    protected static ReturnStatus ValidateTitle(string value)
    {
      ReturnStatus ret = new ReturnStatus();
      ret.ClassName = "StaffTitle";
      ret.PropertyName = "Title";

      // Checks run in order, so only the first failure is reported. A 31-character title gives
      // "'Title' length (31) is greater than 30 characters."
      if (ret.Status == ReturnStatusIndicator.Success && value == string.Empty)
      {
        ret.Status = ReturnStatusIndicator.Error;
        ret.ErrorText = "'Title' is a required. No value is entered.";
      }

      if (ret.Status == ReturnStatusIndicator.Success && value.Length > 30)
      {
        ret.Status = ReturnStatusIndicator.Error;
        ret.ErrorText = "'Title' length (" + value.Length + ") is greater than 30 characters.";
      }
      return ret;
    }

    protected static ReturnStatus ValidateIsVolChiefSupervisor(bool value)
    {
      ReturnStatus ret = new ReturnStatus();
      ret.ClassName = "StaffTitle";
      ret.PropertyName = "IsVolChiefSupervisor";

      // No rule applies; both values return the default status.
      if (!value) 
        return ret;

      return ret;
    }

    protected static ReturnStatus ValidateDescription(string value)
    {
      ReturnStatus ret = new ReturnStatus();
      ret.ClassName = "StaffTitle";
      ret.PropertyName = "Description";

      // Empty means no value and is accepted without the length check.
      if (value == string.Empty) return ret;

      if (ret.Status == ReturnStatusIndicator.Success && value.Length > 250)
      {
        ret.Status = ReturnStatusIndicator.Error;
        ret.ErrorText = "'Description' length (" + value.Length + ") is greater than 250 characters.";
      }
      return ret;
    }

    protected static ReturnStatus ValidateScope(string value)
    {
      ReturnStatus ret = new ReturnStatus();
      ret.ClassName = "StaffTitle";
      ret.PropertyName = "Scope";

      // Scope holds at most one character, so "AB" fails with length 2.
      if (value == string.Empty) return ret;

      if (ret.Status == ReturnStatusIndicator.Success && value.Length > 1)
      {
        ret.Status = ReturnStatusIndicator.Error;
        ret.ErrorText = "'Scope' length (" + value.Length + ") is greater than 1 characters.";
      }
      return ret;
    }

    protected static ReturnStatus ValidateInstitutionId(int value, ApplicationConnection appCon)
    {
      ReturnStatus ret = new ReturnStatus();
      ret.ClassName = "StaffTitle";
      ret.PropertyName = "InstitutionId";

      // int.MinValue means no institution and skips the check. The existence lookup runs only when
      // appCon.DoForeignKeyChecks is on; with it off, any id passes.
      if (value == System.Int32.MinValue) return ret;

      if (ret.Status == ReturnStatusIndicator.Success &&
          appCon.DoForeignKeyChecks &&
          !(InstitutionBase.DoesExist(value)))
      {
        ret.Status = ReturnStatusIndicator.Error;
        ret.ErrorText = "'InstitutionId' is not valid. (" + value + ")";
      }
      return ret;
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// A deleted entity is removed and returns the previous status without validation. Otherwise
    /// validation runs before any write.
    /// </summary>
    public override ReturnStatus Save()
    {
      // Deleted
      if (isDeleted == true)
      { 
        dataSrv.Delete();
        return returnStatus;
      }

      // Validate
      if (appCon.BypassValidation)
        returnStatus.Clear();
      else
        returnStatus = Validate();
      // A failed validation throws before anything is written.
      if (returnStatus.Status != ReturnStatusIndicator.Success) throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);

      // Save
      if (isChanged == true)
      {
        if (isNew == true)
        {
          // The id from Insert replaces the 0 set by FillDataNew, and Refresh below reloads by it.
          id = dataSrv.Insert();
          isNew = false;
        }
        else
        {
          dataSrv.Update();
        }

        isChanged = false;

        // Synch Up Concurrency Fields
        Refresh();
      }
      return returnStatus;
    }

    public static bool DoesExist(int idValue)
    {
      return StaffTitleMsSqlSrv.DoesExist(idValue);
    }
    public override string ToString()
    {
      return this.id.ToString();
    }

    public virtual string ToString(string prop)
    {
      // Unknown property names fall back to the id.
      if (prop == "ID") return this.id.ToString();
      else if (prop == "Title") return this.title.ToString();
      else if (prop == "IsVolChiefSupervisor") return this.isVolChiefSupervisor.ToString();
      else if (prop == "Description") return this.description.ToString();
      else if (prop == "Scope") return this.scope.ToString();
      else if (prop == "InstitutionId") return this.institutionId.ToString();
      else if (prop == "Version") return this.version.ToString();
      else return this.ToString();
    }

    #endregion
  }
}
