/*
 * Provides shared helpers for the database tests: a counter for unique names, random hex
 * fragments, and raw SQL run on a new connection for each call. Its inserts return the table's
 * highest Id afterwards as the new row's id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.Tests
{
	/// <summary>What the database tests share: their connection, values unique for the run, and rows of other parts' tables
	/// that the checks need, made by plain SQL.</summary>
	static class TestRows
	{
		public static readonly ApplicationConnection appCon = new ApplicationConnection();

		/// <summary>
		/// The counter is seeded with the current seconds modulo 100000, so separate runs usually
		/// start at different values. Interlocked gives distinct numbers to tests running in
		/// parallel. For example, after a seed of 12345, Unique("S") gives "S12346".
		/// </summary>
		static int seq = (int)(DateTime.Now.Ticks / 10000000 % 100000);
		public static int Next() => System.Threading.Interlocked.Increment(ref seq);
		public static string Unique(string prefix) => prefix + Next();
		/// <summary>
		/// Returns the first n of the 32 hex digits of a new GUID, so n may be at most 32.
		/// </summary>
		public static string U(int n) => Guid.NewGuid().ToString("N").Substring(0, n);

		public static int[] Ids(DataSet ds) => ds.Tables[0].Rows.Cast<DataRow>().Select(r => (int)r["ID"]).ToArray();

		public static object Scalar(string sql)
		{
			using (SqlConnection con = new SqlConnection(ApplicationConnection.GetConnectionString()))
			{
				con.Open();
				return new SqlCommand(sql, con).ExecuteScalar();
			}
		}

		public static int Insert(string table, string columns, string values)
		{
			Scalar("INSERT INTO " + table + " (" + columns + ") VALUES (" + values + ")");
			// The new row's id is read as MAX(Id) after the insert. That is its id only when no
			// other insert into the table comes between the two statements.
			return Convert.ToInt32(Scalar("SELECT MAX(Id) FROM " + table));
		}

		public static int NewState() => Insert("VtkState", "StateName, Abbreviation, VACode, Ver", "'" + Unique("State ") + "', 'ZZ', '99', 1");

		public static int NewInstitution(string name = "Hospital ") => Insert("VtkInstitutions", "NameOfInstitution, StationNumber, Ver", "'" + Unique(name) + "', '" + Unique("S") + "', 1");

		// in a new state, under administrative parent 1
		public static int NewInstitutionInState() => Insert("VtkInstitutions", "NameOfInstitution, StationNumber, AdministrativeParentFK, StateFK, Ver",
			"'" + Unique("Hospital ") + "', '" + Unique("S") + "', 1, " + NewState() + ", 1");

		public static int NewOrganization() => Insert("VtkVolunteerOrganizations", "Code, OrganizationName, Scope, Ver", "'N', '" + Unique("Organization ") + "', 'N', 1");

		public static int NewLanguage() => Insert("VtkLanguages", "LanguageName, Culture, Ver", "'" + Unique("Lang ") + "', 'en-US', 1");
	}
}
