namespace Welneria.Vtk.ServicesDirectory
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using Welneria.Vtk.Kernel.Common;
	using Welneria.Vtk.DataClasses;

	/// <summary>
	/// Business Object Class for Vtk_ServiceType.
	/// </summary>
	public class ServiceType : ServiceTypeBase
	{
		#region Constructors
		/// <summary>
		/// Public constructor used to return an instance of an existing Vtk_ServiceType.
		/// </summary>
		/// <param name="id">The ID of the existing record.</param>
		/// <param name="appCon">An open connection to database that contains vtk data.</param>
		public ServiceType(int id, ApplicationConnection appCon) : base(id, appCon)
		{
		}

		/// <summary>
		/// Private constructor for Add new record.  Use the static AddRecord method to create new records.
		/// </summary>
		/// <param name="appCon">An open connection to database that contains vtk data.</param>
		private ServiceType(ApplicationConnection appCon) : base(appCon)
		{
		}
		#endregion
		#region Methods

		/// <summary>
		/// Adds a new 'VtkServiceType' record to the database.
		/// </summary>
		/// <param name="appCon">An open connection to database that contains vtk data.</param>
		/// <returns>The new instance of VtkServiceType.</returns>
		public static ServiceType AddRecord(ApplicationConnection appCon)
		{
			// Creation goes through the private constructor so that every new instance is prepared
			// by FillDataNew before the caller sees it.
			ServiceType newServiceType = new ServiceType(appCon);
			newServiceType.FillDataNew();

			return newServiceType;
		}

		#region Entity Base Abstract Methods
		/// <summary>
		/// Validates this instance 'VtkServiceType'.
		/// </summary>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public override ReturnStatus Validate()
		{
			// Clear resets the status left by an earlier call. Each check below then runs only
			// while the ones before it passed, so only the first failure is reported, and the
			// order Type then Description decides which message the user sees.
			returnStatus.Clear();

			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateType(this.Type);

			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateDescription(this.Description);

			return returnStatus;
		}
		#endregion
		#region Public Static Methods

		/// <summary>
		/// ValidateType - static validation method that checks the proposed
		/// Type value.
		/// </summary>
		/// <param name="value">Type value (maximum 30 characters, cannot be empty)</param>
		/// <returns>A ReturnStatus class containing status and errortext information.</returns>
		public static ReturnStatus ValidateType(string value)
		{
			// This only defers to the base rule. Rules specific to this class go between here and
			// the return.
			ReturnStatus returnStatus = ServiceTypeBase.ValidateType(value);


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
			ReturnStatus returnStatus = ServiceTypeBase.ValidateDescription(value);


			return returnStatus;
		}
		#endregion  Public Static Methods


		#region Public Static Methods
		/// <summary>
		/// Returns a DataSet of all VtkServiceType records.
		///	The DataSet is returned inside a custom DataSet,
		///	named 'ServiceTypeList'.
		/// </summary>
		/// <param name="appCon">A valid application connection to the vtk database.</param>
		/// <returns>Custom DataSet containing return values.</returns>
		public static DataSet GetQuickList(ApplicationConnection appCon)
		{
			// The text is a bare procedure name with the default CommandType.Text. SQL Server runs
			// it as a procedure call with no arguments.
			string selectCommand = "VtkServiceTypesQuery";

			// Fill opens the connection from the string and closes it again, so no open connection
			// is held by this method.
			SqlDataAdapter da = new SqlDataAdapter(selectCommand, appCon.ConnectString);

			DataSet ds = new DataSet();
			// Callers read the result by the table name "ServiceTypeList", so it must match the
			// other overload.
			da.Fill(ds, "ServiceTypeList");
			da.Dispose();

			return ds;
		}

		/// <summary>
		/// Returns a ServiceType selected by id,
		/// returned inside a custom DataSet,
		/// named 'ServiceTypeList'.
		/// </summary>
		/// <param name="idValue">The id of the ServiceType to be returned.</param>
		/// <param name="appCon">A valid application connection to the vtk database.</param>
		/// <returns>Custom DataSet containing return values.</returns>
		public static DataSet GetQuickList(int idValue, ApplicationConnection appCon)
		{
			// Only the table name is concatenated, and it comes from a constant. The id goes in as
			// a parameter. The aliases keep the column names the same as the property names, with
			// Ver exposed as Version.
			string selectCommand = "Select Id As ID, Type As Type, Description As Description, Ver As Version FROM  "
				+ ServiceTypeMsSqlSrv.tableName
				+ " WHERE Id = @Id ";

			SqlDataAdapter da = new SqlDataAdapter(selectCommand, appCon.ConnectString);
			da.SelectCommand.Parameters.Add("@Id", SqlDbType.Int).Value = idValue;

			DataSet ds = new DataSet();
			// An unknown id gives an empty "ServiceTypeList" table, not an exception.
			da.Fill(ds, "ServiceTypeList");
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
