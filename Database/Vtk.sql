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

-- ==== 010 services directory ====

-- ==== 004 donations ====

-- ==== 005 games ====

-- ==== 011 volunteers, contact information, next of kin, station profiles, parking stickers ====

-- ==== 011 volunteer hours, occasional hours, adjustments, combination assignments ====

-- ==== 012 web controls ====

-- ==== end ====
