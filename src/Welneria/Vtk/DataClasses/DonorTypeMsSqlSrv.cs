/*
 * Moves one donor type record between the VtkDonorType table and a DonorTypeBase, following the
 * same load, populate and write cycle as the donor service. GetIdData loads the single row for the
 * entity's ID and records its position. Populate maps nulls to Int32.MinValue or string.Empty.
 * Insert, Update and Delete each run their stored procedure inside a transaction on the entity's
 * connection, committing on success and otherwise rolling back and calling
 * ErrorHandle.ErrorHandler. Update reads the loaded row, so a load must come first.
 */
namespace Welneria.Vtk.DataClasses
{
	using System ;
	using System.Data ;
	using System.Data.SqlClient ;
	using Welneria.Vtk.Kernel.Common ;

	public class DonorTypeMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		/// <summary>
		/// Read at call time by GetIdSelectString and DoesExist.
		/// </summary>
		public static string tableName = @"VtkDonorType" ;

		// column names constants:
		public const string idField               = @"ID" ;
		public const string donorTypeField        = @"DonorType" ;
		public const string versionField          = @"Ver" ;
		//

		private DonorTypeBase dnrtypObj ;

		public DonorTypeMsSqlSrv (DonorTypeBase dnrtypObj)
		{
			Initialize (dnrtypObj) ;
		}

		private void Initialize (DonorTypeBase dnrtypObj)
		{
			this.dnrtypObj     = dnrtypObj ;
			appCon             = dnrtypObj.AppCon ;
			databaseTableName  = tableName ;
		}

		public void GetIdData ()
		{
			this.Clean () ;
			string entityName = tableName ;
			SqlDataAdapter dataAdapter = new SqlDataAdapter (GetIdSelectString (dnrtypObj.ID), appCon.ConnectString) ;
			DataSet wrkDs = new DataSet () ;
			dataAdapter.Fill (wrkDs, entityName) ;
			dataAdapter.Dispose () ;

			// Zero rows or more than one row throw; a position is recorded for Populate and Update
			// only when exactly one row comes back.
			if (wrkDs.Tables[0].Rows.Count == 1)
				SetDataSetInfo (wrkDs, entityName, 0) ;
			else 
				throw new Exception (@"Cannot create DonorType instance. Invalid ID: " + dnrtypObj.ID) ;
		}

		public void Populate ()                    { Populate (dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]) ; }

		public void Populate(DataRow dr)
		{
			// Null columns become Int32.MinValue or string.Empty, which are the values
			// IsSettingValueToNull treats as cleared.
			if (! dr.IsNull (idField))               { dnrtypObj.id = (int)dr[idField] ; }                 else { dnrtypObj.id = Int32.MinValue ; }
			if (! dr.IsNull (donorTypeField))        { dnrtypObj.donorType = (string)dr[donorTypeField] ; }      else { dnrtypObj.donorType = string.Empty ; } 
			if (! dr.IsNull (versionField))          { dnrtypObj.version = (int)dr[versionField] ; }       else { dnrtypObj.version = Int32.MinValue ; }
		}

		public void SetDataSetInfo (DataSet ds, string tableName, int tableRow)
		{
			dsRec          = ds ;
			dsRecTableName = tableName ;
			dsRecTableRow  = tableRow ;
		}

		public override void Dispose ()
		{
			this.Clean () ;
		}

		public int Insert ()
		{
			StoredProcedures.spI_VtkDonorType  sp = new StoredProcedures.spI_VtkDonorType () ;
			Parameters.spI_VtkDonorType        spParam = new Welneria.Vtk.DataClasses.Parameters.spI_VtkDonorType () ;

			this.DoBeginTransaction () ;
			spParam.SqlTransaction       = (SqlTransaction) appCon.Transaction ;
			spParam.SqlConnection        = (SqlConnection)  appCon.TransactionConnection ;

			// Both values are sent as they are, with no sentinel check, so an empty donor type is
			// passed as an empty string rather than left null.
			spParam._DonorType           = dnrtypObj.donorType ;
			spParam._Ver                 = dnrtypObj.version ;

			bool result = sp.Execute (ref spParam) ;

			if (result)
			{
				// The new key is copied only when both the return value and _ID are non-null.
				if (spParam._RETURN_VALUE != null  &&  spParam._ID != null)  { dnrtypObj.id = (int)spParam._ID ; }
				this.DoCommitTransaction () ;
			}
			else
			{
				this.DoRollbackTransaction () ;
				ErrorHandle.ErrorHandler (donorTypeField, "Insert", spParam) ;
			}
			spParam.Dispose () ;
			sp.Dispose () ;
			
			// Returns the new id on success, or the previous id if the insert failed and
			// ErrorHandler returned.
			return dnrtypObj.id ;
		}

		public void Update ()
		{
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow] ;
			StoredProcedures.spU_VtkDonorType  sp       = new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkDonorType () ;
			Parameters.spU_VtkDonorType        spParam  = new Welneria.Vtk.DataClasses.Parameters.spU_VtkDonorType () ;

			// The parameters are filled only for an existing entity that has changed.
			if (dnrtypObj.IsChanged && !dnrtypObj.IsNew)
			{
				if (IsSettingValueToNull (dr))
				{
					SetAllProperties (spParam, dr) ;
					spParam._ConsiderNull = true ;
				}
				else
				{
					spParam._ConsiderNull = false ;
					SetChangedProperties (spParam, dr) ;
				}
			}

			this.DoBeginTransaction () ;
			spParam.SqlTransaction       = (SqlTransaction) appCon.Transaction ;
			spParam.SqlConnection        = (SqlConnection)  appCon.TransactionConnection ;

			bool result = sp.Execute (ref spParam) ;

			if (result)
			{
				this.DoCommitTransaction () ;
			}
			else
			{
				this.DoRollbackTransaction () ;
				ErrorHandle.ErrorHandler (donorTypeField, "Update", spParam) ;
			}

			spParam.Dispose () ;
			sp.Dispose () ;
		}

		private bool IsSettingValueToNull (DataRow dr)
		{
			// True when the type or the version sits at its sentinel while the stored row holds a
			// value for that column.
			if ((dnrtypObj.donorType == string.Empty) && ! dr.IsNull(donorTypeField)) { return true ; }
			if ((dnrtypObj.version == Int32.MinValue) && ! dr.IsNull(versionField)) { return true ; }
			return false ;
		}

		/// <summary>
		/// Sets ID, type and version unconditionally.
		/// </summary>
		private void SetAllProperties (Parameters.spU_VtkDonorType spParam, DataRow dr)
		{
			spParam._ID                 = dnrtypObj.id ;
		  spParam._DonorType          = dnrtypObj.donorType ;
			spParam._Ver                = dnrtypObj.version ;
		}

		/// <summary>
		/// Sends the same three values as SetAllProperties, so the two Update branches differ only
		/// in the value of _ConsiderNull.
		/// </summary>
		private void SetChangedProperties (Parameters.spU_VtkDonorType spParam, DataRow dr)
		{
			spParam._ID                 = dnrtypObj.id ;
		  spParam._DonorType          = dnrtypObj.donorType ;
			spParam._Ver                = dnrtypObj.version ;
		}

		public void Delete ()
		{
			// Non-positive ids, including the Int32.MinValue sentinel, skip the delete entirely.
			if (dnrtypObj.id > 0)
			{
				StoredProcedures.spD_VtkDonorType    sp       = new StoredProcedures.spD_VtkDonorType () ;
				Parameters.spD_VtkDonorType          spParam  = new Welneria.Vtk.DataClasses.Parameters.spD_VtkDonorType () ;

				this.DoBeginTransaction () ;
				spParam.SqlTransaction       = (SqlTransaction) appCon.Transaction ;
				spParam.SqlConnection        = (SqlConnection)  appCon.TransactionConnection ;

				spParam._ID                  = dnrtypObj.id ;
				spParam._Ver                 = dnrtypObj.version ;

				bool result = sp.Execute (ref spParam) ;

				if (result)
				{
					this.DoCommitTransaction () ;
				}
				else
				{
					this.DoRollbackTransaction () ;
					ErrorHandle.ErrorHandler (donorTypeField, "Delete", spParam) ;
				}

				spParam.Dispose () ;
				sp.Dispose () ;
			}
		}

		public static string GetIdSelectString (int id)
		{
			// For id 5 this yields SELECT * FROM VtkDonorType WHERE ID = '5'.
			return (@"SELECT * FROM " + tableName + @" WHERE ID = '" + id + @"'") ;
		}

		public static bool DoesExist (int idValue)
		{
			return MsSqlDataSrv.DoesExist (idValue, tableName, idField) ;
		}
	}
}
