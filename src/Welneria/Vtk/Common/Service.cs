/*
 * Validates and queries service records, each carrying a name, subdivision, code, abbreviation,
 * scope and optional station. Validate runs a fixed chain of checks and returns the first failure.
 * The chain starts with an in-process code-uniqueness query, then field rules that mostly defer to
 * ServiceBase, then a stored-procedure duplicate check. Static methods build SQL text to return
 * DataSets of service rows for pick lists, filtered by scope, station or game type. Scope and
 * StationId drive both code validation and duplicate scoping, so they must be set before Validate
 * is called.
 */
namespace Welneria.Vtk.Common
{
	using System;
	using System.Data;
	using System.Text.RegularExpressions;
	using System.Data.SqlClient;
	using System.ComponentModel;
	using Welneria.Vtk.Kernel.Common;
	using Welneria.Vtk.DataClasses;

	public class Service : ServiceBase
	{
		public Service (int id, ApplicationConnection appCon) : base (id, appCon)
		{
		}

		/// <summary>
		/// Private constructor; within this class it is reached only through AddRecord, so callers
		/// get a new record by that factory rather than by constructing it directly.
		/// </summary>
		private Service (ApplicationConnection appCon) : base (appCon)
		{
		}

		public static Service AddRecord (ApplicationConnection appCon)
		{
			// FillDataNew runs on the fresh instance before it is returned, so the caller never
			// sees the object before that setup has happened.
			Service returnObj = new Service (appCon);
			returnObj.FillDataNew ();
			return returnObj;
		}

		#region "Validation Methods"
		/// <summary>
		/// Performs all validation on the object data necessary to determine if it can be safely persisted.
		/// </summary>
		/// <returns>ReturnStatus instance</returns>
		/// <remarks>Derived classes are expected to override this and add any additional rules.</remarks>
		public override ReturnStatus Validate ()
		{
			// Resets the shared returnStatus member so a previous run's failure does not block
			// this one; each later step runs only while the status is still Success, so the first
			// failing check is the one reported.
			returnStatus.Clear ();

			// check relations first
			if (returnStatus.Status==ReturnStatusIndicator.Success)
				returnStatus = this.ValidateRelations ();

			// check new data (form)
			if (returnStatus.Status == ReturnStatusIndicator.Success)
				returnStatus = ValidateScope (this.Scope);


			// check new data (form)
			if (returnStatus.Status==ReturnStatusIndicator.Success)
				returnStatus = ValidateStationId (this.StationId, this.appCon);

			// check new data (form)
			if (returnStatus.Status==ReturnStatusIndicator.Success)
				returnStatus = ValidateCode (this.Code, this.Scope, StationId);

			// check new data (form)
			if (returnStatus.Status==ReturnStatusIndicator.Success)
				returnStatus = ValidateServiceName (this.ServiceName);

			// check new data (form)
			if (returnStatus.Status==ReturnStatusIndicator.Success)
				returnStatus = ValidateSubdivision(this.Subdivision);

			// check new data (form)
			if (returnStatus.Status==ReturnStatusIndicator.Success)
				returnStatus = ValidateAbbreviation(this.Abbreviation);

			// check for duplicates
			if (returnStatus.Status == ReturnStatusIndicator.Success)
				returnStatus = CheckForDuplicates(this.ID, this.ServiceName, this.Subdivision, this.Code, this.Abbreviation, this.Scope, this.StationId);

			return returnStatus;
		}

		/// <summary>
		/// Wraps IsUniqueCode in a ReturnStatus; it runs a database query, so calling it costs a
		/// round trip even when the field rules would fail later.
		/// </summary>
		public ReturnStatus ValidateRelations()
		{
			ReturnStatus status = new ReturnStatus();
			if(!IsUniqueCode(this))
			{
				status.Status=ReturnStatusIndicator.Failure;
				status.ErrorText = "Service codes must be unique.";
				return status;
			}
			return status;
		}


		/// <summary>
		/// Scope is checked before the code in Validate because ValidateCode picks its code pattern
		/// from the scope value.
		/// </summary>
		public static ReturnStatus ValidateScope (string value)
		{
			//First call base class method
			ReturnStatus returnStatus = ServiceBase.ValidateScope (value);

			//Check for basic dataclass violations first
			if (returnStatus.Status == ReturnStatusIndicator.Failure)
			{ return returnStatus;}

			//Check for specific to this dataclass violations
			if (!Regex.IsMatch (value, @"\b[L|N]\b"))
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "Scope can be either 'N'ational or 'L'ocal. " +
					"The value entered is not valid. " +
					"(Scope: " + value + ")";
				return returnStatus;
			}

			return returnStatus;
		}  // end of Validate (ScopeElement)


		/// <summary>
		/// Only delegates to ServiceBase, giving Validate a member of this class to call for every
		/// field; the same holds for the name, subdivision and abbreviation validators below.
		/// </summary>
		public static ReturnStatus ValidateStationId (int value, ApplicationConnection appCon)
		{
			//First call base class method
			ReturnStatus returnStatus = ServiceBase.ValidateStationId (value, appCon);
			return returnStatus;
		}  // end of Validate (StationIdElement)


		/// <summary>
		/// Runs the base code rules first, then adds scope-specific rules; a scope other than "L"
		/// or "N" gets only the base check.
		/// </summary>
		public static ReturnStatus ValidateCode (string value, string Scope, int StationId)
		{
			//First call base class method
			ReturnStatus returnStatus = ServiceBase.ValidateCode (value);

			//Check for basic dataclass violations first
			if (returnStatus.Status == ReturnStatusIndicator.Failure)
			{ return returnStatus;}

			//Check for specific to this dataclass violations
			if (Scope == "L")
			{
				// A local code needs a positive station id; 0 or a negative value fails before the
				// code pattern is even tested.
				if (StationId <= 0) 
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.ErrorText = "Local codes must be associated with a station. No station was entered.";
					return returnStatus;
				}

				// Local codes are 8 followed by two digits and an optional uppercase letter: Scope
				// "L", StationId 5, "812A" passes, "712" fails and "812a" fails.
				if (!Regex.IsMatch (value,@"^[8][0-9]{2}[A-Z]?$"))
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.ErrorText = "Local service codes must be between 800-899 and/or " +
						"an UPPERCASE alpha character. " +
						"The code entered is not valid. " +
						"(Code: " + value + ")";
					return returnStatus;
				}  // endif - numeral only regex

			} // endif - is a local code


			if (Scope == "N")
			{
				// National records may not name a station; any positive StationId fails here, so
				// StationId 0 is what a national record must carry.
				if (StationId > 0) 
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.ErrorText = "Service entries must be have " +
					      "a scope of 'L' (Local) in order to specify a station.";
					return returnStatus;
				}

				// National codes start with 1 to 7, so "123B" passes with Scope "N" while "812"
				// and "023" fail; the 8xx range is left to local codes.
				if (!Regex.IsMatch (value,@"^[1-7][0-9]{2}[A-Z]?$"))
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.ErrorText = "Service codes must contain three numeric characters " +
						"and/or one UPPERCASE character (i.e. ###U). " +
						"The code entered is not valid. " +
						"(Code: " + value + ")";
					return returnStatus;
				}  // endif - numeral only regex

			} // endif - is a national code

			return returnStatus;
		}  // end of Validate (CodeElement)

		public static ReturnStatus ValidateServiceName (string value)
		{
			//First call base class method
			ReturnStatus returnStatus = ServiceBase.ValidateServiceName (value);
			return returnStatus;
		}

		public static ReturnStatus ValidateSubdivision (string value)
		{
			//First call base class method
			ReturnStatus returnStatus = ServiceBase.ValidateSubdivision (value);
			return returnStatus;
		}

		public static ReturnStatus ValidateAbbreviation (string value)
		{
			//First call base class method
			ReturnStatus returnStatus = ServiceBase.ValidateAbbreviation (value);
			return returnStatus;
		}
		#endregion

		#region "Static Validation Methods"
		/// <summary>
		/// Asks the VtkServiceExistsQuery stored procedure whether the name, code or abbreviation
		/// already exist, reporting each through a bit output parameter plus a return value. The
		/// first call is always made with scope "N"; only when it finds nothing and Scope is "L" is
		/// a second call made with scope "L", which replaces the status built from the first call.
		/// </summary>
		private static ReturnStatus CheckForDuplicates (int ServiceId, string ServiceName, string Subdivision, string Code,
			string Abbreviation, string Scope, int StationFK)
		{
			SqlConnection sqlConn = new SqlConnection(ApplicationConnection.GetConnectionString());
			System.Data.SqlClient.SqlCommand sqlCmd = new System.Data.SqlClient.SqlCommand("VtkServiceExistsQuery", sqlConn);
			sqlCmd.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parameter;

			//IN: @ServiceId
			parameter = sqlCmd.Parameters.Add("@ServiceId", System.Data.SqlDbType.Int);
			parameter.Direction = ParameterDirection.Input;
			parameter.Value = ServiceId;

			//IN: @ServiceName
			parameter = sqlCmd.Parameters.Add("@ServiceName", System.Data.SqlDbType.NVarChar,35);
			parameter.Direction = ParameterDirection.Input;
			parameter.Value = ServiceName;

			//IN: @Subdivision
			parameter = sqlCmd.Parameters.Add("@Subdivision", System.Data.SqlDbType.NVarChar,30);
			parameter.Direction = ParameterDirection.Input;
			parameter.Value = Subdivision;

			//IN: @Code
			parameter = sqlCmd.Parameters.Add("@Code", System.Data.SqlDbType.NVarChar,4);
			parameter.Direction = ParameterDirection.Input;
			parameter.Value = Code;

			//IN: @Abbreviation
			parameter = sqlCmd.Parameters.Add("@Abbreviation", System.Data.SqlDbType.NVarChar,7);
			parameter.Direction = ParameterDirection.Input;
			parameter.Value = Abbreviation;

			//IN: @Scope
			parameter = sqlCmd.Parameters.Add("@Scope", System.Data.SqlDbType.NVarChar,1);
			parameter.Direction = ParameterDirection.Input;
			// The scope parameter is fixed to "N" for this first pass regardless of the Scope
			// argument, which is used only to choose the message text below.
			parameter.Value = "N";

			//IN: @StationFK
			parameter = sqlCmd.Parameters.Add("@StationFK", System.Data.SqlDbType.Int);
			parameter.Direction = ParameterDirection.Input;
			parameter.Value = StationFK;

			//OUT: Full Name Duplicate Validation
			parameter = sqlCmd.Parameters.Add("@IsFullNameExisting", System.Data.SqlDbType.Bit);
			parameter.Direction = ParameterDirection.Output;

			//OUT: Code Duplicate Validation
			parameter = sqlCmd.Parameters.Add("@IsCodeExisting", System.Data.SqlDbType.Bit);
			parameter.Direction = ParameterDirection.Output;

			//OUT: Abbreviation Duplicate Validation
			parameter = sqlCmd.Parameters.Add("@IsAbbreviationExisting", System.Data.SqlDbType.Bit);
			parameter.Direction = ParameterDirection.Output;

			// RETURN_STATUS - Database error validation
			parameter = sqlCmd.Parameters.Add("RETURN_STATUS", System.Data.SqlDbType.Int);
			parameter.Direction = ParameterDirection.ReturnValue;

			sqlConn.Open();
			sqlCmd.ExecuteNonQuery();

			//Convert the return values to usable bool variables
			bool IsFullNameDuplicate = Convert.ToBoolean(sqlCmd.Parameters["@IsFullNameExisting"].Value);
			bool IsAbbreviationDuplicate = Convert.ToBoolean(sqlCmd.Parameters["@IsAbbreviationExisting"].Value);
			bool IsCodeDuplicate = Convert.ToBoolean(sqlCmd.Parameters["@IsCodeExisting"].Value);
			// Convert.ToBoolean maps the integer return value to true for any nonzero number, so 0
			// is the only value taken as no error.
			bool sqlCmdDBERR = Convert.ToBoolean(sqlCmd.Parameters["RETURN_STATUS"].Value);

			//Close the connection
			sqlConn.Close();

			//Set up the return status result
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Service";
			// Only one problem is reported, with a fixed precedence: database error, then name,
			// then code, then abbreviation, so a record duplicating both name and code reports
			// only the name.
			if( sqlCmdDBERR == true )
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "An error accured while checking for duplicates in the Organization table.";
			}
			else if( IsFullNameDuplicate == true )
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.PropertyName = "ServiceName";
				// The same name duplicate gets different wording for a local record, because
				// reaching this branch in the first pass means the clash is with a national entry.
				if (Scope=="N")
					returnStatus.ErrorText = "'ServiceName'(" + ServiceName + ")  already exists Nationally, please enter another value.";
				else
					returnStatus.ErrorText = "Local Sites can't duplicate an 'ServiceName'(" + ServiceName + ")  which already exists Nationally, please enter another value.";
			}
			else if( IsCodeDuplicate == true )
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.PropertyName = "Code";
				// For a scope other than "N" or "L" the status is Failure but no error text is set
				// in this branch.
				if (Scope=="N")
					returnStatus.ErrorText = "'Code'(" + Code + ")  already exists, please enter another value.";
				else if (Scope=="L")
					returnStatus.ErrorText = "'Code' (" + Code + ")  already exists in your Local Service Codes, please enter another value.";
			}
			else if( IsAbbreviationDuplicate == true )
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.PropertyName = "Abbreviation";
				if (Scope=="N")
					returnStatus.ErrorText = "'Abbreviation'(" + Abbreviation + ")  already exists, please enter another value.";
				else
					returnStatus.ErrorText = "Local Sites can't duplicate an 'Abbreviation'(" + Abbreviation + ")  which already exists Nationally, please enter another value.";
			}

			//If no duplicates were found at National level search the local level
			if (returnStatus.Status==ReturnStatusIndicator.Success && Scope=="L")
			{
				sqlConn = new SqlConnection(ApplicationConnection.GetConnectionString());
				sqlCmd = new System.Data.SqlClient.SqlCommand("VtkServiceExistsQuery", sqlConn);
				sqlCmd.CommandType = System.Data.CommandType.StoredProcedure;
				//IN: @ServiceId
				parameter = sqlCmd.Parameters.Add("@ServiceId", System.Data.SqlDbType.Int);
				parameter.Direction = ParameterDirection.Input;
				parameter.Value = ServiceId;

				//IN: @ServiceName
				parameter = sqlCmd.Parameters.Add("@ServiceName", System.Data.SqlDbType.NVarChar,35);
				parameter.Direction = ParameterDirection.Input;
				parameter.Value = ServiceName;

				//IN: @Subdivision
				parameter = sqlCmd.Parameters.Add("@Subdivision", System.Data.SqlDbType.NVarChar,30);
				parameter.Direction = ParameterDirection.Input;
				parameter.Value = Subdivision;

				//IN: @Code
				parameter = sqlCmd.Parameters.Add("@Code", System.Data.SqlDbType.NVarChar,4);
				parameter.Direction = ParameterDirection.Input;
				parameter.Value = Code;

				//IN: @Abbreviation
				parameter = sqlCmd.Parameters.Add("@Abbreviation", System.Data.SqlDbType.NVarChar,7);
				parameter.Direction = ParameterDirection.Input;
				parameter.Value = Abbreviation;

				//IN: @Scope
				parameter = sqlCmd.Parameters.Add("@Scope", System.Data.SqlDbType.NVarChar,1);
				parameter.Direction = ParameterDirection.Input;
				// Same parameters as the first call except scope "L", so the procedure is asked
				// about local entries this time.
				parameter.Value = "L";

				//IN: @StationFK
				parameter = sqlCmd.Parameters.Add("@StationFK", System.Data.SqlDbType.Int);
				parameter.Direction = ParameterDirection.Input;
				parameter.Value = StationFK;

				//OUT: Full Name Duplicate Validation
				parameter = sqlCmd.Parameters.Add("@IsFullNameExisting", System.Data.SqlDbType.Bit);
				parameter.Direction = ParameterDirection.Output;

				//OUT: Code Duplicate Validation
				parameter = sqlCmd.Parameters.Add("@IsCodeExisting", System.Data.SqlDbType.Bit);
				parameter.Direction = ParameterDirection.Output;

				//OUT: Abbreviation Duplicate Validation
				parameter = sqlCmd.Parameters.Add("@IsAbbreviationExisting", System.Data.SqlDbType.Bit);
				parameter.Direction = ParameterDirection.Output;

				// RETURN_STATUS - Database error validation
				parameter = sqlCmd.Parameters.Add("RETURN_STATUS", System.Data.SqlDbType.Int);
				parameter.Direction = ParameterDirection.ReturnValue;

				sqlConn.Open();
				sqlCmd.ExecuteNonQuery();

				//Convert the return values to usable bool variables
				IsFullNameDuplicate = Convert.ToBoolean(sqlCmd.Parameters["@IsFullNameExisting"].Value);
				IsAbbreviationDuplicate = Convert.ToBoolean(sqlCmd.Parameters["@IsAbbreviationExisting"].Value);
				IsCodeDuplicate = Convert.ToBoolean(sqlCmd.Parameters["@IsCodeExisting"].Value);
				sqlCmdDBERR = Convert.ToBoolean(sqlCmd.Parameters["RETURN_STATUS"].Value);

				//Close the connection
				sqlConn.Close();

				//Set up the return status result
				returnStatus = new ReturnStatus();
				returnStatus.ClassName = "Service";
				if( sqlCmdDBERR == true )
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.ErrorText = "An error accured while checking for duplicates in the Organization table.";
				}
				else if( IsFullNameDuplicate == true )
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.PropertyName = "ServiceName";
					returnStatus.ErrorText = "'ServiceName'(" + ServiceName + ")  already exists, please enter another value.";
				}
				else if( IsCodeDuplicate == true )
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.PropertyName = "Code";
					returnStatus.ErrorText = "'Code'(" + Code + ")  already exists, please enter another value.";
				}
				else if( IsAbbreviationDuplicate == true )
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.PropertyName = "Abbreviation";
					returnStatus.ErrorText = "'Abbreviation'(" + Abbreviation + ")  already exists, please enter another value.";
				}
			}

			//Return the overall status
			return returnStatus;
		}

		/// <summary>
		/// Lists national services plus the local ones of the given station, sorted by name,
		/// leaving out any code that starts with 6. The DisplayName column is built in SQL: name
		/// "Cardiology", subdivision "Clinic", code "310" gives "Cardiology -  Clinic (310)", while
		/// an empty or NULL subdivision gives "Cardiology (310)", since Len of NULL is not greater
		/// than 0.
		/// </summary>
		public static DataSet GetSiteQuickListByName(int StationId)
		{
			string strQuery = "Select id ID, ServiceName ServiceName, Code Code, " +
				"Case When Len(Subdivision) > 0 THEN ServiceName + ' -  ' + Subdivision + ' (' + Code + ')'" +
				"ELSE ServiceName + ' (' + Code + ')' END  AS DisplayName, Abbreviation Abbreviation, Subdivision Subdivision, " +
				"Scope Scope, StationFK StationId FROM " +
				ServiceMsSqlSrv.tableName + " WHERE ((Scope = 'N') OR " +
				"(StationFK = '" + StationId.ToString() + "')) AND (Code NOT LIKE '6%') " +
				"ORDER BY ServiceName ";

			return	ApplicationConnection.ExecuteQuery(strQuery, "ServiceList");
		}  // End of GetSiteQuickListByName

		/// <summary>
		/// Same columns and station filter as the by-name list, but sorted by code and without the
		/// exclusion of codes starting with 6.
		/// </summary>
		public static DataSet GetSiteQuickListByCode(int StationId)
		{
			string strQuery = "Select id ID, ServiceName ServiceName, Code Code, " +
				"Case When Len(Subdivision) > 0 THEN ServiceName + ' -  ' + Subdivision + ' (' + Code + ')'" +
				"ELSE ServiceName + ' (' + Code + ')' END  AS DisplayName, Abbreviation Abbreviation, Subdivision Subdivision, " +
				"Scope Scope, StationFK StationId FROM " +
				ServiceMsSqlSrv.tableName + " WHERE (Scope = 'N') OR " +
				"(StationFK = '" + StationId.ToString() + "') " +
				"ORDER BY Code ";

			return	ApplicationConnection.ExecuteQuery(strQuery, "ServiceList");
		}  // End of GetSiteQuickListByCode

		/// <summary>
		/// National entries only, sorted by code; no station filter applies.
		/// </summary>
		public static DataSet GetNationalQuickListByCode()
		{
			string strQuery = "Select id ID, ServiceName ServiceName, Code Code, " +
				"Case When Len(Subdivision) > 0 THEN ServiceName + ' -  ' + Subdivision + ' (' + Code + ')'" +
				"ELSE ServiceName + ' (' + Code + ')' END  AS DisplayName, Abbreviation Abbreviation, Subdivision Subdivision, " +
				"Scope Scope, StationFK StationId FROM " +
				ServiceMsSqlSrv.tableName + " WHERE (Scope = 'N') " +
				"ORDER BY Code ";

			return	ApplicationConnection.ExecuteQuery(strQuery, "ServiceList");
		}  // End of GetNationalQuickList

		/// <summary>
		/// Returns every row of the table, national and local for all stations, sorted by name.
		/// </summary>
		public static DataSet GetQuickList()
		{
			string strQuery = "Select id ID, ServiceName ServiceName, Code Code, " +
				"Case When Len(Subdivision) > 0 THEN ServiceName + ' -  ' + Subdivision + ' (' + Code + ')'" +
				"ELSE ServiceName + ' (' + Code + ')' END  AS DisplayName, Abbreviation Abbreviation, Subdivision Subdivision, " +
				"Scope Scope, StationFK StationId FROM " +
				ServiceMsSqlSrv.tableName + " ORDER BY ServiceName ";

			return	ApplicationConnection.ExecuteQuery(strQuery, "ServiceList");
		}  // End of GetQuickList


		/// <summary>
		/// Convenience overload that passes "%" as the game type code to the stored procedure
		/// below.
		/// </summary>
		public static System.Data.DataSet GetQuickListForGames ()
		{
			return GetQuickListForGames ("%");
		}


		public static System.Data.DataSet GetQuickListForGames (string GameTypeCode)
		{
			// Each single quote is doubled so the value stays inside the quoted literal passed to
			// spS_GamesServiceCodes; a null code is sent as an empty string.
			string safeGameTypeCode = GameTypeCode == null ? string.Empty : GameTypeCode.Replace("'", "''");
            return ApplicationConnection.ExecuteQuery("spS_GamesServiceCodes '" + safeGameTypeCode + "'", "GamesServiceCodes");
		}
		#endregion
		/// <summary>
		/// Internal setter for the version value held by the base class, for callers in the same
		/// assembly.
		/// </summary>
		internal void SetVersion(int version)
		{
			this.version=version;
		}

		#region "Private Methods"
		/// <summary>
		/// Ensures duplicate Service Codes are not allowed by checking
		/// that the count of codes in use by records other than itself is 0.
		/// </summary>
		private static bool IsUniqueCode(Service srvObj)
		{

			string sql;

			// If the record is Local, check only for duplicate for that Station Id
			if(srvObj.scope=="L" && srvObj.stationId>0)
			{
				sql="SELECT Count(*) FROM "
					+ServiceMsSqlSrv.tableName
					+ " WHERE (Id <> '" + srvObj.ID.ToString() + "') AND (Code = @Code"
					+ ") AND (StationFK = '" + srvObj.stationId.ToString() + "') ";

			}
			else
			{
				sql="SELECT Count(*) FROM "
					+ServiceMsSqlSrv.tableName
					+" WHERE (Id <> '" + srvObj.ID.ToString() + "') AND (Code = @Code"
					+ ")";
			}

			// Uses the connection string of the record's own AppCon, whereas CheckForDuplicates
			// uses the static ApplicationConnection.GetConnectionString.
			SqlConnection sqlConn = new SqlConnection (srvObj.AppCon.ConnectString);
			SqlCommand sqlComm = new SqlCommand (sql,sqlConn);
			// The code goes in as a parameter and a null code is sent as an empty string, so the
			// comparison then counts rows whose code is empty.
			sqlComm.Parameters.Add("@Code", System.Data.SqlDbType.NVarChar).Value = srvObj.Code == null ? string.Empty : srvObj.Code;
			sqlComm.Connection.Open();
			// Count(*) comes back as an int, so the cast holds; the command and connection are
			// then closed and disposed before the count is compared with 0.
			int result = (int)sqlComm.ExecuteScalar();
			sqlComm.Connection.Close();
			sqlComm.Dispose();
			sqlConn.Dispose();

			// If the code is not in use by anyone else, result should be 0
			return result==0;	
		}
		#endregion
	}
}
