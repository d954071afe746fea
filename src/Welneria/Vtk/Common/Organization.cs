/*
 * Extends OrganizationBase with a validation chain, a duplicate check against the database, and
 * list queries. Validate runs field checks in a fixed order and stops at the first failure. It
 * ends with CheckForDuplicates, which calls a stored procedure once against national records and,
 * for local scope, a second time with the record's own scope. ValidateRelations and the
 * scope-aware ValidateCode enforce the code ranges: national codes 100–899, and local codes
 * 900–999 tied to a station. The quick-list methods build SQL text and return a DataSet whose
 * table is named by the second argument to ExecuteQuery.
 */
namespace Welneria.Vtk.Common
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text.RegularExpressions;
	using Welneria.Vtk.Kernel.Common;
	using Welneria.Vtk.DataClasses;

	public class Organization : OrganizationBase
	{
		public Organization(int id, ApplicationConnection appCon):base (id, appCon)
		{
		}

		/// <summary>
		/// Private so that new, unsaved instances are made only through AddRecord.
		/// </summary>
		private Organization(ApplicationConnection appCon):base (appCon)
		{
		}

		/// <summary>
		/// Builds a record with no id and runs FillDataNew on it before returning it, so callers
		/// get an instance ready for property assignment and Validate.
		/// </summary>
		public static Organization AddRecord(ApplicationConnection appCon)
		{
			Organization item = new Organization(appCon);
			item.FillDataNew();
			return item;
		}

		public override ReturnStatus Validate()
		{
			// Reset before the chain because each step runs only while the status reads Success,
			// so a failure left from an earlier call would block every check below.
			returnStatus.Clear();
            // These names resolve to the statics of this class, so checks added in those wrappers
            // (as ValidateScope does) apply here; the first failure is returned and later steps
            // are skipped.
            if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateCode(this.Code);
            if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateOrganizationName(this.OrganizationName);
			if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateAbbreviation(this.Abbreviation);
            if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateIsInactive(this.IsInactive);
			if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateScope(this.Scope);
			if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateStationId(this.StationId, this.appCon);
			if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateIsOnNationalAdvisoryCommittee(this.IsOnNationalAdvisoryCommittee);
            if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateIsNACExecutiveMember(this.IsNACExecutiveMember);
            if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateNACMembershipStatusId(this.NACMembershipStatusId, this.appCon);
            if (returnStatus.Status == ReturnStatusIndicator.Success) returnStatus = ValidateAnnualJointReviewMonth(this.AnnualJointReviewMonth);
            // Runs last so the database is queried only once every field check has passed; the
            // record's own ID is sent along with the fields.
            if (returnStatus.Status == ReturnStatusIndicator.Success)
                returnStatus = CheckForDuplicates(this.OrganizationName, this.Code, this.Abbreviation, this.Scope, this.StationId, this.ID);
            return this.returnStatus;
		}

		/// <summary>
		/// Calls VtkOrganizationExistsQuery and turns its three bit outputs and return value into
		/// one ReturnStatus, reporting only the first hit in the order: procedure error, name,
		/// code, abbreviation. The first pass always sends Scope "N". A record with Scope "L" that
		/// passes it is checked a second time with its real scope, and that second result replaces
		/// the first.
		/// </summary>
		private static ReturnStatus CheckForDuplicates(string OrganizationName, string Code, string Abbreviation, string Scope, int StationId, int ID)
		{
			SqlConnection conn = new SqlConnection(ApplicationConnection.GetConnectionString());
			SqlCommand cmd = new SqlCommand("VtkOrganizationExistsQuery", conn);
			cmd.CommandType = CommandType.StoredProcedure;

			SqlParameter param = cmd.Parameters.Add("@OrganizationName", SqlDbType.NVarChar, 35);
			param.Direction = ParameterDirection.Input;
			param.Value = OrganizationName;
			
			param = cmd.Parameters.Add("@Code", SqlDbType.NVarChar, 3);
			param.Direction = ParameterDirection.Input;
			param.Value = Code;
			
			param = cmd.Parameters.Add("@Abbreviation", SqlDbType.NVarChar, 6);
			param.Direction = ParameterDirection.Input;
			param.Value = Abbreviation;
			
			param = cmd.Parameters.Add("@Scope", SqlDbType.NVarChar, 1);
			param.Direction = ParameterDirection.Input;
			param.Value = "N";		// This has to be an 'N', we are checking to see if a national organization already exists
			
			param = cmd.Parameters.Add("@StationFK",SqlDbType.Int);
			param.Direction = ParameterDirection.Input;
			param.Value = StationId;
			
			param = cmd.Parameters.Add("@OrganizationId",SqlDbType.Int);
			param.Direction = ParameterDirection.Input;
			param.Value = ID;
			
			param = cmd.Parameters.Add("@IsOrganizationNameExisting", SqlDbType.Bit);
			param.Direction = ParameterDirection.Output;
			
			param = cmd.Parameters.Add("@IsCodeExisting", SqlDbType.Bit);
			param.Direction = ParameterDirection.Output;
			
			param = cmd.Parameters.Add("@IsAbbreviationExisting", SqlDbType.Bit);
			param.Direction = ParameterDirection.Output;
			
			// ToBoolean below turns a return value of 0 into false and any other value into true,
			// so a nonzero return is reported as a failure of the check itself.
			param = cmd.Parameters.Add("RETURN_STATUS", SqlDbType.Int);
			param.Direction = ParameterDirection.ReturnValue;
			
			conn.Open();
			cmd.ExecuteNonQuery();

			// Output parameter values are read only after ExecuteNonQuery has completed.
			bool NameExists = System.Convert.ToBoolean(cmd.Parameters["@IsOrganizationNameExisting"].Value);
			bool AbbreviationExists = System.Convert.ToBoolean(cmd.Parameters["@IsAbbreviationExisting"].Value);
			bool CodeExists = System.Convert.ToBoolean(cmd.Parameters["@IsCodeExisting"].Value);
			bool ret = System.Convert.ToBoolean(cmd.Parameters["RETURN_STATUS"].Value);

			conn.Close();

			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Organization";

			// A nonzero return takes precedence over all three existence flags.
			if (ret == true)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "An error accured while checking for duplicates in the Organization table.";
			}
			else if (NameExists == true)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.PropertyName = "OrganizationName";
				// Same flag, two messages: for a local record a hit here means the name is already
				// held at national level.
				if(Scope == "N")
					returnStatus.ErrorText = "'OrganizationName'(" + OrganizationName + ")  already exists Nationally, please enter another value.";
				else
					returnStatus.ErrorText = "Local Sites can't duplicate an 'OrganizationName'(" + OrganizationName + ")  which already exists Nationally, please enter another value.";	
			}
			else if(CodeExists == true)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.PropertyName = "Code";
				// The "L" message reports a national code hit as an out-of-range local code; for a
				// Scope other than "N" or "L" this branch sets Status and PropertyName but leaves
				// ErrorText unset.
				if(Scope == "N")
					returnStatus.ErrorText = "'Code'(" + Code + ")  already exists, please enter another value.";
				else if(Scope == "L")
					returnStatus.ErrorText = "This code (" + Code + ")  is outside of the acceptable range for Local Organization Codes, please enter another value.";
			}
			else if (AbbreviationExists == true)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.PropertyName = "Abbreviation";
				if(Scope == "N")
					returnStatus.ErrorText = "'Abbreviation'(" + Abbreviation + ")  already exists, please enter another value.";
				else
					returnStatus.ErrorText = "Local Sites can't duplicate an 'Abbreviation'(" + Abbreviation + ")  which already exists Nationally, please enter another value.";	
			}
			
			// if Scope == L, then it also needs to pass the following test
			if (returnStatus.Status == ReturnStatusIndicator.Success && Scope == "L")
			{
				// Same procedure and parameters as the first pass, except that @Scope carries the
				// record's own value instead of "N".
				conn = new SqlConnection(ApplicationConnection.GetConnectionString());
				cmd = new SqlCommand("VtkOrganizationExistsQuery", conn);
				cmd.CommandType = CommandType.StoredProcedure;

				param = cmd.Parameters.Add("@OrganizationName", SqlDbType.NVarChar, 35);
				param.Direction = ParameterDirection.Input;
				param.Value = OrganizationName;
			
				param = cmd.Parameters.Add("@Code", SqlDbType.NVarChar, 3);
				param.Direction = ParameterDirection.Input;
				param.Value = Code;
			
				param = cmd.Parameters.Add("@Abbreviation", SqlDbType.NVarChar, 6);
				param.Direction = ParameterDirection.Input;
				param.Value = Abbreviation;
			
				param = cmd.Parameters.Add("@Scope", SqlDbType.NVarChar, 1);
				param.Direction = ParameterDirection.Input;
				param.Value = Scope;

			
				param = cmd.Parameters.Add("@StationFK",SqlDbType.Int);
				param.Direction = ParameterDirection.Input;
				param.Value = StationId;

				param = cmd.Parameters.Add("@OrganizationId",SqlDbType.Int);
				param.Direction = ParameterDirection.Input;
				param.Value = ID;

				param = cmd.Parameters.Add("@IsOrganizationNameExisting", SqlDbType.Bit);
				param.Direction = ParameterDirection.Output;
			
				param = cmd.Parameters.Add("@IsCodeExisting", SqlDbType.Bit);
				param.Direction = ParameterDirection.Output;
			
				param = cmd.Parameters.Add("@IsAbbreviationExisting", SqlDbType.Bit);
				param.Direction = ParameterDirection.Output;
			
				param = cmd.Parameters.Add("RETURN_STATUS", SqlDbType.Int);
				param.Direction = ParameterDirection.ReturnValue;
			
				conn.Open();
				cmd.ExecuteNonQuery();

				NameExists = System.Convert.ToBoolean(cmd.Parameters["@IsOrganizationNameExisting"].Value);
				AbbreviationExists = System.Convert.ToBoolean(cmd.Parameters["@IsAbbreviationExisting"].Value);
				CodeExists = System.Convert.ToBoolean(cmd.Parameters["@IsCodeExisting"].Value);
				ret = System.Convert.ToBoolean(cmd.Parameters["RETURN_STATUS"].Value);

				conn.Close();

				// A fresh status replaces the first pass's result, which at this point held no
				// failure.
				returnStatus = new ReturnStatus();
				returnStatus.ClassName = "Organization";

				if (ret == true)
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.ErrorText = "An error accured while checking for duplicates in the Organization table.";
				}
				else if (NameExists == true)
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.PropertyName = "OrganizationName";
					returnStatus.ErrorText = "'OrganizationName'(" + OrganizationName + ")  already exists, please enter another value.";	
				}
				else if(CodeExists == true)
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.PropertyName = "Code";
					returnStatus.ErrorText = "'Code'(" + Code + ")  already exists, please enter another value.";
				}
				else if (AbbreviationExists == true)
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.PropertyName = "Abbreviation";
					returnStatus.ErrorText = "'Abbreviation'(" + Abbreviation + ")  already exists, please enter another value.";	
				}
			}

			return returnStatus; 			
		}
		
		/// <summary>
		/// This will validate the business rules. Assumes the scope and inherited fields have been validated. 
		/// </summary>
		public ReturnStatus ValidateRelations()
		{
			// The status is returned untouched when every rule holds; PropertyName marks any
			// failure as a cross-field check rather than one property.
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "Organization";
			returnStatus.PropertyName = "[Relations Check]";
		
			// if the record is local, stationid must be > 0
			if (this.scope == "L" && this.stationId <= 0)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "Local codes must be associated with a station.";
				return returnStatus;
			}

			// if the record is not local, station id must be 0
			if (this.stationId > 0 && this.scope != "L")
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "Organization entries must be have a scope of 'L' (Local) in order to be associated with a station.";
				return returnStatus;
			}

			// After the two checks above, isLocal is true exactly when scope is "L".
			bool isLocal = (scope == "L" && stationId > 0);
			// if the item is local, the code must be 900-999
			if (isLocal)
			{
				// Word breaks on both sides require a standalone three-digit token starting with
				// 9: "950" passes, while "850" and "9500" fail. IsMatch searches the whole string,
				// so the token need not start at position 0.
				Regex regexobj = new Regex("\\b9[0-9][0-9]\\b");
				if (regexobj.IsMatch(this.Code) == false)
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.ErrorText = "Local organization codes must be between 900-999. The code entered is not valid. (Code: " + code + ")";
					return returnStatus;
				}
			}
			return returnStatus;			
		}
		/// <summary>
		/// Overload that adds the scope rule on top of the one-argument ValidateCode, which runs
		/// first and whose failure is returned as is.
		/// </summary>
		public static ReturnStatus ValidateCode(string value, string Scope)
		{
			ReturnStatus returnStatus = ValidateCode(value);
			if (returnStatus.Status == ReturnStatusIndicator.Failure)
				return returnStatus;		
	
			// Three digits bounded by word breaks, so "050" passes here while "50" and "1000"
			// fail.
			Regex regex = new Regex("\\b[0-9][0-9][0-9]\\b");
			if (regex.IsMatch(value) == false)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "Organization codes must be three digits. The code entered is not valid. (Code: " + value + ")";
				return returnStatus;
			}
			// Converts only after the pattern check; for "050" with Scope "N" the value is 50,
			// below 100, so it fails. Scope values other than "N" and "L" get only the three-digit
			// check.
			if (Scope == "N")
			{
				if ((System.Convert.ToInt32(value) < 100) || (System.Convert.ToInt32(value) > 899))
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.ErrorText = "National 'Code'(" + value + ") must be between 100 and 899.";
					return returnStatus;
				}
			}
			else if (Scope == "L")
			{
				// Example: "899" with Scope "L" is below 900 and fails, while "905" passes.
				if ((System.Convert.ToInt32(value) > 999) || (System.Convert.ToInt32(value) < 900))
				{
					returnStatus.Status = ReturnStatusIndicator.Failure;
					returnStatus.ErrorText = "Local 'Code' (" + value + ") must be between 900 and 999.";
					return returnStatus;
				}
			}
			
			return returnStatus; 
		}

		#region StaticValidateFunctions

		/// <summary>
		/// Override parts of Validate
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static ReturnStatus ValidateOrganizationName(string value)
		{
			// The wrappers from here to ValidateAnnualJointReviewMonth hand the value to the
			// same-named OrganizationBase method and return its result unchanged; ValidateScope
			// alone adds a check of its own.
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.OrganizationBase.ValidateOrganizationName(value);
			return returnStatus; 
		}

		public static ReturnStatus ValidateAbbreviation(string value)
		{
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.OrganizationBase.ValidateAbbreviation(value);
			return returnStatus; 
		}

		public static ReturnStatus ValidateIsInactive( bool value)
		{
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.OrganizationBase.ValidateIsInactive(value);
			return returnStatus; 
		}

		public static ReturnStatus ValidateScope( string value)
		{
			// The base check runs first, and a base failure is returned without running the
			// pattern.
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.OrganizationBase.ValidateScope(value);
			if (returnStatus.Status == ReturnStatusIndicator.Failure)
				return returnStatus;		
			// Matches a single character bounded by word breaks, so "N" and "L" pass while "NL"
			// and "X" fail.
			if (Regex.IsMatch(value, "\\b[L|N]\\b") == false)
			{
				returnStatus.Status = ReturnStatusIndicator.Failure;
				returnStatus.ErrorText = "Scope can be either 'N'ational or 'L'ocal. The value entered is not valid. (Scope: " + value + ")";
				return returnStatus;
			}

			return returnStatus; 
		}

		public static ReturnStatus ValidateStationId( int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.OrganizationBase.ValidateStationId(value, appCon);
			return returnStatus; 
		}

		public static ReturnStatus ValidateIsOnNationalAdvisoryCommittee( bool value)
		{
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.OrganizationBase.ValidateIsOnNationalAdvisoryCommittee(value);
			return returnStatus; 
		}

		public static ReturnStatus ValidateIsNACExecutiveMember( bool value)
		{
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.OrganizationBase.ValidateIsNACExecutiveMember(value);
			return returnStatus; 
		}

		public static ReturnStatus ValidateNACMembershipStatusId( int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.OrganizationBase.ValidateNACMembershipStatusId(value, appCon);
			return returnStatus; 
		}

		public static ReturnStatus ValidateAnnualJointReviewMonth( int value)
		{
			ReturnStatus returnStatus = Welneria.Vtk.DataClasses.OrganizationBase.ValidateAnnualJointReviewMonth(value);
			return returnStatus; 
		}

		// This is going to facilitate quick lookups based on station
		public static DataSet GetSiteActiveQuickListByName(int StationId)
		{
			// Returns active rows (IsInactive not 1) that are either national or belong to the
			// given station, sorted by name. DisplayName joins name and code, e.g. "Example
			// (905)". The alias IsOnNationalAdvisoryCommitte is spelled as written, so readers of
			// this DataSet must use that exact column name.
			string cmdText = "Select id ID, OrganizationName Name, Code Code, OrganizationName + ' (' + Code + ')' AS DisplayName, " +
				"Abbreviation Abbreviation, IsInactive IsInactive, Scope Scope, StationFK StationId, IsOnNationalAdvisoryCommittee IsOnNationalAdvisoryCommitte, IsNACExecutiveMember IsNACExecutiveMember, NACMembershipStatusFK NACMembershipStatusId, AnnualJointReviewMonth AnnualJointReviewMonth FROM " + OrganizationMsSqlSrv.tableName +
				" WHERE (IsInactive != '1') AND ((Scope = 'N') OR (StationFK = '" + StationId.ToString() + "')) ORDER BY OrganizationName";  
			return ApplicationConnection.ExecuteQuery(cmdText, "OrganizationList");
		}

		// This is going to facilitate quick lookups based on station
		public static DataSet GetSiteActiveQuickListByCode(int StationId)
		{
			// Same columns and filter as GetSiteActiveQuickListByName, ordered by Code instead.
			string cmdText = "Select id ID, OrganizationName Name, Code Code, OrganizationName + ' (' + Code + ')' AS DisplayName, " +
				"Abbreviation Abbreviation, IsInactive IsInactive, Scope Scope, StationFK StationId, IsOnNationalAdvisoryCommittee IsOnNationalAdvisoryCommitte, IsNACExecutiveMember IsNACExecutiveMember, NACMembershipStatusFK NACMembershipStatusId, AnnualJointReviewMonth AnnualJointReviewMonth FROM " + OrganizationMsSqlSrv.tableName +
				" WHERE (IsInactive != '1') AND ((Scope = 'N') OR (StationFK = '" + StationId.ToString() + "')) ORDER BY Code";  
			return ApplicationConnection.ExecuteQuery(cmdText, "OrganizationList");
		}
		
		#endregion StaticValidateFunctions

		// This is going to facilitate quick lookups of national organizations
		public static DataSet GetNationalQuickListByCode()
		{
			// Returns national rows only, inactive ones included, ordered by code.
			string cmdText = "Select id ID, OrganizationName Name, Code Code, OrganizationName + ' (' + Code + ')' AS DisplayName, " +
				"Abbreviation Abbreviation, IsInactive IsInactive, Scope Scope, StationFK StationId, IsOnNationalAdvisoryCommittee IsOnNationalAdvisoryCommitte, IsNACExecutiveMember IsNACExecutiveMember, NACMembershipStatusFK NACMembershipStatusId, AnnualJointReviewMonth AnnualJointReviewMonth FROM " + OrganizationMsSqlSrv.tableName +
				" WHERE Scope = 'N' ORDER BY Code";  
			return ApplicationConnection.ExecuteQuery(cmdText, "OrganizationList");
		}
		// This is going to facilitate quick lookups of active organizations
		public static DataSet GetActiveQuickList()
		{
			// Returns active rows of either scope, ordered by the Name alias.
			string cmdText = "Select id ID, OrganizationName Name, Code Code, OrganizationName + ' (' + Code + ')' AS DisplayName, " +
				"Abbreviation Abbreviation, IsInactive IsInactive, Scope Scope, StationFK StationId, IsOnNationalAdvisoryCommittee IsOnNationalAdvisoryCommitte, IsNACExecutiveMember IsNACExecutiveMember, NACMembershipStatusFK NACMembershipStatusId, AnnualJointReviewMonth AnnualJointReviewMonth FROM " + OrganizationMsSqlSrv.tableName +
				" WHERE IsInactive != '1' ORDER BY Name";  
			return ApplicationConnection.ExecuteQuery(cmdText, "OrganizationList");
		}
		// This is going to facilitate quick lookups of all organizations
		public static DataSet GetQuickList()
		{
			// Returns every row, with no filter, ordered by Name.
			string cmdText = "Select id ID, OrganizationName Name, Code Code, OrganizationName + ' (' + Code + ')' AS DisplayName, " +
				"Abbreviation Abbreviation, IsInactive IsInactive, Scope Scope, StationFK StationId, IsOnNationalAdvisoryCommittee IsOnNationalAdvisoryCommitte, IsNACExecutiveMember IsNACExecutiveMember, NACMembershipStatusFK NACMembershipStatusId, AnnualJointReviewMonth AnnualJointReviewMonth FROM " + OrganizationMsSqlSrv.tableName +
				" ORDER BY Name";  
			return ApplicationConnection.ExecuteQuery(cmdText, "OrganizationList");
		}

		public static DataSet GetOrganizationsQuickList(int StationId)
		{
			int rowCount=0;
            // Runs the stored procedure by name with the station id appended as its argument; the
            // row count output is discarded.
            return ApplicationConnection.ExecuteQuery("VtkAllOrganizationsForSiteQuery " + StationId.ToString(), "AllOrganizations", out rowCount);
		}

		internal void SetVersion(int version)
		{
			// Internal, so only code in this assembly can overwrite the record's version value.
			this.version = version;
		}
	}
}
