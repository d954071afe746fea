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

CREATE TABLE VtkVoluntaryServiceTypes (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Type varchar(20) NOT NULL,
  Description varchar(1000) NULL,
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkStaffTitles (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Title varchar(30) NOT NULL,
  IsVolChiefSupervisor bit NOT NULL DEFAULT 0,
  Description varchar(250) NULL,
  Scope varchar(1) NULL,
  InstitutionFK int NULL REFERENCES VtkInstitutions (Id),
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkVoluntaryServices (
  InstitutionFK int NOT NULL PRIMARY KEY REFERENCES VtkInstitutions (Id),
  ServiceTitle varchar(30) NOT NULL,
  MailStop varchar(6) NULL,
  TypeFK int NULL REFERENCES VtkVoluntaryServiceTypes (Id),
  IsOwnVAVSCommittee bit NOT NULL DEFAULT 0,
  PrimaryPhone varchar(30) NULL,
  SecondaryPhone varchar(30) NULL,
  FaxNumber varchar(30) NULL,
  OperatingCosts money NULL,
  StaffCosts money NULL,
  LastUpdated datetime NULL,
  Ver int NOT NULL DEFAULT 1,
  ChiefManager varchar(30) NULL
)
GO

CREATE TABLE VtkVoluntaryPrograms (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Code int NOT NULL,
  ProgramName varchar(30) NOT NULL,
  Scope varchar(1) NOT NULL,
  InstitutionFK int NULL REFERENCES VtkVoluntaryServices (InstitutionFK),
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkSupervisedPrograms (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  ProgramFK int NOT NULL REFERENCES VtkVoluntaryPrograms (Id),
  InstitutionFK int NOT NULL REFERENCES VtkVoluntaryServices (InstitutionFK),
  Ver int NOT NULL DEFAULT 1
)
GO

CREATE TABLE VtkVoluntaryServiceStaff (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UserFK int NOT NULL REFERENCES VtkUsers (Id),
  InstitutionFK int NOT NULL REFERENCES VtkVoluntaryServices (InstitutionFK),
  ReportOrder int NOT NULL,
  IsChief bit NOT NULL DEFAULT 0,
  IsVISNLiaison bit NOT NULL DEFAULT 0,
  ProgramFK int NULL REFERENCES VtkSupervisedPrograms (Id),
  Comment varchar(250) NULL,
  Ver int NOT NULL DEFAULT 1
)
GO

-- spI_/spU_/spD_ (parameters as their StoredProcedures wrappers declare them). spU: @ConsiderNull = 1 applies every
-- parameter as sent, 0 only the non-NULL ones; required columns keep their value when NULL is sent, and a bit sent as
-- NULL with @ConsiderNull = 1 means false (the data classes send a bit only when it is true).

CREATE PROCEDURE spI_VtkVoluntaryServiceTypes
  @Id int OUTPUT,
  @Type varchar(20),
  @Description varchar(1000),
  @Ver int
AS
  INSERT INTO VtkVoluntaryServiceTypes (Type, Description, Ver) VALUES (@Type, @Description, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkVoluntaryServiceTypes
  @Id int,
  @Type nvarchar(20),
  @Description nvarchar(1000),
  @Ver int,
  @ConsiderNull bit
AS
  UPDATE VtkVoluntaryServiceTypes SET
    Type = ISNULL(@Type, Type),
    Description = CASE WHEN @ConsiderNull = 1 THEN @Description ELSE ISNULL(@Description, Description) END,
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkVoluntaryServiceTypes
  @Id int,
  @Ver int
AS
  DELETE FROM VtkVoluntaryServiceTypes WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkStaffTitles
  @Id int OUTPUT,
  @Title nvarchar(30),
  @IsVolChiefSupervisor bit,
  @Description nvarchar(250),
  @Scope nvarchar(1),
  @InstitutionFK int,
  @Ver int
AS
  INSERT INTO VtkStaffTitles (Title, IsVolChiefSupervisor, Description, Scope, InstitutionFK, Ver)
  VALUES (@Title, ISNULL(@IsVolChiefSupervisor, 0), @Description, @Scope, @InstitutionFK, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkStaffTitles
  @Id int,
  @Title varchar(30),
  @IsVolChiefSupervisor bit,
  @Description varchar(250),
  @Scope varchar(1),
  @InstitutionFK int,
  @Ver int,
  @ConsiderNull bit
AS
  UPDATE VtkStaffTitles SET
    Title = ISNULL(@Title, Title),
    IsVolChiefSupervisor = CASE WHEN @ConsiderNull = 1 THEN ISNULL(@IsVolChiefSupervisor, 0) ELSE ISNULL(@IsVolChiefSupervisor, IsVolChiefSupervisor) END,
    Description = CASE WHEN @ConsiderNull = 1 THEN @Description ELSE ISNULL(@Description, Description) END,
    Scope = CASE WHEN @ConsiderNull = 1 THEN @Scope ELSE ISNULL(@Scope, Scope) END,
    InstitutionFK = CASE WHEN @ConsiderNull = 1 THEN @InstitutionFK ELSE ISNULL(@InstitutionFK, InstitutionFK) END,
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkStaffTitles
  @Id int,
  @InstitutionFK int,
  @Ver int
AS
  DELETE FROM VtkStaffTitles WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkVoluntaryServices
  @InstitutionFK int,
  @ServiceTitle varchar(30),
  @MailStop varchar(6),
  @TypeFK int,
  @IsOwnVAVSCommittee bit,
  @PrimaryPhone varchar(30),
  @SecondaryPhone varchar(30),
  @FaxNumber varchar(30),
  @OperatingCosts money,
  @StaffCosts money,
  @LastUpdated datetime,
  @Ver int,
  @ChiefManager varchar(30)
AS
  INSERT INTO VtkVoluntaryServices (InstitutionFK, ServiceTitle, MailStop, TypeFK, IsOwnVAVSCommittee, PrimaryPhone, SecondaryPhone,
    FaxNumber, OperatingCosts, StaffCosts, LastUpdated, Ver, ChiefManager)
  VALUES (@InstitutionFK, @ServiceTitle, @MailStop, @TypeFK, ISNULL(@IsOwnVAVSCommittee, 0), @PrimaryPhone, @SecondaryPhone,
    @FaxNumber, @OperatingCosts, @StaffCosts, ISNULL(@LastUpdated, GETDATE()), 1, @ChiefManager)
  RETURN 0
GO

CREATE PROCEDURE spU_VtkVoluntaryServices
  @InstitutionFK int,
  @ServiceTitle nvarchar(30),
  @MailStop nvarchar(6),
  @TypeFK int,
  @IsOwnVAVSCommittee bit,
  @PrimaryPhone nvarchar(30),
  @SecondaryPhone nvarchar(30),
  @FaxNumber nvarchar(30),
  @OperatingCosts money,
  @StaffCosts money,
  @LastUpdated datetime,
  @Ver int,
  @ChiefManager nvarchar(30),
  @ConsiderNull bit
AS
  UPDATE VtkVoluntaryServices SET
    ServiceTitle = ISNULL(@ServiceTitle, ServiceTitle),
    MailStop = CASE WHEN @ConsiderNull = 1 THEN @MailStop ELSE ISNULL(@MailStop, MailStop) END,
    TypeFK = CASE WHEN @ConsiderNull = 1 THEN @TypeFK ELSE ISNULL(@TypeFK, TypeFK) END,
    IsOwnVAVSCommittee = CASE WHEN @ConsiderNull = 1 THEN ISNULL(@IsOwnVAVSCommittee, 0) ELSE ISNULL(@IsOwnVAVSCommittee, IsOwnVAVSCommittee) END,
    PrimaryPhone = CASE WHEN @ConsiderNull = 1 THEN @PrimaryPhone ELSE ISNULL(@PrimaryPhone, PrimaryPhone) END,
    SecondaryPhone = CASE WHEN @ConsiderNull = 1 THEN @SecondaryPhone ELSE ISNULL(@SecondaryPhone, SecondaryPhone) END,
    FaxNumber = CASE WHEN @ConsiderNull = 1 THEN @FaxNumber ELSE ISNULL(@FaxNumber, FaxNumber) END,
    OperatingCosts = CASE WHEN @ConsiderNull = 1 THEN @OperatingCosts ELSE ISNULL(@OperatingCosts, OperatingCosts) END,
    StaffCosts = CASE WHEN @ConsiderNull = 1 THEN @StaffCosts ELSE ISNULL(@StaffCosts, StaffCosts) END,
    LastUpdated = CASE WHEN @ConsiderNull = 1 THEN @LastUpdated ELSE ISNULL(@LastUpdated, LastUpdated) END,
    ChiefManager = CASE WHEN @ConsiderNull = 1 THEN @ChiefManager ELSE ISNULL(@ChiefManager, ChiefManager) END,
    Ver = Ver + 1
  WHERE InstitutionFK = @InstitutionFK
  RETURN 0
GO

CREATE PROCEDURE spD_VtkVoluntaryServices
  @InstitutionFK int,
  @TypeFK int,
  @Ver int
AS
  DELETE FROM VtkVoluntaryServices WHERE InstitutionFK = @InstitutionFK
  RETURN 0
GO

CREATE PROCEDURE spI_VtkVoluntaryPrograms
  @Id int OUTPUT,
  @Code int,
  @ProgramName varchar(30),
  @Scope varchar(1),
  @InstitutionFK int,
  @Ver int
AS
  INSERT INTO VtkVoluntaryPrograms (Code, ProgramName, Scope, InstitutionFK, Ver) VALUES (@Code, @ProgramName, @Scope, @InstitutionFK, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkVoluntaryPrograms
  @Id int,
  @Code int,
  @ProgramName varchar(30),
  @Scope varchar(1),
  @InstitutionFK int,
  @Ver int,
  @ConsiderNull bit
AS
  UPDATE VtkVoluntaryPrograms SET
    Code = ISNULL(@Code, Code),
    ProgramName = ISNULL(@ProgramName, ProgramName),
    Scope = ISNULL(@Scope, Scope),
    InstitutionFK = CASE WHEN @ConsiderNull = 1 THEN @InstitutionFK ELSE ISNULL(@InstitutionFK, InstitutionFK) END,
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkVoluntaryPrograms
  @Id int,
  @InstitutionFK int,
  @Ver int
AS
  DELETE FROM VtkVoluntaryPrograms WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkSupervisedPrograms
  @Id int OUTPUT,
  @ProgramFK int,
  @InstitutionFK int,
  @Ver int
AS
  INSERT INTO VtkSupervisedPrograms (ProgramFK, InstitutionFK, Ver) VALUES (@ProgramFK, @InstitutionFK, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkSupervisedPrograms
  @Id int,
  @ProgramFK int,
  @InstitutionFK int,
  @Ver int,
  @ConsiderNull bit
AS
  UPDATE VtkSupervisedPrograms SET
    ProgramFK = ISNULL(@ProgramFK, ProgramFK),
    InstitutionFK = ISNULL(@InstitutionFK, InstitutionFK),
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkSupervisedPrograms
  @Id int,
  @ProgramFK int,
  @InstitutionFK int,
  @Ver int
AS
  DELETE FROM VtkSupervisedPrograms WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spI_VtkVoluntaryServiceStaff
  @Id int OUTPUT,
  @UserFK int,
  @InstitutionFK int,
  @ReportOrder int,
  @IsChief bit,
  @IsVISNLiaison bit,
  @ProgramFK int,
  @Comment varchar(250),
  @Ver int
AS
  INSERT INTO VtkVoluntaryServiceStaff (UserFK, InstitutionFK, ReportOrder, IsChief, IsVISNLiaison, ProgramFK, Comment, Ver)
  VALUES (@UserFK, @InstitutionFK, @ReportOrder, ISNULL(@IsChief, 0), ISNULL(@IsVISNLiaison, 0), @ProgramFK, @Comment, 1)
  SET @Id = SCOPE_IDENTITY()
  RETURN 0
GO

CREATE PROCEDURE spU_VtkVoluntaryServiceStaff
  @Id int,
  @UserFK int,
  @InstitutionFK int,
  @ReportOrder int,
  @IsChief bit,
  @IsVISNLiaison bit,
  @ProgramFK int,
  @Comment nvarchar(250),
  @Ver int,
  @ConsiderNull bit
AS
  UPDATE VtkVoluntaryServiceStaff SET
    UserFK = ISNULL(@UserFK, UserFK),
    InstitutionFK = ISNULL(@InstitutionFK, InstitutionFK),
    ReportOrder = ISNULL(@ReportOrder, ReportOrder),
    IsChief = CASE WHEN @ConsiderNull = 1 THEN ISNULL(@IsChief, 0) ELSE ISNULL(@IsChief, IsChief) END,
    IsVISNLiaison = CASE WHEN @ConsiderNull = 1 THEN ISNULL(@IsVISNLiaison, 0) ELSE ISNULL(@IsVISNLiaison, IsVISNLiaison) END,
    ProgramFK = CASE WHEN @ConsiderNull = 1 THEN @ProgramFK ELSE ISNULL(@ProgramFK, ProgramFK) END,
    Comment = CASE WHEN @ConsiderNull = 1 THEN @Comment ELSE ISNULL(@Comment, Comment) END,
    Ver = Ver + 1
  WHERE Id = @Id
  RETURN 0
GO

CREATE PROCEDURE spD_VtkVoluntaryServiceStaff
  @Id int,
  @UserFK int,
  @InstitutionFK int,
  @ProgramFK int,
  @Ver int
AS
  DELETE FROM VtkVoluntaryServiceStaff WHERE Id = @Id
  RETURN 0
GO

-- Lists and duplicate checks the business classes call by name. The Exists queries RETURN 0 (a non-zero return is
-- read as an error); with @Scope 'N' they look at the national rows, with 'L' at the institution's local rows.

CREATE PROCEDURE VtkServiceTypesQuery
AS
  SELECT Id AS ID, Type AS Type, Description AS Description, Ver AS Version FROM VtkVoluntaryServiceTypes ORDER BY Type
GO

CREATE PROCEDURE VtkStaffTitleExistsQuery
  @StaffTitle varchar(30),
  @Scope varchar(1),
  @InstitutionFK int,
  @StaffTitleId int,
  @IsStaffTitleExisting bit OUTPUT
AS
  SET @IsStaffTitleExisting = 0
  IF @Scope = 'N' AND EXISTS (SELECT Id FROM VtkStaffTitles WHERE Title = @StaffTitle AND Scope = 'N' AND Id <> @StaffTitleId)
    SET @IsStaffTitleExisting = 1
  IF @Scope = 'L' AND EXISTS (SELECT Id FROM VtkStaffTitles WHERE Title = @StaffTitle AND Scope = 'L' AND InstitutionFK = @InstitutionFK AND Id <> @StaffTitleId)
    SET @IsStaffTitleExisting = 1
  RETURN 0
GO

CREATE PROCEDURE VtkStaffTitlesQuery
  @InstitutionId int = NULL,
  @IsVolChiefSupervisor tinyint = NULL
AS
  SELECT Id AS ID, Title AS Title, IsVolChiefSupervisor AS IsVolChiefSupervisor, Description AS Description, Scope AS Scope,
    InstitutionFK AS InstitutionId, Ver AS Version
  FROM VtkStaffTitles
  WHERE (Scope = 'N' OR InstitutionFK = @InstitutionId OR @InstitutionId IS NULL)
    AND (@IsVolChiefSupervisor IS NULL OR IsVolChiefSupervisor = @IsVolChiefSupervisor)
  ORDER BY Title
GO

CREATE PROCEDURE VtkProgramExistsQuery
  @ProgramName varchar(30),
  @Code int,
  @Scope varchar(1),
  @InstitutionFK int,
  @ProgramId int,
  @IsProgramNameExisting varchar(30) OUTPUT,
  @IsCodeExisting varchar(30) OUTPUT
AS
  -- the caller reads both outputs with Convert.ToByte: '0' or '1'
  SET @IsProgramNameExisting = '0'
  SET @IsCodeExisting = '0'
  IF EXISTS (SELECT Id FROM VtkVoluntaryPrograms WHERE ProgramName = @ProgramName AND Scope = @Scope AND Id <> @ProgramId
      AND (@Scope = 'N' OR InstitutionFK = @InstitutionFK))
    SET @IsProgramNameExisting = '1'
  IF EXISTS (SELECT Id FROM VtkVoluntaryPrograms WHERE Code = @Code AND Scope = @Scope AND Id <> @ProgramId
      AND (@Scope = 'N' OR InstitutionFK = @InstitutionFK))
    SET @IsCodeExisting = '1'
  RETURN 0
GO

CREATE PROCEDURE VtkVoluntaryProgramsQuery
  @InstitutionId int
AS
  SELECT Id AS ID, Code AS Code, ProgramName AS ProgramName, Scope AS Scope, InstitutionFK AS InstitutionId, Ver AS Version
  FROM VtkVoluntaryPrograms
  WHERE Scope = 'N' OR InstitutionFK = @InstitutionId
  ORDER BY Code
GO

CREATE PROCEDURE VtkSupervisedProgramExistsQuery
  @ProgramFK int,
  @InstitutionFK int,
  @SupervisedProgramId int,
  @IsSupervisedProgramExisting bit OUTPUT
AS
  SET @IsSupervisedProgramExisting = 0
  IF EXISTS (SELECT Id FROM VtkSupervisedPrograms WHERE ProgramFK = @ProgramFK AND InstitutionFK = @InstitutionFK AND Id <> @SupervisedProgramId)
    SET @IsSupervisedProgramExisting = 1
  RETURN 0
GO

CREATE PROCEDURE VtkSupervisedProgramsQuery
  @InstitutionId int
AS
  SELECT SP.Id AS ID, SP.ProgramFK AS ProgramId, VP.Code AS Code, VP.ProgramName AS ProgramName, SP.InstitutionFK AS InstitutionId, SP.Ver AS Version
  FROM VtkSupervisedPrograms SP INNER JOIN VtkVoluntaryPrograms VP ON SP.ProgramFK = VP.Id
  WHERE SP.InstitutionFK = @InstitutionId
  ORDER BY VP.ProgramName
GO

CREATE PROCEDURE VtkChiefExists
  @InstitutionFK int,
  @UserFK int,
  @IsChiefThere int OUTPUT
AS
  -- another user already holds the chief post of this service
  SET @IsChiefThere = 0
  IF EXISTS (SELECT Id FROM VtkVoluntaryServiceStaff WHERE InstitutionFK = @InstitutionFK AND IsChief = 1 AND UserFK <> @UserFK)
    SET @IsChiefThere = 1
  RETURN 0
GO

CREATE PROCEDURE VtkVoluntaryServiceStaffQuery
  @InstitutionId int
AS
  SELECT S.Id AS ID, S.UserFK AS UserId, U.LastName + ', ' + U.FirstName AS UserName, S.InstitutionFK AS InstitutionId,
    S.ReportOrder AS ReportOrder, S.IsChief AS IsChief, S.IsVISNLiaison AS IsVISNLiaison, S.ProgramFK AS ProgramId,
    S.Comment AS Comment, S.Ver AS Version
  FROM VtkVoluntaryServiceStaff S LEFT JOIN VtkUsers U ON S.UserFK = U.Id
  WHERE S.InstitutionFK = @InstitutionId
  ORDER BY S.ReportOrder
GO

-- ==== 004 donations ====

-- ==== 005 games ====

-- ==== 011 volunteers, contact information, next of kin, station profiles, parking stickers ====

-- ==== 011 volunteer hours, occasional hours, adjustments, combination assignments ====

-- ==== 012 web controls ====

-- ==== end ====
