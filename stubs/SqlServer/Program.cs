// Stand-in for Microsoft SQL Server (TDS 7.4 over in-memory SQLite), for tests and examples on a machine without SQL Server.
// Usage: dotnet SqlServer.dll --port N script.sql [more.sql ...]
// Loads the T-SQL scripts (batches separated by GO) into an in-memory database, then listens on 127.0.0.1:N
// until killed. Every connection shares the one database; nothing is kept after the process ends.
using System.Net;
using System.Net.Sockets;
using SqlServerStandIn;

int port = 1433;
var scripts = new List<string>();
for (int i = 0; i < args.Length; i++)
{
	if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
	else scripts.Add(args[i]);
}

var engine = new Engine();
try
{
	foreach (var script in scripts) engine.LoadScript(script);
}
catch (SqlError e)
{
	Console.Error.WriteLine("schema error: " + e.Message);
	return 1;
}

var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"listening on 127.0.0.1:{port} (SQL Server stand-in, {scripts.Count} script(s) loaded)");
while (true)
{
	var client = listener.AcceptTcpClient();
	client.NoDelay = true;
	var session = new TdsSession(client, engine);
	new Thread(session.Run) { IsBackground = true }.Start();
}
