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

-- ==== 005 games ====

-- ==== 011 volunteers, contact information, next of kin, station profiles, parking stickers ====

-- ==== 011 volunteer hours, occasional hours, adjustments, combination assignments ====

-- ==== 012 web controls ====

-- ==== end ====
