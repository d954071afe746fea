-- The VTK database: the tables and stored procedures that the back end's jobs use, as one T-SQL script for Microsoft SQL Server.
-- Batches are separated by GO. The SQL Server stand-in (stubs/SqlServer) loads this same script at its start.
-- Keep to the T-SQL subset listed at the top of stubs/SqlServer/TSql.cs. Each part keeps its own section below.

-- ==== system tables and users ====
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
    IsSuccessful = CASE WHEN @ConsiderNull = 1 THEN ISNULL(@IsSuccessful, 0) ELSE ISNULL(@IsSuccessful, IsSuccessful) END,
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

-- ==== meal tickets, national officials ====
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
	SELECT M.Id, M.DateOfMeal, M.InstitutionFK, M.VolunteerFK, V.FullNameForReports AS VolunteerName, M.NumberOfMeals,
		M.IsUnscheduled, M.NameOfUnscheduled, M.HowAdded, M.IsReprinted, M.TimeLastPrinted, M.IsRemovedFromList, M.Ver
	FROM VtkMealsProvided M LEFT JOIN VtkVolunteers V ON V.Id = M.VolunteerFK
	WHERE M.DateOfMeal >= @DateOfMeal AND M.DateOfMeal < DATEADD(day, 1, @DateOfMeal)
		AND M.InstitutionFK = @InstitutionId
		AND (@NumberOfMeals <= 0 OR M.NumberOfMeals = @NumberOfMeals)
		AND (@VolunteerFK <= 0 OR M.VolunteerFK = @VolunteerFK)
		AND ISNULL(M.IsRemovedFromList, 0) = 0
	ORDER BY M.Id
GO

CREATE TABLE VtkVoluntaryNationalOfficials (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	LastName varchar(30) NOT NULL,
	FirstName varchar(30) NULL,
	MiddleName varchar(20) NULL,
	NamePrefix varchar(10) NULL,
	NameSuffix varchar(10) NULL,
	LowerCaseNameForDisplay AS (LOWER(LastName + ISNULL(', ' + FirstName, '') + ISNULL(' ' + MiddleName, ''))),
	UppercaseNameForDisplay AS (UPPER(LastName + ISNULL(', ' + FirstName, '') + ISNULL(' ' + MiddleName, ''))),
	FullNameForReports AS (LastName + ISNULL(', ' + FirstName, '') + ISNULL(' ' + MiddleName, '') + ISNULL(' ' + NameSuffix, '')),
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

-- ==== organizations, services, schedules, station parameters, awards ====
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


-- VtkVoluntaryStationParameters: the key InstitutionFK is given by the caller.
CREATE PROCEDURE spI_VtkVoluntaryStationParameters
	@InstitutionFK int, @IntroductoryText varchar(240), @IsRequireAlternateLanguage bit, @DefaultLanguageFK int,
	@AlternateLanguageFK int, @NumberOfMeals int, @MealAuthorization varchar(1), @IsSaturdayMeal bit, @IsSundayMeal bit,
	@IsHolidayMeal bit, @MealPrice money, @DurationForMeal1 int, @CutOffTimeForMeal1 varchar(4), @DurationForMeal2 int,
	@CutOffTimeForMeal2 varchar(4), @VoluntarySignatureLine varchar(50), @DirectorSignatureLine varchar(50),
	@ValueAmount money, @IsVALetterHead bit, @Ver int
AS
BEGIN
	INSERT INTO VtkVoluntaryStationParameters (InstitutionFK, IntroductoryText, IsRequireAlternateLanguage, DefaultLanguageFK,
		AlternateLanguageFK, NumberOfMeals, MealAuthorization, IsSaturdayMeal, IsSundayMeal, IsHolidayMeal, MealPrice,
		DurationForMeal1, CutOffTimeForMeal1, DurationForMeal2, CutOffTimeForMeal2, VoluntarySignatureLine,
		DirectorSignatureLine, ValueAmount, isVALetterHead, Ver)
	VALUES (@InstitutionFK, @IntroductoryText, ISNULL(@IsRequireAlternateLanguage, 0), @DefaultLanguageFK,
		@AlternateLanguageFK, ISNULL(@NumberOfMeals, 1), ISNULL(@MealAuthorization, 'L'), ISNULL(@IsSaturdayMeal, 0),
		ISNULL(@IsSundayMeal, 0), ISNULL(@IsHolidayMeal, 0), @MealPrice, @DurationForMeal1, @CutOffTimeForMeal1,
		@DurationForMeal2, @CutOffTimeForMeal2, @VoluntarySignatureLine, @DirectorSignatureLine, @ValueAmount,
		ISNULL(@IsVALetterHead, 0), ISNULL(@Ver, 1))
	RETURN 0
END
GO

CREATE PROCEDURE spU_VtkVoluntaryStationParameters
	@InstitutionFK int, @IntroductoryText nvarchar(240), @IsRequireAlternateLanguage bit, @DefaultLanguageFK int,
	@AlternateLanguageFK int, @NumberOfMeals int, @MealAuthorization nvarchar(1), @IsSaturdayMeal bit, @IsSundayMeal bit,
	@IsHolidayMeal bit, @MealPrice money, @DurationForMeal1 int, @CutOffTimeForMeal1 nvarchar(4), @DurationForMeal2 int,
	@CutOffTimeForMeal2 nvarchar(4), @VoluntarySignatureLine nvarchar(50), @DirectorSignatureLine nvarchar(50),
	@ValueAmount money, @IsVALetterHead bit, @Ver int, @ConsiderNull bit
AS
BEGIN
	IF @ConsiderNull = 1
		UPDATE VtkVoluntaryStationParameters SET IntroductoryText = @IntroductoryText,
			IsRequireAlternateLanguage = ISNULL(@IsRequireAlternateLanguage, 0), DefaultLanguageFK = @DefaultLanguageFK,
			AlternateLanguageFK = @AlternateLanguageFK, NumberOfMeals = ISNULL(@NumberOfMeals, 1),
			MealAuthorization = ISNULL(@MealAuthorization, 'L'), IsSaturdayMeal = ISNULL(@IsSaturdayMeal, 0),
			IsSundayMeal = ISNULL(@IsSundayMeal, 0), IsHolidayMeal = ISNULL(@IsHolidayMeal, 0), MealPrice = @MealPrice,
			DurationForMeal1 = @DurationForMeal1, CutOffTimeForMeal1 = @CutOffTimeForMeal1, DurationForMeal2 = @DurationForMeal2,
			CutOffTimeForMeal2 = @CutOffTimeForMeal2, VoluntarySignatureLine = @VoluntarySignatureLine,
			DirectorSignatureLine = @DirectorSignatureLine, ValueAmount = @ValueAmount, isVALetterHead = ISNULL(@IsVALetterHead, 0),
			Ver = ISNULL(@Ver, Ver)
		WHERE InstitutionFK = @InstitutionFK
	ELSE
		UPDATE VtkVoluntaryStationParameters SET IntroductoryText = ISNULL(@IntroductoryText, IntroductoryText),
			IsRequireAlternateLanguage = ISNULL(@IsRequireAlternateLanguage, IsRequireAlternateLanguage),
			DefaultLanguageFK = ISNULL(@DefaultLanguageFK, DefaultLanguageFK), AlternateLanguageFK = ISNULL(@AlternateLanguageFK, AlternateLanguageFK),
			NumberOfMeals = ISNULL(@NumberOfMeals, NumberOfMeals), MealAuthorization = ISNULL(@MealAuthorization, MealAuthorization),
			IsSaturdayMeal = ISNULL(@IsSaturdayMeal, IsSaturdayMeal), IsSundayMeal = ISNULL(@IsSundayMeal, IsSundayMeal),
			IsHolidayMeal = ISNULL(@IsHolidayMeal, IsHolidayMeal), MealPrice = ISNULL(@MealPrice, MealPrice),
			DurationForMeal1 = ISNULL(@DurationForMeal1, DurationForMeal1), CutOffTimeForMeal1 = ISNULL(@CutOffTimeForMeal1, CutOffTimeForMeal1),
			DurationForMeal2 = ISNULL(@DurationForMeal2, DurationForMeal2), CutOffTimeForMeal2 = ISNULL(@CutOffTimeForMeal2, CutOffTimeForMeal2),
			VoluntarySignatureLine = ISNULL(@VoluntarySignatureLine, VoluntarySignatureLine),
			DirectorSignatureLine = ISNULL(@DirectorSignatureLine, DirectorSignatureLine), ValueAmount = ISNULL(@ValueAmount, ValueAmount),
			isVALetterHead = ISNULL(@IsVALetterHead, isVALetterHead), Ver = ISNULL(@Ver, Ver)
		WHERE InstitutionFK = @InstitutionFK
	RETURN 0
END
GO

CREATE PROCEDURE spD_VtkVoluntaryStationParameters
	@InstitutionFK int, @DefaultLanguageFK int, @AlternateLanguageFK int, @Ver int
AS
BEGIN
	DELETE FROM VtkVoluntaryStationParameters WHERE InstitutionFK = @InstitutionFK
	RETURN 0
END
GO

-- Meal ticket parameters of an institution; callers read the columns by position (Column1..Column10).
CREATE PROCEDURE VtkInstitutionMealQuery
	@InstitutionId int
AS
BEGIN
	SELECT NumberOfMeals, MealAuthorization, IsSaturdayMeal, IsSundayMeal, IsHolidayMeal, MealPrice,
		DurationForMeal1, CutOffTimeForMeal1, DurationForMeal2, CutOffTimeForMeal2
	FROM VtkVoluntaryStationParameters WHERE InstitutionFK = @InstitutionId
END
GO

-- VtkVolunteerOrganizations
CREATE PROCEDURE spI_VtkVolunteerOrganizations
	@Id int OUTPUT, @Code varchar(3), @OrganizationName varchar(35), @Abbreviation varchar(6), @IsInactive bit,
	@Scope varchar(1), @StationFK int, @IsOnNationalAdvisoryCommittee bit, @IsNACExecutiveMember bit,
	@NACMembershipStatusFK int, @AnnualJointReviewMonth int, @Ver int
AS
BEGIN
	INSERT INTO VtkVolunteerOrganizations (Code, OrganizationName, Abbreviation, IsInactive, Scope, StationFK,
		IsOnNationalAdvisoryCommittee, IsNACExecutiveMember, NACMembershipStatusFK, AnnualJointReviewMonth, Ver)
	VALUES (@Code, @OrganizationName, @Abbreviation, ISNULL(@IsInactive, 0), @Scope, @StationFK,
		ISNULL(@IsOnNationalAdvisoryCommittee, 0), ISNULL(@IsNACExecutiveMember, 0), @NACMembershipStatusFK,
		@AnnualJointReviewMonth, ISNULL(@Ver, 1))
	SET @Id = SCOPE_IDENTITY()
	RETURN 0
END
GO

CREATE PROCEDURE spU_VtkVolunteerOrganizations
	@Id int, @Code varchar(3), @OrganizationName varchar(35), @Abbreviation varchar(6), @IsInactive bit,
	@Scope varchar(1), @StationFK int, @IsOnNationalAdvisoryCommittee bit, @IsNACExecutiveMember bit,
	@NACMembershipStatusFK int, @AnnualJointReviewMonth int, @Ver int, @ConsiderNull bit
AS
BEGIN
	IF @ConsiderNull = 1
		UPDATE VtkVolunteerOrganizations SET Code = @Code, OrganizationName = @OrganizationName, Abbreviation = @Abbreviation,
			IsInactive = ISNULL(@IsInactive, 0), Scope = @Scope, StationFK = @StationFK,
			IsOnNationalAdvisoryCommittee = ISNULL(@IsOnNationalAdvisoryCommittee, 0), IsNACExecutiveMember = ISNULL(@IsNACExecutiveMember, 0),
			NACMembershipStatusFK = @NACMembershipStatusFK, AnnualJointReviewMonth = @AnnualJointReviewMonth, Ver = ISNULL(@Ver, Ver)
		WHERE Id = @Id
	ELSE
		UPDATE VtkVolunteerOrganizations SET Code = ISNULL(@Code, Code), OrganizationName = ISNULL(@OrganizationName, OrganizationName),
			Abbreviation = ISNULL(@Abbreviation, Abbreviation), IsInactive = ISNULL(@IsInactive, IsInactive), Scope = ISNULL(@Scope, Scope),
			StationFK = ISNULL(@StationFK, StationFK),
			IsOnNationalAdvisoryCommittee = ISNULL(@IsOnNationalAdvisoryCommittee, IsOnNationalAdvisoryCommittee),
			IsNACExecutiveMember = ISNULL(@IsNACExecutiveMember, IsNACExecutiveMember),
			NACMembershipStatusFK = ISNULL(@NACMembershipStatusFK, NACMembershipStatusFK),
			AnnualJointReviewMonth = ISNULL(@AnnualJointReviewMonth, AnnualJointReviewMonth), Ver = ISNULL(@Ver, Ver)
		WHERE Id = @Id
	RETURN 0
END
GO

CREATE PROCEDURE spD_VtkVolunteerOrganizations
	@Id int, @StationFK int, @NACMembershipStatusFK int, @Ver int
AS
BEGIN
	DELETE FROM VtkVolunteerOrganizations WHERE Id = @Id
	RETURN 0
END
GO

-- Duplicates of another organization: @Scope 'N' looks among the national ones, 'L' among the station's local ones.
CREATE PROCEDURE VtkOrganizationExistsQuery
	@OrganizationName nvarchar(35), @Code nvarchar(3), @Abbreviation nvarchar(6), @Scope nvarchar(1), @StationFK int,
	@OrganizationId int, @IsOrganizationNameExisting bit OUTPUT, @IsCodeExisting bit OUTPUT, @IsAbbreviationExisting bit OUTPUT
AS
BEGIN
	SET @IsOrganizationNameExisting = 0
	SET @IsCodeExisting = 0
	SET @IsAbbreviationExisting = 0
	IF (SELECT COUNT(*) FROM VtkVolunteerOrganizations WHERE Id <> @OrganizationId AND Scope = @Scope
		AND (@Scope = 'N' OR StationFK = @StationFK) AND OrganizationName = @OrganizationName) > 0
		SET @IsOrganizationNameExisting = 1
	IF (SELECT COUNT(*) FROM VtkVolunteerOrganizations WHERE Id <> @OrganizationId AND Scope = @Scope
		AND (@Scope = 'N' OR StationFK = @StationFK) AND Code = @Code) > 0
		SET @IsCodeExisting = 1
	IF ISNULL(@Abbreviation, '') <> '' AND (SELECT COUNT(*) FROM VtkVolunteerOrganizations WHERE Id <> @OrganizationId
		AND Scope = @Scope AND (@Scope = 'N' OR StationFK = @StationFK) AND Abbreviation = @Abbreviation) > 0
		SET @IsAbbreviationExisting = 1
	RETURN 0
END
GO

-- The organizations a site may use: the national ones and its own local ones.
CREATE PROCEDURE VtkAllOrganizationsForSiteQuery
	@StationId int
AS
BEGIN
	SELECT Id ID, OrganizationName Name, Code Code, OrganizationName + ' (' + Code + ')' AS DisplayName, Abbreviation Abbreviation,
		IsInactive IsInactive, Scope Scope, StationFK StationId
	FROM VtkVolunteerOrganizations WHERE Scope = 'N' OR StationFK = @StationId
	ORDER BY OrganizationName
END
GO

-- VtkBenefitingServices
CREATE PROCEDURE spI_VtkBenefitingServices
	@Id int OUTPUT, @Code nvarchar(4), @ServiceName nvarchar(35), @Subdivision nvarchar(30), @Abbreviation nvarchar(7),
	@Scope nvarchar(1), @StationFK int, @Ver int
AS
BEGIN
	INSERT INTO VtkBenefitingServices (Code, ServiceName, Subdivision, Abbreviation, Scope, StationFK, Ver)
	VALUES (@Code, @ServiceName, ISNULL(@Subdivision, ''), @Abbreviation, @Scope, @StationFK, ISNULL(@Ver, 1))
	SET @Id = SCOPE_IDENTITY()
	RETURN 0
END
GO

CREATE PROCEDURE spU_VtkBenefitingServices
	@Id int, @Code nvarchar(4), @ServiceName nvarchar(35), @Subdivision nvarchar(30), @Abbreviation nvarchar(7),
	@Scope nvarchar(1), @StationFK int, @Ver int, @ConsiderNull bit
AS
BEGIN
	IF @ConsiderNull = 1
		UPDATE VtkBenefitingServices SET Code = @Code, ServiceName = @ServiceName, Subdivision = ISNULL(@Subdivision, ''),
			Abbreviation = @Abbreviation, Scope = @Scope, StationFK = @StationFK, Ver = ISNULL(@Ver, Ver)
		WHERE Id = @Id
	ELSE
		UPDATE VtkBenefitingServices SET Code = ISNULL(@Code, Code), ServiceName = ISNULL(@ServiceName, ServiceName),
			Subdivision = ISNULL(@Subdivision, Subdivision), Abbreviation = ISNULL(@Abbreviation, Abbreviation),
			Scope = ISNULL(@Scope, Scope), StationFK = ISNULL(@StationFK, StationFK), Ver = ISNULL(@Ver, Ver)
		WHERE Id = @Id
	RETURN 0
END
GO

CREATE PROCEDURE spD_VtkBenefitingServices
	@Id int, @StationFK int, @Ver int
AS
BEGIN
	DELETE FROM VtkBenefitingServices WHERE Id = @Id
	RETURN 0
END
GO

-- Duplicates of another service: @Scope 'N' looks among the national ones, 'L' among the station's local ones.
CREATE PROCEDURE VtkServiceExistsQuery
	@ServiceId int, @ServiceName nvarchar(35), @Subdivision nvarchar(30), @Code nvarchar(4), @Abbreviation nvarchar(7),
	@Scope nvarchar(1), @StationFK int, @IsFullNameExisting bit OUTPUT, @IsCodeExisting bit OUTPUT, @IsAbbreviationExisting bit OUTPUT
AS
BEGIN
	SET @IsFullNameExisting = 0
	SET @IsCodeExisting = 0
	SET @IsAbbreviationExisting = 0
	IF (SELECT COUNT(*) FROM VtkBenefitingServices WHERE Id <> @ServiceId AND Scope = @Scope
		AND (@Scope = 'N' OR StationFK = @StationFK) AND ServiceName = @ServiceName AND Subdivision = ISNULL(@Subdivision, '')) > 0
		SET @IsFullNameExisting = 1
	IF (SELECT COUNT(*) FROM VtkBenefitingServices WHERE Id <> @ServiceId AND Scope = @Scope
		AND (@Scope = 'N' OR StationFK = @StationFK) AND Code = @Code) > 0
		SET @IsCodeExisting = 1
	IF ISNULL(@Abbreviation, '') <> '' AND (SELECT COUNT(*) FROM VtkBenefitingServices WHERE Id <> @ServiceId
		AND Scope = @Scope AND (@Scope = 'N' OR StationFK = @StationFK) AND Abbreviation = @Abbreviation) > 0
		SET @IsAbbreviationExisting = 1
	RETURN 0
END
GO

-- Games service codes (6xx), optionally narrowed by a pattern on the abbreviation ('%': all of them).
CREATE PROCEDURE spS_GamesServiceCodes
	@GameTypeCode nvarchar(5) = '%'
AS
BEGIN
	SELECT Id ID, ServiceName ServiceName, Code Code, ServiceName + ' (' + Code + ')' AS DisplayName, Abbreviation Abbreviation,
		Subdivision Subdivision, Scope Scope, StationFK StationId
	FROM VtkBenefitingServices WHERE Code LIKE '6%' AND ISNULL(Abbreviation, '') LIKE ISNULL(@GameTypeCode, '%')
	ORDER BY Code
END
GO

-- VtkVolunteerScheduleWorkdays
CREATE PROCEDURE spI_VtkVolunteerScheduleWorkdays
	@Id int OUTPUT, @Code varchar(1), @Days varchar(40), @AppearsAs varchar(8), @Ver int
AS
BEGIN
	INSERT INTO VtkVolunteerScheduleWorkdays (Code, Days, AppearsAs, Ver) VALUES (@Code, @Days, @AppearsAs, ISNULL(@Ver, 1))
	SET @Id = SCOPE_IDENTITY()
	RETURN 0
END
GO

CREATE PROCEDURE spU_VtkVolunteerScheduleWorkdays
	@Id int, @Code varchar(1), @Days varchar(40), @AppearsAs varchar(8), @Ver int, @ConsiderNull bit
AS
BEGIN
	IF @ConsiderNull = 1
		UPDATE VtkVolunteerScheduleWorkdays SET Code = @Code, Days = @Days, AppearsAs = @AppearsAs, Ver = ISNULL(@Ver, Ver)
		WHERE Id = @Id
	ELSE
		UPDATE VtkVolunteerScheduleWorkdays SET Code = ISNULL(@Code, Code), Days = ISNULL(@Days, Days),
			AppearsAs = ISNULL(@AppearsAs, AppearsAs), Ver = ISNULL(@Ver, Ver)
		WHERE Id = @Id
	RETURN 0
END
GO

CREATE PROCEDURE spD_VtkVolunteerScheduleWorkdays
	@Id int, @Ver int
AS
BEGIN
	DELETE FROM VtkVolunteerScheduleWorkdays WHERE Id = @Id
	RETURN 0
END
GO

-- Returns how many schedule workdays have the code.
CREATE PROCEDURE spS_ScheduleWorkdayExists
	@Code varchar(1)
AS
BEGIN
	RETURN (SELECT COUNT(*) FROM VtkVolunteerScheduleWorkdays WHERE Code = @Code)
END
GO

-- VtkAffiliatedOrganizations
CREATE PROCEDURE spI_VtkAffiliatedOrganizations
	@Id int OUTPUT, @StationFK int, @OrganizationFK int, @Ver int
AS
BEGIN
	INSERT INTO VtkAffiliatedOrganizations (StationFK, OrganizationFK, Ver) VALUES (@StationFK, @OrganizationFK, ISNULL(@Ver, 1))
	SET @Id = SCOPE_IDENTITY()
	RETURN 0
END
GO

CREATE PROCEDURE spU_VtkAffiliatedOrganizations
	@Id int, @StationFK int, @OrganizationFK int, @Ver int, @ConsiderNull bit
AS
BEGIN
	IF @ConsiderNull = 1
		UPDATE VtkAffiliatedOrganizations SET StationFK = @StationFK, OrganizationFK = @OrganizationFK, Ver = ISNULL(@Ver, Ver)
		WHERE Id = @Id
	ELSE
		UPDATE VtkAffiliatedOrganizations SET StationFK = ISNULL(@StationFK, StationFK), OrganizationFK = ISNULL(@OrganizationFK, OrganizationFK),
			Ver = ISNULL(@Ver, Ver)
		WHERE Id = @Id
	RETURN 0
END
GO

CREATE PROCEDURE spD_VtkAffiliatedOrganizations
	@Id int, @StationFK int, @OrganizationFK int, @Ver int
AS
BEGIN
	DELETE FROM VtkAffiliatedOrganizations WHERE Id = @Id
	RETURN 0
END
GO

-- VtkVolunteerAwards
CREATE PROCEDURE spI_VtkVolunteerAwards
	@Id int OUTPUT, @AwardName varchar(45), @AwardCode varchar(2), @RequiredHours int, @AwardType varchar(1), @Ver int, @AwardHours int
AS
BEGIN
	INSERT INTO VtkVolunteerAwards (AwardName, AwardCode, RequiredHours, AwardHours, AwardType, Ver)
	VALUES (@AwardName, @AwardCode, @RequiredHours, @AwardHours, @AwardType, ISNULL(@Ver, 1))
	SET @Id = SCOPE_IDENTITY()
	RETURN 0
END
GO

CREATE PROCEDURE spU_VtkVolunteerAwards
	@Id int, @AwardName varchar(45), @AwardCode varchar(2), @RequiredHours int, @AwardType varchar(1), @Ver int,
	@ConsiderNull bit, @AwardHours int
AS
BEGIN
	IF @ConsiderNull = 1
		UPDATE VtkVolunteerAwards SET AwardName = @AwardName, AwardCode = @AwardCode, RequiredHours = @RequiredHours,
			AwardHours = @AwardHours, AwardType = @AwardType, Ver = ISNULL(@Ver, Ver)
		WHERE Id = @Id
	ELSE
		UPDATE VtkVolunteerAwards SET AwardName = ISNULL(@AwardName, AwardName), AwardCode = ISNULL(@AwardCode, AwardCode),
			RequiredHours = ISNULL(@RequiredHours, RequiredHours), AwardHours = ISNULL(@AwardHours, AwardHours),
			AwardType = ISNULL(@AwardType, AwardType), Ver = ISNULL(@Ver, Ver)
		WHERE Id = @Id
	RETURN 0
END
GO

CREATE PROCEDURE spD_VtkVolunteerAwards
	@Id int, @Ver int
AS
BEGIN
	DELETE FROM VtkVolunteerAwards WHERE Id = @Id
	RETURN 0
END
GO

CREATE PROCEDURE VtkAwardExistsQuery
	@AwardName nvarchar(45), @AwardCode nvarchar(2), @AwardId int, @IsAwardNameExisting bit OUTPUT, @IsAwardCodeExisting bit OUTPUT
AS
BEGIN
	SET @IsAwardNameExisting = 0
	SET @IsAwardCodeExisting = 0
	IF (SELECT COUNT(*) FROM VtkVolunteerAwards WHERE Id <> @AwardId AND AwardName = @AwardName) > 0
		SET @IsAwardNameExisting = 1
	IF (SELECT COUNT(*) FROM VtkVolunteerAwards WHERE Id <> @AwardId AND AwardCode = @AwardCode) > 0
		SET @IsAwardCodeExisting = 1
	RETURN 0
END
GO

-- Awards a station's volunteers have earned since their last award: one row per volunteer and award whose required hours
-- lie above the hours of the last award and within the hours served. @AdultYouthBoth 'A' or 'Y' narrows the award type
-- (NULL or 'B': both); terminated volunteers (terminated on or before @EndDate) only with @IncludeTerminated = 1.
CREATE PROCEDURE spQ_VtkPotentialAwardsListingEdit
	@StationId int, @AdultYouthBoth nvarchar(1), @IncludeTerminated int, @EndDate datetime
AS
BEGIN
	SELECT SP.Id StationProfileId, SP.VolunteerFK VolunteerId, V.FullNameForReports VolunteerName, SP.TotalHoursServed TotalHoursServed,
		SP.HoursLastAward HoursLastAward, SP.DateLastAward DateLastAward, A.Id AwardId, A.AwardName AwardName, A.AwardCode AwardCode,
		A.RequiredHours RequiredHours, A.AwardHours AwardHours, A.AwardType AwardType
	FROM VtkVolunteerStationProfiles SP
		INNER JOIN VtkVolunteers V ON SP.VolunteerFK = V.Id
		INNER JOIN VtkVolunteerAwards A ON A.RequiredHours > ISNULL(SP.HoursLastAward, 0) AND A.RequiredHours <= ISNULL(SP.TotalHoursServed, 0)
	WHERE SP.StationFK = @StationId
		AND (@AdultYouthBoth IS NULL OR @AdultYouthBoth = 'B' OR A.AwardType = @AdultYouthBoth)
		AND (@IncludeTerminated = 1 OR SP.TerminationDate IS NULL OR SP.TerminationDate > @EndDate)
	ORDER BY V.FullNameForReports, A.RequiredHours
END
GO

-- ==== services directory ====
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

-- ==== donations ====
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
	@GeneralPostFund nvarchar(50) = NULL
AS
	INSERT INTO VtkDonGenPostFund (InstitutionFK, GeneralPostFund) VALUES (@InstitutionFK, @GeneralPostFund)
	SET @ID = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkDonGenPostFund
	@ID int,
	@InstitutionFK int = NULL,
	@GeneralPostFund varchar(50) = NULL,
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

-- ==== games ====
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
	@SizeName varchar(15),
	@Ver int
AS
	INSERT INTO VtkShirtSizes (SizeName, Ver)
	VALUES (@SizeName, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkShirtSizes
	@Id int,
	@SizeName varchar(15),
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

-- ==== volunteers, contact information, next of kin, station profiles, parking stickers ====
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
	Age AS (DATEDIFF(year, DateOfBirth, GETDATE())),
	LowercaseNameForDisplay AS (LOWER(ISNULL(LastName, '') + ', ' + ISNULL(FirstName, ''))),
	UppercaseNameForDisplay AS (UPPER(ISNULL(LastName, '') + ', ' + ISNULL(FirstName, ''))),
	IdentifyingCode AS (UPPER(LEFT(ISNULL(LastName, ''), 1)) + RIGHT(ISNULL(SocialSecurityNumber, ''), 4)),
	FullNameForReports AS (ISNULL(LastName, '') + ', ' + ISNULL(FirstName, '') + ISNULL(' ' + MiddleName, '') + ISNULL(' ' + NameSuffix, ''))
)
GO

CREATE PROCEDURE spI_VtkVolunteers
	@Id int OUTPUT,
	@LastName varchar(30),
	@FirstName varchar(30),
	@MiddleName varchar(20),
	@NameSuffix varchar(10),
	@SocialSecurityNumber varchar(9),
	@Sex varchar(1),
	@DateOfBirth datetime,
	@DateOfBirthImprecision varchar(1),
	@Remarks varchar(1000),
	@IsVAEmployee int,
	@IsPseudoSSN bit,
	@NickName varchar(20),
	@PreferredLanguageForLoginFK int,
	@Ver int,
	@D0 int
AS
	INSERT INTO VtkVolunteers (LastName, FirstName, MiddleName, NameSuffix, SocialSecurityNumber, Sex, DateOfBirth, DateOfBirthImprecision,
		Remarks, IsVAEmployee, IsPseudoSSN, NickName, PreferredLanguageForLoginFK, Ver, D0)
	VALUES (@LastName, @FirstName, @MiddleName, @NameSuffix, @SocialSecurityNumber, @Sex, @DateOfBirth, @DateOfBirthImprecision,
		@Remarks, @IsVAEmployee, @IsPseudoSSN, @NickName, @PreferredLanguageForLoginFK, @Ver, @D0)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkVolunteers
	@Id int,
	@LastName varchar(30),
	@FirstName varchar(30),
	@MiddleName varchar(20),
	@NameSuffix varchar(10),
	@SocialSecurityNumber varchar(9),
	@Sex varchar(1),
	@DateOfBirth datetime,
	@DateOfBirthImprecision varchar(1),
	@Remarks varchar(1000),
	@IsVAEmployee int,
	@IsPseudoSSN bit,
	@NickName varchar(20),
	@PreferredLanguageForLoginFK int,
	@Ver int,
	@D0 int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkVolunteers SET
		LastName = CASE WHEN @ConsiderNull = 1 THEN @LastName ELSE ISNULL(@LastName, LastName) END,
		FirstName = CASE WHEN @ConsiderNull = 1 THEN @FirstName ELSE ISNULL(@FirstName, FirstName) END,
		MiddleName = CASE WHEN @ConsiderNull = 1 THEN @MiddleName ELSE ISNULL(@MiddleName, MiddleName) END,
		NameSuffix = CASE WHEN @ConsiderNull = 1 THEN @NameSuffix ELSE ISNULL(@NameSuffix, NameSuffix) END,
		SocialSecurityNumber = CASE WHEN @ConsiderNull = 1 THEN @SocialSecurityNumber ELSE ISNULL(@SocialSecurityNumber, SocialSecurityNumber) END,
		Sex = CASE WHEN @ConsiderNull = 1 THEN @Sex ELSE ISNULL(@Sex, Sex) END,
		DateOfBirth = CASE WHEN @ConsiderNull = 1 THEN @DateOfBirth ELSE ISNULL(@DateOfBirth, DateOfBirth) END,
		DateOfBirthImprecision = CASE WHEN @ConsiderNull = 1 THEN @DateOfBirthImprecision ELSE ISNULL(@DateOfBirthImprecision, DateOfBirthImprecision) END,
		Remarks = CASE WHEN @ConsiderNull = 1 THEN @Remarks ELSE ISNULL(@Remarks, Remarks) END,
		IsVAEmployee = CASE WHEN @ConsiderNull = 1 THEN @IsVAEmployee ELSE ISNULL(@IsVAEmployee, IsVAEmployee) END,
		IsPseudoSSN = CASE WHEN @ConsiderNull = 1 THEN @IsPseudoSSN ELSE ISNULL(@IsPseudoSSN, IsPseudoSSN) END,
		NickName = CASE WHEN @ConsiderNull = 1 THEN @NickName ELSE ISNULL(@NickName, NickName) END,
		PreferredLanguageForLoginFK = CASE WHEN @ConsiderNull = 1 THEN @PreferredLanguageForLoginFK ELSE ISNULL(@PreferredLanguageForLoginFK, PreferredLanguageForLoginFK) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END,
		D0 = CASE WHEN @ConsiderNull = 1 THEN @D0 ELSE ISNULL(@D0, D0) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkVolunteers
	@Id int,
	@PreferredLanguageForLoginFK int,
	@Ver int
AS
	DELETE FROM VtkVolunteers WHERE Id = @Id
GO

-- @IsSSNExisting 1 when another volunteer (Id other than @VolId) has @SSN.
CREATE PROCEDURE VtkSSNExistsQuery
	@SSN varchar(9),
	@VolId int,
	@IsSSNExisting int OUTPUT
AS
	SET @IsSSNExisting = 0
	IF (SELECT COUNT(*) FROM VtkVolunteers WHERE SocialSecurityNumber = @SSN AND Id <> ISNULL(@VolId, 0)) > 0
		SET @IsSSNExisting = 1
GO

CREATE TABLE VtkVolunteerContactInformation (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	VolunteerFK int NOT NULL,
	StreetAddress1 varchar(35) NULL,
	StreetAddress2 varchar(35) NULL,
	City varchar(30) NULL,
	StateFK int NULL,
	ZipCode varchar(10) NULL,
	Telephone varchar(30) NULL,
	AlternateTelephone varchar(30) NULL,
	AlternateTelephone2 varchar(30) NULL,
	EMailAddress varchar(50) NULL,
	Ver int NULL
)
GO

CREATE PROCEDURE spI_VtkVolunteerContactInformation
	@Id int OUTPUT,
	@VolunteerFK int,
	@StreetAddress1 varchar(35),
	@StreetAddress2 varchar(35),
	@City varchar(30),
	@StateFK int,
	@ZipCode varchar(10),
	@Telephone varchar(30),
	@AlternateTelephone varchar(30),
	@AlternateTelephone2 varchar(30),
	@EMailAddress varchar(50),
	@Ver int
AS
	INSERT INTO VtkVolunteerContactInformation (VolunteerFK, StreetAddress1, StreetAddress2, City, StateFK, ZipCode, Telephone,
		AlternateTelephone, AlternateTelephone2, EMailAddress, Ver)
	VALUES (@VolunteerFK, @StreetAddress1, @StreetAddress2, @City, @StateFK, @ZipCode, @Telephone,
		@AlternateTelephone, @AlternateTelephone2, @EMailAddress, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkVolunteerContactInformation
	@Id int,
	@VolunteerFK int,
	@StreetAddress1 varchar(35),
	@StreetAddress2 varchar(35),
	@City varchar(30),
	@StateFK int,
	@ZipCode varchar(10),
	@Telephone varchar(30),
	@AlternateTelephone varchar(30),
	@AlternateTelephone2 varchar(30),
	@EMailAddress varchar(50),
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkVolunteerContactInformation SET
		VolunteerFK = CASE WHEN @ConsiderNull = 1 THEN @VolunteerFK ELSE ISNULL(@VolunteerFK, VolunteerFK) END,
		StreetAddress1 = CASE WHEN @ConsiderNull = 1 THEN @StreetAddress1 ELSE ISNULL(@StreetAddress1, StreetAddress1) END,
		StreetAddress2 = CASE WHEN @ConsiderNull = 1 THEN @StreetAddress2 ELSE ISNULL(@StreetAddress2, StreetAddress2) END,
		City = CASE WHEN @ConsiderNull = 1 THEN @City ELSE ISNULL(@City, City) END,
		StateFK = CASE WHEN @ConsiderNull = 1 THEN @StateFK ELSE ISNULL(@StateFK, StateFK) END,
		ZipCode = CASE WHEN @ConsiderNull = 1 THEN @ZipCode ELSE ISNULL(@ZipCode, ZipCode) END,
		Telephone = CASE WHEN @ConsiderNull = 1 THEN @Telephone ELSE ISNULL(@Telephone, Telephone) END,
		AlternateTelephone = CASE WHEN @ConsiderNull = 1 THEN @AlternateTelephone ELSE ISNULL(@AlternateTelephone, AlternateTelephone) END,
		AlternateTelephone2 = CASE WHEN @ConsiderNull = 1 THEN @AlternateTelephone2 ELSE ISNULL(@AlternateTelephone2, AlternateTelephone2) END,
		EMailAddress = CASE WHEN @ConsiderNull = 1 THEN @EMailAddress ELSE ISNULL(@EMailAddress, EMailAddress) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkVolunteerContactInformation
	@Id int,
	@VolunteerFK int,
	@StateFK int,
	@Ver int
AS
	DELETE FROM VtkVolunteerContactInformation WHERE Id = @Id
GO

CREATE TABLE VtkNextOfKin (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	VolunteerFK int NOT NULL,
	KinsName nvarchar(30) NULL,
	Relationship nvarchar(15) NULL,
	Telephone nvarchar(30) NULL,
	AlternateTelephone nvarchar(30) NULL,
	Ver int NULL
)
GO

CREATE PROCEDURE spI_VtkNextOfKin
	@Id int OUTPUT,
	@VolunteerFK int,
	@KinsName nvarchar(30),
	@Relationship nvarchar(15),
	@Telephone nvarchar(30),
	@AlternateTelephone nvarchar(30),
	@Ver int
AS
	INSERT INTO VtkNextOfKin (VolunteerFK, KinsName, Relationship, Telephone, AlternateTelephone, Ver)
	VALUES (@VolunteerFK, @KinsName, @Relationship, @Telephone, @AlternateTelephone, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkNextOfKin
	@Id int,
	@VolunteerFK int,
	@KinsName nvarchar(30),
	@Relationship nvarchar(15),
	@Telephone nvarchar(30),
	@AlternateTelephone nvarchar(30),
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkNextOfKin SET
		VolunteerFK = CASE WHEN @ConsiderNull = 1 THEN @VolunteerFK ELSE ISNULL(@VolunteerFK, VolunteerFK) END,
		KinsName = CASE WHEN @ConsiderNull = 1 THEN @KinsName ELSE ISNULL(@KinsName, KinsName) END,
		Relationship = CASE WHEN @ConsiderNull = 1 THEN @Relationship ELSE ISNULL(@Relationship, Relationship) END,
		Telephone = CASE WHEN @ConsiderNull = 1 THEN @Telephone ELSE ISNULL(@Telephone, Telephone) END,
		AlternateTelephone = CASE WHEN @ConsiderNull = 1 THEN @AlternateTelephone ELSE ISNULL(@AlternateTelephone, AlternateTelephone) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkNextOfKin
	@Id int,
	@VolunteerFK int,
	@Ver int
AS
	DELETE FROM VtkNextOfKin WHERE Id = @Id
GO

-- Hours served start at 0 (a new profile has served none; DeleteCheck refuses a delete while either is not 0).
CREATE TABLE VtkVolunteerStationProfiles (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	StationFK int NOT NULL,
	VolunteerFK int NOT NULL,
	VolunteerContactInfoFK int NULL,
	NextOfKinFK int NULL,
	EntryDate datetime NULL,
	YearsAtStation int NULL,
	PriorYearsHoursServed int NULL DEFAULT 0,
	CurrentYearHoursServed int NULL DEFAULT 0,
	TotalHoursServed AS (ISNULL(PriorYearsHoursServed, 0) + ISNULL(CurrentYearHoursServed, 0)),
	HoursLastAward int NULL,
	DateLastAward datetime NULL,
	AwardCodesFK int NULL,
	TerminationDate datetime NULL,
	IsTerminatedWithCause bit NULL,
	Remarks varchar(800) NULL,
	MethodOfTransportation varchar(1) NULL,
	EligibleForMeals int NULL,
	Ver int NULL
)
GO

CREATE PROCEDURE spI_VtkVolunteerStationProfiles
	@Id int OUTPUT,
	@StationFK int,
	@VolunteerFK int,
	@VolunteerContactInfoFK int,
	@NextOfKinFK int,
	@EntryDate datetime,
	@YearsAtStation int,
	@PriorYearsHoursServed int,
	@CurrentYearHoursServed int,
	@HoursLastAward int,
	@DateLastAward datetime,
	@AwardCodesFK int,
	@TerminationDate datetime,
	@IsTerminatedWithCause bit,
	@Remarks varchar(800),
	@MethodOfTransportation varchar(1),
	@EligibleForMeals int,
	@Ver int
AS
	INSERT INTO VtkVolunteerStationProfiles (StationFK, VolunteerFK, VolunteerContactInfoFK, NextOfKinFK, EntryDate, YearsAtStation,
		PriorYearsHoursServed, CurrentYearHoursServed, HoursLastAward, DateLastAward, AwardCodesFK, TerminationDate,
		IsTerminatedWithCause, Remarks, MethodOfTransportation, EligibleForMeals, Ver)
	VALUES (@StationFK, @VolunteerFK, @VolunteerContactInfoFK, @NextOfKinFK, @EntryDate, @YearsAtStation,
		ISNULL(@PriorYearsHoursServed, 0), ISNULL(@CurrentYearHoursServed, 0), @HoursLastAward, @DateLastAward, @AwardCodesFK, @TerminationDate,
		@IsTerminatedWithCause, @Remarks, @MethodOfTransportation, @EligibleForMeals, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkVolunteerStationProfiles
	@Id int,
	@StationFK int,
	@VolunteerFK int,
	@VolunteerContactInfoFK int,
	@NextOfKinFK int,
	@EntryDate datetime,
	@YearsAtStation int,
	@PriorYearsHoursServed int,
	@CurrentYearHoursServed int,
	@HoursLastAward int,
	@DateLastAward datetime,
	@AwardCodesFK int,
	@TerminationDate datetime,
	@IsTerminatedWithCause tinyint,
	@Remarks varchar(800),
	@MethodOfTransportation varchar(1),
	@EligibleForMeals int,
	@Ver int,
	@ConsiderNull tinyint = 1
AS
	UPDATE VtkVolunteerStationProfiles SET
		StationFK = CASE WHEN @ConsiderNull = 1 THEN @StationFK ELSE ISNULL(@StationFK, StationFK) END,
		VolunteerFK = CASE WHEN @ConsiderNull = 1 THEN @VolunteerFK ELSE ISNULL(@VolunteerFK, VolunteerFK) END,
		VolunteerContactInfoFK = CASE WHEN @ConsiderNull = 1 THEN @VolunteerContactInfoFK ELSE ISNULL(@VolunteerContactInfoFK, VolunteerContactInfoFK) END,
		NextOfKinFK = CASE WHEN @ConsiderNull = 1 THEN @NextOfKinFK ELSE ISNULL(@NextOfKinFK, NextOfKinFK) END,
		EntryDate = CASE WHEN @ConsiderNull = 1 THEN @EntryDate ELSE ISNULL(@EntryDate, EntryDate) END,
		YearsAtStation = CASE WHEN @ConsiderNull = 1 THEN @YearsAtStation ELSE ISNULL(@YearsAtStation, YearsAtStation) END,
		PriorYearsHoursServed = CASE WHEN @ConsiderNull = 1 THEN @PriorYearsHoursServed ELSE ISNULL(@PriorYearsHoursServed, PriorYearsHoursServed) END,
		CurrentYearHoursServed = CASE WHEN @ConsiderNull = 1 THEN @CurrentYearHoursServed ELSE ISNULL(@CurrentYearHoursServed, CurrentYearHoursServed) END,
		HoursLastAward = CASE WHEN @ConsiderNull = 1 THEN @HoursLastAward ELSE ISNULL(@HoursLastAward, HoursLastAward) END,
		DateLastAward = CASE WHEN @ConsiderNull = 1 THEN @DateLastAward ELSE ISNULL(@DateLastAward, DateLastAward) END,
		AwardCodesFK = CASE WHEN @ConsiderNull = 1 THEN @AwardCodesFK ELSE ISNULL(@AwardCodesFK, AwardCodesFK) END,
		TerminationDate = CASE WHEN @ConsiderNull = 1 THEN @TerminationDate ELSE ISNULL(@TerminationDate, TerminationDate) END,
		IsTerminatedWithCause = CASE WHEN @ConsiderNull = 1 THEN @IsTerminatedWithCause ELSE ISNULL(@IsTerminatedWithCause, IsTerminatedWithCause) END,
		Remarks = CASE WHEN @ConsiderNull = 1 THEN @Remarks ELSE ISNULL(@Remarks, Remarks) END,
		MethodOfTransportation = CASE WHEN @ConsiderNull = 1 THEN @MethodOfTransportation ELSE ISNULL(@MethodOfTransportation, MethodOfTransportation) END,
		EligibleForMeals = CASE WHEN @ConsiderNull = 1 THEN @EligibleForMeals ELSE ISNULL(@EligibleForMeals, EligibleForMeals) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkVolunteerStationProfiles
	@Id int,
	@StationFK int,
	@VolunteerFK int,
	@VolunteerContactInfoFK int,
	@NextOfKinFK int,
	@AwardCodesFK int,
	@Ver int
AS
	DELETE FROM VtkVolunteerStationProfiles WHERE Id = @Id
GO

-- Awards given: the four lists joined are "StationProfileId:AwardId" pairs separated by commas (e.g. "12:3,15:4").
-- Each listed profile gets the award as its last award: its code, its required hours and today's date.
CREATE PROCEDURE spU_VtkStationProfilesAwards
	@AwardList1 varchar(8000),
	@AwardList2 varchar(8000),
	@AwardList3 varchar(8000),
	@AwardList4 varchar(8000)
AS
	DECLARE @List varchar(max)
	SET @List = ',' + ISNULL(@AwardList1, '') + ISNULL(@AwardList2, '') + ISNULL(@AwardList3, '') + ISNULL(@AwardList4, '') + ','
	UPDATE VtkVolunteerStationProfiles SET
		AwardCodesFK = (SELECT MAX(A.Id) FROM VtkVolunteerAwards A
			WHERE CHARINDEX(',' + CONVERT(varchar(10), VtkVolunteerStationProfiles.Id) + ':' + CONVERT(varchar(10), A.Id) + ',', @List) > 0),
		HoursLastAward = (SELECT MAX(A.RequiredHours) FROM VtkVolunteerAwards A
			WHERE CHARINDEX(',' + CONVERT(varchar(10), VtkVolunteerStationProfiles.Id) + ':' + CONVERT(varchar(10), A.Id) + ',', @List) > 0),
		DateLastAward = GETDATE()
	WHERE CHARINDEX(',' + CONVERT(varchar(10), Id) + ':', @List) > 0
GO

-- Adds a volunteer with its contact information and its station profile in one go; returns 0 and their ids,
-- or 1 and @ERROR_MESSAGE.
CREATE PROCEDURE sptx_AddVolunteer
	@Id int OUTPUT,
	@LastName varchar(30),
	@FirstName varchar(30),
	@MiddleName varchar(20),
	@NickName varchar(20),
	@SocialSecurityNumber varchar(9),
	@Sex varchar(1),
	@DateOfBirth datetime,
	@IsVAEmployee bit,
	@IsPseudoSSN bit,
	@PreferredLanguageForLoginFK int,
	@Ver int,
	@ContactInformationId int OUTPUT,
	@StreetAddress1 varchar(35),
	@StreetAddress2 varchar(35),
	@City varchar(30),
	@StateFK int,
	@ZipCode varchar(10),
	@Telephone varchar(30),
	@AlternateTelephone varchar(30),
	@AlternateTelephone2 varchar(30),
	@EMailAddress varchar(50),
	@ContactInformationVer int,
	@VolunteerStationProfileId int OUTPUT,
	@StationFK int,
	@EntryDate datetime,
	@EligibleForMeals int,
	@StationProfileVer int,
	@ERROR_MESSAGE varchar(50) OUTPUT
AS
BEGIN
	SET @ERROR_MESSAGE = ''
	IF (SELECT COUNT(*) FROM VtkVolunteers WHERE SocialSecurityNumber = @SocialSecurityNumber) > 0
	BEGIN
		SET @ERROR_MESSAGE = 'A Volunteer already exists with this SSN.'
		RETURN 1
	END
	BEGIN TRAN
	INSERT INTO VtkVolunteers (LastName, FirstName, MiddleName, NickName, SocialSecurityNumber, Sex, DateOfBirth, IsVAEmployee,
		IsPseudoSSN, PreferredLanguageForLoginFK, Ver)
	VALUES (@LastName, @FirstName, @MiddleName, @NickName, @SocialSecurityNumber, @Sex, @DateOfBirth, @IsVAEmployee,
		@IsPseudoSSN, @PreferredLanguageForLoginFK, @Ver)
	SET @Id = SCOPE_IDENTITY()
	INSERT INTO VtkVolunteerContactInformation (VolunteerFK, StreetAddress1, StreetAddress2, City, StateFK, ZipCode, Telephone,
		AlternateTelephone, AlternateTelephone2, EMailAddress, Ver)
	VALUES (@Id, @StreetAddress1, @StreetAddress2, @City, @StateFK, @ZipCode, @Telephone,
		@AlternateTelephone, @AlternateTelephone2, @EMailAddress, @ContactInformationVer)
	SET @ContactInformationId = SCOPE_IDENTITY()
	INSERT INTO VtkVolunteerStationProfiles (StationFK, VolunteerFK, VolunteerContactInfoFK, EntryDate, PriorYearsHoursServed,
		CurrentYearHoursServed, EligibleForMeals, Ver)
	VALUES (@StationFK, @Id, @ContactInformationId, @EntryDate, 0, 0, @EligibleForMeals, @StationProfileVer)
	SET @VolunteerStationProfileId = SCOPE_IDENTITY()
	COMMIT TRAN
	RETURN 0
END
GO

-- Meals a volunteer may have at a station (Column1, int) and the volunteer's name (Column2).
CREATE PROCEDURE VtkVolunteerMealQuery
	@InstitutionId int,
	@VolunteerId int
AS
	SELECT ISNULL(SP.EligibleForMeals, 0) MealsOffered, V.FullNameForReports VolunteerName
	FROM VtkVolunteerStationProfiles SP
		INNER JOIN VtkVolunteers V ON V.Id = SP.VolunteerFK
	WHERE SP.StationFK = @InstitutionId AND SP.VolunteerFK = @VolunteerId
GO

-- Merges volunteer @DeprecatedVolunteer into @SelectedVolunteer: its rows are handed over, then it is removed.
CREATE PROCEDURE ResetVolunteerFK
	@SelectedVolunteer int,
	@DeprecatedVolunteer int
AS
BEGIN
	UPDATE VtkVolunteerContactInformation SET VolunteerFK = @SelectedVolunteer WHERE VolunteerFK = @DeprecatedVolunteer
	UPDATE VtkNextOfKin SET VolunteerFK = @SelectedVolunteer WHERE VolunteerFK = @DeprecatedVolunteer
	UPDATE VtkVolunteerStationProfiles SET VolunteerFK = @SelectedVolunteer WHERE VolunteerFK = @DeprecatedVolunteer
	UPDATE VtkVolunteerHours SET VolunteerFK = @SelectedVolunteer WHERE VolunteerFK = @DeprecatedVolunteer
	UPDATE VtkVolunteerAdjustments SET VolunteerFK = @SelectedVolunteer WHERE VolunteerFK = @DeprecatedVolunteer
	UPDATE VtkVolunteerHoursMonthlies SET VolunteerFK = @SelectedVolunteer WHERE VolunteerFK = @DeprecatedVolunteer
	UPDATE VtkMealsProvided SET VolunteerFK = @SelectedVolunteer WHERE VolunteerFK = @DeprecatedVolunteer
	DELETE FROM VtkVolunteers WHERE Id = @DeprecatedVolunteer
END
GO

CREATE VIEW Vol_Profiles AS
	SELECT V.Id Id, V.IdentifyingCode identifyingCode, SP.StationFK stationId, V.SocialSecurityNumber SocialSecurityNumber,
		SP.TerminationDate TerminationDate
	FROM VtkVolunteers V
		INNER JOIN VtkVolunteerStationProfiles SP ON SP.VolunteerFK = V.Id
GO

CREATE TABLE VtkParkingSticker (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	StationProfileFK int NOT NULL,
	StickerNumber nvarchar(13) NULL,
	StateFK int NULL,
	LicensePlate nvarchar(12) NULL,
	Ver int NULL
)
GO

CREATE PROCEDURE spI_VtkParkingSticker
	@Id int OUTPUT,
	@StationProfileFK int,
	@StickerNumber nvarchar(13),
	@StateFK int,
	@LicensePlate nvarchar(12),
	@Ver int
AS
	INSERT INTO VtkParkingSticker (StationProfileFK, StickerNumber, StateFK, LicensePlate, Ver)
	VALUES (@StationProfileFK, @StickerNumber, @StateFK, @LicensePlate, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkParkingSticker
	@Id int,
	@StationProfileFK int,
	@StickerNumber varchar(13),
	@StateFK int,
	@LicensePlate varchar(12),
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkParkingSticker SET
		StationProfileFK = CASE WHEN @ConsiderNull = 1 THEN @StationProfileFK ELSE ISNULL(@StationProfileFK, StationProfileFK) END,
		StickerNumber = CASE WHEN @ConsiderNull = 1 THEN @StickerNumber ELSE ISNULL(@StickerNumber, StickerNumber) END,
		StateFK = CASE WHEN @ConsiderNull = 1 THEN @StateFK ELSE ISNULL(@StateFK, StateFK) END,
		LicensePlate = CASE WHEN @ConsiderNull = 1 THEN @LicensePlate ELSE ISNULL(@LicensePlate, LicensePlate) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkParkingSticker
	@Id int,
	@StationProfileFK int,
	@StateFK int,
	@Ver int
AS
	DELETE FROM VtkParkingSticker WHERE Id = @Id
GO

-- ==== volunteer hours, occasional hours, adjustments, combination assignments ====
-- Volunteer hours: one row per volunteer, station, organization, schedule, benefiting service and day.
-- VolunteerHoursMsSqlSrv.Populate reads the station, organization, schedule, service and Ver as short and HoursWorked as byte.
CREATE TABLE VtkVolunteerHours (
	Id int IDENTITY(1,1) NOT NULL,
	VolunteerFK int NOT NULL,
	StationFK smallint NOT NULL,
	OrganizationFK smallint NOT NULL,
	ScheduleFK smallint NOT NULL,
	BenefitingServiceFK smallint NOT NULL,
	DateWorked datetime NOT NULL,
	HoursWorked tinyint NULL,
	RecordStatus varchar(1) NULL DEFAULT 'E',
	Ver smallint NULL,
	CONSTRAINT PK_VtkVolunteerHours PRIMARY KEY (VolunteerFK, StationFK, OrganizationFK, ScheduleFK, BenefitingServiceFK, DateWorked)
)
GO

CREATE TABLE VtkOccasionalVolunteerTimeSheets (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	StationFK int NOT NULL,
	Comments nvarchar(40) NULL,
	OrganizationFK int NOT NULL,
	ServiceAssignmentFK int NOT NULL,
	NumberInGroup int NULL,
	TotalHours int NULL,
	DateWorkProvided datetime NOT NULL,
	RecordStatus nvarchar(1) NULL DEFAULT 'E',
	Ver int NULL
)
GO

CREATE TABLE VtkVolunteerAdjustments (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	StationFK int NOT NULL,
	ProfilesFK int NOT NULL,
	VolunteerFK int NOT NULL,
	AdjustmentDate datetime NOT NULL,
	AdjustmentHours int NOT NULL,
	AdjustmentDescription varchar(256) NOT NULL,
	Ver int NULL
)
GO

-- CombinationCode: organization code (3) + schedule code (1) + service code (4)
CREATE TABLE VtkVolunteerCombinationAssignments (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	VolunteerStationProfilesFK int NOT NULL,
	OrganizationFK int NOT NULL,
	WorkdayScheduleFK int NOT NULL,
	BenefitingServiceFK int NOT NULL,
	CombinationCode varchar(8) NOT NULL,
	IsInactive bit NOT NULL DEFAULT 0,
	Ver int NULL
)
GO

-- Roll-ups of a month's hours (FiscalMonthOrder 1 = October)
CREATE TABLE VtkVolunteerHoursMonthlies (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	VolunteerFK int NOT NULL,
	StationFK int NOT NULL,
	OrganizationFK int NOT NULL,
	ServiceAssignmentFK int NOT NULL,
	ScheduleFK int NOT NULL,
	CalendarMonth int NOT NULL,
	CalendarYear int NOT NULL,
	FiscalMonthOrder int NOT NULL,
	FiscalYear int NOT NULL,
	Hours int NULL,
	Visits int NULL,
	Ver int NULL
)
GO

CREATE TABLE VtkOccasionalVolunteerMonthlies (
	Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	CalendarMonth int NOT NULL,
	CalendarYear int NOT NULL,
	FiscalMonthOrder int NOT NULL,
	FiscalYear int NOT NULL,
	StationFK int NOT NULL,
	OrganizationFK int NOT NULL,
	ServiceAssignmentFK int NOT NULL,
	Events int NULL,
	Hours int NULL,
	Volunteers int NULL,
	Ver int NULL
)
GO

CREATE PROCEDURE spI_VtkVolunteerHours
	@VolunteerFK int,
	@StationFK int,
	@OrganizationFK int,
	@ScheduleFK int,
	@BenefitingServiceFK int,
	@DateWorked datetime,
	@HoursWorked int,
	@RecordStatus varchar(1),
	@Ver int
AS
	INSERT INTO VtkVolunteerHours (VolunteerFK, StationFK, OrganizationFK, ScheduleFK, BenefitingServiceFK, DateWorked, HoursWorked, RecordStatus, Ver)
	VALUES (@VolunteerFK, @StationFK, @OrganizationFK, @ScheduleFK, @BenefitingServiceFK, @DateWorked, @HoursWorked, @RecordStatus, @Ver)
GO

-- The key columns find the row; the others are set as sent
CREATE PROCEDURE spU_VtkVolunteerHours
	@VolunteerFK int,
	@StationFK int,
	@OrganizationFK int,
	@ScheduleFK int,
	@BenefitingServiceFK int,
	@DateWorked datetime,
	@HoursWorked int,
	@RecordStatus varchar(1),
	@Ver int
AS
	UPDATE VtkVolunteerHours SET HoursWorked = @HoursWorked, RecordStatus = @RecordStatus, Ver = @Ver
	WHERE VolunteerFK = @VolunteerFK AND StationFK = @StationFK AND OrganizationFK = @OrganizationFK AND ScheduleFK = @ScheduleFK
		AND BenefitingServiceFK = @BenefitingServiceFK AND DateWorked = @DateWorked
GO

CREATE PROCEDURE spD_VtkVolunteerHours
	@VolunteerFK int,
	@StationFK int,
	@OrganizationFK int,
	@ScheduleFK int,
	@BenefitingServiceFK int,
	@DateWorked datetime,
	@Ver int
AS
	DELETE FROM VtkVolunteerHours
	WHERE VolunteerFK = @VolunteerFK AND StationFK = @StationFK AND OrganizationFK = @OrganizationFK AND ScheduleFK = @ScheduleFK
		AND BenefitingServiceFK = @BenefitingServiceFK AND DateWorked = @DateWorked
GO

-- Returns the row when it exists (the caller counts the rows)
CREATE PROCEDURE sp_VolunterHoursDoesExist
	@VolunteerFK int,
	@StationFK int,
	@OrganizationFK int,
	@ScheduleFK int,
	@BenefitingServiceFK int,
	@DateWorked datetime
AS
	SELECT Id FROM VtkVolunteerHours
	WHERE VolunteerFK = @VolunteerFK AND StationFK = @StationFK AND OrganizationFK = @OrganizationFK AND ScheduleFK = @ScheduleFK
		AND BenefitingServiceFK = @BenefitingServiceFK AND DateWorked = @DateWorked
GO

CREATE PROCEDURE spS_GetVolunteerHoursInstance
	@VolunteerFK int,
	@StationFK int,
	@OrganizationFK int,
	@ScheduleFK int,
	@BenefitingServiceFK int,
	@DateWorked datetime
AS
	SELECT VolunteerFK, StationFK, OrganizationFK, ScheduleFK, BenefitingServiceFK, DateWorked
	FROM VtkVolunteerHours
	WHERE VolunteerFK = @VolunteerFK AND StationFK = @StationFK AND OrganizationFK = @OrganizationFK AND ScheduleFK = @ScheduleFK
		AND BenefitingServiceFK = @BenefitingServiceFK AND DateWorked = @DateWorked
GO

-- How many of the volunteer's entries at the station on the day carry the same combination code
-- (organization + schedule + service code). The caller sends organization, service, schedule in this order.
CREATE PROCEDURE spS_GetCombinationCodePerDayCount
	@VolunteerFK int,
	@StationFK int,
	@OrganizationFK int,
	@BenefitingServiceFK int,
	@ScheduleFK int,
	@DateWorked datetime
AS
	SELECT COUNT(*)
	FROM VtkVolunteerHours VH
		INNER JOIN VtkVolunteerOrganizations ORG ON ORG.Id = VH.OrganizationFK
		INNER JOIN VtkVolunteerScheduleWorkdays SCH ON SCH.Id = VH.ScheduleFK
		INNER JOIN VtkBenefitingServices SRV ON SRV.Id = VH.BenefitingServiceFK
	WHERE VH.VolunteerFK = @VolunteerFK AND VH.StationFK = @StationFK AND VH.DateWorked = @DateWorked
		AND ORG.Code = (SELECT Code FROM VtkVolunteerOrganizations WHERE Id = @OrganizationFK)
		AND SCH.Code = (SELECT Code FROM VtkVolunteerScheduleWorkdays WHERE Id = @ScheduleFK)
		AND SRV.Code = (SELECT Code FROM VtkBenefitingServices WHERE Id = @BenefitingServiceFK)
GO

-- The lists of hours: one row per entry with the names of its organization, schedule, service and volunteer.
-- @IncludeClosedRecords is 'True' or 'False'; closed entries have RecordStatus 'C'.
CREATE PROCEDURE spS_GetQuickList
	@VolunteerFK int,
	@StationFK int,
	@OrganizationFK int,
	@ScheduleFK int,
	@BenefitingServiceFK int,
	@DateWorked datetime,
	@IncludeClosedRecords varchar(5) = 'False'
AS
	SELECT VH.Id ID, VH.VolunteerFK VolunteerId, VH.StationFK StationId, VH.OrganizationFK OrganizationId, VH.ScheduleFK ScheduleId,
		VH.BenefitingServiceFK BenefitingServiceId, VH.DateWorked DateWorked, VH.HoursWorked HoursWorked, VH.RecordStatus RecordStatus,
		ORG.Code OrganizationCode, ORG.OrganizationName OrganizationName, SCH.Code ScheduleCode, SRV.Code ServiceCode, SRV.ServiceName ServiceName,
		CONVERT(varchar(8), ORG.Code + SCH.Code + SRV.Code) CombinationCode, VOL.FullNameForReports VolunteerDisplayName
	FROM VtkVolunteerHours VH
		INNER JOIN VtkVolunteers VOL ON VOL.Id = VH.VolunteerFK
		INNER JOIN VtkVolunteerOrganizations ORG ON ORG.Id = VH.OrganizationFK
		INNER JOIN VtkVolunteerScheduleWorkdays SCH ON SCH.Id = VH.ScheduleFK
		INNER JOIN VtkBenefitingServices SRV ON SRV.Id = VH.BenefitingServiceFK
	WHERE VH.VolunteerFK = @VolunteerFK AND VH.StationFK = @StationFK AND VH.OrganizationFK = @OrganizationFK AND VH.ScheduleFK = @ScheduleFK
		AND VH.BenefitingServiceFK = @BenefitingServiceFK AND VH.DateWorked = @DateWorked
		AND (@IncludeClosedRecords = 'True' OR VH.RecordStatus <> 'C')
GO

CREATE PROCEDURE spS_GetVolunteersMonthlyQuickList
	@VolunteerFK int,
	@StationFK int,
	@StartDate datetime,
	@EndDate datetime,
	@IncludeClosedRecords varchar(5) = 'False'
AS
	SELECT VH.Id ID, VH.VolunteerFK VolunteerId, VH.StationFK StationId, VH.OrganizationFK OrganizationId, VH.ScheduleFK ScheduleId,
		VH.BenefitingServiceFK BenefitingServiceId, VH.DateWorked DateWorked, VH.HoursWorked HoursWorked, VH.RecordStatus RecordStatus,
		ORG.Code OrganizationCode, ORG.OrganizationName OrganizationName, SCH.Code ScheduleCode, SRV.Code ServiceCode, SRV.ServiceName ServiceName,
		CONVERT(varchar(8), ORG.Code + SCH.Code + SRV.Code) CombinationCode
	FROM VtkVolunteerHours VH
		INNER JOIN VtkVolunteerOrganizations ORG ON ORG.Id = VH.OrganizationFK
		INNER JOIN VtkVolunteerScheduleWorkdays SCH ON SCH.Id = VH.ScheduleFK
		INNER JOIN VtkBenefitingServices SRV ON SRV.Id = VH.BenefitingServiceFK
	WHERE VH.VolunteerFK = @VolunteerFK AND VH.StationFK = @StationFK AND VH.DateWorked >= @StartDate AND VH.DateWorked <= @EndDate
		AND (@IncludeClosedRecords = 'True' OR VH.RecordStatus <> 'C')
	ORDER BY VH.DateWorked, ORG.Code + SCH.Code + SRV.Code
GO

CREATE PROCEDURE spS_GetVolunteersDRMonthlyQuickList
	@VolunteerFK int,
	@StationFK int,
	@StartDate datetime,
	@EndDate datetime,
	@IncludeClosedRecords varchar(5) = 'False'
AS
	EXEC spS_GetVolunteersMonthlyQuickList @VolunteerFK, @StationFK, @StartDate, @EndDate, @IncludeClosedRecords
GO

CREATE PROCEDURE spS_GetQuickListForStationForDate
	@StationFK int,
	@DateWorked datetime,
	@IncludeClosedRecords varchar(5) = 'False'
AS
	SELECT VH.Id ID, VH.VolunteerFK VolunteerId, VH.StationFK StationId, VH.OrganizationFK OrganizationId, VH.ScheduleFK ScheduleId,
		VH.BenefitingServiceFK BenefitingServiceId, VH.DateWorked DateWorked, VH.HoursWorked HoursWorked, VH.RecordStatus RecordStatus,
		ORG.OrganizationName OrganizationName, SRV.ServiceName ServiceName, CONVERT(varchar(8), ORG.Code + SCH.Code + SRV.Code) CombinationCode,
		VOL.FullNameForReports VolunteerDisplayName
	FROM VtkVolunteerHours VH
		INNER JOIN VtkVolunteers VOL ON VOL.Id = VH.VolunteerFK
		INNER JOIN VtkVolunteerOrganizations ORG ON ORG.Id = VH.OrganizationFK
		INNER JOIN VtkVolunteerScheduleWorkdays SCH ON SCH.Id = VH.ScheduleFK
		INNER JOIN VtkBenefitingServices SRV ON SRV.Id = VH.BenefitingServiceFK
	WHERE VH.StationFK = @StationFK AND VH.DateWorked = @DateWorked
		AND (@IncludeClosedRecords = 'True' OR VH.RecordStatus <> 'C')
	ORDER BY VOL.FullNameForReports
GO

-- Hours served at games: the entries whose benefiting service carries the game type's code (all entries when the code is empty)
CREATE PROCEDURE spS_VolunteerHours_GetQuickListForGamesByDate
	@DateWorked datetime,
	@GameTypeCode varchar(5) = ''
AS
	SELECT VH.Id ID, VH.VolunteerFK VolunteerId, VOL.FullNameForReports VolunteerDisplayName, VH.StationFK StationId, VH.DateWorked DateWorked,
		VH.HoursWorked HoursWorked, VH.RecordStatus RecordStatus, ORG.OrganizationName OrganizationName, SRV.Code ServiceCode, SRV.ServiceName ServiceName
	FROM VtkVolunteerHours VH
		INNER JOIN VtkVolunteers VOL ON VOL.Id = VH.VolunteerFK
		INNER JOIN VtkVolunteerOrganizations ORG ON ORG.Id = VH.OrganizationFK
		INNER JOIN VtkBenefitingServices SRV ON SRV.Id = VH.BenefitingServiceFK
	WHERE VH.DateWorked = @DateWorked AND (ISNULL(@GameTypeCode, '') = '' OR SRV.Code = @GameTypeCode)
	ORDER BY VOL.FullNameForReports
GO

CREATE PROCEDURE spS_VolunteerHours_GetQuickListForGamesByVolunteer
	@VolunteerFK int,
	@BeginDate datetime,
	@EndDate datetime,
	@GameTypeCode varchar(5) = ''
AS
	SELECT VH.Id ID, VH.VolunteerFK VolunteerId, VOL.FullNameForReports VolunteerDisplayName, VH.StationFK StationId, VH.DateWorked DateWorked,
		VH.HoursWorked HoursWorked, VH.RecordStatus RecordStatus, ORG.OrganizationName OrganizationName, SRV.Code ServiceCode, SRV.ServiceName ServiceName
	FROM VtkVolunteerHours VH
		INNER JOIN VtkVolunteers VOL ON VOL.Id = VH.VolunteerFK
		INNER JOIN VtkVolunteerOrganizations ORG ON ORG.Id = VH.OrganizationFK
		INNER JOIN VtkBenefitingServices SRV ON SRV.Id = VH.BenefitingServiceFK
	WHERE VH.VolunteerFK = @VolunteerFK AND VH.DateWorked >= @BeginDate AND VH.DateWorked <= @EndDate
		AND (ISNULL(@GameTypeCode, '') = '' OR SRV.Code = @GameTypeCode)
	ORDER BY VH.DateWorked
GO

-- VS01: per benefiting service, the regularly scheduled (volunteer hours) and occasional hours of the first @Months months
-- of fiscal year @FiscalYear (it starts on October 1st of the year before)
CREATE PROCEDURE spQN_VtkServicesRSOccHours_VS01_excel_report
	@FiscalYear int,
	@Months int
AS
BEGIN
	DECLARE @BeginDate datetime
	DECLARE @EndDate datetime
	SET @BeginDate = DATEADD(month, -3, CONVERT(datetime, CONVERT(varchar(4), @FiscalYear) + '-01-01'))
	SET @EndDate = DATEADD(month, @Months, @BeginDate)
	SELECT SRV.Id ServiceId, SRV.Code ServiceCode, SRV.ServiceName ServiceName,
		(SELECT ISNULL(SUM(VH.HoursWorked), 0) FROM VtkVolunteerHours VH
			WHERE VH.BenefitingServiceFK = SRV.Id AND VH.DateWorked >= @BeginDate AND VH.DateWorked < @EndDate) RSHours,
		(SELECT ISNULL(SUM(OT.TotalHours), 0) FROM VtkOccasionalVolunteerTimeSheets OT
			WHERE OT.ServiceAssignmentFK = SRV.Id AND OT.DateWorkProvided >= @BeginDate AND OT.DateWorkProvided < @EndDate) OccHours
	FROM VtkBenefitingServices SRV
	WHERE EXISTS (SELECT 1 FROM VtkVolunteerHours VH
			WHERE VH.BenefitingServiceFK = SRV.Id AND VH.DateWorked >= @BeginDate AND VH.DateWorked < @EndDate)
		OR EXISTS (SELECT 1 FROM VtkOccasionalVolunteerTimeSheets OT
			WHERE OT.ServiceAssignmentFK = SRV.Id AND OT.DateWorkProvided >= @BeginDate AND OT.DateWorkProvided < @EndDate)
	ORDER BY SRV.Code
END
GO

-- The volunteers of the organizations in @OrganizationList (organization ids separated by @Delimiter) with their hours
-- from @BeginDate through @EndDate
CREATE PROCEDURE spQN_VtkVolunteersByOrganization
	@Delimiter varchar(1),
	@OrganizationList varchar(8000),
	@BeginDate datetime,
	@EndDate datetime
AS
	SELECT ORG.Id OrganizationId, ORG.Code OrganizationCode, ORG.OrganizationName OrganizationName,
		VOL.Id VolunteerId, VOL.FullNameForReports VolunteerName, SUM(VH.HoursWorked) Hours
	FROM VtkVolunteerHours VH
		INNER JOIN VtkVolunteerOrganizations ORG ON ORG.Id = VH.OrganizationFK
		INNER JOIN VtkVolunteers VOL ON VOL.Id = VH.VolunteerFK
	WHERE VH.DateWorked >= @BeginDate AND VH.DateWorked <= @EndDate
		AND CHARINDEX(@Delimiter + CONVERT(varchar(10), ORG.Id) + @Delimiter, @Delimiter + @OrganizationList + @Delimiter) > 0
	GROUP BY ORG.Id, ORG.Code, ORG.OrganizationName, VOL.Id, VOL.FullNameForReports
	ORDER BY ORG.OrganizationName, VOL.FullNameForReports
GO

CREATE PROCEDURE spI_VtkOccasionalVolunteerTimeSheets
	@Id int OUTPUT,
	@StationFK int,
	@Comments nvarchar(40),
	@OrganizationFK int,
	@ServiceAssignmentFK int,
	@NumberInGroup int,
	@TotalHours int,
	@DateWorkProvided smalldatetime,
	@RecordStatus nvarchar(1),
	@Ver int
AS
	INSERT INTO VtkOccasionalVolunteerTimeSheets (StationFK, Comments, OrganizationFK, ServiceAssignmentFK, NumberInGroup, TotalHours, DateWorkProvided, RecordStatus, Ver)
	VALUES (@StationFK, @Comments, @OrganizationFK, @ServiceAssignmentFK, @NumberInGroup, @TotalHours, @DateWorkProvided, @RecordStatus, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkOccasionalVolunteerTimeSheets
	@Id int,
	@StationFK int,
	@Comments varchar(40),
	@OrganizationFK int,
	@ServiceAssignmentFK int,
	@NumberInGroup int,
	@TotalHours int,
	@DateWorkProvided datetime,
	@RecordStatus varchar(1),
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkOccasionalVolunteerTimeSheets SET
		StationFK = CASE WHEN @ConsiderNull = 1 THEN @StationFK ELSE ISNULL(@StationFK, StationFK) END,
		Comments = CASE WHEN @ConsiderNull = 1 THEN @Comments ELSE ISNULL(@Comments, Comments) END,
		OrganizationFK = CASE WHEN @ConsiderNull = 1 THEN @OrganizationFK ELSE ISNULL(@OrganizationFK, OrganizationFK) END,
		ServiceAssignmentFK = CASE WHEN @ConsiderNull = 1 THEN @ServiceAssignmentFK ELSE ISNULL(@ServiceAssignmentFK, ServiceAssignmentFK) END,
		NumberInGroup = CASE WHEN @ConsiderNull = 1 THEN @NumberInGroup ELSE ISNULL(@NumberInGroup, NumberInGroup) END,
		TotalHours = CASE WHEN @ConsiderNull = 1 THEN @TotalHours ELSE ISNULL(@TotalHours, TotalHours) END,
		DateWorkProvided = CASE WHEN @ConsiderNull = 1 THEN @DateWorkProvided ELSE ISNULL(@DateWorkProvided, DateWorkProvided) END,
		RecordStatus = CASE WHEN @ConsiderNull = 1 THEN @RecordStatus ELSE ISNULL(@RecordStatus, RecordStatus) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkOccasionalVolunteerTimeSheets
	@Id int,
	@StationFK int,
	@OrganizationFK int,
	@ServiceAssignmentFK int,
	@Ver int
AS
	DELETE FROM VtkOccasionalVolunteerTimeSheets WHERE Id = @Id
GO

CREATE PROCEDURE spI_VtkVolunteerAdjustments
	@Id int OUTPUT,
	@StationFK int,
	@ProfilesFK int,
	@VolunteerFK int,
	@AdjustmentDate datetime,
	@AdjustmentHours int,
	@AdjustmentDescription varchar(256),
	@Ver int
AS
	INSERT INTO VtkVolunteerAdjustments (StationFK, ProfilesFK, VolunteerFK, AdjustmentDate, AdjustmentHours, AdjustmentDescription, Ver)
	VALUES (@StationFK, @ProfilesFK, @VolunteerFK, @AdjustmentDate, @AdjustmentHours, @AdjustmentDescription, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spI_VtkVolunteerCombinationAssignments
	@Id int OUTPUT,
	@VolunteerStationProfilesFK int,
	@OrganizationFK int,
	@WorkdayScheduleFK int,
	@BenefitingServiceFK int,
	@CombinationCode varchar(8),
	@IsInactive bit,
	@Ver int
AS
	INSERT INTO VtkVolunteerCombinationAssignments (VolunteerStationProfilesFK, OrganizationFK, WorkdayScheduleFK, BenefitingServiceFK, CombinationCode, IsInactive, Ver)
	VALUES (@VolunteerStationProfilesFK, @OrganizationFK, @WorkdayScheduleFK, @BenefitingServiceFK, @CombinationCode, ISNULL(@IsInactive, 0), @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkVolunteerCombinationAssignments
	@Id int,
	@VolunteerStationProfilesFK int,
	@OrganizationFK int,
	@WorkdayScheduleFK int,
	@BenefitingServiceFK int,
	@CombinationCode varchar(8),
	@IsInactive bit,
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkVolunteerCombinationAssignments SET
		VolunteerStationProfilesFK = CASE WHEN @ConsiderNull = 1 THEN @VolunteerStationProfilesFK ELSE ISNULL(@VolunteerStationProfilesFK, VolunteerStationProfilesFK) END,
		OrganizationFK = CASE WHEN @ConsiderNull = 1 THEN @OrganizationFK ELSE ISNULL(@OrganizationFK, OrganizationFK) END,
		WorkdayScheduleFK = CASE WHEN @ConsiderNull = 1 THEN @WorkdayScheduleFK ELSE ISNULL(@WorkdayScheduleFK, WorkdayScheduleFK) END,
		BenefitingServiceFK = CASE WHEN @ConsiderNull = 1 THEN @BenefitingServiceFK ELSE ISNULL(@BenefitingServiceFK, BenefitingServiceFK) END,
		CombinationCode = CASE WHEN @ConsiderNull = 1 THEN @CombinationCode ELSE ISNULL(@CombinationCode, CombinationCode) END,
		IsInactive = CASE WHEN @ConsiderNull = 1 THEN @IsInactive ELSE ISNULL(@IsInactive, IsInactive) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkVolunteerCombinationAssignments
	@Id int,
	@VolunteerStationProfilesFK int,
	@OrganizationFK int,
	@WorkdayScheduleFK int,
	@BenefitingServiceFK int,
	@Ver int
AS
	DELETE FROM VtkVolunteerCombinationAssignments WHERE Id = @Id
GO

-- The combination assignments of the volunteer's profile at the station; @IsActive 1: active only, 0: inactive only, NULL: all.
CREATE PROCEDURE spS_CombinationAssignments_GetQuickLists
	@VolunteerId int,
	@StationId int,
	@IsActive bit = NULL
AS
	SELECT CA.Id ID, CA.VolunteerStationProfilesFK StationProfileId, CA.OrganizationFK OrganizationId, CA.WorkdayScheduleFK WorkdayScheduleId,
		CA.BenefitingServiceFK BenefitingServiceId, CA.CombinationCode CombinationCode, CA.IsInactive IsInactive,
		ORG.Code OrganizationCode, ORG.OrganizationName OrganizationName, SCH.Code WorkdayScheduleCode, SCH.AppearsAs WorkdayScheduleAppearsAs,
		SRV.Code BenefitingServiceCode, SRV.ServiceName BenefitingServiceName
	FROM VtkVolunteerCombinationAssignments CA
		INNER JOIN VtkVolunteerStationProfiles SP ON SP.Id = CA.VolunteerStationProfilesFK
		INNER JOIN VtkVolunteerOrganizations ORG ON ORG.Id = CA.OrganizationFK
		INNER JOIN VtkVolunteerScheduleWorkdays SCH ON SCH.Id = CA.WorkdayScheduleFK
		INNER JOIN VtkBenefitingServices SRV ON SRV.Id = CA.BenefitingServiceFK
	WHERE SP.VolunteerFK = @VolunteerId AND SP.StationFK = @StationId
		AND (@IsActive IS NULL OR CA.IsInactive <> @IsActive)
	ORDER BY CA.CombinationCode
GO

-- The same, narrowed to the assignments whose benefiting service carries the games code when one is given
CREATE PROCEDURE spS_CombinationAssignments_GetQuickListForGames
	@VolunteerId int,
	@StationId int,
	@IsActive bit = NULL,
	@GamesCode varchar(5) = NULL
AS
	SELECT CA.Id ID, CA.VolunteerStationProfilesFK StationProfileId, CA.OrganizationFK OrganizationId, CA.WorkdayScheduleFK WorkdayScheduleId,
		CA.BenefitingServiceFK BenefitingServiceId, CA.CombinationCode CombinationCode, CA.IsInactive IsInactive,
		ORG.Code OrganizationCode, ORG.OrganizationName OrganizationName, SCH.Code WorkdayScheduleCode, SCH.AppearsAs WorkdayScheduleAppearsAs,
		SRV.Code BenefitingServiceCode, SRV.ServiceName BenefitingServiceName
	FROM VtkVolunteerCombinationAssignments CA
		INNER JOIN VtkVolunteerStationProfiles SP ON SP.Id = CA.VolunteerStationProfilesFK
		INNER JOIN VtkVolunteerOrganizations ORG ON ORG.Id = CA.OrganizationFK
		INNER JOIN VtkVolunteerScheduleWorkdays SCH ON SCH.Id = CA.WorkdayScheduleFK
		INNER JOIN VtkBenefitingServices SRV ON SRV.Id = CA.BenefitingServiceFK
	WHERE SP.VolunteerFK = @VolunteerId AND SP.StationFK = @StationId
		AND (@IsActive IS NULL OR CA.IsInactive <> @IsActive)
		AND (@GamesCode IS NULL OR SRV.Code = @GamesCode)
	ORDER BY CA.CombinationCode
GO

-- What the sign-in kiosk offers: the active assignments of a profile that is not terminated, with active organizations
CREATE PROCEDURE spS_CombinationAssignments_GetQuickListForAutoLogin
	@VolunteerId int,
	@StationId int
AS
	SELECT CA.Id ID, CA.VolunteerStationProfilesFK StationProfileId, CA.OrganizationFK OrganizationId, CA.WorkdayScheduleFK WorkdayScheduleId,
		CA.BenefitingServiceFK BenefitingServiceId, CA.CombinationCode CombinationCode,
		ORG.OrganizationName OrganizationName, SCH.AppearsAs WorkdayScheduleAppearsAs, SRV.ServiceName BenefitingServiceName
	FROM VtkVolunteerCombinationAssignments CA
		INNER JOIN VtkVolunteerStationProfiles SP ON SP.Id = CA.VolunteerStationProfilesFK
		INNER JOIN VtkVolunteerOrganizations ORG ON ORG.Id = CA.OrganizationFK
		INNER JOIN VtkVolunteerScheduleWorkdays SCH ON SCH.Id = CA.WorkdayScheduleFK
		INNER JOIN VtkBenefitingServices SRV ON SRV.Id = CA.BenefitingServiceFK
	WHERE SP.VolunteerFK = @VolunteerId AND SP.StationFK = @StationId AND SP.TerminationDate IS NULL
		AND CA.IsInactive = 0 AND ORG.IsInactive = 0
	ORDER BY CA.CombinationCode
GO

CREATE PROCEDURE spI_VtkVolunteerHoursMonthlies
	@Id int OUTPUT,
	@VolunteerFK int,
	@StationFK int,
	@OrganizationFK int,
	@ServiceAssignmentFK int,
	@ScheduleFK int,
	@CalendarMonth int,
	@CalendarYear int,
	@FiscalMonthOrder int,
	@FiscalYear int,
	@Hours int,
	@Visits int,
	@Ver int
AS
	INSERT INTO VtkVolunteerHoursMonthlies (VolunteerFK, StationFK, OrganizationFK, ServiceAssignmentFK, ScheduleFK, CalendarMonth, CalendarYear,
		FiscalMonthOrder, FiscalYear, Hours, Visits, Ver)
	VALUES (@VolunteerFK, @StationFK, @OrganizationFK, @ServiceAssignmentFK, @ScheduleFK, @CalendarMonth, @CalendarYear,
		@FiscalMonthOrder, @FiscalYear, @Hours, @Visits, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkVolunteerHoursMonthlies
	@Id int,
	@VolunteerFK int,
	@StationFK int,
	@OrganizationFK int,
	@ServiceAssignmentFK int,
	@ScheduleFK int,
	@CalendarMonth int,
	@CalendarYear int,
	@FiscalMonthOrder int,
	@FiscalYear int,
	@Hours int,
	@Visits int,
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkVolunteerHoursMonthlies SET
		VolunteerFK = CASE WHEN @ConsiderNull = 1 THEN @VolunteerFK ELSE ISNULL(@VolunteerFK, VolunteerFK) END,
		StationFK = CASE WHEN @ConsiderNull = 1 THEN @StationFK ELSE ISNULL(@StationFK, StationFK) END,
		OrganizationFK = CASE WHEN @ConsiderNull = 1 THEN @OrganizationFK ELSE ISNULL(@OrganizationFK, OrganizationFK) END,
		ServiceAssignmentFK = CASE WHEN @ConsiderNull = 1 THEN @ServiceAssignmentFK ELSE ISNULL(@ServiceAssignmentFK, ServiceAssignmentFK) END,
		ScheduleFK = CASE WHEN @ConsiderNull = 1 THEN @ScheduleFK ELSE ISNULL(@ScheduleFK, ScheduleFK) END,
		CalendarMonth = CASE WHEN @ConsiderNull = 1 THEN @CalendarMonth ELSE ISNULL(@CalendarMonth, CalendarMonth) END,
		CalendarYear = CASE WHEN @ConsiderNull = 1 THEN @CalendarYear ELSE ISNULL(@CalendarYear, CalendarYear) END,
		FiscalMonthOrder = CASE WHEN @ConsiderNull = 1 THEN @FiscalMonthOrder ELSE ISNULL(@FiscalMonthOrder, FiscalMonthOrder) END,
		FiscalYear = CASE WHEN @ConsiderNull = 1 THEN @FiscalYear ELSE ISNULL(@FiscalYear, FiscalYear) END,
		Hours = CASE WHEN @ConsiderNull = 1 THEN @Hours ELSE ISNULL(@Hours, Hours) END,
		Visits = CASE WHEN @ConsiderNull = 1 THEN @Visits ELSE ISNULL(@Visits, Visits) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkVolunteerHoursMonthlies
	@Id int,
	@VolunteerFK int,
	@StationFK int,
	@OrganizationFK int,
	@ServiceAssignmentFK int,
	@ScheduleFK int,
	@Ver int
AS
	DELETE FROM VtkVolunteerHoursMonthlies WHERE Id = @Id
GO

CREATE PROCEDURE spI_VtkOccasionalVolunteerMonthlies
	@Id int OUTPUT,
	@CalendarMonth int,
	@CalendarYear int,
	@FiscalMonthOrder int,
	@FiscalYear int,
	@StationFK int,
	@OrganizationFK int,
	@ServiceAssignmentFK int,
	@Events int,
	@Hours int,
	@Volunteers int,
	@Ver int
AS
	INSERT INTO VtkOccasionalVolunteerMonthlies (CalendarMonth, CalendarYear, FiscalMonthOrder, FiscalYear, StationFK, OrganizationFK,
		ServiceAssignmentFK, Events, Hours, Volunteers, Ver)
	VALUES (@CalendarMonth, @CalendarYear, @FiscalMonthOrder, @FiscalYear, @StationFK, @OrganizationFK,
		@ServiceAssignmentFK, @Events, @Hours, @Volunteers, @Ver)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE spU_VtkOccasionalVolunteerMonthlies
	@Id int,
	@CalendarMonth int,
	@CalendarYear int,
	@FiscalMonthOrder int,
	@FiscalYear int,
	@StationFK int,
	@OrganizationFK int,
	@ServiceAssignmentFK int,
	@Events int,
	@Hours int,
	@Volunteers int,
	@Ver int,
	@ConsiderNull bit = 1
AS
	UPDATE VtkOccasionalVolunteerMonthlies SET
		CalendarMonth = CASE WHEN @ConsiderNull = 1 THEN @CalendarMonth ELSE ISNULL(@CalendarMonth, CalendarMonth) END,
		CalendarYear = CASE WHEN @ConsiderNull = 1 THEN @CalendarYear ELSE ISNULL(@CalendarYear, CalendarYear) END,
		FiscalMonthOrder = CASE WHEN @ConsiderNull = 1 THEN @FiscalMonthOrder ELSE ISNULL(@FiscalMonthOrder, FiscalMonthOrder) END,
		FiscalYear = CASE WHEN @ConsiderNull = 1 THEN @FiscalYear ELSE ISNULL(@FiscalYear, FiscalYear) END,
		StationFK = CASE WHEN @ConsiderNull = 1 THEN @StationFK ELSE ISNULL(@StationFK, StationFK) END,
		OrganizationFK = CASE WHEN @ConsiderNull = 1 THEN @OrganizationFK ELSE ISNULL(@OrganizationFK, OrganizationFK) END,
		ServiceAssignmentFK = CASE WHEN @ConsiderNull = 1 THEN @ServiceAssignmentFK ELSE ISNULL(@ServiceAssignmentFK, ServiceAssignmentFK) END,
		Events = CASE WHEN @ConsiderNull = 1 THEN @Events ELSE ISNULL(@Events, Events) END,
		Hours = CASE WHEN @ConsiderNull = 1 THEN @Hours ELSE ISNULL(@Hours, Hours) END,
		Volunteers = CASE WHEN @ConsiderNull = 1 THEN @Volunteers ELSE ISNULL(@Volunteers, Volunteers) END,
		Ver = CASE WHEN @ConsiderNull = 1 THEN @Ver ELSE ISNULL(@Ver, Ver) END
	WHERE Id = @Id
GO

CREATE PROCEDURE spD_VtkOccasionalVolunteerMonthlies
	@Id int,
	@StationFK int,
	@OrganizationFK int,
	@ServiceAssignmentFK int,
	@Ver int
AS
	DELETE FROM VtkOccasionalVolunteerMonthlies WHERE Id = @Id
GO

-- ==== web controls ====
-- The stations where the user (@NtUserName, as AUTH_USER gives it) has roles, for VtkPageHeader (ApplicationConnection.GetXmlDivisionList):
-- <DivisionList [DefaultDivision="Id"]><Division Id Number Name DisplayName><Role Name/>...</Division>...</DivisionList>.
-- DefaultDivision is the user's DefaultInstitutionFK when the user has a role there.
CREATE PROCEDURE VtkDivisionList
  @NtUserName varchar(40)
AS
  DECLARE @UserId int
  DECLARE @Default int
  SELECT @UserId = Id, @Default = DefaultInstitutionFK FROM VtkUsers WHERE NtUserName = @NtUserName
  IF NOT EXISTS (SELECT Id FROM VtkUserRoles WHERE UserFK = @UserId AND InstitutionFK = @Default)
    SET @Default = NULL
  SELECT CAST('<DivisionList' + ISNULL(' DefaultDivision="' + CONVERT(varchar(10), @Default) + '"', '') + '>'
    + ISNULL((SELECT STRING_AGG('<Division Id="' + CONVERT(varchar(10), i.Id) + '" Number="' + REPLACE(REPLACE(REPLACE(i.StationNumber, '&', '&amp;'), '<', '&lt;'), '"', '&quot;')
        + '" Name="' + REPLACE(REPLACE(REPLACE(i.NameOfInstitution, '&', '&amp;'), '<', '&lt;'), '"', '&quot;')
        + '" DisplayName="' + REPLACE(REPLACE(REPLACE(i.StationNumber + ' ' + i.NameOfInstitution, '&', '&amp;'), '<', '&lt;'), '"', '&quot;') + '">'
        + (SELECT STRING_AGG('<Role Name="' + REPLACE(REPLACE(REPLACE(r.RoleName, '&', '&amp;'), '<', '&lt;'), '"', '&quot;') + '"/>', '')
          FROM VtkUserRoles ur INNER JOIN VtkRoles r ON r.Id = ur.RoleFK WHERE ur.UserFK = @UserId AND ur.InstitutionFK = i.Id)
        + '</Division>', '') WITHIN GROUP (ORDER BY i.StationNumber)
      FROM VtkInstitutions i WHERE i.Id IN (SELECT InstitutionFK FROM VtkUserRoles WHERE UserFK = @UserId)), '')
    + '</DivisionList>' AS xml) AS DivisionList
GO

-- ==== end ====
