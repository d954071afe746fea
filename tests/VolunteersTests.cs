/*
 * Runs round-trip, validation and list tests for volunteers, their contact information, next of
 * kin, station profiles and parking stickers against a live database. These tests share the
 * "Database" xUnit collection, so they run one after another. appCon, Scalar, Insert, Unique, Next
 * and the New* row builders come in through the static import of TestRows. The helpers build rows
 * in dependency order: a station, then a volunteer, then a contact for that volunteer, then a
 * profile tying all three together. Unique names and SSNs keep rows from earlier runs out of the
 * results. Records are removed by calling Delete and then Save; the row disappears only after the
 * Save.
 */
using System;
using System.Data;
using System.Linq;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.TimeKeeping;
using Xunit;
using static Welneria.Vtk.Tests.TestRows;

namespace Welneria.Vtk.Tests
{
	/// <summary>Volunteers: Volunteer, ContactInformation, NextOfKin, StationProfile, ParkingSticker.</summary>
	[Collection("Database")]
	public class VolunteersTests
	{
		/// <summary>
		/// Builds an SSN by offsetting Next() from 800000000; for example, a Next() of 42 gives
		/// "800000042".
		/// </summary>
		static string NewSsn() => (800000000 + Next()).ToString();

		// a station with its parameters, by plain SQL
		static int NewStation()
		{
			int station = NewInstitution();
			// Adds the station's parameters row keyed by the institution id; the meal test later
			// updates this row to set the meal rules.
			Scalar("INSERT INTO VtkVoluntaryStationParameters (InstitutionFK, Ver) VALUES (" + station + ", 1)");
			return station;
		}

		static Volunteer NewVolunteer(string lastName, string firstName = "Ann")
		{
			// Fills the fields the tests read back. Validation names LastName when it is missing,
			// and DateOfBirth is fixed so the age and round-trip checks have a known value.
			Volunteer v = Volunteer.AddRecord(appCon);
			v.LastName = lastName;
			v.FirstName = firstName;
			v.SocialSecurityNumber = NewSsn();
			v.Sex = "F";
			v.DateOfBirth = new DateTime(1950, 4, 2);
			v.PreferredLanguageForLoginId = NewLanguage();
			v.Save();
			return v;
		}

		static ContactInformation NewContact(int volunteerId, int stateId)
		{
			ContactInformation c = ContactInformation.AddRecord(volunteerId);
			c.StreetAddress1 = "1 Main St";
			c.City = "Springfield";
			c.StateId = stateId;
			c.ZipCode = "12345";
			c.Save();
			return c;
		}

		static StationProfile NewProfile(int volunteerId, int contactId, int stationId)
		{
			// The profile carries the volunteer id from creation. Station, contact and entry date
			// are set before the first Save.
			StationProfile p = StationProfile.AddRecord(volunteerId, appCon);
			p.StationId = stationId;
			p.ContactInfoId = contactId;
			p.EntryDate = new DateTime(2020, 1, 6);
			p.EligibleForMeals = 1;
			p.Save();
			return p;
		}

		[Fact]
		public void VolunteerRoundTrip()
		{
			Volunteer v = NewVolunteer(Unique("Round"));
			v.MiddleName = "B";
			v.Save();
			Volunteer loaded = new Volunteer(v.ID, appCon);
			Assert.Equal(v.LastName, loaded.LastName);
			Assert.Equal(v.SocialSecurityNumber, loaded.SocialSecurityNumber);
			Assert.Equal(new DateTime(1950, 4, 2), loaded.DateOfBirth);
			// The report name takes the form "Last, First Middle", which picks up the MiddleName
			// saved just above.
			Assert.Equal(v.LastName + ", Ann B", loaded.FullNameForReports);
			// Expected to be "R" followed by the last four digits of the nine-digit SSN, since
			// Substring(5) skips the first five characters.
			Assert.Equal("R" + v.SocialSecurityNumber.Substring(5), loaded.IdentifyingCode);
			// Born in 1950, so the volunteer is at least 70 from 2020 onward.
			Assert.True(loaded.Age >= 70);

			loaded.NickName = "Annie";
			loaded.IsVAEmployee = true;
			loaded.Save();
			loaded = new Volunteer(v.ID, appCon);
			Assert.Equal("Annie", loaded.NickName);
			Assert.True(loaded.IsVAEmployee);

			// Delete reports Pass but only marks the record; the row is removed by the Save that
			// follows, after which the quick list is empty.
			Assert.Equal(ReturnStatusIndicator.Pass, loaded.Delete().Status);
			loaded.Save();
			Assert.Equal(0, Volunteer.GetQuickList(v.ID).Tables[0].Rows.Count);
		}

		[Fact]
		public void VolunteerValidation()
		{
			Volunteer v = Volunteer.AddRecord(appCon);
			v.FirstName = "Ann";
			v.SocialSecurityNumber = NewSsn();
			v.Sex = "F";
			v.DateOfBirth = new DateTime(1950, 4, 2);
			// Save throws a validation exception, while Validate (used below) returns a status
			// instead of throwing.
			WelneriaValidationException e = Assert.Throws<WelneriaValidationException>(() => v.Save());
			Assert.Contains("'LastName' is a required", e.Message);

			// A comma in the last name is expected to fail validation.
			v.LastName = "Doe, Jr";
			Assert.Equal(ReturnStatusIndicator.Fail, v.Validate().Status);
			v.LastName = "Doe";
			v.Sex = "X";
			Assert.Contains("'Sex' is not valid", v.Validate().ErrorText);
			v.Sex = "F";
			// Appending a digit makes the SSN ten characters, one over the nine allowed.
			v.SocialSecurityNumber = NewSsn() + "1";
			Assert.Contains("is greater than 9 characters", v.Validate().ErrorText);

			Volunteer taken = NewVolunteer(Unique("Taken"));
			v.Sex = "F";
			v.SocialSecurityNumber = taken.SocialSecurityNumber;
			ReturnStatus status = v.Validate();
			Assert.Equal(ReturnStatusIndicator.Fail, status.Status);
			Assert.Equal("A Volunteer already exists with this Social Security Number.", status.ErrorText);
			// The volunteer that owns the SSN still passes, so the duplicate check leaves out the
			// record being validated.
			Assert.Equal(ReturnStatusIndicator.Pass, taken.Validate().Status);
		}

		[Fact]
		public void VolunteerAddsWithContactAndProfileInOneGo()
		{
			int station = NewStation(), state = NewState();
			Volunteer v = Volunteer.AddRecord(appCon);
			v.LastName = Unique("Tx");
			v.FirstName = "Bo";
			v.SocialSecurityNumber = NewSsn();
			v.Sex = "M";
			v.DateOfBirth = new DateTime(1960, 1, 1);
			v.PreferredLanguageForLoginId = NewLanguage();
			// Contact and profile are created without a volunteer id because the volunteer doesn't
			// have one yet. AddRecord(v, c, p) saves all three, gives the contact the new
			// volunteer id, and links the profile to that contact, as the later assertions check.
			ContactInformation c = ContactInformation.AddRecord();
			c.StreetAddress1 = "2 Elm St";
			c.City = "Shelbyville";
			c.StateId = state;
			c.ZipCode = "54321";
			StationProfile p = StationProfile.AddRecord(appCon);
			p.StationId = station;
			p.EntryDate = new DateTime(2021, 5, 3);
			p.EligibleForMeals = 2;

			ReturnStatus status;
			int id = Volunteer.AddRecord(v, c, p, out status);
			Assert.True(id > 0);
			Assert.Equal(ReturnStatusIndicator.Pass, status.Status);
			Assert.Equal(v.LastName, new Volunteer(id, appCon).LastName);
			DataRow contact = ContactInformation.GetQuickList(id, appCon).Tables[0].Rows.Cast<DataRow>().Single();
			Assert.Equal("Shelbyville", contact["City"]);
			DataRow profile = StationProfile.GetQuickListByVol(id).Tables[0].Rows.Cast<DataRow>().Single();
			Assert.Equal(station, profile["StationId"]);
			Assert.Equal(contact["ID"], profile["ContactInfoId"]);
			Assert.Equal(2, profile["EligibleForMeals"]);

			// the SSN is now taken: the volunteer's own check refuses the second one
			Assert.Throws<WelneriaValidationException>(() => Volunteer.AddRecord(v, c, p, out status));
		}

		[Fact]
		public void VolunteerListsAndLookups()
		{
			int station = NewStation(), state = NewState();
			Volunteer v = NewVolunteer(Unique("Lists"));
			ContactInformation c = NewContact(v.ID, state);
			NextOfKin kin = NextOfKin.AddRecord(v.ID, appCon);
			kin.KinsName = "Kin Lists";
			kin.Relationship = "Son";
			kin.Save();
			NextOfKin spare = NextOfKin.AddRecord(v.ID, appCon);
			spare.KinsName = "Spare Kin";
			spare.Relationship = "Niece";
			spare.Save();
			StationProfile p = NewProfile(v.ID, c.ID, station);
			p = new StationProfile(p.ID, appCon);
			p.NextOfKinId = kin.ID;
			p.Save();
			Volunteer loaded = new Volunteer(v.ID, appCon);
			string code = loaded.IdentifyingCode;

			// The quick list names its table "VolunteerList" and carries the computed code and
			// report name.
			DataRow quick = Volunteer.GetQuickList(v.ID).Tables["VolunteerList"].Rows[0];
			Assert.Equal(code, quick["IdentifyingCode"]);
			Assert.Equal(loaded.FullNameForReports, quick["FullNameForReports"]);

			Assert.Equal(v.ID, Volunteer.GetVolunteerListByIdentifierCode(code, station, false).Tables[0].Rows[0]["Id"]);
			Assert.Equal(v.ID, Volunteer.GetVolunteerListByIdentifierCode(code, station, false, 2).Tables[0].Rows[0]["Id"]);
			// Passing the volunteer's own id as a string leaves that volunteer out, so the result
			// is empty; the SSN lookup below behaves the same way.
			Assert.Equal(0, Volunteer.GetVolunteerListByIdentifierCode(code, station, false, v.ID.ToString()).Tables[0].Rows.Count);
			DataRow byCode = Volunteer.GetVolunteerListByIdentifierCode(code, true).Tables[0].Rows[0];
			// The combined key joins volunteer and station ids with "&", for example "57&12".
			Assert.Equal(v.ID + "&" + station, byCode["IdAndStationId"]);
			Assert.Equal(1, Volunteer.GetVolunteerListBySSN(v.SocialSecurityNumber, station).Tables[0].Rows.Count);
			Assert.Equal(1, Volunteer.GetVolunteerListBySSN(v.SocialSecurityNumber).Tables[0].Rows.Count);
			Assert.Equal(0, Volunteer.GetVolunteerListBySSN(v.SocialSecurityNumber, v.ID.ToString()).Tables[0].Rows.Count);
			Assert.Equal(1, Volunteer.GetVolunteerDRByIdentifierCode(code, station, false, false).Count);
			Assert.Equal(1, Volunteer.GetVolunteerDRByIdentifierCode(code, station, false, true).Count);
			Assert.Equal(1, Volunteer.GetVolunteerDRBySSN(v.SocialSecurityNumber, station, false).Count);

			// a terminated profile drops out unless terminated ones are asked for
			p = new StationProfile(p.ID, appCon);
			p.TerminationDate = new DateTime(2022, 2, 1);
			p.Save();
			Assert.Equal(0, Volunteer.GetVolunteerListByIdentifierCode(code, station, false).Tables[0].Rows.Count);
			Assert.Equal(1, Volunteer.GetVolunteerListByIdentifierCode(code, station, true).Tables[0].Rows.Count);

			DataRow stationRow = Volunteer.GetVolunteerListOfStations(v.ID).Tables[0].Rows.Cast<DataRow>().Single();
			Assert.Equal(c.ID, stationRow["ContactInformationId"]);
			Assert.Equal(station, stationRow["StationID"]);
			// Lists only the kin linked to a station profile. GetVolunteerListOfNOKs below returns
			// only the spare kin, which no profile uses.
			DataRow nokStation = Volunteer.GetVolunteerListOfNOKStations(v.ID).Tables[0].Rows.Cast<DataRow>().Single();
			Assert.Equal(kin.ID, nokStation["NextOfKinId"]);
			Assert.Equal("Kin Lists", nokStation["NextOfKinDisplayName"]);
			DataRow unused = Volunteer.GetVolunteerListOfNOKs(v.ID).Tables[0].Rows.Cast<DataRow>().Single();
			Assert.Equal(spare.ID, unused["NextOfKinId"]);
		}

		[Fact]
		public void VolunteerListPagesBySelectCriteria()
		{
			int station = NewStation(), state = NewState();
			string prefix = Unique("Page");
			// Created as B/Ann, A/Bea, A/Ann, so the expected name order differs from the order of
			// insertion.
			foreach (string[] name in new[] { new[] { "B", "Ann" }, new[] { "A", "Bea" }, new[] { "A", "Ann" } })
			{
				Volunteer v = NewVolunteer(prefix + name[0], name[1]);
				NewProfile(v.ID, NewContact(v.ID, state).ID, station);
			}
			// one a page: two volunteers with the same last name both come, in name order
			SelectCriteria sc = new SelectCriteria();
			sc.StartsWith = prefix;
			// An empty StartNextFetchAt starts from the first name. Each call updates sc, so
			// passing the same object again fetches the next page, and AtEnd turns true only on
			// the third page.
			sc.StartNextFetchAt = "";
			sc.MaxRecords = 1;
			string[] names = new string[3];
			for (int page = 0; page < 3; page++)
			{
				names[page] = (string)Volunteer.GetVolunteerList(sc, station, appCon).Tables["VolunteerList"].Rows.Cast<DataRow>().Single()["DisplayName"];
				Assert.Equal(page == 2, sc.AtEnd);
			}
			Assert.Equal(new[] { prefix + "A, Ann", prefix + "A, Bea", prefix + "B, Ann" }, names);

			// Resetting StartNextFetchAt restarts the list. The overload without a station still
			// finds all three volunteers.
			sc.StartNextFetchAt = "";
			sc.MaxRecords = 10;
			Assert.Equal(3, Volunteer.GetVolunteerList(sc, appCon).Tables["VolunteerList"].Rows.Count);
		}

		[Fact]
		public void VolunteerMealsAndMerge()
		{
			int station = NewStation(), state = NewState();
			// Sets one meal, Saturday meals allowed, a price of 5.50, DurationForMeal1 of 4 and a
			// meal-1 cutoff of '1400'.
			Scalar("UPDATE VtkVoluntaryStationParameters SET NumberOfMeals = 1, IsSaturdayMeal = 1, MealPrice = 5.50, DurationForMeal1 = 4, CutOffTimeForMeal1 = '1400' WHERE InstitutionFK = " + station);
			Volunteer v = NewVolunteer(Unique("Meal"));
			StationProfile p = NewProfile(v.ID, NewContact(v.ID, state).ID, station);
			string name = new Volunteer(v.ID, appCon).FullNameForReports;

			DataRow auth = Volunteer.GetVolunteerMealAuth(station, v.ID).Tables["MealAuthorization"].Rows[0];
			Assert.Equal(1, auth[0]);
			Assert.Equal(name, auth[1]);

			decimal price; string volunteerName, debug; int meals;
			DateTime wednesday = new DateTime(2024, 3, 6, 10, 30, 0);
			// A Wednesday at 10:30 with 5 passes and returns the price, name and meal count. The
			// checks that follow refuse 3 against the duration of 4, 14:30 past the 1400 cutoff,
			// and Sunday 10 March 2024.
			Assert.True(Volunteer.IsMealTicketAppropriate(station, v.ID, wednesday, 5, out price, out volunteerName, out meals, appCon, out debug));
			Assert.Equal(5.50m, price);
			Assert.Equal(name, volunteerName);
			Assert.Equal(1, meals);
			Assert.False(Volunteer.IsMealTicketAppropriate(station, v.ID, wednesday, 3, out price, out volunteerName, out meals, appCon, out debug));
			Assert.False(Volunteer.IsMealTicketAppropriate(station, v.ID, wednesday.AddHours(4), 5, out price, out volunteerName, out meals, appCon, out debug));
			Assert.False(Volunteer.IsMealTicketAppropriate(station, v.ID, new DateTime(2024, 3, 10, 10, 0, 0), 5, out price, out volunteerName, out meals, appCon, out debug));

			// merging: the duplicate's rows go to the kept volunteer, the duplicate goes
			Volunteer duplicate = NewVolunteer(Unique("Dup"));
			NextOfKin kin = NextOfKin.AddRecord(duplicate.ID, appCon);
			kin.KinsName = "Dup Kin";
			kin.Relationship = "Wife";
			kin.Save();
			// The first id is kept and the second is merged into it: the duplicate's next of kin
			// moves to the kept volunteer and the duplicate's row is removed.
			Volunteer.MergeVolunteers(v.ID, duplicate.ID);
			Assert.Equal(v.ID, NextOfKin.GetVolunteerId(kin.ID, appCon));
			Assert.Equal(0, Volunteer.GetQuickList(duplicate.ID).Tables[0].Rows.Count);
		}

		[Fact]
		public void ContactInformationRoundTripListsAndValidation()
		{
			int station = NewStation(), state = NewState();
			Volunteer v = NewVolunteer(Unique("Contact"));
			// A contact loads from its id alone, without appCon.
			ContactInformation c = NewContact(v.ID, state), loaded = new ContactInformation(c.ID);
			Assert.Equal(v.ID, loaded.VolunteerId);
			Assert.Equal("Springfield", loaded.City);
			Assert.Equal(state, loaded.StateId);
			// the just-saved object saves again
			c.EMailAddress = "ann@example.org";
			c.StreetAddress2 = "Apt 4";
			c.Save();
			c = new ContactInformation(c.ID);
			Assert.Equal("ann@example.org", c.EMailAddress);
			Assert.Equal("Apt 4", c.StreetAddress2);

			NewProfile(v.ID, c.ID, station);
			Assert.Equal(c.ID, ContactInformation.GetQuickList(v.ID, appCon).Tables["ContactInformationList"].Rows[0]["ID"]);
			Assert.Equal(station, ContactInformation.GetListOfStationsForContact(c.ID, appCon).Tables[0].Rows[0]["StationID"]);
			Assert.Equal(v.ID, ContactInformation.GetVolunteerId(c.ID, appCon));

			ContactInformation bad = ContactInformation.AddRecord(v.ID);
			bad.StreetAddress1 = "3 Oak St";
			bad.City = "Ogdenville";
			bad.ZipCode = "11111";
			// No state has id 999999, so validation fails and names StateId as the property at
			// fault.
			bad.StateId = 999999;
			ReturnStatus status = bad.Validate();
			Assert.Equal(ReturnStatusIndicator.Fail, status.Status);
			Assert.Equal("StateId", status.PropertyName);
			bad.StateId = state;
			bad.EMailAddress = "nobody";
			// An unusable e-mail address yields Error rather than Fail, and Save still throws.
			Assert.Equal(ReturnStatusIndicator.Error, bad.Validate().Status);
			Assert.Throws<WelneriaValidationException>(() => bad.Save());

			ContactInformation gone = NewContact(v.ID, state);
			gone = new ContactInformation(gone.ID);
			// After Delete and Save, GetVolunteerId returns 0 for the removed contact's id.
			gone.Delete();
			gone.Save();
			Assert.Equal(0, ContactInformation.GetVolunteerId(gone.ID, appCon));
		}

		[Fact]
		public void NextOfKinRoundTripListsAndValidation()
		{
			int station = NewStation(), state = NewState();
			Volunteer v = NewVolunteer(Unique("Kin"));
			NextOfKin kin = NextOfKin.AddRecord(v.ID, appCon);
			kin.KinsName = "Carl Kin";
			kin.Relationship = "Brother";
			kin.Telephone = "555-0100";
			kin.Save();
			NextOfKin loaded = new NextOfKin(kin.ID, appCon);
			Assert.Equal("Carl Kin", loaded.KinsName);
			Assert.Equal("555-0100", loaded.Telephone);
			// the just-saved object saves again
			kin.Relationship = "Cousin";
			kin.AlternateTelephone = "555-0101";
			kin.Save();
			kin = new NextOfKin(kin.ID, appCon);
			Assert.Equal("Cousin", kin.Relationship);
			Assert.Equal("555-0101", kin.AlternateTelephone);

			NewProfile(v.ID, NewContact(v.ID, state).ID, station);
			Assert.Equal(kin.ID, NextOfKin.GetQuickList(v.ID, appCon).Tables["NextOfKinList"].Rows[0]["ID"]);
			Assert.Equal(station, NextOfKin.GetListOfStationsForNOK(kin.ID, appCon).Tables[0].Rows[0]["StationID"]);
			Assert.Equal(v.ID, NextOfKin.GetVolunteerId(kin.ID, appCon));

			NextOfKin bad = NextOfKin.AddRecord(v.ID, appCon);
			bad.Relationship = "Aunt";
			ReturnStatus status = bad.Validate();
			Assert.Equal(ReturnStatusIndicator.Fail, status.Status);
			Assert.Equal("KinsName", status.PropertyName);
			bad.KinsName = "Ada Kin";
			// A volunteer id with no matching row is reported against VolunteerId.
			bad.VolunteerId = 999999;
			Assert.Equal("VolunteerId", bad.Validate().PropertyName);

			kin.Delete();
			kin.Save();
			Assert.Equal(0, NextOfKin.GetVolunteerId(kin.ID, appCon));
		}

		[Fact]
		public void StationProfileRoundTrip()
		{
			int station = NewStation(), state = NewState();
			Volunteer v = NewVolunteer(Unique("Profile"));
			ContactInformation c = NewContact(v.ID, state);
			// Create returns an unsaved profile for the pair when none exists. After the Save, the
			// same call returns the stored profile with the same ID.
			StationProfile p = StationProfile.Create(v.ID, station, appCon);
			Assert.Equal(v.ID, p.VolunteerId);
			p.ContactInfoId = c.ID;
			p.EntryDate = new DateTime(2019, 7, 1);
			p.MethodOfTransportation = "2";
			p.EligibleForMeals = 1;
			p.Save();
			StationProfile loaded = StationProfile.Create(v.ID, station, appCon);
			Assert.Equal(p.ID, loaded.ID);
			loaded = new StationProfile(p.ID, appCon);
			Assert.Equal(new DateTime(2019, 7, 1), loaded.EntryDate);
			Assert.Equal("2", loaded.MethodOfTransportation);
			Assert.Equal(0, loaded.TotalHoursServed);

			loaded.PriorYearsHoursServed = 120;
			loaded.CurrentYearHoursServed = 30;
			loaded.IsTerminatedWithCause = true;
			loaded.Remarks = "moved";
			loaded.Save();
			loaded = new StationProfile(p.ID, appCon);
			// The total is prior plus current hours: 120 + 30 = 150.
			Assert.Equal(150, loaded.TotalHoursServed);
			Assert.True(loaded.IsTerminatedWithCause);
			Assert.Equal("moved", loaded.Remarks);

			// hours served refuse the delete; once they are 0 it goes
			loaded.Delete();
			// Delete followed by Save throws while hours are above zero. The profile is reloaded
			// before the hours are cleared, because this object stays marked for deletion.
			Assert.Throws<WelneriaValidationException>(() => loaded.Save());
			loaded = new StationProfile(p.ID, appCon);
			loaded.PriorYearsHoursServed = 0;
			loaded.CurrentYearHoursServed = 0;
			loaded.Save();
			loaded = new StationProfile(p.ID, appCon);
			loaded.Delete();
			loaded.Save();
			Assert.Equal(0, StationProfile.GetQuickList(p.ID).Tables[0].Rows.Count);
		}

		[Fact]
		public void StationProfileListsAwardsAndChecks()
		{
			int station = NewStation(), state = NewState();
			Volunteer v = NewVolunteer(Unique("Award"));
			ContactInformation c = NewContact(v.ID, state);
			StationProfile p = NewProfile(v.ID, c.ID, station);
			// Insert returns the new award's id. The award requires 100 hours and grants 100.
			int award = Insert("VtkVolunteerAwards", "AwardName, AwardCode, RequiredHours, AwardHours, AwardType, Ver", "'" + Unique("Pin ") + "', 'P1', 100, 100, 'A', 1");

			Assert.Equal(p.ID, StationProfile.GetQuickList(p.ID).Tables["StationProfileList"].Rows[0]["Id"]);
			Assert.Equal(p.ID, StationProfile.GetQuickListByVol(v.ID).Tables[0].Rows[0]["Id"]);
			DataRow site = StationProfile.GetQuickListByVolAndSite(v.ID, station).Tables[0].Rows.Cast<DataRow>().Single();
			Assert.Equal(c.ID, site["ContactInfoId"]);
			Assert.NotEqual("", site["StationName"]);

			// an award needs the hours; a second profile for the same volunteer and station is refused
			StationProfile loaded = new StationProfile(p.ID, appCon);
			loaded.AwardCodesId = award;
			// The profile has no hours yet, so taking an award that needs 100 hours is refused on
			// Save.
			Assert.Contains("requires more hours", Assert.Throws<WelneriaValidationException>(() => loaded.Save()).Message);
			StationProfile twin = StationProfile.AddRecord(v.ID, appCon);
			twin.StationId = station;
			twin.ContactInfoId = c.ID;
			twin.EntryDate = new DateTime(2020, 1, 6);
			Assert.Contains("Another entry exists", Assert.Throws<WelneriaValidationException>(() => twin.Save()).Message);
			Assert.Equal(ReturnStatusIndicator.Fail, StationProfile.ValidateVolunteerIdStationIdPair(twin, appCon).Status);
			// "7" is refused as a transportation method, while "2" was accepted by the round-trip
			// test.
			Assert.Equal(ReturnStatusIndicator.Fail, StationProfile.ValidateMethodOfTransportation("7").Status);

			loaded = new StationProfile(p.ID, appCon);
			loaded.PriorYearsHoursServed = 150;
			loaded.Save();
			// SaveAwards takes "profileId:awardId" and returns 1 for this single pair. The profile
			// now has 150 hours, so the award is recorded with its 100 award hours and today's
			// date.
			Assert.Equal(1, StationProfile.SaveAwards(p.ID + ":" + award, appCon));
			loaded = new StationProfile(p.ID, appCon);
			Assert.Equal(award, loaded.AwardCodesId);
			Assert.Equal(100, loaded.HoursLastAward);
			Assert.Equal(DateTime.Today, loaded.DateLastAward.Date);
		}

		[Fact]
		public void ParkingStickerRoundTripListAndValidation()
		{
			int station = NewStation(), state = NewState();
			Volunteer v = NewVolunteer(Unique("Sticker"));
			StationProfile p = NewProfile(v.ID, NewContact(v.ID, state).ID, station);
			// A sticker is created for a station profile rather than for a volunteer directly.
			ParkingSticker s = ParkingSticker.AddRecord(p.ID);
			s.StickerNumber = Unique("S");
			s.StateId = state;
			s.LicensePlate = "ABC123";
			s.Save();
			ParkingSticker loaded = new ParkingSticker(s.ID);
			Assert.Equal(s.StickerNumber, loaded.StickerNumber);
			Assert.Equal(p.ID, loaded.StationProfileId);
			// the just-saved object saves again
			s.LicensePlate = "XYZ789";
			s.Save();
			loaded = new ParkingSticker(s.ID);
			Assert.Equal("XYZ789", loaded.LicensePlate);

			DataRow row = ParkingSticker.GetQuickList(p.ID, appCon).Tables["ParkingStickerList"].Rows.Cast<DataRow>().Single();
			Assert.Equal(s.ID, row["ID"]);
			Assert.Equal("XYZ789", row["LicensePlate"]);

			ParkingSticker bad = ParkingSticker.AddRecord(p.ID);
			bad.StateId = state;
			ReturnStatus status = bad.Validate();
			Assert.Equal(ReturnStatusIndicator.Fail, status.Status);
			Assert.Equal("StickerNumber", status.PropertyName);
			bad.StickerNumber = "S1";
			// A profile id with no matching row is reported against StationProfileId.
			bad.StationProfileId = 999999;
			Assert.Equal("StationProfileId", bad.Validate().PropertyName);

			// After Delete and Save, the profile's sticker list is empty.
			loaded.Delete();
			loaded.Save();
			Assert.Equal(0, ParkingSticker.GetQuickList(p.ID, appCon).Tables[0].Rows.Count);
		}
	}
}
