/*
 * Moves one benefiting-service record between the VtkBenefitingServices table and the ServiceBase
 * object passed to the constructor. GetIdData loads the row with the object's ID, and Populate
 * copies it into the object. Insert, Update and Delete each run a stored procedure inside a
 * transaction opened by the base class, committing on success or rolling back and calling
 * ErrorHandle.ErrorHandler on failure. Abbreviation and StationFK are optional: their sentinels
 * (String.Empty and int.MinValue) are left out of the parameters rather than sent. Update compares
 * those two with the row loaded by GetIdData.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses
{
	public class ServiceMsSqlSrv : MsSqlDataSrv, IDataSrv
	{
		#region Data Members

		/// <summary>
		/// Read by GetIdSelectString and DoesExist, and copied into databaseTableName when each
		/// instance is built.
		/// </summary>
		public static string tableName = "VtkBenefitingServices";		
		private ServiceBase servObj;

        #endregion

        #region ColumnNames

        public const string idField = "Id";
		public const string codeField = "Code";
		public const string serviceNameField = "ServiceName";
		public const string subdivisionField = "Subdivision";
		public const string abbreviationField = "Abbreviation";
		public const string scopeField = "Scope";
		/// <summary>
		/// The StationId property maps to the column named StationFK, which matches the _StationFK
		/// procedure parameter.
		/// </summary>
		public const string stationIdField = "StationFK";
		/// <summary>
		/// Populate reads this column, but no parameter in this class writes it.
		/// </summary>
		public const string serviceWithSubdivisionField = "ServiceWithSubdivision";
		public const string versionField = "Ver";		

        #endregion ColumnNames

        #region Constructors

        public ServiceMsSqlSrv(ServiceBase servObj) { Initialize(servObj); }		

        #endregion

        #region Methods

        private void Initialize(ServiceBase servObj)
		{
			// appCon is taken from the entity, so both share the same connection and transaction
			// state.
			this.servObj  = servObj;
			appCon       = servObj.AppCon;
			databaseTableName = tableName;
        }

        public void GetIdData()
		{
			base.Clean();    // Get rid of any old datasets
 
			string tempTableName = tableName; 	
			// The query uses the object's current ID, so that ID must be set first; the adapter
			// opens its own connection from the connection string, outside any appCon transaction.
			SqlDataAdapter da = new SqlDataAdapter(ServiceMsSqlSrv.GetIdSelectString(servObj.ID),appCon.ConnectString);
			DataSet ds = new DataSet();
			da.Fill(ds, tempTableName);
			da.Dispose();
			
			// Exactly one row is accepted; zero or several rows throw, and the DataSet is then not
			// recorded.
			if (ds.Tables[0].Rows.Count == 1)
				SetDataSetInfo(ds,tempTableName,0);
			else
				throw new Exception("Cannot create Service instance. Invalid ID: "+servObj.ID);
		}

        /// <summary>
        /// Reads the row recorded by SetDataSetInfo, so GetIdData or SetDataSetInfo must run before
        /// this overload.
        /// </summary>
        public void Populate() { Populate(dsRec.Tables[dsRecTableName].Rows[dsRecTableRow]); }
	
		public void Populate(DataRow dr)
		{
			// Database nulls become sentinels; for example, a null StationFK gives stationId
			// int.MinValue, and a null Abbreviation gives "". IsSettingValueToNull and
			// SetChangedProperties compare against these.
			if (!dr.IsNull(idField))                   servObj.id = (int)dr[idField];
			else                                  servObj.id = int.MinValue;

			if (!dr.IsNull(codeField))                   servObj.code = (string)dr[codeField];
			else                                  servObj.code = String.Empty;

			if (!dr.IsNull(serviceNameField))                   servObj.serviceName = (string)dr[serviceNameField];
			else                                  servObj.serviceName = String.Empty;

			if (!dr.IsNull(subdivisionField))                   servObj.subdivision = (string)dr[subdivisionField];
			else                                  servObj.subdivision = String.Empty;

			if (!dr.IsNull(abbreviationField))                   servObj.abbreviation = (string)dr[abbreviationField];
			else                                  servObj.abbreviation = String.Empty;

			if (!dr.IsNull(scopeField))                   servObj.scope = (string)dr[scopeField];
			else                                  servObj.scope = String.Empty;

			if (!dr.IsNull(stationIdField))                   servObj.stationId = (int)dr[stationIdField];
			else                                  servObj.stationId = int.MinValue;

			if (!dr.IsNull(serviceWithSubdivisionField))                   servObj.serviceWithSubdivision = (string)dr[serviceWithSubdivisionField];
			else                                  servObj.serviceWithSubdivision = String.Empty;

			if (!dr.IsNull(versionField))                 servObj.version = (int)dr[versionField];
			else                                  servObj.version = int.MinValue;
        }
		
		/// <summary>
		/// The tableName parameter hides the static field inside this method.
		/// </summary>
		public void SetDataSetInfo(DataSet ds, string tableName, int tableRow)
		{
			dsRec = ds;
			dsRecTableName = tableName;
			dsRecTableRow = tableRow;
		}
		
		public override void Dispose() { base.Clean(); }		

		/// <summary>
		/// Returns servObj.id. The procedure's output Id replaces it only when both that Id and the
		/// return value are non-null; otherwise the caller gets the id already held.
		/// </summary>
		public int Insert()
		{
			Parameters.spI_VtkBenefitingServices spParam = new Parameters.spI_VtkBenefitingServices();
			
			base.DoBeginTransaction();
			spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
			spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;

			spParam._Code = servObj.code;
			spParam._ServiceName = servObj.serviceName;
			spParam._Subdivision = servObj.subdivision;
			spParam._Scope = servObj.scope;
			spParam._Ver = servObj.version;

			//handling default values
			if (servObj.abbreviation != String.Empty)
				spParam._Abbreviation = servObj.abbreviation;
			// Abbreviation is sent only when non-empty and StationFK only when not int.MinValue;
			// otherwise those parameters keep whatever value the parameter object starts with.
			if (servObj.stationId != int.MinValue)
				spParam._StationFK = servObj.stationId;

			StoredProcedures.spI_VtkBenefitingServices  sp = new StoredProcedures.spI_VtkBenefitingServices ();
			if (sp.Execute(ref spParam))
			{
				if (spParam._RETURN_VALUE != null && spParam._Id != null)
					servObj.id = (int)spParam._Id;
				
				base.DoCommitTransaction();
			}
			else
			{
				// The transaction is rolled back before ErrorHandle.ErrorHandler runs, and the
				// parameter and procedure objects are disposed afterwards.
				base.DoRollbackTransaction();
				
				ErrorHandle.ErrorHandler("Service","Insert",spParam);
			}	

			spParam.Dispose();
			sp.Dispose();
		
			return servObj.id;
		}

		public void Update()
		{
			DataRow dr = dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];
	
			Parameters.spU_VtkBenefitingServices spParam = new Parameters.spU_VtkBenefitingServices();	
						
			// The parameter is filled only for a changed object that is not new, but the procedure
			// below runs in every case.
			if (servObj.IsChanged && !servObj.IsNew)			
			{		
				// Example: the stored Subdivision is "North" but subdivision is now "", so all
				// values go with _ConsiderNull true instead of only the changed optional ones.
				if (IsSettingValueToNull(dr))
				{
					SetAllProperties(spParam,dr);
					spParam._ConsiderNull = true;
				}
				else
				{
					spParam._ConsiderNull = false;
					SetChangedProperties(spParam,dr);
				}
			}
			base.DoBeginTransaction();
			spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
			spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;
		    
			StoredProcedures.spU_VtkBenefitingServices sp = new StoredProcedures.spU_VtkBenefitingServices();
			if (sp.Execute(ref spParam))
				base.DoCommitTransaction();
			else
			{
				base.DoRollbackTransaction();
				ErrorHandle.ErrorHandler("Service","Update",spParam);			
			}	

			spParam.Dispose();
			sp.Dispose();
		}

		/// <summary>
		/// Checks code, serviceName, subdivision, abbreviation, scope, stationId and version in
		/// that order. Returns true at the first one holding its sentinel while its stored column
		/// is not null; id is not checked.
		/// </summary>
		private bool IsSettingValueToNull(DataRow dr)
		{
				if (servObj.code == String.Empty && !dr.IsNull(codeField))
						return true;
				else if (servObj.serviceName == String.Empty && !dr.IsNull(serviceNameField))
						return true;
				else if (servObj.subdivision == String.Empty && !dr.IsNull(subdivisionField))
						return true;
				else if (servObj.abbreviation == String.Empty && !dr.IsNull(abbreviationField))
						return true;
				else if (servObj.scope == String.Empty && !dr.IsNull(scopeField))
						return true;
				else if (servObj.stationId == int.MinValue && !dr.IsNull(stationIdField))
						return true;

				else if (servObj.version == int.MinValue && !dr.IsNull(versionField))
						return true;

				else return false;
		}		
		
		/// <summary>
		/// Required fields are sent as they are. An empty abbreviation or an int.MinValue station
		/// leaves those parameters unset, alongside the _ConsiderNull true set by the caller.
		/// </summary>
		private void SetAllProperties(Parameters.spU_VtkBenefitingServices spParam,DataRow dr)
		{
			spParam._Id = servObj.id;
			spParam._Code = servObj.code;
			spParam._ServiceName = servObj.serviceName;
			spParam._Subdivision = servObj.subdivision;
			spParam._Scope = servObj.scope;
			spParam._Ver = servObj.version;

			//handling default values
			if (servObj.abbreviation != String.Empty)
				spParam._Abbreviation = servObj.abbreviation;
			if (servObj.stationId != int.MinValue)
				spParam._StationFK = servObj.stationId;
		 		
		}
				
		/// <summary>
		/// Required fields are always sent. The two optional ones are sent only when they differ
		/// from the stored row, or when the row holds null and the new value is not a sentinel.
		/// </summary>
		private void SetChangedProperties(Parameters.spU_VtkBenefitingServices spParam,DataRow dr)
		{
			spParam._Id = servObj.id;
			spParam._Code = servObj.code;
			spParam._ServiceName = servObj.serviceName;
			spParam._Subdivision = servObj.subdivision;
			spParam._Scope = servObj.scope;
			spParam._Ver = servObj.version;

			// Can't change from a non-null value, to null
			//handling default values
			if (!dr.IsNull(abbreviationField))
			{
				// Example: stored "CPR" and current "FA" sends "FA"; stored and current both "CPR"
				// leave _Abbreviation unset.
				if (servObj.abbreviation != (string)dr[abbreviationField])
					spParam._Abbreviation = servObj.abbreviation;
			}
			else if (servObj.abbreviation != String.Empty)
				spParam._Abbreviation = servObj.abbreviation;

			// Can't change from a non-null value, to null
			//handling default values
			if (!dr.IsNull(stationIdField))
			{
				// Example: stored StationFK 3 and stationId 5 sends 5; a null StationFK with
				// stationId int.MinValue sends nothing.
				if (servObj.stationId != (int)dr[stationIdField])
					spParam._StationFK = servObj.stationId;
			}
			else if (servObj.stationId != int.MinValue)
				spParam._StationFK = servObj.stationId;
		}
		
		public void Delete()
		{
			// Only a positive id reaches the procedure, so a new entity (id 0) or one with a null
			// Id (int.MinValue) does nothing; the version is passed along with the id.
			if (servObj.id > 0)
			{
				Parameters.spD_VtkBenefitingServices spParam = new Parameters.spD_VtkBenefitingServices();
				
				base.DoBeginTransaction();
				spParam.SqlTransaction = (System.Data.SqlClient.SqlTransaction)appCon.Transaction;
				spParam.SqlConnection = (System.Data.SqlClient.SqlConnection)appCon.TransactionConnection;
				
				spParam._Id = servObj.id;
				spParam._Ver = servObj.version;
				

				StoredProcedures.spD_VtkBenefitingServices sp = new StoredProcedures.spD_VtkBenefitingServices();
				if (sp.Execute(ref spParam))
					base.DoCommitTransaction();
				else
				{
					base.DoRollbackTransaction();
					
					ErrorHandle.ErrorHandler("Service","Delete",spParam);
				}
				
				spParam.Dispose();
				sp.Dispose();

			}
		}


		
		public static bool DoesExist(int idValue)
		{
			return DoesExist(idValue, tableName, idField);	
		}

		/// <summary>
		/// For id 12 this yields SELECT * FROM VtkBenefitingServices WHERE Id = '12', built from
		/// the static tableName.
		/// </summary>
		public static string GetIdSelectString(int id)
		{
			return "SELECT * FROM "+tableName+" WHERE Id = '"+id+"'";
		}

        #endregion
    }
}
