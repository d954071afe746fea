/*
 * Represents an award record on top of AwardBase, together with static lookups. AddRecord builds
 * an unsaved award. Validate chains the field checks and then a duplicate check against the
 * database. The quick-list methods and the station listing return DataSets, and the parameterized
 * queries go through FillDataSet, which opens its own connection per call. Award types are built
 * in memory, not read from the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml.Serialization;
using Welneria.Fennodex.Utility;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.Common
{
	/// <summary>
	/// This is a business object class definition odel for Award.
	///   
	/// This file is used for any special modifications you might want to add to 
	/// the AwardBase class.
	/// </summary>
	public class Award : AwardBase
	{
		public Award (int id, ApplicationConnection appCon):base(id, appCon)
		{
		}
		private Award (ApplicationConnection appCon):base(appCon)
		{
		}

		/// <summary>
		/// Creates an unsaved award through the private constructor and FillDataNew. Nothing is
		/// written to the database here.
		/// </summary>
		public static Award AddRecord(ApplicationConnection appCon)
		{
			Award tempAward = new Award(appCon);
			tempAward.FillDataNew();
			return tempAward;

		}

		
		/// <summary>
		/// The checks stop at the first non-Valid status. CheckForDuplicates comes last, so the
		/// database round trip happens only after every field check passes.
		/// </summary>
		public override ReturnStatus Validate()
		{
			returnStatus.Clear();
			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateAwardName(AwardName);
			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateAwardCode(AwardCode);
			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateRequiredHours(RequiredHours);
			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateAwardHours(AwardHours);
			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateAwardType(AwardType);
			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = CheckForDuplicates(AwardName, AwardCode, ID);
			return returnStatus;
		}
		public static ReturnStatus ValidateAwardName(string value)
		{
			ReturnStatus tempStatus = AwardBase.ValidateAwardName(value);
			return tempStatus;
		}
		public static ReturnStatus ValidateAwardCode(string value)
		{
			ReturnStatus tempStatus = AwardBase.ValidateAwardCode(value);
			return tempStatus;
		}
		public static ReturnStatus ValidateRequiredHours(int value)
		{
			ReturnStatus tempStatus = AwardBase.ValidateRequiredHours(value);
			return tempStatus;
		}
		public static ReturnStatus ValidateAwardHours(int value)
		{
			ReturnStatus tempStatus = AwardBase.ValidateAwardHours(value);
			return tempStatus;
		}
		public static ReturnStatus ValidateAwardType(string value)
		{
			ReturnStatus tempStatus = AwardBase.ValidateAwardType(value);
			return tempStatus;
		}
		/// <summary>
		/// Calls stored procedure VtkAwardExistsQuery with the award's name, code and ID. It reads
		/// two bit output flags and the procedure's return value, then turns them into a single
		/// ReturnStatus.
		/// </summary>
		private static ReturnStatus CheckForDuplicates(string AwardName, string AwardCode, int ID)
		{
			SqlConnection tempConnect = new SqlConnection(ApplicationConnection.GetConnectionString());
			SqlCommand sqlCommand1 = new SqlCommand("VtkAwardExistsQuery", tempConnect);
			sqlCommand1.CommandType = CommandType.StoredProcedure;

			SqlParameter tempAwardName = sqlCommand1.Parameters.Add("@AwardName", SqlDbType.NVarChar, 45);
			tempAwardName.Direction = ParameterDirection.Input;
			tempAwardName.Value = AwardName;

			SqlParameter tempAwardCode = sqlCommand1.Parameters.Add("@AwardCode", SqlDbType.NVarChar, 2);
			tempAwardCode.Direction = ParameterDirection.Input;
			tempAwardCode.Value = AwardCode;

			SqlParameter tempIndex = sqlCommand1.Parameters.Add("@AwardId", SqlDbType.Int);
			tempIndex.Direction = ParameterDirection.Input;
			tempIndex.Value = ID;

			// Output flags filled by the procedure: one says the name is taken, the other says the
			// code is taken.
			SqlParameter tempIsAwardNameExisting = sqlCommand1.Parameters.Add("@IsAwardNameExisting", SqlDbType.Bit);
			tempIsAwardNameExisting.Direction = ParameterDirection.Output;

			SqlParameter tempIsAwardCodeExisting = sqlCommand1.Parameters.Add("@IsAwardCodeExisting", SqlDbType.Bit);
			tempIsAwardCodeExisting.Direction = ParameterDirection.Output;

			SqlParameter tempReturn = sqlCommand1.Parameters.Add("RETURN_STATUS", SqlDbType.Int);
			tempReturn.Direction = ParameterDirection.ReturnValue;

			tempConnect.Open();
			sqlCommand1.ExecuteNonQuery();
			bool isAwardNameExisting = Convert.ToBoolean(sqlCommand1.Parameters["@IsAwardNameExisting"].Value);
			bool isAwardCodeExisting = Convert.ToBoolean(sqlCommand1.Parameters["@IsAwardCodeExisting"].Value);
			// Convert.ToBoolean makes any nonzero return value true, and that counts as a
			// procedure error.
			bool isProcError = Convert.ToBoolean(sqlCommand1.Parameters["RETURN_STATUS"].Value);
			tempConnect.Close();

			ReturnStatus tempStatus = new ReturnStatus();
			tempStatus.ClassName = "Award";

			// Priority is procedure error, then name, then code. If both name and code exist, only
			// the name message is reported. When none apply, tempStatus is returned as
			// constructed, with only ClassName set.
			if (isProcError)
			{
				tempStatus.Status = ReturnStatusIndicator.Invalid;
				tempStatus.ErrorText = "An error accured while checking for duplicates in the Awards Code.";
			}
			else if (isAwardNameExisting)
			{
				tempStatus.Status = ReturnStatusIndicator.Invalid;
				tempStatus.PropertyName = "AwardName";
				tempStatus.ErrorText = "'AwardName'(" + AwardName + ")  already exists, please enter another value.";
			}
			else if (isAwardCodeExisting)
			{
				tempStatus.Status = ReturnStatusIndicator.Invalid;
				tempStatus.PropertyName = "AwardCode";
				tempStatus.ErrorText = "'AwardCode'(" + AwardCode + ")  already exists, please enter another value.";
			}

			return tempStatus;
		}


		/// <summary>
		/// Lists every award. DisplayName joins name and code: name Gold with code G1 becomes "Gold
		/// (G1)".
		/// </summary>
		public static DataSet GetQuickList()
		{
			string selectCommand = "Select Id ID, "
				+ "AwardName AwardName, "
				+ "AwardCode AwardCode, "
				+ "AwardName + ' (' + AwardCode + ')' AS DisplayName, "
				+ "RequiredHours RequiredHours, "
				+ "AwardHours AwardHours, "
				+ "AwardType AwardType  "
				+ "FROM " + AwardMsSqlSrv.tableName;
			return ApplicationConnection.ExecuteQuery(selectCommand, "AwardList");
		}


		public static DataSet GetQuickListExclude(string sAwardCodeList)
		{
			
			string selectCommand = "Select Id ID, "
				+ "AwardName AwardName, "
				+ "AwardCode AwardCode, "
				+ "AwardName + ' (' + AwardCode + ')' AS DisplayName, "
				+ "RequiredHours RequiredHours, "
				+ "AwardHours AwardHours, "
				+ "AwardType AwardType  "
				+ "FROM " + AwardMsSqlSrv.tableName;
 
			SqlCommand sqlCommand = new SqlCommand();
			if (sAwardCodeList != string.Empty)
			{
				string[] awardCodes = sAwardCodeList.Split(',');
				StringBuilder inList = new StringBuilder();
				for (int i = 0; i < awardCodes.Length; i++)
				{
					string parameterName = "@AwardCode" + i.ToString();
					if (i > 0)
						inList.Append(", ");
					inList.Append(parameterName);
					sqlCommand.Parameters.AddWithValue(parameterName, UnquoteSqlLiteral(awardCodes[i].Trim()));
				}
				selectCommand = selectCommand + " WHERE AwardCode Not In(" + inList.ToString() + ")";
			}
			sqlCommand.CommandText = selectCommand;
			sqlCommand.CommandType = CommandType.Text;

			return FillDataSet(sqlCommand, "AwardList");

		}

		/// <summary>
		/// Strips one pair of surrounding single quotes and collapses doubled quotes, so 'O''Neil'
		/// becomes O'Neil. A value without both quotes, or shorter than two characters, is returned
		/// unchanged.
		/// </summary>
		private static string UnquoteSqlLiteral(string value)
		{
			if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
				return value.Substring(1, value.Length - 2).Replace("''", "'");
			return value;
		}

		/// <summary>
		/// The connection is attached to the command here, so callers build commands without one.
		/// The adapter's Fill opens the connection, and the using blocks dispose it even when Fill
		/// throws.
		/// </summary>
		private static DataSet FillDataSet(SqlCommand sqlCommand, string tableName)
		{
			DataSet ds = new DataSet();
			using (SqlConnection tempConnect = new SqlConnection(ApplicationConnection.GetConnectionString()))
			{
				sqlCommand.Connection = tempConnect;
				using (SqlDataAdapter dbAdapter = new SqlDataAdapter(sqlCommand))
				{
					dbAdapter.Fill(ds, tableName);
				}
			}
			return ds;
		}


		/// <summary>
		/// Builds three rows keyed A, Y and O. Key is the primary key, so Rows.Find can look up a
		/// label by its code.
		/// </summary>
		public static DataSet GetAwardTypeList()
		{
			DataSet outputSet = new DataSet("AwardTypeList");
			DataTable tempTable = new DataTable("AwardTypeList");
			DataColumn[] PrimaryKeysArray = new DataColumn[1];
			DataColumn tempColumn = new DataColumn("Key", System.Type.GetType("System.String"));
			tempTable.Columns.Add(tempColumn);
			PrimaryKeysArray[0] = tempColumn;
			tempTable.PrimaryKey = PrimaryKeysArray;

			tempColumn = new DataColumn("External", System.Type.GetType("System.String"));
			tempTable.Columns.Add(tempColumn);
			DataRow tempRow;

			tempRow = tempTable.NewRow();
			tempRow["Key"] = "A";
			tempRow["External"] = "Adult";
			tempTable.Rows.Add(tempRow);

			tempRow = tempTable.NewRow();
			tempRow["Key"] = "Y";
			tempRow["External"] = "Youth";
			tempTable.Rows.Add(tempRow);

			tempRow = tempTable.NewRow();
			tempRow["Key"] = "O";
			tempRow["External"] = "Other";
			tempTable.Rows.Add(tempRow);

			outputSet.Tables.Add(tempTable);
			return outputSet;
		}
		/// <summary>
		/// Runs the stored procedure through EXEC text with four bound parameters. A null
		/// AdultYouthBoth is sent as DBNull. EndDate is sent as a short-date string formatted with
		/// the current culture, not as a date value.
		/// </summary>
		public static DataSet GetQuickListBy_StationId(int StationId, string AdultYouthBoth, int includeTerminated, DateTime inputEndDate)
		{
			StringBuilder selectCommand = new StringBuilder("EXEC spQ_VtkPotentialAwardsListingEdit @StationId, @AdultYouthBoth, @IncludeTerminated, @EndDate");
			SqlCommand sqlCommand = new SqlCommand(selectCommand.ToString());
			sqlCommand.CommandType = CommandType.Text;
			sqlCommand.Parameters.Add("@StationId", SqlDbType.Int).Value = StationId;
			sqlCommand.Parameters.AddWithValue("@AdultYouthBoth", AdultYouthBoth == null ? (object)DBNull.Value : UnquoteSqlLiteral(AdultYouthBoth.Trim()));
			sqlCommand.Parameters.Add("@IncludeTerminated", SqlDbType.Int).Value = includeTerminated;
			sqlCommand.Parameters.AddWithValue("@EndDate", inputEndDate.ToShortDateString());
			return FillDataSet(sqlCommand, "GetQuickListBy_StationId");
		}
		/// <summary>
		/// Fetches the AwardHours column for one award ID and returns it as the
		/// NameObjectCollection that ApplicationConnection.ExecuteReader produces.
		/// </summary>
		public static NameObjectCollection GetHoursDRForAwardId(int awardId)
		{
			SqlCommand selectCommand = new SqlCommand();
			string commandText = "Select "
				+ " AwardHours "
				+ " FROM " + AwardMsSqlSrv.tableName
				+ " WHERE Id = '" + awardId + "' ";
			selectCommand.CommandText = commandText;
			selectCommand.CommandType = System.Data.CommandType.Text;
			return ApplicationConnection.ExecuteReader(selectCommand);
		}
		/// <summary>
		/// Holds the same three types as GetAwardTypeList but in Y, A, O order. Each row is a pair
		/// of code and label.
		/// </summary>
		public static object[,] GetAwardTypeObjectArray()
		{
			object[,] returnArray = 
				{
					{"Y", "Youth"},
					{"A", "Adult"},
					{"O", "Other"}
				};
			return returnArray;
		}
		/// <summary>
		/// Lets a caller in the same assembly set the version read from a DataSet, as
		/// AffiliatedOrganization does.
		/// </summary>
		internal void SetVersion(int version)
		{
			this.version = version;
		}

	}
}
