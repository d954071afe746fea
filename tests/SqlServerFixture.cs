using System;
using System.Collections;
using System.Configuration;
using System.Configuration.Internal;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

namespace Welneria.Vtk.Tests
{
	/// <summary>Starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:14330 with Database/Vtk.sql, for every test marked [Collection("Database")].
	/// When another process holds 14330, it takes a free port and points the DBConnection section that the kernel reads at it.</summary>
	[CollectionDefinition("Database")]
	public class DatabaseCollection : ICollectionFixture<SqlServerFixture>
	{
	}

	public class SqlServerFixture : IDisposable
	{
		public const int ConfiguredPort = 14330;
		readonly Process server;

		static int FreePort()
		{
			foreach (int candidate in new[] { ConfiguredPort, 0 })
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, candidate);
				try
				{
					probe.Start();
					return ((IPEndPoint)probe.LocalEndpoint).Port;
				}
				catch (SocketException)
				{
				}
				finally
				{
					probe.Stop();
				}
			}
			throw new InvalidOperationException("no free port on 127.0.0.1");
		}

		public SqlServerFixture()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "Database", "Vtk.sql")))
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			string dll = Path.Combine(root, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll");
			string script = Path.Combine(root, "Database", "Vtk.sql");
			int port = FreePort();
			if (port != ConfiguredPort)
				PortConfigSystem.Install(port);
			var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + port + " \"" + script + "\"")
			{
				UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
			};
			var output = new StringBuilder();
			var listening = new ManualResetEvent(false);
			server = new Process { StartInfo = info, EnableRaisingEvents = true };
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

		/// <summary>Hands the kernel a DBConnection section whose connection string names the port in use.</summary>
		class PortConfigSystem : IInternalConfigSystem
		{
			IInternalConfigSystem inner;
			int port;

			public static void Install(int port)
			{
				FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic)
					?? typeof(ConfigurationManager).GetField("s_configSystem", BindingFlags.Static | BindingFlags.NonPublic);
				ConfigurationManager.GetSection("FennodexConfiguration/DBConnection");
				field.SetValue(null, new PortConfigSystem { inner = (IInternalConfigSystem)field.GetValue(null), port = port });
			}

			public object GetSection(string configKey)
			{
				object section = inner.GetSection(configKey);
				if (configKey == "FennodexConfiguration/DBConnection")
				{
					IDictionary config = (IDictionary)section;
					config["ConnectionString"] = ((string)config["ConnectionString"]).Replace("," + ConfiguredPort + ";", "," + port + ";");
				}
				return section;
			}

			public void RefreshConfig(string sectionName) => inner.RefreshConfig(sectionName);

			public bool SupportsUserConfig => inner.SupportsUserConfig;
		}

		public void Dispose()
		{
			try { if (!server.HasExited) { server.Kill(); server.WaitForExit(10000); } } catch (InvalidOperationException) { }
		}
	}
}
