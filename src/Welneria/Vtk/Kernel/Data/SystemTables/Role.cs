////////////////////////////////////////////////////////////////////////////////
//				
//  NAME:		Role.cs
//  VERSION:	1.0
//  DATE:		05-14-2004
//					
//  PURPOSE:	Class definition for VTK V.1.0 User Role entity. This entity holds
//				information about the roles available with the VTK application. 
//				This class also defines wrapper methods which encapsulate calls 
//				to database stored procedures.         
//
////////////////////////////////////////////////////////////////////////////////
using System.Data;
using System.Data.SqlClient;

using Welneria.Fennodex.Utility;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.Kernel.Data.SystemTables
{
	/// <summary>
	/// Entity definition for the User Role entity. Each Role is assigned to a user and defines 
	/// what functionality a user has within the VTK application.
	/// </summary>
	public class Role : RoleBase
	{	
		#region Constructors and Destructors	
		
		/// <summary>
		/// Class constructor for the 'Role' class.
		/// This constructor uses the id primary key value to fill the 
		/// object. 
		/// </summary>
		/// <param name="id">Primary key of the Role object</param>
		/// <param name="appCon">Database connection parameters</param>
		public Role(int id, ApplicationConnection appCon)
			:base(id, appCon)
		{
		}
		#endregion 

		#region Public methods


		/// <summary>
		/// GetQuickList() fills and returns a DataSet with a basic list of the 
		/// roles. This list has fewer attributes then the list returned by 
		/// GetList.
		/// </summary>
		/// <returns>DataSet containing quick list of roles</returns>
		public static DataSet GetQuickList()
		{
			// Rows are ordered by RoleName, and the aliases fix the column names callers read.
			string sql = "Select id ID, RoleName RoleName, " +
				"Description Description " + 
				" FROM " + RoleMsSqlSrv.tableName + " ORDER BY RoleName";

			return ApplicationConnection.ExecuteQuery(sql, "RoleList");
		}

		/// <summary>
		/// Same columns and order as GetQuickList, but returned through a reader as a
		/// NameObjectCollection instead of a DataSet.
		/// </summary>
		public static NameObjectCollection GetQuickDRList()
		{
			SqlCommand myCommand = new SqlCommand();
			string sql = "Select id ID, RoleName RoleName, " +
				"Description Description " + 
				" FROM " + RoleMsSqlSrv.tableName + " ORDER BY RoleName";
			myCommand.CommandText = sql;
			myCommand.CommandType= System.Data.CommandType.Text; 
			return ApplicationConnection.ExecuteReader(myCommand);
		}

		/// <summary>
		/// GetIdForRole()
		/// Query the database for the id given the role name
		/// </summary>
		/// <param name="role">
		/// The string representing the user's role.
		/// </param>
		/// <returns>int</returns>
		public static int GetIdForRole(string role)
		{
			object objectReturned;

			string strSQL = "SELECT Id FROM " + RoleMsSqlSrv.tableName +
				" WHERE RoleName = @RoleName";

			SqlConnection cnn = new SqlConnection(ApplicationConnection.GetConnectionString());
			SqlCommand mySqlCommand = new SqlCommand(strSQL, cnn);
			// A null role name is sent as an empty string, because a parameter whose value is null
			// is not sent at all.
			mySqlCommand.Parameters.AddWithValue("@RoleName", role ?? string.Empty);
			mySqlCommand.Connection.Open();
			// ExecuteScalar returns the first column of the first row, so with duplicate role
			// names one Id is taken; with no row it returns null.
			objectReturned = mySqlCommand.ExecuteScalar();		//	 -- this should return 1 value
			mySqlCommand.Connection.Close();

			mySqlCommand.Dispose();
			cnn.Dispose();

			// -1 means no role has this name. The cast unboxes, so Id must come back as an SQL
			// int.
			return objectReturned != null ? (int) objectReturned : -1;
		}
		#endregion
	}
}
