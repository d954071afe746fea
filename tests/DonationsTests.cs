/*
 * Runs database round trips for donation types, donor types, general post funds, references,
 * donors and donations: each is made through AddRecord, filled in, saved, reloaded by id, changed
 * and deleted. The helpers at the top nest. A donation gets its own new donation type, and a donor
 * gets its own donor type and, unless one is passed, a new organization. The list tests check both
 * which ids come back and their order. The last test checks what Validate reports, property by
 * property, and that Save throws WelneriaValidationException for records that fail it.
 */
using System;
using System.Data;
using System.Linq;
using Welneria.Vtk.Donations;
using Welneria.Vtk.Kernel.Common;
using Xunit;
using static Welneria.Vtk.Tests.TestRows;

namespace Welneria.Vtk.Tests
{
	/// <summary>
	/// xUnit runs the test classes of one collection one after another, so the classes sharing
	/// Database never write to it in parallel.
	/// </summary>
	[Collection("Database")]
	public class DonationsTests
	{
		/// <summary>
		/// Accepts any status but Success, so the same check serves classes whose failing indicator
		/// differs; only the property name is pinned down.
		/// </summary>
		static void AssertInvalid(ReturnStatus rs, string property)
		{
			Assert.NotEqual(ReturnStatusIndicator.Success, rs.Status);
			Assert.Equal(property, rs.PropertyName);
		}

		/// <summary>
		/// The saved type's ID is what callers use as a foreign key, so the record is saved before
		/// it is returned.
		/// </summary>
		static DonationType NewDonationType(string name)
		{
			DonationType t = DonationType.AddRecord(appCon);
			t.DonationType = name;
			t.Save();
			return t;
		}

		static DonorType NewDonorType(string name)
		{
			DonorType t = DonorType.AddRecord(appCon);
			t.DonorType = name;
			t.Save();
			return t;
		}

		// with an organization and an affiliation, so that the rules of donor types 2-5 hold whatever id the new type gets
		static Donor NewDonor(int institution, string last, string affiliation, int organization = 0)
		{
			Donor d = Donor.AddRecord(appCon);
			// Each donor gets a freshly made donor type, so no two donors built here share a type.
			d.DonorTypeId = NewDonorType(Unique("Person ")).ID;
			d.InstitutionId = institution;
			d.LastName = last;
			d.FirstName = "Ada";
			d.DonorAffiliation = affiliation;
			// Zero means the caller passed no organization; a new one is made, so every donor
			// built here has one.
			d.OrganizationId = organization == 0 ? NewOrganization() : organization;
			d.Save();
			return d;
		}

		static DonReference NewReference(int institution, string name)
		{
			DonReference r = DonReference.AddRecord(appCon);
			r.InstitutionFK = institution;
			r.DonationReference = name;
			r.Save();
			return r;
		}

		/// <summary>
		/// Callers with no reference pass int.MinValue and empty strings for the fund and in-memory
		/// text; the donation is always monetary and gets its own new type.
		/// </summary>
		static Donation NewDonation(int institution, int donor, DateTime date, int reference, string gpf, string inMemoryOf)
		{
			Donation d = Donation.AddRecord(appCon);
			d.DonationTypeId = NewDonationType(Unique("Gift ")).ID;
			d.DonorId = donor;
			d.InstitutionId = institution;
			d.IsMonetary = true;
			d.DonationDate = date;
			d.DonationReferenceFK = reference;
			d.GeneralPostFund = gpf;
			d.InMemoryOf = inMemoryOf;
			d.Save();
			return d;
		}

		[Fact]
		public void DonationTypeRoundTripAndList()
		{
			string name = Unique("Cash ");
			DonationType t = NewDonationType(name);
			Assert.True(t.ID > 0);
			DonationType loaded = new DonationType(t.ID, appCon);
			// A record read back right after its first save is at Version 1.
			Assert.Equal((name, 1), (loaded.DonationType, loaded.Version));

			// With an id, the DonationTypeList table holds exactly the one row for it; without an
			// id, the list holds all types and the new one is among them.
			DataRow row = DonationType.GetQuickList(t.ID).Tables["DonationTypeList"].Rows.Cast<DataRow>().Single();
			Assert.Equal((t.ID, name), ((int)row["ID"], (string)row["DonationType"]));
			Assert.Contains(t.ID, Ids(DonationType.GetQuickList()));

			// Substring(5) cuts the five characters of the "Cash " prefix, so the new name keeps
			// the unique part and changes only the prefix.
			loaded.DonationType = "Check " + name.Substring(5);
			loaded.Save();
			Assert.Equal("Check " + name.Substring(5), new DonationType(t.ID, appCon).DonationType);

			// Removal takes Delete followed by Save; afterwards the quick list for that id comes
			// back empty.
			loaded.Delete();
			loaded.Save();
			Assert.Empty(Ids(DonationType.GetQuickList(t.ID)));
		}

		[Fact]
		public void DonorTypeRoundTripAndLists()
		{
			string name = Unique("Veteran post ");
			DonorType t = NewDonorType(name);
			Assert.True(t.ID > 0);
			Assert.Equal(name, new DonorType(t.ID, appCon).DonorType);

			DataRow row = DonorType.GetQuickList(t.ID).Tables["DonorTypeList"].Rows.Cast<DataRow>().Single();
			Assert.Equal((t.ID, name), ((int)row["ID"], (string)row["DonorType"]));
			Assert.Contains(t.ID, Ids(DonorType.GetQuickList()));

			DonorType loaded = new DonorType(t.ID, appCon);
			loaded.DonorType = name + " x";
			loaded.Save();
			Assert.Equal(name + " x", new DonorType(t.ID, appCon).DonorType);

			loaded.Delete();
			loaded.Save();
			Assert.False(Welneria.Vtk.DataClasses.DonorTypeBase.DoesExist(t.ID));
		}

		[Fact]
		public void GeneralPostFundAndReferenceRoundTrips()
		{
			int institution = NewInstitution();
			DonGenPostFund g = DonGenPostFund.AddRecord(appCon);
			g.InstitutionFK = institution;
			// funds as long as the validation allows (50) come back whole
			g.GeneralPostFund = "Chapel fund for the interfaith services of the VAM";
			g.Save();
			DonGenPostFund gl = new DonGenPostFund(g.ID, appCon);
			Assert.Equal((institution, "Chapel fund for the interfaith services of the VAM"), (gl.InstitutionFK, gl.GeneralPostFund));
			gl.GeneralPostFund = "Garden fund for the patio and the courtyard plants";
			gl.Save();
			Assert.Equal("Garden fund for the patio and the courtyard plants", new DonGenPostFund(g.ID, appCon).GeneralPostFund);
			gl.Delete();
			gl.Save();
			// Assert.Throws wants exactly Exception, so loading the deleted fund must throw that
			// type itself and not a subclass.
			Assert.Throws<Exception>(() => new DonGenPostFund(g.ID, appCon));

			DonReference r = NewReference(institution, "REF-1");
			DonReference rl = new DonReference(r.ID, appCon);
			Assert.Equal((institution, "REF-1"), (rl.InstitutionFK, rl.DonationReference));
			rl.DonationReference = "REF-2";
			rl.Save();
			Assert.Equal("REF-2", new DonReference(r.ID, appCon).DonationReference);
			// the procedure class run with neither a connection nor a connection string falls back to the configured one
			var p = new Welneria.Vtk.DataClasses.Parameters.spU_VtkDonReference { _ID = r.ID, _DonationReference = "REF-3", _ConsiderNull = false };
			// Execute takes the parameter object by ref and returns true here; the reload then
			// reads REF-3.
			Assert.True(new Welneria.Vtk.DataClasses.StoredProcedures.spU_VtkDonReference().Execute(ref p));
			Assert.Equal("REF-3", new DonReference(r.ID, appCon).DonationReference);
			rl.Delete();
			rl.Save();
			Assert.False(Welneria.Vtk.DataClasses.DonReferenceBase.DoesExist(r.ID));
		}

		[Fact]
		public void DonorRoundTrip()
		{
			int institution = NewInstitution(), state = NewState(), organization = NewOrganization();
			Donor d = Donor.AddRecord(appCon);
			d.DonorTypeId = NewDonorType(Unique("Group ")).ID;
			d.InstitutionId = institution;
			d.OrganizationId = organization;
			d.NamePrefix = "Mrs.";
			d.FirstName = "Grace";
			d.LastName = "Hopper";
			d.DonorAffiliation = "Navy";
			d.Address1 = "1 Main St";
			d.City = "Arlington";
			d.StateId = state;
			d.Zip = "22201";
			d.Save();
			Assert.True(d.ID > 0);

			Donor loaded = new Donor(d.ID, appCon);
			// Fields that were never set, MiddleName and Address2, read back as empty strings.
			Assert.Equal((d.DonorTypeId, institution, organization, "Mrs.", "Grace", "", "Hopper", "Navy", "1 Main St", "", "Arlington", state, "22201"),
				(loaded.DonorTypeId, loaded.InstitutionId, loaded.OrganizationId, loaded.NamePrefix, loaded.FirstName, loaded.MiddleName, loaded.LastName,
				loaded.DonorAffiliation, loaded.Address1, loaded.Address2, loaded.City, loaded.StateId, loaded.Zip));

			loaded.City = "Alexandria";
			// An emptied Address1 is stored as empty, while the untouched LastName and
			// OrganizationId keep their values.
			loaded.Address1 = string.Empty;
			loaded.Save();
			Donor changed = new Donor(d.ID, appCon);
			Assert.Equal(("Alexandria", "", "Hopper", organization), (changed.City, changed.Address1, changed.LastName, changed.OrganizationId));

			changed.Delete();
			changed.Save();
			Assert.Empty(Ids(Donor.GetQuickList(d.ID)));
		}

		[Fact]
		public void DonorListsOfAStation()
		{
			int institution = NewInstitution(), organization = NewOrganization();
			Donor a = NewDonor(institution, "Lovelace", "Royal Society");
			Donor b = NewDonor(institution, "Babbage", "Analytical Club", organization);
			// A third donor, with the same last name and affiliation but at another institution,
			// must stay out of every station-filtered list below.
			NewDonor(NewInstitution(), "Lovelace", "Royal Society");

			Assert.Equal(a.ID, (int)Donor.GetQuickList(a.ID).Tables[0].Rows.Cast<DataRow>().Single()["ID"]);
			Assert.Contains(b.ID, Ids(Donor.GetQuickList()));
			// The expected array fixes the order: b comes before a, though a was added first.
			Assert.Equal(new[] { b.ID, a.ID }, Ids(Donor.GetQuickListBy_StationId(institution)));
			// A leading part of the last name is enough to match, as a leading part of the
			// affiliation is below.
			Assert.Equal(new[] { a.ID }, Ids(Donor.GetQuickListBy_StationId_LastName(institution, "Love")));
			Assert.Equal(new[] { b.ID }, Ids(Donor.GetQuickListBy_StationId_DonorAffiliation(institution, "Analytical")));
			// Only b was given the shared organization; a got its own new one from NewDonor.
			Assert.Equal(new[] { b.ID }, Ids(Donor.GetQuickListBy_StationId_OrganizationId(institution, organization)));
		}

		[Fact]
		public void DonationRoundTrip()
		{
			int institution = NewInstitution();
			Donor donor = NewDonor(institution, "Curie", "Sorbonne");
			DonReference reference = NewReference(institution, Unique("R"));
			Donation d = Donation.AddRecord(appCon);
			d.DonationTypeId = NewDonationType(Unique("Check ")).ID;
			d.DonorId = donor.ID;
			d.InstitutionId = institution;
			d.IsMonetary = true;
			d.CheckNumber = "1001";
			d.CheckDate = new DateTime(2024, 4, 1);
			d.DonationDate = new DateTime(2024, 4, 2);
			d.DonationReferenceFK = reference.ID;
			d.DonationDescription = "Wheelchairs";
			d.GeneralPostFund = "Chapel fund";
			d.InMemoryOf = "Pierre";
			d.CC1 = "Director";
			d.Save();
			Assert.True(d.ID > 0);

			Donation loaded = new Donation(d.ID, appCon);
			// The never-set AcknowledgementDate reads back as DateTime.MinValue and CC2 as an
			// empty string.
			Assert.Equal((d.DonationTypeId, donor.ID, institution, true, "1001", new DateTime(2024, 4, 1), new DateTime(2024, 4, 2), DateTime.MinValue,
				reference.ID, "Wheelchairs", "Chapel fund", "Pierre", "Director", "", 1),
				(loaded.DonationTypeId, loaded.DonorId, loaded.InstitutionId, loaded.IsMonetary, loaded.CheckNumber, loaded.CheckDate, loaded.DonationDate,
				loaded.AcknowledgementDate, loaded.DonationReferenceFK, loaded.DonationDescription, loaded.GeneralPostFund, loaded.InMemoryOf, loaded.CC1,
				loaded.CC2, loaded.Version));

			loaded.AcknowledgementDate = new DateTime(2024, 4, 10);
			loaded.IsMonetary = false;
			loaded.Save();
			Donation changed = new Donation(d.ID, appCon);
			// Changing the acknowledgement date and the monetary flag leaves the check number and
			// the fund as they were.
			Assert.Equal((new DateTime(2024, 4, 10), false, "1001", "Chapel fund"), (changed.AcknowledgementDate, changed.IsMonetary, changed.CheckNumber, changed.GeneralPostFund));

			changed.Delete();
			changed.Save();
			Assert.False(Welneria.Vtk.DataClasses.DonationBase.DoesExist(d.ID));
		}

		[Fact]
		public void DonationListsAndSearch()
		{
			int institution = NewInstitution();
			string last = Unique("Nightingale");
			Donor donor = NewDonor(institution, last, "Nurses"), other = NewDonor(institution, "Barton", "Red Cross");
			DonReference reference = NewReference(institution, Unique("REF"));
			DonGenPostFund gpf = DonGenPostFund.AddRecord(appCon);
			gpf.InstitutionFK = institution;
			gpf.GeneralPostFund = Unique("Fund ");
			gpf.Save();
			// Only a carries a time of day (9:30), the reference, the fund and the in-memory text;
			// b and c carry none of them.
			Donation a = NewDonation(institution, donor.ID, new DateTime(2024, 5, 1, 9, 30, 0), reference.ID, gpf.GeneralPostFund, "Crimea");
			Donation b = NewDonation(institution, donor.ID, new DateTime(2024, 5, 20), int.MinValue, "", "");
			Donation c = NewDonation(institution, other.ID, new DateTime(2024, 6, 3), int.MinValue, "", "");

			Assert.Equal(a.ID, (int)Donation.GetQuickList(a.ID).Tables["DonationList"].Rows[0]["ID"]);
			Assert.Contains(c.ID, Ids(Donation.GetQuickList()));
			// The expected order c, b, a is both latest date first and last added first.
			Assert.Equal(new[] { c.ID, b.ID, a.ID }, Ids(Donation.GetQuickListBy_StationId(institution)));
			Assert.Equal(new[] { b.ID, a.ID }, Ids(Donation.GetQuickListBy_StationId_DonorId(institution, donor.ID)));
			// Searching by May 1 at midnight still finds a, saved at 9:30, so the date match
			// ignores the time of day.
			Assert.Equal(new[] { a.ID }, Ids(Donation.GetQuickListBy_StationId_DonationDate(institution, new DateTime(2024, 5, 1))));
			// The range May 1 to May 20 takes in both ends and lists a before b, the reverse of
			// the station list.
			Assert.Equal(new[] { a.ID, b.ID }, Ids(Donation.GetQuickListBy_StationId_BeginDate_EndDate(institution, new DateTime(2024, 5, 1), new DateTime(2024, 5, 20))));
			// The GPF and reference lists return fund and reference ids, not donation ids; the
			// donations-by lists take those ids and return a alone.
			Assert.Equal(new[] { gpf.ID }, Ids(Donation.GetQuickListGPFsBy_StationId(institution)));
			Assert.Equal(new[] { a.ID }, Ids(Donation.GetQuickListDonationsBy_GPFs(gpf.ID)));
			Assert.Equal(new[] { reference.ID }, Ids(Donation.GetQuickListReferencesBy_StationId(institution)));
			Assert.Equal(new[] { a.ID }, Ids(Donation.GetQuickListDonationsBy_REFs(reference.ID)));

			DataRow details = Donation.GetQuickListDonationDetailsBy_DonationId(a.ID).Tables["DonationDetails"].Rows.Cast<DataRow>().Single();
			// The details row joins the donor's last name and the reference text onto the
			// donation's own in-memory text.
			Assert.Equal((last, reference.DonationReference, "Crimea"), ((string)details["LastName"], (string)details["DonationReference"], (string)details["InMemoryOf"]));

			// The search takes the institution as a string, with empty strings and 0 for the
			// filters not in use.
			string inst = institution.ToString();
			Assert.Equal(new[] { c.ID, b.ID, a.ID }, Ids(Donation.GetQuickListDataForDonationSearch(inst, "", "", "", 0, "", "", "", "", "", "", "", "")));
			// Dates go as MM/dd/yyyy strings; May 1 to May 31 with the unique last name drops c
			// both by date and by donor.
			Assert.Equal(new[] { b.ID, a.ID }, Ids(Donation.GetQuickListDataForDonationSearch(inst, "05/01/2024", "05/31/2024", "", 0, "", "", last, "", "", "", "", "")));
			// With no institution given, the reference text and "Crim", the start of a's in-memory
			// text, narrow the result to a.
			Assert.Equal(new[] { a.ID }, Ids(Donation.GetQuickListDataForDonationSearch("", "", "", "", 0, "", "", "", "", "", "", reference.DonationReference, "Crim")));
		}

		[Fact]
		public void ValidationRules()
		{
			// required / too long texts, with the exception Save gives
			DonationType t = DonationType.AddRecord(appCon);
			// Validate stops at the first failing property, here the missing name.
			AssertInvalid(t.Validate(), "DonationType");
			// 21 characters is one more than the limit of 20 named in the message.
			t.DonationType = new string('x', 21);
			Assert.Contains("greater than 20", t.Validate().ErrorText);
			Assert.Throws<WelneriaValidationException>(() => t.Save());

			DonorType dt = DonorType.AddRecord(appCon);
			AssertInvalid(dt.Validate(), "DonorType");
			DonGenPostFund g = DonGenPostFund.AddRecord(appCon);
			// A fund with nothing set is checked only through the exception Save throws.
			Assert.Throws<WelneriaValidationException>(() => g.Save());
			DonReference r = DonReference.AddRecord(appCon);
			AssertInvalid(r.Validate(), "DonationReference");

			// a donor needs a type that exists; a donor of type 2 or 4 needs an organization, of type 3 or 5 an affiliation
			Donor d = Donor.AddRecord(appCon);
			d.LastName = "Nobody";
			// With no type set, DonorTypeId is the first property to fail.
			AssertInvalid(d.Validate(), "DonorTypeId");
			d.DonorTypeId = int.MaxValue;
			// With int.MaxValue as the id, the message says "not valid", so the type is checked
			// against existing rows and not just for being set.
			Assert.Contains("not valid", d.Validate().ErrorText);
			// The static check fails for type 2 when no organization (int.MinValue) is given, and
			// passes for type 1 with none.
			AssertInvalid(Donor.ValidateOrganizationId(int.MinValue, 2, appCon), "OrganizationId");
			Assert.Equal(ReturnStatusIndicator.Success, Donor.ValidateOrganizationId(int.MinValue, 1, appCon).Status);
			AssertInvalid(Donor.ValidateDonorAffiliation("", 5), "DonorAffiliation");

			// a donation needs its type, donor, station and date; a missing reference and a check without number are caught
			int institution = NewInstitution();
			Donation n = Donation.AddRecord(appCon);
			// The type is reported first; once type, donor and station are set, the date is the
			// next property to fail.
			AssertInvalid(n.Validate(), "DonationTypeId");
			n.DonationTypeId = NewDonationType(Unique("Stock ")).ID;
			n.DonorId = NewDonor(institution, "Pasteur", "Institut").ID;
			n.InstitutionId = institution;
			AssertInvalid(n.Validate(), "DonationDate");
			n.DonationDate = new DateTime(2024, 7, 1);
			n.DonationReferenceFK = int.MaxValue;
			// int.MaxValue as a reference fails the same way, and Save then throws instead of
			// writing.
			AssertInvalid(n.Validate(), "DonationReferenceFK");
			Assert.Throws<WelneriaValidationException>(() => n.Save());
			// With 2 as the second argument, an empty check number fails.
			AssertInvalid(Donation.ValidateCheckNumber("", 2), "CheckNumber");
		}
	}
}
