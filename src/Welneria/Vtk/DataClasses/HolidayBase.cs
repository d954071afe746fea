/*
 * Exposes a holiday row (date, name, federal flag and version) as a read-only object. Every
 * property is get-only, so values arrive only when HolidayMsSqlSrv writes the fields during a
 * load. An instance is built either from an id, which attaches the data service and calls Refresh,
 * or from a DataRow that has already been fetched.
 */
using System;
using System.Data;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
  public abstract class HolidayBase : EntityBase
  {
    #region Data Members ...

    protected internal int id;
    protected internal System.DateTime observanceDate;
    protected internal string holidayName;
    protected internal bool isFederalHoliday;
    protected internal int version;

    #endregion Data Members

    #region Public Members ...

    public int ID
    {
      get {return id;}
    }

    public System.DateTime ObservanceDate
    {
      get {return observanceDate;}
    }

    public string HolidayName
    {
      get {return holidayName;}
    }

    public bool IsFederalHoliday
    {
      get {return isFederalHoliday;}
    }

    

    public int Version
    {
      get {return version;}
    }

    #endregion Public Members

    #region Constructors and Destructor ...

    // Constructor is protected because derived classes
    // make instances of this class.
    protected HolidayBase(Int32 id, ApplicationConnection appCon) : base(appCon)
    {
      FillData(id);
    }

    protected HolidayBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
    {
      // The Id column must hold a non-null int or this cast throws; FillCommon attaches the data
      // service before Populate runs.
      FillCommon((int) dr["Id"]);
      Populate(dr);
    }


    private void FillData(Int32 id)
    {
      FillCommon(id);
      Refresh();
    }

    private void FillCommon(Int32 id)
    {
      this.id = id;
      dataSrv = new HolidayMsSqlSrv(this);
    }

    public override void Dispose()
    {
      dataSrv.Dispose();
    }

    #endregion Constructors and Destructor

    #region Database Methods ...

    public static bool DoesExist(int idValue)
    {
      return HolidayMsSqlSrv.DoesExist(idValue);
    }

    #endregion Database Methods

    public override string ToString()
    {
      return id.ToString();
    }


    /// <summary>
    /// Names must match exactly, including case, and unknown names return the id. ObservanceDate is
    /// formatted with the current culture's default date format.
    /// </summary>
    public virtual string ToString(string prop)
    {
      if(prop == "ID")
        return id.ToString();
      else if(prop == "ObservanceDate")
        return observanceDate.ToString();
      else if(prop == "HolidayName")
        return holidayName.ToString();
      else if(prop == "IsFederalHoliday")
        return isFederalHoliday.ToString();

      else if(prop == "Version")
        return version.ToString();
      else //your default...
        return ToString();
    }

  }
}
