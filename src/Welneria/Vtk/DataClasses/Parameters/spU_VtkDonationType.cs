using System;
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters;
using Welneria.Vtk.Kernel;


#nullable enable

namespace Welneria.Vtk.DataClasses.Parameters {
/// <summary>
/// Sequential file for serialization of parameters and return values of the spU_VtkDonationType stored procedure.
/// </summary>
[Serializable()]
public class spU_VtkDonationType : MarshalByRefObject, IDisposable, IErrorInformation {
  /// <summary>
  /// Internal, so code in this assembly can record a failure. These are cleared only by Reset and
  /// Dispose.
  /// </summary>
  internal SqlException? sqlException = default!;
  internal Exception? otherException = default!;

  private String? connectionString      = default!;

  /// <summary>
  /// A null value here is meant to reach the procedure as SQL NULL. Because the type is Object, a
  /// value of the wrong type shows up only when the command runs.
  /// </summary>
  private Object? _InternalRETURN_VALUE = default!;
  private Object? _InternalID                   = default!;
  private Object? _InternalDonationType         = default!;
  private Object? _InternalVer                  = default!;
  private Object? _InternalConsiderNull         = default!;

  /// <summary>
  /// Name of the stored procedure in the database.
  /// </summary>
  public String StoredProcedureName { 
    get { 
      // Must match the procedure name used as CommandText, and StoredProcedure below.
      return("spU_VtkDonationType"); 
    } 
  } 

  /// <summary>
  /// Destructor: supports the dispose method to release resources.
  /// </summary>
  public void Dispose() { 
    Dispose( true ); 
    System.GC.SuppressFinalize(this);
  } 

  /// <summary>
  /// Supports the dispose methodd to release resources.
  /// </summary>
  /// <param name=Disposing>
  /// True: the supporting method may dispose also managed objects, otherwise only unmanaged objects.
  /// </param>
  protected void Dispose( bool Disposing ) {
    // Also drops the connection string and the transaction, which Reset keeps.
    if ( Disposing ) {
      _InternalRETURN_VALUE = null;
      _InternalID = null;
      _InternalDonationType = null;
      _InternalVer = null;
      _InternalConsiderNull = null;
      sqlException = null;
      otherException = null;
      connectionString = null;
      sqlTransaction = null;
    } 
  } 

  /// <summary>
  /// Destructor wrapper method.
  /// </summary>
  protected void Finalize() { 
    Dispose( false ); 
  } 

  /// <summary>
  /// Gets the name of the stored procedure in the database.
  /// </summary>
  public String StoredProcedure { 
    get { 
      return("spU_VtkDonationType"); 
    } 
  } 

  /// <summary>
  /// Describes the source of the last error, that was generated in the stored procedure parameters.
  /// The administrator can use this proporty to describe the error to the user and suggest solutions.
  /// </summary>
  public ErrorSourceEnum ErrorSource { 
    get { 
      return errorSource;
    } 
  } 

  /// <summary>
  /// Resets internal parameters to the default values.
  /// </summary>
  public void Reset() { 
    // The connection string, transaction, connection and timeout are kept, so the instance can be
    // filled again for another call.
    errorSource = ErrorSourceEnum.Err0_NoError;

    _InternalRETURN_VALUE = null;
    _InternalID = null;
    _InternalDonationType = null;
    _InternalVer = null;
    _InternalConsiderNull = null;
    this.sqlException = null;
    this.otherException = null;
  } 

  /// <summary>
  /// Sets the SQL transaction for executing the stored procedure inside a database transaction.
  /// </summary>
  public SqlTransaction? SqlTransaction { 
    get { 
      return sqlTransaction; 
    } 
    set { 
      sqlTransaction = value; 
    } 
  } 

  /// <summary>
  /// Sets the SQL connection to used on executing the stored procedure. 
  /// If the connection string is set explicitly, prior to executing the stored 
  /// procedure, it will be used and not the predefined connection. This feature 
  /// facilitates testing, operations over remote connections, etc.
  /// </summary>
  public SqlConnection? SqlConnection { 
    get { 
      return sqlConnection; 
    } 
    set { 
      sqlConnection = value; 
    } 
  } 

  /// <summary>
  /// SqlErrors occurred during the execution of the stored procedure.
  /// </summary>
  public SqlException? SqlException { 
    get { 
      return this.sqlException; 
    } 
  } 

  /// <summary>
  /// Other errors occurred during the execution of the stored procedure.
  /// </summary>
  public Exception? OtherException { 
    get { 
      return this.otherException; 
    } 
  } 

  /// <summary>
  /// Gets or sets the connection string overriding the default one. This is useful for 
  /// testing or for accessing other databases such as SQL Server Data Engine.
  /// </summary>       
  public String? ConnectionString { 
     get { 
      return connectionString; 
     }
     set { 
      connectionString = value;
     }
  } 

  /// <summary>
  /// Gets or sets the execution time limit for the internal SQL query in seconds.
  /// </summary>
  public int CommandTimeOut { 
     get { 
      return commandTimeOut; 
     }
     set { 
      commandTimeOut = value;
      // Zero or negative values fall back to 30 seconds; for example, -1 gives 30. This keeps the
      // command from receiving a timeout of 0, which SqlCommand treats as no limit.
      if( commandTimeOut <= 0 ) {
        commandTimeOut = 30;
      }
     }
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonationType.
  /// </summary>
  public Object? _RETURN_VALUE { 
    // Read-only for callers. Only the internal setRETURN_VALUE below fills it, and it is null
    // until then.
    get { return _InternalRETURN_VALUE; } 
  } 

  /// <summary>
  /// Sets the _RETURN_VALUE value (for reading only).
  /// </summary>
  internal void setRETURN_VALUE(Object? value) { 
    _InternalRETURN_VALUE = value; 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonationType.
  /// </summary>
  public Object? _ID { 
    get { return _InternalID; } 
    set { _InternalID = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonationType.
  /// </summary>
  public Object? _DonationType { 
    get { return _InternalDonationType; } 
    set { _InternalDonationType = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonationType.
  /// </summary>
  public Object? _Ver { 
    get { return _InternalVer; } 
    set { _InternalVer = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonationType.
  /// </summary>
  public Object? _ConsiderNull { 
    get { return _InternalConsiderNull; } 
    set { _InternalConsiderNull = value; } 
  } 

  /// <summary>
  /// Names the stage where the last execution failed. It is Err0_NoError after success or Reset.
  /// </summary>
  internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
  private SqlTransaction? sqlTransaction = null;
  private SqlConnection?  sqlConnection  = null;

  //  Default value with argument checking by the set accessor.
  //  Lower values: 15 (only one insert without transaction), 
  //                30 (up to 5 command with transaction)
  //  Higher values create high loads on the server.  
  private int commandTimeOut  = 30;  
} // Class spU_VtkDonationType 
} // Namespace Welneria.Vtk.DataClasses.Parameters
