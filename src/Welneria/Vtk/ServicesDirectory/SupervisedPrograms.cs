namespace Welneria.Vtk.ServicesDirectory
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.SqlClient;
	using Welneria.Vtk.Kernel.Common;
	using Welneria.Vtk.DataClasses;

	/// <summary>
	/// Business Object Class for Vtk_SupervisedPrograms.
	/// </summary>
	public class SupervisedPrograms : SupervisedProgramsBase
	{
		#region Constructors
		/// <summary>
		/// Public constructor used to return an instance of an existing pcmm_SupervisedPrograms.
		/// </summary>
		/// <param name="id">The ID of the existing record.</param>
		/// <param name="appCon">An open connection to database that contains pcmm data.</param>
		public SupervisedPrograms(int id, ApplicationConnection appCon) : base(id, appCon)
		{
		}

		/// <summary>
		/// Private constructor for Add new record.  Use the static AddRecord method to create new records.
		/// </summary>
		/// <param name="appCon">An open connection to database that contains pcmm data.</param>
		private SupervisedPrograms(ApplicationConnection appCon) : base(appCon)
		{
		}
		#endregion
		#region Methods

		/// <summary>
		/// Adds a new 'pcmm_SupervisedPrograms' record to the database.
		/// </summary>
		/// <param name="appCon">An open connection to database that contains pcmm data.</param>
		/// <returns>The new instance of pcmm_SupervisedPrograms.</returns>
		public static SupervisedPrograms AddRecord(ApplicationConnection appCon)
		{
			// The constructor that takes only appCon is private, so this is how an unsaved object
			// is created. FillDataNew gives it new-record values before it is returned.
			SupervisedPrograms newSupervisedPrograms = new SupervisedPrograms(appCon);
			newSupervisedPrograms.FillDataNew();

			return newSupervisedPrograms;
		}

		/// <summary>
		/// Overridden add.
		/// </summary>
		/// <param name="programId">The program to add to the collection for this institution.</param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static SupervisedPrograms AddRecord(int programId, ApplicationConnection appCon)
		{
			SupervisedPrograms newSupervisedPrograms = new SupervisedPrograms(appCon);
			newSupervisedPrograms.FillDataNew();
			// This is set after FillDataNew so the new-record defaults cannot replace it.
			// InstitutionId is left at its default here.
			newSupervisedPrograms.ProgramId = programId;
			return newSupervisedPrograms;
		}


		#region Entity Base Abstract Methods
		/// <summary>
		/// Validates this instance 'pcmm_SupervisedPrograms'.
		/// </summary>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public override ReturnStatus Validate()
		{
			// Same chaining as in Services: each check runs only while the status is Valid, and
			// the first failure is returned.
			returnStatus.Clear();

			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateProgramId(this.ProgramId, appCon);

			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateInstitutionId(this.InstitutionId, appCon);


			// The duplicate check runs last, so the database is queried only after both ids have
			// passed. Passing this.ID keeps the record from being counted as a duplicate of
			// itself.
			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = CheckForDuplicates(this.ProgramId , this.InstitutionId, this.ID);

			return returnStatus;
		}
		#endregion
		#region Public Static Methods
		/// <summary>
		/// CheckForDuplicates - static validation method that checks the database for the presence
		/// of a record with the same value as that provided.
		/// </summary>
		/// <param name="ProgramFK">The ProgramId to be checked.</param>
		/// <param name="InstitutionFK">The InstitutionId to be checked.</param>
		/// <param name="ID">The id of this instance, to be excluded from the check review (since it exists).</param>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public static ReturnStatus CheckForDuplicates(int ProgramFK, int InstitutionFK, int ID)
		{
			// Opens its own connection from the static connection string, not from an appCon. The
			// query therefore runs on a separate connection from any transaction the collection
			// has opened.
			SqlConnection conn = new SqlConnection(ApplicationConnection.GetConnectionString());

			SqlCommand cmd = new SqlCommand(
				"VtkSupervisedProgramExistsQuery", conn);
			cmd.CommandType = CommandType.StoredProcedure;

			// One variable is reused for every parameter. Only the lookups by name further down
			// matter.
			SqlParameter returnParm = cmd.Parameters.Add("@ProgramFK", SqlDbType.Int);
			returnParm.Direction = ParameterDirection.Input;
			returnParm.Value = ProgramFK;

			returnParm = cmd.Parameters.Add("@InstitutionFK", SqlDbType.Int);
			returnParm.Direction = ParameterDirection.Input;
			returnParm.Value = InstitutionFK;

			returnParm = cmd.Parameters.Add("@SupervisedProgramId", SqlDbType.Int);
			returnParm.Direction = ParameterDirection.Input;
			returnParm.Value = ID;

			returnParm = cmd.Parameters.Add("@IsSupervisedProgramExisting", SqlDbType.Bit);
			returnParm.Direction = ParameterDirection.Output;

			// A non-zero return value is read as an error. For example, 0 means no error, while 1
			// or -1 means error.
			returnParm = cmd.Parameters.Add("RETURN_STATUS", SqlDbType.Int);
			returnParm.Direction = ParameterDirection.ReturnValue;;

			conn.Open();
			cmd.ExecuteNonQuery();

			// Both values must be set by the procedure. A DBNull output makes Convert.ToBoolean
			// throw.
			bool isExisting = Convert.ToBoolean(cmd.Parameters["@IsSupervisedProgramExisting"].Value);
			bool isError = Convert.ToBoolean(cmd.Parameters["RETURN_STATUS"].Value);
			conn.Close();

			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Organization";
			// An error takes precedence over a duplicate. When neither flag is set, the
			// ReturnStatus is returned as constructed.
			if (isError)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.ErrorText = "An error accured while checking for duplicates in the Organization table.";
			}
			else if (isExisting)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.PropertyName = "SupervisedProgram";
				returnStatus.ErrorText = "'SupervisedProgram'(ProgramId/InstitutionId Pair "
						+ ProgramFK + " and " + InstitutionFK + ")  already exists, please enter another value pair.";
			}

			return returnStatus;
		}

		/// <summary>
		/// ValidateProgramId - static validation method that checks the proposed
		/// ProgramId value.
		/// </summary>
		/// <param name="value">ProgramId value</param>
		/// <param name="appCon">An open connection to a database that contains pcmm data.</param>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public static ReturnStatus ValidateProgramId(int value, ApplicationConnection appCon)
		{
			// Adds no rule of its own. The result is what SupervisedProgramsBase returns for the
			// value.
			ReturnStatus returnStatus = SupervisedProgramsBase.ValidateProgramId(value, appCon);


			return returnStatus;
		}


		/// <summary>
		/// ValidateInstitutionId - static validation method that checks the proposed
		/// InstitutionId value.
		/// </summary>
		/// <param name="value">InstitutionId value</param>
		/// <param name="appCon">An open connection to a database that contains pcmm data.</param>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public static ReturnStatus ValidateInstitutionId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = SupervisedProgramsBase.ValidateInstitutionId(value, appCon);


			return returnStatus;
		}
		#endregion  Public Static Methods

		#region Public Static Methods
		/// <summary>
		/// Returns a SupervisedPrograms selected by id,
		/// returned inside a custom DataSet,
		/// named 'SupervisedProgramsList'.
		/// </summary>
		/// <param name="idValue">The id of the SupervisedPrograms to be returned.</param>
		/// <param name="appCon">A valid application connection to the vtk database.</param>
		/// <returns>Custom DataSet containing return values.</returns>
		public static DataSet GetQuickList(int idValue, ApplicationConnection appCon)
		{
			string selectCommand = "Select Id As ID, ProgramFK As ProgramId, InstitutionFK As InstitutionId, Ver As Version FROM  "
				+ SupervisedProgramsMsSqlSrv.tableName;

			// An idValue of 0 drops the WHERE clause and returns every row in the table. The @Id
			// parameter is still added but is not referenced in that case.
			if (idValue != 0)
			{
				selectCommand +=
					" WHERE Id = @Id ";
			}

			SqlDataAdapter da = new SqlDataAdapter(selectCommand, appCon.ConnectString);
			da.SelectCommand.Parameters.Add("@Id", SqlDbType.Int).Value = idValue;

			DataSet ds = new DataSet();
			da.Fill(ds, "SupervisedProgramsList");
			da.Dispose();

			return ds;

		}
		/// <summary>
		/// A DataSet of VtkSupervisedPrograms records, filtered by  
		/// the InstitutionId.  The DataSet is returned inside a custom DataSet, 
		/// named 'SupervisedProgramsList'.
		/// </summary>
		/// <param name="InstitutionId">The InstitutionId to filter by.</param>
		/// <param name="appCon">A valid application connection to the vtk database.</param>
		/// <returns></returns>
		public static DataSet GetQuickListByInstitutionId(int InstitutionId, ApplicationConnection appCon)
		{
			// Executed as text, so the procedure is called by name and @InstitutionId is supplied
			// positionally.
			string selectCommand = "VtkSupervisedProgramsQuery @InstitutionId";

			SqlDataAdapter da = new SqlDataAdapter(selectCommand, appCon.ConnectString);
			da.SelectCommand.Parameters.Add("@InstitutionId", SqlDbType.Int).Value = InstitutionId;

			DataSet ds = new DataSet();
			da.Fill(ds, "SupervisedProgramsList");
			da.Dispose();

			return ds;

		}

		#endregion

		#region Internal Methods
		
		/// <summary>
		/// Version refers to the stored version.  It is used for database timestamping only.
		/// No other use is intended at this time.
		/// </summary>
		/// <param name="version">Version number from the database.  
		/// Used for database timestamping validation..</param>
		internal void SetVersion(int version)
		{
			this.version = version;
		}
		#endregion

		#endregion
	}


	[Serializable()]
	public class SupervisedProgramsCollection : MsSqlDataSrvCollection
	{

		/// <summary>
		/// Holds target institution id.
		/// This is a constant through this collection and is passed in the 
		/// constructor.  This is used when adding records.
		/// </summary>
		int institutionId;

		/// <summary>
		/// Constructor that initializes the collection for an institution.
		/// </summary>
		/// <param name="institutionId">InstitutionId to populate for.</param>
		/// <param name="appCon">An open connection to database that contains pcmm data.</param>
		public SupervisedProgramsCollection(int institutionId, ApplicationConnection appCon) :
			base()
		{
			// appCon must be assigned before Populate, because Populate reads
			// appCon.ConnectString.
			this.institutionId=institutionId;
			this.appCon = appCon;
			this.Populate(institutionId);
		}


		/// <summary>
		/// Populates the collection.
		/// </summary>
		public void Populate(int institutionId)
		{
			// Mark all Items for deletion, then
			// refresh the collection from
			// the data set, undeleting any that
			// still exist.

			Hashtable hash = new Hashtable();

			// Hashtable.Add throws ArgumentException if two items share an ID. Any item whose ID
			// is not found in the table is removed at the end, including objects that have been
			// added but not yet saved.
			foreach (SupervisedPrograms existingObj in List)
				hash.Add(existingObj.ID, existingObj);

			
			int ID;   // Used to hold ID from ds
			SupervisedPrograms SupervisedProgramsObj;
			// also lets just refresh the collection.

			SqlDataAdapter da = new SqlDataAdapter("SELECT id, InstitutionFK FROM VtkSupervisedPrograms WHERE InstitutionFK = @InstitutionId", appCon.ConnectString);
			da.SelectCommand.Parameters.Add("@InstitutionId", SqlDbType.Int).Value = institutionId;

			DataSet ds = new DataSet();
			da.Fill(ds, "VtkSupervisedPrograms");
			da.Dispose();

			DataTable dt = ds.Tables["VtkSupervisedPrograms"];

			if (dt == null) return;  // means the whole thing was deleted... list should be empty

			for (int i=0; i < dt.Rows.Count; i++) 
			{
				// tryto find the ID col... 
			DataRow row = dt.Rows[i];
			// Only id and InstitutionFK are read here. The cast needs a non-null int id. Each
			// item's full data comes from Refresh or from the id constructor.
			ID = (int) row["id"];
			
			// A matched object keeps its identity, so references callers hold stay in the list.
			if (hash.ContainsKey(ID))  // if our existing collection  contains the object, refresh it and remove it from the hash* 
						// ( * so that we don't delete it...)
			{
				SupervisedProgramsObj = (SupervisedPrograms) hash[ID];
				SupervisedProgramsObj.Refresh();
				hash.Remove(ID);
			}
				else
				{
				// Otherwise add the object to list
				SupervisedProgramsObj = new SupervisedPrograms((int)row["id"], appCon);
				// NOTE: we'll use the constructors for simplicity here... 
				// could be (although just as easy to refresh brand new objects....)
				Add(SupervisedProgramsObj);
				}
			}

			// Delete any that were NOT accounted for.
			foreach (DictionaryEntry entry in hash)	List.Remove(entry.Value);

		}

		/// <summary>
		/// The items are shared with the source rather than copied. institutionId is not assigned
		/// here and stays 0.
		/// </summary>
		public SupervisedProgramsCollection(SupervisedProgramsCollection value) { AddRange(value); }


		public SupervisedProgramsCollection(SupervisedPrograms[] value) { AddRange(value); }



		public SupervisedPrograms this[int index] 
		{
			get { return (SupervisedPrograms) List[index]; }
			// This replaces the item at that position with no checks on ID or institution.
			set	{ List[index] = value; }
		}

		#region Public Bussiness Methods
		/// <summary>
		/// Adds a new SupervisedPrograms to the database.
		/// </summary>	
		/// <remarks>Requires an open database connection.</remarks>		
		/// <returns>A blank instance of SupervisedPrograms which is
		/// already added to the collection (the new object is returned in the out parameter).</returns>
		public int Add(out SupervisedPrograms value) 
		{ 
			// The new object takes the collection's institutionId and is only in memory until Save
			// runs. The return value is its index in the list.
			value = SupervisedPrograms.AddRecord(appCon);
			value.InstitutionId = institutionId;
			return List.Add(value);
		}

		private int Add(SupervisedPrograms value)	{ return (List.Add(value)); }

		public void Delete(SupervisedPrograms value)
		{
			// The item stays in the list. Save collects items whose IsDeleted is set and removes
			// them only after the commit.
			value.Delete();
		}


		private void AddRange(SupervisedPrograms[] value) 
		{
			for (int i = 0; i < value.Length; i++)
			Add(value[i]);
		}


		private void AddRange(SupervisedProgramsCollection value) 
		{
			for (int i = 0; i < value.Count; i++)
			Add(value[i]);
		}

		/// <summary>
		/// Saves the entire collection (revalidates).  Upon completion, refreshes the collection.
		/// </summary>
		/// <remarks>Requires an open database connection.</remarks>
		/// <exception cref="WelneriaValidationException">Thrown when errors
		/// during validation of collection.
		/// This does not necessarily mean that some elements have been saved later elements lack validation.
		/// Validation occurs before
		/// applying SQL.  Data is in inconsistent state,  please refresh collection before continuing or exit program.
		/// </exception>
		/// <exception cref="System.Exception">Executes roll back of entire transaction, then throws any database related
		/// exceptions (such as Timestamp violation) to calling methods.
		/// </exception>
		public void Save() 
		{
			// ValidateCollection adds no checks of its own, so this passes whenever a freshly
			// constructed ReturnStatus is Valid. Individual items are not validated at this point.
			ReturnStatus status = ValidateCollection();

			if (status.Status != ReturnStatusIndicator.Valid)
				throw (new WelneriaValidationException(status.ErrorText, status.ClassName, status.PropertyName));

			try 
			{
				this.DoBeginTransaction();

				ArrayList deletedObjects = new ArrayList();
				foreach (SupervisedPrograms SupervisedProgramsObj in List) 
				{
					// We need to delete all marked objects after the save completes, because
					//  if we delete an object in this for each while an obj is being saved the forEach
					// enumeration will be inconsistent and an error will occur on next pass.

					// we keep the objects so that even if they aren't saved to the db yet, they can
					// still be used afterwards (in case a dispute arises and  they need their
					// objects for the next step).

					if (SupervisedProgramsObj.IsDeleted)
						deletedObjects.Add(SupervisedProgramsObj);

					SupervisedProgramsObj.Save();
				}
				// The list changes only after the commit. After a rollback, items marked as
				// deleted are still in the list.
				this.DoCommitTransaction();

				// Remove all deletedObjects
				for (int i = 0; i < deletedObjects.Count; i++)
					List.Remove(deletedObjects[i]);

				// Refresh Collection
				Populate(institutionId);

			}
			catch (Exception exc) 
			{
				this.DoRollbackTransaction();

				throw exc;
			}
		}

		/// <summary>
		/// Validates the entire collection (revalidates), returns status.
		/// </summary>
		/// <remarks>Requires an open database connection.</remarks>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public ReturnStatus ValidateCollection()
		{
			ReturnStatus returnStatus = new ReturnStatus();
			// all of the record validations will also test the whole
			// collection of fields.   No seperate method for database
			// consistancy checking is neccisary (at this time).
			//
			// known as 'classname' contraints in OOP.

			return returnStatus;
		}

		/// <summary>
		/// Returns object, with containing id.
		/// If no object contains this value, null is returned.
		/// </summary>
		/// <param name="id">The id of the sought object.</param>
		/// <returns>An instance of SupervisedPrograms, contained in the collection;
		/// returns null, if no match to id found.
		/// </returns>
		public SupervisedPrograms GetObjectForId(int id)
		{
			// Linear search that returns the first item whose ID matches, or null if none does.
			for (int i = 0; i < List.Count; i++)
			{
				SupervisedPrograms obj = this[i];
				// if Id equals the parameter value - return that object.
				if (obj.ID == id) return obj;
			}

			return null;

		}
		#endregion

		#region Static Data Persistence Methods
		/// <summary>
		/// Returns a dataset containing the collection.
		/// </summary>
		/// <param name="institutionId">The InstidtutionId to filter for</param>
		/// <param name="appCon">A valid application connection to the vtk database.</param>
		/// <returns></returns>
		public static DataSet GetCollectionDataSet(int institutionId, ApplicationConnection appCon)
		{
			// Because of the inner join, rows whose ProgramFK has no matching program row are left
			// out. The table name SupervisedProgramsCollection must match the name
			// SaveCollectionDataSet reads.
			string selectCommand = "Select SP.Id As ID, SP.ProgramFK As ProgramId, VP.ProgramName As ProgramName, SP.InstitutionFK As InstitutionId, SP.Ver As Version FROM  "
				+ SupervisedProgramsMsSqlSrv.tableName + " As SP INNER JOIN " + ProgramsMsSqlSrv.tableName
				+ " As VP ON SP.ProgramFK = VP.Id WHERE SP.InstitutionFK = @InstitutionId";

			SqlDataAdapter da = new SqlDataAdapter(selectCommand, appCon.ConnectString);
			da.SelectCommand.Parameters.Add("@InstitutionId", SqlDbType.Int).Value = institutionId;

			DataSet ds = new DataSet();
			da.Fill(ds, "SupervisedProgramsCollection");
			da.Dispose();

			return ds;
		}

		/// <summary>
		/// Save changes to collection contained in given dataset
		/// (which had been returned via GetCollectionDataSet).
		/// </summary>
		/// <param name="institutionId">The InstidtutionId to filter for</param>
		/// <param name="appCon">A valid application connection to the vtk database.</param>
		/// <param name="ds">Dataset containing the resultset of GetCollectionDataSet method.</param>
		/// <remarks>This handles  Deletes, inserts, updates.  All changes are committed to database.</remarks>
		public static void SaveCollectionDataSet(int institutionId, ApplicationConnection appCon, DataSet ds)
		{
			// If No changes to the dataset ... don't save.
			if (!ds.HasChanges()) 
				return;

			// Get changed columns (new and modified).
			DataTable changed = ds.Tables["SupervisedProgramsCollection"].GetChanges();

			if (changed.Rows.Count == 0)
				return; // No changes.  Don't save.  

			SupervisedPrograms ssdObj;

			// Get a new instance of the collection.
			SupervisedProgramsCollection ssdCol = new SupervisedProgramsCollection(institutionId, appCon);

			// Loop through rows.  (This method will use  bus methods...
			// where it's convenient will use ado).
			foreach (DataRow dr in ds.Tables["SupervisedProgramsCollection"].Rows) 
			{
				// Every row is visited, not only the changed ones. Unchanged rows match no case
				// and are skipped.
				switch (dr.RowState) 
				{
					case DataRowState.Added:
						// The new object's InstitutionId comes from the collection, not from the
						// row's InstitutionId column.
						int index = ssdCol.Add(out ssdObj);

						// Save new  records.
						PopulateInstance(ssdObj, dr);

						break;

					case DataRowState.Modified:

						// The row's Id must be present in the collection, because PopulateInstance
						// dereferences the object found. The column lookup by "Id" finds the "ID"
						// column because DataTable column names are matched case-insensitively
						// when unique.
						ssdObj = ssdCol.GetObjectForId((int)dr["Id"]);
						PopulateInstance(ssdObj, dr);
						break;

					case DataRowState.Deleted:
						// dr.RejectChanges() will bring the ds beck to using the 'deleted' (uncommited) values
						// giving me back the id of the object to delete....

						dr.RejectChanges(); // since it's deleted - we have to remove it to get it's id.
						// Reading the current values of a Deleted row throws
						// DeletedRowInaccessibleException, so the row was restored first. Deleting
						// it again below puts it back in the Deleted state before AcceptChanges.
						ssdObj = ssdCol.GetObjectForId((int)dr["Id"]);
						dr.Delete();

						// The lookup returns null when the row's record is no longer in the
						// freshly populated collection.
						if (ssdObj != null)  // since many datasets will be diff
						{
							ssdObj.Delete();
						}
						break;

				} // end switch
			}
			// Save throws on failure, so AcceptChanges is skipped and the DataSet keeps its
			// pending changes.
			ssdCol.Save();

			// save the datatable, and the state is unchanged.
			ds.AcceptChanges();
		}

		/// <summary>
		/// Populates an instance of 'pcmm_SupervisedPrograms'
		/// From a datarow (assumes that dr is from collection dataset,
		/// and that it's column set is consistent).
		/// </summary>
		/// <param name="ssdObj">An instance of a SupervisedPrograms that corresponds
		/// to a row in the grid.</param>
		/// <param name="dr">A DataRow containing specific data.</param>
		private static void PopulateInstance(SupervisedPrograms ssdObj, DataRow dr)
		{
			// A null cell stores Int32.MinValue (-2147483648) rather than leaving the earlier
			// ProgramId in place.
			if (!dr.IsNull("ProgramId") ) 
				ssdObj.ProgramId = (int)dr["ProgramId"];
			else
				ssdObj.ProgramId = Int32.MinValue;

			// A null Version leaves the object's version as it was.
			if (!dr.IsNull("Version") )
				ssdObj.SetVersion((int)dr["Version"]);
		}

		#endregion

		#region Collection Base

		public bool Contains (SupervisedPrograms value)	{ return List.Contains(value); }


		public void CopyTo(SupervisedPrograms[] array, int index)	{ List.CopyTo(array, index); }


		public int IndexOf(SupervisedPrograms value)	{ return List.IndexOf(value); }


		private void Insert(int index, SupervisedPrograms value)	{ List.Insert(index, value); }


		/// <summary>
		/// This hides the inherited GetEnumerator. foreach over a variable typed as this collection
		/// gets the typed enumerator; access through IEnumerable gets the inherited one.
		/// </summary>
		public new SupervisedProgramsEnumerator GetEnumerator() { return new SupervisedProgramsEnumerator(this);  }

		private void Remove(SupervisedPrograms value)	{ List.Remove(value); }

		#endregion
	} // End class

	#region Collection Enumerator
	public class SupervisedProgramsEnumerator : System.Collections.IEnumerator
	{
		private System.Collections.IEnumerator baseEnumerator;
		private System.Collections.IEnumerable temp;
		public SupervisedProgramsEnumerator(SupervisedProgramsCollection mappings) 
		{
			// The call through IEnumerable reaches the inherited implementation, not the new
			// GetEnumerator above, so this does not recurse.
			this.temp = (System.Collections.IEnumerable) (mappings);
			this.baseEnumerator = temp.GetEnumerator();
		}

		/// <summary>
		/// This cast throws InvalidCastException if an item of another type has been placed in the
		/// list.
		/// </summary>
		public SupervisedPrograms Current { get { return ((SupervisedPrograms) (baseEnumerator.Current)); } }


		object System.Collections.IEnumerator.Current { get { return baseEnumerator.Current; } }


		public bool MoveNext() { return baseEnumerator.MoveNext(); }


		bool System.Collections.IEnumerator.MoveNext() { return baseEnumerator.MoveNext(); }


		public void Reset() { baseEnumerator.Reset(); }


		void System.Collections.IEnumerator.Reset() { baseEnumerator.Reset(); }

	}
		#endregion
}
