-- ---------------------------------------------------------------------------------------------------------------
-- Test data for tests/KernelDatabaseTests.cs: a table and procedures for the kernel's / utilities' database jobs,
-- loaded by the SQL Server stand-in after Database/Vtk.sql (tests/SqlServerFixture.cs)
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
