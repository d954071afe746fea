-- The VTK database: the tables and stored procedures that the back end's jobs use, as one T-SQL script for Microsoft SQL Server.
-- Batches are separated by GO. The SQL Server stand-in (stubs/SqlServer) loads this same script at its start.
-- Keep to the T-SQL subset listed at the top of stubs/SqlServer/TSql.cs. Each part keeps its own section below.

-- ==== 006 kernel ====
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

-- Marks a note done
CREATE PROCEDURE dbo.spU_VtkKernelNoteDone
	@Id int
AS
	UPDATE VtkKernelNote SET IsDone = 1 WHERE Id = @Id
GO

-- ==== 007 system tables and users ====

-- ==== 008 meal tickets, 009 national officials ====

-- ==== 002 organizations, services, schedules, station parameters, awards ====

-- ==== 010 services directory ====

-- ==== 004 donations ====

-- ==== 005 games ====

-- ==== 011 volunteers, contact information, next of kin, station profiles, parking stickers ====

-- ==== 011 volunteer hours, occasional hours, adjustments, combination assignments ====

-- ==== 012 web controls ====

-- ==== end ====
