/*
 * Exercises the system-table business classes (institutions, rollup logs, users, user roles) and
 * the read-only lookup tables against the test database. Each test makes its own rows, so the
 * tests can run in any order. Rows of the read-only tables come from their generated insert
 * wrappers, whose Execute writes the new id into the ref parameter object. Institutions and users
 * come from AddRecord, property setters and Save. Most tests follow one pattern: add and save,
 * reload by id and compare as a tuple, change and save, reload again, then call Delete followed by
 * Save and check that the row is gone.
 */
using System;
using System.Data;
using System.Linq;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.Kernel.Data.SystemTables;
using Xunit;
using static Welneria.Vtk.Tests.TestRows;
using P = Welneria.Vtk.DataClasses.Parameters;
using S = Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.Tests
{
	// System tables and users, through the business classes (and the generated wrappers of the read-only tables)
	[Collection("Database")]
	public class SystemTablesTests
	{
		/// <summary>
		/// Ten random hex characters give a user name that no other run or test shares, which
		/// matters because NtUserName must be unique.
		/// </summary>
		static string Nt() => "VHA\\" + U(10);
		static ApplicationConnection Con() => new ApplicationConnection();
		static DataRow[] Rows(DataSet ds) => ds.Tables[0].Rows.Cast<DataRow>().ToArray();
		/// <summary>
		/// Compares with object.Equals on the boxed cell, so the value must have the column's exact
		/// type: an int ID matches a boxed int but not a long.
		/// </summary>
		static bool Has(DataSet ds, string col, object value) => Rows(ds).Any(r => r[col].Equals(value));

		// rows of the read-only tables, made through their spI_ wrappers as a caller of them would
		static int NewState()
		{
			// Each call makes a new state with a fresh random name. Execute reports success as a
			// bool and writes the identity into p._Id, which is cast to int.
			var p = new P.spI_VtkState { ConnectionString = ApplicationConnection.GetConnectionString(), _StateName = "State " + U(8), _Abbreviation = "ZZ", _VACode = "99" };
			Assert.True(new S.spI_VtkState().Execute(ref p));
			return (int)p._Id;
		}

		static int NewAdministrativeUnit()
		{
			var p = new P.spI_VtkAdministrativeUnits { ConnectionString = ApplicationConnection.GetConnectionString(), _UnitName = "VISN " + U(8), _UnitNumber = 23, _Type = "VISN" };
			Assert.True(new S.spI_VtkAdministrativeUnits().Execute(ref p));
			return (int)p._Id;
		}

		static int NewRole(string name)
		{
			var p = new P.spI_VtkRoles { ConnectionString = ApplicationConnection.GetConnectionString(), _RoleName = name, _Description = "Test role" };
			Assert.True(new S.spI_VtkRoles().Execute(ref p));
			return (int)p._Id;
		}

		static int NewHoliday(DateTime day)
		{
			var p = new P.spI_VtkHolidays { ConnectionString = ApplicationConnection.GetConnectionString(), _ObservanceDate = day, _HolidayName = "Holiday " + U(8), _IsFederalHoliday = true };
			Assert.True(new S.spI_VtkHolidays().Execute(ref p));
			return (int)p._Id;
		}

		/// <summary>
		/// int.MinValue means "no parent" and leaves ParentInstitutionId unset. Every institution
		/// also gets a new state of its own.
		/// </summary>
		static Institution NewInstitution(string station, int admin, int parent = int.MinValue)
		{
			var inst = Institution.AddRecord(Con());
			inst.NameOfInstitution = "Inst " + station;
			inst.StationNumber = station;
			inst.StateId = NewState();
			inst.AdministrativeParentId = admin;
			if (parent != int.MinValue) inst.ParentInstitutionId = parent;
			inst.Save();
			return inst;
		}

		static User NewUser(int institution, string nt)
		{
			var user = User.AddRecord(Con());
			user.NtUserName = nt;
			user.LastName = "Last" + nt;
			user.FirstName = "First";
			user.PrimaryInstitution = institution;
			user.Save();
			return user;
		}

		[Fact]
		public void InstitutionRoundTrip()
		{
			string station = U(7);
			var inst = Institution.AddRecord(Con());
			inst.NameOfInstitution = "Medical Center " + station;
			inst.StationNumber = station;
			inst.StateId = NewState();
			inst.AdministrativeParentId = NewAdministrativeUnit();
			inst.City = "Springfield";
			inst.ZipCode = "12345";
			inst.Save();

			var loaded = new Institution(inst.ID, Con());
			// StreetAddress1 was never set, so this shows that an unset string column reads back
			// as string.Empty rather than null.
			Assert.Equal(("Medical Center " + station, station, inst.StateId, inst.AdministrativeParentId, "Springfield", "12345", string.Empty),
				(loaded.NameOfInstitution, loaded.StationNumber, loaded.StateId, loaded.AdministrativeParentId, loaded.City, loaded.ZipCode, loaded.StreetAddress1));

			loaded.City = "Shelbyville";
			// Clearing a value to string.Empty must survive the save, while untouched columns such
			// as StationNumber keep their values.
			loaded.ZipCode = string.Empty;
			loaded.Save();
			var changed = new Institution(inst.ID, Con());
			Assert.Equal(("Shelbyville", string.Empty, station), (changed.City, changed.ZipCode, changed.StationNumber));

			// Delete only marks the object; the Save that follows removes the row.
			changed.Delete();
			changed.Save();
			Assert.False(Institution.DoesExist(inst.ID));
		}

		[Fact]
		public void InstitutionLists()
		{
			int visn = NewAdministrativeUnit();
			var parent = NewInstitution(U(7), visn);
			var child = NewInstitution(U(7), visn, parent.ID);

			var all = Institution.GetQuickList();
			// DisplayName is built as the name, a space, and the station number in parentheses.
			Assert.True(Has(all, "DisplayName", parent.NameOfInstitution + " (" + parent.StationNumber + ")"));
			Assert.True(Has(all, "ID", child.ID));
			// The argument is a comma-separated list of quoted station numbers to leave out.
			// "'none'" matches no station here, so only the parent is removed.
			var excluding = Institution.GetQuickList("'" + parent.StationNumber + "', 'none'");
			Assert.False(Has(excluding, "ID", parent.ID));
			Assert.True(Has(excluding, "ID", child.ID));
			// The parent is in its own by-parent list. Both sides are sorted because row order is
			// not part of the check.
			Assert.Equal(new[] { parent.ID, child.ID }.OrderBy(i => i), Rows(Institution.GetQuickListByParent(parent.ID)).Select(r => (int)r["ID"]).OrderBy(i => i));
			Assert.Equal(new[] { parent.ID, child.ID }.OrderBy(i => i), Rows(Institution.GetQuickListByVISN(visn)).Select(r => (int)r["ID"]).OrderBy(i => i));
			Assert.Equal(child.ID, Institution.GetStationId(child.StationNumber));
			// An unknown station number yields 0, not an exception.
			Assert.Equal(0, Institution.GetStationId("nosuch"));
			Assert.Equal(parent.StationNumber, (string)Rows(Institution.GetQuickList(parent.ID, Con())).Single()["StationNumber"]);
		}

		[Fact]
		public void InstitutionValidation()
		{
			var taken = NewInstitution(U(7), NewAdministrativeUnit());
			var inst = Institution.AddRecord(Con());
			inst.NameOfInstitution = "Another";
			inst.StateId = taken.StateId;
			inst.StationNumber = string.Empty;
			var rs = inst.Validate();
			// An empty station number is rejected with status Invalid and names the property. Save
			// turns a non-valid result into WelneriaValidationException.
			Assert.Equal((ReturnStatusIndicator.Invalid, "StationNumber"), (rs.Status, rs.PropertyName));
			Assert.Throws<WelneriaValidationException>(() => inst.Save());

			inst.StationNumber = taken.StationNumber;
			rs = inst.Validate();
			// A duplicate station number gives Error rather than Invalid, so callers must not
			// assume one status for every failure.
			Assert.Equal(ReturnStatusIndicator.Error, rs.Status);
			Assert.Contains("already exists", rs.ErrorText);

			// the institution itself does not count as a duplicate of its own station number
			Assert.Equal(ReturnStatusIndicator.Valid, Institution.CheckForDuplicates(taken.StationNumber, taken.ID).Status);
		}

		[Fact]
		public void RollupLogRoundTripAndClosedMonth()
		{
			// This is the first day of last month, and the run and end times fall one and two
			// hours into this month's first day. For a run in month M, ClosedMonth is the first of
			// M-1.
			var run = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
			var log = RollupLog.AddRecord(Con());
			log.RollupRun = run.AddMonths(1).AddHours(1);
			log.RollupEnd = run.AddMonths(1).AddHours(2);
			log.ClosedMonth = run;
			log.RegularRowsInserted = 12;
			log.OccasionalRowsInserted = 3;
			log.IsSuccessful = true;
			log.History = "rolled up " + U(8);
			log.Save();

			var loaded = new RollupLog(log.ID, Con());
			Assert.Equal((log.RollupRun, log.RollupEnd, run, 12, 3, true, log.History),
				(loaded.RollupRun, loaded.RollupEnd, loaded.ClosedMonth, loaded.RegularRowsInserted, loaded.OccasionalRowsInserted, loaded.IsSuccessful, loaded.History));
			Assert.Equal(log.History, (string)Rows(RollupLog.GetQuickList(log.ID)).Single()["History"]);

			// the latest closed month is at least this one; it is not editable, the month after it is
			var closed = RollupLog.GetClosedMonth();
			Assert.True(closed >= run);
			Assert.False(RollupLog.IsMonthEditable(closed.Month, closed.Year));
			// AddMonths carries the year, so a closed December gives January of the next year to
			// IsMonthEditable.
			Assert.True(RollupLog.IsMonthEditable(closed.AddMonths(1).Month, closed.AddMonths(1).Year));

			loaded.RegularRowsInserted = 15;
			loaded.History = "again";
			loaded.Save();
			var changed = new RollupLog(log.ID, Con());
			Assert.Equal((15, "again", true), (changed.RegularRowsInserted, changed.History, changed.IsSuccessful));

			changed.Delete();
			changed.Save();
			// After the delete, the quick list for that id is empty rather than throwing.
			Assert.Empty(Rows(RollupLog.GetQuickList(log.ID)));
		}

		[Fact]
		public void RollupLogValidation()
		{
			var log = RollupLog.AddRecord(Con());
			log.RollupEnd = DateTime.Today;
			var rs = log.Validate();
			// Without RollupRun the result is only a Warning, yet Save still refuses it, so here a
			// Warning blocks saving just as Invalid does.
			Assert.Equal((ReturnStatusIndicator.Warning, "RollupRun"), (rs.Status, rs.PropertyName));
			Assert.Throws<WelneriaValidationException>(() => log.Save());
		}

		[Fact]
		public void UserRoundTrip()
		{
			var inst = NewInstitution(U(7), NewAdministrativeUnit());
			string nt = Nt();
			var user = User.AddRecord(Con());
			user.NtUserName = nt;
			user.LastName = "Smith";
			user.FirstName = "Anna";
			user.MiddleName = "B";
			user.PrimaryInstitution = inst.ID;
			user.DefaultInstitutionId = inst.ID;
			user.EMailAddress = "anna@example.org";
			user.Save();

			var loaded = new User(user.ID, Con());
			Assert.Equal((nt, "Smith", "Anna", "B", inst.ID, inst.ID, "anna@example.org"),
				(loaded.NtUserName, loaded.LastName, loaded.FirstName, loaded.MiddleName, loaded.PrimaryInstitution, loaded.DefaultInstitutionId, loaded.EMailAddress));
			// The report name is "Last, First Middle"; the two display names are the same text
			// lower-cased and upper-cased.
			Assert.Equal(("Smith, Anna B", "smith, anna b", "SMITH, ANNA B"), (loaded.FullNameForReports, loaded.LowercaseNameForDisplay, loaded.UppercaseNameForDisplay));

			loaded.LastName = "Jones";
			loaded.MiddleName = string.Empty;
			loaded.Save();
			var changed = new User(user.ID, Con());
			// With the middle name cleared, the report name ends after the first name with no
			// trailing space.
			Assert.Equal(("Jones", string.Empty, "Jones, Anna"), (changed.LastName, changed.MiddleName, changed.FullNameForReports));

			changed.Delete();
			changed.Save();
			// Once the row is gone, the lookup by Windows user name returns null, not an empty
			// user.
			Assert.Null(User.GetUserForWindowsUserName(nt, Con()));
		}

		[Fact]
		public void UserLists()
		{
			var inst = NewInstitution(U(7), NewAdministrativeUnit());
			string nt = Nt();
			var user = NewUser(inst.ID, nt);

			var found = User.GetUserForWindowsUserName(nt, Con());
			Assert.Equal((user.ID, user.LastName), (found.ID, found.LastName));
			// Single holds because the institution and the user name were made for this test
			// alone.
			Assert.Equal(user.ID, (int)Rows(User.GetUserInfoByNTUserName(nt)).Single()["ID"]);
			Assert.Equal(user.ID, (int)Rows(User.GetQuickListByInstitutionId(inst.ID)).Single()["ID"]);
			Assert.True(Has(User.GetQuickList(), "ID", user.ID));
		}

		[Fact]
		public void UserValidation()
		{
			var inst = NewInstitution(U(7), NewAdministrativeUnit());
			var taken = NewUser(inst.ID, Nt());
			var user = User.AddRecord(Con());
			user.NtUserName = taken.NtUserName;
			user.LastName = "Other";
			user.FirstName = "Person";
			user.PrimaryInstitution = inst.ID;
			// The user is new and its NtUserName matches another row, so it is flagged Invalid
			// with a message about the existing value.
			var rs = user.Validate();
			Assert.Equal((ReturnStatusIndicator.Invalid, "NtUserName"), (rs.Status, rs.PropertyName));
			Assert.Contains("already exists", rs.ErrorText);
			Assert.Throws<WelneriaValidationException>(() => user.Save());

			// saving a user again is no duplicate of itself
			taken.Nickname = "Nick";
			Assert.Equal(ReturnStatusIndicator.Valid, taken.Validate().Status);
			// nor is a user whose id has four digits, as every installation's identity column reaches
			int id = Math.Max(1000, Convert.ToInt32(Scalar("SELECT MAX(Id) FROM VtkUsers")) + 1);
			// Written by plain SQL with an explicit Id, bypassing User.Save, so that the id can be
			// chosen.
			Scalar("INSERT INTO VtkUsers (Id, NtUserName, LastName, FirstName, PrimaryInstitutionFK, Ver) VALUES (" + id + ", '" + Nt() + "', 'Four', 'Digits', " + inst.ID + ", 1)");
			Assert.Equal(ReturnStatusIndicator.Valid, new User(id, Con()).Validate().Status);
		}

		[Fact]
		public void UserRoleRoundTripAndLists()
		{
			var inst = NewInstitution(U(7), NewAdministrativeUnit());
			string nt = Nt();
			var user = NewUser(inst.ID, nt);
			string roleName = "Role " + U(8);
			int role = NewRole(roleName);

			var ur = UserRole.AddRecord(Con());
			ur.InstitutionId = inst.ID;
			ur.UserId = user.ID;
			ur.RoleId = role;
			ur.Save();
			var loaded = new UserRole(ur.ID, Con());
			Assert.Equal((inst.ID, user.ID, role), (loaded.InstitutionId, loaded.UserId, loaded.RoleId));

			// Each list query is filtered by the new institution and role, so exactly one row is
			// expected.
			Assert.Equal(user.ID, (int)Rows(UserRole.GetUsersByStationRoleId(role, inst.ID, Con())).Single()["UserId"]);
			Assert.Equal(user.ID, (int)Rows(UserRole.GetUsersByStationRoleName(roleName, inst.ID, Con())).Single()["UserId"]);
			// Returns a DataSet with two named tables: the roles the user holds at each site, and
			// the list of those sites.
			var atSites = UserRole.GetUserRoleAtSites(nt, Con());
			Assert.Equal(roleName, (string)atSites.Tables["UserRolesAtSites"].Rows.Cast<DataRow>().Single()["RoleName"]);
			Assert.Equal(inst.ID, (int)atSites.Tables["UserRoleInstitutionList"].Rows.Cast<DataRow>().Single()["InstitutionId"]);
			Assert.Equal(role, (int)Rows(UserRole.GetUserRolesAtSite(user.ID, inst.ID)).Single()["RoleId"]);
			Assert.Equal(1, UserRole.GetUserRolesDRAtSite(user.ID, inst.ID).Count);
			Assert.True(Has(UserRole.GetQuickList(), "ID", ur.ID));

			int other = NewRole("Role " + U(8));
			loaded.RoleId = other;
			loaded.Save();
			Assert.Equal(other, new UserRole(ur.ID, Con()).RoleId);

			loaded.Delete();
			loaded.Save();
			// Deleting the assignment empties the user's roles at that site.
			Assert.Empty(Rows(UserRole.GetUserRolesAtSite(user.ID, inst.ID)));
		}

		[Fact]
		public void UserRoleValidation()
		{
			var inst = NewInstitution(U(7), NewAdministrativeUnit());
			var user = NewUser(inst.ID, Nt());
			var ur = UserRole.AddRecord(Con());
			ur.InstitutionId = inst.ID;
			ur.UserId = user.ID;
			// No role row is expected to have id int.MaxValue, so the role check fails with
			// Invalid on RoleId before any insert.
			ur.RoleId = int.MaxValue;
			var rs = ur.Validate();
			Assert.Equal((ReturnStatusIndicator.Invalid, "RoleId"), (rs.Status, rs.PropertyName));
			Assert.Throws<WelneriaValidationException>(() => ur.Save());
		}

		[Fact]
		public void ReadOnlyTablesLoadAndLookUp()
		{
			int stateId = NewState();
			var state = new State(stateId, Con());
			Assert.Equal(("ZZ", "99"), (state.Abbreviation, state.VACode));
			Assert.True(Has(State.GetQuickList(), "StateName", state.StateName));

			int unitId = NewAdministrativeUnit();
			var unit = new AdministrativeUnit(unitId, Con());
			Assert.Equal((23, "VISN"), (unit.UnitNumber, unit.Type));
			Assert.True(Has(AdministrativeUnit.GetQuickList(), "ID", unitId));

			string roleName = "Role " + U(8);
			int roleId = NewRole(roleName);
			Assert.Equal(roleName, new Role(roleId, Con()).RoleName);
			Assert.Equal(roleId, Role.GetIdForRole(roleName));
			Assert.True(Has(Role.GetQuickList(), "ID", roleId));

			string culture = "x-" + U(6);
			// The culture is "x-" plus six random hex characters, so GetIdForCulture finds only
			// this language.
			var lp = new P.spI_VtkLanguages { ConnectionString = ApplicationConnection.GetConnectionString(), _LanguageName = "Testish", _Culture = culture, _CultureIdentifier = "0x0409", _CountryOrRegion = "Nowhere" };
			Assert.True(new S.spI_VtkLanguages().Execute(ref lp));
			var language = new Language((int)lp._Id, Con());
			// LanguageWithLocale joins the language name and the country or region in parentheses.
			Assert.Equal("Testish (Nowhere)", language.LanguageWithLocale);
			Assert.Equal(language.ID, Language.GetIdForCulture(culture));
			Assert.True(Has(Language.GetQuickList(), "ID", language.ID));

			// Picks a random day from a span of 36000 days starting far ahead, so holidays of
			// earlier runs seldom fall on it or on the day after.
			var day = new DateTime(2150, 1, 1).AddDays(new Random().Next(36000));
			int holidayId = NewHoliday(day);
			Assert.Equal((day, true), (new Holiday(holidayId, Con()).ObservanceDate, new Holiday(holidayId, Con()).IsFederalHoliday));
			Assert.True(Holiday.IsHoliday(day));
			Assert.False(Holiday.IsHoliday(day.AddDays(1)));
			Assert.True(Has(Holiday.GetQuickList(), "ID", holidayId));
		}

		[Fact]
		public void GeneratedWrappersUpdateAndDeleteARole()
		{
			string cs = ApplicationConnection.GetConnectionString();
			int id = NewRole("Role " + U(8));

			// ConsiderNull = false: only the values sent change
			var u = new P.spU_VtkRoles { ConnectionString = cs, _Id = id, _RoleName = "Renamed " + U(8), _ConsiderNull = false };
			Assert.True(new S.spU_VtkRoles().Execute(ref u));
			var role = new Role(id, Con());
			// Description still holds the value NewRole gave it, because only the name was sent.
			Assert.Equal(((string)u._RoleName, "Test role"), (role.RoleName, role.Description));

			// ConsiderNull = true: a value not sent becomes NULL
			u = new P.spU_VtkRoles { ConnectionString = cs, _Id = id, _RoleName = role.RoleName, _ConsiderNull = true };
			Assert.True(new S.spU_VtkRoles().Execute(ref u));
			// The NULL written to Description reads back as string.Empty through Role.
			Assert.Equal(string.Empty, new Role(id, Con()).Description);

			var d = new P.spD_VtkRoles { ConnectionString = cs, _Id = id };
			Assert.True(new S.spD_VtkRoles().Execute(ref d));
			Assert.False(Role.DoesExist(id));
		}
	}
}
