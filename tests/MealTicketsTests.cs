/*
 * Tests the MealsProvided meal-ticket record. It covers save, reload, change and delete, the day
 * lists filtered by meal count and volunteer, the months list that follows the last closed
 * RollupLog month, and validation. NewMeal builds an unsaved record on the shared appCon as an
 * unscheduled guest meal. Nothing is stored until Save is called, and Delete followed by Save
 * removes the row.
 */
using System;
using System.Data;
using System.Linq;
using Welneria.Fennodex.Utility;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.Kernel.Data.SystemTables;
using Welneria.Vtk.MealTickets;
using Xunit;
using static Welneria.Vtk.Tests.TestRows;

namespace Welneria.Vtk.Tests
{
	[Collection("Database")]
	public class MealTicketsTests
	{
		/// <summary>
		/// Fixed meal date shared by the tests. Each test makes its own institution, so lists
		/// filtered by day and institution hold only that test's meals.
		/// </summary>
		static readonly DateTime day = new DateTime(2024, 3, 5);

		static MealsProvided NewMeal(int institution, DateTime date, int meals, string guest)
		{
			// AddRecord gives an unsaved record whose ID stays 0 until Save, as the validation
			// test shows.
			MealsProvided m = MealsProvided.AddRecord(appCon);
			m.DateOfMeal = date;
			m.InstitutionId = institution;
			m.NumberOfMeals = meals;
			m.IsUnscheduled = true;
			m.NameOfUnscheduled = guest;
			m.HowAdded = "M";
			return m;
		}

		[Fact]
		public void MealTicketRoundTrip()
		{
			int institution = NewInstitutionInState();
			MealsProvided m = NewMeal(institution, day, 2, "Guest of the day");
			m.Save();
			Assert.True(m.ID > 0);

			MealsProvided loaded = new MealsProvided(m.ID, appCon);
			// An unset VolunteerId reads back as int.MinValue and an unset TimeLastPrinted as
			// DateTime.MinValue.
			Assert.Equal((day, institution, int.MinValue, 2, true, "Guest of the day", "M", false, DateTime.MinValue, false),
				(loaded.DateOfMeal, loaded.InstitutionId, loaded.VolunteerId, loaded.NumberOfMeals, loaded.IsUnscheduled, loaded.NameOfUnscheduled,
				loaded.HowAdded, loaded.IsReprinted, loaded.TimeLastPrinted, loaded.IsRemovedFromList));

			DateTime printed = new DateTime(2024, 3, 5, 11, 30, 0);
			loaded.NumberOfMeals = 1;
			loaded.IsReprinted = true;
			loaded.TimeLastPrinted = printed;
			// Clearing the guest name leaves IsUnscheduled true, as the next assertion shows.
			loaded.NameOfUnscheduled = string.Empty;
			loaded.Save();
			MealsProvided changed = new MealsProvided(m.ID, appCon);
			Assert.Equal((1, true, printed, string.Empty, true), (changed.NumberOfMeals, changed.IsReprinted, changed.TimeLastPrinted, changed.NameOfUnscheduled, changed.IsUnscheduled));

			changed.Delete();
			changed.Save();
			Assert.False(MealsProvided.DoesExist(m.ID));
		}

		[Fact]
		public void MealTicketListsOfTheDayAndMonthsList()
		{
			int institution = NewInstitutionInState();
			MealsProvided two = NewMeal(institution, day, 2, "Two meals"), one = NewMeal(institution, day, 1, "One meal"),
				removed = NewMeal(institution, day, 2, "Removed"), nextDay = NewMeal(institution, day.AddDays(1), 2, "Next day");
			// The removed meal and the next-day meal must stay out of the day's list.
			removed.IsRemovedFromList = true;
			one.VolunteerId = Insert("VtkVolunteers", "LastName, FirstName, Ver", "'" + Unique("Volunteer") + "', 'Ann', 1");
			one.IsUnscheduled = false;
			one.NameOfUnscheduled = string.Empty;
			foreach (MealsProvided m in new[] { two, one, removed, nextDay })
				m.Save();

			Func<DataSet, int[]> ids = ds => ds.Tables["MealTicketList"].Rows.Cast<DataRow>().Select(r => (int)r["Id"]).ToArray();
			// The third argument filters by number of meals and the fourth by volunteer, with 0
			// meaning any. The result lists two before one.
			Assert.Equal(new[] { two.ID, one.ID }, ids(MealsProvided.GetMealTicketList(day, institution, 0, 0)));
			Assert.Equal(new[] { two.ID }, ids(MealsProvided.GetMealTicketList(day, institution, 2, 0)));
			DataSet volunteers = MealsProvided.GetMealTicketList(day, institution, 0, one.VolunteerId);
			Assert.Equal(new[] { one.ID }, ids(volunteers));
			// VolunteerName ends with ", Ann", the first name after the last name.
			Assert.EndsWith(", Ann", (string)volunteers.Tables[0].Rows[0]["VolunteerName"]);
			Assert.Equal(2, MealsProvided.GetQuickList(two.ID, appCon).Tables["MealsProvidedList"].Rows[0]["NumberOfMeals"]);

			// Gives the same day list as nested NameObjectCollections keyed by position, with the
			// Id under Column1.
			NameObjectCollection rows = MealsProvided.GetMealTicketDRList(day, institution, 1, 0);
			Assert.Equal(1, rows.Count);
			Assert.Equal(one.ID, ((NameObjectCollection)rows.Get("1")).Get("Column1"));

			// the months after the last closed month, up to this month (a month closed three months ago, or a later one)
			RollupLog log = RollupLog.AddRecord(appCon);
			// The expected count below is derived from GetClosedMonth, not from this log, because
			// a later closed month may already be recorded.
			log.ClosedMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-3);
			log.RollupRun = log.RollupEnd = log.ClosedMonth.AddMonths(1);
			log.IsSuccessful = true;
			log.Save();
			DateTime closed = RollupLog.GetClosedMonth();
			// Read before the log is unmarked and deleted, so the list is computed while this
			// closed month is recorded.
			DataTable months = MealsProvided.GetMonthsList().Tables["MonthsList"];
			// a rollup marked successful can be marked unsuccessful again
			log.IsSuccessful = false;
			log.Save();
			Assert.False(new RollupLog(log.ID, appCon).IsSuccessful);
			log.Delete();
			log.Save();
			DateTime first = closed.AddMonths(1);
			// The list runs from first through the current month inclusive. With first at January
			// 2024 and now April 2024: 0*12 + 4 - 1 + 1 = 4 rows.
			Assert.Equal((DateTime.Now.Year - first.Year) * 12 + DateTime.Now.Month - first.Month + 1, months.Rows.Count);
			Assert.Equal((first.Month, first.Year, MealsProvided.GetMonth(first.Month) + " " + first.Year),
				((int)months.Rows[0]["Month"], (int)months.Rows[0]["Year"], (string)months.Rows[0]["Display"]));
		}

		[Fact]
		public void MealTicketValidation()
		{
			int institution = NewInstitutionInState();
			// DateTime.MinValue stands for a missing date, which is the first thing validation
			// rejects.
			MealsProvided m = NewMeal(institution, DateTime.MinValue, 1, "No date");

			ReturnStatus rs = m.Validate();
			// A missing date is a BusinessFailure, and Save throws WelneriaValidationException
			// naming the same property.
			Assert.Equal((ReturnStatusIndicator.BusinessFailure, "DateOfMeal"), (rs.Status, rs.PropertyName));
			Assert.Equal("DateOfMeal", Assert.Throws<WelneriaValidationException>(() => m.Save()).PropertyName);

			m.DateOfMeal = day;
			m.InstitutionId = -1;
			rs = m.Validate();
			// An unknown institution Id gives an error text quoting the property and the value.
			Assert.Equal(("InstitutionId", "Error: 'InstitutionId' is not valid. (-1)"), (rs.PropertyName, rs.ErrorText));

			m.InstitutionId = institution;
			// A two-letter HowAdded fails validation, while a single "M" passes.
			m.HowAdded = "MA";
			Assert.Equal("HowAdded", m.Validate().PropertyName);

			m.HowAdded = "M";
			Assert.Equal(ReturnStatusIndicator.Success, m.Validate().Status);
			// Validate does not save, so ID is still 0.
			Assert.Equal(0, m.ID);
		}
	}
}
