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

-- spI_/spU_/spD_ of the system tables (parameters as their StoredProcedures wrappers declare them)

CREATE PROCEDURE spI_VtkInstitutions
  @Id int OUTPUT,
  @NameOfInstitution varchar(30),
  @StationNumber varchar(7),
  @ParentInstitutionFK int,
  @AdministrativeParentFK int,
  @StreetAddress1 varchar(35),
  @StreetAddress2 varchar(35),
  @City varchar(30),
  @StateFK int,
  @ZipCode varchar(10),
  @Ver int
AS
  INSERT INTO VtkInstitutions (NameOfInstitution, StationNumber, ParentInstitutionFK, AdministrativeParentFK, StreetAddress1, StreetAddress2, City, StateFK, ZipCode, Ver)
  VALUES (@NameOfInstitution, @StationNumber, @ParentInstitutionFK, @AdministrativeParentFK, @StreetAddress1, @StreetAddress2, @City, @StateFK, @ZipCode, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkInstitutions
  @Id int,
  @NameOfInstitution varchar(30),
  @StationNumber varchar(7),
  @ParentInstitutionFK int,
  @AdministrativeParentFK int,
  @StreetAddress1 varchar(35),
  @StreetAddress2 varchar(35),
  @City varchar(30),
  @StateFK int,
  @ZipCode varchar(10),
  @Ver int,
  @ConsiderNull char(1) = '1'
AS
  -- the wrapper sends a bool into char(1): 'T'/'F' (or '1'/'0')
  DECLARE @All bit
  IF @ConsiderNull = 'T' OR @ConsiderNull = '1'
    SET @All = 1
  ELSE
    SET @All = 0
  UPDATE VtkInstitutions SET
    NameOfInstitution = ISNULL(@NameOfInstitution, NameOfInstitution),
    StationNumber = ISNULL(@StationNumber, StationNumber),
    ParentInstitutionFK = CASE WHEN @All = 1 THEN @ParentInstitutionFK ELSE ISNULL(@ParentInstitutionFK, ParentInstitutionFK) END,
    AdministrativeParentFK = CASE WHEN @All = 1 THEN @AdministrativeParentFK ELSE ISNULL(@AdministrativeParentFK, AdministrativeParentFK) END,
    StreetAddress1 = CASE WHEN @All = 1 THEN @StreetAddress1 ELSE ISNULL(@StreetAddress1, StreetAddress1) END,
    StreetAddress2 = CASE WHEN @All = 1 THEN @StreetAddress2 ELSE ISNULL(@StreetAddress2, StreetAddress2) END,
    City = CASE WHEN @All = 1 THEN @City ELSE ISNULL(@City, City) END,
    StateFK = CASE WHEN @All = 1 THEN @StateFK ELSE ISNULL(@StateFK, StateFK) END,
    ZipCode = CASE WHEN @All = 1 THEN @ZipCode ELSE ISNULL(@ZipCode, ZipCode) END,
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkInstitutions
  @Id int,
  @ParentInstitutionFK int = NULL,
  @AdministrativeParentFK int = NULL,
  @StateFK int = NULL,
  @Ver int = NULL
AS
  DELETE FROM VtkInstitutions WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkAdministrativeUnits
  @Id int OUTPUT,
  @UnitName varchar(50),
  @UnitNumber int,
  @Type varchar(5),
  @Ver int
AS
  INSERT INTO VtkAdministrativeUnits (UnitName, UnitNumber, Type, Ver)
  VALUES (@UnitName, @UnitNumber, @Type, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkAdministrativeUnits
  @Id int,
  @UnitName nvarchar(50),
  @UnitNumber int,
  @Type nvarchar(5),
  @Ver int,
  @ConsiderNull bit = 1
AS
  UPDATE VtkAdministrativeUnits SET
    UnitName = ISNULL(@UnitName, UnitName),
    UnitNumber = CASE WHEN @ConsiderNull = 1 THEN @UnitNumber ELSE ISNULL(@UnitNumber, UnitNumber) END,
    Type = CASE WHEN @ConsiderNull = 1 THEN @Type ELSE ISNULL(@Type, Type) END,
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkAdministrativeUnits
  @Id int,
  @Ver int = NULL
AS
  DELETE FROM VtkAdministrativeUnits WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkHolidays
  @Id int OUTPUT,
  @ObservanceDate datetime,
  @HolidayName varchar(40),
  @IsFederalHoliday bit,
  @Ver int
AS
  INSERT INTO VtkHolidays (ObservanceDate, HolidayName, IsFederalHoliday, Ver)
  VALUES (@ObservanceDate, @HolidayName, ISNULL(@IsFederalHoliday, 0), 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkHolidays
  @Id int,
  @ObservanceDate datetime,
  @HolidayName nvarchar(40),
  @IsFederalHoliday bit,
  @Ver int,
  @ConsiderNull bit = 1
AS
  UPDATE VtkHolidays SET
    ObservanceDate = ISNULL(@ObservanceDate, ObservanceDate),
    HolidayName = ISNULL(@HolidayName, HolidayName),
    IsFederalHoliday = ISNULL(@IsFederalHoliday, IsFederalHoliday),
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkHolidays
  @Id int,
  @Ver int = NULL
AS
  DELETE FROM VtkHolidays WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkState
  @Id int OUTPUT,
  @StateName nvarchar(50),
  @Abbreviation nvarchar(2),
  @VACode nvarchar(2),
  @Ver int
AS
  INSERT INTO VtkState (StateName, Abbreviation, VACode, Ver)
  VALUES (@StateName, @Abbreviation, @VACode, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkState
  @Id int,
  @StateName varchar(50),
  @Abbreviation varchar(2),
  @VACode varchar(2),
  @Ver int,
  @ConsiderNull bit = 1
AS
  UPDATE VtkState SET
    StateName = ISNULL(@StateName, StateName),
    Abbreviation = CASE WHEN @ConsiderNull = 1 THEN @Abbreviation ELSE ISNULL(@Abbreviation, Abbreviation) END,
    VACode = CASE WHEN @ConsiderNull = 1 THEN @VACode ELSE ISNULL(@VACode, VACode) END,
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkState
  @Id int,
  @Ver int = NULL
AS
  DELETE FROM VtkState WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkLanguages
  @Id int OUTPUT,
  @LanguageName varchar(20),
  @Culture varchar(10),
  @CultureIdentifier varchar(6),
  @CountryOrRegion varchar(20),
  @Ver int
AS
  INSERT INTO VtkLanguages (LanguageName, Culture, CultureIdentifier, CountryOrRegion, Ver)
  VALUES (@LanguageName, @Culture, @CultureIdentifier, @CountryOrRegion, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkLanguages
  @Id int,
  @LanguageName varchar(20),
  @Culture varchar(10),
  @CultureIdentifier varchar(6),
  @CountryOrRegion varchar(20),
  @Ver int,
  @ConsiderNull char(1) = '1'
AS
  -- the wrapper sends a bool into char(1): 'T'/'F' (or '1'/'0')
  DECLARE @All bit
  IF @ConsiderNull = 'T' OR @ConsiderNull = '1'
    SET @All = 1
  ELSE
    SET @All = 0
  UPDATE VtkLanguages SET
    LanguageName = ISNULL(@LanguageName, LanguageName),
    Culture = ISNULL(@Culture, Culture),
    CultureIdentifier = CASE WHEN @All = 1 THEN @CultureIdentifier ELSE ISNULL(@CultureIdentifier, CultureIdentifier) END,
    CountryOrRegion = CASE WHEN @All = 1 THEN @CountryOrRegion ELSE ISNULL(@CountryOrRegion, CountryOrRegion) END,
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkLanguages
  @Id int,
  @Ver int = NULL
AS
  DELETE FROM VtkLanguages WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkRoles
  @Id int OUTPUT,
  @RoleName nvarchar(30),
  @Description nvarchar(200),
  @Ver int
AS
  INSERT INTO VtkRoles (RoleName, Description, Ver)
  VALUES (@RoleName, @Description, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkRoles
  @Id int,
  @RoleName varchar(30),
  @Description varchar(200),
  @Ver int,
  @ConsiderNull bit = 1
AS
  UPDATE VtkRoles SET
    RoleName = ISNULL(@RoleName, RoleName),
    Description = CASE WHEN @ConsiderNull = 1 THEN @Description ELSE ISNULL(@Description, Description) END,
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkRoles
  @Id int,
  @Ver int = NULL
AS
  DELETE FROM VtkRoles WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkRollupLog
  @Id int OUTPUT,
  @RollupRun datetime,
  @RollupEnd datetime,
  @ClosedMonth datetime,
  @RegularRowsInserted int,
  @OccasionalRowsInserted int,
  @IsSuccessful bit,
  @History varchar(2000),
  @Ver int
AS
  INSERT INTO VtkRollupLog (RollupRun, RollupEnd, ClosedMonth, RegularRowsInserted, OccasionalRowsInserted, IsSuccessful, History, Ver)
  VALUES (@RollupRun, @RollupEnd, @ClosedMonth, @RegularRowsInserted, @OccasionalRowsInserted, ISNULL(@IsSuccessful, 0), @History, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkRollupLog
  @Id int,
  @RollupRun datetime,
  @RollupEnd datetime,
  @ClosedMonth datetime,
  @RegularRowsInserted int,
  @OccasionalRowsInserted int,
  @IsSuccessful bit,
  @History varchar(2000),
  @Ver int,
  @ConsiderNull bit = 1
AS
  UPDATE VtkRollupLog SET
    RollupRun = ISNULL(@RollupRun, RollupRun),
    RollupEnd = CASE WHEN @ConsiderNull = 1 THEN @RollupEnd ELSE ISNULL(@RollupEnd, RollupEnd) END,
    ClosedMonth = CASE WHEN @ConsiderNull = 1 THEN @ClosedMonth ELSE ISNULL(@ClosedMonth, ClosedMonth) END,
    RegularRowsInserted = CASE WHEN @ConsiderNull = 1 THEN @RegularRowsInserted ELSE ISNULL(@RegularRowsInserted, RegularRowsInserted) END,
    OccasionalRowsInserted = CASE WHEN @ConsiderNull = 1 THEN @OccasionalRowsInserted ELSE ISNULL(@OccasionalRowsInserted, OccasionalRowsInserted) END,
    IsSuccessful = ISNULL(@IsSuccessful, IsSuccessful),
    History = CASE WHEN @ConsiderNull = 1 THEN @History ELSE ISNULL(@History, History) END,
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkRollupLog
  @Id int,
  @Ver int = NULL
AS
  DELETE FROM VtkRollupLog WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkUsers
  @Id int OUTPUT,
  @NtUserName nvarchar(40),
  @LastName nvarchar(30),
  @FirstName nvarchar(30),
  @MiddleName nvarchar(20),
  @PrimaryInstitutionFK int,
  @Nickname nvarchar(20),
  @JobTitleFK int,
  @PositionStartDate datetime,
  @Sex nvarchar(1),
  @Grade nvarchar(6),
  @EMailAddress nvarchar(50),
  @DefaultInstitutionFK int,
  @Ver int
AS
  INSERT INTO VtkUsers (NtUserName, LastName, FirstName, MiddleName, PrimaryInstitutionFK, Nickname, JobTitleFK, PositionStartDate, Sex, Grade, EMailAddress, DefaultInstitutionFK, Ver)
  VALUES (@NtUserName, @LastName, @FirstName, @MiddleName, @PrimaryInstitutionFK, @Nickname, @JobTitleFK, @PositionStartDate, @Sex, @Grade, @EMailAddress, @DefaultInstitutionFK, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkUsers
  @Id int,
  @NtUserName varchar(40),
  @LastName varchar(30),
  @FirstName varchar(30),
  @MiddleName varchar(20),
  @PrimaryInstitutionFK int,
  @Nickname varchar(20),
  @JobTitleFK int,
  @PositionStartDate datetime,
  @Sex varchar(1),
  @Grade varchar(6),
  @EMailAddress varchar(50),
  @DefaultInstitutionFK int,
  @Ver int,
  @ConsiderNull bit = 1
AS
  UPDATE VtkUsers SET
    NtUserName = CASE WHEN @ConsiderNull = 1 THEN @NtUserName ELSE ISNULL(@NtUserName, NtUserName) END,
    LastName = ISNULL(@LastName, LastName),
    FirstName = ISNULL(@FirstName, FirstName),
    MiddleName = CASE WHEN @ConsiderNull = 1 THEN @MiddleName ELSE ISNULL(@MiddleName, MiddleName) END,
    PrimaryInstitutionFK = CASE WHEN @ConsiderNull = 1 THEN @PrimaryInstitutionFK ELSE ISNULL(@PrimaryInstitutionFK, PrimaryInstitutionFK) END,
    Nickname = CASE WHEN @ConsiderNull = 1 THEN @Nickname ELSE ISNULL(@Nickname, Nickname) END,
    JobTitleFK = CASE WHEN @ConsiderNull = 1 THEN @JobTitleFK ELSE ISNULL(@JobTitleFK, JobTitleFK) END,
    PositionStartDate = CASE WHEN @ConsiderNull = 1 THEN @PositionStartDate ELSE ISNULL(@PositionStartDate, PositionStartDate) END,
    Sex = CASE WHEN @ConsiderNull = 1 THEN @Sex ELSE ISNULL(@Sex, Sex) END,
    Grade = CASE WHEN @ConsiderNull = 1 THEN @Grade ELSE ISNULL(@Grade, Grade) END,
    EMailAddress = CASE WHEN @ConsiderNull = 1 THEN @EMailAddress ELSE ISNULL(@EMailAddress, EMailAddress) END,
    DefaultInstitutionFK = CASE WHEN @ConsiderNull = 1 THEN @DefaultInstitutionFK ELSE ISNULL(@DefaultInstitutionFK, DefaultInstitutionFK) END,
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkUsers
  @Id int,
  @Ver int = NULL
AS
  DELETE FROM VtkUsers WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkUserRoles
  @Id int OUTPUT,
  @InstitutionFK int,
  @UserFK int,
  @RoleFK int,
  @Ver int
AS
  INSERT INTO VtkUserRoles (InstitutionFK, UserFK, RoleFK, Ver)
  VALUES (@InstitutionFK, @UserFK, @RoleFK, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkUserRoles
  @Id int,
  @InstitutionFK int,
  @UserFK int,
  @RoleFK int,
  @Ver int,
  @ConsiderNull bit = 1
AS
  UPDATE VtkUserRoles SET
    InstitutionFK = ISNULL(@InstitutionFK, InstitutionFK),
    UserFK = ISNULL(@UserFK, UserFK),
    RoleFK = ISNULL(@RoleFK, RoleFK),
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkUserRoles
  @Id int,
  @InstitutionFK int = NULL,
  @UserFK int = NULL,
  @RoleFK int = NULL,
  @Ver int = NULL
AS
  DELETE FROM VtkUserRoles WHERE Id = @Id
  RETURN 0
GO

-- Institution.CheckForDuplicates: is the station number taken by another institution?
CREATE PROCEDURE VtkStationNumberExistsQuery
  @StationNumber char(7),
  @InstitutionId int,
  @IsStationNumberExisting bit OUTPUT
AS
  DECLARE @Count int
  SELECT @Count = COUNT(*) FROM VtkInstitutions
    WHERE StationNumber = RTRIM(@StationNumber) AND Id <> ISNULL(@InstitutionId, 0)
  IF @Count > 0
    SET @IsStationNumberExisting = 1
  ELSE
    SET @IsStationNumberExisting = 0
  RETURN 0
GO

-- RollupLog.GetClosedMonth: month and year of the latest month closed by a successful rollup
CREATE PROCEDURE VtkClosedMonthQuery
AS
  SELECT TOP 1 MONTH(ClosedMonth) AS ClosedMonthNumber, YEAR(ClosedMonth) AS ClosedYear
    FROM VtkRollupLog
    WHERE IsSuccessful = 1 AND ClosedMonth IS NOT NULL
    ORDER BY ClosedMonth DESC
GO

-- User.CheckForDuplicates: is the NT user name taken by another user?
CREATE PROCEDURE VtkNtUserNameExistsQuery
  @NtUserName varchar(40),
  @UserId int,
  @IsNtUserNameExisting bit OUTPUT
AS
  DECLARE @Count int
  SELECT @Count = COUNT(*) FROM VtkUsers
    WHERE NtUserName = @NtUserName AND Id <> ISNULL(@UserId, 0)
  IF @Count > 0
    SET @IsNtUserNameExisting = 1
  ELSE
    SET @IsNtUserNameExisting = 0
  RETURN 0
GO

-- User.GetQuickListByInstitutionId: the users of an institution
CREATE PROCEDURE VtkUsersNameQuery
  @InstitutionId int
AS
  SELECT Id AS ID, LastName, FirstName, MiddleName, FullNameForReports,
      FullNameForReports AS DisplayName, LowercaseNameForDisplay, UppercaseNameForDisplay,
      NtUserName, EMailAddress, PrimaryInstitutionFK AS PrimaryInstitutionId, DefaultInstitutionFK AS DefaultInstitutionId
    FROM VtkUsers
    WHERE PrimaryInstitutionFK = @InstitutionId
    ORDER BY FullNameForReports
GO

-- UserRole.GetUserRoleAtSites: the roles of an NT user at each site
CREATE PROCEDURE VtkNtUserSitesRoles
  @NtuserName varchar(50)
AS
  SELECT UR.Id AS ID, U.Id AS UserId, U.NtUserName, U.FullNameForReports AS UserDisplayName,
      I.Id AS InstitutionId, I.NameOfInstitution AS InstitutionName, I.StationNumber AS InstitutionNumber,
      I.NameOfInstitution + ' (' + I.StationNumber + ')' AS DisplayName,
      R.Id AS RoleId, R.RoleName
    FROM VtkUsers U
    INNER JOIN VtkUserRoles UR ON UR.UserFK = U.Id
    INNER JOIN VtkInstitutions I ON I.Id = UR.InstitutionFK
    INNER JOIN VtkRoles R ON R.Id = UR.RoleFK
    WHERE U.NtUserName = @NtuserName
    ORDER BY I.NameOfInstitution, R.RoleName
GO

-- UserRole.GetUserRolesAtSite / GetUserRolesDRAtSite: the roles of a user at one site
CREATE PROCEDURE VtkUserRolesAtSite
  @UserId int,
  @SiteId int
AS
  SELECT R.Id AS RoleId, R.RoleName, R.Description, UR.Id AS UserRoleId, UR.UserFK AS UserId, UR.InstitutionFK AS InstitutionId
    FROM VtkUserRoles UR
    INNER JOIN VtkRoles R ON R.Id = UR.RoleFK
    WHERE UR.UserFK = @UserId AND UR.InstitutionFK = @SiteId
    ORDER BY R.RoleName
GO

-- ==== 008 meal tickets, 009 national officials ====

-- ==== 002 organizations, services, schedules, station parameters, awards ====

-- ==== 010 services directory ====

-- ==== 004 donations ====

-- ==== 005 games ====

-- ==== 011 volunteers, contact information, next of kin, station profiles, parking stickers ====

-- ==== 011 volunteer hours, occasional hours, adjustments, combination assignments ====

-- ==== 012 web controls ====

-- ==== end ====
