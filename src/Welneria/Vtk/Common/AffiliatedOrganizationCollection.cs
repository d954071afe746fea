using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Welneria.Fennodex.Utility;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;


namespace Welneria.Vtk.Common
{
	/// <summary>
	/// 
	///   
	/// This file is used for any special modifications you might want to add to 
	/// the AffiliatedOrganizationCollection class.
	/// </summary>
	[System.Serializable()]
	public class AffiliatedOrganizationCollection:MsSqlDataSrvCollection
	{

		/// <summary>
		/// This will ValidateCollection will index the collection to verify that there are no duplicates
		/// in it.
		/// </summary>
		/// <returns></returns>
		public ReturnStatus ValidateCollection()
		{	
			ReturnStatus tempStatus = new ReturnStatus();
			tempStatus.ClassName = "AffiliatedOrganizationCollection";
			tempStatus.PropertyName = "AffiliatedOrganization.OrganizationId";
			// The keys are the OrganizationId values of items not marked deleted. Only the first
			// duplicate is reported, because the scan stops there.
			Hashtable idIndexedCollection = new Hashtable();
			AffiliatedOrganization tempAffiliatedOrganization;
	
			AffiliatedOrganizationEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				tempAffiliatedOrganization  = enumerator.Current;
				// Deleted items are skipped, so an organization can be removed and added again
				// within one save.
				if (!tempAffiliatedOrganization.IsDeleted)
				{
					if (idIndexedCollection.ContainsKey(tempAffiliatedOrganization.OrganizationId))
					{
						tempStatus.Status = ReturnStatusIndicator.Invalid;
						tempStatus.ErrorText = "Adding Organization more then once is not allowed. " +
							"(Organization ID: " + tempAffiliatedOrganization.OrganizationId + ")";
						break;
					}
					idIndexedCollection.Add(tempAffiliatedOrganization.OrganizationId, "");
				}
			}
			return tempStatus;

		}

		private int stationId;
		/// <summary>
		/// The collection is filled from the database immediately. stationId is kept for later Add
		/// and Populate calls.
		/// </summary>
		public AffiliatedOrganizationCollection(int stationId, ApplicationConnection appCon)
		{       
			this.stationId = stationId;
			this.appCon = appCon;
			Populate(stationId);
		}

		/// <summary>
		/// This method will reload the current collection from the database.
		/// </summary>
		/// <param name="stationId"></param>
		public void Populate(int stationId)
		{
			//A Hashtable to aid in fast lookup of already retrieved AffiliatedOrganization objects.  
			Hashtable affiliatedOrganizationHashById = new Hashtable(); 
			//Index the current collection.
			foreach(AffiliatedOrganization ao in List)
			{
				// Hashtable.Add throws ArgumentException if two items in the list share an ID.
				affiliatedOrganizationHashById.Add(ao.ID, ao);
			}
			int idValue;
			AffiliatedOrganization tempFlagAffiliatedOrganization;
			//Open a new connection and get a resultset from the DB.
			SqlDataAdapter dbAdapter = new SqlDataAdapter("SELECT id, StationFK FROM VtkAffiliatedOrganizations" + 
				" WHERE StationFK = " + stationId, 
				appCon.ConnectString);
			DataSet ds = new DataSet();
			// Fill opens and closes the connection itself, so the adapter can be disposed right
			// after.
			dbAdapter.Fill(ds, "VtkAffiliatedOrganizations");
			dbAdapter.Dispose();
			//Cycle through all the entries in the resultset.
			DataTable tempFlagDataTable = ds.Tables["VtkAffiliatedOrganizations"];
			// Without a result table, the collection is left exactly as it was.
			if (tempFlagDataTable == null)
			{
				return;
			}
			for (int counter = 0; 
				 counter < tempFlagDataTable.Rows.Count; 
				 counter++)
			{
				DataRow tempRow = tempFlagDataTable.Rows[counter];
				// The id column must hold an int, or the cast throws.
				idValue = (int)tempRow["id"];
				//If we already have an instance of this object, refresh it
				//with current data.
				if (affiliatedOrganizationHashById.ContainsKey(idValue))
				{
					tempFlagAffiliatedOrganization = 
						(AffiliatedOrganization)affiliatedOrganizationHashById[idValue];
					tempFlagAffiliatedOrganization.Refresh();
					// Removing each matched id leaves only the items the query did not return.
					affiliatedOrganizationHashById.Remove(idValue);
				}
				else
				{
					//If we don't already have an instance of the object,
					//create a new one and add it to the collection.
				    tempFlagAffiliatedOrganization = new AffiliatedOrganization((int)tempRow["id"], appCon);
					Add(tempFlagAffiliatedOrganization);
				}
			}
			//Whatever remains in the hash was not found in the database,
			//so remove it from the collection.
			IDictionaryEnumerator hashEnumerator = affiliatedOrganizationHashById.GetEnumerator();
			while(hashEnumerator.MoveNext())
			{
				// Every item whose id was not returned is dropped here, loaded or not. Pending
				// changes must therefore be saved before calling this, as Save does.
				List.Remove(hashEnumerator.Value);
			}
		}

		public AffiliatedOrganizationCollection(AffiliatedOrganization[] value)
		{
			AddRange(value);
		}

		public AffiliatedOrganizationCollection(AffiliatedOrganizationCollection value)
		{
			AddRange(value);
		}

		public AffiliatedOrganization this[int index]
		{
			get	{return (AffiliatedOrganization) List[index];}
			set	{List[index] = value;}
		}

		/// <summary>
		/// The new record is tied to this collection's station. It is stored only when Save runs.
		/// </summary>
		public int Add(out AffiliatedOrganization value)
		{
			//Create a default affiliated organization to add to the collection.  The
			//default object will be transasctional, since it has to be saved
			//manually by the collection.
			value = AffiliatedOrganization.AddRecord(stationId, appCon);
			//Add it to the collection and return the index
			return (List.Add(value));
		}

		private int Add(AffiliatedOrganization value)
		{
			return (List.Add(value));
		}

		/// <summary>
		/// The item only gets marked. It stays in the list until Save removes it after a successful
		/// commit.
		/// </summary>
		public void Delete(AffiliatedOrganization value)
		{
			value.Delete();
		}

		private void AddRange(AffiliatedOrganization[] value)
		{
			for (int i = 0; i < value.Length; i++)
				Add(value[i]);
		}

		private void AddRange(AffiliatedOrganizationCollection value)
		{
			for (int i = 0; i < value.Count; i++)
				Add(value[i]);
		}
		
		//This method is called by the Collection object to call Save
		//manually on each item contained within the collection.  This
		//functions like an ADODataSet Transaction, causing the entire
		//collection to either commit all the modifications (attempting to
		//insert, delete and update as neccessary) or roll back the entire
		//Collection of changes.
		public void Save()
		{
			// The duplicate check runs before any transaction starts, so an invalid collection
			// throws without touching the database.
			ReturnStatus status = ValidateCollection();
			if (status.Status != ReturnStatusIndicator.Valid)
				throw new WelneriaValidationException(status.ErrorText, status.ClassName,
					status.PropertyName);
			try 
			{
				DoBeginTransaction();	
				ArrayList removalList = new ArrayList();
				// Deleted items are still passed to Save. They leave the list only after commit,
				// so a rollback leaves them in place.
				foreach(AffiliatedOrganization currentOrganization in List)
				{
					if (currentOrganization.IsDeleted)
						removalList.Add(currentOrganization);
					currentOrganization.Save();
				}
				DoCommitTransaction();		
				int counter = 0;
				for(; counter < removalList.Count; counter++)
					List.Remove(removalList[counter]);
				// Reloading after commit makes the list match the stored rows.
				Populate(stationId);
			}
			catch(System.Exception e)
			{
				DoRollbackTransaction();
				throw(e);
			}
		}

		/// <summary>
		/// Returns the object with the specified id, or null if the collection doesn't contain it.
		/// </summary>
		/// <param name="id">AffiliatedOrganization ID</param>
		/// <returns></returns>
		public AffiliatedOrganization GetObjectForId(int id)
		{
			AffiliatedOrganization tempAffiliatedOrganization;
			for (int counter = 0; counter < List.Count; counter++)
			{
				tempAffiliatedOrganization = this[counter];
				if (tempAffiliatedOrganization.ID == id)
					return tempAffiliatedOrganization;
			}
			return null;
		}

		#region DataSet Approach

        /// <summary>
        /// Get list of organizations for the specified "station id" and return as DataSet
        /// </summary>
        /// <param name="stationId">Station ID</param>
        /// <returns>List of organizations for the specified "station id"</returns>
        public static DataSet GetCollectionDataSet(int stationId)
        {
            // Rows are keyed by the Id column. SaveCollectionDataSet reads back the ID,
            // OrganizationId and Version names given here.
            string selectCommand = "Select Id As ID, " +
            "StationFK As StationId, " +
                "OrganizationFK As OrganizationId, " +
                "Ver As Version " +
                "FROM " + AffiliatedOrganizationMsSqlSrv.tableName + " WHERE StationFK = " + stationId;
            return ApplicationConnection.ExecuteQuery(selectCommand, "AffiliatedOrganizationCollection");
        }

        /// <summary>
        /// This method allows updates to AffiliatedOrganization Collection to be performed in batch mode using dataset passed as parameter
        /// </summary>
        public static void SaveCollectionDataSet(int stationId, ApplicationConnection appCon, DataSet ds)
        {
            if (!(ds.HasChanges())) return;
            DataTable dt = ds.Tables["AffiliatedOrganizationCollection"].GetChanges();
            if (dt.Rows.Count == 0) return;

            // Changes are applied to items freshly loaded for the station, not to the rows' own
            // objects.
            AffiliatedOrganizationCollection aoCollection = new AffiliatedOrganizationCollection(stationId, appCon);
            AffiliatedOrganization aoObj;

            // All rows are scanned, not just the changed ones. Unchanged rows fall through to the
            // default case.
            for (int i = 0; i < ds.Tables["AffiliatedOrganizationCollection"].Rows.Count; i++)
            {
                DataRow dr = (DataRow)ds.Tables["AffiliatedOrganizationCollection"].Rows[i];
                switch (dr.RowState)
                {
                    case DataRowState.Added:
                        {
                            int counter = aoCollection.Add(out aoObj);
                            PopulateInstance(aoObj, dr);
                            break;
                        }
                    case DataRowState.Modified:
                        {
                            // Modified rows are matched by Id against the items just loaded.
                            aoObj = aoCollection.GetObjectForId((int)dr["Id"]);
                            PopulateInstance(aoObj, dr);
                            break;
                        }
                    case DataRowState.Deleted:
                        {
                            // Fields of a Deleted row cannot be read. The row is restored long
                            // enough to read Id, then deleted again so AcceptChanges removes it.
                            dr.RejectChanges();
                            aoObj = aoCollection.GetObjectForId((int)dr["Id"]);
                            dr.Delete();
                            // A deleted row with no loaded item is simply dropped.
                            if (aoObj != null)
                                aoObj.Delete();
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }	
            aoCollection.Save();
            // AcceptChanges runs only after Save succeeds. If Save throws, the DataSet keeps its
            // pending changes.
            ds.AcceptChanges();
        }


        /// <summary>
        /// populate "AffiliatedOrganization" object from datarow 
        /// </summary>
        /// <param name="aoObj">AffiliatedOrganization Object</param>
        /// <param name="dr">Data Row</param>
        private static void PopulateInstance(AffiliatedOrganization aoObj, DataRow dr)
        {
            // A null OrganizationId is stored as Int32.MinValue.
            if (!dr.IsNull("OrganizationId"))
                aoObj.OrganizationId = (int)dr["OrganizationId"];
            else
                aoObj.OrganizationId = Int32.MinValue;
            // The version is copied only when the row carries one. Otherwise the loaded value
            // stays.
            if(!dr.IsNull("Version"))
                 aoObj.SetVersion((int)dr["Version"]);
        }

		#endregion

        /// <summary>
        /// This method will determine whether or not an affiliated organization
        /// is contained by this collection.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Contains(AffiliatedOrganization value)
        {
            return (List.Contains(value));
        }

        /// <summary>
        /// This method copies affiliated organizations to an external array.
        /// </summary>
        /// <param name="array">The array to copy to.</param>
        /// <param name="index">The zero-based index at which to begin copying.</param>
        public void CopyTo(AffiliatedOrganization[] array, int index)
        {
            ((ICollection)(List)).CopyTo(array, index);
        }

        /// <summary>
        /// This method will return an affiliated organization's index value within the
        /// ArrayList property of this collection.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int IndexOf(AffiliatedOrganization value)
        {
            return (List.IndexOf(value)); // will return -1 if the object doesn't exist.
        }

        /// <summary>
        /// This method will insert an affiliated organization into the collection at the
        /// specified index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        private void Insert(int index, AffiliatedOrganization value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// This method returns the .NET enumerator.
        /// </summary>
        /// <returns></returns>
        public new AffiliatedOrganizationEnumerator GetEnumerator()
        {
            // Hides the base enumerator so callers such as ValidateCollection get typed
            // AffiliatedOrganization items.
            return new AffiliatedOrganizationEnumerator(this);
        }

        /// <summary>
        /// This method remove an affiliated organization from the collection.
        /// </summary>
        /// <param name="value"></param>
        private void Remove(AffiliatedOrganization value)
        {
            List.Remove(value);
        }



	}
}
