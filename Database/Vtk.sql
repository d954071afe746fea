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

CREATE TABLE VtkNACStatuses (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	MembershipStatus varchar(30) NOT NULL,
	Description varchar(800) NULL,
	Ver int NULL
)
GO

CREATE PROCEDURE spI_VtkNACStatuses
	@Id int OUTPUT,
	@MembershipStatus varchar(30),
	@Description varchar(800),
	@Ver int
AS
	INSERT INTO VtkNACStatuses (MembershipStatus, Description, Ver)
	VALUES (@MembershipStatus, @Description, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkNACStatuses
	@Id int,
	@MembershipStatus varchar(30),
	@Description varchar(800),
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkNACStatuses SET
		MembershipStatus = CASE WHEN @ConsiderNull = 1 THEN @MembershipStatus ELSE ISNULL(@MembershipStatus, MembershipStatus) END,
		Description = CASE WHEN @ConsiderNull = 1 THEN @Description ELSE ISNULL(@Description, Description) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkNACStatuses
	@Id int,
	@Ver int
AS
	DELETE FROM VtkNACStatuses WHERE Id = @Id
GO

CREATE TABLE VtkMealsProvided (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	DateOfMeal datetime NOT NULL,
	InstitutionFK int NOT NULL,
	VolunteerFK int NULL,
	NumberOfMeals int NOT NULL,
	IsUnscheduled bit NULL DEFAULT 0,
	NameOfUnscheduled varchar(50) NULL,
	HowAdded varchar(1) NOT NULL,
	IsReprinted bit NULL DEFAULT 0,
	TimeLastPrinted datetime NULL,
	IsRemovedFromList bit NULL DEFAULT 0,
	Ver int NULL
)
GO

CREATE PROCEDURE spI_VtkMealsProvided
	@Id int OUTPUT,
	@DateOfMeal datetime,
	@InstitutionFK int,
	@VolunteerFK int,
	@NumberOfMeals int,
	@IsUnscheduled bit,
	@NameOfUnscheduled varchar(50),
	@HowAdded varchar(1),
	@IsReprinted bit,
	@TimeLastPrinted datetime,
	@IsRemovedFromList bit,
	@Ver int
AS
	INSERT INTO VtkMealsProvided (DateOfMeal, InstitutionFK, VolunteerFK, NumberOfMeals, IsUnscheduled, NameOfUnscheduled,
		HowAdded, IsReprinted, TimeLastPrinted, IsRemovedFromList, Ver)
	VALUES (@DateOfMeal, @InstitutionFK, @VolunteerFK, @NumberOfMeals, @IsUnscheduled, @NameOfUnscheduled,
		@HowAdded, @IsReprinted, @TimeLastPrinted, @IsRemovedFromList, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkMealsProvided
	@Id int,
	@DateOfMeal datetime,
	@InstitutionFK int,
	@VolunteerFK int,
	@NumberOfMeals int,
	@IsUnscheduled bit,
	@NameOfUnscheduled varchar(50),
	@HowAdded varchar(1),
	@IsReprinted bit,
	@TimeLastPrinted datetime,
	@IsRemovedFromList bit,
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkMealsProvided SET
		DateOfMeal = CASE WHEN @ConsiderNull = 1 THEN @DateOfMeal ELSE ISNULL(@DateOfMeal, DateOfMeal) END,
		InstitutionFK = CASE WHEN @ConsiderNull = 1 THEN @InstitutionFK ELSE ISNULL(@InstitutionFK, InstitutionFK) END,
		VolunteerFK = CASE WHEN @ConsiderNull = 1 THEN @VolunteerFK ELSE ISNULL(@VolunteerFK, VolunteerFK) END,
		NumberOfMeals = CASE WHEN @ConsiderNull = 1 THEN @NumberOfMeals ELSE ISNULL(@NumberOfMeals, NumberOfMeals) END,
		IsUnscheduled = CASE WHEN @ConsiderNull = 1 THEN @IsUnscheduled ELSE ISNULL(@IsUnscheduled, IsUnscheduled) END,
		NameOfUnscheduled = CASE WHEN @ConsiderNull = 1 THEN @NameOfUnscheduled ELSE ISNULL(@NameOfUnscheduled, NameOfUnscheduled) END,
		HowAdded = CASE WHEN @ConsiderNull = 1 THEN @HowAdded ELSE ISNULL(@HowAdded, HowAdded) END,
		IsReprinted = CASE WHEN @ConsiderNull = 1 THEN @IsReprinted ELSE ISNULL(@IsReprinted, IsReprinted) END,
		TimeLastPrinted = CASE WHEN @ConsiderNull = 1 THEN @TimeLastPrinted ELSE ISNULL(@TimeLastPrinted, TimeLastPrinted) END,
		IsRemovedFromList = CASE WHEN @ConsiderNull = 1 THEN @IsRemovedFromList ELSE ISNULL(@IsRemovedFromList, IsRemovedFromList) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkMealsProvided
	@Id int,
	@InstitutionFK int,
	@VolunteerFK int,
	@Ver int
AS
	DELETE FROM VtkMealsProvided WHERE Id = @Id
GO

-- The meal tickets of a day at an institution that are still on the list; a number of meals or a volunteer <= 0 means any.
CREATE PROCEDURE VtkDailyMealsQuery
	@DateOfMeal datetime,
	@InstitutionId int,
	@NumberOfMeals int,
	@VolunteerFK int
AS
	SELECT Id, DateOfMeal, InstitutionFK, VolunteerFK, NumberOfMeals, IsUnscheduled, NameOfUnscheduled, HowAdded,
		IsReprinted, TimeLastPrinted, IsRemovedFromList, Ver
	FROM VtkMealsProvided
	WHERE DateOfMeal >= @DateOfMeal AND DateOfMeal < DATEADD(day, 1, @DateOfMeal)
		AND InstitutionFK = @InstitutionId
		AND (@NumberOfMeals <= 0 OR NumberOfMeals = @NumberOfMeals)
		AND (@VolunteerFK <= 0 OR VolunteerFK = @VolunteerFK)
		AND ISNULL(IsRemovedFromList, 0) = 0
	ORDER BY Id
GO

CREATE TABLE VtkVoluntaryNationalOfficials (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	LastName varchar(30) NOT NULL,
	FirstName varchar(30) NULL,
	MiddleName varchar(20) NULL,
	NamePrefix varchar(10) NULL,
	NameSuffix varchar(10) NULL,
	LowerCaseNameForDisplay AS (LastName + ISNULL(', ' + FirstName, '') + ISNULL(' ' + MiddleName, '')),
	UppercaseNameForDisplay AS (UPPER(LastName + ISNULL(', ' + FirstName, '') + ISNULL(' ' + MiddleName, ''))),
	FullNameForReports AS (ISNULL(NamePrefix + ' ', '') + ISNULL(FirstName + ' ', '') + ISNULL(MiddleName + ' ', '') + LastName + ISNULL(' ' + NameSuffix, '')),
	Title varchar(30) NULL,
	OrganizationFK int NOT NULL,
	StreetAddress1 varchar(35) NOT NULL,
	City varchar(30) NOT NULL,
	StateFK int NOT NULL,
	Zip varchar(10) NOT NULL,
	Telephone varchar(30) NULL,
	DateAppointed datetime NULL,
	IsNationalCertifyingOfficial bit NOT NULL DEFAULT 0,
	Ver int NULL,
	NationalRepORNationalDep varchar(1) NULL
)
GO

CREATE PROCEDURE spI_VtkVoluntaryNationalOfficials
	@Id int OUTPUT,
	@LastName varchar(30),
	@FirstName varchar(30),
	@MiddleName varchar(20),
	@NamePrefix varchar(10),
	@NameSuffix varchar(10),
	@Title varchar(30),
	@OrganizationFK int,
	@StreetAddress1 varchar(35),
	@City varchar(30),
	@StateFK int,
	@Zip varchar(10),
	@Telephone varchar(30),
	@DateAppointed datetime,
	@IsNationalCertifyingOfficial bit,
	@Ver int,
	@NationalRepORNationalDep varchar(1)
AS
	INSERT INTO VtkVoluntaryNationalOfficials (LastName, FirstName, MiddleName, NamePrefix, NameSuffix, Title, OrganizationFK,
		StreetAddress1, City, StateFK, Zip, Telephone, DateAppointed, IsNationalCertifyingOfficial, Ver, NationalRepORNationalDep)
	VALUES (@LastName, @FirstName, @MiddleName, @NamePrefix, @NameSuffix, @Title, @OrganizationFK,
		@StreetAddress1, @City, @StateFK, @Zip, @Telephone, @DateAppointed, @IsNationalCertifyingOfficial, @Ver, @NationalRepORNationalDep)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkVoluntaryNationalOfficials
	@Id int,
	@LastName varchar(30),
	@FirstName varchar(30),
	@MiddleName varchar(20),
	@NamePrefix varchar(10),
	@NameSuffix varchar(10),
	@Title varchar(30),
	@OrganizationFK int,
	@StreetAddress1 varchar(35),
	@City varchar(30),
	@StateFK int,
	@Zip varchar(10),
	@Telephone varchar(30),
	@DateAppointed datetime,
	@IsNationalCertifyingOfficial bit,
	@Ver int,
	@NationalRepORNationalDep varchar(1),
	@ConsiderNull bit = 1
AS
	UPDATE VtkVoluntaryNationalOfficials SET
		LastName = CASE WHEN @ConsiderNull = 1 THEN @LastName ELSE ISNULL(@LastName, LastName) END,
		FirstName = CASE WHEN @ConsiderNull = 1 THEN @FirstName ELSE ISNULL(@FirstName, FirstName) END,
		MiddleName = CASE WHEN @ConsiderNull = 1 THEN @MiddleName ELSE ISNULL(@MiddleName, MiddleName) END,
		NamePrefix = CASE WHEN @ConsiderNull = 1 THEN @NamePrefix ELSE ISNULL(@NamePrefix, NamePrefix) END,
		NameSuffix = CASE WHEN @ConsiderNull = 1 THEN @NameSuffix ELSE ISNULL(@NameSuffix, NameSuffix) END,
		Title = CASE WHEN @ConsiderNull = 1 THEN @Title ELSE ISNULL(@Title, Title) END,
		OrganizationFK = CASE WHEN @ConsiderNull = 1 THEN @OrganizationFK ELSE ISNULL(@OrganizationFK, OrganizationFK) END,
		StreetAddress1 = CASE WHEN @ConsiderNull = 1 THEN @StreetAddress1 ELSE ISNULL(@StreetAddress1, StreetAddress1) END,
		City = CASE WHEN @ConsiderNull = 1 THEN @City ELSE ISNULL(@City, City) END,
		StateFK = CASE WHEN @ConsiderNull = 1 THEN @StateFK ELSE ISNULL(@StateFK, StateFK) END,
		Zip = CASE WHEN @ConsiderNull = 1 THEN @Zip ELSE ISNULL(@Zip, Zip) END,
		Telephone = CASE WHEN @ConsiderNull = 1 THEN @Telephone ELSE ISNULL(@Telephone, Telephone) END,
		DateAppointed = CASE WHEN @ConsiderNull = 1 THEN @DateAppointed ELSE ISNULL(@DateAppointed, DateAppointed) END,
		IsNationalCertifyingOfficial = CASE WHEN @ConsiderNull = 1 THEN @IsNationalCertifyingOfficial ELSE ISNULL(@IsNationalCertifyingOfficial, IsNationalCertifyingOfficial) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END,
		NationalRepORNationalDep = CASE WHEN @ConsiderNull = 1 THEN @NationalRepORNationalDep ELSE ISNULL(@NationalRepORNationalDep, NationalRepORNationalDep) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkVoluntaryNationalOfficials
	@Id int,
	@OrganizationFK int,
	@StateFK int,
	@Ver int
AS
	DELETE FROM VtkVoluntaryNationalOfficials WHERE Id = @Id
GO

-- The national officials with a duty: 'R' national representatives, 'D' national deputies, 'C' national certifying officials.
CREATE PROCEDURE VtkNationaOfficialsByDutyQuery
	@Duty char(1)
AS
	SELECT N.Id, N.FullNameForReports, N.LowerCaseNameForDisplay, N.Title, N.OrganizationFK, O.OrganizationName,
		N.StreetAddress1, N.City, N.StateFK, N.Zip, N.Telephone, N.DateAppointed, N.IsNationalCertifyingOfficial,
		N.NationalRepORNationalDep
	FROM VtkVoluntaryNationalOfficials N LEFT JOIN VtkVolunteerOrganizations O ON O.Id = N.OrganizationFK
	WHERE N.NationalRepORNationalDep = @Duty OR (@Duty = 'C' AND N.IsNationalCertifyingOfficial = 1)
	ORDER BY O.OrganizationName, N.LastName, N.FirstName
GO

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

-- ==== 005 games ====

-- ==== 011 volunteers, contact information, next of kin, station profiles, parking stickers ====

-- ==== 011 volunteer hours, occasional hours, adjustments, combination assignments ====

-- ==== 012 web controls ====

-- ==== end ====
-- VTK back end: the database schema for Microsoft SQL Server (tables, views, stored procedures).
-- One T-SQL script, batches separated by GO. The SQL Server stand-in (stubs/SqlServer) loads this same file
-- at its start, so keep to the T-SQL subset listed at the top of stubs/SqlServer/TSql.cs.
-- Each part appends its tables and procedures in its own section below, headed by a comment with the part's name.

-- ---------------------------------------------------------------------------------------------------------------
-- 006 kernel / 001 utilities: what the kernel's database jobs use (tests/KernelDatabaseTests.cs)
-- ---------------------------------------------------------------------------------------------------------------

CREATE TABLE dbo.VtkKernelNote (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY CLUSTERED,
	Title nvarchar(50) NOT NULL,
	Priority smallint NULL,
	Amount money NULL,
	IsDone bit NOT NULL DEFAULT (0),
	EnteredOn datetime NOT NULL DEFAULT (getdate())
)
GO

-- Adds a note and hands back its id; returns 1 when the title is empty
CREATE PROCEDURE dbo.spI_VtkKernelNote
	@Title nvarchar(50),
	@Amount money = NULL,
	@Id int OUTPUT
AS
BEGIN
	SET NOCOUNT ON
	IF LEN(ISNULL(@Title, '')) = 0
		RETURN 1
	INSERT INTO VtkKernelNote (Title, Amount) VALUES (@Title, @Amount)
	SET @Id = SCOPE_IDENTITY()
	RETURN 0
END
GO

-- The notes whose title starts with @Prefix, as one XML text
CREATE PROCEDURE dbo.spS_VtkKernelNoteXml
	@Prefix nvarchar(50),
	@IsDone bit = 0
AS
	SELECT '<Notes>' + ISNULL(STRING_AGG('<Note Id="' + CONVERT(varchar(10), Id) + '">' + Title + '</Note>', ''), '') + '</Notes>'
	FROM VtkKernelNote
	WHERE Title LIKE @Prefix + '%' AND IsDone = @IsDone
GO
