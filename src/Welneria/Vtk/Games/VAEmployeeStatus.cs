using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.Games
{
	/// <summary>
	/// Represents a VAEmployeeStatus.
	/// </summary>
	public class VAEmployeeStatus : VAEmployeeStatusBase
	{
		/// <summary>
		/// Id constructor:  Creates a new instance of the VAEmployeeStatus class for the given ID, and loads all the data for that record.
		/// </summary>
		/// <param name="id">The id of the VAEmployeeStatus to be instantiated.</param>
		/// <param name="appCon">An open database connection object associated with this object..</param>
		public VAEmployeeStatus(int id, ApplicationConnection appCon) : base(id, appCon)
		{
		}

		/// <summary>
		/// Null constructor:  Default constructor for the VAEmployeeStatus class.
		/// </summary>
		/// <param name="appCon">An open database connection object to be associated with this object.</param>
		private VAEmployeeStatus(ApplicationConnection appCon) : base(appCon)
		{
		}


		/// <summary>
		/// Creates a new blank record with defaults..
		/// </summary>
		/// <param name="appCon">An open database connection object to be associated with this object.</param>
		/// <returns>An instance of VAEmployeeStatus loaded with a new record with defaults.</returns>
		public static VAEmployeeStatus AddRecord(ApplicationConnection appCon)
		{
			// The null constructor is private, so this factory is the only way to get a new
			// record. FillDataNew loads the defaults first.
			VAEmployeeStatus instance = new VAEmployeeStatus(appCon);
			instance.FillDataNew();
			return instance;
		}


		/// <summary>
		/// Validate data in the current instance.
		/// </summary>
		/// <returns>ReturnStatus object indicating success or failure with messages if applicable.</returns>
		public override ReturnStatus Validate()
		{
			// Clearing first keeps an earlier failure from carrying over. VAEmployeeStatus is
			// checked before Description, and a failure on the first means Description is never
			// checked.
			this.returnStatus.Clear();
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateVAEmployeeStatus(this.VAEmployeeStatus);
			
			if(this.returnStatus.Status == ReturnStatusIndicator.Success)
				this.returnStatus = ValidateDescription(this.Description);
			return this.returnStatus;
		}
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateVAEmployeeStatus(string value)
		{
			// This passes straight through to the base rule. Put extra class-specific rules here
			// so that Validate and outside callers both use them.
			ReturnStatus localStatus = VAEmployeeStatusBase.ValidateVAEmployeeStatus(value);
			return localStatus;
		}			
		
		/// <summary>
		/// Validates the given value.
		/// </summary>
		/// <param name="value"> Value to Validate.</param>
		/// <returns>ReturnStatus Indicating if the given value is legal.</returns>
		public static ReturnStatus ValidateDescription(string value)
		{
			ReturnStatus localStatus = VAEmployeeStatusBase.ValidateDescription(value);
			return localStatus;
		}			

		//----------------Query List Methods--------------------
		/// <summary>
		/// Gets all records as a dataset.
		/// </summary>
		/// <param name="idValue">optional WHERE parameter for querying by ID.</param>
		/// <returns>A dataset containing VAEmployeeStatus records.</returns>
		public static DataSet GetQuickList(int idValue)
		{
			// The column aliases match the property names, and the table name comes from
			// VAEmployeeStatusMsSqlSrv.tableName.
			string sqlQuickList = "Select " +
			" Id As ID, " +
			" VAEmployeeStatus As VAEmployeeStatus, " +
			" Description As Description, " +
			" Ver As Version " +
			 "FROM " + VAEmployeeStatusMsSqlSrv.tableName;
			
			// An idValue of zero means no filter, and every row is returned. For example, 4
			// appends " WHERE Id = '4' ".
			if(idValue != 0)
				sqlQuickList += " WHERE Id = '" + idValue + "' ";
			// Callers find the rows under the table name "VAEmployeeStatusList" in the returned
			// DataSet.
			return ApplicationConnection.ExecuteQuery(sqlQuickList, "VAEmployeeStatusList");
		}


		/// <summary>
		/// Gets all records as a dataset.
		/// </summary>
		/// <returns>A dataset containing VAEmployeeStatus records.</returns>
		public static DataSet GetQuickList()
		{
			return GetQuickList(0);
		}

		/// <summary>
		/// Sets the version, if that is needed when returning from a SP.
		/// </summary>
		/// <param name="version">The current version.</param>
		internal void SetVersion(int version)
		{
			this.version = version;
		}

	}
}
