/*
 * Maps DonationTypeBase objects to the VtkDonationType table, which carries a Ver column besides
 * the ID and the type text. GetIdData loads the row for the owner's ID and remembers its DataSet,
 * table name and row index, and Populate copies a row into the owner's fields, turning nulls into
 * Int32.MinValue or empty string. Insert, Update and Delete each run a stored procedure wrapper
 * inside a transaction taken from the application connection, committing on success and otherwise
 * rolling back and passing the parameters to ErrorHandle. Update reads the remembered row, so
 * GetIdData or SetDataSetInfo has to be called first.
 */
namespace Welneria.Vtk.DataClasses
{
	using System ;
	using System.Data ;
	using System.Data.SqlClient ;
	using Welneria.Vtk.Kernel.Common ;

	public class DonationTypeMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		/// <summary>
		/// Shared by the ID select, DoesExist and databaseTableName.
		/// </summary>
		public static string tableName = @"VtkDonationType" ;

		// column names constants:
		public const string idField               = @"ID" ;
		public const string donationTypeField     = @"DonationType" ;
		/// <summary>
		/// The version value is sent on insert, update and delete alongside the ID.
		/// </summary>
		public const string versionField          = @"Ver" ;
		//

		private DonationTypeBase dontypObj ;

		public DonationTypeMsSqlSrv (DonationTypeBase dontypObj)
		{
			Initialize (dontypObj) ;
		}

		private void Initialize (DonationTypeBase dontypObj)
		{
			this.dontypObj     = dontypObj ;
			// The owner's AppCon supplies the connection and transaction, so it must be set before
			// this service is built.
			appCon             = dontypObj.AppCon ;
			databaseTableName  = tableName ;
		}

		public void GetIdData ()
		{
			this.Clean () ;
			string entityName = tableName ;
			SqlDataAdapter dataAdapter = new SqlDataAdapter (GetIdSelectString (dontypObj.ID), appCon.ConnectString) ;
			DataSet wrkDs = new DataSet () ;
			dataAdapter.Fill (wrkDs, entityName) ;
			dataAdapter.Dispose () ;

			// One matching row is required; any other count throws with the requested ID in the
			// message.
			if (wrkDs.Tables[0].Rows.Count == 1)
				SetDataSetInfo (wrkDs, entityName, 0) ;
			else 
				throw new Exception (@"Cannot create DonationType instance. Invalid ID: " + dontypObj.ID) ;
		}

		public void Populate ()                    { Populate (dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]) ; }

		public void Populate(DataRow dr)
		{
			if (! dr.IsNull (idField))               { dontypObj.id = (int)dr[idField] ; }                 else { dontypObj.id = Int32.MinValue ; }
			if (! dr.IsNull (donationTypeField))     { dontypObj.donationType = (string)dr[donationTypeField] ; }   else { dontypObj.donationType = string.Empty ; } 
			// A null Ver column becomes Int32.MinValue, the marker IsSettingValueToNull later
			// tests.
			if (! dr.IsNull (versionField))          { dontypObj.version = (int)dr[versionField] ; }       else { dontypObj.version = Int32.MinValue ; }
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
			StoredProcedures.spI_VtkDonationType  sp = new StoredProcedures.spI_VtkDonationType () ;
			Parameters.spI_VtkDonationType        spParam = new Welneria.Vtk.DataClasses.Parameters.spI_VtkDonationType () ;

			this.DoBeginTransaction () ;
			spParam.SqlTransaction       = (SqlTransaction) appCon.Transaction ;
			spParam.SqlConnection        = (SqlConnection)  appCon.TransactionConnection ;

			spParam._DonationType        = dontypObj.donationType ;
			spParam._Ver                 = dontypObj.version ;

			bool result = sp.Execute (ref spParam) ;

			if (result)
			{
				// The new key is copied only when both the return value and the output ID are
				// non-null; otherwise the id stays as it was and is returned unchanged.
				if (spParam._RETURN_VALUE != null  &&  spParam._ID != null)  { dontypObj.id = (int)spParam._ID ; }
				this.DoCommitTransaction () ;
			}
			else
			{
				this.DoRollbackTransaction () ;
				// After the rollback, ErrorHandler receives the column name constant
				// "DonationType" together with the failed parameters.
				ErrorHandle.ErrorHandler (donationTypeField, "Insert", spParam) ;
			}
			spParam.Dispose () ;
			sp.Dispose () ;
			
			return dontypObj.id ;
		}

		public void Update ()
		{
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow] ;
			StoredProcedures.spU_VtkDonationType  sp       = new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkDonationType () ;
			Parameters.spU_VtkDonationType        spParam  = new Welneria.Vtk.DataClasses.Parameters.spU_VtkDonationType () ;

			// Only a changed, existing object gets its values copied; in any other case the
			// procedure still executes with the parameter object's initial values.
			if (dontypObj.IsChanged && !dontypObj.IsNew)
			{
				// If the owner holds a null marker where the cached row has a value, for example a
				// version of Int32.MinValue over a stored 3, all values are sent with
				// _ConsiderNull true.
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
				ErrorHandle.ErrorHandler (donationTypeField, "Update", spParam) ;
			}

			spParam.Dispose () ;
			sp.Dispose () ;
		}

		private bool IsSettingValueToNull (DataRow dr)
		{
			if ((dontypObj.donationType == string.Empty) && ! dr.IsNull(donationTypeField)) { return true ; }
			if ((dontypObj.version == Int32.MinValue) && ! dr.IsNull(versionField)) { return true ; }
			return false ;
		}

		private void SetAllProperties (Parameters.spU_VtkDonationType spParam, DataRow dr)
		{
			spParam._ID                 = dontypObj.id ;
		  spParam._DonationType       = dontypObj.donationType ;
			spParam._Ver                = dontypObj.version ;
		}

		/// <summary>
		/// Sends the same three values as SetAllProperties; only the _ConsiderNull flag set by the
		/// caller differs.
		/// </summary>
		private void SetChangedProperties (Parameters.spU_VtkDonationType spParam, DataRow dr)
		{
			spParam._ID                 = dontypObj.id ;
		  spParam._DonationType       = dontypObj.donationType ;
			spParam._Ver                = dontypObj.version ;
		}

		public void Delete ()
		{
			// Nothing happens for an id of 0 or below, including the Int32.MinValue marker of an
			// unsaved object.
			if (dontypObj.id > 0)
			{
				StoredProcedures.spD_VtkDonationType    sp       = new StoredProcedures.spD_VtkDonationType () ;
				Parameters.spD_VtkDonationType          spParam  = new Welneria.Vtk.DataClasses.Parameters.spD_VtkDonationType () ;

				this.DoBeginTransaction () ;
				spParam.SqlTransaction       = (SqlTransaction) appCon.Transaction ;
				spParam.SqlConnection        = (SqlConnection)  appCon.TransactionConnection ;

				spParam._ID                  = dontypObj.id ;
				// The delete procedure receives the version as well as the ID.
				spParam._Ver                 = dontypObj.version ;

				bool result = sp.Execute (ref spParam) ;

				if (result)
				{
					this.DoCommitTransaction () ;
				}
				else
				{
					this.DoRollbackTransaction () ;
					ErrorHandle.ErrorHandler (donationTypeField, "Delete", spParam) ;
				}

				spParam.Dispose () ;
				sp.Dispose () ;
			}
		}

		public static string GetIdSelectString (int id)
		{
			// The id is written into the SQL text between quotes, so id 12 gives "SELECT * FROM
			// VtkDonationType WHERE ID = '12'".
			return (@"SELECT * FROM " + tableName + @" WHERE ID = '" + id + @"'") ;
		}

		public static bool DoesExist (int idValue)
		{
			return MsSqlDataSrv.DoesExist (idValue, tableName, idField) ;
		}
	}
}
