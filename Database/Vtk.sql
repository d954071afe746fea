-- The VTK database: the tables and stored procedures that the back end's jobs use, as one T-SQL script for Microsoft SQL Server.
-- Batches are separated by GO. The SQL Server stand-in (stubs/SqlServer) loads this same script at its start.
-- Each part keeps its own section below.

-- ==== 006 kernel ====

-- ==== 007 system tables and users ====

-- ==== 008 meal tickets, 009 national officials ====

-- ==== 002 organizations, services, schedules, station parameters, awards ====

-- ==== 010 services directory ====

-- ==== 004 donations ====

-- ==== 005 games ====

-- ==== 011 volunteers, contact information, next of kin, station profiles, parking stickers ====

CREATE TABLE VtkVolunteers (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	LastName varchar(30) NULL,
	FirstName varchar(30) NULL,
	MiddleName varchar(20) NULL,
	NameSuffix varchar(10) NULL,
	SocialSecurityNumber varchar(9) NULL,
	Sex varchar(1) NULL,
	DateOfBirth datetime NULL,
	DateOfBirthImprecision varchar(1) NULL,
	Remarks varchar(1000) NULL,
	IsVAEmployee bit NULL,
	IsPseudoSSN bit NULL,
	NickName varchar(20) NULL,
	PreferredLanguageForLoginFK int NULL,
	Ver int NULL,
	D0 int NULL,
	LowercaseNameForDisplay AS (LOWER(ISNULL(LastName, '') + ', ' + ISNULL(FirstName, ''))),
	UppercaseNameForDisplay AS (UPPER(ISNULL(LastName, '') + ', ' + ISNULL(FirstName, ''))),
	Age AS (DATEDIFF(year, DateOfBirth, GETDATE())),
	IdentifyingCode AS (UPPER(LEFT(ISNULL(LastName, ''), 1)) + RIGHT(ISNULL(SocialSecurityNumber, ''), 4)),
	FullNameForReports AS (ISNULL(LastName, '') + ', ' + ISNULL(FirstName, '') + ISNULL(' ' + MiddleName, '') + ISNULL(' ' + NameSuffix, ''))
)
GO

-- ==== 011 volunteer hours, occasional hours, adjustments, combination assignments ====

-- ==== 012 web controls ====

-- ==== end ====
