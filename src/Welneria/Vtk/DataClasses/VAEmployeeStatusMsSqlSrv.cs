using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Represents a record from the VtkVAEmployeeStatus table
	/// </summary>   
   [DebuggerStepThrough()]
	public class VAEmployeeStatusMsSqlSrv: MsSqlDataSrv, IDataSrv
    {
		/// <summary>
		/// These are column names in VtkVAEmployeeStatus. Version is stored in the column "Ver".
		/// </summary>
		public const string idField = "Id";
		public const string vaEmployeeStatusField = "VAEmployeeStatus";
		public const string descriptionField = "Description";
		public const string versionField = "Ver";

		public static string tableName = "VtkVAEmployeeStatus";

		/// <summary>
		/// Instantiates an instance of VAEmployeeStatusMsSqlSrv class.
		/// </summary>
		public VAEmployeeStatusMsSqlSrv(VAEmployeeStatusBase vesObj)
		{		
			Initialize(vesObj);
		}

		/// <summary>
		/// Initializes an instance of VAEmployeeStatusMsSqlSrv class.
		/// </summary>		
		void Initialize(VAEmployeeStatusBase vesObj)
		{	
			this.vesObj = vesObj;
			this.appCon = vesObj.AppCon;
			this.databaseTableName = tableName;
		}

		/// <summary>
		/// Gets an VAEmployeeStatus record from the ID
		/// </summary>        
		public void GetIdData()
		{						
			// Clean runs before the new dataset is loaded and stored.
			Clean();				
			string query = tableName;
			SqlDataAdapter sqlDataAdapterRec = new SqlDataAdapter(GetIdSelectString(vesObj.ID), appCon.ConnectString);
			DataSet dsRecTemp = new DataSet();			
			sqlDataAdapterRec.Fill(dsRecTemp, query);
			sqlDataAdapterRec.Dispose();
			// Exactly one row must come back. Zero rows for an unknown id throws with that id in
			// the message.
			if (dsRecTemp.Tables[0].Rows.Count == 1)
				SetDataSetInfo(dsRecTemp, query, 0);
			else
				throw new System.Exception("Cannot create VAEmployeeStatus instance. Invalid ID: " + vesObj.ID);			
		}
		
		/// <summary>
		/// Populates object members from the dataset.
		/// </summary>		
		public void Populate()
		{		
			// Uses the table name and row index stored by SetDataSetInfo, so a dataset must
			// already be set.
			Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]);
		}

		/// <summary>
		/// Populates object members from a DataRow
		/// </summary>        
		public void Populate(DataRow dr)
		{
			// Null columns are stored as sentinels: Int32.MinValue for ints and an empty string
			// for text. IsSettingValueToNull compares against these sentinels.
			if (!dr.IsNull(idField)) vesObj.id = (int) dr[idField];
			else vesObj.id = Int32.MinValue;
			if (!dr.IsNull(vaEmployeeStatusField)) vesObj.vaEmployeeStatus = (string) dr[vaEmployeeStatusField];
			else vesObj.vaEmployeeStatus = String.Empty;
			if (!dr.IsNull(descriptionField)) vesObj.description = (string) dr[descriptionField];
			else vesObj.description = String.Empty;
			if (!dr.IsNull(versionField)) vesObj.version = (int) dr[versionField];
			else vesObj.version = Int32.MinValue;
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
		/// Persists a new record from a VAEmployeeStatus instance to the database.
		/// </summary>        
		public int Insert()
		{
			Parameters.spI_VtkVAEmployeeStatus spParams = new Parameters.spI_VtkVAEmployeeStatus();			
			
			// The transaction must be begun before its connection and transaction are read from
			// appCon below.
			DoBeginTransaction();			
			spParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
			spParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;

		    spParams._VAEmployeeStatus = vesObj.vaEmployeeStatus;
			spParams._Ver = vesObj.version;			
			// When the description is empty, the Description parameter is left unassigned.
			if(vesObj.description != String.Empty) spParams._Description = vesObj.description;			

			StoredProcedures.spI_VtkVAEmployeeStatus spObj = new StoredProcedures.spI_VtkVAEmployeeStatus();
			if (spObj.Execute(ref spParams))
			{				
				// The new id is taken only when both the return value and the output Id are
				// non-null. Otherwise the current id, 0 for a new record, is returned.
				if (spParams._RETURN_VALUE != null && spParams._Id != null)
					vesObj.id = (int) spParams._Id;
				DoCommitTransaction();
			}
			else			
			{
				// The rollback happens before the error is reported. The class name passed is the
				// column constant "VAEmployeeStatus".
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler(vaEmployeeStatusField, "Insert", spParams);
			}			
 			spParams.Dispose();
			spObj.Dispose();

			return vesObj.id;
		}

		/// <summary>
		/// Persists the changes of a VAEmployeeStatus.
		/// </summary>        
		public void Update()
		{	
			// The loaded row holds the stored values used for comparison. It requires a dataset
			// set by GetIdData or SetDataSetInfo.
			DataRow dr = dsRec.Tables[this.dsRecTableName].Rows[this.dsRecTableRow];						
			Parameters.spU_VtkVAEmployeeStatus spParams = new Parameters.spU_VtkVAEmployeeStatus(); 			
	
			// The else pairs with the inner if. Parameters are filled only when the instance is
			// changed and already saved.
			if (vesObj.IsChanged && !vesObj.IsNew)
				if (IsSettingValueToNull(dr)) 
				{
					SetAllProperties(spParams, dr);
					// A field was cleared to its sentinel while the stored value is non-null. All
					// properties are sent with nulls considered.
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

			StoredProcedures.spU_VtkVAEmployeeStatus spObj = new StoredProcedures.spU_VtkVAEmployeeStatus();
			if (spObj.Execute(ref spParams))				
				DoCommitTransaction();
			else 
			{
				DoRollbackTransaction();
				ErrorHandle.ErrorHandler(vaEmployeeStatusField, "Update", spParams);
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
			// For example, a stored status "A" now set to empty returns true.
			if (vesObj.vaEmployeeStatus == String.Empty && !dr.IsNull(vaEmployeeStatusField))  return true;
			if (vesObj.description == String.Empty && !dr.IsNull(descriptionField))  return true;
			if (vesObj.version == Int32.MinValue && !dr.IsNull(versionField))  return true;		
 
			return false;
		}

		/// <summary>
		/// Sets the values of all properties.
		/// </summary>
		/// <param name="spParam">spU_VtkVAEmployeeStatus instance.</param>
		/// <param name="dr">DataRow</param>		
		void SetAllProperties(Parameters.spU_VtkVAEmployeeStatus spParam, DataRow dr)
		{						
			spParam._Id = vesObj.id;
			spParam._VAEmployeeStatus = vesObj.vaEmployeeStatus;
			spParam._Ver = vesObj.version;			
			if(vesObj.description != String.Empty) spParam._Description = vesObj.description;			
		}

		/// <summary>
		/// Sets the values of changed properties.
		/// </summary>
		/// <param name="spParam">spU_VtkVAEmployeeStatus instance.</param>
		/// <param name="dr">DataRow</param>		
		void SetChangedProperties(Parameters.spU_VtkVAEmployeeStatus spParam, DataRow dr)
		{			
			spParam._Id = vesObj.id;
			spParam._VAEmployeeStatus = vesObj.vaEmployeeStatus;
			spParam._Ver = vesObj.version;

			// Description is sent only when it differs from the stored text. A stored null counts
			// as changed only for a non-empty description.
			if (!dr.IsNull(descriptionField))
			{
				if (vesObj.description != (string) dr[descriptionField])
					spParam._Description = vesObj.description;			
			}
			else
			{
				if(vesObj.description != String.Empty) spParam._Description = vesObj.description;	
			}					
		}

		/// <summary>
		/// Deletes a record in the database.
		/// </summary>        
		public void Delete()
		{		
			// Ids not above 0, meaning new records or a null Id read as Int32.MinValue, make no
			// database call.
			if (vesObj.id > 0)
			{
				Parameters.spD_VtkVAEmployeeStatus spParams = new Parameters.spD_VtkVAEmployeeStatus();
				DoBeginTransaction();
				spParams.SqlTransaction = (SqlTransaction)appCon.Transaction;
				spParams.SqlConnection = (SqlConnection)appCon.TransactionConnection;
				spParams._Id = vesObj.id;
				// The current version is sent with the id.
				spParams._Ver = vesObj.version;
				StoredProcedures.spD_VtkVAEmployeeStatus spObj = new StoredProcedures.spD_VtkVAEmployeeStatus();
				if (spObj.Execute(ref spParams))
				{
					DoCommitTransaction();
				}
				else 
				{
					DoRollbackTransaction();
					ErrorHandle.ErrorHandler(vaEmployeeStatusField, "Delete", spParams);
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
		public static bool DoesExist(int idValue, ApplicationConnection appCon)
		{			
			return MsSqlDataSrv.DoesExist(idValue, tableName, idField);
		}

		/// <summary>
		/// Auxilliary variable that holds the parent instance, VAEmployeeStatusBase. Kept to
		/// negate the need to instantiate an instance for validation methods.
		/// </summary>        
		VAEmployeeStatusBase vesObj;
	}
}
