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

-- ==== 010 services directory ====

-- ==== 004 donations ====

-- ==== 005 games ====

CREATE TABLE VtkGameType (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Name varchar(50) NOT NULL,
	Code varchar(5) NOT NULL,
	InstitutionFK int NULL,
	Ver int NULL
)
GO

CREATE TABLE VtkGamesSchedule (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	HostStationFk int NOT NULL,
	GameTypeFk int NOT NULL,
	StartDate datetime NOT NULL,
	EndDate datetime NOT NULL,
	Ver int NULL
)
GO

CREATE TABLE VtkShirtSizes (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	SizeName varchar(15) NOT NULL,
	Ver int NULL
)
GO

CREATE TABLE VtkVAEmployeeStatus (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	VAEmployeeStatus varchar(2) NOT NULL,
	Description varchar(100) NULL,
	Ver int NULL
)
GO

CREATE TABLE VtkGamesRegistration (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	VolunteerStationProfilesFK int NULL,
	VAEmployeeStatusFK int NULL,
	GameScheduleFK int NOT NULL,
	ShirtSizeFK int NULL,
	TransportationStatus bit NOT NULL DEFAULT 0,
	TransportationStation varchar(4) NULL,
	LodgingCode varchar(50) NULL,
	FirstTimeParticipant bit NOT NULL DEFAULT 0,
	StartDate datetime NULL,
	EndDate datetime NULL,
	Ver int NULL
)
GO

CREATE PROCEDURE spI_VtkGameType
	@Id int OUTPUT,
	@Name varchar(50),
	@Code varchar(5),
	@Ver int
AS
	INSERT INTO VtkGameType (Name, Code, Ver)
	VALUES (@Name, @Code, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkGameType
	@Id int,
	@Name nvarchar(50),
	@Code nvarchar(5),
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkGameType SET
		Name = CASE WHEN @ConsiderNull = 1 THEN @Name ELSE ISNULL(@Name, Name) END,
		Code = CASE WHEN @ConsiderNull = 1 THEN @Code ELSE ISNULL(@Code, Code) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkGameType
	@Id int,
	@Ver int
AS
	DELETE FROM VtkGameType WHERE Id = @Id
GO

-- The next game code of an institution, as the RETURN value: one more than the game types it has.
CREATE PROCEDURE spS_GamesCodeByInstitutionId
	@InstitutionId int
AS
	DECLARE @Count int
	SELECT @Count = COUNT(*) FROM VtkGameType WHERE InstitutionFK = @InstitutionId
	RETURN @Count + 1
GO

CREATE PROCEDURE spI_VtkGamesSchedule
	@Id int OUTPUT,
	@HostStationFk int,
	@GameTypeFk int,
	@StartDate datetime,
	@EndDate datetime,
	@Ver int
AS
	INSERT INTO VtkGamesSchedule (HostStationFk, GameTypeFk, StartDate, EndDate, Ver)
	VALUES (@HostStationFk, @GameTypeFk, @StartDate, @EndDate, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkGamesSchedule
	@Id int,
	@HostStationFk int,
	@GameTypeFk int,
	@StartDate datetime,
	@EndDate datetime,
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkGamesSchedule SET
		HostStationFk = CASE WHEN @ConsiderNull = 1 THEN @HostStationFk ELSE ISNULL(@HostStationFk, HostStationFk) END,
		GameTypeFk = CASE WHEN @ConsiderNull = 1 THEN @GameTypeFk ELSE ISNULL(@GameTypeFk, GameTypeFk) END,
		StartDate = CASE WHEN @ConsiderNull = 1 THEN @StartDate ELSE ISNULL(@StartDate, StartDate) END,
		EndDate = CASE WHEN @ConsiderNull = 1 THEN @EndDate ELSE ISNULL(@EndDate, EndDate) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkGamesSchedule
	@Id int,
	@HostStationFk int = NULL,
	@GameTypeFk int = NULL,
	@Ver int = NULL
AS
	DELETE FROM VtkGamesSchedule WHERE Id = @Id
GO

-- Games schedules filtered by exactly one of the four arguments; @InstitutionId is the institution owning the game type.
CREATE PROCEDURE spS_GamesListByInstitutionId_GamesTypeId_HostInstitutionId_GameScheduleId
	@GameScheduleId int = NULL,
	@InstitutionId int = NULL,
	@GamesTypeId int = NULL,
	@HostInstitutionId int = NULL
AS
	SELECT VGS.Id AS ID, VI.NameOfInstitution AS HostInstitutionName, VGS.HostStationFk AS HostStationFk, VGT.Name AS Name, VGT.Code AS Code,
		VGS.GameTypeFk AS GameTypeFk, VGS.StartDate AS StartDate, VGS.EndDate AS EndDate, VGS.Ver AS Version
	FROM VtkGamesSchedule VGS
		INNER JOIN VtkGameType VGT ON VGS.GameTypeFk = VGT.Id
		INNER JOIN VtkInstitutions VI ON VGS.HostStationFk = VI.Id
	WHERE (@GameScheduleId IS NULL OR VGS.Id = @GameScheduleId)
		AND (@InstitutionId IS NULL OR VGT.InstitutionFK = @InstitutionId)
		AND (@GamesTypeId IS NULL OR VGS.GameTypeFk = @GamesTypeId)
		AND (@HostInstitutionId IS NULL OR VGS.HostStationFk = @HostInstitutionId)
	ORDER BY VGS.StartDate, VGS.Id
GO

CREATE PROCEDURE spI_VtkShirtSizes
	@Id int OUTPUT,
	@SizeName varchar(3),
	@Ver int
AS
	INSERT INTO VtkShirtSizes (SizeName, Ver)
	VALUES (@SizeName, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkShirtSizes
	@Id int,
	@SizeName varchar(3),
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkShirtSizes SET
		SizeName = CASE WHEN @ConsiderNull = 1 THEN @SizeName ELSE ISNULL(@SizeName, SizeName) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkShirtSizes
	@Id int,
	@Ver int
AS
	DELETE FROM VtkShirtSizes WHERE Id = @Id
GO

-- Shirt sizes: one by id, or all of them when no id (or 0) is given.
CREATE PROCEDURE spS_GamesShirtSizes
	@Id int = 0
AS
	SELECT Id AS ID, SizeName, Ver AS Version FROM VtkShirtSizes
	WHERE ISNULL(@Id, 0) = 0 OR Id = @Id
	ORDER BY Id
GO

CREATE PROCEDURE spI_VtkVAEmployeeStatus
	@Id int OUTPUT,
	@VAEmployeeStatus varchar(2),
	@Description varchar(100),
	@Ver int
AS
	INSERT INTO VtkVAEmployeeStatus (VAEmployeeStatus, Description, Ver)
	VALUES (@VAEmployeeStatus, @Description, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

-- The wrapper declares NChar(2) / NChar(100) and @ConsiderNull Char(1) (its bool arrives as 'T' / 'F');
-- the strings are taken as nvarchar so that they are stored without the padding of nchar.
CREATE PROCEDURE spU_VtkVAEmployeeStatus
	@Id int,
	@VAEmployeeStatus nvarchar(2),
	@Description nvarchar(100),
	@Ver int,
	@ConsiderNull char(1) = 'T'
AS
	UPDATE VtkVAEmployeeStatus SET
		VAEmployeeStatus = CASE WHEN @ConsiderNull = 'T' THEN @VAEmployeeStatus ELSE ISNULL(@VAEmployeeStatus, VAEmployeeStatus) END,
		Description = CASE WHEN @ConsiderNull = 'T' THEN @Description ELSE ISNULL(@Description, Description) END,
		Ver = CASE WHEN @ConsiderNull = 'T' THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkVAEmployeeStatus
	@Id int,
	@Ver int
AS
	DELETE FROM VtkVAEmployeeStatus WHERE Id = @Id
GO

CREATE PROCEDURE spI_VtkGamesRegistration
	@Id int OUTPUT,
	@VolunteerStationProfilesFK int,
	@VAEmployeeStatusFK int,
	@GameScheduleFK int,
	@ShirtSizeFK int,
	@TransportationStatus bit,
	@TransportationStation varchar(4),
	@LodgingCode varchar(50),
	@FirstTimeParticipant bit,
	@StartDate smalldatetime,
	@EndDate smalldatetime,
	@Ver int
AS
	INSERT INTO VtkGamesRegistration (VolunteerStationProfilesFK, VAEmployeeStatusFK, GameScheduleFK, ShirtSizeFK, TransportationStatus,
		TransportationStation, LodgingCode, FirstTimeParticipant, StartDate, EndDate, Ver)
	VALUES (@VolunteerStationProfilesFK, @VAEmployeeStatusFK, @GameScheduleFK, @ShirtSizeFK, @TransportationStatus,
		@TransportationStation, @LodgingCode, @FirstTimeParticipant, @StartDate, @EndDate, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkGamesRegistration
	@Id int,
	@VolunteerStationProfilesFK int,
	@VAEmployeeStatusFK int,
	@GameScheduleFK int,
	@ShirtSizeFK int,
	@TransportationStatus bit,
	@TransportationStation nvarchar(4),
	@LodgingCode nvarchar(50),
	@FirstTimeParticipant bit,
	@StartDate datetime,
	@EndDate datetime,
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkGamesRegistration SET
		VolunteerStationProfilesFK = CASE WHEN @ConsiderNull = 1 THEN @VolunteerStationProfilesFK ELSE ISNULL(@VolunteerStationProfilesFK, VolunteerStationProfilesFK) END,
		VAEmployeeStatusFK = CASE WHEN @ConsiderNull = 1 THEN @VAEmployeeStatusFK ELSE ISNULL(@VAEmployeeStatusFK, VAEmployeeStatusFK) END,
		GameScheduleFK = CASE WHEN @ConsiderNull = 1 THEN @GameScheduleFK ELSE ISNULL(@GameScheduleFK, GameScheduleFK) END,
		ShirtSizeFK = CASE WHEN @ConsiderNull = 1 THEN @ShirtSizeFK ELSE ISNULL(@ShirtSizeFK, ShirtSizeFK) END,
		TransportationStatus = CASE WHEN @ConsiderNull = 1 THEN @TransportationStatus ELSE ISNULL(@TransportationStatus, TransportationStatus) END,
		TransportationStation = CASE WHEN @ConsiderNull = 1 THEN @TransportationStation ELSE ISNULL(@TransportationStation, TransportationStation) END,
		LodgingCode = CASE WHEN @ConsiderNull = 1 THEN @LodgingCode ELSE ISNULL(@LodgingCode, LodgingCode) END,
		FirstTimeParticipant = CASE WHEN @ConsiderNull = 1 THEN @FirstTimeParticipant ELSE ISNULL(@FirstTimeParticipant, FirstTimeParticipant) END,
		StartDate = CASE WHEN @ConsiderNull = 1 THEN @StartDate ELSE ISNULL(@StartDate, StartDate) END,
		EndDate = CASE WHEN @ConsiderNull = 1 THEN @EndDate ELSE ISNULL(@EndDate, EndDate) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkGamesRegistration
	@Id int,
	@VolunteerStationProfilesFK int,
	@VAEmployeeStatusFK int,
	@GameScheduleFK int,
	@ShirtSizeFK int,
	@Ver int
AS
	DELETE FROM VtkGamesRegistration WHERE Id = @Id
GO

CREATE PROCEDURE spS_GetQuickListByGamesSchedule
	@GamesScheduleId int
AS
	SELECT Id AS ID, VolunteerStationProfilesFK AS StationProfilesId, VAEmployeeStatusFK AS VAEmployeeStatusId, GameScheduleFK AS GameScheduleId,
		ShirtSizeFK AS ShirtSizeId, TransportationStatus, TransportationStation, LodgingCode, FirstTimeParticipant, StartDate, EndDate, Ver AS Version
	FROM VtkGamesRegistration
	WHERE GameScheduleFK = @GamesScheduleId
	ORDER BY Id
GO

CREATE PROCEDURE spS_FindGamesRegistrationId
	@GamesScheduleId int,
	@VolunteerStationProfileId int
AS
	SELECT Id AS ID FROM VtkGamesRegistration
	WHERE GameScheduleFK = @GamesScheduleId AND VolunteerStationProfilesFK = @VolunteerStationProfileId
GO

-- ==== 011 volunteers, contact information, next of kin, station profiles, parking stickers ====

-- ==== 011 volunteer hours, occasional hours, adjustments, combination assignments ====

-- ==== 012 web controls ====

-- ==== end ====
