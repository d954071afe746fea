/*
 * Runs the stored procedure spU_VtkDonation using the values in the matching parameters object
 * from Welneria.Vtk.DataClasses.Parameters, then writes the return code and any error back into
 * that object. Execute calls three private steps in order. InitializeConnection builds a command
 * on either the caller's connection or a newly opened one, DeclareParameters binds every property
 * as an SQL parameter, and RetrieveParameters copies the return code back after ExecuteNonQuery.
 * Before each step Execute records a stage in errorSource, so after a failed call ErrorSource
 * names the stage that failed. Exceptions from these steps are caught and stored on the parameters
 * object, and the caller gets only true or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel;
using Welneria.Vtk.DataClasses.Parameters;


#nullable enable

namespace Welneria.Vtk.DataClasses.StoredProcedures {
/// <summary>
/// Code for serialization of calls to the spU_VtkDonation stored procedure.
/// </summary>
[Serializable()]
public class spU_VtkDonation : IDisposable {
	//  By default the program reads the connection string from the registry
	private String ConnectionString = "";

  /// <summary>
  /// Destructor: supports the dispose method to release resources.
  /// </summary>
  public void Dispose() { 
    // The instance holds no connection or command between calls, because Execute creates and
    // disposes those itself, so disposing only suppresses finalization.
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
    if( Disposing ) {
    } 
  } 

  /// <summary>
  /// Destructor wrapper method.
  /// </summary>
  protected void Finalize() { 
    Dispose( false ); 
  } 

  /// <summary>
  /// Initializes the connection to the database.
  /// </summary>
  private bool InitializeConnection( 
    ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonation Parameters, 
    out SqlConnection? SqlConnection, 
    out SqlCommand? SqlCommand ) {
    // On success the command has its transaction, timeout and procedure name set. On failure both
    // out values are null and the exception is stored on Parameters instead of being thrown.
    try {
      // A connection supplied by the caller takes priority over every connection string, and this
      // method never opens or closes it.
      if( Parameters.SqlConnection == null ) { 
        string ConnectionString;
        // The connection string is chosen in this order: the one on Parameters if it is non-empty,
        // then this instance's field if it is non-empty, then the registry default.
        if( String.IsNullOrEmpty( Parameters.ConnectionString ) ) { 
          if( this.ConnectionString == "" ) { 
            // Uses the default connection
            ConnectionString = Information.GetConnectionStringFromRegistry();
          } else { 
            ConnectionString = this.ConnectionString;
          }
        } else { 
          ConnectionString = Parameters.ConnectionString;
	}
	// An empty result is rejected before any connection is built. The ArgumentException is caught
	// by the general handler below, so the caller gets false and ErrorSource still reads
	// Err1_ConnectionInitialization, because Err3 is set only after this check.
	if ( ConnectionString == "" ) {
          throw (new ArgumentException( "The connection string cannot be empty.", "ConnectionString"));
        }

        // Initialize the connection 
	Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
        // The connection opened here is returned through the out parameter. Execute uses that
        // non-null reference to know that it owns the connection and must close it.
        SqlConnection = new SqlConnection( ConnectionString );
	SqlConnection.Open();
        SqlCommand = SqlConnection.CreateCommand();
      } else { 
	// A null out connection tells Execute the connection belongs to the caller, so its finally
	// block leaves it open.
	SqlConnection = null;
        SqlCommand = Parameters.SqlConnection.CreateCommand();
      }

      // The transaction must belong to the connection the command runs on; a null transaction runs
      // the procedure outside any transaction.
      SqlCommand.Transaction  = Parameters.SqlTransaction;
      // The CommandTimeOut setter on the parameters object replaces zero or negative values with
      // 30, so a positive number of seconds is passed here.
      SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
      SqlCommand.CommandType  = CommandType.StoredProcedure;
      SqlCommand.CommandText  = "spU_VtkDonation";
return(true); 
    } catch( SqlException SqlException ) { 
      SqlConnection = null;
      SqlCommand = null;
      Parameters.sqlException = SqlException;
      return(false);
    } catch( Exception OtherException ) { 
      SqlConnection = null;
      SqlCommand = null;
      Parameters.otherException = OtherException;
      return(false);
    } 
  } 

  /// <summary>
  /// Defines all parameters for calling the spU_VtkDonation stored procedure.
  /// </summary>
  private bool DeclareParameters(  
    ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonation Parameters, 
    ref SqlCommand SqlCommand ) { 
    // Builds one SqlParameter per procedure argument. A property that is null is sent as DBNull,
    // and any other value is assigned to Value as the object it is; if it does not fit the
    // declared SqlDbType, the failure appears when the command executes, so ErrorSource then reads
    // Err4_QueryExecution.
    try {
      SqlParameter SqlParameter; // For internal use

      // The return-value slot is added first and starts as DBNull. It is filled by the server and
      // read back by RetrieveParameters under the same name "@RETURN_VALUE".
      SqlParameter = new SqlParameter( "@RETURN_VALUE", SqlDbType.Int, 4 );
      SqlParameter.Direction  = ParameterDirection.ReturnValue;
      SqlParameter.IsNullable = true;
      SqlParameter.Value      = System.DBNull.Value;
      SqlCommand.Parameters.Add( SqlParameter );

      SqlParameter = new SqlParameter( "@ID", SqlDbType.Int, 4 );
      SqlParameter.SourceColumn = "ID";
      SqlParameter.Direction    = ParameterDirection.Input;
      // Null means the property was never set or was cleared by Reset; it is passed as SQL NULL
      // rather than omitted, so the procedure always receives this argument.
      if( Parameters._ID != null ) {
        SqlParameter.Value = Parameters._ID;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@DonationTypeFK", SqlDbType.Int, 4 );
      SqlParameter.SourceColumn = "DonationTypeFK";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._DonationTypeFK != null ) {
        SqlParameter.Value = Parameters._DonationTypeFK;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@DonorFK", SqlDbType.Int, 4 );
      SqlParameter.SourceColumn = "DonorFK";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._DonorFK != null ) {
        SqlParameter.Value = Parameters._DonorFK;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@InstitutionFK", SqlDbType.Int, 4 );
      SqlParameter.SourceColumn = "InstitutionFK";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._InstitutionFK != null ) {
        SqlParameter.Value = Parameters._InstitutionFK;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@IsMonetary", SqlDbType.Bit, 1 );
      SqlParameter.SourceColumn = "IsMonetary";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._IsMonetary != null ) {
        SqlParameter.Value = Parameters._IsMonetary;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      // For variable-length types, Size caps the input value: a 15-character check number would be
      // sent as its first 12 characters.
      SqlParameter = new SqlParameter( "@CheckNumber", SqlDbType.VarChar, 12 );
      SqlParameter.SourceColumn = "CheckNumber";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._CheckNumber != null ) {
        SqlParameter.Value = Parameters._CheckNumber;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      // Size has no effect on fixed-length types such as DateTime and Int, so 16 and 4 here do not
      // limit the values.
      SqlParameter = new SqlParameter( "@CheckDate", SqlDbType.DateTime, 16 );
      SqlParameter.SourceColumn = "CheckDate";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._CheckDate != null ) {
        SqlParameter.Value = Parameters._CheckDate;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@DonationDate", SqlDbType.DateTime, 16 );
      SqlParameter.SourceColumn = "DonationDate";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._DonationDate != null ) {
        SqlParameter.Value = Parameters._DonationDate;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@AcknowledgementDate", SqlDbType.DateTime, 16 );
      SqlParameter.SourceColumn = "AcknowledgementDate";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._AcknowledgementDate != null ) {
        SqlParameter.Value = Parameters._AcknowledgementDate;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@DonationReferenceFK", SqlDbType.Int, 4 );
      SqlParameter.SourceColumn = "DonationReferenceFK";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._DonationReferenceFK != null ) {
        SqlParameter.Value = Parameters._DonationReferenceFK;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@DonationDescription", SqlDbType.VarChar, 250 );
      SqlParameter.SourceColumn = "DonationDescription";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._DonationDescription != null ) {
        SqlParameter.Value = Parameters._DonationDescription;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      // GeneralPostFund allows up to 4000 characters, far more than the other text arguments,
      // which allow between 12 and 250.
      SqlParameter = new SqlParameter( "@GeneralPostFund", SqlDbType.VarChar, 4000 );
      SqlParameter.SourceColumn = "GeneralPostFund";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._GeneralPostFund != null ) {
        SqlParameter.Value = Parameters._GeneralPostFund;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@FieldServiceReceipt", SqlDbType.VarChar, 12 );
      SqlParameter.SourceColumn = "FieldServiceReceipt";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._FieldServiceReceipt != null ) {
        SqlParameter.Value = Parameters._FieldServiceReceipt;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@Designation", SqlDbType.VarChar, 50 );
      SqlParameter.SourceColumn = "Designation";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._Designation != null ) {
        SqlParameter.Value = Parameters._Designation;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@Post_Unit_Chapter", SqlDbType.VarChar, 25 );
      SqlParameter.SourceColumn = "Post_Unit_Chapter";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._Post_Unit_Chapter != null ) {
        SqlParameter.Value = Parameters._Post_Unit_Chapter;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@InMemoryOf", SqlDbType.VarChar, 50 );
      SqlParameter.SourceColumn = "InMemoryOf";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._InMemoryOf != null ) {
        SqlParameter.Value = Parameters._InMemoryOf;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@Salutation", SqlDbType.VarChar, 50 );
      SqlParameter.SourceColumn = "Salutation";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._Salutation != null ) {
        SqlParameter.Value = Parameters._Salutation;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@CC1", SqlDbType.VarChar, 50 );
      SqlParameter.SourceColumn = "CC1";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._CC1 != null ) {
        SqlParameter.Value = Parameters._CC1;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@CC2", SqlDbType.VarChar, 50 );
      SqlParameter.SourceColumn = "CC2";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._CC2 != null ) {
        SqlParameter.Value = Parameters._CC2;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@CC3", SqlDbType.VarChar, 50 );
      SqlParameter.SourceColumn = "CC3";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._CC3 != null ) {
        SqlParameter.Value = Parameters._CC3;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@CC4", SqlDbType.VarChar, 50 );
      SqlParameter.SourceColumn = "CC4";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._CC4 != null ) {
        SqlParameter.Value = Parameters._CC4;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@CC5", SqlDbType.VarChar, 50 );
      SqlParameter.SourceColumn = "CC5";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._CC5 != null ) {
        SqlParameter.Value = Parameters._CC5;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@FamilyContact", SqlDbType.VarChar, 50 );
      SqlParameter.SourceColumn = "FamilyContact";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._FamilyContact != null ) {
        SqlParameter.Value = Parameters._FamilyContact;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      SqlParameter = new SqlParameter( "@Ver", SqlDbType.Int, 4 );
      SqlParameter.SourceColumn = "Ver";
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._Ver != null ) {
        SqlParameter.Value = Parameters._Ver;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
      // Unlike the other inputs, ConsiderNull gets no SourceColumn, so it is not tied to any
      // column of a data row.
      SqlParameter = new SqlParameter( "@ConsiderNull", SqlDbType.Bit, 1 );
      SqlParameter.Direction    = ParameterDirection.Input;
      if( Parameters._ConsiderNull != null ) {
        SqlParameter.Value = Parameters._ConsiderNull;
      } else {
        SqlParameter.IsNullable = true;
        SqlParameter.Value = System.DBNull.Value;
      } 
      SqlCommand.Parameters.Add( SqlParameter );
// Reaching this point means every argument was added; the procedure has not run yet.
return(true); 
    } catch( SqlException SqlException ) { 
      Parameters.sqlException = SqlException;
      return(false);
    } catch( Exception OtherException ) { 
      Parameters.otherException = OtherException;
      return(false);
    } 
  } 

  /// <summary>
  /// Retrieves parameters for calling the spU_VtkDonation stored procedure.
  /// </summary>
  private bool RetrieveParameters(  
    ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonation Parameters, 
    ref SqlCommand SqlCommand ) { 
    // Copies the procedure's integer return code into the parameters object through its internal
    // setter. The public _RETURN_VALUE property has no setter, so this is the only place in this
    // file that fills it.
    try {
      // DBNull is turned into a plain null, so callers test _RETURN_VALUE against null. A
      // procedure that returns 0, for example, leaves _RETURN_VALUE holding the boxed integer 0.
      if( SqlCommand.Parameters[ "@RETURN_VALUE" ].Value != System.DBNull.Value ) {   
        Parameters.setRETURN_VALUE( SqlCommand.Parameters[ "@RETURN_VALUE" ].Value );
      } else {
        Parameters.setRETURN_VALUE( null );
      }  
return(true); 
    } catch( SqlException SqlException ) { 
      Parameters.sqlException = SqlException;
      return(false);
    } catch( Exception OtherException ) { 
      Parameters.otherException = OtherException;
      return(false);
    } 
  } 

  /// <summary>
  /// Executes the Stored Procedure spU_VtkDonation.
  /// </summary>
  /// <param name="Parameters">
  /// System.Boolean SpU_VtkDonation( spU_VtkDonation Parameters )
  /// </param>
  public bool Execute( ref Welneria.Vtk.DataClasses.Parameters.spU_VtkDonation Parameters ) {
    // These locals live outside the try so the finally block can release them whichever step
    // fails.
    SqlConnection? sqlConnection=null;
    SqlCommand? SqlCommand=null;
    bool Success = false;
    try {
      // Each errorSource assignment marks the stage about to run. If a step fails, the value stays
      // put and ErrorSource reports that stage after the call.
      Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
      Success = this.InitializeConnection( ref Parameters, out sqlConnection, out SqlCommand );
      // InitializeConnection has already stored its exception and nulled both out values, so
      // returning here leaves nothing to dispose.
      if( ! Success ) { 
        return( false );
      } 

      Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
      // The null-forgiving operator is sound here because InitializeConnection returned true,
      // which only happens after SqlCommand has been assigned.
      Success = DeclareParameters( ref Parameters, ref SqlCommand! );
      if( ! Success ) { 
        return( false );
      } 

      Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
      // Any result rows from the procedure are discarded; only the return code comes back, through
      // RetrieveParameters.
      SqlCommand.ExecuteNonQuery(); 

      Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
      Success = RetrieveParameters( ref Parameters, ref SqlCommand );

    } catch( SqlException SqlException ) { 
      // A SqlException keeps the stage that was current when it was thrown, for example
      // Err4_QueryExecution when the server rejects the call.
      Parameters.sqlException = SqlException;
      Success = false;
    } catch( Exception OtherException ) { 
      Parameters.otherException = OtherException;
      Success = false;
      // A non-SQL exception that reaches this handler replaces the stage with Err6_Other, so the
      // failing stage is no longer recorded.
      Parameters.errorSource = ErrorSourceEnum.Err6_Other;
    } finally { 
      if( SqlCommand != null ) { 
        // The command is disposed whichever path was taken, including early returns from inside
        // the try.
        SqlCommand.Dispose();
      }
      // The connection is closed only when this call opened it and no transaction is set. A
      // connection supplied by the caller, or one carrying a transaction, is left open for the
      // caller to commit and close.
      if( Parameters.SqlTransaction == null && sqlConnection != null ) { 
        if( sqlConnection.State == ConnectionState.Open ) { 
 	  sqlConnection.Close();
        }
      } 
      // On success the stage marker is cleared to Err0_NoError, so a non-zero ErrorSource after
      // the call always goes with a false result.
      if( Success ) { 
        Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
      } 
    } 

    // The result is false if any step failed; the details are then in SqlException or
    // OtherException on Parameters.
    return(Success);
  } 
} // Class spU_VtkDonation 
} // Namespace Welneria.Vtk.DataClasses.StoredProcedures
