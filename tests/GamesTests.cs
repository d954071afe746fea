/*
 * Runs database tests for game types, schedules of games at a host station, shirt sizes, employee
 * statuses and games registrations. Each kind gets a round trip (add, save, reload, change,
 * delete), quick-list checks and validation checks. The helpers chain: a schedule needs a game
 * type and a host institution, and a registration needs a schedule. GamesSchedule also has static
 * AddRecord, UpdateRecord and DeleteRecord that work on ids and objects without Save. The failing
 * Validate status differs by class: Invalid, Error or ValidationError.
 */
using System;
using System.Data;
using System.Linq;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.Games;
using Xunit;
using static Welneria.Vtk.Tests.TestRows;

namespace Welneria.Vtk.Tests
{
	[Collection("Database")]
	public class GamesTests
	{
		/// <summary>
		/// Writes the owning institution of a game type straight into VtkGameType; the quick list's
		/// InstitutionId and GetGameCode then see it.
		/// </summary>
		static void OwnGameType(int gameType, int institution) => Scalar("UPDATE VtkGameType SET InstitutionFK = " + institution + " WHERE Id = " + gameType);

		/// <summary>
		/// Fixed opening and closing dates shared by all schedules and registrations, so reloaded
		/// values can be compared against them.
		/// </summary>
		static readonly DateTime opens = new DateTime(2024, 6, 1), closes = new DateTime(2024, 6, 30);

		/// <summary>
		/// The name is made unique and the code comes from the caller; codes are kept to five
		/// characters or fewer to pass validation.
		/// </summary>
		static GameType NewGameType(string code)
		{
			GameType g = GameType.AddRecord(appCon);
			g.Name = Unique("Wheelchair Games ");
			g.Code = code;
			g.Save();
			return g;
		}

		static GamesSchedule NewSchedule(int host, int gameType)
		{
			GamesSchedule s = GamesSchedule.AddRecord(appCon);
			s.HostStationFk = host;
			s.GameTypeFk = gameType;
			s.StartDate = opens;
			s.EndDate = closes;
			s.Save();
			return s;
		}

		static ShirtSize NewShirtSize(string name)
		{
			ShirtSize s = ShirtSize.AddRecord(appCon);
			s.SizeName = name;
			s.Save();
			return s;
		}

		static VAEmployeeStatus NewEmployeeStatus(string status, string description)
		{
			VAEmployeeStatus s = VAEmployeeStatus.AddRecord(appCon);
			s.VAEmployeeStatus = status;
			s.Description = description;
			s.Save();
			return s;
		}

		// ---------------- GameType

		[Fact]
		public void GameTypeRoundTrip()
		{
			GameType g = NewGameType("WCG");
			Assert.True(g.ID > 0);
			GameType loaded = new GameType(g.ID, appCon);
			Assert.Equal((g.Name, "WCG", 1), (loaded.Name, loaded.Code, loaded.Version));

			loaded.Name = "Golden Age Games";
			loaded.Code = "GAG";
			loaded.Save();
			GameType changed = new GameType(g.ID, appCon);
			Assert.Equal(("Golden Age Games", "GAG"), (changed.Name, changed.Code));

			changed.Delete();
			changed.Save();
			Assert.False(GameType.DoesExist(g.ID));
		}

		[Fact]
		public void GameTypeQuickListAndGameCode()
		{
			int institution = NewInstitution("Games host ");
			GameType first = NewGameType("CRT"), second = NewGameType("SKI");
			// For an institution that owns no game type the code is 1; after it owns two it is 3,
			// one more than the count of its types here.
			Assert.Equal(1, GameType.GetGameCode(institution));
			OwnGameType(first.ID, institution);
			OwnGameType(second.ID, institution);
			Assert.Equal(3, GameType.GetGameCode(institution));

			DataRow row = GameType.GetQuickList(first.ID).Tables["GameTypeList"].Rows.Cast<DataRow>().Single();
			// The row shows the owner set by OwnGameType as InstitutionId.
			Assert.Equal((first.Name, "CRT", institution, 1), ((string)row["Name"], (string)row["Code"], (int)row["InstitutionId"], (int)row["Version"]));
			// Subset takes the superset first: the full list may hold other tests' rows, and both
			// new ids must be in it.
			Assert.Subset(Ids(GameType.GetQuickList()).ToHashSet(), new[] { first.ID, second.ID }.ToHashSet());
		}

		[Fact]
		public void GameTypeValidation()
		{
			GameType g = GameType.AddRecord(appCon);
			g.Code = "WCG";
			ReturnStatus rs = g.Validate();
			// A missing name gives Invalid, with a fixed message naming the property.
			Assert.Equal((ReturnStatusIndicator.Invalid, "Name", "Error: 'Name' is a required. No value is entered."), (rs.Status, rs.PropertyName, rs.ErrorText));
			Assert.Equal("Name", Assert.Throws<WelneriaValidationException>(() => g.Save()).PropertyName);

			g.Name = "Wheelchair Games";
			g.Code = "WHEELS";
			// WHEELS has 6 characters, one over the limit of 5; WHEEL then passes.
			Assert.Equal("Error: 'Code' length (6) is greater than 5 characters.", g.Validate().ErrorText);

			g.Code = "WHEEL";
			Assert.Equal(ReturnStatusIndicator.Success, g.Validate().Status);
			// Validate writes nothing, so ID stays 0.
			Assert.Equal(0, g.ID);
		}

		// ---------------- GamesSchedule

		[Fact]
		public void GamesScheduleRoundTrip()
		{
			int host = NewInstitution("Games host ");
			GameType wheelchair = NewGameType("WCG"), golden = NewGameType("GAG");
			GamesSchedule s = NewSchedule(host, wheelchair.ID);
			Assert.True(s.ID > 0);
			GamesSchedule loaded = new GamesSchedule(s.ID, appCon);
			Assert.Equal((host, wheelchair.ID, opens, closes, 1), (loaded.HostStationFk, loaded.GameTypeFk, loaded.StartDate, loaded.EndDate, loaded.Version));

			loaded.GameTypeFk = golden.ID;
			loaded.EndDate = closes.AddDays(7);
			loaded.Save();
			// A schedule also loads by id through the constructor without a connection.
			GamesSchedule changed = new GamesSchedule(s.ID);
			Assert.Equal((golden.ID, closes.AddDays(7), opens), (changed.GameTypeFk, changed.EndDate, changed.StartDate));

			changed.Delete();
			changed.Save();
			Assert.False(GamesSchedule.DoesExist(s.ID));
		}

		[Fact]
		public void GamesScheduleStaticAddUpdateDelete()
		{
			int host = NewInstitution("Games host "), otherHost = NewInstitution("Games host ");
			GameType g = NewGameType("WCG");
			// This AddRecord takes the fields and returns the new id, with no Save.
			int id = GamesSchedule.AddRecord(host, g.ID, opens, closes);
			GamesSchedule loaded = new GamesSchedule(id);
			Assert.Equal((host, g.ID, opens, closes, 1), (loaded.HostStationFk, loaded.GameTypeFk, loaded.StartDate, loaded.EndDate, loaded.Version));

			loaded.HostStationFk = otherHost;
			loaded.StartDate = opens.AddDays(1);
			// UpdateRecord writes the changed object with no Save; the reload shows the new host
			// and start date.
			GamesSchedule.UpdateRecord(loaded);
			GamesSchedule changed = new GamesSchedule(id);
			Assert.Equal((otherHost, opens.AddDays(1), closes), (changed.HostStationFk, changed.StartDate, changed.EndDate));

			GamesSchedule.DeleteRecord(id);
			Assert.False(GamesSchedule.DoesExist(id));
			// a schedule of a game type that doesn't exist is not added
			Assert.Throws<Exception>(() => GamesSchedule.AddRecord(host, -g.ID, opens, closes));
		}

		[Fact]
		public void GamesScheduleLists()
		{
			int host = NewInstitution("Games host "), otherHost = NewInstitution("Games host "), owner = NewInstitution("Games host ");
			GameType owned = NewGameType("WCG"), other = NewGameType("GAG");
			OwnGameType(owned.ID, owner);
			// first is at host with the owned type, second at otherHost with the other type, and
			// third at host with the other type.
			GamesSchedule first = NewSchedule(host, owned.ID), second = NewSchedule(otherHost, other.ID), third = NewSchedule(host, other.ID);

			Assert.Equal(new[] { first.ID }, Ids(GamesSchedule.GetQuickListByGameScheduleId(first.ID)));
			// The host list returns first and third, in the order they were added.
			Assert.Equal(new[] { first.ID, third.ID }, Ids(GamesSchedule.GetQuickListByHostInstitutionId(host)));
			// The list by game type returns second and third, both of the other type.
			Assert.Equal(new[] { second.ID, third.ID }, Ids(GamesSchedule.GetQuickListByGamesTypeId(other.ID)));
			// The list by institution follows the owner of the game type, not the host station:
			// only first's type belongs to owner.
			Assert.Equal(new[] { first.ID }, Ids(GamesSchedule.GetQuickListByInstitutionId(owner)));

			DataRow row = GamesSchedule.GetQuickList(second.ID).Tables["GamesScheduleList"].Rows.Cast<DataRow>().Single();
			// The host name comes from the institution, which was made with the "Games host "
			// prefix.
			string hostName = (string)GamesSchedule.GetQuickListByGameScheduleId(third.ID).Tables[0].Rows[0]["HostInstitutionName"];
			Assert.Equal((otherHost, other.Name, "GAG", opens, 1), ((int)row["HostStationFk"], (string)row["Name"], (string)row["Code"], (DateTime)row["StartDate"], (int)row["Version"]));
			Assert.StartsWith("Games host ", hostName);
			Assert.Subset(Ids(GamesSchedule.GetQuickList()).ToHashSet(), new[] { first.ID, second.ID, third.ID }.ToHashSet());
		}

		[Fact]
		public void GamesScheduleValidation()
		{
			GamesSchedule s = GamesSchedule.AddRecord(appCon);
			s.HostStationFk = NewInstitution("Games host ");
			s.StartDate = opens;
			s.EndDate = closes;
			ReturnStatus rs = s.Validate();
			// For schedules the failing status is Error, not the Invalid of the other classes.
			Assert.Equal((ReturnStatusIndicator.Error, "GameTypeFk", "Error: 'GameTypeFk' is a required. No value is entered."), (rs.Status, rs.PropertyName, rs.ErrorText));
			Assert.Equal("GameTypeFk", Assert.Throws<WelneriaValidationException>(() => s.Save()).PropertyName);

			s.GameTypeFk = NewGameType("WCG").ID;
			s.HostStationFk = -1;
			// The message carries the rejected value in parentheses.
			Assert.Equal(("HostStationFk", "Error: 'HostStationFk' is not valid. (-1)"), (s.Validate().PropertyName, s.Validate().ErrorText));

			s.HostStationFk = NewInstitution("Games host ");
			// An unset end date (DateTime.MinValue) fails on EndDate.
			s.EndDate = DateTime.MinValue;
			Assert.Equal("EndDate", s.Validate().PropertyName);
			// UpdateRecord on this invalid schedule returns 0.
			Assert.Equal(0, GamesSchedule.UpdateRecord(s));
		}

		// ---------------- ShirtSize

		[Fact]
		public void ShirtSizeRoundTrip()
		{
			// names as long as the validation allows (15) come back whole
			ShirtSize s = NewShirtSize("Extra large 2XL");
			Assert.True(s.ID > 0);
			ShirtSize loaded = new ShirtSize(s.ID, appCon);
			// A record read back right after its first save is at Version 1.
			Assert.Equal(("Extra large 2XL", 1), (loaded.SizeName, loaded.Version));

			loaded.SizeName = "Extra large 3XL";
			loaded.Save();
			Assert.Equal("Extra large 3XL", new ShirtSize(s.ID, appCon).SizeName);

			loaded.Delete();
			loaded.Save();
			Assert.False(ShirtSize.DoesExist(s.ID));
		}

		[Fact]
		public void ShirtSizeQuickList()
		{
			ShirtSize small = NewShirtSize("S"), medium = NewShirtSize("M");
			// With an id, the ShirtSizeList table holds exactly the one row for it.
			DataRow row = ShirtSize.GetQuickList(medium.ID).Tables["ShirtSizeList"].Rows.Cast<DataRow>().Single();
			Assert.Equal((medium.ID, "M"), ((int)row["ID"], (string)row["SizeName"]));
			Assert.Subset(Ids(ShirtSize.GetQuickList()).ToHashSet(), new[] { small.ID, medium.ID }.ToHashSet());
		}

		[Fact]
		public void ShirtSizeValidation()
		{
			ShirtSize s = ShirtSize.AddRecord(appCon);
			ReturnStatus rs = s.Validate();
			Assert.Equal((ReturnStatusIndicator.Invalid, "SizeName", "Error: 'SizeName' is a required. No value is entered."), (rs.Status, rs.PropertyName, rs.ErrorText));

			s.SizeName = "Extra extra large";
			// 17 characters is two over the limit of 15, and Save throws naming SizeName.
			Assert.Equal("Error: 'SizeName' length (17) is greater than 15 characters.", s.Validate().ErrorText);
			Assert.Equal("SizeName", Assert.Throws<WelneriaValidationException>(() => s.Save()).PropertyName);

			s.SizeName = "L";
			Assert.Equal(ReturnStatusIndicator.Success, s.Validate().Status);
		}

		// ---------------- VAEmployeeStatus

		[Fact]
		public void VAEmployeeStatusRoundTrip()
		{
			VAEmployeeStatus s = NewEmployeeStatus("VS", "Volunteer staff");
			Assert.True(s.ID > 0);
			VAEmployeeStatus loaded = new VAEmployeeStatus(s.ID, appCon);
			Assert.Equal(("VS", "Volunteer staff", 1), (loaded.VAEmployeeStatus, loaded.Description, loaded.Version));

			loaded.Description = "Volunteer on staff";
			loaded.Save();
			// Only Description was changed; the status code reads back as it was.
			Assert.Equal(("VS", "Volunteer on staff"), (new VAEmployeeStatus(s.ID, appCon).VAEmployeeStatus, new VAEmployeeStatus(s.ID, appCon).Description));

			loaded.VAEmployeeStatus = "NV";
			loaded.Description = string.Empty;	// clearing a value: the update goes with @ConsiderNull 'T'
			loaded.Save();
			VAEmployeeStatus changed = new VAEmployeeStatus(s.ID, appCon);
			Assert.Equal(("NV", string.Empty), (changed.VAEmployeeStatus, changed.Description));

			changed.Delete();
			changed.Save();
			// DoesExist here also takes the connection.
			Assert.False(VAEmployeeStatus.DoesExist(s.ID, appCon));
		}

		[Fact]
		public void VAEmployeeStatusQuickList()
		{
			// The second status is saved with an empty description.
			VAEmployeeStatus employee = NewEmployeeStatus("E", "Employee"), retired = NewEmployeeStatus("R", string.Empty);
			DataRow row = VAEmployeeStatus.GetQuickList(employee.ID).Tables["VAEmployeeStatusList"].Rows.Cast<DataRow>().Single();
			Assert.Equal(("E", "Employee", 1), ((string)row["VAEmployeeStatus"], (string)row["Description"], (int)row["Version"]));
			Assert.Subset(Ids(VAEmployeeStatus.GetQuickList()).ToHashSet(), new[] { employee.ID, retired.ID }.ToHashSet());
		}

		[Fact]
		public void VAEmployeeStatusValidation()
		{
			VAEmployeeStatus s = VAEmployeeStatus.AddRecord(appCon);
			ReturnStatus rs = s.Validate();
			// For employee statuses the failing status is ValidationError.
			Assert.Equal((ReturnStatusIndicator.ValidationError, "VAEmployeeStatus", "Error: 'VAEmployeeStatus' is a required. No value is entered."), (rs.Status, rs.PropertyName, rs.ErrorText));

			s.VAEmployeeStatus = "VSE";
			// "VSE" is 3 characters, one over the limit of 2.
			Assert.Equal("Error: 'VAEmployeeStatus' length (3) is greater than 2 characters.", s.Validate().ErrorText);

			s.VAEmployeeStatus = "VS";
			// 101 characters is too long for Description, and Save throws naming that property.
			s.Description = new string('d', 101);
			Assert.Equal("Description", Assert.Throws<WelneriaValidationException>(() => s.Save()).PropertyName);

			s.Description = "Volunteer staff";
			Assert.Equal(ReturnStatusIndicator.Success, s.Validate().Status);
		}

		// ---------------- GamesRegistration

		static GamesRegistration NewRegistration(ApplicationConnection con, int schedule, int stationProfile)
		{
			// The connection is a parameter so the list test can pass one with foreign-key checks
			// turned off.
			GamesRegistration r = GamesRegistration.AddRecord(con);
			r.GameScheduleId = schedule;
			r.StationProfilesId = stationProfile;
			r.FirstTimeParticipant = true;
			r.Save();
			return r;
		}

		[Fact]
		public void GamesRegistrationRoundTrip()
		{
			GamesSchedule schedule = NewSchedule(NewInstitution("Games host "), NewGameType("WCG").ID);
			ShirtSize large = NewShirtSize("L"), small = NewShirtSize("S");
			VAEmployeeStatus employee = NewEmployeeStatus("E", "Employee");

			GamesRegistration r = GamesRegistration.AddRecord(appCon);
			r.GameScheduleId = schedule.ID;
			r.VAEmployeeStatusId = employee.ID;
			r.ShirtSizeId = large.ID;
			r.TransportationStatus = true;
			r.TransportationStation = "B12";
			r.LodgingCode = "Hotel 4";
			r.FirstTimeParticipant = true;
			r.StartDate = opens;
			r.EndDate = closes;
			r.Save();
			Assert.True(r.ID > 0);

			GamesRegistration loaded = new GamesRegistration(r.ID, appCon);
			// StationProfilesId was never set and reads back as int.MinValue.
			Assert.Equal((int.MinValue, employee.ID, schedule.ID, large.ID, true, "B12", "Hotel 4", true, opens, closes, 1),
				(loaded.StationProfilesId, loaded.VAEmployeeStatusId, loaded.GameScheduleId, loaded.ShirtSizeId, loaded.TransportationStatus,
				loaded.TransportationStation, loaded.LodgingCode, loaded.FirstTimeParticipant, loaded.StartDate, loaded.EndDate, loaded.Version));

			loaded.ShirtSizeId = small.ID;
			loaded.EndDate = closes.AddDays(2);
			loaded.Save();
			GamesRegistration changed = new GamesRegistration(r.ID, appCon);
			Assert.Equal((small.ID, closes.AddDays(2), "B12", employee.ID), (changed.ShirtSizeId, changed.EndDate, changed.TransportationStation, changed.VAEmployeeStatusId));

			changed.TransportationStation = string.Empty;	// clearing a value: the update goes with @ConsiderNull
			changed.TransportationStatus = false;
			changed.Save();
			changed = new GamesRegistration(r.ID, appCon);
			// The cleared station reads back as empty, the flag as false, and the shirt size stays
			// as changed before.
			Assert.Equal((string.Empty, false, small.ID), (changed.TransportationStation, changed.TransportationStatus, changed.ShirtSizeId));

			changed.Delete();
			changed.Save();
			Assert.False(GamesRegistration.DoesExist(r.ID, appCon));
		}

		[Fact]
		public void GamesRegistrationListAndFind()
		{
			// the station profiles (VtkVolunteerStationProfiles) belong to the volunteers (Welneria.Vtk.TimeKeeping): their foreign-key check is off here
			ApplicationConnection noChecks = new ApplicationConnection();
			noChecks.DoForeignKeyChecks = false;
			GamesSchedule schedule = NewSchedule(NewInstitution("Games host "), NewGameType("WCG").ID), other = NewSchedule(NewInstitution("Games host "), NewGameType("GAG").ID);
			// The Unique results parse as ints and serve as profile ids; with checks off, they
			// need no matching profile row.
			int profile = int.Parse(Unique("1")), otherProfile = int.Parse(Unique("2"));
			GamesRegistration first = NewRegistration(noChecks, schedule.ID, profile), second = NewRegistration(noChecks, schedule.ID, otherProfile),
				elsewhere = NewRegistration(noChecks, other.ID, profile);

			Assert.Equal(new[] { first.ID, second.ID }, Ids(GamesRegistration.GetQuickListByGameSchedule(schedule.ID)));
			// Finding goes by the schedule and profile pair: the same profile under another
			// schedule has its own registration.
			Assert.Equal(second.ID, GamesRegistration.FindGamesRegistrationId(schedule.ID, otherProfile));
			Assert.Equal(elsewhere.ID, GamesRegistration.FindGamesRegistrationId(other.ID, profile));
			// A pair with no registration gives 0.
			Assert.Equal(0, GamesRegistration.FindGamesRegistrationId(other.ID, otherProfile));

			DataRow row = GamesRegistration.GetQuickList(first.ID).Tables["GamesRegistrationList"].Rows.Cast<DataRow>().Single();
			// TransportationStatus, never set by NewRegistration, reads back as false.
			Assert.Equal((profile, schedule.ID, true, false), ((int)row["StationProfilesId"], (int)row["GameScheduleId"], (bool)row["FirstTimeParticipant"], (bool)row["TransportationStatus"]));
			Assert.Subset(Ids(GamesRegistration.GetQuickList()).ToHashSet(), new[] { first.ID, second.ID, elsewhere.ID }.ToHashSet());
		}

		[Fact]
		public void GamesRegistrationValidation()
		{
			GamesRegistration r = GamesRegistration.AddRecord(appCon);
			ReturnStatus rs = r.Validate();
			// A new registration fails first on its schedule, with status Invalid.
			Assert.Equal((ReturnStatusIndicator.Invalid, "GameScheduleId", "Error: 'GameScheduleId' is a required. No value is entered."), (rs.Status, rs.PropertyName, rs.ErrorText));

			r.GameScheduleId = -1;
			// -1 is checked against existing schedules and fails with the value in the message.
			Assert.Equal("Error: 'GameScheduleId' is not valid. (-1)", r.Validate().ErrorText);
			Assert.Equal("GameScheduleId", Assert.Throws<WelneriaValidationException>(() => r.Save()).PropertyName);

			r.GameScheduleId = NewSchedule(NewInstitution("Games host "), NewGameType("WCG").ID).ID;
			r.ShirtSizeId = -1;
			Assert.Equal("ShirtSizeId", r.Validate().PropertyName);
			r.ShirtSizeId = NewShirtSize("M").ID;
			r.VAEmployeeStatusId = -1;
			Assert.Equal("VAEmployeeStatusId", r.Validate().PropertyName);
			// int.MinValue passes where -1 failed, so the status stays unset and is not looked up.
			r.VAEmployeeStatusId = int.MinValue;
			r.TransportationStation = "B1234";
			// "B1234" is 5 characters, one over the limit of 4.
			Assert.Equal("Error: 'TransportationStation' length (5) is greater than 4 characters.", r.Validate().ErrorText);

			r.TransportationStation = "B123";
			Assert.Equal(ReturnStatusIndicator.Success, r.Validate().Status);
			// Validate writes nothing, so ID stays 0.
			Assert.Equal(0, r.ID);
		}
	}
}
