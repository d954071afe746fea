using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Welneria.Fennodex.Utility;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.Kernel.Data.SystemTables
{
	/// <summary>
	/// Class definition for VTK V.1.0 Institution entity. This entity holds
	/// information about the medical center. 
	/// </summary>
	public class Institution : InstitutionBase
	{	
		#region Constructors and Destructors	
		
		/// <summary>
		/// Class constructor for the 'Institution' class.
		/// This constructor uses the id primary key value to fill the 
		/// object. 
		/// </summary>
		/// <param name="id">Primary key of the Institution object</param>
		/// <param name="appCon">Database connection parameters</param>
		public Institution(int id, ApplicationConnection appCon)
			:base(id, appCon)
		{
		}
		
		/// <summary>
		///  Class constructor for the 'Institution' class.
		///  This constructor initializes object member data but does not fill 
		///  the data with information from the database. 
		/// </summary>
		/// <param name="appCon">Database connection parameters</param>
		private Institution(ApplicationConnection appCon)
			:base(appCon)
		{
		}
		#endregion 

		#region Static methods

		/// <summary>
		/// This method adds a new record to the Institutions data set.
		/// </summary>
		/// <param name="appCon">Application connection</param>
		/// <returns>Institution object</returns>
		public static Institution AddRecord(ApplicationConnection appCon)
		{
			// The private constructor skips the database load, so the object starts empty before
			// FillDataNew supplies the default values.
			Institution obj = new Institution(appCon);
	
			// Fill the data with default List-of-values and another object has to be initialized 
			// to retrieve other record(s)
			obj.FillDataNew();
			
			return obj;			
		}
		#endregion

		#region Validate methods

		/// <summary>
		/// Validate this object before saving it to the database. Validations
		/// will be implemented on the NameOfInstitution, StationNumber property. 
		/// ParentInstitutionId, AdministrativeParentId, StreetAddress1, 
		/// StreetAddress2, City, StateId, and ZipCode 
		/// properties check for valid business rules.
		/// </summary>
		/// <returns>ReturnStatus entity object</returns>
		public override ReturnStatus Validate()
		{
			returnStatus.Clear();

			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;
		
			// Checks run in this order and stop at the first failure, so the returned status
			// carries one error. The duplicate check comes last, so its stored procedure runs only
			// after every field rule has passed.
			returnStatus = ValidateNameOfInstitution(this.NameOfInstitution);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			returnStatus = ValidateStationNumber(this.StationNumber);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			returnStatus = ValidateParentInstitutionId(this.ParentInstitutionId, appCon);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			returnStatus = ValidateAdministrativeParentId(this.AdministrativeParentId, appCon);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;
 
			returnStatus = ValidateStreetAddress1(this.StreetAddress1);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;
 
			returnStatus = ValidateStreetAddress2(this.StreetAddress2);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;
 
			returnStatus = ValidateCity(this.City);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			returnStatus = ValidateStateId(this.StateId, appCon);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;
 
			returnStatus = ValidateZipCode(this.ZipCode);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			returnStatus = CheckForDuplicates(this.StationNumber, this.ID);
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				return returnStatus;

			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for NameOfInstitution. This method implements all business rules  
		/// and validations for the NameOfInstitution. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateNameOfInstitution(string value)
		{
			// This wrapper and those below only forward to the InstitutionBase rule of the same
			// name and add no rule of their own.
			ReturnStatus returnStatus = InstitutionBase.ValidateNameOfInstitution(value);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for StationNumber. This method implements all business rules  
		/// and validations for the StationNunmber. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateStationNumber(string value)
		{
			ReturnStatus returnStatus = InstitutionBase.ValidateStationNumber(value);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for ParentInstitutionId. This method implements all business rules  
		/// and validations for the ParentInstitutionId. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <param name="appCon">Application connection</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateParentInstitutionId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = InstitutionBase.ValidateParentInstitutionId(value, appCon);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for AdministrativeParentId. This method implements all business rules  
		/// and validations for the AdministrativeParentId. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <param name="appCon">Application connection</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateAdministrativeParentId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = InstitutionBase.ValidateAdministrativeParentId(value, appCon);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for StreetAddress1. This method implements all business rules  
		/// and validations for the StreetAddress1. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateStreetAddress1(string value)
		{
			ReturnStatus returnStatus = InstitutionBase.ValidateStreetAddress1(value);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for StreetAddress2. This method implements all business rules  
		/// and validations for the StreetAddress2. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateStreetAddress2(string value)
		{
			ReturnStatus returnStatus = InstitutionBase.ValidateStreetAddress2(value);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for City. This method implements all business rules  
		/// and validations for the City. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateCity(string value)
		{
			ReturnStatus returnStatus = InstitutionBase.ValidateCity(value);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for StateId. This method implements all business rules  
		/// and validations for the StateId. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <param name="appCon">Application connection</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateStateId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = InstitutionBase.ValidateStateId(value, appCon);	
			return returnStatus;
		}

		/// <summary>
		/// Validate the new value for ZipCode. This method implements all business rules  
		/// and validations for the ZipCode. 
		/// </summary>
		/// <param name="value">Value to validate</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus ValidateZipCode(string value)
		{
			ReturnStatus returnStatus = InstitutionBase.ValidateZipCode(value);	
			return returnStatus;
		}

		/// <summary>
		/// CheckForDuplicates for StationNumber 'StationNumber'.
		/// </summary>
		/// <param name="StationNumber">Is a system generated number</param>
		/// <param name="InstitutionId">Institution Id</param>
		/// <returns>ReturnStatus entity object</returns>
		public static ReturnStatus CheckForDuplicates(string StationNumber, int InstitutionId) 
		{
			// A fresh status with no error set is what comes back when neither the error flag nor
			// the duplicate flag is set.
			ReturnStatus returnStatus = new ReturnStatus();

			// Create database connection
			SqlConnection sqlCon;
			sqlCon = new SqlConnection(ApplicationConnection.GetConnectionString());	

			// Create command
			SqlCommand myCommand =new SqlCommand("VtkStationNumberExistsQuery", sqlCon);
			myCommand.CommandType=CommandType.StoredProcedure; 

			// Create parameters
			// parameter for StationNumber
			SqlParameter par;
			// Size 7 fixes the parameter as a seven-character char value.
			par = myCommand.Parameters.Add("@StationNumber",SqlDbType.Char, 7);
			par.Direction = ParameterDirection.Input;
			par.Value = StationNumber;

			// parameter for InstitutionId
			par = myCommand.Parameters.Add("@InstitutionId",SqlDbType.Int);
			par.Direction = ParameterDirection.Input;
			par.Value = InstitutionId;


			// Parameter for output check
			par = myCommand.Parameters.Add("@IsStationNumberExisting", SqlDbType.Bit);
			par.Direction=ParameterDirection.Output; 
              
			// Parameter for stored procedure success indicator
			par=myCommand.Parameters.Add("RETURN_STATUS", SqlDbType.Int); 
			par.Direction=ParameterDirection.ReturnValue; 

			// Execute the procedure
			sqlCon.Open();
			myCommand.ExecuteNonQuery();
			bool IsStationNumberExisting;
			bool IsError;

			// If the procedure leaves the output parameter unset, its value is DBNull and
			// Convert.ToBoolean throws.
			IsStationNumberExisting = Convert.ToBoolean(myCommand.Parameters["@IsStationNumberExisting"].Value);
			// Any nonzero return code counts as an error: a return of 0 gives false, while 1 or -1
			// gives true.
			IsError = Convert.ToBoolean(myCommand.Parameters["RETURN_STATUS"].Value);
			sqlCon.Close();

			/// Return appropriate status messages.
			returnStatus.ClassName = "Station";
			
			// The error check comes first, so a failed procedure reports the generic message even
			// when the duplicate flag is set.
			if (IsError) 
			{
				returnStatus.Status = ReturnStatusIndicator.Error;		
				returnStatus.ErrorText = "An error accured while checking for duplicates in the Institutions table.";
			}
			else if (IsStationNumberExisting)
			{
				returnStatus.Status = ReturnStatusIndicator.Error;	
				// PropertyName ties the message to the StationNumber field for the caller.
				returnStatus.PropertyName = "StationNumber";
				returnStatus.ErrorText = "'StationNumber'("+
											StationNumber.ToString()+
											") already exists, please enter another value.";
			}
			
			return returnStatus;
		}
		#endregion

		#region Public methods
		
		/// <summary>
		/// GetQuickList fills and returns a DataSet with a basic list of
		/// information for an Institution.
		/// This list has fewer attributes then the list returned by GetList.
		/// </summary>
		/// <returns>DataSet containing quick list of info</returns>
		public static DataSet GetQuickList(int idValue, ApplicationConnection appCon)
		{   string sql =
				"Select Id As ID, NameOfInstitution As Name, StationNumber As StationNumber, "
				+"ParentInstitutionFK As ParentInstitutionId, "
				+"AdministrativeParentFK As AdministrativeParentId, "
				+"StreetAddress1 As StreetAddress1, StreetAddress2 As StreetAddress2, "
				+"City As City, StateFK As StateId, ZipCode As ZipCode, Ver As Version "
				+"FROM  " + InstitutionMsSqlSrv.tableName + " WHERE Id = '" + idValue + "' ";

			// This overload reads through the given appCon's connection string, while the other
			// lists here go through the static ApplicationConnection helpers. If no Id matches,
			// the table is empty.
			SqlDataAdapter da = new SqlDataAdapter(sql, appCon.ConnectString);
			DataSet ds = new DataSet();
			da.Fill(ds, "InstitutionList");
			da.Dispose();

			return ds;
		}

		/// <summary>
		/// GetQuickList fills and returns a DataSet with a basic list of the
		/// the name, station number, and id of the institutions. 
		/// This list has fewer attributes then the list returned by GetList.
		/// </summary>
		/// <returns>DataSet containing quick list</returns>
		public static DataSet GetQuickList()
		{   string sql = "Select Id As ID, NameOfInstitution As Name, "+
						"StationNumber As StationNumber, "+
						"NameOfInstitution  + ' (' + StationNumber + ')' AS DisplayName, "+
						"ParentInstitutionFK As ParentInstitutionId, "+
						"AdministrativeParentFK As AdministrativeParentId, "+
						"StreetAddress1 As StreetAddress1, StreetAddress2 As StreetAddress2, "+
						"City As City, StateFK As StateId, ZipCode As ZipCode, "+
						"Ver As Version "+
						"FROM  " + InstitutionMsSqlSrv.tableName + " Order By NameOfInstitution";

			// This is the only list here read through ExecuteQueryRetry, with 3 as its count.
			return ApplicationConnection.ExecuteQueryRetry(sql, "InstitutionList", 3);
		}

		/// <summary>
		/// Returns only ID and DisplayName, unordered, through a reader rather than a DataSet.
		/// </summary>
		public static NameObjectCollection GetQuickDRList()
		{
			SqlCommand myCommand = new SqlCommand();
			// DisplayName is the name followed by the station number in parentheses, e.g. "Main
			// (123)". In SQL Server either part being NULL makes the whole DisplayName NULL under
			// the default settings.
			string sql = "Select Id As ID, NameOfInstitution  + ' (' + StationNumber + ')' AS DisplayName" +
						" FROM  " + InstitutionMsSqlSrv.tableName;
			myCommand.CommandText = sql;
			myCommand.CommandType= System.Data.CommandType.Text; 
			return ApplicationConnection.ExecuteReader(myCommand);
		}

		/// <summary>
		/// GetQuickList fills and returns a DataSet with a basic list of the
		/// the name, station number, and id of the institutions. 
		/// This list has fewer attributes then the list returned by GetList.
		/// The list is filtered by passing in list of Institutions that are to be
		/// excluded.  The list should be comma delimited and enclosed in single quotes.  
		/// </summary>
		/// <returns>DataSet containing quick list</returns>
		public static DataSet GetQuickList(string InstitutionExcludes)
		{   string sql = "Select Id As ID, NameOfInstitution As Name, "+
						"StationNumber As StationNumber, "+
						"NameOfInstitution  + ' (' + StationNumber + ')' AS DisplayName, "+
						"ParentInstitutionFK As ParentInstitutionId, "+
						"AdministrativeParentFK As AdministrativeParentId, "+
						"StreetAddress1 As StreetAddress1, StreetAddress2 As StreetAddress2, "+
						"City As City, StateFK As StateId, ZipCode As ZipCode, "+
						"Ver As Version "+
						"FROM  " + InstitutionMsSqlSrv.tableName;

			// Each value is bound as its own parameter. For example "'A1', 'B2'" gives @Exclude0 =
			// A1 and @Exclude1 = B2, with the filter StationNumber NOT IN (@Exclude0, @Exclude1).
			// An unterminated quote makes SplitQuotedList throw ArgumentException out of this
			// method.
			string[] excludes = SplitQuotedList(InstitutionExcludes);
			SqlCommand myCommand = new SqlCommand();
			// A null, empty or blank list adds no WHERE clause, so every institution is returned.
			// Unlike the parameterless overload, this one has no ORDER BY.
			if (excludes.Length > 0)
			{
				string[] names = new string[excludes.Length];
				for (int i = 0; i < excludes.Length; i++)
				{
					names[i] = "@Exclude" + i.ToString();
					myCommand.Parameters.AddWithValue(names[i], excludes[i]);
				}
				// Once the filter is applied, rows whose StationNumber is NULL drop out as well,
				// since NOT IN is never true for NULL.
				sql += " Where StationNumber NOT IN (" + string.Join(", ", names) + ")";
			}
			myCommand.CommandText = sql;
			myCommand.CommandType = System.Data.CommandType.Text;

			// The adapter opens the closed connection for Fill and closes it again; the using
			// block disposes it.
			using (SqlConnection sqlCon = new SqlConnection(ApplicationConnection.GetConnectionString()))
			{
				myCommand.Connection = sqlCon;
				SqlDataAdapter da = new SqlDataAdapter(myCommand);
				DataSet ds = new DataSet();
				da.Fill(ds, "InstitutionList");
				da.Dispose();
				myCommand.Dispose();
				return ds;
			}
		}

		/// <summary>
		/// Splits a comma delimited list of values, each optionally enclosed
		/// in single quotes (with '' standing for a single quote).
		/// </summary>
		private static string[] SplitQuotedList(string list)
		{
			// Null input gives an empty array rather than an exception.
			List<string> values = new List<string>();
			if (list == null)
				return values.ToArray();

			// Worked example: "'A''B', C ,'D'" yields A'B, C and D. A trailing comma adds nothing,
			// but ",," yields an empty string between the commas.
			int i = 0;
			while (i < list.Length)
			{
				while (i < list.Length && char.IsWhiteSpace(list[i])) i++;
				// Trailing whitespace ends the loop without adding a value.
				if (i >= list.Length)
					break;

				StringBuilder value = new StringBuilder();
				if (list[i] == '\'')
				{
					i++;
					while (true)
					{
						if (i >= list.Length)
							throw new ArgumentException("Unterminated quoted value.", "list");
						if (list[i] == '\'')
						{
							// A doubled quote inside a quoted value stands for one literal quote
							// and does not close the value.
							if (i + 1 < list.Length && list[i + 1] == '\'')
							{
								value.Append('\'');
								i += 2;
								continue;
							}
							i++;
							break;
						}
						value.Append(list[i]);
						i++;
					}
					while (i < list.Length && char.IsWhiteSpace(list[i])) i++;
					// After a closing quote only whitespace and then a comma or the end may
					// follow, so "'A'B" throws.
					if (i < list.Length && list[i] != ',')
						throw new ArgumentException("Values must be separated by commas.", "list");
				}
				else
				{
					// An unquoted value runs to the next comma and is trimmed; any quotes inside
					// it are kept as literal characters.
					int end = list.IndexOf(',', i);
					if (end < 0)
						end = list.Length;
					value.Append(list.Substring(i, end - i).Trim());
					i = end;
				}
				values.Add(value.ToString());
				// Steps past the comma that ended the value, or past the end of the list.
				i++;
			}
			return values.ToArray();
		}

		/// <summary>
		/// GetQuickListByParent fills and returns a DataSet with a basic list of the
		/// the name, station number, and id of the institutions that are associated 
		/// with the passed in Parent Institution Id.
		/// This list has fewer attributes then the list returned by GetList.
		/// </summary>
		/// <returns>DataSet containing quick list</returns>
		public static DataSet GetQuickListByParent(int parentId)
		{   string sql = "Select id ID, NameOfInstitution Name, "+
						"StationNumber StationNumber, "+
						"NameOfInstitution + ' (' + StationNumber + ')' AS DisplayName, "+
						"ParentInstitutionFK ParentInstitutionId, "+
						"StateFK StateId, AdministrativeParentFK AdministrativeParentId "+
						" FROM " + InstitutionMsSqlSrv.tableName + " WHERE ParentInstitutionFK = '"+ parentId.ToString()+"'  "+
						"OR Id = '"+ parentId.ToString()+"'  " +
						"ORDER BY NameOfInstitution";

			// The parent institution itself is included along with the institutions that name it
			// as parent, all sorted by name.
			return ApplicationConnection.ExecuteQuery(sql, "InstitutionList");
		}

		/// <summary>
		/// GetQuickListByVISN fills and returns a DataSet with a basic list of the
		/// the name, station number, and id of the institutions that are associatedd 
		/// with the passed in administrative Id.  The administrativeId is the VISN ID.
		/// This list has fewer attributes then the list returned by GetList.
		/// </summary>
		/// <returns>DataSet containing quick list</returns>
		public static DataSet GetQuickListByVISN(int adminId)
		{   string sql = "Select id ID, NameOfInstitution Name, "+
						"StationNumber StationNumber, "+
						"NameOfInstitution  + ' (' + StationNumber + ')' AS DisplayName, "+
						"ParentInstitutionFK ParentInstitutionId, "+
						"StateFK StateId, AdministrativeParentFK AdministrativeParentId "+
						" FROM " + InstitutionMsSqlSrv.tableName + "  WHERE AdministrativeParentFK = '"+ adminId.ToString()+"' "+
						" ORDER BY NameOfInstitution";

			// Only institutions whose AdministrativeParentFK equals adminId directly are listed.
			return ApplicationConnection.ExecuteQuery(sql, "InstitutionList");
		}

		/// <summary>
		/// Gets the station id from the database
		/// </summary>
		/// <returns></returns>
		public static int GetStationId(string StationNumber)
		{
			// Embedded quotes are doubled so they stay inside the literal; O'B is sent as 'O''B'.
			string sql = "SELECT id ID FROM VtkInstitutions WHERE StationNumber = '" +
				(StationNumber == null ? null : StationNumber.Replace("'", "''")) + "'";
			DataSet ds = ApplicationConnection.ExecuteQuery(sql,"Institution");
			DataTable dt = ds.Tables["Institution"];

			// Exactly one row is required: no match and several matches both return 0.
			if(dt.Rows.Count== 1)
				return Convert.ToInt32(dt.Rows[0]["ID"]);

			return 0;
		}

		/// <summary>
		/// Sets the version of the current object. This is needed
		/// for the occasional movement.
		/// </summary>
		/// <param name="version"></param>
		internal void SetVersion(int version)
		{
			// Internal, so only code in this assembly can overwrite the version without a reload.
			this.version = version;
		}
		#endregion

	} //end of Class Institution
} //end of namespace Welneria.Vtk.Kernel.Data.SystemTables 
