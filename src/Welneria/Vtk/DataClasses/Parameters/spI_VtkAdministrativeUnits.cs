using System;

namespace Welneria.Vtk.DataClasses.Parameters
{
  //===========================================================================
  // This class is generated as part of a set, for accessing SQL Server
  // stored procedures via .NET (C#). The classes are designed to avoid the 
  // hard-coding/building of SQL strings & commands to open & execute schemes,
  // in line code, and configuration files - and instead, implements a dynamic
  // opening of connections and mapping on a dataset of system objects to the 
  // SQL Server (apparently an undocumentated approach inherently supported by
  // .NET?) to dynamically align stored procedures and connections.
  //===========================================================================
  [Serializable()]
  public class spI_VtkAdministrativeUnits
    : System.MarshalByRefObject, System.IDisposable, Welneria.Vtk.DataClasses.IErrorInformation
  {
    /// <summary>
    /// Both error fields are written by the matching StoredProcedures class and read through
    /// SqlException and OtherException. Execute does not clear them; only Reset and Dispose do.
    /// </summary>
    internal System.Data.SqlClient.SqlException sqlException;
    internal System.Exception otherException;
    private string connectionString;
    
    //-----------------------------------------------------------------------
    // Stored procedure name
    //-----------------------------------------------------------------------
    public string StoredProcedureName
    {
      get
      {
        // Same text as StoredProcedure. Both must match the CommandText that the procedure class
        // sets.
        return "spI_VtkAdministrativeUnits";
      }
    }

    //-----------------------------------------------------------------------
    // On disposal of this object.
    //-----------------------------------------------------------------------
    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }

    //-----------------------------------------------------------------------
    // Disposal of external references used by this object.
    //-----------------------------------------------------------------------
    protected void Dispose(bool Disposing)
    {
      // Only references held here are dropped. The caller's SqlConnection is left untouched, so
      // closing it stays with the caller.
      if (Disposing)
      {
        _InternalRETURN_VALUE = null;
        _InternalId = null;
        _InternalUnitName = null;
        _InternalUnitNumber = null;
        _InternalType = null;
        _InternalVer = null;

        sqlException = null;
        otherException = null;
        connectionString = null;        
        sqlTransaction = null;
      }
    }

    //-----------------------------------------------------------------------
    // Destructor
    //-----------------------------------------------------------------------
    protected void Finalize()
    {
      Dispose(false);
    }

    //-----------------------------------------------------------------------
    // SQL name of stored procedure
    //-----------------------------------------------------------------------
    public string StoredProcedure
    {
      get
      {
        return "spI_VtkAdministrativeUnits";
      }
    }

    //-----------------------------------------------------------------------
    // The current error source.
    //-----------------------------------------------------------------------
    internal ErrorSourceEnum errorSource            
            = ErrorSourceEnum.Err0_NoError;
    /// <summary>
    /// Names the last stage Execute entered. It keeps that stage after a failure and is
    /// Err0_NoError after success or Reset.
    /// </summary>
    public ErrorSourceEnum ErrorSource
    {
      get
      {
        return errorSource;
      }
    }
    
    /// <summary>
    /// Clears values and errors for another call. It keeps connection, transaction, connection
    /// string and timeout, so several calls can share one connection.
    /// </summary>
    public void Reset()
    {
        _InternalRETURN_VALUE = null;
        _InternalId = null;
        _InternalUnitName = null;
        _InternalUnitNumber = null;
        _InternalType = null;
        _InternalVer = null;
      errorSource = ErrorSourceEnum.Err0_NoError;
      sqlException = null;
      otherException = null;
    }

    //-----------------------------------------------------------------------
    // Transaction to engage parameter in transaction level from caller.
    //-----------------------------------------------------------------------
    private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
    /// <summary>
    /// When set, the command is enlisted in it. It must belong to SqlConnection, or execution
    /// fails.
    /// </summary>
    public System.Data.SqlClient.SqlTransaction SqlTransaction
    {
      get
      {
        return sqlTransaction;
      }
      set
      {
        sqlTransaction = value;
      }
    }

    //-----------------------------------------------------------------------
    // Connection to engage parameter from caller.
    //-----------------------------------------------------------------------
    private System.Data.SqlClient.SqlConnection sqlConnection = null;
    /// <summary>
    /// When set, Execute runs on it without opening or closing it, so it must already be open. When
    /// null, Execute opens its own connection.
    /// </summary>
    public System.Data.SqlClient.SqlConnection SqlConnection
    {
      get
      {
        return sqlConnection;
      }
      set
      {
        sqlConnection = value;
      }
    }
  
    //-----------------------------------------------------------------------
    // Last SQL error
    //-----------------------------------------------------------------------
    public System.Data.SqlClient.SqlException SqlException
    {
      get
      {
        return this.sqlException;
      }
    }

    //-----------------------------------------------------------------------
    // Last other error
    //-----------------------------------------------------------------------
    public System.Exception OtherException
    {
      get
      {
        return this.otherException;
      }
    }

    //-----------------------------------------------------------------------
    // Connection string information.
    //-----------------------------------------------------------------------
    public String ConnectionString
    {
      // Read only when SqlConnection is null. A null or empty value falls back to the procedure
      // class's string, then to the registry.
      get
      {
        return connectionString;
      }
      set
      {
        connectionString = value;
      }
    }

    //-----------------------------------------------------------------------
    // timeout parameter
    //-----------------------------------------------------------------------
    private int commandTimeOut = 30; // default used for proc, assumes set,
    public int CommandTimeOut
    {
      get
      {
        return commandTimeOut;
      }
      // Zero or negative becomes 30 seconds, so 0 (no limit in SqlCommand) cannot be set: 0 or -5
      // gives 30, and 120 stays 120.
      set
      {
        commandTimeOut = value;
        if(commandTimeOut <= 0)
          commandTimeOut = 30;
      }
    }


    //-----------------------------------------------------------------------
    // Accessors for output parameters.
    //----
    // Also code for actual output parameters.
    //----
    // Code to retrieve output parameters.
    //----
    // Actual storage locations for the parameters.
    //----
    // cs - return null if null, but define after accessors.
    // cs - map from null as well;
    //-----------------------------------------------------------------------
    // Support for unmapped stored procedure.
    //-----------------------------------------------------------------------
          public object _RETURN_VALUE
    {
      // Read-only for callers. Execute fills it through setRETURN_VALUE, with null when the
      // procedure returned DBNull.
      get
      {
        return this._InternalRETURN_VALUE;
      }
    }

    internal void setRETURN_VALUE(object value)
    {
      this._InternalRETURN_VALUE = value;
    }
        
                    
    //---------------------------
    // Id
    //---------------------------
    public object _Id 
    {
            // Sent as an InputOutput int. After Execute it holds the value the procedure passed
            // back, or null.
            get
      {
                return this._InternalId;
      }
      set
      {
                this._InternalId = value;
      }
    }
                    
    //---------------------------
    // UnitName
    //---------------------------
    public object _UnitName 
    {
            // Sent as VarChar(50). Nothing is checked here; a value that cannot convert fails when
            // the command runs.
            get
      {
                return this._InternalUnitName;
      }
      set
      {
                this._InternalUnitName = value;
      }
    }
                    
    //---------------------------
    // UnitNumber
    //---------------------------
    public object _UnitNumber 
    {
            get
      {
                return this._InternalUnitNumber;
      }
      set
      {
                this._InternalUnitNumber = value;
      }
    }
                    
    //---------------------------
    // Type
    //---------------------------
    public object _Type 
    {
            // Sent as VarChar(5).
            get
      {
                return this._InternalType;
      }
      set
      {
                this._InternalType = value;
      }
    }
                    
    //---------------------------
    // Ver
    //---------------------------
    public object _Ver 
    {
            get
      {
                return this._InternalVer;
      }
      set
      {
                this._InternalVer = value;
      }
    }
                    
        
                      
    //-------END OF VARIABLE DEFINITION / BEGINNING OF ACTUAL VARIABLES-----------
    private object _InternalRETURN_VALUE;
    
    /// <summary>
    /// A null field is sent as DBNull, so every parameter is always passed to the procedure.
    /// </summary>
    private object _InternalId;
    private object _InternalUnitName;
    private object _InternalUnitNumber;
    private object _InternalType;
    private object _InternalVer;
    //-------END OF VARIABLE DEFINITION----------------------------------------


  }
}
