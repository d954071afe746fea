namespace Welneria.Vtk.ServicesDirectory
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using Welneria.Vtk.Kernel.Common;
	using Welneria.Vtk.DataClasses;

	/// <summary>
	/// Business Object Class for Vtk_StaffTitle.
	/// </summary>
	public class StaffTitle : StaffTitleBase
	{
		#region Constructors
		/// <summary>
		/// Public constructor used to return an instance of an existing Vtk_StaffTitle.
		/// </summary>
		/// <param name="id">The ID of the existing record.</param>
		/// <param name="appCon">An open connection to database that contains vtk data.</param>
		public StaffTitle(int id, ApplicationConnection appCon) : base(id, appCon)
		{
		}

		/// <summary>
		/// Private constructor for Add new record.  Use the static AddRecord method to create new records.
		/// </summary>
		/// <param name="appCon">An open connection to database that contains vtk data.</param>
		private StaffTitle(ApplicationConnection appCon) : base(appCon)
		{
		}
		#endregion
		#region Methods

		/// <summary>
		/// Adds a new 'VtkStaffTitle' record to the database.
		/// </summary>
		/// <param name="appCon">An open connection to database that contains vtk data.</param>
		/// <returns>The new instance of VtkStaffTitle.</returns>
		public static StaffTitle AddRecord(ApplicationConnection appCon)
		{
			StaffTitle newStaffTitle = new StaffTitle(appCon);
			newStaffTitle.FillDataNew();

			return newStaffTitle;
		}

		#region Entity Base Abstract Methods
		/// <summary>
		/// Validates this instance 'VtkStaffTitle'.
		/// </summary>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public override ReturnStatus Validate()
		{
			// Cheap field checks run first. The database is queried only after they all pass, and
			// the first failure stops the chain.
			returnStatus.Clear();

			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateTitle(this.Title);

			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateIsVolChiefSupervisor(this.IsVolChiefSupervisor);

			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateDescription(this.Description);

			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateScope(this.Scope);

			// InstitutionId is checked before the duplicate search so that the search never runs
			// with an institution that failed validation.
			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateInstitutionId(this.InstitutionId, appCon);
			
			// Passing this.ID keeps an edited record from matching its own row.
			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = CheckForDuplicates(this.Title, this.Scope, this.InstitutionId, this.ID);


			return returnStatus;
		}
		#endregion
		#region Public Static Methods
		/// <summary>
		/// CheckForDuplicates - static validation method that checks the database for the presence
		/// of a record with the same value as that provided.
		/// </summary>
		/// <param name="StaffTitle">The value to be checked.</param>
		/// <param name="Scope">Must be Local or National (L | N).</param>
		/// <param name="InstitutionId">The InstitutionId to be checked.</param>
		/// <param name="ID">The id of this instance, to be excluded from the check review (since it exists).</param>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public static ReturnStatus CheckForDuplicates(string StaffTitle, string Scope, int InstitutionId, int ID)
		{
			// checks to be sure that a StaffTitle does not already exist nationally
			SqlConnection conn = new SqlConnection(ApplicationConnection.GetConnectionString());

			// This uses its own connection from ApplicationConnection.GetConnectionString(), not
			// the caller's appCon.
			SqlCommand cmd = new SqlCommand(
				"VtkStaffTitleExistsQuery", conn);
			cmd.CommandType = CommandType.StoredProcedure;

			SqlParameter returnParm = cmd.Parameters.Add("@StaffTitle", SqlDbType.VarChar, 30);
			returnParm.Direction = ParameterDirection.Input;
			returnParm.Value = StaffTitle;

			returnParm = cmd.Parameters.Add("@Scope", SqlDbType.VarChar, 1);
			returnParm.Direction = ParameterDirection.Input;
			// The first query always sends "N" whatever Scope is, so both local and national
			// titles are first compared with national ones.
			returnParm.Value = "N";

			returnParm = cmd.Parameters.Add("@InstitutionFK", SqlDbType.Int);
			returnParm.Direction = ParameterDirection.Input;
			returnParm.Value = InstitutionId;

			returnParm = cmd.Parameters.Add("@StaffTitleId", SqlDbType.Int);
			returnParm.Direction = ParameterDirection.Input;
			returnParm.Value = ID;

			returnParm = cmd.Parameters.Add("@IsStaffTitleExisting", SqlDbType.Bit);
			returnParm.Direction = ParameterDirection.Output;

			returnParm = cmd.Parameters.Add("RETURN_STATUS", SqlDbType.Int);
			returnParm.Direction = ParameterDirection.ReturnValue;;

			conn.Open();
			cmd.ExecuteNonQuery();

			bool isExisting = Convert.ToBoolean(cmd.Parameters["@IsStaffTitleExisting"].Value);
			// Convert.ToBoolean turns any nonzero procedure return value into true, so any nonzero
			// return counts as an error.
			bool isError = Convert.ToBoolean(cmd.Parameters["RETURN_STATUS"].Value);
			conn.Close();

			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "StaffTitle";
			// A found duplicate takes precedence over an error flag in the message shown.
			if (isExisting)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				// The message depends on the caller's Scope, not on the "N" that was sent.
				if (Scope == "N")
					returnStatus.ErrorText = "'StaffTitle'(" + StaffTitle + ")  already exists Nationally, please enter another value.";
				else
					returnStatus.ErrorText = "Local Sites can't duplicate a 'StaffTitle'(" + StaffTitle + ")  which already exists Nationally, please enter another value.";

			}
			else if (isError)
			{
				returnStatus.Status = ReturnStatusIndicator.Invalid;
				returnStatus.PropertyName = "StaffTitle";
				returnStatus.ErrorText = "An error occured checking for duplicate StaffTitles.";
			}
			//Check for local duplicate	
			if (returnStatus.Status == ReturnStatusIndicator.Valid && Scope == "L")
			{
				conn = new SqlConnection(ApplicationConnection.GetConnectionString());
				
				cmd = new SqlCommand(
					"VtkStaffTitleExistsQuery", conn);
				cmd.CommandType = CommandType.StoredProcedure;

				returnParm = cmd.Parameters.Add("@StaffTitle", SqlDbType.VarChar, 30);
				returnParm.Direction = ParameterDirection.Input;
				returnParm.Value = StaffTitle;

				returnParm = cmd.Parameters.Add("@Scope", SqlDbType.VarChar, 1);
				returnParm.Direction = ParameterDirection.Input;
				// Second pass with "L" and the same institution and id, looking for a clash among
				// local titles.
				returnParm.Value = "L";

				returnParm = cmd.Parameters.Add("@InstitutionFK", SqlDbType.Int);
				returnParm.Direction = ParameterDirection.Input;
				returnParm.Value = InstitutionId;

				returnParm = cmd.Parameters.Add("@StaffTitleId", SqlDbType.Int);
				returnParm.Direction = ParameterDirection.Input;
				returnParm.Value = ID;

				returnParm = cmd.Parameters.Add("@IsStaffTitleExisting", SqlDbType.Bit);
				returnParm.Direction = ParameterDirection.Output;

				returnParm = cmd.Parameters.Add("RETURN_STATUS", SqlDbType.Int);
				returnParm.Direction = ParameterDirection.ReturnValue;;

				conn.Open();
				cmd.ExecuteNonQuery();

				isExisting = Convert.ToBoolean(cmd.Parameters["@IsStaffTitleExisting"].Value);
				isError = Convert.ToBoolean(cmd.Parameters["RETURN_STATUS"].Value);
				conn.Close();

				// The status is replaced outright. This is safe because reaching here means the
				// national result was Valid.
				returnStatus = new ReturnStatus();
				returnStatus.ClassName = "StaffTitle";
				if (isExisting)
				{
					returnStatus.Status = ReturnStatusIndicator.Invalid;
					returnStatus.ErrorText = "'StaffTitle'(" + StaffTitle + ")  already exists Locally, please enter another value.";
				}
				else if (isError)
				{
					returnStatus.Status = ReturnStatusIndicator.Invalid;
					returnStatus.PropertyName = "StaffTitle";
					returnStatus.ErrorText = "An error occured checking for duplicate StaffTitles.";
				}

			}


			return returnStatus;

		}


		/// <summary>
		/// ValidateTitle - static validation method that checks the proposed
		/// Title value.
		/// </summary>
		/// <param name="value">Title value (maximum 30 characters, cannot be empty)</param>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public static ReturnStatus ValidateTitle(string value)
		{
			ReturnStatus returnStatus = StaffTitleBase.ValidateTitle(value);


			return returnStatus;
		}

		/// <summary>
		/// ValidateIsVolChiefSupervisor - static validation method that checks the proposed
		/// IsVolChiefSupervisor value.
		/// </summary>
		/// <param name="value">IsVolChiefSupervisor value</param>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public static ReturnStatus ValidateIsVolChiefSupervisor(bool value)
		{
			ReturnStatus returnStatus = StaffTitleBase.ValidateIsVolChiefSupervisor(value);


			return returnStatus;
		}

		/// <summary>
		/// ValidateDescription - static validation method that checks the proposed
		/// Description value.
		/// </summary>
		/// <param name="value">Description value (500 characters max.)</param>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public static ReturnStatus ValidateDescription(string value)
		{
			ReturnStatus returnStatus = StaffTitleBase.ValidateDescription(value);


			return returnStatus;
		}

		/// <summary>
		/// ValidateScope - static validation method that checks the proposed
		/// Scope value.
		/// </summary>
		/// <param name="value">Scope value (must be N or L)</param>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public static ReturnStatus ValidateScope(string value)
		{
			ReturnStatus returnStatus = StaffTitleBase.ValidateScope(value);


			return returnStatus;
		}

		/// <summary>
		/// ValidateInstitutionId - static validation method that checks the proposed
		/// InstitutionId value.
		/// </summary>
		/// <param name="value">InstitutionId value (must be valid Institution in database)</param>
		/// <param name="appCon">An open connection to a database that contains pcmm data.</param>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public static ReturnStatus ValidateInstitutionId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = StaffTitleBase.ValidateInstitutionId(value, appCon);


			return returnStatus;
		}

		#endregion  Public Static Methods
		#region Public Static Methods
		/// <summary>
		/// Returns a StaffTitle selected by id,
		/// returned inside a custom DataSet,
		/// named 'StaffTitleList'.
		/// </summary>
		/// <param name="idValue">The id of the StaffTitle to be returned.</param>
		/// <param name="appCon">A valid application connection to the vtk database.</param>
		/// <returns>Custom DataSet containing return values.</returns>
		public static DataSet GetQuickList(int idValue, ApplicationConnection appCon)
		{
			// InstitutionFK is aliased to InstitutionId and Ver to Version so the columns match
			// the property names. Unknown ids give an empty table.
			string selectCommand = "Select Id As ID, Title As Title, IsVolChiefSupervisor As IsVolChiefSupervisor, Description As Description, Scope As Scope, InstitutionFK As InstitutionId, Ver As Version FROM  "
				+ StaffTitleMsSqlSrv.tableName
				+ " WHERE Id = @Id ";

			SqlDataAdapter da = new SqlDataAdapter(selectCommand, appCon.ConnectString);
			da.SelectCommand.Parameters.Add("@Id", SqlDbType.Int).Value = idValue;

			DataSet ds = new DataSet();
			da.Fill(ds, "StaffTitleList");
			da.Dispose();

			return ds;
		}

		/// <summary>
		///		A DataSet of VtkStaffTitle records, filtered by  
		///		the InstitutionId and IsVolChiefSupervisor.  
		///		The DataSet is returned inside a custom DataSet, 
		///		named 'StaffTitleList'.
		/// </summary>
		/// <param name="InstitutionId">The InstitutionId to filter by.</param>
		/// <param name="IsVolChiefSupervisor">The IsVolChiefSupervisor to filter by; 0 - false, 1 - true or 2 - null.</param>
		/// <param name="appCon">A valid application connection to the vtk database.</param>
		/// <returns></returns>
		public static DataSet GetQuickList(int InstitutionId, byte IsVolChiefSupervisor, ApplicationConnection appCon)
		{
			// The trailing space separates the procedure name from the arguments appended below.
			// With 0 or 1 the value is passed through. With 2 a literal NULL is sent. Any value
			// above 2 calls the procedure with no arguments.
			string selectCommand = "VtkStaffTitlesQuery ";

			if(IsVolChiefSupervisor == 0 || IsVolChiefSupervisor == 1)
					// add the parameter.
					selectCommand = selectCommand + "@InstitutionId, @IsVolChiefSupervisor";
			else if (IsVolChiefSupervisor == 2)
				selectCommand = selectCommand + "@InstitutionId, " + "NULL";

			SqlDataAdapter da = new SqlDataAdapter(selectCommand, appCon.ConnectString);
			da.SelectCommand.Parameters.Add("@InstitutionId", SqlDbType.Int).Value = InstitutionId;
			// This parameter is attached in every case, even when the text sends NULL or no
			// arguments and does not reference it.
			da.SelectCommand.Parameters.Add("@IsVolChiefSupervisor", SqlDbType.TinyInt).Value = IsVolChiefSupervisor;

			DataSet ds = new DataSet();
			// Callers read the result by the table name "StaffTitleList", matching the by-id
			// overload.
			da.Fill(ds, "StaffTitleList");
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
			// The stored version is kept so that later writes can be compared against it.
			this.version = version;
		}
		#endregion

		#endregion
	}
}
