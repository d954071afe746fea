/*
 * Maps DonGenPostFundBase objects to the VtkDonGenPostFund table. GetIdData loads the row for the
 * owner's ID into a DataSet and records its table name and row index, and Populate copies that
 * row, or one passed in, into the owner's fields, turning database nulls into Int32.MinValue or
 * empty string. Insert, Update and Delete each begin a transaction on the application connection,
 * run the matching stored procedure wrapper with that transaction and connection, then commit on
 * success or roll back and hand the parameters to ErrorHandle. Update reads the cached row, so
 * GetIdData or SetDataSetInfo must have run before it.
 */
namespace Welneria.Vtk.DataClasses
{
	using System ;
	using System.Data ;
	using System.Data.SqlClient ;
	using Welneria.Vtk.Kernel.Common ;

	public class DonGenPostFundMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		/// <summary>
		/// The same table name feeds the ID select, DoesExist and databaseTableName.
		/// </summary>
		public static string tableName = @"VtkDonGenPostFund" ;

		// column names constants:
		public const string idField           = @"ID" ;
		public const string instituionFKField = @"InstitutionFK" ;
		public const string generalPostFundField = @"GeneralPostFund" ;
		//

		private DonGenPostFundBase dngpfObj ;

		public DonGenPostFundMsSqlSrv (DonGenPostFundBase dngpfObj)
		{
			Initialize (dngpfObj) ;
		}

		private void Initialize (DonGenPostFundBase dngpfObj)
		{
			this.dngpfObj      = dngpfObj ;
			// The connection comes from the owner, so the owner's AppCon must already be set when
			// the owner builds this service.
			appCon             = dngpfObj.AppCon ;
			databaseTableName  = tableName ;
		}

		public void GetIdData ()
		{
			this.Clean () ;
			string entityName = tableName ;
			SqlDataAdapter dataAdapter = new SqlDataAdapter (GetIdSelectString (dngpfObj.ID), appCon.ConnectString) ;
			DataSet wrkDs = new DataSet () ;
			dataAdapter.Fill (wrkDs, entityName) ;
			dataAdapter.Dispose () ;

			// Exactly one row is required; zero or several rows throw with the owner's ID in the
			// message.
			if (wrkDs.Tables[0].Rows.Count == 1)
				SetDataSetInfo (wrkDs, entityName, 0) ;
			else 
				throw new Exception (@"Cannot create DonGenPostFund instance. Invalid ID: " + dngpfObj.ID) ;
		}

		public void Populate ()                    { Populate (dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]) ; }

		public void Populate(DataRow dr)
		{
			// The casts assume int and string column types; a null column becomes the owner's null
			// marker.
			if (! dr.IsNull (idField))               { dngpfObj.id = (int)dr[idField] ; }                 else { dngpfObj.id = Int32.MinValue ; }
			if (! dr.IsNull (instituionFKField))     { dngpfObj.institutionfk = (int)dr[instituionFKField] ; }   else { dngpfObj.institutionfk = Int32.MinValue ; } 
			if (! dr.IsNull (generalPostFundField))  { dngpfObj.generalpostfund = (string)dr[generalPostFundField] ; }  else { dngpfObj.generalpostfund = string.Empty ; } 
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
			StoredProcedures.spI_VtkDonGenPostFund  sp = new StoredProcedures.spI_VtkDonGenPostFund () ;
			Parameters.spI_VtkDonGenPostFund        spParam = new Welneria.Vtk.DataClasses.Parameters.spI_VtkDonGenPostFund () ;

			this.DoBeginTransaction () ;
			spParam.SqlTransaction       = (SqlTransaction) appCon.Transaction ;
			spParam.SqlConnection        = (SqlConnection)  appCon.TransactionConnection ;

			spParam._InstitutionFK       = dngpfObj.InstitutionFK ;
			spParam._GeneralPostFund  = dngpfObj.GeneralPostFund ;

			bool result = sp.Execute (ref spParam) ;

			if (result)
			{
				// The key is copied only when both the return value and the output ID are
				// non-null; otherwise the owner's id stays as it was, for example Int32.MinValue
				// on a new object, and that is what is returned.
				if (spParam._RETURN_VALUE != null  &&  spParam._ID != null)  { dngpfObj.id = (int)spParam._ID ; }
				this.DoCommitTransaction () ;
			}
			else
			{
				// The rollback happens before ErrorHandler is called; if the handler returns, the
				// method still returns the owner's current id.
				this.DoRollbackTransaction () ;
				ErrorHandle.ErrorHandler ("DonGenPostFund", "Insert", spParam) ;
			}
			spParam.Dispose () ;
			sp.Dispose () ;
			
			return dngpfObj.id ;
		}

		public void Update ()
		{
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow] ;
			StoredProcedures.spU_VtkDonGenPostFund  sp       = new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkDonGenPostFund () ;
			Parameters.spU_VtkDonGenPostFund        spParam  = new Welneria.Vtk.DataClasses.Parameters.spU_VtkDonGenPostFund () ;

			// Parameters are filled only for a changed object that is not new; otherwise the
			// procedure runs with the parameter object's initial values.
			if (dngpfObj.IsChanged && !dngpfObj.IsNew)
			{
				// When the owner holds a null marker for a field that is non-null in the cached
				// row, all values are sent with _ConsiderNull set; for example GeneralPostFund
				// cleared to "" while the row still holds text.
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
				ErrorHandle.ErrorHandler ("DonGenPostFund", "Update", spParam) ;
			}

			spParam.Dispose () ;
			sp.Dispose () ;
		}

		private bool IsSettingValueToNull (DataRow dr)
		{
			if ((dngpfObj.GeneralPostFund == string.Empty) && ! dr.IsNull(generalPostFundField)) { return true ; }
			if ((dngpfObj.InstitutionFK == Int32.MinValue) && ! dr.IsNull(instituionFKField)) { return true ; }
			return false ;
		}

		private void SetAllProperties (Parameters.spU_VtkDonGenPostFund spParam, DataRow dr)
		{
			spParam._ID                 = dngpfObj.id ;
		  spParam._InstitutionFK      = dngpfObj.institutionfk ;
			spParam._GeneralPostFund       = dngpfObj.generalpostfund ;
		}

		/// <summary>
		/// Copies the same three values as SetAllProperties; the two paths differ only in the
		/// _ConsiderNull value the caller sets.
		/// </summary>
		private void SetChangedProperties (Parameters.spU_VtkDonGenPostFund spParam, DataRow dr)
		{
			spParam._ID                 = dngpfObj.id ;
		  spParam._InstitutionFK      = dngpfObj.institutionfk ;
			spParam._GeneralPostFund       = dngpfObj.generalpostfund ;
		}

		public void Delete ()
		{
			// Only a positive id is deleted; an id of 0 or Int32.MinValue returns without calling
			// the database.
			if (dngpfObj.id > 0)
			{
				StoredProcedures.spD_VtkDonGenPostFund    sp       = new StoredProcedures.spD_VtkDonGenPostFund () ;
				Parameters.spD_VtkDonGenPostFund          spParam  = new Welneria.Vtk.DataClasses.Parameters.spD_VtkDonGenPostFund () ;

				this.DoBeginTransaction () ;
				spParam.SqlTransaction       = (SqlTransaction) appCon.Transaction ;
				spParam.SqlConnection        = (SqlConnection)  appCon.TransactionConnection ;

				spParam._ID                  = dngpfObj.id ;

				bool result = sp.Execute (ref spParam) ;

				if (result)
				{
					this.DoCommitTransaction () ;
				}
				else
				{
					this.DoRollbackTransaction () ;
					ErrorHandle.ErrorHandler ("DonGenPostFund", "Delete", spParam) ;
				}

				spParam.Dispose () ;
				sp.Dispose () ;
			}
		}

		public static string GetIdSelectString (int id)
		{
			// The id is placed inside quotes in the SQL text, so id 7 gives "SELECT * FROM
			// VtkDonGenPostFund WHERE ID = '7'".
			return (@"SELECT * FROM " + tableName + @" WHERE ID = '" + id + @"'") ;
		}

		public static bool DoesExist (int idValue)
		{
			return MsSqlDataSrv.DoesExist (idValue, tableName, idField) ;
		}
	}
}
