using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses
{
  /// <summary>
  /// Maps an InstitutionBase to the VtkInstitutions table. Reads go through a DataSet snapshot held
  /// in dsRec. Writes go through stored procedure wrappers inside a transaction on appCon.
  /// </summary>
  public class InstitutionMsSqlSrv : MsSqlDataSrv, IDataSrv
  {
    public const string idField = "Id";
    public const string nameOfInstitutionField = "NameOfInstitution";
    public const string stationNumberField = "StationNumber";
    public const string parentInstitutionIdField = "ParentInstitutionFK";
    public const string administrativeParentIdField = "AdministrativeParentFK";
    public const string streetAddress1Field = "StreetAddress1";
    public const string streetAddress2Field = "StreetAddress2";
    public const string cityField = "City";
    public const string stateIdField = "StateFK";
    public const string zipCodeField = "ZipCode";
    public const string versionField = "Ver";


    /// <summary>
    /// This is static and shared by every instance, because GetIdSelectString and DoesExist use it
    /// without an instance.
    /// </summary>
    public static string tableName = "VtkInstitutions";
    private InstitutionBase instObj;

    public InstitutionMsSqlSrv(InstitutionBase instObj)
    {
      Initialize(instObj);
    }

    /// <summary>
    /// appCon and databaseTableName belong to the base class and must be set before any base helper
    /// such as Clean or DoBeginTransaction runs.
    /// </summary>
    private void Initialize(InstitutionBase instObj)
    {
      this.instObj = instObj;
      appCon = instObj.AppCon;
      databaseTableName = tableName;
    }


    /// <summary>
    /// Loads the row for instObj.ID into a new DataSet and records it as the current snapshot.
    /// Clean runs first, so the earlier snapshot is already cleared even when this throws.
    /// </summary>
    public void GetIdData()
    {
      // Clean the data helper member variables
      base.Clean();
      string idTableName = tableName;

      SqlDataAdapter da = new SqlDataAdapter(GetIdSelectString(instObj.ID), appCon.ConnectString);
      DataSet ds = new DataSet();
      da.Fill(ds, idTableName);
      da.Dispose();

      // Only an exact single match is accepted. An ID with no row throws instead of leaving the
      // object half filled.
      if (ds.Tables[0].Rows.Count == 1)
        SetDataSetInfo(ds, idTableName, 0);
      else
        throw new Exception("Cannot create Institution instance. Invalid ID: " + instObj.ID);
    }


    /// <summary>
    /// GetIdData or SetDataSetInfo must have run first, or there is no snapshot row to read.
    /// </summary>
    public void Populate()
    {
      Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
    }

    /// <summary>
    /// Database NULL becomes Int32.MinValue for integer columns and string.Empty for text columns.
    /// Insert, IsSettingValueToNull and SetAllProperties test for exactly these markers, so
    /// changing a default here changes what is written back. The casts expect int and string
    /// columns; any other column type throws InvalidCastException.
    /// </summary>
    public void Populate(DataRow dr)
    {
      // Entity identifier
      if (!dr.IsNull(idField))
        instObj.id = (int) dr[idField];
      else
        instObj.id = System.Int32.MinValue;

      // Text field
      if (!dr.IsNull(nameOfInstitutionField))
        instObj.nameOfInstitution = (string) dr[nameOfInstitutionField];
      else
        instObj.nameOfInstitution = string.Empty;

      // Text field
      if (!dr.IsNull(stationNumberField))
        instObj.stationNumber = (string) dr[stationNumberField];
      else
        instObj.stationNumber = string.Empty;

      // Domain field
      if (!dr.IsNull(parentInstitutionIdField))
        instObj.parentInstitutionId = (int) dr[parentInstitutionIdField];
      else
        instObj.parentInstitutionId = System.Int32.MinValue;

      // Domain field
      if (!dr.IsNull(administrativeParentIdField))
        instObj.administrativeParentId = (int) dr[administrativeParentIdField];
      else
        instObj.administrativeParentId = System.Int32.MinValue;

      // Text field
      if (!dr.IsNull(streetAddress1Field))
        instObj.streetAddress1 = (string) dr[streetAddress1Field];
      else
        instObj.streetAddress1 = string.Empty;

      // Text field
      if (!dr.IsNull(streetAddress2Field))
        instObj.streetAddress2 = (string) dr[streetAddress2Field];
      else
        instObj.streetAddress2 = string.Empty;

      // Text field
      if (!dr.IsNull(cityField))
        instObj.city = (string) dr[cityField];
      else
        instObj.city = string.Empty;

      // Domain field
      if (!dr.IsNull(stateIdField))
        instObj.stateId = (int) dr[stateIdField];
      else
        instObj.stateId = System.Int32.MinValue;

      // Text field
      if (!dr.IsNull(zipCodeField))
        instObj.zipCode = (string) dr[zipCodeField];
      else
        instObj.zipCode = string.Empty;

      // Concurrency violation field
      if (!dr.IsNull(versionField))
        instObj.version = (int) dr[versionField];
      else
        instObj.version = System.Int32.MinValue;                                                    
    }


    /// <summary>
    /// The DataSet is kept by reference along with its table name and row index. Update later
    /// compares current values against this row, so it must be the row the object was populated
    /// from.
    /// </summary>
    public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
    {
      dsRec = ds;
      dsRecTableName = tableName;
      dsRecTableRow = tableRow;
    }
                
    
    public override void Dispose()
    {
      base.Clean ();     
    }
    

    /// <summary>
    /// Returns instObj.id. On success this is the Id returned by the procedure. On failure it is
    /// whatever instObj.id held before the call, unless ErrorHandler throws.
    /// </summary>
    public int Insert()
    {
      // Store Procedure
      Parameters.spI_VtkInstitutions spParam = new Welneria.Vtk.DataClasses.Parameters.spI_VtkInstitutions ();

      // Starting the Begin Tansaction for database operation.
      base.DoBeginTransaction();
      // These casts require the transaction and connection opened by DoBeginTransaction to be
      // SqlClient objects; any other kind throws InvalidCastException.
      spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
      spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;

      // All the fields irrespective of user supplied or not.
      spParam._NameOfInstitution = instObj.nameOfInstitution;
      spParam._StationNumber = instObj.stationNumber;
      // A MinValue marker in these fields is passed on as is. Only the optional columns below are
      // left unset when they hold a marker.
      spParam._AdministrativeParentFK = instObj.administrativeParentId;
      spParam._StateFK = instObj.stateId;
      spParam._Ver = instObj.version;      
      
      // Only fields that the user wants in the Data Base.
      if (instObj.parentInstitutionId != System.Int32.MinValue)
        spParam._ParentInstitutionFK = instObj.parentInstitutionId;
      
      // Only fields that the user wants in the Data Base.
      if (instObj.streetAddress1 != string.Empty)
        spParam._StreetAddress1 = instObj.streetAddress1;
      
      // Only fields that the user wants in the Data Base.
      if (instObj.streetAddress2 != string.Empty)
        spParam._StreetAddress2 = instObj.streetAddress2;
      
      // Only fields that the user wants in the Data Base.
      if (instObj.city != string.Empty)
        spParam._City = instObj.city;
      
      // Only fields that the user wants in the Data Base.
      if (instObj.zipCode != string.Empty)
        spParam._ZipCode = instObj.zipCode;
      

      // Calling Execute in the StoredProcedures class (spI_VtkInstitutions), which internally makes the necessary database call. 
      Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkInstitutions spCall = new Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkInstitutions ();
      // The new Id is copied only when both the return value and the output Id are non-null;
      // otherwise instObj.id keeps its old value.
      if (spCall.Execute(ref spParam)) 
      {
        // Store the new identifier
        if ((spParam._RETURN_VALUE != null) && (spParam._Id != null)) 

          instObj.id = (int) spParam._Id;

        // Commit the transaction
        base.DoCommitTransaction();
      }
      else
      {
        // Rollback the transaction
        base.DoRollbackTransaction();
        // This runs after the rollback, so the transaction is already closed when error handling
        // starts.
        ErrorHandle.ErrorHandler("Institution", "Insert", spParam);
      }

      // Memory cleanup
      spParam.Dispose();
      spCall.Dispose();

      return instObj.id;
    }
                
    
    /// <summary>
    /// Requires the snapshot row from GetIdData. That row is compared with the current values to
    /// decide what goes to the procedure.
    /// </summary>
    public void Update()
    {
      // This is read before the transaction begins, so a missing snapshot throws without opening a
      // transaction.
      DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
      // Store Procedure
      Parameters.spU_VtkInstitutions spParam = new Welneria.Vtk.DataClasses.Parameters.spU_VtkInstitutions ();


      // All the fields, user changed is Not empty and is not new record
      if ((instObj.IsChanged) && (! instObj.IsNew))
      {
        // If any field was cleared to its marker while the stored row still has a value, every
        // field is sent with _ConsiderNull set. Otherwise only the differences are sent.
        if (IsSettingValueToNull(dr))
        {
          SetAllProperties(spParam, dr);
          spParam._ConsiderNull = true;
        }
        else
        {
          // Send only the fields the user changed. To facilitate concurrency
          spParam._ConsiderNull = false;
          SetChangedProperties(spParam, dr);
        }
      }

      // Starting the Begin Tansaction for database operation.
      base.DoBeginTransaction();
      // The transaction begins and the procedure runs even when the object is unchanged or new;
      // spParam then carries no field values.
      spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
      spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;

      // Calling Execute in the StoredProcedures class (spU_VtkInstitutions),
      // which internally makes the necessary database call.
      Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkInstitutions spCall = new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkInstitutions ();
      if (spCall.Execute(ref spParam)) 
      {
        // Commit the transaction
        base.DoCommitTransaction();
      }
      else
      {
        // Rollback the transaction
        base.DoRollbackTransaction();
        ErrorHandle.ErrorHandler("Institution", "Update", spParam);
      }

      // Memory cleanup
      spParam.Dispose();
      spCall.Dispose();
    }


    /// <summary>
    /// Returns true when at least one field holds its empty or MinValue marker but the stored
    /// column is not NULL, meaning a value was cleared. Example: a stored City of "Oak" with city
    /// set to string.Empty returns true. Ver counts too.
    /// </summary>
    private bool IsSettingValueToNull(DataRow dr)
    {
      // Set the value to NULL. Table column is not NULL and the value is the default of the data type
      if ((instObj.nameOfInstitution == string.Empty) && (! dr.IsNull(nameOfInstitutionField))) 
        return true;

      // Set the value to NULL. Table column is not NULL and the value is the default of the data type
      if ((instObj.stationNumber == string.Empty) && (! dr.IsNull(stationNumberField))) 
        return true;

      // Set the value to NULL. Table column is not NULL and the value is the default of the data type
      if ((instObj.parentInstitutionId == System.Int32.MinValue) && (! dr.IsNull(parentInstitutionIdField))) 
        return true;

      // Set the value to NULL. Table column is not NULL and the value is the default of the data type
      if ((instObj.administrativeParentId == System.Int32.MinValue) && (! dr.IsNull(administrativeParentIdField))) 
        return true;

      // Set the value to NULL. Table column is not NULL and the value is the default of the data type
      if ((instObj.streetAddress1 == string.Empty) && (! dr.IsNull(streetAddress1Field))) 
        return true;

      // Set the value to NULL. Table column is not NULL and the value is the default of the data type
      if ((instObj.streetAddress2 == string.Empty) && (! dr.IsNull(streetAddress2Field))) 
        return true;

      // Set the value to NULL. Table column is not NULL and the value is the default of the data type
      if ((instObj.city == string.Empty) && (! dr.IsNull(cityField))) 
        return true;

      // Set the value to NULL. Table column is not NULL and the value is the default of the data type
      if ((instObj.stateId == System.Int32.MinValue) && (! dr.IsNull(stateIdField))) 
        return true;

      // Set the value to NULL. Table column is not NULL and the value is the default of the data type
      if ((instObj.zipCode == string.Empty) && (! dr.IsNull(zipCodeField))) 
        return true;

      // Set the value to NULL. Table column is not NULL and the value is the default of the data type
      if ((instObj.version == System.Int32.MinValue) && (! dr.IsNull(versionField))) 
        return true;

      // Returns false by default
      return false;  
    }


    /// <summary>
    /// Builds the full parameter set for the _ConsiderNull path. Optional columns that still hold a
    /// marker are left unset.
    /// </summary>
    private void SetAllProperties(Parameters.spU_VtkInstitutions spParam, DataRow dr)
    {
      // All field irrespective of user-changed
      spParam._Id = instObj.id;
      // All field irrespective of user-changed
      // Text field
      spParam._NameOfInstitution = instObj.nameOfInstitution;
      // All field irrespective of user-changed
      // Text field
      spParam._StationNumber = instObj.stationNumber;
      // All field irrespective of user-changed
      spParam._AdministrativeParentFK = instObj.administrativeParentId;
      // All field irrespective of user-changed
      spParam._StateFK = instObj.stateId;
      // All field irrespective of user-changed
      spParam._Ver = instObj.version;      
      
      // Only fields that the user wants included in update
      if (instObj.parentInstitutionId != System.Int32.MinValue)     
        spParam._ParentInstitutionFK = instObj.parentInstitutionId;
      
      // Only fields that the user wants included in update
      // Text field
      if (instObj.streetAddress1 != string.Empty)     
        spParam._StreetAddress1 = instObj.streetAddress1;
      
      // Only fields that the user wants included in update
      // Text field
      if (instObj.streetAddress2 != string.Empty)     
        spParam._StreetAddress2 = instObj.streetAddress2;
      
      // Only fields that the user wants included in update
      // Text field
      if (instObj.city != string.Empty)     
        spParam._City = instObj.city;
      
      // Only fields that the user wants included in update
      // Text field
      if (instObj.zipCode != string.Empty)     
        spParam._ZipCode = instObj.zipCode;
      
    }
    /// <summary>
    /// Id, Ver and the required columns are always sent. An optional column is sent only when it
    /// differs from the snapshot row. Example: stored City "Oak" and city "Oak" leaves _City unset,
    /// while city "Elm" sets it.
    /// </summary>
    private void SetChangedProperties(Parameters.spU_VtkInstitutions spParam, DataRow dr)
    {
      // All field irrespective of user-changed
      spParam._Id = instObj.id;

      // All field irrespective of user-changed
      // Text field
      spParam._NameOfInstitution = instObj.nameOfInstitution;

      // All field irrespective of user-changed
      // Text field
      spParam._StationNumber = instObj.stationNumber;

      // All field irrespective of user-changed
      spParam._AdministrativeParentFK = instObj.administrativeParentId;

      // All field irrespective of user-changed
      spParam._StateFK = instObj.stateId;

      // All field irrespective of user-changed
      spParam._Ver = instObj.version;

      // Only fields that the user wants included in update
      if (! dr.IsNull(parentInstitutionIdField))
      {
        // The stored value is unboxed to int; the comparison with the snapshot, not isChanged,
        // decides whether the column is included.
        if (instObj.parentInstitutionId != (int) dr[parentInstitutionIdField])
          spParam._ParentInstitutionFK = instObj.parentInstitutionId;
      }
      else
      {
        // A NULL column with the MinValue marker counts as unchanged.
        if (instObj.parentInstitutionId != System.Int32.MinValue)
          spParam._ParentInstitutionFK = instObj.parentInstitutionId;
      }
      
      // Only fields that the user wants included in update
      // Text field
      if (! dr.IsNull(streetAddress1Field))
      {
        // The string != operator compares contents, not references, so an equal copy counts as
        // unchanged.
        if (instObj.streetAddress1 != (string) dr[streetAddress1Field])
          spParam._StreetAddress1 = instObj.streetAddress1;
      }
      else
      {
        if (instObj.streetAddress1 != string.Empty)
          spParam._StreetAddress1 = instObj.streetAddress1;
      }
      
      // Only fields that the user wants included in update
      // Text field
      if (! dr.IsNull(streetAddress2Field))
      {
        if (instObj.streetAddress2 != (string) dr[streetAddress2Field])
          spParam._StreetAddress2 = instObj.streetAddress2;
      }
      else
      {
        if (instObj.streetAddress2 != string.Empty)
          spParam._StreetAddress2 = instObj.streetAddress2;
      }
      
      // Only fields that the user wants included in update
      // Text field
      if (! dr.IsNull(cityField))
      {
        if (instObj.city != (string) dr[cityField])
          spParam._City = instObj.city;
      }
      else
      {
        if (instObj.city != string.Empty)
          spParam._City = instObj.city;
      }
      
      // Only fields that the user wants included in update
      // Text field
      if (! dr.IsNull(zipCodeField))
      {
        if (instObj.zipCode != (string) dr[zipCodeField])
          spParam._ZipCode = instObj.zipCode;
      }
      else
      {
        if (instObj.zipCode != string.Empty)
          spParam._ZipCode = instObj.zipCode;
      }
      
    }
    
                    
    public void Delete()       
    {
      // An Id of 0 or less is never sent, and Delete then returns without a transaction or an
      // error.
      if (instObj.id > 0)
      {
        // Store Procedure
        Parameters.spD_VtkInstitutions spParam = new Welneria.Vtk.DataClasses.Parameters.spD_VtkInstitutions ();

        // Starting the Begin Tansaction for database operation.
        base.DoBeginTransaction();
        spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
        spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;

        // Fields required as input
        spParam._Id = instObj.id;
        // Ver as read at population time goes along with Id, as the concurrency field.
        spParam._Ver = instObj.version;

        // Calling Execute in the StoredProcedures class (spD_VtkInstitutions), which internally makes the necessary database call. 
        Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkInstitutions spCall = new Welneria.Vtk.DataClasses.StoredProcedures.spD_VtkInstitutions ();
        if (spCall.Execute(ref spParam)) 
        {
          // Commit the transaction
          base.DoCommitTransaction();
        }
        else
        {
          // Rollback the transaction
          base.DoRollbackTransaction();
          ErrorHandle.ErrorHandler("Institution", "Delete", spParam);
        }

        // Memory cleanup
        spParam.Dispose();
        spCall.Dispose();
      }
    }


    public static string GetIdSelectString(int id)
    {
      // id is an int, so the text holds only digits and a sign. The quotes make SQL Server convert
      // the literal implicitly. Example: id 42 gives SELECT * FROM VtkInstitutions WHERE Id =
      // '42'.
      return "SELECT * FROM " + tableName + " WHERE Id = '" + id + "'";
    }


    public static bool DoesExist(int idValue)
    {
      return MsSqlDataSrv.DoesExist(idValue, tableName, idField);
    }
  }
}
