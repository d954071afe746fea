-- The VTK database: the tables and stored procedures that the back end's jobs use, as one T-SQL script for Microsoft SQL Server.
-- Batches are separated by GO. The SQL Server stand-in (stubs/SqlServer) loads this same script at its start.
-- Each part keeps its own section below.

-- ==== 006 kernel ====

-- ==== 007 system tables and users ====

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
