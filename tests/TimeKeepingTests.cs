/*
 * Checks the time-keeping business classes (volunteer hours, occasional hours, adjustments,
 * combination assignments) and the generated wrappers of the monthly tables against the test
 * database. Each test builds a World, a nested class that writes a station, volunteer, profile,
 * organization, schedule and service by plain SQL and then hands out unsaved business objects
 * filled with those ids. Records are saved through the business classes, and some are then set to
 * RecordStatus 'C' by plain SQL. The list, report and validation methods are checked against the
 * exact rows the test made.
 */
using System;
using System.Data;
using System.Linq;
using Welneria.Fennodex.Utility;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.TimeKeeping;
using Xunit;
using static Welneria.Vtk.Tests.TestRows;
using P = Welneria.Vtk.DataClasses.Parameters;
using S = Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.Tests
{
	// Volunteer hours, occasional hours, adjustments, combination assignments, the monthly tables' wrappers
	[Collection("Database")]
	public class TimeKeepingTests
	{
		/// <summary>
		/// A fixed past day, so no DateWorked is in the future, which validation rejects. The month
		/// and year arguments 3 and 2024 below are this day's, and the dates in the raw SQL are
		/// this day plus a few days.
		/// </summary>
		static readonly DateTime day = new DateTime(2024, 3, 5);
		// codes no other part's tests use: 'Q' and base-36 digits of a counter
		static string Code(int digits)
		{
			// Digits go least significant first, and only the lowest ones are kept. With Next()
			// returning 1000 and two digits, 1000 % 36 = 28 gives 'S', then 27 gives 'R', so the
			// code is "QSR".
			int n = Next();
			string code = "Q";
			for (int i = 0; i < digits; i++, n /= 36)
				code += "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"[n % 36];
			return code;
		}

		/// <summary>A station with its parameters, a volunteer with a profile there, and an organization, schedule and service,
		/// made by plain SQL (their owners' parts test their classes).</summary>
		class World
		{
			/// <summary>
			/// Ids of the rows the constructor inserts, and the codes that make up their
			/// combination code.
			/// </summary>
			public int Station, Volunteer, Profile, Organization, Schedule, Service;
			public string OrgCode, ScheduleCode, ServiceCode;

			/// <summary>
			/// scope is written into the organization's Scope column. A localStation of 0 leaves
			/// its StationFK NULL; any other value ties the organization to that station.
			/// </summary>
			public World(string scope = "N", int localStation = 0)
			{
				Station = NewInstitutionInState();
				Scalar("INSERT INTO VtkVoluntaryStationParameters (InstitutionFK, MealAuthorization, Ver) VALUES (" + Station + ", 'L', 1)");
				Volunteer = Insert("VtkVolunteers", "LastName, FirstName, Ver", "'" + Unique("Hours") + "', 'Vera', 1");
				Profile = Insert("VtkVolunteerStationProfiles", "StationFK, VolunteerFK, EntryDate, Ver", Station + ", " + Volunteer + ", '2020-01-01', 1");
				OrgCode = Code(2);
				// Matches the 'R' code of the schedule inserted below. Every World adds its own
				// schedule row with this same code.
				ScheduleCode = "R";
				ServiceCode = Code(3);
				Organization = Insert("VtkVolunteerOrganizations", "Code, OrganizationName, Scope, StationFK, Ver",
					"'" + OrgCode + "', '" + Unique("Org ") + "', '" + scope + "', " + (localStation == 0 ? "NULL" : localStation.ToString()) + ", 1");
				Schedule = Insert("VtkVolunteerScheduleWorkdays", "Code, Days, AppearsAs, Ver", "'R', 'Regular', 'Regular', 1");
				// These are Unicode literals. ServiceCode comes from Code(3), so it is four
				// characters long.
				Service = Insert("VtkBenefitingServices", "Code, ServiceName, Scope, Ver", "N'" + ServiceCode + "', N'" + Unique("Service ") + "', N'N', 1");
			}

			public VolunteerHours Hours(DateTime date, int hours)
			{
				// Returns the record unsaved, so a test can change fields, call Validate, or Save
				// it.
				VolunteerHours h = VolunteerHours.AddRecord(Volunteer, appCon);
				h.StationId = Station;
				h.OrganizationId = Organization;
				h.ScheduleId = Schedule;
				h.BenefitingServiceId = Service;
				h.DateWorked = date;
				h.HoursWorked = hours;
				return h;
			}

			public OccasionalHours Occasional(DateTime date, int hours, string comments)
			{
				OccasionalHours o = OccasionalHours.AddRecord();
				o.StationId = Station;
				o.OrganizationId = Organization;
				o.ServiceAssignmentId = Service;
				// Every occasional record made here has three people in the group.
				o.NumberInGroup = 3;
				o.TotalHours = hours;
				o.DateWorkProvided = date;
				o.Comments = comments;
				return o;
			}

			public CombinationAssignment Assignment()
			{
				CombinationAssignment c = CombinationAssignment.AddRecord(Profile, appCon);
				c.OrganizationId = Organization;
				c.WorkdayScheduleId = Schedule;
				c.BenefitingServiceId = Service;
				return c;
			}
		}

		[Fact]
		public void VolunteerHoursRoundTrip()
		{
			World w = new World();
			w.Hours(day, 4).Save();

			// Volunteer hours have no single id: a row is found by volunteer, station,
			// organization, schedule, service and date together.
			VolunteerHours loaded = new VolunteerHours(w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day, appCon);
			// A new row reads back with RecordStatus "E" and Version 1.
			Assert.Equal((w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day, 4, "E", 1),
				(loaded.VolunteerId, loaded.StationId, loaded.OrganizationId, loaded.ScheduleId, loaded.BenefitingServiceId, loaded.DateWorked,
				loaded.HoursWorked, loaded.RecordStatus, loaded.Version));

			loaded.HoursWorked = 7;
			loaded.Save();
			Assert.Equal(7, new VolunteerHours(w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day, appCon).HoursWorked);

			// Delete marks the record, and the Save after it removes the row.
			loaded.Delete();
			loaded.Save();
			Assert.False(VolunteerHoursBase.DoesExist(w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day));
		}

		[Fact]
		public void VolunteerHoursListsReportsAndLookups()
		{
			World w = new World();
			// Makes rows on day, day + 2 and day + 3; the last is the one the SQL below marks
			// closed.
			VolunteerHours first = w.Hours(day, 4), second = w.Hours(day.AddDays(2), 3), closed = w.Hours(day.AddDays(3), 2);
			foreach (VolunteerHours h in new[] { first, second, closed })
				h.Save();
			Scalar("UPDATE VtkVolunteerHours SET RecordStatus = 'C' WHERE VolunteerFK = " + w.Volunteer + " AND DateWorked = '2024-03-08'");	// as the month's close leaves it
			Assert.True(VolunteerHoursBase.DoesExist(w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day));
			Assert.False(VolunteerHoursBase.DoesExist(w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day.AddDays(1)));

			// CombinationCode joins the organization, schedule and service codes, here OrgCode +
			// "R" + ServiceCode.
			DataRow row = VolunteerHours.GetQuickList(w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day).Tables["VolunteerHourList"].Rows[0];
			Assert.Equal((4, w.OrgCode + "R" + w.ServiceCode), (Convert.ToInt32(row["HoursWorked"]), (string)row["CombinationCode"]));
			Assert.Equal(4, VolunteerHours.GetVolunteerHoursInstance(row, day, appCon).HoursWorked);
			// The closed row is left out of the list unless the last argument is true.
			Assert.Empty(VolunteerHours.GetQuickList(w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day.AddDays(3)).Tables[0].Rows);
			Assert.Single(VolunteerHours.GetQuickList(w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day.AddDays(3), true).Tables[0].Rows);

			Assert.Equal(3, VolunteerHours.GetVolunteerHoursInstance(w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day.AddDays(2), appCon).HoursWorked);
			// With no row on day + 1, this returns a new, unsaved record already filled with the
			// six key values.
			VolunteerHours fresh = VolunteerHours.GetVolunteerHoursInstance(w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day.AddDays(1), appCon);
			Assert.Equal((true, day.AddDays(1), w.Service), (fresh.IsNew, fresh.DateWorked, fresh.BenefitingServiceId));

			Func<DataSet, DateTime[]> dates = ds => ds.Tables[0].Rows.Cast<DataRow>().Select(r => (DateTime)r["DateWorked"]).ToArray();
			// March holds three rows. The closed one on day + 3 appears only with true, and April
			// has none.
			Assert.Equal(new[] { day, day.AddDays(2) }, dates(VolunteerHours.GetVolunteersMonthlyQuickList(w.Volunteer, w.Station, 3, 2024)));
			Assert.Equal(3, dates(VolunteerHours.GetVolunteersMonthlyQuickList(w.Volunteer, w.Station, 3, 2024, true)).Length);
			Assert.Empty(dates(VolunteerHours.GetVolunteersMonthlyQuickList(w.Volunteer, w.Station, 4, 2024)));
			// The DR lists return nested NameObjectCollections keyed "1", "2", and so on by row,
			// whose values are named "Column1", "Column2", and so on; "Column2" here holds the
			// volunteer id.
			NameObjectCollection dr = VolunteerHours.GetVolunteersDRMonthlyQuickList(w.Volunteer, w.Station, 3, 2024, false);
			Assert.Equal(2, dr.Count);
			Assert.Equal(w.Volunteer, Convert.ToInt32(((NameObjectCollection)dr.Get("1")).Get("Column2")));

			DataTable daily = VolunteerHours.GetQuickListForStationForDate(w.Station, day).Tables["VolunteerHourListDaily"];
			Assert.Equal((1, w.Volunteer), (daily.Rows.Count, Convert.ToInt32(daily.Rows[0]["VolunteerId"])));
			// The only row on day + 3 is closed, so the station's daily list for that day is
			// empty.
			Assert.Empty(VolunteerHours.GetQuickListForStationForDate(w.Station, day.AddDays(3)).Tables[0].Rows);
			// The last two strings are passed as a filter and an ORDER BY clause, written with the
			// query's table aliases.
			NameObjectCollection stationDay = VolunteerHours.GetQuickDRListForStationForDate(w.Station, day, false, "VH.HoursWorked > 1", " ORDER BY VRS.FullNameForReports");
			Assert.Equal((1, w.Volunteer), (stationDay.Count, Convert.ToInt32(((NameObjectCollection)stationDay.Get("1")).Get("Column10"))));
			Assert.Equal(4, Convert.ToInt32(((NameObjectCollection)VolunteerHours.GetQuickDRSortListForStationForDate(w.Station, day, string.Empty, string.Empty, "HoursWorked").Get("1")).Get("Column2")));

			// Other Worlds can have rows on the same day, so only this volunteer's rows are
			// counted.
			Assert.Single(VolunteerHours.GetQuickListForGamesByDate(day, w.ServiceCode).Tables[0].Rows.Cast<DataRow>().Where(r => Convert.ToInt32(r["VolunteerId"]) == w.Volunteer));
			Assert.Equal(new[] { day, day.AddDays(2) }, dates(VolunteerHours.GetQuickListForGamesByVolunteer(w.Volunteer, day, day.AddDays(2), w.ServiceCode)));
			// Code never produces "ZZZZ", so no rows match it.
			Assert.Empty(dates(VolunteerHours.GetQuickListForGamesByVolunteer(w.Volunteer, day, day.AddDays(2), "ZZZZ")));

			// fiscal year 2024 starts in October 2023: six months reach March, five do not
			w.Occasional(day, 10, "Report").Save();
			DataRow vs01 = VolunteerHours.GetQuickListDataForVS01Report(2024, 6).Tables[0].Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["ServiceId"]) == w.Service);
			// RSHours sums all three volunteer rows, the closed one included: 4 + 3 + 2 = 9.
			// OccHours is the single occasional record of 10.
			Assert.Equal((9, 10), (Convert.ToInt32(vs01["RSHours"]), Convert.ToInt32(vs01["OccHours"])));
			Assert.DoesNotContain(VolunteerHours.GetQuickListDataForVS01Report(2024, 5).Tables[0].Rows.Cast<DataRow>(), r => Convert.ToInt32(r["ServiceId"]) == w.Service);

			// The first argument lists organization ids separated by '^'. Hours again totals 9 for
			// the three rows between day and day + 10.
			DataTable byOrg = VolunteerHours.GetQuickListDataForVolByOrgReport("999999^" + w.Organization, day, day.AddDays(10)).Tables[0];
			Assert.Equal((1, w.Volunteer, 9), (byOrg.Rows.Count, Convert.ToInt32(byOrg.Rows[0]["VolunteerId"]), Convert.ToInt32(byOrg.Rows[0]["Hours"])));
		}

		[Fact]
		public void VolunteerHoursValidation()
		{
			World w = new World(), other = new World();
			VolunteerHours h = w.Hours(day, 4);
			h.VolunteerId = int.MinValue;
			// An id of int.MinValue is reported as Fail on VolunteerId, and Save throws an
			// exception carrying the same property name.
			Assert.Equal((ReturnStatusIndicator.Fail, "VolunteerId"), (h.Validate().Status, h.Validate().PropertyName));
			Assert.Equal("VolunteerId", Assert.Throws<WelneriaValidationException>(() => h.Save()).PropertyName);

			h.VolunteerId = w.Volunteer;
			// Thirteen hours in one record is rejected on HoursWorked, while four passes.
			h.HoursWorked = 13;
			Assert.Equal("HoursWorked", h.Validate().PropertyName);
			h.HoursWorked = 4;
			h.DateWorked = DateTime.Today.AddDays(1);
			Assert.Equal("DateWorked", h.Validate().PropertyName);
			h.DateWorked = day;

			// A local organization tied to the other World's station.
			int local = Insert("VtkVolunteerOrganizations", "Code, OrganizationName, Scope, StationFK, Ver", "'" + Code(2) + "', 'Local elsewhere', 'L', " + other.Station + ", 1");
			h.OrganizationId = local;
			// Each field is valid on its own, so the mismatch between the organization's station
			// and the record's station is reported under "[Relations Check]".
			Assert.Equal("[Relations Check]", h.Validate().PropertyName);
			h.OrganizationId = w.Organization;
			Assert.Equal(ReturnStatusIndicator.Success, h.Validate().Status);

			// Save refuses a record already marked 'C', and the DoesExist check shows nothing was
			// written.
			h.RecordStatus = "C";
			Assert.Equal("RecordStatus", Assert.Throws<WelneriaValidationException>(() => h.Save()).PropertyName);
			Assert.False(VolunteerHoursBase.DoesExist(w.Volunteer, w.Station, w.Organization, w.Schedule, w.Service, day));
		}

		[Fact]
		public void OccasionalHoursRoundTrip()
		{
			World w = new World();
			OccasionalHours o = w.Occasional(day, 12, "Bingo night");
			// Occasional records have their own identity id, which Save sets.
			o.Save();
			Assert.True(o.ID > 0);

			OccasionalHours loaded = new OccasionalHours(o.ID);
			Assert.Equal((w.Station, w.Organization, w.Service, 3, 12, day, "Bingo night", "E", 1),
				(loaded.StationId, loaded.OrganizationId, loaded.ServiceAssignmentId, loaded.NumberInGroup, loaded.TotalHours, loaded.DateWorkProvided,
				loaded.Comments, loaded.RecordStatus, loaded.Version));
			// BenefitingServiceServiceName is the name of the assigned service. Names are unique
			// per run, so looking one up by name gives back the service id.
			Assert.Equal(w.Service, Convert.ToInt32(Scalar("SELECT Id FROM VtkBenefitingServices WHERE ServiceName = '" + loaded.BenefitingServiceServiceName + "'")));

			loaded.TotalHours = 15;
			loaded.Comments = string.Empty;
			loaded.Save();
			OccasionalHours changed = new OccasionalHours(o.ID);
			Assert.Equal((15, string.Empty), (changed.TotalHours, changed.Comments));

			changed.Delete();
			changed.Save();
			Assert.False(OccasionalHoursBase.DoesExist(o.ID));
		}

		[Fact]
		public void OccasionalHoursListsAndSiteMonthlies()
		{
			World w = new World();
			OccasionalHours early = w.Occasional(day, 5, "Early"), late = w.Occasional(day.AddDays(10), 6, "Late"), closed = w.Occasional(day.AddDays(1), 7, "Closed"),
				april = w.Occasional(new DateTime(2024, 4, 1), 8, "April");
			// The records are saved in this order, so late gets a lower id than early. The by-id
			// list below therefore gives late before early, while the by-date list gives early
			// before late.
			foreach (OccasionalHours o in new[] { late, early, closed, april })
				o.Save();
			Scalar("UPDATE VtkOccasionalVolunteerTimeSheets SET RecordStatus = 'C' WHERE Id = " + closed.ID);	// as the month's close leaves it

			// Without the flag, the closed row is left out (3 rows); with true it is counted (4).
			Assert.Equal(3, Ids(OccasionalHours.GetQuickList(w.Station, appCon)).Length);
			Assert.Equal(4, Ids(OccasionalHours.GetQuickList(w.Station, true, appCon)).Length);
			DataTable expanded = OccasionalHours.GetQuickListExpanded(w.Station, appCon).Tables[0];
			Assert.Equal((3, w.OrgCode, w.ServiceCode), (expanded.Rows.Count, (string)expanded.Rows[0]["VolunteerOrganizationCode"], (string)expanded.Rows[0]["BenefitingServiceCode"]));
			Assert.Equal(4, Ids(OccasionalHours.GetQuickListByOrgName(w.Station, true, appCon)).Length);

			Assert.Equal(new[] { early.ID, late.ID }, Ids(OccasionalHours.GetSiteMonthlyQuickListByDate(w.Station, 3, 2024, appCon)));
			// With closed rows included, the one on day + 1 falls between early and late by date.
			Assert.Equal(new[] { early.ID, closed.ID, late.ID }, Ids(OccasionalHours.GetSiteMonthlyQuickListByDate(w.Station, 3, 2024, true, appCon)));
			Assert.Equal(new[] { late.ID, early.ID }, Ids(OccasionalHours.GetSiteMonthlyQuickListById(w.Station, 3, 2024, appCon)));
			// Only the April record lies in April; the others are in March.
			Assert.Equal(new[] { april.ID }, Ids(OccasionalHours.GetSiteMonthlyQuickListByOrgCode(w.Station, 4, 2024, appCon)));
			NameObjectCollection dr = OccasionalHours.GetSiteMonthlyQuickDRListByDate(w.Station, 3, 2024);
			// The DR list leaves out the closed row, and Column1 of its first entry is the
			// earliest record's id.
			Assert.Equal((2, early.ID), (dr.Count, Convert.ToInt32(((NameObjectCollection)dr.Get("1")).Get("Column1"))));
		}

		[Fact]
		public void OccasionalHoursValidation()
		{
			World w = new World();
			// A comment of 41 characters fails on Comments, so the length limit lies below that.
			OccasionalHours o = w.Occasional(day, 5, new string('x', 41));
			Assert.Equal((ReturnStatusIndicator.Fail, "Comments"), (o.Validate().Status, o.Validate().PropertyName));
			o.Comments = "Fine";
			o.DateWorkProvided = DateTime.Today.AddDays(1);
			// Save runs the same checks and throws with the name of the failing property.
			Assert.Equal("DateWorkProvided", Assert.Throws<WelneriaValidationException>(() => o.Save()).PropertyName);
			o.DateWorkProvided = day;
			o.TotalHours = int.MinValue;
			Assert.Equal("TotalHours", o.Validate().PropertyName);
			o.TotalHours = 5;
			o.Save();

			OccasionalHours loaded = new OccasionalHours(o.ID);
			loaded.RecordStatus = "C";
			// Once a record is closed, SaveCheck fails and Save refuses the change with a message;
			// the stored total stays 5.
			Assert.Equal(ReturnStatusIndicator.Fail, loaded.SaveCheck().Status);
			loaded.TotalHours = 50;
			Assert.StartsWith("Updates and deletes are not allowed", Assert.Throws<WelneriaValidationException>(() => loaded.Save()).Message);
			Assert.Equal(5, new OccasionalHours(o.ID).TotalHours);
		}

		[Fact]
		public void VolunteerAdjustmentsAddLoadListAndSum()
		{
			World w = new World();
			// Two adjustments of 10 and -4 hours are saved, and their ids come back in insertion
			// order.
			int[] ids = new[] { 10, -4 }.Select(hours =>
			{
				VolunteerAdjustments a = VolunteerAdjustments.AddRecord(w.Profile);
				a.StationId = w.Station;
				a.VolunteerId = w.Volunteer;
				a.AdjustmentDate = day;
				a.AdjustmentHours = hours;
				a.AdjustmentDescription = "Hours from the paper log " + hours;
				a.Save();
				return a.ID;
			}).ToArray();

			VolunteerAdjustments loaded = new VolunteerAdjustments(ids[1]);
			Assert.Equal((w.Station, w.Profile, w.Volunteer, day, -4, "Hours from the paper log -4", 1),
				(loaded.StationId, loaded.ProfileId, loaded.VolunteerId, loaded.AdjustmentDate, loaded.AdjustmentHours, loaded.AdjustmentDescription, loaded.Version));
			Assert.Equal(ids, Ids(VolunteerAdjustments.GetQuickList(w.Profile, appCon)));
			// The sum adds the profile's hours: 10 + (-4) = 6. A profile with no adjustments gives
			// 0, not null or an exception.
			Assert.Equal(6, VolunteerAdjustments.GetSumOfAdjustmentHours(w.Profile, appCon));
			Assert.Equal(0, VolunteerAdjustments.GetSumOfAdjustmentHours(w.Profile + 100000, appCon));

			// insert-only: a change is not written
			loaded.AdjustmentHours = 100;
			loaded.Save();
			Assert.Equal(-4, new VolunteerAdjustments(ids[1]).AdjustmentHours);

			VolunteerAdjustments bad = VolunteerAdjustments.AddRecord(w.Profile);
			bad.StationId = w.Station;
			bad.VolunteerId = w.Volunteer;
			bad.AdjustmentDate = day;
			bad.AdjustmentHours = 1;
			// A missing description, a future date and an unknown profile are each reported on
			// their own property. They are checked one at a time by correcting the previous value
			// each time.
			Assert.Equal("AdjustmentDescription", Assert.Throws<WelneriaValidationException>(() => bad.Save()).PropertyName);
			bad.AdjustmentDescription = "Late";
			bad.AdjustmentDate = DateTime.Now.AddDays(1);
			Assert.Equal("AdjustmentDate", bad.Validate().PropertyName);
			bad.AdjustmentDate = day;
			bad.ProfileId = 999999;
			Assert.Equal(("ProfileId", ReturnStatusIndicator.Fail), (bad.Validate().PropertyName, bad.Validate().Status));
		}

		[Fact]
		public void CombinationAssignmentRoundTrip()
		{
			World w = new World();
			CombinationAssignment c = w.Assignment();
			c.Save();
			Assert.True(c.ID > 0);

			CombinationAssignment loaded = new CombinationAssignment(c.ID, appCon);
			// Save fills CombinationCode from the organization, schedule and service codes, and
			// IsInactive starts false.
			Assert.Equal((w.Profile, w.Organization, w.Schedule, w.Service, w.OrgCode + "R" + w.ServiceCode, false, 1),
				(loaded.StationProfileId, loaded.OrganizationId, loaded.WorkdayScheduleId, loaded.BenefitingServiceId, loaded.CombinationCode, loaded.IsInactive, loaded.Version));

			int schedule = Insert("VtkVolunteerScheduleWorkdays", "Code, Days, AppearsAs, Ver", "'D', 'Days', 'Days', 1");
			loaded.WorkdayScheduleId = schedule;
			loaded.IsInactive = true;
			// Saving with a new schedule recomputes the code, so the middle letter becomes 'D'.
			loaded.Save();
			CombinationAssignment changed = new CombinationAssignment(c.ID, appCon);
			Assert.Equal((schedule, w.OrgCode + "D" + w.ServiceCode, true), (changed.WorkdayScheduleId, changed.CombinationCode, changed.IsInactive));

			changed.Delete();
			changed.Save();
			// Checked by plain SQL because the row is gone after Delete and Save.
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM VtkVolunteerCombinationAssignments WHERE Id = " + c.ID)));
		}

		[Fact]
		public void CombinationAssignmentListsAndComboCode()
		{
			World w = new World();
			CombinationAssignment active = w.Assignment(), inactive = w.Assignment();
			// A second service with its own code, given only to the inactive assignment, so that a
			// service-code filter can tell the two apart.
			int games = Insert("VtkBenefitingServices", "Code, ServiceName, Scope, Ver", "N'" + Code(3) + "', N'" + Unique("Games ") + "', N'N', 1");
			// Read back from the table because the code was made by Code(3) inside the insert and
			// not kept.
			string gamesCode = (string)Scalar("SELECT Code FROM VtkBenefitingServices WHERE Id = " + games);
			inactive.BenefitingServiceId = games;
			inactive.IsInactive = true;
			active.Save();
			inactive.Save();

			Assert.Equal(w.OrgCode + "R" + w.ServiceCode, CombinationAssignment.GetComboCode(w.Organization, w.Schedule, w.Service, appCon));
			Assert.Equal(2, Ids(CombinationAssignment.GetQuickList(w.Volunteer, w.Station)).Length);
			Assert.Equal(new[] { active.ID }, Ids(CombinationAssignment.GetActiveQuickList(w.Volunteer, w.Station)));
			Assert.Equal(new[] { inactive.ID }, Ids(CombinationAssignment.GetInActiveQuickList(w.Volunteer, w.Station)));
			// A station id with no profile for this volunteer gives an empty list.
			Assert.Empty(Ids(CombinationAssignment.GetQuickList(w.Volunteer, w.Station + 100000)));
			NameObjectCollection dr = CombinationAssignment.GetActiveQuickDRList(w.Volunteer, w.Station);
			Assert.Equal((1, active.ID), (dr.Count, Convert.ToInt32(((NameObjectCollection)dr.Get("1")).Get("Column1"))));

			Assert.Equal(2, Ids(CombinationAssignment.GetQuickListForGames(w.Volunteer, w.Station)).Length);
			Assert.Equal(new[] { active.ID }, Ids(CombinationAssignment.GetActiveQuickListForGames(w.Volunteer, w.Station)));
			Assert.Equal(new[] { inactive.ID }, Ids(CombinationAssignment.GetInActiveQuickListForGames(w.Volunteer, w.Station)));
			// With gamesCode only the inactive assignment matches, so the active-only list is
			// empty and the inactive list holds it.
			Assert.Equal(new[] { inactive.ID }, Ids(CombinationAssignment.GetQuickListForGames(w.Volunteer, w.Station, gamesCode)));
			Assert.Empty(Ids(CombinationAssignment.GetActiveQuickListForGames(w.Volunteer, w.Station, gamesCode)));
			Assert.Equal(new[] { inactive.ID }, Ids(CombinationAssignment.GetInActiveQuickListForGames(w.Volunteer, w.Station, gamesCode)));

			// Only active assignments are offered for automatic login, and none are once the
			// profile has a past termination date.
			Assert.Equal(new[] { active.ID }, Ids(CombinationAssignment.GetQuickListForAutoLogin(w.Volunteer, w.Station)));
			Assert.Equal(1, CombinationAssignment.GetQuickListDRForAutoLogin(w.Volunteer, w.Station).Count);
			Scalar("UPDATE VtkVolunteerStationProfiles SET TerminationDate = '2024-01-01' WHERE Id = " + w.Profile);
			Assert.Empty(Ids(CombinationAssignment.GetQuickListForAutoLogin(w.Volunteer, w.Station)));
		}

		[Fact]
		public void CombinationAssignmentValidation()
		{
			World w = new World(), other = new World();
			CombinationAssignment c = w.Assignment();
			c.OrganizationId = 999999;
			ReturnStatus rs = c.Validate();
			// The error text names the property and appends the rejected value in parentheses.
			Assert.Equal((ReturnStatusIndicator.Fail, "OrganizationId", "'OrganizationId' is not valid. (999999)"), (rs.Status, rs.PropertyName, rs.ErrorText));
			Assert.Equal("OrganizationId", Assert.Throws<WelneriaValidationException>(() => c.Save()).PropertyName);

			// Save sets the combination code, then checks the relations
			c.OrganizationId = Insert("VtkVolunteerOrganizations", "Code, OrganizationName, Scope, StationFK, Ver", "'" + Code(2) + "', 'Local elsewhere', 'L', " + other.Station + ", 1");
			Assert.StartsWith("Current station is not associated with the local organization", Assert.Throws<WelneriaValidationException>(() => c.Save()).Message);
			c.OrganizationId = w.Organization;
			c.BenefitingServiceId = Insert("VtkBenefitingServices", "Code, ServiceName, Scope, Ver", "N'135A', N'" + Unique("Service ") + "', N'N', 1");
			c.WorkdayScheduleId = Insert("VtkVolunteerScheduleWorkdays", "Code, Days, AppearsAs, Ver", "'W', 'Weekends', 'Weekends', 1");
			// A service with code '135A' on the weekend schedule is refused with a pairing
			// message. ID stays 0, so nothing was inserted.
			Assert.StartsWith("Service Code '135A' must be paired", Assert.Throws<WelneriaValidationException>(() => c.Save()).Message);
			Assert.Equal(0, c.ID);

			c.WorkdayScheduleId = w.Schedule;
			c.Save();
			// With the 'R' schedule the same service passes, and the saved code is OrgCode +
			// "R135A".
			Assert.Equal((ReturnStatusIndicator.Success, w.OrgCode + "R135A"), (c.Validate().Status, c.CombinationCode));
		}

		[Fact]
		public void MonthlyTablesThroughTheirGeneratedWrappers()
		{
			string cs = ApplicationConnection.GetConnectionString();
			// The foreign-key columns get fixed small numbers; only the wrapper round trip is
			// checked.
			var vi = new P.spI_VtkVolunteerHoursMonthlies { ConnectionString = cs, _VolunteerFK = 1, _StationFK = 2, _OrganizationFK = 3, _ServiceAssignmentFK = 4, _ScheduleFK = 5,
				_CalendarMonth = 3, _CalendarYear = 2024, _FiscalMonthOrder = 6, _FiscalYear = 2024, _Hours = 40, _Visits = 9, _Ver = 1 };
			Assert.True(new S.spI_VtkVolunteerHoursMonthlies().Execute(ref vi));
			int id = Convert.ToInt32(vi._Id);
			// With ConsiderNull false only Hours is sent, so the check string "44 9 2024" shows
			// that Visits and FiscalYear kept their inserted values.
			var vu = new P.spU_VtkVolunteerHoursMonthlies { ConnectionString = cs, _Id = id, _Hours = 44, _ConsiderNull = false };
			Assert.True(new S.spU_VtkVolunteerHoursMonthlies().Execute(ref vu));
			Assert.Equal("44 9 2024", Scalar("SELECT CONVERT(varchar(5), Hours) + ' ' + CONVERT(varchar(5), Visits) + ' ' + CONVERT(varchar(5), FiscalYear) FROM VtkVolunteerHoursMonthlies WHERE Id = " + id));
			var vd = new P.spD_VtkVolunteerHoursMonthlies { ConnectionString = cs, _Id = id };
			Assert.True(new S.spD_VtkVolunteerHoursMonthlies().Execute(ref vd));
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM VtkVolunteerHoursMonthlies WHERE Id = " + id)));

			var oi = new P.spI_VtkOccasionalVolunteerMonthlies { ConnectionString = cs, _CalendarMonth = 3, _CalendarYear = 2024, _FiscalMonthOrder = 6, _FiscalYear = 2024,
				_StationFK = 2, _OrganizationFK = 3, _ServiceAssignmentFK = 4, _Events = 2, _Hours = 30, _Volunteers = 12, _Ver = 1 };
			Assert.True(new S.spI_VtkOccasionalVolunteerMonthlies().Execute(ref oi));
			id = Convert.ToInt32(oi._Id);
			// Only Events changes, from 2 to 3; Hours 30 and Volunteers 12 stay as inserted.
			var ou = new P.spU_VtkOccasionalVolunteerMonthlies { ConnectionString = cs, _Id = id, _Events = 3, _ConsiderNull = false };
			Assert.True(new S.spU_VtkOccasionalVolunteerMonthlies().Execute(ref ou));
			Assert.Equal("3 30 12", Scalar("SELECT CONVERT(varchar(5), Events) + ' ' + CONVERT(varchar(5), Hours) + ' ' + CONVERT(varchar(5), Volunteers) FROM VtkOccasionalVolunteerMonthlies WHERE Id = " + id));
			var od = new P.spD_VtkOccasionalVolunteerMonthlies { ConnectionString = cs, _Id = id };
			Assert.True(new S.spD_VtkOccasionalVolunteerMonthlies().Execute(ref od));
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM VtkOccasionalVolunteerMonthlies WHERE Id = " + id)));
		}
	}
}
