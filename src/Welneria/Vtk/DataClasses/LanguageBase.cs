/*
 * Holds a read-only language record whose fields are filled by a LanguageMsSqlSrv created for it.
 * The id constructor stores the id, creates that service and then calls Refresh. The DataRow
 * constructor takes the id from the row's Id column and passes the row to Populate. Properties
 * expose the fields through getters only, and ToString(prop) picks one field by property name.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
  public abstract class LanguageBase : EntityBase
  {

    #region FIELDS

    /// <summary>
    /// These are protected internal, so LanguageMsSqlSrv in this assembly writes them directly when
    /// it populates; the public properties only read them.
    /// </summary>
    protected internal int id;
    protected internal string languageName;
    protected internal string culture;
    protected internal string cultureIdentifier;
    protected internal string countryOrRegion;
    protected internal string languageWithLocale;
    protected internal int version;

    #endregion


    #region Properties

    public int ID
    {
      get 
      {
        return id;
      }
    }
    
    public string LanguageName
    {
      get 
      {
        return languageName;
      }
    }
    
    public string Culture
    {
      get 
      {
        return culture;
      }
    }
    
    public string CultureIdentifier
    {
      get 
      {
        return cultureIdentifier;
      }
    }
    
    public string CountryOrRegion
    {
      get 
      {
        return countryOrRegion;
      }
    }
    
    public string LanguageWithLocale
    {
      get 
      {
        return languageWithLocale;
      }
    }
    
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
    /// FillCommon runs before Refresh, so the id and the data service are already set when Refresh
    /// is called.
    /// </summary>
    protected LanguageBase(int id, ApplicationConnection appCon) : base(appCon)
    {
      FillData(id);
    }

    /// <summary>
    /// The Id column must be a non-null int; a DBNull value makes the cast throw
    /// InvalidCastException before any field is set.
    /// </summary>
    protected LanguageBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
    {      
      FillCommon((int) dr["Id"]);
      Populate(dr);
    }

    #endregion


    #region Public Methods

    private void FillData(int id)
    {
      FillCommon(id);
      Refresh();
    }

    private void FillCommon(int id)
    {
      this.id = id;
      dataSrv = new LanguageMsSqlSrv(this);
    }


    public override void Dispose()
    {
      dataSrv.Dispose();
    }
    
    #endregion


    #region Static Methods


    public static bool DoesExist(int idValue)
    {      
      return LanguageMsSqlSrv.DoesExist(idValue);
    }


    #endregion

    #region ToString Methods

    public override string ToString()
    {
      return id.ToString();
    }

    /// <summary>
    /// Names are matched exactly and case-sensitively; any other name, including null, falls back
    /// to ToString(), which gives the id.
    /// </summary>
    public virtual string ToString(string prop)
    {
      if (prop == "ID")
        return id.ToString();
      else if (prop == "LanguageName")
        return languageName.ToString();
      else if (prop == "Culture")
        return culture.ToString();
      else if (prop == "CultureIdentifier")
        return cultureIdentifier.ToString();
      else if (prop == "CountryOrRegion")
        return countryOrRegion.ToString();
      else if (prop == "LanguageWithLocale")
        return languageWithLocale.ToString();
      else if (prop == "Version")
        return version.ToString();
      else 
        return ToString();
    }

    #endregion
  }
}
