using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Represents a record from the VtkVoluntaryServiceTypes table
	/// </summary>   
   [DebuggerStepThrough()]
	public class ServiceTypeMsSqlSrv: MsSqlDataSrv, IDataSrv
    {
		/// <summary>
		/// These are column names in VtkVoluntaryServiceTypes. The Version property maps to the
		/// column "Ver".
		/// </summary>
		public const string idField = "Id";
		public const string typeField = "Type";
		public const string descriptionField = "Description";
		public const string versionField = "Ver";

		public static string tableName = "VtkVoluntaryServiceTypes";

		/// <summary>
		/// Instantiates an instance of ServiceTypeMsSqlSrv class.
		/// </summary>
		public ServiceTypeMsSqlSrv(ServiceTypeBase vstObj)
		{		
			Initialize(vstObj);
		}

		/// <summary>
		/// Initializes an instance of ServiceTypeMsSqlSrv class.
		/// </summary>		
		void Initialize(ServiceTypeBase vstObj)
		{	
			this.vstObj = vstObj;
			this.appCon = vstObj.AppCon;
			this.databaseTableName = tableName;
		}

		/// <summary>
		/// Gets an ServiceType record from the ID
		/// </summary>        
		public void GetIdData()
		{						
			// Clean runs before a new dataset is loaded and stored.
			Clean();				
			string query = tableName;
			SqlDataAdapter sqlDataAdapterRec = new SqlDataAdapter(GetIdSelectString(vstObj.ID), appCon.ConnectString);
			DataSet dsRecTemp = new DataSet();			
			sqlDataAdapterRec.Fill(dsRecTemp, query);
			sqlDataAdapterRec.Dispose();
			// Exactly one row is required. An unknown id gives zero rows and throws with the id in
			// the message.
			if (dsRecTemp.Tables[0].Rows.Count == 1)
				SetDataSetInfo(dsRecTemp, query, 0);
			else
				throw new System.Exception("Cannot create ServiceType instance. Invalid ID: " + vstObj.ID);			
		}
		
		/// <summary>
		/// Populates object members from the dataset.
		/// </summary>		
		public void Populate()
		{		
			// Requires GetIdData or SetDataSetInfo to have run first, since it reads the stored
			// table name and row index.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		/// <summary>
		/// Populates object members from a DataRow
		/// </summary>        
		public void Populate(DataRow dr)
		{
			// Null columns become sentinels: Int32.MinValue for int columns and an empty string
			// for text columns. IsSettingValueToNull tests for these same sentinels.
			if (!dr.IsNull(idField)) vstObj.id = (int) dr[idField];
			else vstObj.id = Int32.MinValue;
			if (!dr.IsNull(typeField)) vstObj.type = (string) dr[typeField];
			else vstObj.type = String.Empty;
			if (!dr.IsNull(descriptionField)) vstObj.description = (string) dr[descriptionField];
			else vstObj.description = String.Empty;
			if (!dr.IsNull(versionField)) vstObj.version = (int) dr[versionField];
			else vstObj.version = Int32.MinValue;
		}		

		/// <summary>
		/// Sets the dataset information
		/// </summary>
		/// <param name="ds">A DataSet</param>
		/// <param name="tableName">Name of the table holding the required record</param>
		/// <param name="tableRow">The row number of the data row in the DataSet.</param>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
		{
			this.dsRec = ds;
			this.dsRecTableName = tableName;
			this.dsRecTableRow = tableRow;
		}

		/// <summary>
		/// Does clean up 
		/// </summary>
		public override void Dispose ()
		{
			Clean();
		}

		/// <summary>
		/// Persists a new record from a ServiceType instance to the database.
		/// </summary>        
		public int Insert()
		{
			Parameters.spI_VtkVoluntaryServiceTypes spParams = new Parameters.spI_VtkVoluntaryServiceTypes();			
			
			// The transaction is begun first because its transaction and connection are read from
			// appCon on the next lines.
			DoBeginTransaction();			
			spParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;

		    spParams._Type = vstObj.type;
			spParams._Ver = vstObj.version;			
			// An empty description leaves the parameter unassigned, so no value is sent for it.
			if(vstObj.description != String.Empty) spParams._Description = vstObj.description;			

			StoredProcedures.spI_VtkVoluntaryServiceTypes spObj = new StoredProcedures.spI_VtkVoluntaryServiceTypes();
			if (spObj.Execute(ref spParams))
			{				
				// The id is replaced only when both the return value and the output Id are
				// present. Otherwise the existing id is returned, which is 0 for a new record.
				if (spParams._RETURN_VALUE != null && spParams._Id != null)
					vstObj.id = (int) spParams._Id;
				DoCommitTransaction();
			}
			else			
			{
				// The rollback runs before the error is reported.
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("ServiceType", "Insert", spParams);
			}			
 			spParams.Dispose();
			spObj.Dispose();

			return vstObj.id;
		}

		/// <summary>
		/// Persists the changes of a ServiceType.
		/// </summary>        
		public void Update()
		{	
			// The loaded row is the stored state that current values are compared against. A
			// dataset must have been set before Update is called.
			DataRow dr = dsRec.Tables[this.dsRecTableName].Rows[this.dsRecTableRow];						
			Parameters.spU_VtkVoluntaryServiceTypes spParams = new Parameters.spU_VtkVoluntaryServiceTypes(); 			
	
			// The else belongs to the inner if. Parameters are filled only for a changed, saved
			// instance; otherwise the procedure runs with parameters left as constructed.
			if (vstObj.IsChanged && !vstObj.IsNew)
				if (IsSettingValueToNull(dr)) 
				{
					SetAllProperties(spParams, dr);
					// Some field was cleared to its sentinel while the stored value is non-null.
					// All properties are sent and nulls are honoured.
					spParams._ConsiderNull = true;
				}
				else 
				{
					spParams._ConsiderNull = false;
					SetChangedProperties(spParams, dr);
				}

			DoBeginTransaction();
			spParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;

			StoredProcedures.spU_VtkVoluntaryServiceTypes spObj = new StoredProcedures.spU_VtkVoluntaryServiceTypes();
			if (spObj.Execute(ref spParams))				
				DoCommitTransaction();
			else 
			{
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler("ServiceType", "Update", spParams);
			}

			spParams.Dispose();
			spObj.Dispose();
		}

		/// <summary>
		/// Determine if there is a need to consider setting values to NULL
		/// </summary>
		/// <param name="dr"></param>		
		bool IsSettingValueToNull(DataRow dr)
		{		
			// For example, Type stored as "A" but now empty returns true.
			if (vstObj.type == String.Empty && !dr.IsNull(typeField))  return true;
			if (vstObj.description == String.Empty && !dr.IsNull(descriptionField))  return true;
			if (vstObj.version == Int32.MinValue && !dr.IsNull(versionField))  return true;		
 
			return false;
		}

		/// <summary>
		/// Sets the values of all properties.
		/// </summary>
		/// <param name="spParam">spU_VtkVoluntaryServiceTypes instance.</param>
		/// <param name="dr">DataRow</param>		
		void SetAllProperties(Parameters.spU_VtkVoluntaryServiceTypes spParam, DataRow dr)
		{						
			spParam._Id = vstObj.id;
			spParam._Type = vstObj.type;
			spParam._Ver = vstObj.version;			
			if(vstObj.description != String.Empty) spParam._Description = vstObj.description;			
		}

		/// <summary>
		/// Sets the values of changed properties.
		/// </summary>
		/// <param name="spParam">spU_VtkVoluntaryServiceTypes instance.</param>
		/// <param name="dr">DataRow</param>		
		void SetChangedProperties(Parameters.spU_VtkVoluntaryServiceTypes spParam, DataRow dr)
		{			
			spParam._Id = vstObj.id;
			spParam._Type = vstObj.type;
			spParam._Ver = vstObj.version;

			// Description is sent only when it differs from the stored text. A stored null counts
			// as different only when the description is non-empty.
			if (!dr.IsNull(descriptionField))
			{
				if (vstObj.description != (string) dr[descriptionField])
					spParam._Description = vstObj.description;			
			}
			else
			{
				if(vstObj.description != String.Empty) spParam._Description = vstObj.description;	
			}					
		}

		/// <summary>
		/// Deletes a record in the database.
		/// </summary>        
		public void Delete()
		{		
			// Ids of 0 or below skip the database. This covers new records (0) and a null Id read
			// as Int32.MinValue.
			if (vstObj.id > 0)
			{
				Parameters.spD_VtkVoluntaryServiceTypes spParams = new Parameters.spD_VtkVoluntaryServiceTypes();
				DoBeginTransaction();
				spParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
				spParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;
				spParams._Id = vstObj.id;
				// Ver is sent together with Id.
				spParams._Ver = vstObj.version;
				StoredProcedures.spD_VtkVoluntaryServiceTypes spObj = new StoredProcedures.spD_VtkVoluntaryServiceTypes();
				if (spObj.Execute(ref spParams))
				{
					DoCommitTransaction();
				}
				else 
				{
					DoRollbackTransaction();
					ErrorHandle.ErrorHandler("ServiceType", "Delete", spParams);
				}
				spParams.Dispose();
				spObj.Dispose();
			}
		}
				
		/// <summary>
		/// Return the select string to run in the database.
		/// </summary>
		/// <param name="id">Identity column value of a record</param>
		/// <returns>A SQL SELECT Statement</returns>
		public static string GetIdSelectString(int id)
		{
			return "SELECT * FROM " + tableName + " WHERE Id = '" + id + "'";
		}
		
		/// <summary>
		/// Checks if the record exists in the database.
		/// </summary>        
		/// <returns>True if exist, otherwise false.</returns>
		public static bool DoesExist(int idValue)
		{			
			return MsSqlDataSrv.DoesExist(idValue, tableName, idField);
		}

		/// <summary>
		/// Auxilliary variable that holds the parent instance, ServiceTypeBase. Kept to
		/// negate the need to instantiate an instance for validation methods.
		/// </summary>        
		ServiceTypeBase vstObj;
	}
}
