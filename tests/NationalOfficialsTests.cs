/*
 * Tests two record types from the national officials module: NACStatus membership statuses and
 * NationalOfficials, aliased as Official because the class has the same name as its namespace.
 * Each type is saved, reloaded, changed and deleted, read through its list queries, and validated.
 * Officials need an organization and a state made by TestRows helpers. NewOfficial builds them
 * with the address fields filled and the duty fields set by the caller.
 */
using System;
using System.Data;
using System.Linq;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.NationalOfficials;
using Xunit;
using static Welneria.Vtk.Tests.TestRows;
using Official = Welneria.Vtk.NationalOfficials.NationalOfficials;

namespace Welneria.Vtk.Tests
{
	[Collection("Database")]
	public class NationalOfficialsTests
	{
		/// <summary>
		/// repOrDep and certifying decide which duty lists and qualifier queries return the
		/// official.
		/// </summary>
		static Official NewOfficial(int organization, int state, string lastName, string repOrDep, bool certifying)
		{
			Official o = Official.AddRecord(appCon);
			o.LastName = lastName;
			o.OrganizationId = organization;
			o.StreetAddress1 = "1 Main Street";
			o.City = "Springfield";
			o.StateId = state;
			o.Zip = "12345";
			o.NationalRepORNationalDep = repOrDep;
			o.IsNationalCertifyingOfficial = certifying;
			return o;
		}

		[Fact]
		public void NACStatusRoundTripAndLists()
		{
			NACStatus s = NACStatus.AddRecord(appCon);
			string status = Unique("Member ");
			s.MembershipStatus = status;
			s.Description = "Full member of the committee";
			s.Save();
			NACStatus loaded = new NACStatus(s.ID, appCon);
			// A new status reads back with Version 1.
			Assert.Equal((status, "Full member of the committee", 1), (loaded.MembershipStatus, loaded.Description, loaded.Version));

			loaded.MembershipStatus = status + "a";
			loaded.Description = string.Empty;
			loaded.Save();
			NACStatus changed = new NACStatus(s.ID, appCon);
			Assert.Equal((status + "a", string.Empty), (changed.MembershipStatus, changed.Description));

			Assert.Equal(status + "a", NACStatus.GetQuickList(s.ID).Tables["NACStatusList"].Rows[0]["MembershipStatus"]);
			// The full list also holds other tests' rows, so only membership is checked.
			Assert.Contains(s.ID, Ids(NACStatus.GetNacStatusList()));

			changed.Delete();
			changed.Save();
			Assert.False(NACStatus.DoesExist(s.ID));
		}

		[Fact]
		public void NACStatusValidation()
		{
			NACStatus s = NACStatus.AddRecord(appCon);
			ReturnStatus rs = s.Validate();
			// An empty status is an Error, whereas an official with an empty last name gets a
			// DomainRuleError.
			Assert.Equal((ReturnStatusIndicator.Error, "MembershipStatus"), (rs.Status, rs.PropertyName));
			Assert.Equal("MembershipStatus", Assert.Throws<WelneriaValidationException>(() => s.Save()).PropertyName);

			s.MembershipStatus = "Member";
			// 801 characters is one over the 800 limit the message names.
			s.Description = new string('d', 801);
			Assert.Equal("'Description' length (801) is greater than 800 characters.", s.Validate().ErrorText);
		}

		[Fact]
		public void NationalOfficialRoundTrip()
		{
			int organization = NewOrganization(), state = NewState();
			Official o = NewOfficial(organization, state, "Smith", "R", false);
			o.FirstName = "Ann";
			o.MiddleName = "B";
			o.NamePrefix = "Dr.";
			o.NameSuffix = "Jr.";
			o.Title = "Chair";
			o.Telephone = "555-0100";
			o.DateAppointed = new DateTime(2020, 6, 1);
			o.Save();

			Official loaded = new Official(o.ID, appCon);
			Assert.Equal(("Smith", "Ann", "B", "Dr.", "Jr.", "Chair", organization, "1 Main Street", "Springfield", state, "12345", "555-0100",
				new DateTime(2020, 6, 1), false, "R"),
				(loaded.LastName, loaded.FirstName, loaded.MiddleName, loaded.NamePrefix, loaded.NameSuffix, loaded.Title, loaded.OrganizationId,
				loaded.StreetAddress1, loaded.City, loaded.StateId, loaded.Zip, loaded.Telephone, loaded.DateAppointed,
				loaded.IsNationalCertifyingOfficial, loaded.NationalRepORNationalDep));
			// The display names are last name, first name and middle name, in lower and upper
			// case. FullNameForReports adds the suffix but leaves out the prefix "Dr." and the
			// title.
			Assert.Equal(("smith, ann b", "SMITH, ANN B", "Smith, Ann B Jr."),
				(loaded.LowerCaseNameForDisplay, loaded.UppercaseNameForDisplay, loaded.FullNameForReports));

			loaded.MiddleName = string.Empty;
			loaded.City = "Shelbyville";
			loaded.IsNationalCertifyingOfficial = true;
			loaded.Save();
			Official changed = new Official(o.ID, appCon);
			// With the middle name cleared, FullNameForReports drops it together with its space.
			Assert.Equal((string.Empty, "Shelbyville", true, "Smith, Ann Jr."), (changed.MiddleName, changed.City, changed.IsNationalCertifyingOfficial, changed.FullNameForReports));

			changed.Delete();
			changed.Save();
			Assert.False(Official.DoesExist(o.ID));
		}

		[Fact]
		public void NationalOfficialListsByOrganizationDutyAndQualifier()
		{
			int organization = NewOrganization(), state = NewState();
			// certifying and other have no rep/dep code; only certifying is marked as the
			// certifying official.
			Official rep = NewOfficial(organization, state, "Rep", "R", false), dep = NewOfficial(organization, state, "Dep", "D", false),
				certifying = NewOfficial(organization, state, "Certifier", string.Empty, true), other = NewOfficial(organization, state, "Other", string.Empty, false);
			foreach (Official o in new[] { rep, dep, certifying, other })
				o.Save();
			int[] mine = { rep.ID, dep.ID, certifying.ID, other.ID };
			// found keeps only this test's officials and sorts them by Id, so rows from other
			// tests and list order do not matter. The assertions expect mine in ascending order,
			// which matches the order of saving.
			Func<DataSet, int[]> found = ds => Ids(ds).Where(mine.Contains).OrderBy(i => i).ToArray();

			Assert.Equal(mine, found(Official.GetQuickListByOrganizationId(organization)));
			Assert.Equal("Certifier", Official.GetQuickList(certifying.ID).Tables["NationalOfficialsList"].Rows[0]["LastName"]);
			Assert.Equal(mine, found(Official.GetQuickList()));
			// Qualifier codes, as the results show: "R" gives reps, "D" deputies, "RD" both, "C"
			// certifying officials, "A" all three kinds, and "" every official.
			Assert.Equal(new[] { rep.ID }, found(Official.GetNationalRepsDepsQuickList("R")));
			Assert.Equal(new[] { dep.ID }, found(Official.GetNationalRepsDepsQuickList("D")));
			Assert.Equal(new[] { rep.ID, dep.ID }, found(Official.GetNationalRepsDepsQuickList("RD")));
			Assert.Equal(new[] { certifying.ID }, found(Official.GetNationalRepsDepsQuickList("C")));
			Assert.Equal(new[] { rep.ID, dep.ID, certifying.ID }, found(Official.GetNationalRepsDepsQuickList("A")));
			Assert.Equal(mine, found(Official.GetNationalRepsDepsQuickList("")));

			// Takes a char duty code. For an official with only a last name, FullNameForReports is
			// just that name.
			DataSet byDuty = Official.GetNationalOfficialsByDuty('D');
			Assert.Equal(new[] { dep.ID }, found(byDuty));
			Assert.Equal(new[] { certifying.ID }, found(Official.GetNationalOfficialsByDuty('C')));
			Assert.Equal("Dep", byDuty.Tables["NationalOfficialsByDuty"].Rows.Cast<DataRow>().Single(r => (int)r["Id"] == dep.ID)["FullNameForReports"]);
		}

		[Fact]
		public void NationalOfficialValidation()
		{
			int organization = NewOrganization(), state = NewState();
			Official o = NewOfficial(organization, state, string.Empty, "R", false);
			ReturnStatus rs = o.Validate();
			// An empty last name is a DomainRuleError, and Save throws for the same property.
			Assert.Equal((ReturnStatusIndicator.DomainRuleError, "LastName"), (rs.Status, rs.PropertyName));
			Assert.Equal("LastName", Assert.Throws<WelneriaValidationException>(() => o.Save()).PropertyName);

			o.LastName = "Jones";
			o.OrganizationId = -1;
			// An Id of -1 for the organization or the state gives the "is not valid" text with the
			// value.
			Assert.Equal("Error: 'OrganizationId' is not valid. (-1)", o.Validate().ErrorText);
			o.OrganizationId = organization;
			o.StateId = -1;
			Assert.Equal("Error: 'StateId' is not valid. (-1)", o.Validate().ErrorText);
			o.StateId = state;
			// Two letters fail validation here even though the list query accepts "RD"; a single
			// "D" passes.
			o.NationalRepORNationalDep = "RD";
			Assert.Equal("NationalRepORNationalDep", o.Validate().PropertyName);
			o.NationalRepORNationalDep = "D";
			Assert.Equal(ReturnStatusIndicator.Success, o.Validate().Status);
		}
	}
}
