/*
 * Moves one next-of-kin entity to and from the VtkNextOfKin table on SQL Server. GetIdData loads
 * the row for the entity's id and records it through SetDataSetInfo. Populate copies a row into
 * the entity's fields and turns NULL into int.MinValue or String.Empty. Insert, Update and Delete
 * each open a transaction, fill a typed parameter object, run a stored procedure, then commit or
 * roll back. Update compares the entity with the recorded row, so that row must be recorded first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Auto-generated data service support for database entity NextOfKin
	/// for Microsoft SQL Server.
	/// Version: 1.0.1794.39265
	/// </summary>
	public class NextOfKinMsSqlSrv : MsSqlDataSrv, IDataSrv
	{	
		#region Private Data Members
		private NextOfKinBase		nkObj;
		public  static string		tableName						= "VtkNextOfKin";
		public  const string		idField							= "Id";
		/// <summary>
		/// The VolunteerId property maps to column VolunteerFK, and Version maps to column Ver.
		/// </summary>
		public  const string		volunteerIdField						= "VolunteerFK";
		public  const string		kinsNameField						= "KinsName";
		public  const string		relationshipField						= "Relationship";
		public  const string		telephoneField						= "Telephone";
		public  const string		alternateTelephoneField						= "AlternateTelephone";
		public  const string		versionField						= "Ver";
		#endregion


		#region Constructors
		public NextOfKinMsSqlSrv( NextOfKinBase nkObj ) 
		{
			Initialize(nkObj);
		}

		private void Initialize( NextOfKinBase nkObj )
		{
			this.nkObj					= nkObj;
			this.appCon					= nkObj.AppCon;
			this.databaseTableName		= tableName;
		}

		public void GetIdData()
		{
			Clean();
			string    tableName = NextOfKinMsSqlSrv.tableName;
			// Built from a connection string, so the adapter manages its own connection while Fill
			// runs.
			SqlDataAdapter  appDA		= new SqlDataAdapter( GetIdSelectString( nkObj.ID ), appCon.ConnectString );
			DataSet         appDS		= new DataSet();

			appDA.Fill( appDS, tableName );
			appDA.Dispose();
			
			// Only exactly one row is accepted; no rows or several rows throw, naming the id. Only
			// then is the DataSet kept as the current record for Populate and Update.
			if ( appDS.Tables[0].Rows.Count == 1 )
				SetDataSetInfo( appDS, tableName, 0 );
			else
				throw new Exception( "Cannot create NextOfKin instance. Invalid ID: " + nkObj.ID );
		}

		/// <summary>
		/// Reads the row stored by SetDataSetInfo, so GetIdData or SetDataSetInfo must have run
		/// first.
		/// </summary>
		public void Populate()
		{
			Populate( dsRec.Tables[dsRecTableName].Rows[dsRecTableRow] );
		}
		/// <summary>
		/// A column is copied only when it is not NULL; a NULL becomes the entity's "no value"
		/// sentinel. For example, a NULL Telephone becomes String.Empty and a NULL Ver becomes
		/// int.MinValue. Non-null values are cast, so the columns must hold int and string types.
		/// </summary>
		public void Populate( DataRow dr )
		{
			if ( ! dr.IsNull( idField ) )
				nkObj.id					= (int) dr[idField];
			else
				nkObj.id					= int.MinValue;
			if ( ! dr.IsNull( volunteerIdField ) )
				nkObj.volunteerId					= (int) dr[volunteerIdField];
			else
				nkObj.volunteerId					= int.MinValue;
			if ( ! dr.IsNull( kinsNameField ) )
				nkObj.kinsName					= (string) dr[kinsNameField];
			else
				nkObj.kinsName					= string.Empty;
			if ( ! dr.IsNull( relationshipField ) )
				nkObj.relationship					= (string) dr[relationshipField];
			else
				nkObj.relationship					= string.Empty;
			if ( ! dr.IsNull( telephoneField ) )
				nkObj.telephone					= (string) dr[telephoneField];
			else
				nkObj.telephone					= string.Empty;
			if ( ! dr.IsNull( alternateTelephoneField ) )
				nkObj.alternateTelephone					= (string) dr[alternateTelephoneField];
			else
				nkObj.alternateTelephone					= string.Empty;
			if ( ! dr.IsNull( versionField ) )
				nkObj.version					= (int) dr[versionField];
			else
				nkObj.version					= int.MinValue;
		}

		public void SetDataSetInfo( DataSet ds, string tableName, int tableRow ) 
		{
			dsRec					= ds;
			dsRecTableName			= tableName;
			dsRecTableRow			= tableRow;
		}

		public override void Dispose()
		{
			Clean();				
		}
		#endregion		


		#region Insert
		/// <summary>
		/// DoBeginTransaction runs before the transaction and connection are read from appCon and
		/// cast to their SQL Server types. Required values are always sent. Each optional text is
		/// assigned only when it is non-empty.
		/// </summary>
		public int Insert()
		{
			// Set the parameters
			Parameters.spI_VtkNextOfKin		spParam	= new Parameters.spI_VtkNextOfKin();
			
			// establish transactional integrity as a service
			DoBeginTransaction();
			
			// set the Sql Transaction 
			spParam.SqlTransaction		= (SqlTransaction)appCon.Transaction;

			// set the Sql Connection 
			spParam.SqlConnection		= (SqlConnection)appCon.TransactionConnection;

			// post required parameters
			spParam._VolunteerFK		= nkObj.volunteerId	;
			spParam._KinsName		= nkObj.kinsName;
			spParam._Ver		= nkObj.version	;
			// add optional parameters
			if ( nkObj.relationship != string.Empty )
				spParam._Relationship		= nkObj.relationship;
			if ( nkObj.telephone != string.Empty )
				spParam._Telephone		= nkObj.telephone;
			if ( nkObj.alternateTelephone != string.Empty )
				spParam._AlternateTelephone		= nkObj.alternateTelephone;

			StoredProcedures.spI_VtkNextOfKin		storedProc	= new StoredProcedures.spI_VtkNextOfKin();
		  
			// The new key is taken from _Id only when both _Id and _RETURN_VALUE are non-null.
			// Otherwise nkObj.id keeps its prior value (0 for a record from FillDataNew), and that
			// value is returned.
			if ( storedProc.Execute( ref spParam ) )
			{
				// get return values
				if ( spParam._RETURN_VALUE != null && spParam._Id != null )
					nkObj.id				= (int) spParam._Id;
				
				// indicate successful transaction
				DoCommitTransaction();
			}
			else
			{
				// The transaction is rolled back before ErrorHandler receives the parameters.
				DoRollbackTransaction();
				// error handling
				ErrorHandle.ErrorHandler( "NextOfKin", "Insert", spParam );
			}

			spParam.Dispose();
			storedProc.Dispose();
			
			// return the id primary key
			return nkObj.id;
		}
		#endregion		


		#region Update
		/// <summary>
		/// Needs the recorded row to compare old and new values, so the DataSet from GetIdData must
		/// still be held.
		/// </summary>
		public void Update()
		{	
			// Get the datarow
			DataRow		dr	= dsRec.Tables[dsRecTableName].Rows[dsRecTableRow];

			// Create the parameters
			Parameters.spU_VtkNextOfKin		spParam	= new Parameters.spU_VtkNextOfKin();
			
			// Values are filled only for a changed, existing record. If any field would go from a
			// stored value to its sentinel, all properties are sent with _ConsiderNull true.
			// Otherwise only changed optional texts are sent, with _ConsiderNull false.
			if ( nkObj.IsChanged && ! nkObj.IsNew )
				if ( IsSettingValueToNull( dr ) )
				{					
					SetAllProperties( spParam, dr );
					spParam._ConsiderNull   = true;
				}
				else
				{
					spParam._ConsiderNull   = false;
					SetChangedProperties( spParam, dr );
				}

			// establish transactional integrity as a service
			DoBeginTransaction();
			// set the Sql Transaction 
			spParam.SqlTransaction			= (SqlTransaction)appCon.Transaction;

			// set the Sql Connection 
			spParam.SqlConnection			= (SqlConnection)appCon.TransactionConnection;

			// perform stored procedure
			StoredProcedures.spU_VtkNextOfKin		storedProc	= new StoredProcedures.spU_VtkNextOfKin();

			if ( storedProc.Execute( ref spParam ) )
				// indicate successful transaction
				DoCommitTransaction();
			else
			{
				DoRollbackTransaction();
				// error handling
				ErrorHandle.ErrorHandler( "NextOfKin", "Update", spParam );
			}

			spParam.Dispose();
			storedProc.Dispose();
		}
		/// <summary>
		/// Determines whether the NextOfKinBase class data value (nkObj) is attempting to be set to null.
		/// 
		/// It is assumed that it is not possible to set a required (not nullable) database field to null.
		/// </summary>
		/// <param name="dr"></param>
		/// <returns>TRUE if attempting to set to a database null (when applicable), otherwise FALSE.</returns>
		private bool IsSettingValueToNull( DataRow dr )
		{
			// Returns true when a field now holds its sentinel but the stored column is not NULL.
			// For example, Telephone cleared to "" over a stored number returns true. A column
			// that is already NULL never counts.
			if ( nkObj.volunteerId == int.MinValue && ! dr.IsNull( volunteerIdField ) )
				return true;
			if ( nkObj.kinsName == string.Empty && ! dr.IsNull( kinsNameField ) )
				return true;
			if ( nkObj.relationship == string.Empty && ! dr.IsNull( relationshipField ) )
				return true;
			if ( nkObj.telephone == string.Empty && ! dr.IsNull( telephoneField ) )
				return true;
			if ( nkObj.alternateTelephone == string.Empty && ! dr.IsNull( alternateTelephoneField ) )
				return true;
			if ( nkObj.version == int.MinValue && ! dr.IsNull( versionField ) )
				return true;


			return false;
		}


		/// <summary>
		/// Id, volunteer, name and version are always sent. Each optional text is sent only when it
		/// is non-empty.
		/// </summary>
		private void SetAllProperties(Parameters.spU_VtkNextOfKin spParam, DataRow dr )
		{
			spParam._Id					= nkObj.id;
			spParam._VolunteerFK					= nkObj.volunteerId;
			spParam._KinsName					= nkObj.kinsName;
			spParam._Ver					= nkObj.version;
			if ( nkObj.relationship != string.Empty )
				spParam._Relationship					= nkObj.relationship;
			if ( nkObj.telephone != string.Empty )
				spParam._Telephone					= nkObj.telephone;
			if ( nkObj.alternateTelephone != string.Empty )
				spParam._AlternateTelephone					= nkObj.alternateTelephone;

		}

		/// <summary>
		/// An optional text is sent only when it differs from a non-NULL stored value, or when it
		/// is non-empty over a NULL one. For example, stored Relationship "Brother" with new
		/// "Sister" sends "Sister", while stored NULL with new "" sends nothing.
		/// </summary>
		private void SetChangedProperties(Parameters.spU_VtkNextOfKin spParam, DataRow dr )
		{
			spParam._Id					= nkObj.id;
			spParam._VolunteerFK					= nkObj.volunteerId;
			spParam._KinsName					= nkObj.kinsName;
			spParam._Ver					= nkObj.version;
			if ( ! dr.IsNull( relationshipField ) )
			{
				if ( nkObj.relationship != (string) dr[relationshipField] )
					spParam._Relationship					= nkObj.relationship;
			}
			else if ( nkObj.relationship != string.Empty )
				spParam._Relationship					= nkObj.relationship;
			if ( ! dr.IsNull( telephoneField ) )
			{
				if ( nkObj.telephone != (string) dr[telephoneField] )
					spParam._Telephone					= nkObj.telephone;
			}
			else if ( nkObj.telephone != string.Empty )
				spParam._Telephone					= nkObj.telephone;
			if ( ! dr.IsNull( alternateTelephoneField ) )
			{
				if ( nkObj.alternateTelephone != (string) dr[alternateTelephoneField] )
					spParam._AlternateTelephone					= nkObj.alternateTelephone;
			}
			else if ( nkObj.alternateTelephone != string.Empty )
				spParam._AlternateTelephone					= nkObj.alternateTelephone;

		}
		#endregion		
		
		#region Delete
		public void Delete()
		{
			// Only a positive id reaches the database, so a record that was never inserted (id 0
			// from FillDataNew) is skipped. Id and version are the only values sent.
			if ( nkObj.id > 0 )
			{
				Parameters.spD_VtkNextOfKin		spParam	= new Parameters.spD_VtkNextOfKin();

				// establish transactional integrity as a service
				DoBeginTransaction();
				// set the Sql Transaction 
				spParam.SqlTransaction	= (SqlTransaction)appCon.Transaction;
				
				// set the Sql Connection 
				spParam.SqlConnection		= (SqlConnection)appCon.TransactionConnection;

				spParam._Id					= nkObj.id;
				spParam._Ver					= nkObj.version;

				StoredProcedures.spD_VtkNextOfKin		storedProc	= new StoredProcedures.spD_VtkNextOfKin();
				
				if ( storedProc.Execute( ref spParam ) )
					// indicate successful transaction
					DoCommitTransaction();
				else
				{
					DoRollbackTransaction();
					// error handling
					ErrorHandle.ErrorHandler( "NextOfKin", "Delete", spParam );
				}

				spParam.Dispose();
				storedProc.Dispose();
			}
		}
		#endregion

		#region Support Methods
		/// Returns the Select string based on unique columns
		public static string GetIdSelectString( int id )
		{
			// Concatenates the id into the query; for example, id 7 gives SELECT * FROM
			// VtkNextOfKin WHERE Id = '7'.
			return "SELECT * FROM " + NextOfKinMsSqlSrv.tableName + " WHERE Id = '" + id + "'";
		}
		#endregion

		#region DoesExist
		public static bool DoesExist( int   idValue )
		{
			// Checks for the key in the Id column of VtkNextOfKin through the shared MsSqlDataSrv
			// lookup.
			return MsSqlDataSrv.DoesExist( idValue, tableName, idField );
		}
		#endregion
	}
}
