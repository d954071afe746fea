/*
 * Represents one user row and builds on the generated base record with factory, lookup, validation
 * and list queries. A new record comes from AddRecord, and an existing one can be loaded by
 * Windows user name. Before saving, Validate runs field checks one at a time and stops at the
 * first failure. Most field checks defer to the base class, and a few add stricter rules. The
 * final duplicate check calls a stored procedure on its own connection. The list methods return
 * DataSets or reader collections with column aliases that callers bind to by name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;
using Welneria.Fennodex.Utility;

namespace Welneria.Vtk.Kernel.Data.SystemTables
{
	/// <summary>
	/// A User record
	/// </summary>
	public class User: Welneria.Vtk.DataClasses.UserBase
	{
		#region constructors
	
		/// <summary>
		/// Initializes a new instance of the <see cref="User"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="appCon">Application con.</param>
		public User (int id, ApplicationConnection appCon):base(id, appCon) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="User"/> class.
		/// </summary>
		private User(ApplicationConnection appCon):base(appCon) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="User"/> class.
		/// </summary>
		/// <param name="dr">Dr.</param>
		/// <param name="appCon">Application con.</param>
		private User(DataRow dr, ApplicationConnection appCon):base(dr,appCon) {}

		#endregion
		#region static methods
		
		/// <summary>
		/// Obtain a User object with reference to the underlying DataSet
		/// </summary>
    /// <returns>User</returns>
    public static User AddRecord(ApplicationConnection appCon)
		{
			// Uses the private connection-only constructor, so no id is loaded, and FillDataNew
			// then prepares the fresh record.
			User returnData = new User(appCon);
			returnData.FillDataNew();
			return returnData;
		}

    /// <summary>
		/// Get the User matching a Windows user name
    /// </summary>
    /// <param name="windowsUserName">Windows Username.</param>
    /// <param name="appCon">Application con.</param>
    /// <returns>User</returns>
    public static User GetUserForWindowsUserName(string windowsUserName, ApplicationConnection appCon)
		{
			// Get selected User
			string strSQL = "SELECT * FROM " + UserMsSqlSrv.tableName +
                            " WHERE NtUserName = '" + MsSqlTools.PrepareString(windowsUserName) + "'";
			// The same name labels the DataSet table for Fill, for the row lookup and for
			// SetDataSetInfo, so all three must match.
			string tableName = "User";
			SqlDataAdapter da = new SqlDataAdapter(strSQL, appCon.ConnectString);
			DataSet ds = new DataSet();
			da.Fill(ds, tableName);
			da.Dispose();
			User instance = null;
			// A user is built only when exactly one row matches. For example, zero rows or two
			// rows with the same NtUserName both leave instance null, so callers must handle null.
			if (ds.Tables[tableName].Rows.Count == 1)
			{
				instance = new User(ds.Tables[tableName].Rows[0], appCon);
				// Links the instance's data service to this DataSet, table and row index 0, the
				// row the object was built from.
				instance.dataSrv.SetDataSetInfo(ds, tableName, 0);
			}
			ds.Dispose();
			return instance;
		}

		#endregion

		#region validation methods

		/// <summary>
		/// Validates this instance.
		/// </summary>
		/// <returns>ReturnStatus</returns>
		#region User Validate
		public override ReturnStatus Validate()
		{
			// Clearing comes first because every check below runs only while the status still
			// reads Valid.
			returnStatus.Clear();
			
			// Each line runs only if all earlier checks passed, so the first failure is the status
			// returned. The order decides which error a user sees, and the duplicate lookup runs
			// last so it hits the database only after every field check passes.
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateNtUserName(NtUserName);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateLastName(LastName);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateFirstName(FirstName);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateMiddleName(MiddleName);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidatePrimaryInstitution(PrimaryInstitution,appCon);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateNickname(Nickname);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateJobTitleId(JobTitleId, appCon);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidatePositionStartDate(PositionStartDate);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateSex(Sex);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateGrade(Grade);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateEMailAddress(EMailAddress);
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = ValidateDefaultInstitutionId(DefaultInstitutionId, appCon);
			// The record's own ID goes to the stored procedure as @UserId together with the name.
			if (returnStatus.Status == ReturnStatusIndicator.Valid) returnStatus = CheckForDuplicates(ID,NtUserName);
				
			return returnStatus;
		}
		#endregion
		#region User ValidateRelations
		/// <summary>
		/// Performs no checks and always returns a Valid status tagged with the class name "User".
		/// </summary>
		public ReturnStatus ValidateRelations()
		{
			ReturnStatus tempReturn = new ReturnStatus();
			tempReturn.ClassName = "User";
			tempReturn.Status = ReturnStatusIndicator.Valid;
			return tempReturn;
		}
		#endregion
		
		
		#region User Validate Properties
		/// <summary>
		/// Wrappers like this one return the base-class result unchanged, so they exist only for
		/// callers who go through User.
		/// </summary>
		public static ReturnStatus ValidateNtUserName(String value)
		{
			ReturnStatus tempReturn = UserBase.ValidateNtUserName(value);
			
			//return status
			return tempReturn;
		}
		/// <summary>
		/// The comma rule applies only after the base check passes. For example, "Smith, Jr"
		/// becomes Invalid even if the base accepts it.
		/// </summary>
		public static ReturnStatus ValidateLastName(String value)
		{
			ReturnStatus tempReturn = UserBase.ValidateLastName(value);
			
			if (tempReturn.Status == ReturnStatusIndicator.Valid && value.IndexOf(",") > -1) 
			{
				tempReturn.Status = ReturnStatusIndicator.Invalid;
				tempReturn.ErrorText = "'LastName' contains a comma ',' and is not allowed.";
			}
			//return status
			return tempReturn;
		}
		/// <summary>
		/// Uses the same extra comma rule as LastName, applied only after the base check passes.
		/// </summary>
		public static ReturnStatus ValidateFirstName(String value)
		{
			ReturnStatus tempReturn = UserBase.ValidateFirstName(value);
			
			if (tempReturn.Status == ReturnStatusIndicator.Valid && value.IndexOf(",") > -1) 
			{
				tempReturn.Status = ReturnStatusIndicator.Invalid;
				tempReturn.ErrorText = "'FirstName' contains a comma ',' and is not allowed.";
			}
			
			//return status
			return tempReturn;
		}
		public static ReturnStatus ValidateMiddleName(String value)
		{
			ReturnStatus tempReturn = UserBase.ValidateMiddleName(value);
			
			//return status
			return tempReturn;
		}
		public static ReturnStatus ValidatePrimaryInstitution(int value, ApplicationConnection appCon)
		{
			ReturnStatus tempReturn = Vtk.DataClasses.UserBase.ValidatePrimaryInstitution(value, appCon);
			
			//return status
			return tempReturn;
		}
		public static ReturnStatus ValidateNickname(String value)
		{
			ReturnStatus tempReturn = UserBase.ValidateNickname(value);
			
			//return status
			return tempReturn;
		}
		public static ReturnStatus ValidateJobTitleId(int value, ApplicationConnection appCon)
		{
			ReturnStatus tempReturn = Vtk.DataClasses.UserBase.ValidateJobTitleId(value, appCon);
			
			//return status
			return tempReturn;
		}
		public static ReturnStatus ValidatePositionStartDate(DateTime value)
		{
			ReturnStatus tempReturn = UserBase.ValidatePositionStartDate(value);
			
			//return status
			return tempReturn;
		}
		public static ReturnStatus ValidateSex(String value)
		{
			ReturnStatus tempReturn = UserBase.ValidateSex(value);
			
			//return status
			return tempReturn;
		}
		public static ReturnStatus ValidateGrade(String value)
		{
			ReturnStatus tempReturn = UserBase.ValidateGrade(value);
			
			//return status
			return tempReturn;
		}
		/// <summary>
		/// Adds an '@' position rule on top of the base result, applied only when the base check
		/// passes.
		/// </summary>
		public static ReturnStatus ValidateEMailAddress(String value)
		{
			ReturnStatus tempReturn = UserBase.ValidateEMailAddress(value);

			if (tempReturn.Status == ReturnStatusIndicator.Valid) 
			{
				// An empty string passes. "a@b" has '@' at index 1 and passes, "@b" has it at
				// index 0 and fails, and "ab" returns -1 and fails. Only the position of '@' is
				// checked, not what follows it.
				if (value.Length > 0 && value.IndexOf("@") < 1)
				{
					tempReturn.Status = ReturnStatusIndicator.Invalid;
					tempReturn.ErrorText = "'EMailAddress' must contain an '@' after the first character."; 
				}
			}
				
			//return status
			return tempReturn;
		}
		public static ReturnStatus ValidateDefaultInstitutionId(int value, ApplicationConnection appCon)
		{
			ReturnStatus tempReturn = Vtk.DataClasses.UserBase.ValidateDefaultInstitutionId(value, appCon);
			
			//return status
			return tempReturn;
		}
		#endregion
		#region User CheckForDuplicates

		/// <summary>
		/// Checks for duplicates.
		/// </summary>
		/// <returns>The for duplicates.</returns>
		/// <param name="ID">Identifier.</param>
		/// <param name="NtUserName">Nt user name.</param>
		private static ReturnStatus CheckForDuplicates(int ID, string NtUserName)
		{
      // Builds its own connection from the static connection string instead of an
      // ApplicationConnection, because this static method has no instance connection.
      SqlConnection sqlcon = new SqlConnection(ApplicationConnection.GetConnectionString());
      SqlCommand cmd = new SqlCommand("VtkNtUserNameExistsQuery", sqlcon);
      cmd.CommandType = CommandType.StoredProcedure;
      // --
      SqlParameter parameter = cmd.Parameters.Add("@NtUserName", SqlDbType.VarChar, 40);
      parameter.Direction = ParameterDirection.Input;
      parameter.Value = NtUserName;
      // --
      parameter = cmd.Parameters.Add("@UserId", SqlDbType.Int);
      parameter.Direction = ParameterDirection.Input;
      parameter.Value = ID;
      // --
      parameter = cmd.Parameters.Add("@IsNtUserNameExisting", SqlDbType.Bit);
      parameter.Direction = ParameterDirection.Output;
      // --
      parameter = cmd.Parameters.Add("RETURN_STATUS", SqlDbType.Int);
      parameter.Direction = ParameterDirection.ReturnValue;
      sqlcon.Open();
      cmd.ExecuteNonQuery();
      // Both values are read before the connection closes. A nonzero return value converts to
      // true, for example 1 gives true and 0 gives false.
      bool IsNtUserNameExisting = Convert.ToBoolean(cmd.Parameters["@IsNtUserNameExisting"].Value);
      bool RETURN_STATUS = Convert.ToBoolean(cmd.Parameters["RETURN_STATUS"].Value);
      sqlcon.Close();

      ReturnStatus returnStatus = new ReturnStatus();
      returnStatus.ClassName = "Organization";

      // set return status
      if (RETURN_STATUS)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        returnStatus.ErrorText = "An error accured while checking for duplicates in the User table.";
      }
      else if (IsNtUserNameExisting)
      {
        returnStatus.Status = ReturnStatusIndicator.Invalid;
        // PropertyName lets callers attach the message to the NtUserName field.
        returnStatus.PropertyName = "NtUserName";
        returnStatus.ErrorText = "'NtUserName'(" + NtUserName + ")  already exists, please enter another value.";
      }
      // If neither branch ran, the status is returned as newly constructed, with only ClassName
      // set.
      return returnStatus;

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
			// The aliases fix the column names callers read. DefaultInstitutionFK comes out as
			// DefaultInstitutionId, and rows are sorted by FullNameForReports.
			string strSQL = "Select id ID, LastName LastName, FirstName FirstName, MiddleName MiddleName, "
				+ "FullNameForReports FullNameForReports, LowercaseNameForDisplay LowercaseNameForDisplay, "
				+ "UppercaseNameForDisplay UppercaseNameForDisplay, NtUserName NtUserName, EMailAddress EMailAddress, DefaultInstitutionFK DefaultInstitutionId "
				+ " FROM " + UserMsSqlSrv.tableName
				+ " ORDER BY FullNameForReports";

			// The result table is named "UserList", which callers use to find it in the DataSet.
			return ApplicationConnection.ExecuteQuery(strSQL, "UserList");
		}

		/// <summary>
		/// Gets the quick list in DR format
		/// </summary>
		/// <returns>The quick list.</returns>
		public static NameObjectCollection GetQuickDRList()
		{
      // Returns only the id and report name through ExecuteReader as a NameObjectCollection
      // instead of a DataSet.
      SqlCommand sqlCmd = new SqlCommand();
      String strSQL = "Select id ID, FullNameForReports FullNameForReports "
        + " FROM " + UserMsSqlSrv.tableName
				+ " ORDER BY FullNameForReports";
      sqlCmd.CommandText = strSQL;
      sqlCmd.CommandType = CommandType.Text;
      return ApplicationConnection.ExecuteReader(sqlCmd);
		}

    /// <summary>
    /// Gets the User Info for the specified user.
    /// </summary>
    /// <param name="ntUser">Nt User.</param>
    /// <returns>The User Info.</returns>
    public static DataSet GetUserInfoByNTUserName(string ntUser)
    {
      // A null name becomes an empty string before PrepareString. FullNameForReports is not
      // selected but still sets the sort order.
      string strSQL = "Select id ID, LastName LastName, FirstName FirstName, MiddleName MiddleName, "
              + "LowercaseNameForDisplay LowercaseNameForDisplay, "
              + "UppercaseNameForDisplay UppercaseNameForDisplay, NtUserName NtUserName, EMailAddress EMailAddress, DefaultInstitutionFK DefaultInstitutionId "
              + " FROM " + UserMsSqlSrv.tableName + " WHERE NtUserName = '" + MsSqlTools.PrepareString(ntUser ?? String.Empty) + "'" + "  ORDER BY FullNameForReports";

      // Uses the same "UserList" table name as GetQuickList, but this one has fewer columns.
      return ApplicationConnection.ExecuteQuery(strSQL, "UserList");
    }

		/// <summary>
		/// Gets the quick list by institution identifier.
		/// </summary>
		/// <returns>The quick list by institution identifier.</returns>
		/// <param name="InstitutionId">Institution identifier.</param>
		public static DataSet GetQuickListByInstitutionId(int InstitutionId)
		{
			// Runs the stored procedure as a text command with the id added after it. For example,
			// 42 gives "VtkUsersNameQuery 42".
			string strSQL = "VtkUsersNameQuery " + InstitutionId;
			return ApplicationConnection.ExecuteQuery(strSQL, "UserList");
		}
		#endregion
		/// <summary>
		/// Lets code in the same assembly overwrite the inherited version field directly.
		/// </summary>
		internal void SetVersion(int version)
		{
			this.version = version;
		}
	}
}
