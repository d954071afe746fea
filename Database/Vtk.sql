-- The VTK database: the tables and stored procedures that the back end's jobs use, as one T-SQL script for Microsoft SQL Server.
-- Batches are separated by GO. The SQL Server stand-in (stubs/SqlServer) loads this same script at its start.
-- Each part keeps its own section below.

-- ==== 006 kernel ====

-- ==== 007 system tables and users ====

CREATE TABLE VtkAdministrativeUnits (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UnitName varchar(50) NOT NULL,
  UnitNumber int NULL,
  Type varchar(5) NULL,
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkState (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  StateName varchar(50) NOT NULL,
  Abbreviation varchar(2) NULL,
  VACode varchar(2) NULL,
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkInstitutions (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  NameOfInstitution varchar(30) NOT NULL,
  StationNumber varchar(7) NOT NULL,
  ParentInstitutionFK int NULL,
  AdministrativeParentFK int NULL,
  StreetAddress1 varchar(35) NULL,
  StreetAddress2 varchar(35) NULL,
  City varchar(30) NULL,
  StateFK int NULL,
  ZipCode varchar(10) NULL,
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkHolidays (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  ObservanceDate datetime NOT NULL,
  HolidayName varchar(40) NOT NULL,
  IsFederalHoliday bit NOT NULL DEFAULT 0,
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkLanguages (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  LanguageName varchar(20) NOT NULL,
  Culture varchar(10) NOT NULL,
  CultureIdentifier varchar(6) NULL,
  CountryOrRegion varchar(20) NULL,
  LanguageWithLocale AS (LanguageName + ISNULL(' (' + CountryOrRegion + ')', '')),
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkRoles (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  RoleName varchar(30) NOT NULL,
  Description varchar(200) NULL,
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkRollupLog (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  RollupRun datetime NOT NULL,
  RollupEnd datetime NULL,
  ClosedMonth datetime NULL,
  RegularRowsInserted int NULL,
  OccasionalRowsInserted int NULL,
  IsSuccessful bit NOT NULL DEFAULT 0,
  History varchar(2000) NULL,
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkUsers (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  NtUserName varchar(40) NULL,
  LastName varchar(30) NOT NULL,
  FirstName varchar(30) NOT NULL,
  MiddleName varchar(20) NULL,
  PrimaryInstitutionFK int NULL,
  Nickname varchar(20) NULL,
  JobTitleFK int NULL,
  PositionStartDate datetime NULL,
  Sex varchar(1) NULL,
  Grade varchar(6) NULL,
  LowercaseNameForDisplay AS (LOWER(LastName + ', ' + FirstName + ISNULL(' ' + MiddleName, ''))),
  UppercaseNameForDisplay AS (UPPER(LastName + ', ' + FirstName + ISNULL(' ' + MiddleName, ''))),
  FullNameForReports AS (LastName + ', ' + FirstName + ISNULL(' ' + MiddleName, '')),
  EMailAddress varchar(50) NULL,
  DefaultInstitutionFK int NULL,
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkUserRoles (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  InstitutionFK int NOT NULL,
  UserFK int NOT NULL,
  RoleFK int NOT NULL,
  Ver int NOT NULL DEFAULT 1
)
GO

-- ==== 008 meal tickets, 009 national officials ====

-- ==== 002 organizations, services, schedules, station parameters, awards ====

CREATE TABLE VtkVoluntaryStationParameters (
	InstitutionFK int NOT NULL PRIMARY KEY,
	IntroductoryText varchar(240) NULL,
	IsRequireAlternateLanguage bit NOT NULL DEFAULT 0,
	DefaultLanguageFK int NULL,
	AlternateLanguageFK int NULL,
	NumberOfMeals int NOT NULL DEFAULT 1,
	MealAuthorization varchar(1) NOT NULL DEFAULT 'L',
	IsSaturdayMeal bit NOT NULL DEFAULT 0,
	IsSundayMeal bit NOT NULL DEFAULT 0,
	IsHolidayMeal bit NOT NULL DEFAULT 0,
	MealPrice money NULL,
	DurationForMeal1 int NULL,
	CutOffTimeForMeal1 varchar(4) NULL,
	DurationForMeal2 int NULL,
	CutOffTimeForMeal2 varchar(4) NULL,
	VoluntarySignatureLine varchar(50) NULL,
	DirectorSignatureLine varchar(50) NULL,
	ValueAmount money NULL,
	isVALetterHead bit NOT NULL DEFAULT 0,
	Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkVolunteerOrganizations (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Code varchar(3) NOT NULL,
	OrganizationName varchar(35) NOT NULL,
	Abbreviation varchar(6) NULL,
	IsInactive bit NOT NULL DEFAULT 0,
	Scope varchar(1) NOT NULL,
	StationFK int NULL,
	IsOnNationalAdvisoryCommittee bit NOT NULL DEFAULT 0,
	IsNACExecutiveMember bit NOT NULL DEFAULT 0,
	NACMembershipStatusFK int NULL,
	AnnualJointReviewMonth int NULL,
	Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkBenefitingServices (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Code nvarchar(4) NOT NULL,
	ServiceName nvarchar(35) NOT NULL,
	Subdivision nvarchar(30) NOT NULL DEFAULT '',
	Abbreviation nvarchar(7) NULL,
	Scope nvarchar(1) NOT NULL,
	StationFK int NULL,
	ServiceWithSubdivision AS (CASE WHEN LEN(Subdivision) > 0 THEN ServiceName + ' - ' + Subdivision ELSE ServiceName END),
	Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkVolunteerScheduleWorkdays (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Code varchar(1) NOT NULL,
	Days varchar(40) NOT NULL,
	AppearsAs varchar(8) NOT NULL,
	Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkAffiliatedOrganizations (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	StationFK int NOT NULL,
	OrganizationFK int NOT NULL,
	Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkVolunteerAwards (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	AwardName varchar(45) NOT NULL,
	AwardCode varchar(2) NOT NULL,
	RequiredHours int NOT NULL,
	AwardHours int NOT NULL,
	AwardType varchar(1) NULL,
	Ver int NOT NULL DEFAULT 1
)
GO


-- ==== 010 services directory ====

-- ==== 004 donations ====

CREATE TABLE VtkDonationType (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	DonationType nvarchar(20) NOT NULL,
	Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkDonorType (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	DonorType nvarchar(50) NOT NULL,
	Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkDonGenPostFund (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	InstitutionFK int NULL,
	GeneralPostFund nvarchar(50) NOT NULL
)
GO

CREATE TABLE VtkDonReference (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	InstitutionFK int NULL,
	DonationReference nvarchar(50) NOT NULL
)
GO

CREATE TABLE VtkDonor (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	DonorTypeFK int NOT NULL,
	InstitutionFK int NULL,
	OrganizationFK int NULL,
	NamePrefix nvarchar(10) NULL,
	FirstName nvarchar(30) NULL,
	MiddleName nvarchar(20) NULL,
	LastName nvarchar(30) NULL,
	NameSuffix nvarchar(10) NULL,
	DonorAffiliation nvarchar(50) NULL,
	Address1 nvarchar(35) NULL,
	Address2 nvarchar(35) NULL,
	City nvarchar(30) NULL,
	StateFK int NULL,
	Zip nvarchar(10) NULL,
	Ver int NOT NULL DEFAULT 1
)
GO

-- DonationValue is read (Donation.GetQuickList, the search) but written by none of the procedures below.
CREATE TABLE VtkDonation (
	ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	DonationTypeFK int NOT NULL,
	DonorFK int NOT NULL,
	InstitutionFK int NOT NULL,
	DonationValue money NULL,
	IsMonetary bit NOT NULL DEFAULT 0,
	CheckNumber nvarchar(12) NULL,
	CheckDate datetime NULL,
	DonationDate datetime NOT NULL,
	AcknowledgementDate datetime NULL,
	DonationReferenceFK int NULL,
	DonationDescription nvarchar(250) NULL,
	GeneralPostFund nvarchar(4000) NULL,
	FieldServiceReceipt nvarchar(12) NULL,
	Designation nvarchar(50) NULL,
	Post_Unit_Chapter nvarchar(25) NULL,
	InMemoryOf nvarchar(50) NULL,
	Salutation nvarchar(50) NULL,
	CC1 nvarchar(50) NULL,
	CC2 nvarchar(50) NULL,
	CC3 nvarchar(50) NULL,
	CC4 nvarchar(50) NULL,
	CC5 nvarchar(50) NULL,
	FamilyContact nvarchar(50) NULL,
	Ver int NOT NULL DEFAULT 1
)
GO

-- DonationMsSqlSrv loads a donation from this view; the lists below read its names too.
CREATE VIEW VtkDonationSummary AS
	SELECT D.ID, D.DonationTypeFK, D.DonorFK, D.InstitutionFK, D.DonationValue, D.IsMonetary, D.CheckNumber, D.CheckDate,
		D.DonationDate, D.AcknowledgementDate, D.DonationReferenceFK, D.DonationDescription, D.GeneralPostFund,
		D.FieldServiceReceipt, D.Designation, D.Post_Unit_Chapter, D.InMemoryOf, D.Salutation, D.CC1, D.CC2, D.CC3, D.CC4, D.CC5,
		D.FamilyContact, D.Ver,
		T.DonationType, R.DonorTypeFK, R.LastName, R.FirstName, R.DonorAffiliation, R.OrganizationFK,
		ISNULL(R.LastName, '') + ISNULL(', ' + R.FirstName, '') AS DonorName, F.DonationReference
	FROM VtkDonation D
		LEFT JOIN VtkDonationType T ON T.ID = D.DonationTypeFK
		LEFT JOIN VtkDonor R ON R.ID = D.DonorFK
		LEFT JOIN VtkDonReference F ON F.ID = D.DonationReferenceFK
GO

CREATE PROCEDURE spI_VtkDonationType
	@ID int OUTPUT,
	@DonationType nvarchar(20) = NULL,
	@Ver int = NULL
AS
	INSERT INTO VtkDonationType (DonationType, Ver) VALUES (@DonationType, ISNULL(@Ver, 1))
	SET @ID = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkDonationType
	@ID int,
	@DonationType varchar(20) = NULL,
	@Ver int = NULL,
	@ConsiderNull bit = 0
AS
	UPDATE VtkDonationType SET
		DonationType = CASE WHEN @ConsiderNull = 1 THEN @DonationType ELSE ISNULL(@DonationType, DonationType) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE ID = @ID
GO

CREATE PROCEDURE spD_VtkDonationType
	@ID int,
	@Ver int = NULL
AS
	DELETE FROM VtkDonationType WHERE ID = @ID
GO

CREATE PROCEDURE spI_VtkDonorType
	@ID int OUTPUT,
	@DonorType varchar(50) = NULL,
	@Ver int = NULL
AS
	INSERT INTO VtkDonorType (DonorType, Ver) VALUES (@DonorType, ISNULL(@Ver, 1))
	SET @ID = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkDonorType
	@ID int,
	@DonorType nvarchar(50) = NULL,
	@Ver int = NULL,
	@ConsiderNull bit = 0
AS
	UPDATE VtkDonorType SET
		DonorType = CASE WHEN @ConsiderNull = 1 THEN @DonorType ELSE ISNULL(@DonorType, DonorType) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE ID = @ID
GO

CREATE PROCEDURE spD_VtkDonorType
	@ID int,
	@Ver int = NULL
AS
	DELETE FROM VtkDonorType WHERE ID = @ID
GO

CREATE PROCEDURE spS_DonorTypeGetQuickListBy_Id
	@Id int = 0
AS
	SELECT ID, DonorType, Ver AS Version FROM VtkDonorType WHERE @Id = 0 OR ID = @Id ORDER BY DonorType
GO

CREATE PROCEDURE spS_DonorTypeGetQuickList
AS
	SELECT ID, DonorType, Ver AS Version FROM VtkDonorType ORDER BY DonorType
GO

CREATE PROCEDURE spI_VtkDonGenPostFund
	@ID int OUTPUT,
	@InstitutionFK int = NULL,
	@GeneralPostFund nvarchar(25) = NULL
AS
	INSERT INTO VtkDonGenPostFund (InstitutionFK, GeneralPostFund) VALUES (@InstitutionFK, @GeneralPostFund)
	SET @ID = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkDonGenPostFund
	@ID int,
	@InstitutionFK int = NULL,
	@GeneralPostFund varchar(25) = NULL,
	@ConsiderNull bit = 0
AS
	UPDATE VtkDonGenPostFund SET
		InstitutionFK = CASE WHEN @ConsiderNull = 1 THEN @InstitutionFK ELSE ISNULL(@InstitutionFK, InstitutionFK) END,
		GeneralPostFund = CASE WHEN @ConsiderNull = 1 THEN @GeneralPostFund ELSE ISNULL(@GeneralPostFund, GeneralPostFund) END
	WHERE ID = @ID
GO

CREATE PROCEDURE spD_VtkDonGenPostFund
	@ID int
AS
	DELETE FROM VtkDonGenPostFund WHERE ID = @ID
GO

CREATE PROCEDURE spI_VtkDonReference
	@ID int OUTPUT,
	@InstitutionFK int = NULL,
	@DonationReference varchar(50) = NULL
AS
	INSERT INTO VtkDonReference (InstitutionFK, DonationReference) VALUES (@InstitutionFK, @DonationReference)
	SET @ID = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkDonReference
	@ID int,
	@InstitutionFK int = NULL,
	@DonationReference nvarchar(50) = NULL,
	@ConsiderNull bit = 0
AS
	UPDATE VtkDonReference SET
		InstitutionFK = CASE WHEN @ConsiderNull = 1 THEN @InstitutionFK ELSE ISNULL(@InstitutionFK, InstitutionFK) END,
		DonationReference = CASE WHEN @ConsiderNull = 1 THEN @DonationReference ELSE ISNULL(@DonationReference, DonationReference) END
	WHERE ID = @ID
GO

CREATE PROCEDURE spD_VtkDonReference
	@ID int
AS
	DELETE FROM VtkDonReference WHERE ID = @ID
GO

CREATE PROCEDURE spI_VtkDonor
	@ID int OUTPUT,
	@DonorTypeFK int = NULL,
	@InstitutionFK int = NULL,
	@OrganizationFK int = NULL,
	@NamePrefix nvarchar(10) = NULL,
	@FirstName nvarchar(30) = NULL,
	@MiddleName nvarchar(20) = NULL,
	@LastName nvarchar(30) = NULL,
	@NameSuffix nvarchar(10) = NULL,
	@DonorAffiliation nvarchar(50) = NULL,
	@Address1 nvarchar(35) = NULL,
	@Address2 nvarchar(35) = NULL,
	@City nvarchar(30) = NULL,
	@StateFK int = NULL,
	@Zip nvarchar(10) = NULL,
	@Ver int = NULL
AS
	INSERT INTO VtkDonor (DonorTypeFK, InstitutionFK, OrganizationFK, NamePrefix, FirstName, MiddleName, LastName, NameSuffix,
		DonorAffiliation, Address1, Address2, City, StateFK, Zip, Ver)
	VALUES (@DonorTypeFK, @InstitutionFK, @OrganizationFK, @NamePrefix, @FirstName, @MiddleName, @LastName, @NameSuffix,
		@DonorAffiliation, @Address1, @Address2, @City, @StateFK, @Zip, ISNULL(@Ver, 1))
	SET @ID = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkDonor
	@ID int,
	@DonorTypeFK int = NULL,
	@InstitutionFK int = NULL,
	@OrganizationFK int = NULL,
	@NamePrefix nvarchar(10) = NULL,
	@FirstName nvarchar(30) = NULL,
	@MiddleName nvarchar(20) = NULL,
	@LastName nvarchar(30) = NULL,
	@NameSuffix nvarchar(10) = NULL,
	@DonorAffiliation nvarchar(50) = NULL,
	@Address1 nvarchar(35) = NULL,
	@Address2 nvarchar(35) = NULL,
	@City nvarchar(30) = NULL,
	@StateFK int = NULL,
	@Zip nvarchar(10) = NULL,
	@Ver int = NULL,
	@ConsiderNull bit = 0
AS
	UPDATE VtkDonor SET
		DonorTypeFK = CASE WHEN @ConsiderNull = 1 THEN @DonorTypeFK ELSE ISNULL(@DonorTypeFK, DonorTypeFK) END,
		InstitutionFK = CASE WHEN @ConsiderNull = 1 THEN @InstitutionFK ELSE ISNULL(@InstitutionFK, InstitutionFK) END,
		OrganizationFK = CASE WHEN @ConsiderNull = 1 THEN @OrganizationFK ELSE ISNULL(@OrganizationFK, OrganizationFK) END,
		NamePrefix = CASE WHEN @ConsiderNull = 1 THEN @NamePrefix ELSE ISNULL(@NamePrefix, NamePrefix) END,
		FirstName = CASE WHEN @ConsiderNull = 1 THEN @FirstName ELSE ISNULL(@FirstName, FirstName) END,
		MiddleName = CASE WHEN @ConsiderNull = 1 THEN @MiddleName ELSE ISNULL(@MiddleName, MiddleName) END,
		LastName = CASE WHEN @ConsiderNull = 1 THEN @LastName ELSE ISNULL(@LastName, LastName) END,
		NameSuffix = CASE WHEN @ConsiderNull = 1 THEN @NameSuffix ELSE ISNULL(@NameSuffix, NameSuffix) END,
		DonorAffiliation = CASE WHEN @ConsiderNull = 1 THEN @DonorAffiliation ELSE ISNULL(@DonorAffiliation, DonorAffiliation) END,
		Address1 = CASE WHEN @ConsiderNull = 1 THEN @Address1 ELSE ISNULL(@Address1, Address1) END,
		Address2 = CASE WHEN @ConsiderNull = 1 THEN @Address2 ELSE ISNULL(@Address2, Address2) END,
		City = CASE WHEN @ConsiderNull = 1 THEN @City ELSE ISNULL(@City, City) END,
		StateFK = CASE WHEN @ConsiderNull = 1 THEN @StateFK ELSE ISNULL(@StateFK, StateFK) END,
		Zip = CASE WHEN @ConsiderNull = 1 THEN @Zip ELSE ISNULL(@Zip, Zip) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE ID = @ID
GO

CREATE PROCEDURE spD_VtkDonor
	@ID int,
	@DonorTypeFK int = NULL,
	@InstitutionFK int = NULL,
	@OrganizationFK int = NULL,
	@StateFK int = NULL,
	@Ver int = NULL
AS
	DELETE FROM VtkDonor WHERE ID = @ID
GO

-- The donors of a station (InstitutionFK), with their type and organization.
CREATE PROCEDURE spS_DonorQuickListBy_StationId
	@StationId int
AS
	SELECT R.ID, R.DonorTypeFK, T.DonorType, R.NamePrefix, R.FirstName, R.MiddleName, R.LastName, R.NameSuffix,
		R.DonorAffiliation, R.OrganizationFK, O.OrganizationName, R.Address1, R.Address2, R.City, R.StateFK, R.Zip, R.Ver AS Version
	FROM VtkDonor R LEFT JOIN VtkDonorType T ON T.ID = R.DonorTypeFK LEFT JOIN VtkVolunteerOrganizations O ON O.Id = R.OrganizationFK
	WHERE R.InstitutionFK = @StationId
	ORDER BY R.LastName, R.FirstName, R.ID
GO

CREATE PROCEDURE spS_DonorQuickListBy_StationId_LastName
	@StationId int,
	@LastName nvarchar(30) = ''
AS
	SELECT R.ID, R.DonorTypeFK, T.DonorType, R.NamePrefix, R.FirstName, R.MiddleName, R.LastName, R.NameSuffix,
		R.DonorAffiliation, R.OrganizationFK, O.OrganizationName, R.Address1, R.Address2, R.City, R.StateFK, R.Zip, R.Ver AS Version
	FROM VtkDonor R LEFT JOIN VtkDonorType T ON T.ID = R.DonorTypeFK LEFT JOIN VtkVolunteerOrganizations O ON O.Id = R.OrganizationFK
	WHERE R.InstitutionFK = @StationId AND R.LastName LIKE @LastName + '%'
	ORDER BY R.LastName, R.FirstName, R.ID
GO

CREATE PROCEDURE spS_DonorQuickListBy_StationId_DonorAffilitation
	@StationId int,
	@DonorAffiliation nvarchar(50) = ''
AS
	SELECT R.ID, R.DonorTypeFK, T.DonorType, R.NamePrefix, R.FirstName, R.MiddleName, R.LastName, R.NameSuffix,
		R.DonorAffiliation, R.OrganizationFK, O.OrganizationName, R.Address1, R.Address2, R.City, R.StateFK, R.Zip, R.Ver AS Version
	FROM VtkDonor R LEFT JOIN VtkDonorType T ON T.ID = R.DonorTypeFK LEFT JOIN VtkVolunteerOrganizations O ON O.Id = R.OrganizationFK
	WHERE R.InstitutionFK = @StationId AND R.DonorAffiliation LIKE @DonorAffiliation + '%'
	ORDER BY R.DonorAffiliation, R.ID
GO

CREATE PROCEDURE spS_DonorQuickListBy_StationId_OrganizationId
	@StationId int,
	@OrganizationId int
AS
	SELECT R.ID, R.DonorTypeFK, T.DonorType, R.NamePrefix, R.FirstName, R.MiddleName, R.LastName, R.NameSuffix,
		R.DonorAffiliation, R.OrganizationFK, O.OrganizationName, R.Address1, R.Address2, R.City, R.StateFK, R.Zip, R.Ver AS Version
	FROM VtkDonor R LEFT JOIN VtkDonorType T ON T.ID = R.DonorTypeFK LEFT JOIN VtkVolunteerOrganizations O ON O.Id = R.OrganizationFK
	WHERE R.InstitutionFK = @StationId AND R.OrganizationFK = @OrganizationId
	ORDER BY R.LastName, R.FirstName, R.ID
GO

CREATE PROCEDURE spI_VtkDonation
	@ID int OUTPUT,
	@DonationTypeFK int = NULL,
	@DonorFK int = NULL,
	@InstitutionFK int = NULL,
	@IsMonetary bit = 0,
	@CheckNumber nvarchar(12) = NULL,
	@CheckDate datetime = NULL,
	@DonationDate datetime = NULL,
	@AcknowledgementDate datetime = NULL,
	@DonationReferenceFK int = NULL,
	@DonationDescription nvarchar(250) = NULL,
	@GeneralPostFund nvarchar(4000) = NULL,
	@FieldServiceReceipt nvarchar(12) = NULL,
	@Designation nvarchar(50) = NULL,
	@Post_Unit_Chapter nvarchar(25) = NULL,
	@InMemoryOf nvarchar(50) = NULL,
	@Salutation nvarchar(50) = NULL,
	@Ver int = NULL,
	@CC1 nvarchar(50) = NULL,
	@CC2 nvarchar(50) = NULL,
	@CC3 nvarchar(50) = NULL,
	@CC4 nvarchar(50) = NULL,
	@CC5 nvarchar(50) = NULL,
	@FamilyContact nvarchar(50) = NULL
AS
	INSERT INTO VtkDonation (DonationTypeFK, DonorFK, InstitutionFK, IsMonetary, CheckNumber, CheckDate, DonationDate,
		AcknowledgementDate, DonationReferenceFK, DonationDescription, GeneralPostFund, FieldServiceReceipt, Designation,
		Post_Unit_Chapter, InMemoryOf, Salutation, CC1, CC2, CC3, CC4, CC5, FamilyContact, Ver)
	VALUES (@DonationTypeFK, @DonorFK, @InstitutionFK, ISNULL(@IsMonetary, 0), @CheckNumber, @CheckDate, @DonationDate,
		@AcknowledgementDate, @DonationReferenceFK, @DonationDescription, @GeneralPostFund, @FieldServiceReceipt, @Designation,
		@Post_Unit_Chapter, @InMemoryOf, @Salutation, @CC1, @CC2, @CC3, @CC4, @CC5, @FamilyContact, ISNULL(@Ver, 1))
	SET @ID = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkDonation
	@ID int,
	@DonationTypeFK int = NULL,
	@DonorFK int = NULL,
	@InstitutionFK int = NULL,
	@IsMonetary bit = NULL,
	@CheckNumber varchar(12) = NULL,
	@CheckDate datetime = NULL,
	@DonationDate datetime = NULL,
	@AcknowledgementDate datetime = NULL,
	@DonationReferenceFK int = NULL,
	@DonationDescription varchar(250) = NULL,
	@GeneralPostFund varchar(4000) = NULL,
	@FieldServiceReceipt varchar(12) = NULL,
	@Designation varchar(50) = NULL,
	@Post_Unit_Chapter varchar(25) = NULL,
	@InMemoryOf varchar(50) = NULL,
	@Salutation varchar(50) = NULL,
	@Ver int = NULL,
	@CC1 varchar(50) = NULL,
	@CC2 varchar(50) = NULL,
	@CC3 varchar(50) = NULL,
	@CC4 varchar(50) = NULL,
	@CC5 varchar(50) = NULL,
	@FamilyContact varchar(50) = NULL,
	@ConsiderNull bit = 0
AS
	UPDATE VtkDonation SET
		DonationTypeFK = CASE WHEN @ConsiderNull = 1 THEN @DonationTypeFK ELSE ISNULL(@DonationTypeFK, DonationTypeFK) END,
		DonorFK = CASE WHEN @ConsiderNull = 1 THEN @DonorFK ELSE ISNULL(@DonorFK, DonorFK) END,
		InstitutionFK = CASE WHEN @ConsiderNull = 1 THEN @InstitutionFK ELSE ISNULL(@InstitutionFK, InstitutionFK) END,
		IsMonetary = CASE WHEN @ConsiderNull = 1 THEN @IsMonetary ELSE ISNULL(@IsMonetary, IsMonetary) END,
		CheckNumber = CASE WHEN @ConsiderNull = 1 THEN @CheckNumber ELSE ISNULL(@CheckNumber, CheckNumber) END,
		CheckDate = CASE WHEN @ConsiderNull = 1 THEN @CheckDate ELSE ISNULL(@CheckDate, CheckDate) END,
		DonationDate = CASE WHEN @ConsiderNull = 1 THEN @DonationDate ELSE ISNULL(@DonationDate, DonationDate) END,
		AcknowledgementDate = CASE WHEN @ConsiderNull = 1 THEN @AcknowledgementDate ELSE ISNULL(@AcknowledgementDate, AcknowledgementDate) END,
		DonationReferenceFK = CASE WHEN @ConsiderNull = 1 THEN @DonationReferenceFK ELSE ISNULL(@DonationReferenceFK, DonationReferenceFK) END,
		DonationDescription = CASE WHEN @ConsiderNull = 1 THEN @DonationDescription ELSE ISNULL(@DonationDescription, DonationDescription) END,
		GeneralPostFund = CASE WHEN @ConsiderNull = 1 THEN @GeneralPostFund ELSE ISNULL(@GeneralPostFund, GeneralPostFund) END,
		FieldServiceReceipt = CASE WHEN @ConsiderNull = 1 THEN @FieldServiceReceipt ELSE ISNULL(@FieldServiceReceipt, FieldServiceReceipt) END,
		Designation = CASE WHEN @ConsiderNull = 1 THEN @Designation ELSE ISNULL(@Designation, Designation) END,
		Post_Unit_Chapter = CASE WHEN @ConsiderNull = 1 THEN @Post_Unit_Chapter ELSE ISNULL(@Post_Unit_Chapter, Post_Unit_Chapter) END,
		InMemoryOf = CASE WHEN @ConsiderNull = 1 THEN @InMemoryOf ELSE ISNULL(@InMemoryOf, InMemoryOf) END,
		Salutation = CASE WHEN @ConsiderNull = 1 THEN @Salutation ELSE ISNULL(@Salutation, Salutation) END,
		CC1 = CASE WHEN @ConsiderNull = 1 THEN @CC1 ELSE ISNULL(@CC1, CC1) END,
		CC2 = CASE WHEN @ConsiderNull = 1 THEN @CC2 ELSE ISNULL(@CC2, CC2) END,
		CC3 = CASE WHEN @ConsiderNull = 1 THEN @CC3 ELSE ISNULL(@CC3, CC3) END,
		CC4 = CASE WHEN @ConsiderNull = 1 THEN @CC4 ELSE ISNULL(@CC4, CC4) END,
		CC5 = CASE WHEN @ConsiderNull = 1 THEN @CC5 ELSE ISNULL(@CC5, CC5) END,
		FamilyContact = CASE WHEN @ConsiderNull = 1 THEN @FamilyContact ELSE ISNULL(@FamilyContact, FamilyContact) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE ID = @ID
GO

CREATE PROCEDURE spD_VtkDonation
	@ID int,
	@DonationTypeFK int = NULL,
	@DonorFK int = NULL,
	@InstitutionFK int = NULL,
	@Ver int = NULL
AS
	DELETE FROM VtkDonation WHERE ID = @ID
GO

-- Donation lists: rows of VtkDonationSummary (the donation with its type, donor and reference names).
CREATE PROCEDURE spS_DonationsQuickListBy_StationId
	@StationId int
AS
	SELECT ID, DonationDate, DonationTypeFK, DonationType, DonorFK, DonorName, DonorAffiliation, DonationValue, IsMonetary,
		CheckNumber, DonationReferenceFK, DonationReference, GeneralPostFund, InMemoryOf, Ver AS Version
	FROM VtkDonationSummary WHERE InstitutionFK = @StationId ORDER BY DonationDate DESC, ID
GO

CREATE PROCEDURE spS_DonationsQuickListBy_StationId_DonorId
	@StationId int,
	@DonorId int
AS
	SELECT ID, DonationDate, DonationTypeFK, DonationType, DonorFK, DonorName, DonorAffiliation, DonationValue, IsMonetary,
		CheckNumber, DonationReferenceFK, DonationReference, GeneralPostFund, InMemoryOf, Ver AS Version
	FROM VtkDonationSummary WHERE InstitutionFK = @StationId AND DonorFK = @DonorId ORDER BY DonationDate DESC, ID
GO

-- The donations of one day.
CREATE PROCEDURE spS_DonationQuickListBy_StationId_DonationDate
	@StationId int,
	@DonationDate datetime
AS
	SELECT ID, DonationDate, DonationTypeFK, DonationType, DonorFK, DonorName, DonorAffiliation, DonationValue, IsMonetary,
		CheckNumber, DonationReferenceFK, DonationReference, GeneralPostFund, InMemoryOf, Ver AS Version
	FROM VtkDonationSummary
	WHERE InstitutionFK = @StationId AND DonationDate >= CONVERT(datetime, CONVERT(varchar(10), @DonationDate, 120))
		AND DonationDate < DATEADD(day, 1, CONVERT(datetime, CONVERT(varchar(10), @DonationDate, 120)))
	ORDER BY DonationDate, ID
GO

-- The donations from BeginDate through EndDate (whole days).
CREATE PROCEDURE spS_DonationQuickListBy_StationId_BeginDate_EndDate
	@StationId int,
	@BeginDate datetime,
	@EndDate datetime
AS
	SELECT ID, DonationDate, DonationTypeFK, DonationType, DonorFK, DonorName, DonorAffiliation, DonationValue, IsMonetary,
		CheckNumber, DonationReferenceFK, DonationReference, GeneralPostFund, InMemoryOf, Ver AS Version
	FROM VtkDonationSummary
	WHERE InstitutionFK = @StationId AND DonationDate >= CONVERT(datetime, CONVERT(varchar(10), @BeginDate, 120))
		AND DonationDate < DATEADD(day, 1, CONVERT(datetime, CONVERT(varchar(10), @EndDate, 120)))
	ORDER BY DonationDate, ID
GO

-- The general post funds of a station, and the donations given to one of them (by its name).
CREATE PROCEDURE spS_DonationsQuickListGPFsBy_StationId
	@StationId int
AS
	SELECT ID, InstitutionFK, GeneralPostFund FROM VtkDonGenPostFund WHERE InstitutionFK = @StationId ORDER BY GeneralPostFund
GO

CREATE PROCEDURE spS_DonationsBy_GPFs
	@GpfId int
AS
	SELECT S.ID, S.DonationDate, S.DonationTypeFK, S.DonationType, S.DonorFK, S.DonorName, S.DonorAffiliation, S.DonationValue,
		S.IsMonetary, S.CheckNumber, S.DonationReferenceFK, S.DonationReference, S.GeneralPostFund, S.InMemoryOf, S.Ver AS Version
	FROM VtkDonationSummary S INNER JOIN VtkDonGenPostFund G ON G.GeneralPostFund = S.GeneralPostFund AND G.InstitutionFK = S.InstitutionFK
	WHERE G.ID = @GpfId ORDER BY S.DonationDate DESC, S.ID
GO

-- The donation references of a station, and the donations that carry one of them.
CREATE PROCEDURE spS_DonationsQuickListReferencesBy_StationId
	@StationId int
AS
	SELECT ID, InstitutionFK, DonationReference FROM VtkDonReference WHERE InstitutionFK = @StationId ORDER BY DonationReference
GO

CREATE PROCEDURE spS_DonationsBy_REFs
	@RefId int
AS
	SELECT ID, DonationDate, DonationTypeFK, DonationType, DonorFK, DonorName, DonorAffiliation, DonationValue, IsMonetary,
		CheckNumber, DonationReferenceFK, DonationReference, GeneralPostFund, InMemoryOf, Ver AS Version
	FROM VtkDonationSummary WHERE DonationReferenceFK = @RefId ORDER BY DonationDate DESC, ID
GO

-- One donation with the names of its type, donor, station and reference, and the donor's address.
CREATE PROCEDURE spS_DonationsGetDetailsBy_DonationId
	@DonationId int
AS
	SELECT S.*, I.NameOfInstitution, I.StationNumber, R.NamePrefix, R.MiddleName, R.NameSuffix, R.Address1, R.Address2, R.City,
		R.StateFK, St.Abbreviation AS State, R.Zip, DT.DonorType, O.OrganizationName
	FROM VtkDonationSummary S
		LEFT JOIN VtkInstitutions I ON I.Id = S.InstitutionFK
		LEFT JOIN VtkDonor R ON R.ID = S.DonorFK
		LEFT JOIN VtkState St ON St.Id = R.StateFK
		LEFT JOIN VtkDonorType DT ON DT.ID = R.DonorTypeFK
		LEFT JOIN VtkVolunteerOrganizations O ON O.Id = R.OrganizationFK
	WHERE S.ID = @DonationId
GO

-- The donation search: every argument is text, '' (or '0' for the ids and the value) meaning "any".
-- Inst: station id; BeginDate/EndDate: donation date range; DonorType: donor type id; Value: least DonationValue;
-- GPF, Check, LastName, Reference, InMemoryOf: start of the text; Org: organization id;
-- LocalBranch / OtherGroup: start of the donor's affiliation for donors of type 3 / 5.
CREATE PROCEDURE spQL_VtkDonationSearch
	@Inst varchar(10) = '',
	@BeginDate varchar(30) = '',
	@EndDate varchar(30) = '',
	@DonorType varchar(10) = '',
	@Value varchar(20) = '',
	@GPF nvarchar(50) = '',
	@Check nvarchar(12) = '',
	@LastName nvarchar(30) = '',
	@Org varchar(10) = '',
	@LocalBranch nvarchar(50) = '',
	@OtherGroup nvarchar(50) = '',
	@Reference nvarchar(50) = '',
	@InMemoryOf nvarchar(50) = ''
AS
	SELECT ID, InstitutionFK, DonationDate, DonationTypeFK, DonationType, DonorFK, DonorTypeFK, DonorName, DonorAffiliation,
		OrganizationFK, DonationValue, IsMonetary, CheckNumber, DonationReferenceFK, DonationReference, GeneralPostFund, InMemoryOf,
		Ver AS Version
	FROM VtkDonationSummary
	WHERE (ISNULL(@Inst, '') IN ('', '0') OR InstitutionFK = CONVERT(int, @Inst))
		AND (ISNULL(@BeginDate, '') = '' OR DonationDate >= CONVERT(datetime, @BeginDate))
		AND (ISNULL(@EndDate, '') = '' OR DonationDate < DATEADD(day, 1, CONVERT(datetime, @EndDate)))
		AND (ISNULL(@DonorType, '') IN ('', '0') OR DonorTypeFK = CONVERT(int, @DonorType))
		AND (ISNULL(@Value, '') IN ('', '0') OR DonationValue >= CONVERT(money, @Value))
		AND (ISNULL(@GPF, '') = '' OR GeneralPostFund LIKE @GPF + '%')
		AND (ISNULL(@Check, '') = '' OR CheckNumber LIKE @Check + '%')
		AND (ISNULL(@LastName, '') = '' OR LastName LIKE @LastName + '%')
		AND (ISNULL(@Org, '') IN ('', '0') OR OrganizationFK = CONVERT(int, @Org))
		AND (ISNULL(@LocalBranch, '') = '' OR DonorTypeFK = 3 AND DonorAffiliation LIKE @LocalBranch + '%')
		AND (ISNULL(@OtherGroup, '') = '' OR DonorTypeFK = 5 AND DonorAffiliation LIKE @OtherGroup + '%')
		AND (ISNULL(@Reference, '') = '' OR DonationReference LIKE @Reference + '%')
		AND (ISNULL(@InMemoryOf, '') = '' OR InMemoryOf LIKE @InMemoryOf + '%')
	ORDER BY DonationDate DESC, ID
GO

-- ==== 005 games ====

-- ==== 011 volunteers, contact information, next of kin, station profiles, parking stickers ====

-- ==== 011 volunteer hours, occasional hours, adjustments, combination assignments ====

-- ==== 012 web controls ====

-- ==== end ====
