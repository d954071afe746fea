/*
 * Starts a separate dotnet server process once for every test in the "Database" collection and
 * stops it when those tests finish. The constructor finds the repository root, launches the server
 * DLL with the port and two SQL scripts, then blocks until the process prints a line containing
 * "listening" or exits. If that takes more than 60 seconds, or the process exits, it is killed and
 * the constructor throws with everything it wrote to both streams.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Welneria.Vtk.Tests
{
	/// <summary>Starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:14330, the port of tests/App.config, with Database/Vtk.sql
	/// and the tests' own data/KernelNote.sql, for every test marked [Collection("Database")].</summary>
	[CollectionDefinition("Database")]
	public class DatabaseCollection : ICollectionFixture<SqlServerFixture>
	{
	}

	public class SqlServerFixture : IDisposable
	{
		public const int Port = 14330;
		readonly Process server;

		public SqlServerFixture()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test output folder until it finds a folder holding
			// Database/Vtk.sql. TrimEnd is needed because BaseDirectory ends in a separator, and
			// GetDirectoryName of such a path returns that same folder.
			while (!File.Exists(Path.Combine(root, "Database", "Vtk.sql")))
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			string dll = Path.Combine(root, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll");
			string script = Path.Combine(root, "Database", "Vtk.sql");
			string testScript = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "KernelNote.sql");
			var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + Port + " \"" + script + "\" \"" + testScript + "\"")
			{
				UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
			};
			var output = new StringBuilder();
			var listening = new ManualResetEvent(false);
			server = new Process { StartInfo = info, EnableRaisingEvents = true };
			// The handlers run on thread-pool threads, so the buffer is locked. Exited also sets
			// the event, so a server that crashes ends the wait at once instead of after the
			// timeout.
			server.OutputDataReceived += (s, e) => { if (e.Data == null) return; lock (output) output.AppendLine(e.Data); if (e.Data.Contains("listening")) listening.Set(); };
			server.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
			server.Exited += (s, e) => listening.Set();
			server.Start();
			server.BeginOutputReadLine();
			server.BeginErrorReadLine();
			if (!listening.WaitOne(TimeSpan.FromSeconds(60)) || server.HasExited)
			{
				Dispose();
				lock (output) throw new InvalidOperationException("The SQL Server stand-in did not start: " + output);
			}
		}

		public void Dispose()
		{
			// The process can exit on its own between the check and Kill; the
			// InvalidOperationException this raises is ignored.
			try { if (!server.HasExited) { server.Kill(); server.WaitForExit(10000); } } catch (InvalidOperationException) { }
		}
	}
}
