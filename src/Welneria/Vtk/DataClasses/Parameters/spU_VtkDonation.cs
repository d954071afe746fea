using System;
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters;
using Welneria.Vtk.Kernel;


#nullable enable

namespace Welneria.Vtk.DataClasses.Parameters {
/// <summary>
/// Sequential file for serialization of parameters and return values of the spU_VtkDonation stored procedure.
/// </summary>
[Serializable()]
public class spU_VtkDonation : MarshalByRefObject, IDisposable, IErrorInformation {
  /// <summary>
  /// Filled by the executor when a call fails. Execute never clears these; only Reset and Dispose
  /// do, so they can still hold an exception from an earlier call on the same instance.
  /// </summary>
  internal SqlException? sqlException = default!;
  internal Exception? otherException = default!;

  /// <summary>
  /// Used only when no SqlConnection is set. A null or empty value lets the executor fall back to
  /// its own connection string and then to the registry.
  /// </summary>
  private String? connectionString      = default!;

  /// <summary>
  /// Each parameter value stays null until it is set. The executor sends null as DBNull, so an
  /// unset parameter reaches the procedure as SQL NULL. The values are typed Object, so a value of
  /// the wrong type is detected only when the command runs.
  /// </summary>
  private Object? _InternalRETURN_VALUE = default!;
  private Object? _InternalID                   = default!;
  private Object? _InternalDonationTypeFK       = default!;
  private Object? _InternalDonorFK              = default!;
  private Object? _InternalInstitutionFK        = default!;
  private Object? _InternalIsMonetary           = default!;
  private Object? _InternalCheckNumber          = default!;
  private Object? _InternalCheckDate            = default!;
  private Object? _InternalDonationDate         = default!;
  private Object? _InternalAcknowledgementDate  = default!;
  private Object? _InternalDonationReferenceFK  = default!;
  private Object? _InternalDonationDescription  = default!;
  private Object? _InternalGeneralPostFund      = default!;
  private Object? _InternalFieldServiceReceipt  = default!;
  private Object? _InternalDesignation          = default!;
  private Object? _InternalPost_Unit_Chapter    = default!;
  private Object? _InternalInMemoryOf           = default!;
  private Object? _InternalSalutation           = default!;
  private Object? _InternalCC1                  = default!;
  private Object? _InternalCC2                  = default!;
  private Object? _InternalCC3                  = default!;
  private Object? _InternalCC4                  = default!;
  private Object? _InternalCC5                  = default!;
  private Object? _InternalFamilyContact        = default!;
  private Object? _InternalVer                  = default!;
  private Object? _InternalConsiderNull         = default!;

  /// <summary>
  /// Name of the stored procedure in the database.
  /// </summary>
  public String StoredProcedureName { 
    get { 
      // Must stay equal to the CommandText the executor sends, and to StoredProcedure below.
      return("spU_VtkDonation"); 
    } 
  } 

  /// <summary>
  /// Destructor: supports the dispose method to release resources.
  /// </summary>
  public void Dispose() { 
    Dispose(true); 
    System.GC.SuppressFinalize(this);
  } 

  /// <summary>
  /// Supports the dispose methodd to release resources.
  /// </summary>
  /// <param name=Disposing>
  /// True: the supporting method may dispose also managed objects, otherwise only unmanaged objects.
  /// </param>
  protected void Dispose( bool Disposing ) {
    // Besides the parameter values, this also drops the connection string and the transaction,
    // which Reset keeps.
    if ( Disposing ) {
      _InternalRETURN_VALUE = null;
      _InternalID = null;
      _InternalDonationTypeFK = null;
      _InternalDonorFK = null;
      _InternalInstitutionFK = null;
      _InternalIsMonetary = null;
      _InternalCheckNumber = null;
      _InternalCheckDate = null;
      _InternalDonationDate = null;
      _InternalAcknowledgementDate = null;
      _InternalDonationReferenceFK = null;
      _InternalDonationDescription = null;
      _InternalGeneralPostFund = null;
      _InternalFieldServiceReceipt = null;
      _InternalDesignation = null;
      _InternalPost_Unit_Chapter = null;
      _InternalInMemoryOf = null;
      _InternalSalutation = null;
      _InternalCC1 = null;
      _InternalCC2 = null;
      _InternalCC3 = null;
      _InternalCC4 = null;
      _InternalCC5 = null;
      _InternalFamilyContact = null;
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
      return("spU_VtkDonation"); 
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
    // Only the values and the error state are cleared. The connection string, transaction,
    // connection and timeout survive, so the same instance can be filled again and executed once
    // more.
    errorSource = ErrorSourceEnum.Err0_NoError;

    _InternalRETURN_VALUE = null;
    _InternalID = null;
    _InternalDonationTypeFK = null;
    _InternalDonorFK = null;
    _InternalInstitutionFK = null;
    _InternalIsMonetary = null;
    _InternalCheckNumber = null;
    _InternalCheckDate = null;
    _InternalDonationDate = null;
    _InternalAcknowledgementDate = null;
    _InternalDonationReferenceFK = null;
    _InternalDonationDescription = null;
    _InternalGeneralPostFund = null;
    _InternalFieldServiceReceipt = null;
    _InternalDesignation = null;
    _InternalPost_Unit_Chapter = null;
    _InternalInMemoryOf = null;
    _InternalSalutation = null;
    _InternalCC1 = null;
    _InternalCC2 = null;
    _InternalCC3 = null;
    _InternalCC4 = null;
    _InternalCC5 = null;
    _InternalFamilyContact = null;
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
      // Zero or negative values fall back to 30 seconds; for example, 0 and -5 both give 30.
      // SqlCommand treats a timeout of 0 as waiting without limit, so that setting cannot be
      // reached through this property.
      if( commandTimeOut <= 0 ) {
        commandTimeOut = 30;
      }
     }
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _RETURN_VALUE { 
    // Read-only for callers. The executor fills it from @RETURN_VALUE after the call. It is null
    // before execution, after Reset, and when the procedure returned no value.
    get { return _InternalRETURN_VALUE; } 
  } 

  /// <summary>
  /// Sets the _RETURN_VALUE value (for reading only).
  /// </summary>
  internal void setRETURN_VALUE(Object? value) { 
    // Internal, so only code in this assembly can store the return value.
    _InternalRETURN_VALUE = value; 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _ID { 
    get { return _InternalID; } 
    set { _InternalID = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _DonationTypeFK { 
    get { return _InternalDonationTypeFK; } 
    set { _InternalDonationTypeFK = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _DonorFK { 
    get { return _InternalDonorFK; } 
    set { _InternalDonorFK = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _InstitutionFK { 
    get { return _InternalInstitutionFK; } 
    set { _InternalInstitutionFK = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _IsMonetary { 
    get { return _InternalIsMonetary; } 
    set { _InternalIsMonetary = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _CheckNumber { 
    get { return _InternalCheckNumber; } 
    set { _InternalCheckNumber = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _CheckDate { 
    get { return _InternalCheckDate; } 
    set { _InternalCheckDate = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _DonationDate { 
    get { return _InternalDonationDate; } 
    set { _InternalDonationDate = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _AcknowledgementDate { 
    get { return _InternalAcknowledgementDate; } 
    set { _InternalAcknowledgementDate = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _DonationReferenceFK { 
    get { return _InternalDonationReferenceFK; } 
    set { _InternalDonationReferenceFK = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _DonationDescription { 
    get { return _InternalDonationDescription; } 
    set { _InternalDonationDescription = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _GeneralPostFund { 
    get { return _InternalGeneralPostFund; } 
    set { _InternalGeneralPostFund = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _FieldServiceReceipt { 
    get { return _InternalFieldServiceReceipt; } 
    set { _InternalFieldServiceReceipt = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _Designation { 
    get { return _InternalDesignation; } 
    set { _InternalDesignation = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _Post_Unit_Chapter { 
    get { return _InternalPost_Unit_Chapter; } 
    set { _InternalPost_Unit_Chapter = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _InMemoryOf { 
    get { return _InternalInMemoryOf; } 
    set { _InternalInMemoryOf = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _Salutation { 
    get { return _InternalSalutation; } 
    set { _InternalSalutation = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _CC1 { 
    get { return _InternalCC1; } 
    set { _InternalCC1 = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _CC2 { 
    get { return _InternalCC2; } 
    set { _InternalCC2 = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _CC3 { 
    get { return _InternalCC3; } 
    set { _InternalCC3 = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _CC4 { 
    get { return _InternalCC4; } 
    set { _InternalCC4 = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _CC5 { 
    get { return _InternalCC5; } 
    set { _InternalCC5 = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _FamilyContact { 
    get { return _InternalFamilyContact; } 
    set { _InternalFamilyContact = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _Ver { 
    get { return _InternalVer; } 
    set { _InternalVer = value; } 
  } 

  /// <summary>
  /// Parameter for stored procedure spU_VtkDonation.
  /// </summary>
  public Object? _ConsiderNull { 
    get { return _InternalConsiderNull; } 
    set { _InternalConsiderNull = value; } 
  } 

  /// <summary>
  /// The executor sets this before each stage of Execute. After a failure it names the stage that
  /// failed. It returns to Err0_NoError only on success or Reset.
  /// </summary>
  internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
  /// <summary>
  /// When set, the executor attaches it to the command and leaves open a connection it opened
  /// itself.
  /// </summary>
  private SqlTransaction? sqlTransaction = null;
  /// <summary>
  /// When set, this takes precedence over every connection string. The executor neither opens nor
  /// closes it, so it must already be open before Execute.
  /// </summary>
  private SqlConnection?  sqlConnection  = null;

  //  Default value with argument checking by the set accessor.
  //  Lower values: 15 (only one insert without transaction), 
  //                30 (up to 5 command with transaction)
  //  Higher values create high loads on the server.  
  private int commandTimeOut  = 30;  
} // Class spU_VtkDonation 
} // Namespace Welneria.Vtk.DataClasses.Parameters
