/*
 * Base for SQL Server data services: it holds the shared ApplicationConnection, the DataSet with
 * the entity's record, and where that record sits. Transaction control is forwarded to
 * MsSqlTransaction, so nesting is counted on the shared connection object. The static DoesExist
 * overloads check for a row, either by building a query with quoted identifiers or by running a
 * stored procedure with parameters.
 */
namespace Welneria.Vtk.Kernel.Common
{
	using System;
	using System.Data;
	using System.Data.SqlClient;

	public abstract class MsSqlDataSrv : IDisposable
	{
		#region - Declarations -

		protected ApplicationConnection			appCon;
		protected DataSet						dsRec;

		protected string						databaseTableName;
		/// <summary>
		/// Table name and row index inside dsRec that hold this record, as distinct from the table
		/// name in the database.
		/// </summary>
		protected string						dsRecTableName;
		protected int							dsRecTableRow;
		#endregion

		protected void Clean()
		{
			if (dsRec != null)
				dsRec.Dispose();
		}

		protected void DoBeginTransaction()
		{
			MsSqlTransaction.DoBeginTransaction(appCon);
		}

		protected void DoCommitTransaction()
		{
			MsSqlTransaction.DoCommitTransaction(appCon);
		}

		protected void DoRollbackTransaction()
		{
			MsSqlTransaction.DoRollbackTransaction(appCon);
		}

		public abstract void Dispose();

		/// <summary>
		/// Checks the column named id.
		/// </summary>
		public static bool DoesExist(int idValue, string tableName)
		{
			string columnName = "id";
			return DoesExist(idValue, tableName, columnName);
		}

		/// <summary>
		/// Both names go through QuoteName; the integer id is embedded as a quoted literal, so it
		/// cannot carry SQL text. The adapter opens and closes the connection itself, and any
		/// returned row means the value exists.
		/// </summary>
		public static bool DoesExist(int idValue, string tableName, string columnName)
		{
			bool doesExist = false; 
			string sqlCommand; 
			SqlDataAdapter myDataAdapter; 
			DataSet myDataSet;

			string quotedColumn = QuoteName(columnName);
			sqlCommand = "SELECT " + quotedColumn + " FROM  " + QuoteName(tableName) + " WHERE " + quotedColumn + " = '" + idValue.ToString() + "' ";
			myDataAdapter = new SqlDataAdapter(sqlCommand, ApplicationConnection.GetConnectionString());

			myDataSet = new DataSet();
			myDataAdapter.Fill(myDataSet, "DoesExists");

			doesExist = myDataSet.Tables["DoesExists"].Rows.Count > 0;
			myDataAdapter.Dispose(); 
			myDataSet.Dispose();
			return doesExist;
		}

		/// <summary>
		/// Quotes each dot-separated part with SqlCommandBuilder, first unquoting parts already in
		/// brackets so they are not quoted twice: "dbo.[Order Lines]" becomes "[dbo].[Order
		/// Lines]".
		/// </summary>
		private static string QuoteName(string name)
		{
			using (SqlCommandBuilder builder = new SqlCommandBuilder())
			{
				string[] parts = name.Split('.');
				for (int i = 0; i < parts.Length; i++)
				{
					string part = parts[i].Trim();
					if (part.Length > 1 && part.StartsWith("[") && part.EndsWith("]"))
						part = builder.UnquoteIdentifier(part);
					parts[i] = builder.QuoteIdentifier(part);
				}
				return string.Join(".", parts);
			}
		}

		/// <summary>
		/// Runs sp_VolunterHoursDoesExist with all six keys as parameters and reports true when it
		/// returns at least one row.
		/// </summary>
		public static bool DoesExist(int iVolunteerFK, int iStationFK, int iOrganizationFK, int iScheduleFK, int iBenefitingServiceFK, DateTime dDateWorked)
		{
			bool doesExist = false; 
			string sqlCommand; 
			SqlCommand myCommand;
			SqlDataAdapter myDataAdapter; 
			DataSet myDataSet; 

			sqlCommand = "EXEC sp_VolunterHoursDoesExist @VolunteerFK, @StationFK, @OrganizationFK, @ScheduleFK, @BenefitingServiceFK, @DateWorked";
			myCommand = new SqlCommand(sqlCommand, new SqlConnection(ApplicationConnection.GetConnectionString()));
			myCommand.Parameters.AddWithValue("@VolunteerFK", iVolunteerFK);
			myCommand.Parameters.AddWithValue("@StationFK", iStationFK);
			myCommand.Parameters.AddWithValue("@OrganizationFK", iOrganizationFK);
			myCommand.Parameters.AddWithValue("@ScheduleFK", iScheduleFK);
			myCommand.Parameters.AddWithValue("@BenefitingServiceFK", iBenefitingServiceFK);
			myCommand.Parameters.AddWithValue("@DateWorked", dDateWorked);
			myDataAdapter = new SqlDataAdapter(myCommand);

			myDataSet = new DataSet();
			myDataAdapter.Fill(myDataSet, "DoesExists");

			doesExist = myDataSet.Tables["DoesExists"].Rows.Count > 0;
			myDataAdapter.Dispose(); 
			myDataSet.Dispose();
			return doesExist;
		}
	}
}
