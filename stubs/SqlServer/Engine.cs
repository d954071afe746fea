// Stand-in for Microsoft SQL Server (TDS 7.4 over in-memory SQLite): the engine.
// One in-memory SQLite connection behind one lock; runs batches and stored procedures statement by statement,
// keeps a catalog of declared column types so result sets go out with the SQL Server type of each column.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

public sealed class RowCount { public ushort Command; public long Rows; }
public sealed class ProcArg { public string Name; public SqlType Type; public object Value; public bool Output; }
sealed class Var { public SqlType Type; public object Value; }
sealed class ProcParam { public string Name; public SqlType Type; public List<Tok> Default; public bool Output; }
sealed class Proc { public string Name; public List<ProcParam> Params = new(); public List<Stmt> Body; }

sealed class Ctx
{
	public Dictionary<string, Var> Vars = new();
	public List<object> Output;
	public List<string> TempTables = new();
	public int? Return;
	public int Depth;
}

enum Flow { Next, Return, Break, Continue }

public sealed class Engine
{
	readonly SqliteConnection conn;
	readonly sqlite3 db;
	readonly object gate = new();
	readonly Dictionary<string, Proc> procs = new(StringComparer.OrdinalIgnoreCase);
	readonly Dictionary<string, Dictionary<string, SqlType>> catalog = new(StringComparer.OrdinalIgnoreCase);
	long lastRowCount;

	public Engine()
	{
		conn = new SqliteConnection("Data Source=:memory:");
		conn.Open();
		db = conn.Handle;
		Funcs.Register(conn, this);
	}

	public long LastRowCount => lastRowCount;
	public bool ObjectExists(string name)
	{
		name = Regex.Replace(name, @"^(\[?dbo\]?\.)|[\[\]]", "", RegexOptions.IgnoreCase);
		if (procs.ContainsKey(name)) return true;
		using var cmd = conn.CreateCommand();
		cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE name = $n COLLATE NOCASE";
		cmd.Parameters.AddWithValue("$n", name);
		return (long)cmd.ExecuteScalar() > 0;
	}

	// ---------------------------------------------------------------- entry points

	public void LoadScript(string path)
	{
		string text = File.ReadAllText(path);
		var batches = Regex.Split(text, @"^[ \t]*GO[ \t]*(?:--[^\n]*)?\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
		int line = 1;
		foreach (var batch in batches)
		{
			try { if (batch.Trim().Length > 0) RunBatch(batch, new List<object>()); }
			catch (SqlError e)
			{
				int first = line + batch.TakeWhile(char.IsWhiteSpace).Count(c => c == '\n');
				throw new SqlError(e.Number, $"{Path.GetFileName(path)}, batch at line {first}: {e.Message}");
			}
			line += batch.Count(c => c == '\n');
		}
	}

	public void RunBatch(string sql, List<object> output)
	{
		lock (gate)
		{
			var toks = TSql.Tokenize(sql);
			int k = 0;
			if (toks.Count > 0 && toks[0].Is("CREATE")) k = 1;
			if (toks.Count > 2 && toks[0].Is("CREATE") && toks[1].Is("OR") && toks[2].Is("ALTER")) k = 3;
			if (toks.Count > 0 && toks[0].Is("ALTER")) k = 1;
			if (k > 0 && toks.Count > k && (toks[k].Is("PROC") || toks[k].Is("PROCEDURE"))) { DefineProc(toks, k + 1); return; }
			if (k > 0 && toks.Count > k && toks[k].Is("VIEW")) { DefineView(toks, k + 1, k != 1 || toks[0].Is("ALTER")); return; }
			var ctx = new Ctx { Output = output };
			try { Run(TSql.Parse(toks), ctx); }
			finally { DropTemps(ctx); }
		}
	}

	public int RunRpc(string name, List<ProcArg> args, List<object> output)
	{
		lock (gate)
		{
			name = ProcName(name);
			if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) return ExecuteSql(args, output, 0);
			if (!procs.TryGetValue(name, out var proc)) throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
			return RunProc(proc, args, output, 0);
		}
	}

	public void Savepoint(string verb, string name, bool ignoreErrors)
	{
		lock (gate)
		{
			try
			{
				Exec($"{verb} {name}");
				if (verb == "ROLLBACK TO") Exec($"RELEASE {name}");
			}
			catch (SqlError) when (ignoreErrors) { }
		}
	}

	void Exec(string sql)
	{
		if (raw.sqlite3_exec(db, sql) != 0) throw new SqlError(50000, raw.sqlite3_errmsg(db).utf8_to_string());
	}

	static string ProcName(string name)
	{
		name = name.Trim();
		int semi = name.IndexOf(';');
		if (semi >= 0) name = name[..semi];
		var parts = name.Split('.');
		return parts[^1].Trim('[', ']', ' ');
	}

	// ---------------------------------------------------------------- definitions

	static string ReadName(List<Tok> toks, ref int i)
	{
		string name = toks[i++].T;
		while (i + 1 < toks.Count && toks[i].K == TK.Dot) { name = toks[i + 1].T; i += 2; }
		return name;
	}

	void DefineProc(List<Tok> toks, int i)
	{
		var proc = new Proc { Name = ReadName(toks, ref i) };
		if (i < toks.Count && toks[i].K == TK.Semi) i += 2;
		while (i < toks.Count && !toks[i].Is("AS"))
		{
			var t = toks[i];
			if (t.K == TK.Var)
			{
				i++;
				if (toks[i].Is("AS")) i++;
				var p = new ProcParam { Name = t.T, Type = TSql.ReadType(toks, ref i) };
				if (i < toks.Count && toks[i].IsOp("="))
				{
					i++;
					p.Default = new List<Tok>();
					if (toks[i].IsOp("-") || toks[i].IsOp("+")) p.Default.Add(toks[i++]);
					p.Default.Add(toks[i++]);
				}
				while (i < toks.Count && (toks[i].Is("OUTPUT") || toks[i].Is("OUT") || toks[i].Is("READONLY")))
					p.Output |= !toks[i++].Is("READONLY");
				proc.Params.Add(p);
				continue;
			}
			if (t.Is("WITH")) { i += 2; continue; }
			i++;
		}
		proc.Body = TSql.Parse(toks.GetRange(i + 1, toks.Count - i - 1));
		procs[proc.Name] = proc;
	}

	void DefineView(List<Tok> toks, int i, bool replace)
	{
		string name = ReadName(toks, ref i);
		if (replace) Exec($"DROP VIEW IF EXISTS [{name}]");
		List<Tok> colNames = null;
		if (toks[i].K == TK.LP)
		{
			int close = toks.FindIndex(i, t => t.K == TK.RP);
			colNames = toks.GetRange(i + 1, close - i - 1).Where(t => t.K != TK.Comma).ToList();
			i = close + 1;
		}
		while (i < toks.Count && !toks[i].Is("AS")) i++;
		var select = toks.GetRange(i + 1, toks.Count - i - 1);
		while (select.Count > 0 && select[^1].K == TK.Semi) select.RemoveAt(select.Count - 1);
		string cols = colNames == null ? "" : "(" + string.Join(", ", colNames.Select(c => "[" + c.T + "]")) + ")";
		Exec($"CREATE VIEW [{name}] {cols} AS {TSql.Translate(select)}");
		var ctx = new Ctx { Output = new List<object>() };
		var probe = new List<Tok>(select) { };
		var rs = Query($"SELECT * FROM [{name}] LIMIT 0", select, ctx);
		var map = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
		for (int c = 0; c < rs.Names.Count; c++) if (!rs.Guessed[c] && !map.ContainsKey(rs.Names[c])) map[rs.Names[c]] = rs.Types[c];
		catalog[name] = map;
	}

	void CreateTable(List<Tok> toks, Ctx ctx)
	{
		int i = 2;
		string name = ReadName(toks, ref i);
		int lp = i, rp = toks.Count - 1;
		for (int depth = 0, j = lp; j < toks.Count; j++)
		{
			if (toks[j].K == TK.LP) depth++;
			if (toks[j].K == TK.RP && --depth == 0) { rp = j; break; }
		}
		var defs = TSql.SplitTop(toks, lp + 1, rp);
		var cols = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
		var parts = new List<string>();
		bool identity = defs.Any(d => d.Any(t => t.Is("IDENTITY")));
		foreach (var def in defs)
		{
			if (def.Count == 0) continue;
			var d = Clean(def);
			if (d[0].K == TK.Ident && (d[0].Is("CONSTRAINT") || d[0].Is("PRIMARY") || d[0].Is("UNIQUE") || d[0].Is("FOREIGN") || d[0].Is("CHECK") || d[0].Is("INDEX")))
			{
				if (d[0].Is("INDEX") || identity && d.Any(t => t.Is("PRIMARY"))) continue;
				parts.Add(TSql.Translate(d));
				continue;
			}
			string col = d[0].T;
			if (d.Count > 1 && d[1].Is("AS"))
			{
				var expr = d.Skip(2).Where(t => !t.Is("PERSISTED")).ToList();
				var hint = Hint(expr, ctx, new List<Tok>());
				cols[col] = hint;
				parts.Add($"[{col}] {hint?.Decl} GENERATED ALWAYS AS ({TSql.Translate(expr)}) VIRTUAL");
				continue;
			}
			int k = 1;
			var type = TSql.ReadType(d, ref k);
			var rest = d.Skip(k).ToList();
			cols[col] = type;
			if (rest.Any(t => t.Is("IDENTITY")))
			{
				parts.Add($"[{col}] integer PRIMARY KEY AUTOINCREMENT");
				continue;
			}
			if (identity) for (int j = 0; j + 1 < rest.Count; j++) if (rest[j].Is("PRIMARY") && rest[j + 1].Is("KEY")) { rest[j] = new Tok(TK.Ident, "UNIQUE"); rest.RemoveAt(j + 1); }
			// DEFAULT getdate() needs parentheses in SQLite
			for (int j = 0; j + 1 < rest.Count; j++)
				if (rest[j].Is("DEFAULT") && rest[j + 1].K == TK.Ident && !rest[j + 1].Is("NULL"))
				{
					int end = j + 2;
					if (end < rest.Count && rest[end].K == TK.LP) { for (int depth = 0; end < rest.Count; end++) { if (rest[end].K == TK.LP) depth++; if (rest[end].K == TK.RP && --depth == 0) break; } end++; }
					rest.Insert(end, new Tok(TK.RP, ")")); rest.Insert(j + 1, new Tok(TK.LP, "("));
				}
			string extra = "";
			if (type.Name is "timestamp" or "rowversion") { type = SqlType.VarBinary; extra = " DEFAULT (randomblob(8))"; cols[col] = type; }
			if (type.IsString) extra += " COLLATE NOCASE";
			parts.Add($"[{col}] {type.Decl}{extra} {(rest.Count > 0 ? TSql.Translate(rest) : "")}");
		}
		Exec($"CREATE TABLE [{name}] ({string.Join(",\n", parts)})");
		catalog[name] = cols;
		if (name.StartsWith('#')) ctx.TempTables.Add(name);
	}

	/// <summary>Drops SQL Server-only clauses: CLUSTERED, WITH (..) options, ON [PRIMARY], COLLATE x, NOT FOR REPLICATION.</summary>
	static List<Tok> Clean(List<Tok> d)
	{
		var r = new List<Tok>();
		for (int j = 0; j < d.Count; j++)
		{
			var t = d[j];
			if (t.Is("CLUSTERED") || t.Is("NONCLUSTERED") || t.Is("ROWGUIDCOL") || t.Is("SPARSE")) continue;
			if (t.Is("COLLATE")) { j++; continue; }
			if (t.Is("NOT") && j + 2 < d.Count && d[j + 1].Is("FOR") && d[j + 2].Is("REPLICATION")) { j += 2; continue; }
			if (t.Is("ON") && j + 1 < d.Count && !d[j + 1].Is("DELETE") && !d[j + 1].Is("UPDATE") && !(j + 2 < d.Count && d[j + 2].K is TK.LP or TK.Dot)) { j++; continue; }
			if (t.Is("WITH") && j + 1 < d.Count && d[j + 1].K == TK.LP)
			{
				for (int depth = 0, m = j + 1; m < d.Count; m++) { if (d[m].K == TK.LP) depth++; if (d[m].K == TK.RP && --depth == 0) { j = m; break; } }
				continue;
			}
			r.Add(t);
		}
		return r;
	}

	// ---------------------------------------------------------------- statements

	Flow Run(List<Stmt> stmts, Ctx ctx)
	{
		foreach (var s in stmts)
		{
			var f = Exec(s, ctx);
			if (f != Flow.Next) return f;
		}
		return Flow.Next;
	}

	Flow Exec(Stmt s, Ctx ctx)
	{
		var t = s.Toks;
		switch (s.Kind)
		{
			case "NOOP": case "END": case "ELSE": case "SQL" when t.Count == 0: return Flow.Next;
			case "BLOCK": return Run(s.Block, ctx);
			case "IF":
				if (Truth(t, ctx)) return Exec(s.Then, ctx);
				return s.Else != null ? Exec(s.Else, ctx) : Flow.Next;
			case "WHILE":
				for (int n = 0; n < 1_000_000 && Truth(t, ctx); n++)
				{
					var f = Exec(s.Then, ctx);
					if (f == Flow.Break) break;
					if (f == Flow.Return) return f;
				}
				return Flow.Next;
			case "BREAK": return Flow.Break;
			case "CONTINUE": return Flow.Continue;
			case "RETURN":
				if (t.Count > 1) ctx.Return = (int)(long)SqlType.Int.Coerce(Eval(t.GetRange(1, t.Count - 1), ctx));
				return Flow.Return;
			case "DECLARE":
				foreach (var item in TSql.SplitTop(t, 1))
				{
					int i = 1;
					if (item[i].Is("AS")) i++;
					if (item[i].Is("TABLE") || item[i].Is("CURSOR")) throw new SqlError(50000, "The stand-in does not support table variables or cursors.");
					var v = new Var { Type = TSql.ReadType(item, ref i) };
					if (i < item.Count && item[i].IsOp("=")) v.Value = v.Type.Coerce(Eval(item.GetRange(i + 1, item.Count - i - 1), ctx));
					ctx.Vars[item[0].T] = v;
				}
				return Flow.Next;
			case "SET":
				if (t.Count > 2 && t[1].K == TK.Var)
				{
					var v = Variable(t[1].T, ctx);
					var expr = t.GetRange(3, t.Count - 3);
					object value = Eval(expr, ctx);
					if (t[2].IsOp("+=")) value = Funcs.Add(v.Value, value);
					if (t[2].IsOp("-=")) value = Funcs.Add(v.Value, Funcs.Negate(value));
					v.Value = v.Type.Coerce(value);
				}
				return Flow.Next;
			case "EXEC": return ExecProc(t, ctx);
			case "RAISERROR":
			{
				var args = TSql.SplitTop(t, 2, t.Count - 1);
				string msg = Funcs.ToText(Eval(args[0], ctx));
				long sev = args.Count > 1 ? (long)SqlType.Int.Coerce(Eval(args[1], ctx)) : 16;
				for (int a = 3; a < args.Count; a++) msg = new Regex("%[sdi]").Replace(msg, Funcs.ToText(Eval(args[a], ctx)), 1);
				if (sev >= 11) throw new SqlError(50000, msg);
				return Flow.Next;
			}
			case "THROW":
			{
				var args = TSql.SplitTop(t, 1);
				if (args[0].Count == 0) throw new SqlError(50000, "THROW without arguments is not supported by the stand-in.");
				throw new SqlError((int)(long)SqlType.Int.Coerce(Eval(args[0], ctx)), Funcs.ToText(Eval(args[1], ctx)));
			}
			case "CREATE":
				if (t.Count > 1 && t[1].Is("TABLE")) { CreateTable(t, ctx); return Flow.Next; }
				if (t.Count > 1 && (t[1].Is("PROC") || t[1].Is("PROCEDURE") || t[1].Is("VIEW")))
					throw new SqlError(111, "'CREATE " + t[1].T.ToUpperInvariant() + "' must be the first statement in a query batch.");
				Query(TSql.Translate(Clean(t)), t, ctx);
				return Flow.Next;
			case "DROP":
			{
				int i = 2;
				bool ifExists = t.Count > 3 && t[2].Is("IF") && t[3].Is("EXISTS");
				if (ifExists) i = 4;
				string name = ReadName(t, ref i);
				if (t[1].Is("PROC") || t[1].Is("PROCEDURE"))
				{
					if (!procs.Remove(name) && !ifExists) throw new SqlError(3701, $"Cannot drop the procedure '{name}', because it does not exist.");
					return Flow.Next;
				}
				Query(TSql.Translate(t), t, ctx);
				catalog.Remove(name);
				return Flow.Next;
			}
			case "ALTER":
				if (t.Any(x => x.Is("CONSTRAINT") || x.Is("FOREIGN") || x.Is("CHECK") || x.Is("NOCHECK"))) return Flow.Next;
				Query(TSql.Translate(t), t, ctx);
				return Flow.Next;
			case "TRUNCATE":
			{
				int i = 2;
				string name = ReadName(t, ref i);
				Query($"DELETE FROM [{name}]", t, ctx);
				return Flow.Next;
			}
			case "SELECT":
				if (SelectAssign(t, ctx)) return Flow.Next;
				Query(TSql.Translate(t), t, ctx);
				return Flow.Next;
			case "INSERT": case "UPDATE": case "DELETE": case "SQL": case "WITH":
				Query(TSql.Translate(t), t, ctx);
				return Flow.Next;
			default:
				if (t[0].K is TK.Ident or TK.QIdent && procs.ContainsKey(t[0].T)) return ExecProc(t, ctx);
				Query(TSql.Translate(t), t, ctx);
				return Flow.Next;
		}
	}

	Var Variable(string name, Ctx ctx) => ctx.Vars.TryGetValue(name, out var v) ? v
		: throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");

	bool Truth(List<Tok> cond, Ctx ctx)
	{
		var toks = new List<Tok> { new(TK.Ident, "CASE"), new(TK.Ident, "WHEN") };
		toks.AddRange(cond);
		toks.AddRange(TSql.Tokenize("THEN 1 ELSE 0 END"));
		return Eval(toks, ctx) is long n && n != 0;
	}

	object Eval(List<Tok> expr, Ctx ctx)
	{
		var toks = new List<Tok> { new(TK.Ident, "SELECT") };
		toks.AddRange(expr);
		var rs = Query(TSql.Translate(toks), toks, ctx, emit: false);
		return rs.Rows.Count > 0 ? rs.Rows[0][0] : null;
	}

	/// <summary>SELECT @x = expr, ... FROM ...: assigns the values of the last row.</summary>
	bool SelectAssign(List<Tok> t, Ctx ctx)
	{
		int i = 1;
		if (i < t.Count && t[i].Is("DISTINCT")) i++;
		if (i < t.Count && t[i].Is("TOP")) i += 2;
		if (!(i + 1 < t.Count && t[i].K == TK.Var && t[i + 1].IsOp("="))) return false;
		int end = SelectListEnd(t, i);
		var items = TSql.SplitTop(t, i, end);
		var toks = t.GetRange(0, i);
		var targets = new List<Var>();
		foreach (var item in items)
		{
			if (toks.Count > i) toks.Add(new Tok(TK.Comma, ","));
			targets.Add(Variable(item[0].T, ctx));
			toks.AddRange(item.Skip(2));
		}
		toks.AddRange(t.Skip(end));
		var rs = Query(TSql.Translate(toks), toks, ctx, emit: false);
		foreach (var row in rs.Rows)
			for (int c = 0; c < targets.Count; c++) targets[c].Value = targets[c].Type.Coerce(row[c]);
		lastRowCount = rs.Rows.Count;
		return true;
	}

	static int SelectListEnd(List<Tok> t, int i)
	{
		for (int depth = 0; i < t.Count; i++)
		{
			if (t[i].K == TK.LP) depth++;
			if (t[i].K == TK.RP) depth--;
			if (depth == 0 && (t[i].Is("FROM") || t[i].Is("INTO") || t[i].Is("WHERE") || t[i].Is("GROUP") || t[i].Is("ORDER") || t[i].Is("UNION") || t[i].Is("HAVING"))) break;
		}
		return i;
	}

	// ---------------------------------------------------------------- procedures

	Flow ExecProc(List<Tok> t, Ctx ctx)
	{
		int i = t[0].Is("EXEC") || t[0].Is("EXECUTE") ? 1 : 0;
		Var rc = null;
		if (i + 1 < t.Count && t[i].K == TK.Var && t[i + 1].IsOp("=")) { rc = Variable(t[i].T, ctx); i += 2; }
		string name = ReadName(t, ref i);
		var args = new List<ProcArg>();
		var targets = new List<Var>();
		if (i < t.Count)
			foreach (var a in TSql.SplitTop(t, i))
			{
				if (a.Count == 0) continue;
				var arg = new ProcArg();
				int k = 0;
				if (a.Count > 2 && a[0].K == TK.Var && a[1].IsOp("=")) { arg.Name = a[0].T; k = 2; }
				var expr = a.Skip(k).ToList();
				if (expr.Count > 1 && (expr[^1].Is("OUTPUT") || expr[^1].Is("OUT"))) { arg.Output = true; expr.RemoveAt(expr.Count - 1); }
				Var target = arg.Output && expr.Count == 1 && expr[0].K == TK.Var ? Variable(expr[0].T, ctx) : null;
				arg.Value = expr.Count == 1 && expr[0].K == TK.Var ? Variable(expr[0].T, ctx).Value
					: expr.Count == 1 && expr[0].Is("DEFAULT") ? null : Eval(expr, ctx);
				if (expr.Count == 1 && expr[0].K == TK.Ident && !expr[0].Is("NULL") && !expr[0].Is("DEFAULT")) arg.Value = expr[0].T; // bare word: a string
				args.Add(arg); targets.Add(target);
			}
		int status;
		if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) status = ExecuteSql(args, ctx.Output, ctx.Depth + 1);
		else if (!procs.TryGetValue(name, out var proc)) throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
		else status = RunProc(proc, args, ctx.Output, ctx.Depth + 1);
		for (int k = 0; k < args.Count; k++)
			if (targets[k] != null) targets[k].Value = targets[k].Type.Coerce(args[k].Value);
		if (rc != null) rc.Value = (long)status;
		return Flow.Next;
	}

	int RunProc(Proc proc, List<ProcArg> args, List<object> output, int depth)
	{
		if (depth > 32) throw new SqlError(217, "Maximum stored procedure nesting level exceeded (limit 32).");
		var ctx = new Ctx { Output = output, Depth = depth };
		var bound = new Dictionary<ProcParam, ProcArg>();
		int pos = 0;
		foreach (var a in args)
		{
			ProcParam p;
			if (string.IsNullOrEmpty(a.Name)) p = pos < proc.Params.Count ? proc.Params[pos++] : throw new SqlError(8144, $"Procedure or function {proc.Name} has too many arguments specified.");
			else
			{
				string n = a.Name.StartsWith('@') ? a.Name : "@" + a.Name;
				p = proc.Params.FirstOrDefault(x => x.Name.Equals(n, StringComparison.OrdinalIgnoreCase))
					?? throw new SqlError(8145, $"{n} is not a parameter for procedure {proc.Name}.");
			}
			bound[p] = a;
		}
		foreach (var p in proc.Params)
		{
			object value;
			if (bound.TryGetValue(p, out var a)) value = a.Value;
			else if (p.Default != null) value = Eval(p.Default, ctx);
			else throw new SqlError(201, $"Procedure or function '{proc.Name}' expects parameter '{p.Name}', which was not supplied.");
			ctx.Vars[p.Name] = new Var { Type = p.Type, Value = p.Type.Coerce(value) };
		}
		try { Run(proc.Body, ctx); }
		finally { DropTemps(ctx); }
		foreach (var (p, a) in bound)
			if (a.Output) { a.Value = ctx.Vars[p.Name].Value; a.Type = p.Type; }
		return ctx.Return ?? 0;
	}

	int ExecuteSql(List<ProcArg> args, List<object> output, int depth)
	{
		var ctx = new Ctx { Output = output, Depth = depth };
		string sql = Funcs.ToText(args[0].Value);
		var decl = args.Count > 1 && args[1].Value != null ? TSql.Tokenize(Funcs.ToText(args[1].Value)) : new List<Tok>();
		var outputs = new List<(ProcArg, string)>();
		foreach (var d in TSql.SplitTop(decl))
		{
			if (d.Count == 0) continue;
			int i = 1;
			var type = TSql.ReadType(d, ref i);
			var a = args.Skip(2).FirstOrDefault(x => string.Equals(x.Name, d[0].T, StringComparison.OrdinalIgnoreCase));
			ctx.Vars[d[0].T] = new Var { Type = type, Value = type.Coerce(a?.Value) };
			if (a != null && a.Output) { a.Type = type; outputs.Add((a, d[0].T)); }
		}
		try { Run(TSql.Parse(TSql.Tokenize(sql)), ctx); }
		finally { DropTemps(ctx); }
		foreach (var (a, n) in outputs) a.Value = ctx.Vars[n].Value;
		return 0;
	}

	void DropTemps(Ctx ctx)
	{
		foreach (var t in ctx.TempTables) { try { Exec($"DROP TABLE IF EXISTS [{t}]"); } catch (SqlError) { } catalog.Remove(t); }
		ctx.TempTables.Clear();
	}

	// ---------------------------------------------------------------- running SQL on SQLite

	/// <summary>Runs one translated statement; a result set goes to the output (when emit), a row count too.</summary>
	ResultSet Query(string sql, List<Tok> original, Ctx ctx, bool emit = true)
	{
		if (raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt) != 0)
			throw Error(sql);
		try
		{
			for (int p = 1, n = raw.sqlite3_bind_parameter_count(stmt); p <= n; p++)
			{
				string name = raw.sqlite3_bind_parameter_name(stmt, p).utf8_to_string();
				var v = Variable(name.ToLowerInvariant(), ctx).Value;
				switch (v)
				{
					case null: raw.sqlite3_bind_null(stmt, p); break;
					case long l: raw.sqlite3_bind_int64(stmt, p, l); break;
					case double d: raw.sqlite3_bind_double(stmt, p, d); break;
					case byte[] b: raw.sqlite3_bind_blob(stmt, p, b); break;
					default: raw.sqlite3_bind_text(stmt, p, Funcs.ToText(v)); break;
				}
			}
			int cols = raw.sqlite3_column_count(stmt);
			var rs = new ResultSet();
			var decl = new string[cols];
			for (int c = 0; c < cols; c++)
			{
				string name = raw.sqlite3_column_name(stmt, c).utf8_to_string() ?? "";
				rs.Names.Add(Regex.IsMatch(name, @"[()'@+*/|,]|^\d|^NULL$|^-") ? "" : name);
				decl[c] = raw.sqlite3_column_decltype(stmt, c).utf8_to_string();
			}
			int rc;
			while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
			{
				var row = new object[cols];
				for (int c = 0; c < cols; c++)
					row[c] = raw.sqlite3_column_type(stmt, c) switch
					{
						raw.SQLITE_INTEGER => raw.sqlite3_column_int64(stmt, c),
						raw.SQLITE_FLOAT => raw.sqlite3_column_double(stmt, c),
						raw.SQLITE_TEXT => raw.sqlite3_column_text(stmt, c).utf8_to_string(),
						raw.SQLITE_BLOB => raw.sqlite3_column_blob(stmt, c).ToArray(),
						_ => null
					};
				rs.Rows.Add(row);
			}
			if (rc != raw.SQLITE_DONE) throw Error(sql);
			if (cols == 0)
			{
				lastRowCount = raw.sqlite3_changes(db);
				ushort cmd = original[0].Is("INSERT") ? (ushort)0xC3 : original[0].Is("UPDATE") ? (ushort)0xC5 : original[0].Is("DELETE") ? (ushort)0xC4 : (ushort)0;
				if (cmd != 0 && emit) ctx.Output.Add(new RowCount { Command = cmd, Rows = lastRowCount });
				return rs;
			}
			lastRowCount = rs.Rows.Count;
			var hints = Hints(original, ctx);
			for (int c = 0; c < cols; c++)
			{
				SqlType type = decl[c] != null && SqlType.Parse(decl[c]) is var dt && dt.Known ? dt : null;
				type ??= hints != null && c < hints.Count ? hints[c] : null;
				type ??= Lookup(rs.Names[c], original, referencedOnly: true);
				rs.Guessed.Add(type == null);
				rs.Types.Add(type ?? FromValues(rs.Rows.Select(r => r[c])));
			}
			if (emit) ctx.Output.Add(rs);
			return rs;
		}
		finally { raw.sqlite3_finalize(stmt); }
	}

	SqlError Error(string sql)
	{
		int code = raw.sqlite3_extended_errcode(db);
		string msg = raw.sqlite3_errmsg(db).utf8_to_string();
		Console.Error.WriteLine($"sqlite: {msg}\n  in: {sql}");
		var m = Regex.Match(msg, @"no such table: (\S+)");
		if (m.Success) return new SqlError(208, $"Invalid object name '{m.Groups[1].Value}'.");
		m = Regex.Match(msg, @"no such column: (\S+)");
		if (m.Success) return new SqlError(207, $"Invalid column name '{m.Groups[1].Value.Split('.')[^1]}'.");
		m = Regex.Match(msg, "near \"(.*)\": syntax error");
		if (m.Success) return new SqlError(102, $"Incorrect syntax near '{m.Groups[1].Value.Trim('[', ']')}'.");
		return code switch
		{
			raw.SQLITE_CONSTRAINT_UNIQUE or raw.SQLITE_CONSTRAINT_PRIMARYKEY => new SqlError(2627, $"Violation of PRIMARY KEY or UNIQUE constraint. Cannot insert duplicate key ({msg})."),
			raw.SQLITE_CONSTRAINT_NOTNULL => new SqlError(515, $"Cannot insert the value NULL into column '{msg.Split('.')[^1]}'; column does not allow nulls. INSERT fails."),
			raw.SQLITE_CONSTRAINT_FOREIGNKEY or raw.SQLITE_CONSTRAINT_CHECK => new SqlError(547, $"The statement conflicted with a constraint ({msg})."),
			_ => new SqlError(102, $"{msg} (in: {sql})")
		};
	}

	static SqlType FromValues(IEnumerable<object> values)
	{
		var present = values.Where(v => v != null).ToList();
		if (present.Count == 0) return SqlType.NVarChar;
		if (present.All(v => v is long)) return present.All(v => (long)v is >= int.MinValue and <= int.MaxValue) ? SqlType.Int : SqlType.BigInt;
		if (present.All(v => v is long or double)) return SqlType.Float;
		if (present.All(v => v is byte[])) return SqlType.VarBinary;
		return SqlType.NVarChar;
	}

	// ---------------------------------------------------------------- column types of expressions

	/// <summary>Names of catalog tables and views that the statement mentions.</summary>
	List<string> Referenced(List<Tok> toks) =>
		toks.Where(t => t.K is TK.Ident or TK.QIdent && catalog.ContainsKey(t.T)).Select(t => t.T).Distinct(StringComparer.OrdinalIgnoreCase).ToList();

	SqlType Lookup(string column, List<Tok> toks, bool referencedOnly)
	{
		if (string.IsNullOrEmpty(column)) return null;
		foreach (var table in Referenced(toks))
			if (catalog[table].TryGetValue(column, out var t) && t != null) return t;
		if (referencedOnly) return null;
		foreach (var table in catalog.Values)
			if (table.TryGetValue(column, out var t) && t != null) return t;
		return null;
	}

	/// <summary>Types of the select-list items (null where not known; the list stops at the first *).</summary>
	List<SqlType> Hints(List<Tok> t, Ctx ctx)
	{
		int i = t.FindIndex(x => x.Is("SELECT"));
		if (i < 0) return null;
		i++;
		if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
		if (i < t.Count && t[i].Is("TOP")) { i += 2; if (i < t.Count && t[i].Is("PERCENT")) i++; }
		var res = new List<SqlType>();
		foreach (var item in TSql.SplitTop(t, i, SelectListEnd(t, i)))
		{
			if (item.Count == 0 || item[^1].IsOp("*")) break;
			var expr = item;
			if (item.Count >= 3 && item[^2].Is("AS")) expr = item.GetRange(0, item.Count - 2);
			else if (item.Count >= 3 && item[0].IsName && item[1].IsOp("=")) expr = item.GetRange(2, item.Count - 2);
			else if (item.Count >= 2 && (item[^1].IsName || item[^1].K == TK.Str) && item[^2].K != TK.Dot && item[^2].K != TK.Op) expr = item.GetRange(0, item.Count - 1);
			res.Add(Hint(expr, ctx, t));
		}
		return res;
	}

	SqlType Hint(List<Tok> e, Ctx ctx, List<Tok> stmt)
	{
		while (e.Count > 2 && e[0].K == TK.LP && e[^1].K == TK.RP) e = e.GetRange(1, e.Count - 2);
		if (e.Count == 0) return null;
		if (e.Count == 1 && e[0].K == TK.Var) return ctx.Vars.TryGetValue(e[0].T, out var v) ? v.Type : null;
		if (e.Count == 1 && e[0].K == TK.Str) return SqlType.Parse("varchar");
		if (e.All(x => x.K is TK.Ident or TK.QIdent or TK.Dot) && e[^1].IsName) return Lookup(e[^1].T, stmt, referencedOnly: false);
		if (e.Count >= 3 && e[0].K == TK.Ident && e[1].K == TK.LP && e[^1].K == TK.RP && TSql.SplitTop(e, 2, e.Count - 1) is var args
			&& Close(e, 1) == e.Count - 1)
		{
			switch (e[0].T.ToUpperInvariant())
			{
				case "CAST":
				{
					int at = e.FindLastIndex(x => x.Is("AS")) + 1;
					return TSql.ReadType(e, ref at);
				}
				case "CONVERT": { int at = 0; return TSql.ReadType(args[0], ref at); }
				case "ISNULL": case "COALESCE": case "MAX": case "MIN": case "SUM": case "AVG": case "NULLIF": return Hint(args[0], ctx, stmt);
				case "COUNT": case "LEN": case "DATEDIFF": case "DATEPART": case "YEAR": case "MONTH": case "DAY": case "CHARINDEX": return SqlType.Int;
				case "GETDATE": case "GETUTCDATE": case "DATEADD": return SqlType.DateTime;
				case "SCOPE_IDENTITY": return SqlType.Parse("decimal(38,0)");
			}
		}
		// arithmetic: the widest type of the columns and variables in it (strings joined: nvarchar of any length)
		if (e.Any(x => x.K == TK.Op && x.T is "+" or "-" or "*" or "/"))
		{
			var types = e.Select((x, k) => x.K == TK.Var ? Hint(new List<Tok> { x }, ctx, stmt)
				: x.IsName && (k + 1 >= e.Count || e[k + 1].K != TK.LP) && (k + 1 >= e.Count || e[k + 1].K != TK.Dot) ? Lookup(x.T, stmt, referencedOnly: false) : null).Where(x => x != null).ToList();
			return (types.Any(x => x.IsString) ? SqlType.NVarChar : null) ?? types.FirstOrDefault(x => x.Name.EndsWith("money")) ?? types.FirstOrDefault(x => x.Name == "decimal")
				?? types.FirstOrDefault(x => x.Name is "float" or "real") ?? types.FirstOrDefault(x => x.IsDate);
		}
		return null;
	}

	static int Close(List<Tok> e, int open)
	{
		for (int depth = 0, i = open; i < e.Count; i++)
		{
			if (e[i].K == TK.LP) depth++;
			if (e[i].K == TK.RP && --depth == 0) return i;
		}
		return -1;
	}
}

/// <summary>Functions registered in SQLite for the T-SQL that it lacks, and date/text helpers.</summary>
public static class Funcs
{
	public static string SqliteVersion = "";
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static string FormatDate(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

	public static DateTime? ParseDate(object v)
	{
		if (v is DateTime dt) return dt;
		if (v is not string s) return null;
		s = s.Trim();
		string[] formats = { "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff" };
		if (DateTime.TryParseExact(s, formats, Inv, DateTimeStyles.None, out dt)) return dt;
		if (DateTime.TryParse(s, Inv, DateTimeStyles.None, out dt)) return dt;
		return null;
	}

	public static string ToText(object v) => v switch
	{
		null => null,
		double d => d.ToString("0.############", Inv),
		byte[] b => Convert.ToHexString(b),
		IFormattable f => f.ToString(null, Inv),
		_ => v.ToString()
	};

	static object N(object v) => v is DBNull ? null : v;

	static bool Number(object v, out double d)
	{
		d = 0;
		if (v is long l) { d = l; return true; }
		if (v is double x) { d = x; return true; }
		return v is string s && double.TryParse(s.Trim(), NumberStyles.Float, Inv, out d);
	}

	public static object Negate(object v) => v switch { long l => -l, double d => -d, _ => Number(v, out var x) ? -x : v };

	/// <summary>T-SQL `+`: NULL + x = NULL, string + string joins, numbers add, date + n adds days.</summary>
	public static object Add(object a, object b)
	{
		a = N(a); b = N(b);
		if (a == null || b == null) return null;
		if (a is string sa && b is string sb) return sa + sb;
		if (a is long la && b is long lb) return la + lb;
		if (a is string da && b is long or double && ParseDate(da) is DateTime d1 && !Number(da, out _)) return FormatDate(d1.AddDays(Convert.ToDouble(b)));
		if (Number(a, out var x) && Number(b, out var y))
			return a is double || b is double || x + y != Math.Floor(x + y) || ToText(a).Contains('.') || ToText(b).Contains('.') ? x + y : (object)(long)(x + y);
		return ToText(a) + ToText(b);
	}

	static DateTime Date(object v) => ParseDate(N(v)) ?? throw new InvalidOperationException("Conversion failed when converting date and/or time from character string.");

	static long Part(string part, DateTime d) => part switch
	{
		"year" or "yy" or "yyyy" => d.Year,
		"quarter" or "qq" or "q" => (d.Month - 1) / 3 + 1,
		"month" or "mm" or "m" => d.Month,
		"dayofyear" or "dy" or "y" => d.DayOfYear,
		"day" or "dd" or "d" => d.Day,
		"week" or "wk" or "ww" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1,
		"weekday" or "dw" or "w" => (int)d.DayOfWeek + 1,
		"hour" or "hh" => d.Hour,
		"minute" or "mi" or "n" => d.Minute,
		"second" or "ss" or "s" => d.Second,
		"millisecond" or "ms" => d.Millisecond,
		_ => throw new InvalidOperationException($"Invalid date part '{part}'.")
	};

	static object DateDiff(string part, DateTime a, DateTime b) => part switch
	{
		"year" or "yy" or "yyyy" => (long)(b.Year - a.Year),
		"quarter" or "qq" or "q" => (long)((b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3),
		"month" or "mm" or "m" => (long)((b.Year - a.Year) * 12 + b.Month - a.Month),
		"week" or "wk" or "ww" => (long)Math.Floor((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7),
		"hour" or "hh" => (long)(new DateTime(b.Year, b.Month, b.Day, b.Hour, 0, 0) - new DateTime(a.Year, a.Month, a.Day, a.Hour, 0, 0)).TotalHours,
		"minute" or "mi" or "n" => (long)(new DateTime(b.Year, b.Month, b.Day, b.Hour, b.Minute, 0) - new DateTime(a.Year, a.Month, a.Day, a.Hour, a.Minute, 0)).TotalMinutes,
		"second" or "ss" or "s" => (long)(b.AddMilliseconds(-b.Millisecond) - a.AddMilliseconds(-a.Millisecond)).TotalSeconds,
		"millisecond" or "ms" => (long)(b - a).TotalMilliseconds,
		_ => (long)(b.Date - a.Date).TotalDays
	};

	static DateTime DateAdd(string part, double n, DateTime d) => part switch
	{
		"year" or "yy" or "yyyy" => d.AddYears((int)n),
		"quarter" or "qq" or "q" => d.AddMonths(3 * (int)n),
		"month" or "mm" or "m" => d.AddMonths((int)n),
		"week" or "wk" or "ww" => d.AddDays(7 * (int)n),
		"hour" or "hh" => d.AddHours((int)n),
		"minute" or "mi" or "n" => d.AddMinutes((int)n),
		"second" or "ss" or "s" => d.AddSeconds((int)n),
		"millisecond" or "ms" => d.AddMilliseconds((int)n),
		_ => d.AddDays((int)n)
	};

	/// <summary>CONVERT(type, x [, style]) and CAST(x AS type).</summary>
	static object ConvertTo(string typeText, object v, object style)
	{
		v = N(v);
		var type = SqlType.Parse(typeText);
		if (v == null) return null;
		if (type.IsString && style != null && N(style) != null && (v is string && ParseDate(v) is DateTime d))
		{
			string s = Convert.ToInt32(style) switch
			{
				1 => d.ToString("MM/dd/yy", Inv), 101 => d.ToString("MM/dd/yyyy", Inv), 103 => d.ToString("dd/MM/yyyy", Inv),
				110 => d.ToString("MM-dd-yyyy", Inv), 112 => d.ToString("yyyyMMdd", Inv), 108 => d.ToString("HH:mm:ss", Inv),
				120 => d.ToString("yyyy-MM-dd HH:mm:ss", Inv), 121 => FormatDate(d), 23 => d.ToString("yyyy-MM-dd", Inv),
				126 => d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv), _ => d.ToString("MMM d yyyy h:mmtt", Inv)
			};
			return type.Length > 0 && s.Length > type.Length ? s[..type.Length] : s;
		}
		if (type.IsInteger && v is string str && double.TryParse(str, NumberStyles.Float, Inv, out var dv) && str.Contains('.'))
			throw new InvalidOperationException($"Conversion failed when converting the varchar value '{str}' to data type {type.Name}.");
		if (type.Name == "money" && v is double m) return Math.Round(m, 4);
		if (type.IsString && v is double dd && typeText.Contains("char") && type.Name != "char") return ToText(dd);
		return type.Coerce(v);
	}

	public static void Register(SqliteConnection conn, Engine engine)
	{
		using (var cmd = conn.CreateCommand()) { cmd.CommandText = "select sqlite_version()"; SqliteVersion = (string)cmd.ExecuteScalar(); }
		void F(string name, Func<object[], object> f, bool deterministic = true) => conn.CreateFunction(name, f, deterministic);
		F("tsql_add", a => Add(a[0], a[1]));
		F("tsql_now", a => FormatDate(DateTime.Now), false);
		F("tsql_newid", a => Guid.NewGuid().ToString().ToUpperInvariant(), false);
		F("tsql_rowcount", a => engine.LastRowCount, false);
		F("tsql_object_id", a => N(a[0]) is string s && engine.ObjectExists(s) ? 1L : null, false);
		F("tsql_convert", a => ConvertTo((string)a[0], a[1], a.Length > 2 ? a[2] : null));
		F("tsql_datepart", a => N(a[1]) == null ? null : Part(((string)a[0]).ToLowerInvariant(), Date(a[1])));
		F("tsql_datename", a => N(a[1]) == null ? null : ((string)a[0]).ToLowerInvariant() switch
		{
			"month" or "mm" or "m" => Date(a[1]).ToString("MMMM", Inv),
			"weekday" or "dw" or "w" => Date(a[1]).DayOfWeek.ToString(),
			var p => Part(p, Date(a[1])).ToString(Inv)
		});
		F("tsql_datediff", a => N(a[1]) == null || N(a[2]) == null ? null : DateDiff(((string)a[0]).ToLowerInvariant(), Date(a[1]), Date(a[2])));
		F("tsql_dateadd", a => N(a[1]) == null || N(a[2]) == null ? null : FormatDate(DateAdd(((string)a[0]).ToLowerInvariant(), Convert.ToDouble(a[1], Inv), Date(a[2]))));
		F("tsql_len", a => N(a[0]) == null ? null : (long)ToText(a[0]).TrimEnd(' ').Length);
		F("tsql_charindex", a =>
		{
			if (N(a[0]) == null || N(a[1]) == null) return null;
			int start = a.Length > 2 && N(a[2]) != null ? Math.Max(1, Convert.ToInt32(a[2])) : 1;
			string hay = ToText(a[1]);
			return start > hay.Length ? 0L : (long)(hay.IndexOf(ToText(a[0]), start - 1, StringComparison.OrdinalIgnoreCase) + 1);
		});
		F("tsql_left", a => N(a[0]) == null ? null : ToText(a[0]) is var s && Convert.ToInt32(a[1]) is var n && n < s.Length ? s[..Math.Max(0, n)] : ToText(a[0]));
		F("tsql_right", a => N(a[0]) == null ? null : ToText(a[0]) is var s && Convert.ToInt32(a[1]) is var n && n < s.Length ? s[(s.Length - Math.Max(0, n))..] : ToText(a[0]));
		F("tsql_isnumeric", a => Number(N(a[0]), out _) ? 1L : 0L);
		F("tsql_floor", a => N(a[0]) is long l ? l : N(a[0]) == null ? null : Math.Floor(Convert.ToDouble(a[0], Inv)));
		F("tsql_ceiling", a => N(a[0]) is long l ? l : N(a[0]) == null ? null : Math.Ceiling(Convert.ToDouble(a[0], Inv)));
		F("tsql_replicate", a => N(a[0]) == null ? null : string.Concat(Enumerable.Repeat(ToText(a[0]), Math.Max(0, Convert.ToInt32(a[1])))));
	}
}
