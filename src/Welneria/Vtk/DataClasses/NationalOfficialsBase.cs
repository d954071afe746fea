/*
 * Keeps one national official's record in memory, tracks whether it has been edited, checks each
 * value against fixed rules, and sends inserts, updates and deletes through a
 * NationalOfficialsMsSqlSrv data service created per instance. An instance is loaded by id, built
 * from a DataRow, or set up blank through FillDataNew. Property setters store the value and raise
 * the isChanged flag. Save then deletes, or validates and inserts or updates, and reloads the
 * record. The static Validate* methods hold the per-property rules, each returning a ReturnStatus
 * that names the class and property it checked.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
  // This class represents the Base for <see cref = "NationalOfficials"> NationalOfficials </see>.
  public abstract class
  NationalOfficialsBase
    : EntityBase
  {
  #region Attribute declarations

    // Attributes
    protected internal int id;
    protected internal string lastName;
    protected internal string firstName;
    protected internal string middleName;
    protected internal string namePrefix;
    protected internal string nameSuffix;
    /// <summary>
    /// The three display and report name fields have no public setters, so callers can only read
    /// them; they change when the record is filled or reloaded, not through property assignment.
    /// </summary>
    protected internal string lowerCaseNameForDisplay;
    protected internal string uppercaseNameForDisplay;
    protected internal string fullNameForReports;
    protected internal string title;
    /// <summary>
    /// int.MinValue here and in stateId marks "no value entered"; ValidateOrganizationId and
    /// ValidateStateId report that value as a missing required field.
    /// </summary>
    protected internal int organizationId;
    protected internal string streetAddress1;
    protected internal string city;
    protected internal int stateId;
    protected internal string zip;
    protected internal string telephone;
    /// <summary>
    /// DateTime.MinValue marks an unset appointment date, the value FillDataNew assigns.
    /// </summary>
    protected internal DateTime dateAppointed;
    protected internal bool isNationalCertifyingOfficial;
    /// <summary>
    /// Read-only through the Version property; a blank record starts at 1.
    /// </summary>
    protected internal int version;
    protected internal string nationalRepORNationalDep;

  #endregion



  #region Constructor(s)

    /// <summary>
    /// Only hands the connection to the base; it sets no id and creates no data service, so the
    /// caller must follow up with FillDataNew or its own setup.
    /// </summary>
    protected NationalOfficialsBase( ApplicationConnection appCon ) : base( appCon )
    {
      
    }

    protected NationalOfficialsBase( int id, ApplicationConnection appCon ) : base( appCon )
    {
      // Loads the stored record for this id by setting it up and then calling Refresh.
      FillData( id );
    }

    protected NationalOfficialsBase( DataRow dr, ApplicationConnection appCon ) : base( appCon )
    {
      // The unboxing cast requires the "Id" column to hold a boxed int; a DBNull or another
      // numeric type throws InvalidCastException before any field is set.
      FillCommon( (int) dr["Id"] );
      // Called after FillCommon, so the id and data service are already in place when the row's
      // values are applied.
      Populate( dr );
    }

    /// <summary>
    /// Prepares an unsaved record: id 0, isNew set so Save inserts rather than updates, strings
    /// empty, the two foreign keys at int.MinValue and Version at 1.
    /// </summary>
    protected void FillDataNew()
    {
      FillCommon( 0 );
      // Save reads this flag to choose Insert over Update.
      isNew = true;
      lastName = string.Empty;
      firstName = string.Empty;
      middleName = string.Empty;
      namePrefix = string.Empty;
      nameSuffix = string.Empty;
      lowerCaseNameForDisplay = string.Empty;
      uppercaseNameForDisplay = string.Empty;
      fullNameForReports = string.Empty;
      title = string.Empty;
      organizationId = int.MinValue;
      streetAddress1 = string.Empty;
      city = string.Empty;
      stateId = int.MinValue;
      zip = string.Empty;
      telephone = string.Empty;
      dateAppointed = DateTime.MinValue;
      isNationalCertifyingOfficial = false;
      version = 1;
      nationalRepORNationalDep = string.Empty;
    }

    /// <summary>
    /// Used by the id constructor; FillCommon runs first so that id and dataSrv are already set
    /// when Refresh runs.
    /// </summary>
    private void FillData( int id )
    {
      FillCommon( id );
      Refresh();
    }

    /// <summary>
    /// Shared by every loading path: records the id, permits delete and undelete, and gives the
    /// data service a reference to this entity.
    /// </summary>
    private void FillCommon( int id )
    {
      this.id = id;
      allowDelete = true;
      allowUnDelete = true;
      dataSrv = new NationalOfficialsMsSqlSrv( this );
    }

  #endregion

    /// <summary>
    /// Releases the per-instance data service created in FillCommon.
    /// </summary>
    public override void Dispose()
    {
      dataSrv.Dispose();
    }

  #region Properties

    /// <summary>
    /// Read-only; the id changes only in FillCommon or when Save stores the value returned by
    /// Insert for a new record.
    /// </summary>
    public int ID
    {
      get { return this.id; }
    }

    public string LastName
    {
      get { return this.lastName; }
      // Each writable property works the same way: any assignment, even of the value already held,
      // sets isChanged, so the next Save writes the record. No setter validates; the rules run
      // only when Save calls Validate.
      set
      {
        isChanged = true;
        this.lastName = value;
      }
    }

    public string FirstName
    {
      get { return this.firstName; }
      set
      {
        isChanged = true;
        this.firstName = value;
      }
    }

    public string MiddleName
    {
      get { return this.middleName; }
      set
      {
        isChanged = true;
        this.middleName = value;
      }
    }

    public string NamePrefix
    {
      get { return this.namePrefix; }
      set
      {
        isChanged = true;
        this.namePrefix = value;
      }
    }

    public string NameSuffix
    {
      get { return this.nameSuffix; }
      set
      {
        isChanged = true;
        this.nameSuffix = value;
      }
    }

    public string LowerCaseNameForDisplay
    {
      get { return this.lowerCaseNameForDisplay; }
    }

    public string UppercaseNameForDisplay
    {
      get { return this.uppercaseNameForDisplay; }
    }

    public string FullNameForReports
    {
      get { return this.fullNameForReports; }
    }

    public string Title
    {
      get { return this.title; }
      set
      {
        isChanged = true;
        this.title = value;
      }
    }

    public int OrganizationId
    {
      get { return this.organizationId; }
      set
      {
        isChanged = true;
        this.organizationId = value;
      }
    }

    public string StreetAddress1
    {
      get { return this.streetAddress1; }
      set
      {
        isChanged = true;
        this.streetAddress1 = value;
      }
    }

    public string City
    {
      get { return this.city; }
      set
      {
        isChanged = true;
        this.city = value;
      }
    }

    public int StateId
    {
      get { return this.stateId; }
      set
      {
        isChanged = true;
        this.stateId = value;
      }
    }

    public string Zip
    {
      get { return this.zip; }
      set
      {
        isChanged = true;
        this.zip = value;
      }
    }

    public string Telephone
    {
      get { return this.telephone; }
      set
      {
        isChanged = true;
        this.telephone = value;
      }
    }

    public DateTime DateAppointed
    {
      get { return this.dateAppointed; }
      set
      {
        isChanged = true;
        this.dateAppointed = value;
      }
    }

    public bool IsNationalCertifyingOfficial
    {
      get { return this.isNationalCertifyingOfficial; }
      set
      {
        isChanged = true;
        this.isNationalCertifyingOfficial = value;
      }
    }

    public int Version
    {
      get { return this.version; }
    }

    public string NationalRepORNationalDep
    {
      get { return this.nationalRepORNationalDep; }
      set
      {
        isChanged = true;
        this.nationalRepORNationalDep = value;
      }
    }

  #endregion


  #region Validations

    /// <summary>
    /// Required field checked in two steps, where the second runs only while the status is still
    /// Success, so only one error is reported. Example: "" gives the "is a required" error and
    /// skips the length check; a 31-character name passes the first step and fails the second with
    /// "(31)" in the text.
    /// </summary>
    protected static ReturnStatus ValidateLastName( string value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "LastName";
      #region Rules
      if ( rs.Status == ReturnStatusIndicator.Success
        && value == string.Empty )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'LastName' is a required. No value is entered.";
      }
      if ( rs.Status == ReturnStatusIndicator.Success
        && value.Length > 30 )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'LastName' length (" + value.Length +
          ") is greater than 30 characters.";
      }
      #endregion

      return rs;
    }

    /// <summary>
    /// Optional field: an empty string returns the fresh ReturnStatus at once. Otherwise the value
    /// may be at most 30 characters.
    /// </summary>
    protected static ReturnStatus ValidateFirstName( string value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "FirstName";
      #region Rules
      if ( value == string.Empty )
        return rs;
      if ( rs.Status == ReturnStatusIndicator.Success
        && value.Length > 30 )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'FirstName' length (" + value.Length +
          ") is greater than 30 characters.";
      }
      #endregion

      return rs;
    }

    /// <summary>
    /// Optional, like FirstName, with a limit of 20 characters; a 21-character value fails.
    /// </summary>
    protected static ReturnStatus ValidateMiddleName( string value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "MiddleName";
      #region Rules
      if ( value == string.Empty )
        return rs;
      if ( rs.Status == ReturnStatusIndicator.Success
        && value.Length > 20 )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'MiddleName' length (" + value.Length +
          ") is greater than 20 characters.";
      }
      #endregion

      return rs;
    }

    /// <summary>
    /// Optional, at most 10 characters.
    /// </summary>
    protected static ReturnStatus ValidateNamePrefix( string value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "NamePrefix";
      #region Rules
      if ( value == string.Empty )
        return rs;
      if ( rs.Status == ReturnStatusIndicator.Success
        && value.Length > 10 )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'NamePrefix' length (" + value.Length +
          ") is greater than 10 characters.";
      }
      #endregion

      return rs;
    }

    /// <summary>
    /// Optional, at most 10 characters.
    /// </summary>
    protected static ReturnStatus ValidateNameSuffix( string value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "NameSuffix";
      #region Rules
      if ( value == string.Empty )
        return rs;
      if ( rs.Status == ReturnStatusIndicator.Success
        && value.Length > 10 )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'NameSuffix' length (" + value.Length +
          ") is greater than 10 characters.";
      }
      #endregion

      return rs;
    }

    /// <summary>
    /// Optional, at most 30 characters.
    /// </summary>
    protected static ReturnStatus ValidateTitle( string value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "Title";
      #region Rules
      if ( value == string.Empty )
        return rs;
      if ( rs.Status == ReturnStatusIndicator.Success
        && value.Length > 30 )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'Title' length (" + value.Length +
          ") is greater than 30 characters.";
      }
      #endregion

      return rs;
    }

    /// <summary>
    /// Required foreign key. int.MinValue fails the first check, which also keeps that value from
    /// reaching OrganizationBase.DoesExist. The existence lookup runs only when the connection's
    /// DoForeignKeyChecks is true; with it false, any value other than int.MinValue passes.
    /// </summary>
    protected static ReturnStatus ValidateOrganizationId( int value, ApplicationConnection appCon )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "OrganizationId";
      #region Rules
      if ( rs.Status == ReturnStatusIndicator.Success
        && value == int.MinValue )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'OrganizationId' is a required. No value is entered.";
      }
      if ( rs.Status == ReturnStatusIndicator.Success
          && appCon.DoForeignKeyChecks == true
          && OrganizationBase.DoesExist( value ) == false )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'OrganizationId' is not valid. (" + value + ")";
      }
      #endregion

      return rs;
    }

    /// <summary>
    /// Required, at most 35 characters; an empty value fails the required check and skips the
    /// length check.
    /// </summary>
    protected static ReturnStatus ValidateStreetAddress1( string value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "StreetAddress1";
      #region Rules
      if ( rs.Status == ReturnStatusIndicator.Success
        && value == string.Empty )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'StreetAddress1' is a required. No value is entered.";
      }
      if ( rs.Status == ReturnStatusIndicator.Success
        && value.Length > 35 )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'StreetAddress1' length (" + value.Length +
          ") is greater than 35 characters.";
      }
      #endregion

      return rs;
    }

    /// <summary>
    /// Required, at most 30 characters.
    /// </summary>
    protected static ReturnStatus ValidateCity( string value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "City";
      #region Rules
      if ( rs.Status == ReturnStatusIndicator.Success
        && value == string.Empty )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'City' is a required. No value is entered.";
      }
      if ( rs.Status == ReturnStatusIndicator.Success
        && value.Length > 30 )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'City' length (" + value.Length +
          ") is greater than 30 characters.";
      }
      #endregion

      return rs;
    }

    /// <summary>
    /// Same two-step pattern as ValidateOrganizationId, checking existence through
    /// StateBase.DoesExist only when foreign key checks are on.
    /// </summary>
    protected static ReturnStatus ValidateStateId( int value, ApplicationConnection appCon )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "StateId";
      #region Rules
      if ( rs.Status == ReturnStatusIndicator.Success
        && value == int.MinValue )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'StateId' is a required. No value is entered.";
      }
      if ( rs.Status == ReturnStatusIndicator.Success
          && appCon.DoForeignKeyChecks == true
          && StateBase.DoesExist( value ) == false )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'StateId' is not valid. (" + value + ")";
      }
      #endregion

      return rs;
    }

    /// <summary>
    /// Required, at most 10 characters; a 5-digit or 10-character value passes, 11 characters fail.
    /// </summary>
    protected static ReturnStatus ValidateZip( string value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "Zip";
      #region Rules
      if ( rs.Status == ReturnStatusIndicator.Success
        && value == string.Empty )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'Zip' is a required. No value is entered.";
      }
      if ( rs.Status == ReturnStatusIndicator.Success
        && value.Length > 10 )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'Zip' length (" + value.Length +
          ") is greater than 10 characters.";
      }
      #endregion

      return rs;
    }

    /// <summary>
    /// Optional, at most 30 characters.
    /// </summary>
    protected static ReturnStatus ValidateTelephone( string value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "Telephone";
      #region Rules
      if ( value == string.Empty )
        return rs;
      if ( rs.Status == ReturnStatusIndicator.Success
        && value.Length > 30 )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'Telephone' length (" + value.Length +
          ") is greater than 30 characters.";
      }
      #endregion

      return rs;
    }

    protected static ReturnStatus ValidateDateAppointed( DateTime value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "DateAppointed";
      #region Rules
      if ( value == DateTime.MinValue )
        return rs;
      #endregion

      return rs;
    }

    protected static ReturnStatus ValidateIsNationalCertifyingOfficial( bool value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "IsNationalCertifyingOfficial";
      #region Rules
      #endregion

      return rs;
    }

    /// <summary>
    /// Optional single-character field: "" and "X" pass, while "AB" has length 2 and fails with
    /// "greater than 1 characters".
    /// </summary>
    protected static ReturnStatus ValidateNationalRepORNationalDep( string value )
    {
      ReturnStatus rs = new ReturnStatus();
      rs.ClassName = "NationalOfficials";
      rs.PropertyName = "NationalRepORNationalDep";
      #region Rules
      if ( value == string.Empty )
        return rs;
      if ( rs.Status == ReturnStatusIndicator.Success
        && value.Length > 1 )
      {
        rs.Status = ReturnStatusIndicator.DomainRuleError;
        rs.ErrorText = "Error: 'NationalRepORNationalDep' length (" + value.Length +
          ") is greater than 1 characters.";
      }
      #endregion

      return rs;
    }
  #endregion


  #region Public Methods

    /// <summary>
    /// Persists the entity. The order matters: a record flagged deleted is removed without
    /// validation; otherwise the record is validated, then written only if something changed, then
    /// reloaded.
    /// </summary>
    public override ReturnStatus Save()
    {
      if ( isDeleted == true )
      {
        // The deletion path returns the status already held, since no validation runs for it.
        dataSrv.Delete();
        return returnStatus;
      }
      // With BypassValidation set, the held status is cleared and Validate is skipped; otherwise
      // the status from Validate replaces it.
      if ( appCon.BypassValidation == true )
        returnStatus.Clear();
      else
        returnStatus = Validate();
      // Any status other than Success stops the save here with an exception carrying the failing
      // class and property, so nothing is written.
      if ( returnStatus.Status != ReturnStatusIndicator.Success )
        throw new WelneriaValidationException( returnStatus.ErrorText,
          returnStatus.ClassName, returnStatus.PropertyName );
      // An unchanged record makes no database call and is not refreshed, but Save still returns
      // the validation status.
      if ( isChanged == true )
      {
        if ( isNew == true )
        {
          // For a new record Insert supplies the stored id, and isNew is cleared so a later Save
          // updates the same record. Example: a blank record with id 0 and LastName set is
          // inserted, and id takes the returned key.
          id = dataSrv.Insert();
          isNew = false;
        }
        else
          dataSrv.Update();
        // Cleared before Refresh, so a reload leaves the record marked unchanged until a setter
        // runs again.
        isChanged = false;
        Refresh();
      }
      return returnStatus;
    }

    /// <summary>
    /// Static existence check by id that needs no instance; it goes straight to the data service
    /// class. The foreign key checks in other entities can call it the same way this class calls
    /// OrganizationBase.DoesExist.
    /// </summary>
    public static bool DoesExist( int idValue )
    {
      return NationalOfficialsMsSqlSrv.DoesExist( idValue );
    }

    /// <summary>
    /// Returns the id alone, so a blank record prints "0".
    /// </summary>
    public override string ToString()
    {
      return id.ToString();
    }

    /// <summary>
    /// Chooses a field by its exact, case-sensitive property name and returns its text form.
    /// Example: "City" returns the city, while "city" matches nothing and falls back to ToString(),
    /// giving the id. Numbers and DateAppointed use the default formatting of their ToString(),
    /// which for the date follows the current culture.
    /// </summary>
    public virtual string ToString( string prop )
    {
      if ( prop == "ID" )
        return id.ToString();
      else if ( prop == "LastName" )
        return lastName.ToString();
      else if ( prop == "FirstName" )
        return firstName.ToString();
      else if ( prop == "MiddleName" )
        return middleName.ToString();
      else if ( prop == "NamePrefix" )
        return namePrefix.ToString();
      else if ( prop == "NameSuffix" )
        return nameSuffix.ToString();
      else if ( prop == "LowerCaseNameForDisplay" )
        return lowerCaseNameForDisplay.ToString();
      else if ( prop == "UppercaseNameForDisplay" )
        return uppercaseNameForDisplay.ToString();
      else if ( prop == "FullNameForReports" )
        return fullNameForReports.ToString();
      else if ( prop == "Title" )
        return title.ToString();
      else if ( prop == "OrganizationId" )
        return organizationId.ToString();
      else if ( prop == "StreetAddress1" )
        return streetAddress1.ToString();
      else if ( prop == "City" )
        return city.ToString();
      else if ( prop == "StateId" )
        return stateId.ToString();
      else if ( prop == "Zip" )
        return zip.ToString();
      else if ( prop == "Telephone" )
        return telephone.ToString();
      else if ( prop == "DateAppointed" )
        return dateAppointed.ToString();
      else if ( prop == "IsNationalCertifyingOfficial" )
        return isNationalCertifyingOfficial.ToString();
      else if ( prop == "Version" )
        return version.ToString();
      else if ( prop == "NationalRepORNationalDep" )
        return nationalRepORNationalDep.ToString();
      else
        return ToString();
    }

  #endregion

  }
  // End of Class
}
