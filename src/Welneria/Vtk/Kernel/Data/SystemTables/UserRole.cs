using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;
using Welneria.Fennodex.Utility;

namespace Welneria.Vtk.Kernel.Data.SystemTables
{
	/// <summary>
	/// A UserRole record
	/// </summary>
	public class UserRole:Welneria.Vtk.DataClasses.UserRoleBase
	{
		#region constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UserRole"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="appCon">Application connection</param>
		public UserRole (int id, ApplicationConnection appCon):base(id, appCon) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UserRole"/> class.
		/// </summary>
		private UserRole(ApplicationConnection appCon):base(appCon) {}

		#endregion
		#region static methods
		
		/// <summary>
		/// Obtain a UserRole object with reference to the underlying DataSet
		/// </summary>
    /// <param name="appCon">Application connection</param>
    /// <returns>UserRole</returns>
    public static UserRole AddRecord(ApplicationConnection appCon)
		{
			// The parameterless constructor is private, so this is the only way to get a record
			// without an id. FillDataNew sets it up as a new record.
			UserRole returnData = new UserRole(appCon);
			returnData.FillDataNew();
			return returnData;
		}

		#endregion
		#region validation methods
		
		#region UserRole Validate
		public override ReturnStatus Validate()
		{
			// Reset so the result of an earlier Validate call does not carry into this one.
			returnStatus.Clear();

			// Each check runs only while the status is still Valid, so the first failure is
			// returned and later fields are not checked. The order is institution, user, role.
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateInstitutionId(InstitutionId, appCon);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateUserId(UserId, appCon);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateRoleId(RoleId, appCon);
				
			return returnStatus;
		}
		#endregion
		
		#region UserRole Validate Properties
		/// <summary>
		/// These forward to the base-class checks and let callers validate a single value without
		/// an instance.
		/// </summary>
		public static ReturnStatus ValidateInstitutionId(int value, ApplicationConnection appCon)
		{
			ReturnStatus tempReturn = Vtk.DataClasses.UserRoleBase.ValidateInstitutionId(value, appCon);
			
			//return status
			return tempReturn;
		}
		public static ReturnStatus ValidateUserId(int value, ApplicationConnection appCon)
		{
			ReturnStatus tempReturn = Vtk.DataClasses.UserRoleBase.ValidateUserId(value, appCon);
			
			//return status
			return tempReturn;
		}
		public static ReturnStatus ValidateRoleId(int value, ApplicationConnection appCon)
		{
			ReturnStatus tempReturn = Vtk.DataClasses.UserRoleBase.ValidateRoleId(value, appCon);
			
			//return status
			return tempReturn;
		}
		#endregion
		#endregion
		#region static methods
		
		/// <summary>
		/// Gets the quick list.
		/// </summary>
		/// <returns>The quick list.</returns>
		public static DataSet GetQuickList()
		{
			// The aliases ID, UserId, RoleId and InstitutionId match those in
			// GetUsersByStationRoleId, so both lists can be read the same way.
			string strSQL = "Select id ID, UserFK UserId, RoleFK RoleId, InstitutionFK InstitutionId "
				+ " FROM " + UserRoleMsSqlSrv.tableName
				+ " ORDER BY RoleFK";

			return ApplicationConnection.ExecuteQuery(strSQL, "UserRoleList");
		}

		/// <summary>
		/// Get a list of users associated with current role and station
		/// </summary>
		/// <remarks>
		/// Dataset contains standard UserRole columns plus UserDisplayName column
		/// </remarks>
		/// <param name="roleId">Role Identifier.</param>
		/// <param name="stationId">Station Identifier, assumes station is also an institution.</param>
		/// <param name="appCon">App connect.</param>
		/// <returns>The users by station role identifier.</returns>
		public static DataSet GetUsersByStationRoleId(int roleId, int stationId, ApplicationConnection appCon)
		{
			// The user's name is exposed as UserDisplayName in addition to the standard UserRole
			// columns.
			string strSQL = "SELECT UR.Id AS ID, UR.UserFK AS UserId, UR.RoleFK AS RoleId, UR.InstitutionFK AS InstitutionId, " + 
				"U.FullNameForReports AS UserDisplayName " +
				"FROM " + UserRoleMsSqlSrv.tableName + " UR " + 
				"INNER JOIN " + UserMsSqlSrv.tableName + " U ON U.Id = UR.UserFK " +
				"WHERE UR.InstitutionFK = " + stationId.ToString() + " " +
				"AND UR.RoleFK = " + roleId.ToString() + " " +
				"ORDER BY U.FullNameForReports";

			SqlDataAdapter da = new SqlDataAdapter(strSQL, appCon.ConnectString);
			DataSet ds = new DataSet();
			da.Fill(ds, "UserRoleList");
			da.Dispose();
			return ds;
		}

        /// <summary>
        /// Get Sites and roles associated with provided username
        /// </summary>
        /// <remarks>
        /// Calls SQL Server stored procedure: VtkNtUserSitesRoles
        /// </remarks>
        /// <param name="ntUserName">Nt user name.</param>
        /// <param name="appCon">The Application Connection  </param>
        /// <returns>The user roles at sites and the distinct institution list.</returns>
        public static DataSet GetUserRoleAtSites(string ntUserName, ApplicationConnection appCon)
		{
			// The command is bound to appCon.Connection, so a connection is opened first if none
			// exists; it is left open here and stays with appCon.
			if (appCon.Connection == null) appCon.Connect();
			SqlCommand cmd = new SqlCommand("VtkNtUserSitesRoles", (SqlConnection)appCon.Connection);
			cmd.CommandType = CommandType.StoredProcedure;
			// --
			SqlParameter paramRole = null;
			// Input is sized to VarChar(50); a longer name is cut to 50 characters before it
			// reaches the procedure.
			paramRole = new SqlParameter("@NtuserName", SqlDbType.VarChar, 50);
			paramRole.Direction = ParameterDirection.Input;
			paramRole.Value = ntUserName;
			cmd.Parameters.Add(paramRole);
			DataSet ds = new DataSet();
			SqlDataAdapter sqlda = new SqlDataAdapter();
			sqlda.SelectCommand = cmd;
			sqlda.Fill(ds, "UserRolesAtSites");
			sqlda.Dispose();
			cmd.Dispose();
			// get a distinct list of institutions
			ds = GetDistinctInstitutionQuickList(ds, ntUserName, appCon);
			return ds;
		}

		/// <summary>
		/// Get list of roles associated with specified user at the defined site.
		/// </summary>
		/// <param name="userId">User identifier.</param>
		/// <param name="siteId">Site identifier.</param>
		/// <returns>The user role at site.</returns>
		/// <remarks>
		/// Calls SQL Server stored procedure: VtkUserRolesAtSite
		/// </remarks>
		public static DataSet GetUserRolesAtSite(int userId, int siteId)
		{
			// The procedure is called through a text batch with positional arguments, so userId
			// must come before siteId. GetUserRolesDRAtSite builds the same text, so the two
			// return the same columns.
			string strSQL = "VtkUserRolesAtSite " + userId + ", " + siteId;
			// Uses the static connection string rather than an ApplicationConnection.
			SqlDataAdapter da = new SqlDataAdapter(strSQL, ApplicationConnection.GetConnectionString());
			DataSet ds = new DataSet();
			da.Fill(ds, "UserRolesAtSite");
			da.Dispose();
			return ds;
		}

		/// <summary>
		/// Get list of roles associated with specified user at the defined site.
		/// </summary>
		/// <param name="userId">User identifier.</param>
		/// <param name="siteId">Site identifier.</param>
		/// <returns>The user role at site.</returns>
		/// <remarks>
		/// Calls SQL Server stored procedure: VtkUserRolesAtSite
		/// </remarks>
		public static NameObjectCollection GetUserRolesDRAtSite(int userId, int siteId)
		{
			SqlCommand sqlCmd = new SqlCommand();
			String strSQL = "VtkUserRolesAtSite " + userId + ", " + siteId;
			sqlCmd.CommandText = strSQL;
			sqlCmd.CommandType = System.Data.CommandType.Text;
			return ApplicationConnection.ExecuteReader(sqlCmd);
		}

		/// <summary>
		/// Get the field-friendly institutions list for a user.
		/// </summary>
		/// <param name="ntUserName">User Nt user name.</param>
		/// <param name="appCon">Application connection.</param>
		/// <returns>The distinct institution quick list.</returns>
		public static DataSet GetDistinctInstitutionQuickList(string ntUserName, ApplicationConnection appCon)
		{
			DataSet ds = new DataSet();
			return GetDistinctInstitutionQuickList(ds, ntUserName, appCon);
		}

		/// <summary>
		/// Gets the distinct institution quick list.
		/// </summary>
		/// <returns>The distinct institution quick list.</returns>
		/// <param name="ds">Ds.</param>
		/// <param name="ntUserName">Nt user name.</param>
		/// <param name="appCon">App con.</param>
		private static DataSet GetDistinctInstitutionQuickList(DataSet ds, string ntUserName, ApplicationConnection appCon)
		{
			// DISTINCT gives one row per institution even when the user holds several roles there.
			// The join to VtkRoles also drops user roles whose role row is missing. DisplayName
			// joins name and station number, e.g. "North (123)". A null user name becomes an empty
			// string.
			string strSQL = "SELECT DISTINCT I.Id as InstitutionId, I.NameOfInstitution as InstitutionName, I.StationNumber as InstitutionNumber, " + 
				"I.NameOfInstitution + ' (' + I.StationNumber + ')' AS DisplayName  " + 
				"FROM VtkUsers U  " + 
				"INNER JOIN VtkUserRoles UR ON UR.UserFK = U.Id  " + 
				"INNER JOIN VtkInstitutions I ON UR.InstitutionFK = I.Id  " +
				"INNER JOIN VtkRoles R ON UR.RoleFK = R.Id  " +
				"WHERE U.NtUserName = '" + MsSqlTools.PrepareString(ntUserName ?? String.Empty) + "'  " + 
				"ORDER BY I.NameOfInstitution";

			SqlDataAdapter da = new SqlDataAdapter(strSQL, appCon.ConnectString);
			// Fill adds this table to the DataSet it is given, so tables already in it are kept.
			da.Fill(ds, "UserRoleInstitutionList");
			da.Dispose();
			return ds;
		}

		/// <summary>
		/// Gets the users by station role name.
		/// </summary>
		/// <returns>The users by station role name.</returns>
		/// <param name="roleName">Role name.</param>
		/// <param name="stationId">Station identifier.</param>
		/// <param name="appCon">App con.</param>
		public static DataSet GetUsersByStationRoleName(string roleName, int stationId, ApplicationConnection appCon)
		{
			// Only UserId and DisplayName are returned. With no DISTINCT, a user appears once for
			// each matching UserRole row.
			string strSQL = "SELECT U.Id AS UserId, U.FullNameForReports AS DisplayName FROM " + UserRoleMsSqlSrv.tableName + " UR " +
							"INNER JOIN " + RoleMsSqlSrv.tableName + " R ON R.Id = UR.RoleFK " +
							"INNER JOIN " + UserMsSqlSrv.tableName + " U ON U.Id = UR.UserFK " +
							"WHERE (UR.InstitutionFK = " + stationId.ToString() + ") " +
							"AND (R.RoleName = '" + MsSqlTools.PrepareString(roleName ?? String.Empty) + "') " +
							"ORDER BY U.FullNameForReports";

      DataSet ds = new DataSet();

      SqlDataAdapter da = new SqlDataAdapter(strSQL, appCon.ConnectString);
      da.Fill(ds, "UserList");
      da.Dispose();
      return ds;
			
		}
		#endregion
		internal void SetVersion(int version)
		{
			this.version = version;
		}
	}
}
