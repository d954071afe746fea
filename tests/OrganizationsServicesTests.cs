/*
 * Tests Organization, Service, ScheduleWorkday, StationParameters, AffiliatedOrganization and its
 * collection, and Award against the database shared by the "Database" collection. The helper
 * methods build entities with random codes drawn from a range and unique names, and most of them
 * leave the entity unsaved so a test can change fields before Save. Most round trips follow the
 * same order: AddRecord, set fields, Save, reload by ID, change, Save, reload, then Delete
 * followed by Save and a DoesExist check. Rows from other tests stay in the tables, so list
 * assertions keep only the IDs the test created itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welneria.Fennodex.Utility;
using Welneria.Vtk.Common;
using Welneria.Vtk.Kernel.Common;
using Xunit;
using static Welneria.Vtk.Tests.TestRows;

namespace Welneria.Vtk.Tests
{
	// Organizations, services, schedule workdays, station parameters, affiliated organizations, awards
	[Collection("Database")]
	public class OrganizationsServicesTests
	{
		/// <summary>
		/// Offsets first by Next() modulo span and returns the number as a string. For example, if
		/// Next() returns 1234, then Code(900, 100) gives 900 + 34 = "934".
		/// </summary>
		static string Code(int first, int span) => (first + Next() % span).ToString();

		// an institution with its station parameters, saved through StationParameters
		static int NewStation()
		{
			// The StationParameters row takes its ID from a new institution and does not generate
			// one, so the returned ID works as a station ID for organizations and services.
			StationParameters p = StationParameters.AddRecord(appCon);
			p.ID = NewInstitutionInState();
			// "L" is one of the keys that GetMealAuthorizationList returns, and validation rejects
			// other values such as "X".
			p.MealAuthorization = "L";
			p.Save();
			return p.ID;
		}

		/// <summary>
		/// Returns the organization unsaved. National scope "N" goes with int.MinValue as the
		/// station ID, and local scope "L" goes with a real station.
		/// </summary>
		static Organization NewOrganization(string code, string scope, int station)
		{
			Organization o = Organization.AddRecord(appCon);
			o.Code = code;
			o.OrganizationName = Unique("Org ");
			o.Scope = scope;
			o.StationId = station;
			return o;
		}

		/// <summary>
		/// Returns the service unsaved and follows the same scope and station convention as
		/// NewOrganization.
		/// </summary>
		static Service NewService(string code, string scope, int station)
		{
			Service s = Service.AddRecord(appCon);
			s.Code = code;
			s.ServiceName = Unique("Service ");
			s.Scope = scope;
			s.StationId = station;
			return s;
		}

		[Fact]
		public void OrganizationRoundTrip()
		{
			// Inserts a membership status row directly and returns its ID, which becomes the
			// foreign key in NACMembershipStatusId.
			int nac = Insert("VtkNACStatuses", "MembershipStatus, Ver", "'" + Unique("Member ") + "', 1");
			Organization o = NewOrganization(Code(100, 800), "N", int.MinValue);
			o.Abbreviation = "ORG";
			o.IsOnNationalAdvisoryCommittee = true;
			o.NACMembershipStatusId = nac;
			o.AnnualJointReviewMonth = 4;
			o.Save();
			Assert.True(o.ID > 0);

			Organization loaded = new Organization(o.ID, appCon);
			// IsInactive and IsNACExecutiveMember were never set, so they must read back false.
			// The int.MinValue station must also round-trip unchanged.
			Assert.Equal((o.Code, o.OrganizationName, "ORG", false, "N", int.MinValue, true, false, nac, 4),
				(loaded.Code, loaded.OrganizationName, loaded.Abbreviation, loaded.IsInactive, loaded.Scope, loaded.StationId,
				loaded.IsOnNationalAdvisoryCommittee, loaded.IsNACExecutiveMember, loaded.NACMembershipStatusId, loaded.AnnualJointReviewMonth));

			loaded.IsInactive = true;
			loaded.Abbreviation = string.Empty;
			// Clearing the status to int.MinValue has to persist. AnnualJointReviewMonth was not
			// touched, so it must still read 4 afterwards.
			loaded.NACMembershipStatusId = int.MinValue;
			loaded.Save();
			Organization changed = new Organization(o.ID, appCon);
			Assert.Equal((true, string.Empty, int.MinValue, 4), (changed.IsInactive, changed.Abbreviation, changed.NACMembershipStatusId, changed.AnnualJointReviewMonth));

			// Delete only marks the object, and the following Save removes the row. DoesExist then
			// confirms that the row is gone.
			changed.Delete();
			changed.Save();
			Assert.False(Organization.DoesExist(o.ID));
		}

		[Fact]
		public void OrganizationLists()
		{
			int station = NewStation(), other = NewStation();
			// Creates one national organization and three local ones with codes from 900 to 999.
			// Two of the local ones belong to this station (one of them is marked inactive below),
			// and the third belongs to the other station.
			Organization national = NewOrganization(Code(100, 800), "N", int.MinValue), local = NewOrganization(Code(900, 100), "L", station),
				inactive = NewOrganization(Code(900, 100), "L", station), elsewhere = NewOrganization(Code(900, 100), "L", other);
			inactive.IsInactive = true;
			foreach (Organization o in new[] { national, local, inactive, elsewhere })
				o.Save();
			int[] mine = { national.ID, local.ID, inactive.ID, elsewhere.ID };
			// Keeps only this test's IDs and sorts them. The expected arrays list IDs in save
			// order, so they match only while the database hands out increasing IDs.
			Func<DataSet, int[]> ours = ds => Ids(ds).Where(mine.Contains).OrderBy(i => i).ToArray();

			// A site's active list contains the national organization plus the active local ones
			// of that station. It leaves out the inactive one and the one at the other station.
			Assert.Equal(new[] { national.ID, local.ID }, ours(Organization.GetSiteActiveQuickListByName(station)));
			Assert.Equal(new[] { national.ID, local.ID }, ours(Organization.GetSiteActiveQuickListByCode(station)));
			// The national list ignores every local organization, whether active or not.
			Assert.Equal(new[] { national.ID }, ours(Organization.GetNationalQuickListByCode()));
			// The active list spans all stations but drops inactive rows. The plain quick list on
			// the next line keeps all four.
			Assert.Equal(new[] { national.ID, local.ID, elsewhere.ID }, ours(Organization.GetActiveQuickList()));
			Assert.Equal(mine, ours(Organization.GetQuickList()));
			// The per-station list includes inactive local organizations but leaves out those of
			// other stations.
			Assert.Equal(new[] { national.ID, local.ID, inactive.ID }, ours(Organization.GetOrganizationsQuickList(station)));
			DataRow row = Organization.GetQuickList().Tables[0].Rows.Cast<DataRow>().Single(r => (int)r["ID"] == local.ID);
			// DisplayName is composed as the name followed by the code in parentheses.
			Assert.Equal(local.OrganizationName + " (" + local.Code + ")", row["DisplayName"]);
		}

		[Fact]
		public void OrganizationValidation()
		{
			Organization first = NewOrganization(Code(100, 800), "N", int.MinValue);
			first.Save();

			Organization twin = NewOrganization(first.Code, "N", int.MinValue);
			// A code that is already in use fails with PropertyName "Code", and Save throws for
			// the same property.
			ReturnStatus rs = twin.Validate();
			Assert.Equal((ReturnStatusIndicator.Failure, "Code"), (rs.Status, rs.PropertyName));
			Assert.Equal("Code", Assert.Throws<WelneriaValidationException>(() => twin.Save()).PropertyName);

			// Each fix uncovers the next check, because Validate reports one property at a time:
			// name, then station, then abbreviation.
			twin.Code = Code(100, 800);
			twin.OrganizationName = first.OrganizationName;
			Assert.Equal("OrganizationName", twin.Validate().PropertyName);
			twin.OrganizationName = Unique("Org ");
			// 999999 stands for a station ID that does not exist.
			twin.StationId = 999999;
			Assert.Equal("StationId", twin.Validate().PropertyName);
			twin.StationId = int.MinValue;
			// The seven-character "TOOLONG" is rejected for organizations, while the
			// three-character "ORG" is accepted in the round trip.
			twin.Abbreviation = "TOOLONG";
			Assert.Equal("Abbreviation", twin.Validate().PropertyName);
			twin.Abbreviation = string.Empty;
			Assert.Equal(ReturnStatusIndicator.Success, twin.Validate().Status);
		}

		[Fact]
		public void ServiceRoundTrip()
		{
			int station = NewStation();
			Service s = NewService(Code(800, 100), "L", station);
			s.Subdivision = "Ward B";
			// A seven-character abbreviation is accepted for services, unlike for organizations.
			s.Abbreviation = "SVCABBR";
			s.Save();
			Assert.True(s.ID > 0);

			Service loaded = new Service(s.ID, appCon);
			// ServiceWithSubdivision joins the name and the subdivision with " - ", so for this
			// service it is ServiceName + " - Ward B".
			Assert.Equal((s.Code, s.ServiceName, "Ward B", "SVCABBR", "L", station, s.ServiceName + " - Ward B"),
				(loaded.Code, loaded.ServiceName, loaded.Subdivision, loaded.Abbreviation, loaded.Scope, loaded.StationId, loaded.ServiceWithSubdivision));

			loaded.Subdivision = string.Empty;
			loaded.Abbreviation = string.Empty;
			loaded.Save();
			Service changed = new Service(s.ID, appCon);
			// Once the subdivision is empty, ServiceWithSubdivision falls back to the bare service
			// name.
			Assert.Equal((string.Empty, string.Empty, s.ServiceName), (changed.Subdivision, changed.Abbreviation, changed.ServiceWithSubdivision));

			changed.Delete();
			changed.Save();
			Assert.False(Service.DoesExist(s.ID));
		}

		[Fact]
		public void ServiceLists()
		{
			int station = NewStation(), other = NewStation();
			// The national service gets a three-digit code from 100 to 599 plus a letter. The
			// games service is national with a plain code from 600 to 699, and the two local
			// services use codes from 800 to 899 at different stations.
			Service national = NewService(Code(100, 500) + "A", "N", int.MinValue), local = NewService(Code(800, 100), "L", station),
				elsewhere = NewService(Code(800, 100), "L", other), games = NewService(Code(600, 100), "N", int.MinValue);
			national.Subdivision = "Clinic";
			// Takes the first five characters of a unique string, so the abbreviation can be used
			// as a filter below.
			games.Abbreviation = Unique("G").Substring(0, 5);
			foreach (Service s in new[] { national, local, elsewhere, games })
				s.Save();
			int[] mine = { national.ID, local.ID, elsewhere.ID, games.ID };
			Func<DataSet, int[]> ours = ds => Ids(ds).Where(mine.Contains).OrderBy(i => i).ToArray();

			// The site list sorted by name leaves out the games service. The list sorted by code
			// on the next line includes it.
			Assert.Equal(new[] { national.ID, local.ID }, ours(Service.GetSiteQuickListByName(station)));
			Assert.Equal(new[] { national.ID, local.ID, games.ID }, ours(Service.GetSiteQuickListByCode(station)));
			Assert.Equal(new[] { national.ID, games.ID }, ours(Service.GetNationalQuickListByCode()));
			Assert.Equal(mine, ours(Service.GetQuickList()));
			DataRow row = Service.GetQuickList().Tables[0].Rows.Cast<DataRow>().Single(r => (int)r["ID"] == national.ID);
			// The service display name includes the subdivision between the name and the
			// parenthesized code.
			Assert.Equal(national.ServiceName + " -  Clinic (" + national.Code + ")", row["DisplayName"]);

			// Of this test's services, only the games service appears in the games list. Filtering
			// by its abbreviation keeps it, and "NONE" matches none of them.
			Assert.Equal(new[] { games.ID }, ours(Service.GetQuickListForGames()));
			Assert.Equal(new[] { games.ID }, ours(Service.GetQuickListForGames(games.Abbreviation)));
			Assert.Empty(ours(Service.GetQuickListForGames("NONE")));

			// IsUniqueCode: a local code is unique per station, a national one everywhere
			Service twin = NewService(local.Code, "L", station);
			// ValidateRelations applies the uniqueness rule: the same local code fails at the same
			// station and passes once the service moves to a fresh station.
			Assert.Equal(ReturnStatusIndicator.Failure, twin.ValidateRelations().Status);
			twin.StationId = NewStation();
			Assert.Equal(ReturnStatusIndicator.Success, twin.ValidateRelations().Status);
			// A national code collides even though no station is involved.
			Assert.Equal(ReturnStatusIndicator.Failure, NewService(national.Code, "N", int.MinValue).ValidateRelations().Status);
		}

		[Fact]
		public void ServiceValidation()
		{
			int station = NewStation();
			// "123" is a local code outside the range from 800 to 899, and the error text names
			// that range.
			Service s = NewService("123", "L", station);
			ReturnStatus rs = s.Validate();
			Assert.Equal(ReturnStatusIndicator.Failure, rs.Status);
			Assert.Contains("800-899", rs.ErrorText);
			Assert.Throws<WelneriaValidationException>(() => s.Save());

			// National scope with a station still set is rejected, and the error mentions scope
			// 'L'.
			s.Scope = "N";
			Assert.Contains("scope of 'L'", s.Validate().ErrorText);
			s.StationId = int.MinValue;
			s.Code = "12";
			// A two-digit national code fails with a message that shows the expected ###U pattern.
			// The valid form, used elsewhere, is three digits and a letter.
			Assert.Contains("###U", s.Validate().ErrorText);
			s.Code = Code(100, 500) + "B";
			s.ServiceName = string.Empty;
			Assert.Equal("ServiceName", s.Validate().PropertyName);

			// Saving a national service here gives the next checks a real name and abbreviation to
			// collide with.
			Service first = NewService(Code(100, 500) + "C", "N", int.MinValue);
			first.Abbreviation = U(7);
			first.Save();
			s.ServiceName = first.ServiceName;
			Assert.Equal("ServiceName", s.Validate().PropertyName);
			s.ServiceName = Unique("Service ");
			// abbreviations are compared on all their seven characters
			s.Abbreviation = first.Abbreviation.Substring(0, 6) + "x";
			Assert.Equal(ReturnStatusIndicator.Success, s.Validate().Status);
			s.Abbreviation = first.Abbreviation;
			Assert.Equal("Abbreviation", s.Validate().PropertyName);
		}

		static string FreeWorkdayCode()
		{
			// Collects every workday code in use. The helper then returns the first single
			// character from A–Z and 0–9 that is free, and First throws once all 36 are taken.
			HashSet<string> used = new HashSet<string>(ScheduleWorkday.GetQuickList().Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["Code"]));
			return "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".Select(c => c.ToString()).First(c => !used.Contains(c));
		}

		[Fact]
		public void ScheduleWorkdayRoundTripAndList()
		{
			// Unlike the other entities, ScheduleWorkday is created and loaded without a
			// connection argument.
			ScheduleWorkday w = ScheduleWorkday.AddRecord();
			w.Code = FreeWorkdayCode();
			w.Days = "Monday to Friday";
			w.AppearsAs = "Mo-Fr";
			w.Save();
			Assert.True(w.ID > 0);

			ScheduleWorkday loaded = new ScheduleWorkday(w.ID);
			Assert.Equal((w.Code, "Monday to Friday", "Mo-Fr"), (loaded.Code, loaded.Days, loaded.AppearsAs));
			DataRow row = ScheduleWorkday.GetQuickList().Tables["ScheduleWorkdayList"].Rows.Cast<DataRow>().Single(r => (int)r["ID"] == w.ID);
			// DisplayName puts AppearsAs first and the code in parentheses after it.
			Assert.Equal("Mo-Fr (" + w.Code + ")", row["DisplayName"]);

			loaded.Days = "Weekdays";
			loaded.Save();
			Assert.Equal("Weekdays", new ScheduleWorkday(w.ID).Days);

			loaded.Delete();
			loaded.Save();
			Assert.False(ScheduleWorkday.DoesExist(w.ID));
		}

		[Fact]
		public void ScheduleWorkdayValidation()
		{
			ScheduleWorkday first = ScheduleWorkday.AddRecord();
			first.Code = FreeWorkdayCode();
			first.Days = "Saturday";
			first.AppearsAs = "Sa";
			first.Save();

			ScheduleWorkday twin = ScheduleWorkday.AddRecord();
			twin.Code = first.Code;
			twin.Days = "Sunday";
			twin.AppearsAs = "Su";
			ReturnStatus rs = twin.Validate();
			// A duplicate workday code yields Warning rather than Failure, and Save still throws.
			Assert.Equal((ReturnStatusIndicator.Warning, "Code", "The code already exists, please try another code."), (rs.Status, rs.PropertyName, rs.ErrorText));
			Assert.Throws<WelneriaValidationException>(() => twin.Save());
			// Two characters are rejected, so a workday code is a single character.
			twin.Code = "XY";
			Assert.Equal("Code", twin.Validate().PropertyName);
			twin.Code = FreeWorkdayCode();
			// "Sunday only" is rejected as AppearsAs, while short forms such as "Mo-Fr" are
			// accepted.
			twin.AppearsAs = "Sunday only";
			Assert.Equal("AppearsAs", twin.Validate().PropertyName);
			// Deleting the saved workday frees its code. Only 36 single-character codes exist, and
			// later runs need free ones.
			first.Delete();
			first.Save();
		}

		[Fact]
		public void StationParametersRoundTrip()
		{
			int language = NewLanguage();
			StationParameters p = StationParameters.AddRecord(appCon);
			p.ID = NewInstitutionInState();
			p.IntroductoryText = "Welcome";
			p.DefaultLanguageId = language;
			p.NumberOfMeals = 2;
			p.MealAuthorization = "T";
			p.IsSaturdayMeal = true;
			p.MealPrice = 4.25m;
			p.DurationForMeal1 = 4;
			p.CutOffTimeForMeal1 = "1000";
			p.Save();

			StationParameters loaded = new StationParameters(p.ID, appCon);
			// AlternateLanguageId was never set and reads back int.MinValue. IsSundayMeal defaults
			// to false.
			Assert.Equal(("Welcome", language, int.MinValue, 2, "T", true, false, 4.25m, 4, "1000"),
				(loaded.IntroductoryText, loaded.DefaultLanguageId, loaded.AlternateLanguageId, loaded.NumberOfMeals, loaded.MealAuthorization,
				loaded.IsSaturdayMeal, loaded.IsSundayMeal, loaded.MealPrice, loaded.DurationForMeal1, loaded.CutOffTimeForMeal1));

			loaded.IsSaturdayMeal = false;
			loaded.IsHolidayMeal = true;
			loaded.IntroductoryText = string.Empty;
			loaded.Save();
			StationParameters changed = new StationParameters(p.ID, appCon);
			Assert.Equal((false, true, string.Empty, 2), (changed.IsSaturdayMeal, changed.IsHolidayMeal, changed.IntroductoryText, changed.NumberOfMeals));

			// station parameters are never deleted
			changed.Delete();
			// Save throws after Delete, and the row remains.
			Assert.Throws<WelneriaValidationException>(() => changed.Save());
			Assert.True(StationParameters.DoesExist(p.ID));
		}

		[Fact]
		public void StationParametersListsAndMealTicketParameters()
		{
			StationParameters p = StationParameters.AddRecord(appCon);
			p.ID = NewInstitutionInState();
			p.NumberOfMeals = 2;
			p.MealAuthorization = "L";
			p.IsSundayMeal = true;
			p.MealPrice = 3.5m;
			p.DurationForMeal1 = 3;
			p.CutOffTimeForMeal1 = "0900";
			p.DurationForMeal2 = 5;
			p.CutOffTimeForMeal2 = "1300";
			p.Save();

			Assert.Contains(p.ID, Ids(StationParameters.GetQuickList()));
			DataRow row = StationParameters.GetQuickList(p.ID).Tables["StationParametersList"].Rows.Cast<DataRow>().Single();
			// The per-station list exposes the meal 1 values under CutOffTimeForMeal and
			// DurationForMeal ("0900" and 3), not the meal 2 values.
			Assert.Equal((p.ID, 3.5m, "0900", 3), ((int)row["ID"], (decimal)row["MealPrice"], (string)row["CutOffTimeForMeal"], (int)row["DurationForMeal"]));

			DataRow meal = StationParameters.GetInstitutionMealTicketParams(p.ID).Tables["MealParams"].Rows.Cast<DataRow>().Single();
			Assert.Equal((2, "L", true, 3.5m), ((int)meal["NumberOfMeals"], (string)meal["MealAuthorization"], (bool)meal["IsSundayMeal"], (decimal)meal["MealPrice"]));

			// The DR parameters are positional: Column1 is the 2 meals and Column4 is true like
			// IsSundayMeal, while Column3 stays false. Column6 is the price, and Column7 to
			// Column10 hold the duration and cut-off for meals 1 and 2.
			NameObjectCollection dr = (NameObjectCollection)StationParameters.GetInstitutionDRMealTicketParams(p.ID).Get(0);
			Assert.Equal((2, false, true, 3.5m, 3, "0900", 5, "1300"), ((int)dr.Get("Column1"), (bool)dr.Get("Column3"), (bool)dr.Get("Column4"),
				(decimal)dr.Get("Column6"), (int)dr.Get("Column7"), (string)dr.Get("Column8"), (int)dr.Get("Column9"), (string)dr.Get("Column10")));
			// The authorization keys come back in the order "L", then "T".
			Assert.Equal(new[] { "L", "T" }, StationParameters.GetMealAuthorizationList(appCon).Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["Key"]));
		}

		[Fact]
		public void StationParametersValidation()
		{
			StationParameters p = StationParameters.AddRecord(appCon);
			// A nonexistent institution ID yields Invalid with PropertyName "Id", and Save throws.
			p.ID = 999999;
			ReturnStatus rs = p.Validate();
			Assert.Equal((ReturnStatusIndicator.Invalid, "Id"), (rs.Status, rs.PropertyName));
			Assert.Throws<WelneriaValidationException>(() => p.Save());

			p.ID = NewInstitutionInState();
			p.MealAuthorization = "X";
			Assert.Equal("MealAuthorization", p.Validate().PropertyName);
			p.MealAuthorization = "L";
			p.DefaultLanguageId = 999999;
			Assert.Equal("DefaultLanguageId", p.Validate().PropertyName);
			p.DefaultLanguageId = int.MinValue;
			// StationParameters reports success as Valid, whereas Organization and Service report
			// Success and Award reports Ok.
			Assert.Equal(ReturnStatusIndicator.Valid, p.Validate().Status);
		}

		[Fact]
		public void AffiliatedOrganizationRoundTripAndList()
		{
			int station = NewStation();
			Organization first = NewOrganization(Code(900, 100), "L", station), second = NewOrganization(Code(100, 800), "N", int.MinValue);
			first.Save();
			second.Save();

			// AddRecord takes the station, so StationId is set before OrganizationId.
			AffiliatedOrganization a = AffiliatedOrganization.AddRecord(station, appCon);
			a.OrganizationId = first.ID;
			a.Save();
			Assert.True(a.ID > 0);
			AffiliatedOrganization loaded = new AffiliatedOrganization(a.ID, appCon);
			Assert.Equal((station, first.ID), (loaded.StationId, loaded.OrganizationId));

			loaded.OrganizationId = second.ID;
			loaded.Save();
			Assert.Equal(second.ID, new AffiliatedOrganization(a.ID, appCon).OrganizationId);
			DataRow row = AffiliatedOrganization.GetQuickList(station).Tables[0].Rows.Cast<DataRow>().Single();
			// The affiliation list shows only the organization's name as DisplayName, with no
			// code.
			Assert.Equal((a.ID, second.OrganizationName), ((int)row["ID"], (string)row["DisplayName"]));

			loaded.Delete();
			loaded.Save();
			Assert.False(AffiliatedOrganization.DoesExist(a.ID));

			// The station 999999 does not exist, so Validate reports Invalid on StationId.
			// Validate runs twice to fill the tuple.
			AffiliatedOrganization bad = AffiliatedOrganization.AddRecord(999999, appCon);
			bad.OrganizationId = first.ID;
			Assert.Equal((ReturnStatusIndicator.Invalid, "StationId"), (bad.Validate().Status, bad.Validate().PropertyName));
			bad.StationId = station;
			bad.OrganizationId = 999999;
			// A nonexistent organization is reported on OrganizationId, and Save throws.
			Assert.Equal("OrganizationId", bad.Validate().PropertyName);
			Assert.Throws<WelneriaValidationException>(() => bad.Save());
		}

		[Fact]
		public void AffiliatedOrganizationCollection()
		{
			int station = NewStation();
			Organization[] orgs = Enumerable.Range(0, 3).Select(i => NewOrganization(Code(900, 100), "L", station)).ToArray();
			foreach (Organization o in orgs)
				o.Save();

			AffiliatedOrganizationCollection coll = new AffiliatedOrganizationCollection(station, appCon);
			// A fresh station has no affiliations, so the collection starts empty.
			Assert.Equal(0, coll.Count);
			AffiliatedOrganization a, b;
			// Add creates a member inside the collection and hands it back through out. Both
			// members point to the same organization on purpose.
			coll.Add(out a);
			a.OrganizationId = orgs[0].ID;
			coll.Add(out b);
			b.OrganizationId = orgs[0].ID;
			ReturnStatus rs = coll.ValidateCollection();
			// Collection validation catches the duplicate organization and qualifies the property
			// with the member type's name.
			Assert.Equal((ReturnStatusIndicator.Invalid, "AffiliatedOrganization.OrganizationId"), (rs.Status, rs.PropertyName));
			Assert.Throws<WelneriaValidationException>(() => coll.Save());

			b.OrganizationId = orgs[1].ID;
			coll.Save();
			AffiliatedOrganizationCollection reloaded = new AffiliatedOrganizationCollection(station, appCon);
			List<int> seen = new List<int>();
			AffiliatedOrganizationEnumerator e = reloaded.GetEnumerator();
			while (e.MoveNext())
				seen.Add(e.Current.OrganizationId);
			Assert.Equal(new[] { orgs[0].ID, orgs[1].ID }, seen.OrderBy(i => i));
			// GetObjectForId returns the same instance that the indexer holds, not a copy loaded
			// again.
			Assert.Same(reloaded[0], reloaded.GetObjectForId(reloaded[0].ID));
			Assert.Equal(0, reloaded.IndexOf(reloaded[0]));

			// Deleting through the collection takes effect on Save, which leaves only b.
			reloaded.Delete(reloaded.GetObjectForId(a.ID));
			reloaded.Save();
			Assert.Equal(new[] { b.ID }, reloaded.Cast<AffiliatedOrganization>().Select(x => x.ID));

			// the DataSet approach: add one row, delete another
			DataSet ds = Welneria.Vtk.Common.AffiliatedOrganizationCollection.GetCollectionDataSet(station);
			DataTable t = ds.Tables["AffiliatedOrganizationCollection"];
			// After the deletion above, b's row is the only row in the table.
			Assert.Equal((b.ID, orgs[1].ID), ((int)t.Rows[0]["ID"], (int)t.Rows[0]["OrganizationId"]));
			// One call to SaveCollectionDataSet has to apply both the deleted row and the added
			// one, leaving only orgs[2].
			t.Rows[0].Delete();
			DataRow added = t.NewRow();
			added["StationId"] = station;
			added["OrganizationId"] = orgs[2].ID;
			t.Rows.Add(added);
			Welneria.Vtk.Common.AffiliatedOrganizationCollection.SaveCollectionDataSet(station, appCon, ds);
			Assert.Equal(new[] { orgs[2].ID }, new AffiliatedOrganizationCollection(station, appCon).Cast<AffiliatedOrganization>().Select(x => x.OrganizationId));
		}

		static string AwardCode()
		{
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			HashSet<string> used = new HashSet<string>(Award.GetQuickList().Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["AwardCode"]));
			// Walks the 36 × 36 = 1296 two-character codes in order, skips Next() % 1000 of them
			// and takes the first unused one. For example, a skip of 40 starts at "BE", and First
			// throws if no free code lies after the start point.
			return chars.SelectMany(x => chars.Select(y => x.ToString() + y)).Skip(Next() % 1000).First(c => !used.Contains(c));
		}

		static Award NewAward(int required, string type)
		{
			Award a = Award.AddRecord(appCon);
			a.AwardName = Unique("Award ");
			a.AwardCode = AwardCode();
			a.RequiredHours = required;
			// AwardHours is set equal to RequiredHours.
			a.AwardHours = required;
			a.AwardType = type;
			return a;
		}

		[Fact]
		public void AwardRoundTrip()
		{
			Award a = NewAward(100, "A");
			a.Save();
			Assert.True(a.ID > 0);

			Award loaded = new Award(a.ID, appCon);
			Assert.Equal((a.AwardName, a.AwardCode, 100, 100, "A"), (loaded.AwardName, loaded.AwardCode, loaded.RequiredHours, loaded.AwardHours, loaded.AwardType));

			loaded.AwardHours = 150;
			loaded.AwardType = string.Empty;
			loaded.Save();
			Award changed = new Award(a.ID, appCon);
			Assert.Equal((150, string.Empty), (changed.AwardHours, changed.AwardType));

			changed.Delete();
			changed.Save();
			Assert.False(Award.DoesExist(a.ID));
		}

		[Fact]
		public void AwardLists()
		{
			Award adult = NewAward(100000, "A"), youth = NewAward(100001, "Y");
			adult.Save();
			youth.Save();

			DataRow row = Award.GetQuickList().Tables["AwardList"].Rows.Cast<DataRow>().Single(r => (int)r["ID"] == adult.ID);
			Assert.Equal(adult.AwardName + " (" + adult.AwardCode + ")", row["DisplayName"]);
			// The exclusion argument is one string that lists both codes, and neither award may
			// appear in the result.
			int[] rest = Ids(Award.GetQuickListExclude("'" + adult.AwardCode + "', " + youth.AwardCode));
			Assert.DoesNotContain(adult.ID, rest);
			Assert.DoesNotContain(youth.ID, rest);
			// Excluding only the adult code keeps the youth award in the list.
			Assert.Contains(youth.ID, Ids(Award.GetQuickListExclude(adult.AwardCode)));
			Assert.Equal(new[] { "A", "Y", "O" }, Award.GetAwardTypeList().Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["Key"]));

			NameObjectCollection hours = Award.GetHoursDRForAwardId(youth.ID);
			// Column1 holds 100001. This is both the required hours and the award hours, so the
			// assertion cannot tell the two apart.
			Assert.Equal(100001, ((NameObjectCollection)hours.Get(0)).Get("Column1"));

			// potential awards: hours served past the adult award, none given yet; a terminated volunteer only on request
			int station = NewStation(), volunteer = Insert("VtkVolunteers", "LastName, FirstName, Ver", "'" + Unique("Vol") + "', 'Ann', 1");
			// The active profile has 99000 + 1500 = 100500 hours, which passes both thresholds,
			// and HoursLastAward 0 means no award yet.
			Insert("VtkVolunteerStationProfiles", "StationFK, VolunteerFK, PriorYearsHoursServed, CurrentYearHoursServed, HoursLastAward, Ver",
				station + ", " + volunteer + ", 99000, 1500, 0, 1");
			// The terminated profile has 200000 prior hours and no current-year hours, so its
			// total is 200000.
			Insert("VtkVolunteerStationProfiles", "StationFK, VolunteerFK, PriorYearsHoursServed, HoursLastAward, TerminationDate, Ver",
				station + ", " + volunteer + ", 200000, 0, '2020-01-01', 1");
			Func<string, int, (int, int)[]> potential = (type, terminated) => Award.GetQuickListBy_StationId(station, type, terminated, DateTime.Today).Tables[0]
				.Rows.Cast<DataRow>().Where(r => (int)r["AwardId"] == adult.ID || (int)r["AwardId"] == youth.ID).Select(r => ((int)r["AwardId"], (int)r["TotalHoursServed"])).ToArray();
			// Type "A" without terminated volunteers yields only the adult award at 100500.
			Assert.Equal(new[] { (adult.ID, 100500) }, potential("A", 0));
			// With no type filter and terminated volunteers included, each award appears for both
			// profiles, at 100500 and 200000.
			Assert.Equal(new[] { (adult.ID, 100500), (youth.ID, 100500), (adult.ID, 200000), (youth.ID, 200000) }, potential(null, 1).OrderBy(x => x.Item2).ThenBy(x => x.Item1));
		}

		[Fact]
		public void AwardValidation()
		{
			Award a = NewAward(10, "A");
			a.AwardName = string.Empty;
			ReturnStatus rs = a.Validate();
			// An empty name fails as Invalid with the exact required-value message shown, and Save
			// throws.
			Assert.Equal((ReturnStatusIndicator.Invalid, "AwardName", "'AwardName' is a required. No value is entered."), (rs.Status, rs.PropertyName, rs.ErrorText));
			Assert.Throws<WelneriaValidationException>(() => a.Save());

			Award first = NewAward(20, "Y");
			first.Save();
			a.AwardName = first.AwardName;
			Assert.Equal("AwardName", a.Validate().PropertyName);
			a.AwardName = Unique("Award ");
			a.AwardCode = first.AwardCode;
			Assert.Equal("AwardCode", a.Validate().PropertyName);
			a.AwardCode = AwardCode();
			// "AY" is rejected, and "O" is accepted. Only "A", "Y" and "O" appear in
			// GetAwardTypeList.
			a.AwardType = "AY";
			Assert.Equal("AwardType", a.Validate().PropertyName);
			a.AwardType = "O";
			Assert.Equal(ReturnStatusIndicator.Ok, a.Validate().Status);
		}
	}
}
