// Services directory: ServiceType, StaffTitle, Services, Programs, SupervisedPrograms (+ collection), ServiceStaff
// against the SQL Server stand-in. Rows persist for the whole run: every test makes its own institution and unique names.
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.ServicesDirectory;
using Xunit;
using static Welneria.Vtk.Tests.TestRows;

[Collection("Database")]
public class ServicesDirectoryTests
{
	/// <summary>
	/// xUnit creates a new class instance for each test, so each test gets its own
	/// ApplicationConnection.
	/// </summary>
	readonly ApplicationConnection appCon = new ApplicationConnection();

	// Rows of the system tables that the foreign-key checks look up.
	static int NewUser() { return Insert("VtkUsers", "LastName, FirstName, Ver", "'Staff', 'Member', 1"); }

	/// <summary>
	/// A Services row takes its ID from a new institution and does not generate one. The returned
	/// ID serves as the institution for programs, supervised programs and staff.
	/// </summary>
	int NewService()
	{
		Services service = Services.AddRecord(appCon);
		service.ID = NewInstitution();
		service.ServiceTitle = "Voluntary Service";
		service.Save();
		return service.ID;
	}

	/// <summary>
	/// Saves a local program with a unique name. The code must lie between 100 and 999, and the
	/// same code may repeat at different institutions.
	/// </summary>
	int NewProgram(int institutionId, int code)
	{
		Programs program = Programs.AddRecord(appCon);
		program.Code = code;
		program.ProgramName = Unique("Program");
		program.Scope = "L";
		program.InstitutionId = institutionId;
		program.Save();
		return program.ID;
	}

	/// <summary>
	/// Creates a program with code 500 and wraps it in a supervised program at the same
	/// institution. The returned ID is what ServiceStaff.ProgramId takes.
	/// </summary>
	int NewSupervisedProgram(int institutionId)
	{
		SupervisedPrograms sp = SupervisedPrograms.AddRecord(NewProgram(institutionId, 500), appCon);
		sp.InstitutionId = institutionId;
		sp.Save();
		return sp.ID;
	}

	/// <summary>
	/// Applies a DataTable.Select filter expression, such as "ID = 12", to the first table.
	/// </summary>
	static DataRow[] Rows(DataSet ds, string filter) { return ds.Tables[0].Select(filter); }

	/// <summary>
	/// Save must throw first. Validate on the same unsaved entity must then report something other
	/// than Valid, and its status is returned so the caller can check the property or the text.
	/// </summary>
	static ReturnStatus SaveFails(EntityBase entity)
	{
		Assert.Throws<WelneriaValidationException>(() => entity.Save());
		ReturnStatus rs = entity.Validate();
		Assert.NotEqual(ReturnStatusIndicator.Valid, rs.Status);
		return rs;
	}

	[Fact]
	public void ServiceType_RoundTrip()
	{
		ServiceType type = ServiceType.AddRecord(appCon);
		type.Type = Unique("Type");
		type.Description = "Hospital";
		type.Save();
		Assert.True(type.ID > 0);

		ServiceType loaded = new ServiceType(type.ID, appCon);
		Assert.Equal(type.Type, loaded.Type);
		Assert.Equal("Hospital", loaded.Description);
		loaded.Description = "";
		loaded.Save();
		// An empty description is stored and read back as an empty string.
		Assert.Equal("", new ServiceType(type.ID, appCon).Description);

		loaded.Delete();
		loaded.Save();
		Assert.False(ServiceType.DoesExist(type.ID));
	}

	[Fact]
	public void ServiceType_QuickLists()
	{
		ServiceType type = ServiceType.AddRecord(appCon);
		type.Type = Unique("Type");
		type.Save();

		Assert.Single(Rows(ServiceType.GetQuickList(appCon), "Type = '" + type.Type + "'"));
		// The overload that takes an ID returns just that type in the ServiceTypeList table.
		DataSet one = ServiceType.GetQuickList(type.ID, appCon);
		Assert.Single(one.Tables["ServiceTypeList"].Rows);
		Assert.Equal(type.Type, one.Tables["ServiceTypeList"].Rows[0]["Type"]);
	}

	[Fact]
	public void ServiceType_Validation()
	{
		ServiceType type = ServiceType.AddRecord(appCon);
		// Type is required. With a type set, a description of 1001 characters is rejected.
		Assert.Equal("Type", SaveFails(type).PropertyName);
		type.Type = Unique("Type");
		type.Description = new string('x', 1001);
		Assert.Equal("Description", SaveFails(type).PropertyName);
	}

	[Fact]
	public void StaffTitle_RoundTrip()
	{
		int institutionId = NewInstitution();
		StaffTitle title = StaffTitle.AddRecord(appCon);
		title.Title = Unique("Chief");
		title.IsVolChiefSupervisor = true;
		title.Scope = "L";
		title.InstitutionId = institutionId;
		title.Save();
		Assert.True(title.ID > 0);

		StaffTitle loaded = new StaffTitle(title.ID, appCon);
		Assert.Equal(title.Title, loaded.Title);
		Assert.True(loaded.IsVolChiefSupervisor);
		Assert.Equal(institutionId, loaded.InstitutionId);
		loaded.IsVolChiefSupervisor = false;
		loaded.Description = "Assistant";
		loaded.Save();
		loaded = new StaffTitle(title.ID, appCon);
		Assert.False(loaded.IsVolChiefSupervisor);
		Assert.Equal("Assistant", loaded.Description);

		loaded.Delete();
		loaded.Save();
		Assert.False(StaffTitle.DoesExist(title.ID));
	}

	[Fact]
	public void StaffTitle_QuickLists()
	{
		int institutionId = NewInstitution();
		StaffTitle chief = StaffTitle.AddRecord(appCon);
		chief.Title = Unique("Chief");
		chief.IsVolChiefSupervisor = true;
		chief.Scope = "L";
		chief.InstitutionId = institutionId;
		chief.Save();
		StaffTitle clerk = StaffTitle.AddRecord(appCon);
		clerk.Title = Unique("Clerk");
		clerk.Scope = "L";
		clerk.InstitutionId = institutionId;
		clerk.Save();

		string mine = "InstitutionId = " + institutionId;
		// The flag value 1 keeps only the chief supervisor title, 0 keeps a single title as well,
		// and 2 returns both.
		Assert.Single(Rows(StaffTitle.GetQuickList(institutionId, 1, appCon), mine));
		Assert.Single(Rows(StaffTitle.GetQuickList(institutionId, 0, appCon), mine));
		Assert.Equal(2, Rows(StaffTitle.GetQuickList(institutionId, 2, appCon), mine).Length);
		// A different institution's list contains none of the first institution's titles.
		Assert.Empty(Rows(StaffTitle.GetQuickList(NewInstitution(), 2, appCon), mine));
		Assert.Equal(clerk.Title, StaffTitle.GetQuickList(clerk.ID, appCon).Tables["StaffTitleList"].Rows[0]["Title"]);
	}

	[Fact]
	public void StaffTitle_Validation()
	{
		int institutionId = NewInstitution();
		StaffTitle title = StaffTitle.AddRecord(appCon);
		title.Scope = "L";
		title.InstitutionId = institutionId;
		Assert.Equal("Title", SaveFails(title).PropertyName);

		title.Title = Unique("Clerk");
		title.Save();
		StaffTitle twin = StaffTitle.AddRecord(appCon);
		twin.Title = title.Title;
		twin.Scope = "L";
		twin.InstitutionId = institutionId;
		// A duplicate local title at the same institution fails with "already exists Locally".
		// Moving it to another institution lets it save.
		Assert.Contains("already exists Locally", SaveFails(twin).ErrorText);
		twin.InstitutionId = NewInstitution();
		twin.Save();
	}

	[Fact]
	public void Services_RoundTrip()
	{
		ServiceType type = ServiceType.AddRecord(appCon);
		type.Type = Unique("Type");
		type.Save();
		int institutionId = NewInstitution();

		Services service = Services.AddRecord(appCon);
		service.ID = institutionId;
		service.ServiceTitle = "Voluntary Service";
		service.TypeId = type.ID;
		service.IsOwnVAVSCommittee = true;
		service.OperatingCosts = 1250.50m;
		service.Save();
		// Save keeps the institution ID as the record ID.
		Assert.Equal(institutionId, service.ID);

		Services loaded = new Services(institutionId, appCon);
		Assert.Equal("Voluntary Service", loaded.ServiceTitle);
		Assert.Equal(type.ID, loaded.TypeId);
		Assert.True(loaded.IsOwnVAVSCommittee);
		Assert.Equal(1250.50m, loaded.OperatingCosts);
		// LastUpdated is filled in on save, so it no longer reads DateTime.MinValue.
		Assert.NotEqual(DateTime.MinValue, loaded.LastUpdated);
		loaded.IsOwnVAVSCommittee = false;
		loaded.MailStop = "135";
		loaded.Save();
		loaded = new Services(institutionId, appCon);
		Assert.False(loaded.IsOwnVAVSCommittee);
		Assert.Equal("135", loaded.MailStop);

		DataTable list = Services.GetQuickList(institutionId, appCon).Tables["ServicesList"];
		Assert.Single(list.Rows);
		Assert.Equal("135", list.Rows[0]["MailStop"]);

		loaded.Delete();
		loaded.Save();
		Assert.False(Services.DoesExist(institutionId));
	}

	[Fact]
	public void Services_Validation()
	{
		Services service = Services.AddRecord(appCon);
		service.ID = NewInstitution();
		Assert.Equal("ServiceTitle", SaveFails(service).PropertyName);
		service.ServiceTitle = "Voluntary Service";
		// No service type has the ID int.MaxValue, so validation reports TypeId.
		service.TypeId = int.MaxValue;
		Assert.Equal("TypeId", SaveFails(service).PropertyName);
	}

	[Fact]
	public void Programs_RoundTrip()
	{
		int institutionId = NewService();
		Programs program = Programs.AddRecord(appCon);
		program.Code = 101;
		program.ProgramName = Unique("Program");
		program.Scope = "L";
		program.InstitutionId = institutionId;
		program.Save();
		Assert.True(program.ID > 0);

		Programs loaded = new Programs(program.ID, appCon);
		Assert.Equal(101, loaded.Code);
		Assert.Equal(program.ProgramName, loaded.ProgramName);
		Assert.Equal(institutionId, loaded.InstitutionId);
		loaded.ProgramName = Unique("Renamed");
		loaded.Save();
		Assert.Equal(loaded.ProgramName, new Programs(program.ID, appCon).ProgramName);

		loaded.Delete();
		loaded.Save();
		Assert.False(Programs.DoesExist(program.ID));
	}

	[Fact]
	public void Programs_QuickLists()
	{
		int institutionId = NewService();
		int programId = NewProgram(institutionId, 102);
		// The same code 102 saves at two different institutions.
		int otherId = NewProgram(NewService(), 102);

		// GetVoluntaryPrograms returns only the given institution's programs.
		DataSet programs = Programs.GetVoluntaryPrograms(institutionId, appCon);
		Assert.Single(Rows(programs, "ID = " + programId));
		Assert.Empty(Rows(programs, "ID = " + otherId));
		Assert.Equal(102, Programs.GetQuickList(programId, appCon).Tables["ProgramsList"].Rows[0]["Code"]);
	}

	[Fact]
	public void Programs_Validation()
	{
		int institutionId = NewService();
		Programs program = Programs.AddRecord(appCon);
		program.Code = 50;
		program.ProgramName = Unique("Program");
		program.Scope = "L";
		program.InstitutionId = institutionId;
		// Code 50 fails with the range message for codes between 100 and 999.
		Assert.Contains("between 100 and 999", SaveFails(program).ErrorText);

		program.Code = 103;
		program.Save();
		Programs twin = Programs.AddRecord(appCon);
		twin.Code = 104;
		twin.ProgramName = program.ProgramName;
		twin.Scope = "L";
		twin.InstitutionId = institutionId;
		// A duplicate program name at the same institution is reported on ProgramName. A
		// nonexistent institution is then reported on InstitutionId.
		Assert.Equal("ProgramName", SaveFails(twin).PropertyName);
		twin.InstitutionId = int.MaxValue;
		Assert.Equal("InstitutionId", SaveFails(twin).PropertyName);
	}

	[Fact]
	public void SupervisedPrograms_RoundTrip()
	{
		int institutionId = NewService();
		SupervisedPrograms sp = SupervisedPrograms.AddRecord(NewProgram(institutionId, 201), appCon);
		sp.InstitutionId = institutionId;
		sp.Save();
		Assert.True(sp.ID > 0);

		SupervisedPrograms loaded = new SupervisedPrograms(sp.ID, appCon);
		Assert.Equal(sp.ProgramId, loaded.ProgramId);
		Assert.Equal(institutionId, loaded.InstitutionId);
		int otherProgram = NewProgram(institutionId, 202);
		// The supervised program can be moved to another program of the same institution.
		loaded.ProgramId = otherProgram;
		loaded.Save();
		Assert.Equal(otherProgram, new SupervisedPrograms(sp.ID, appCon).ProgramId);

		DataSet list = SupervisedPrograms.GetQuickListByInstitutionId(institutionId, appCon);
		Assert.Single(list.Tables[0].Rows);
		Assert.Equal(otherProgram, list.Tables[0].Rows[0]["ProgramId"]);
		Assert.Single(SupervisedPrograms.GetQuickList(sp.ID, appCon).Tables[0].Rows);

		loaded.Delete();
		loaded.Save();
		Assert.False(SupervisedPrograms.DoesExist(sp.ID));
	}

	[Fact]
	public void SupervisedPrograms_Validation()
	{
		int institutionId = NewService();
		int programId = NewProgram(institutionId, 203);
		SupervisedPrograms sp = SupervisedPrograms.AddRecord(programId, appCon);
		// Without InstitutionId the save fails with a required-value message.
		Assert.Contains("'InstitutionId' is a required", SaveFails(sp).ErrorText);
		sp.InstitutionId = institutionId;
		sp.Save();
		// Supervising the same program twice at one institution fails with "already exists".
		SupervisedPrograms twin = SupervisedPrograms.AddRecord(programId, appCon);
		twin.InstitutionId = institutionId;
		Assert.Contains("already exists", SaveFails(twin).ErrorText);
	}

	[Fact]
	public void SupervisedProgramsCollection_Jobs()
	{
		int institutionId = NewService();
		int first = NewProgram(institutionId, 301), second = NewProgram(institutionId, 302);
		SupervisedProgramsCollection collection = new SupervisedProgramsCollection(institutionId, appCon);
		Assert.Equal(0, collection.Count);

		SupervisedPrograms added;
		collection.Add(out added);
		added.ProgramId = first;
		collection.Save();
		Assert.Equal(1, collection.Count);
		foreach (SupervisedPrograms sp in collection)
			Assert.Equal(first, sp.ProgramId);

		DataSet ds = SupervisedProgramsCollection.GetCollectionDataSet(institutionId, appCon);
		DataTable table = ds.Tables["SupervisedProgramsCollection"];
		Assert.Single(table.Rows);
		// The new row sets only ProgramId, and the institution reaches SaveCollectionDataSet as an
		// argument.
		DataRow row = table.NewRow();
		row["ProgramId"] = second;
		table.Rows.Add(row);
		SupervisedProgramsCollection.SaveCollectionDataSet(institutionId, appCon, ds);
		// Populate reloads the in-memory collection from the database, which brings in the row
		// added through the DataSet.
		collection.Populate(institutionId);
		Assert.Equal(2, collection.Count);

		// Member order is not assumed, so the first program's member is chosen by its ProgramId.
		SupervisedPrograms firstMember = collection[0].ProgramId == first ? collection[0] : collection[1];
		collection.Delete(firstMember);
		collection.Save();
		Assert.Equal(1, collection.Count);
		Assert.Equal(second, collection[0].ProgramId);
		// Delete followed by Save removes the member from both the collection and the database.
		Assert.False(SupervisedPrograms.DoesExist(firstMember.ID));
	}

	[Fact]
	public void ServiceStaff_RoundTrip()
	{
		int institutionId = NewService();
		int userId = NewUser();
		int supervisedProgramId = NewSupervisedProgram(institutionId);
		ServiceStaff staff = ServiceStaff.AddRecord(appCon);
		staff.UserId = userId;
		staff.InstitutionId = institutionId;
		staff.ReportOrder = 1;
		staff.IsChief = true;
		// ProgramId takes a supervised program ID, not a plain program ID.
		staff.ProgramId = supervisedProgramId;
		staff.Save();
		Assert.True(staff.ID > 0);

		ServiceStaff loaded = new ServiceStaff(staff.ID, appCon);
		Assert.Equal(userId, loaded.UserId);
		Assert.True(loaded.IsChief);
		Assert.Equal(supervisedProgramId, loaded.ProgramId);
		loaded.IsChief = false;
		loaded.Comment = "Part time";
		loaded.Save();
		loaded = new ServiceStaff(staff.ID, appCon);
		Assert.False(loaded.IsChief);
		Assert.Equal("Part time", loaded.Comment);

		DataSet list = ServiceStaff.GetQuickListByInstitutionId(institutionId, appCon);
		Assert.Single(list.Tables[0].Rows);
		Assert.Equal(userId, list.Tables[0].Rows[0]["UserId"]);
		Assert.Equal(1, ServiceStaff.GetQuickList(staff.ID, appCon).Tables["ServiceStaffList"].Rows[0]["ReportOrder"]);

		loaded.Delete();
		loaded.Save();
		Assert.False(ServiceStaff.DoesExist(staff.ID));
	}

	[Fact]
	public void ServiceStaff_Validation()
	{
		int institutionId = NewService();
		ServiceStaff chief = ServiceStaff.AddRecord(appCon);
		chief.UserId = NewUser();
		chief.InstitutionId = institutionId;
		// ReportOrder is required.
		Assert.Equal("ReportOrder", SaveFails(chief).PropertyName);
		chief.ReportOrder = 1;
		chief.IsChief = true;
		chief.Save();
		// Reloading and saving the existing chief succeeds, so the one-chief check does not count
		// the record being saved.
		chief = new ServiceStaff(chief.ID, appCon);
		chief.Comment = "still the chief";
		chief.Save();

		ServiceStaff second = ServiceStaff.AddRecord(appCon);
		second.UserId = NewUser();
		second.InstitutionId = institutionId;
		second.ReportOrder = 2;
		second.IsChief = true;
		// A second chief at the same institution is rejected with "A Chief already exists".
		Assert.Contains("A Chief already exists", SaveFails(second).ErrorText);
		second.IsChief = false;
		// A nonexistent supervised program is reported on ProgramId.
		second.ProgramId = int.MaxValue;
		Assert.Equal("ProgramId", SaveFails(second).PropertyName);
	}
}
