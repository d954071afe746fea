// Stand-in for Microsoft SQL Server (TDS 7.4 over in-memory SQLite): the engine.
// One in-memory SQLite connection behind one lock; runs batches and stored procedures statement by statement,
// keeps a catalog of declared column types so result sets go out with the SQL Server type of each column.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

public sealed class RowCount { public ushort Command; public long Rows; }
public sealed class ProcArg { public string Name; public SqlType Type; public object Value; public bool Output, Default; }
sealed class Var { public SqlType Type; public object Value; }
sealed class ProcParam { public string Name; public SqlType Type; public List<Tok> Default; public bool Output; }
sealed class Proc { public string Name; public List<ProcParam> Params = new(); public List<Stmt> Body; }

sealed class Ctx
{
	public Dictionary<string, Var> Vars = new();
	public List<object> Output;
	public int? Return;
}

enum Flow { Next, Return }

public sealed class Engine
{
	readonly SqliteConnection conn;
	readonly sqlite3 db;
	readonly object gate = new();
	readonly Dictionary<string, Proc> procs = new(StringComparer.OrdinalIgnoreCase);
	readonly Dictionary<string, Dictionary<string, SqlType>> catalog = new(StringComparer.OrdinalIgnoreCase);

	public Engine()
	{
		conn = new SqliteConnection("Data Source=:memory:");
		conn.Open();
		db = conn.Handle;
		Funcs.Register(conn);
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
			if (toks.Count > 1 && toks[0].Is("CREATE") && toks[1].Is("PROCEDURE")) { DefineProc(toks, 2); return; }
			if (toks.Count > 1 && toks[0].Is("CREATE") && toks[1].Is("VIEW")) { DefineView(toks, 2); return; }
			Run(TSql.Parse(toks), new Ctx { Output = output });
		}
	}

	public int RunRpc(string name, List<ProcArg> args, List<object> output)
	{
		lock (gate)
		{
			if (name == "sp_executesql") return ExecuteSql(args, output);
			if (!procs.TryGetValue(name, out var proc)) throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
			return RunProc(proc, args, output);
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
		while (i < toks.Count && !toks[i].Is("AS"))
		{
			var t = toks[i];
			if (t.K == TK.Var)
			{
				i++;
				var p = new ProcParam { Name = t.T, Type = TSql.ReadType(toks, ref i) };
				// Only the one token after = is kept as the default, unlike SQL Server, which also
				// accepts a signed constant such as -1.
				if (i < toks.Count && toks[i].IsOp("=")) { p.Default = toks.GetRange(i + 1, 1); i += 2; }
				if (i < toks.Count && toks[i].Is("OUTPUT")) { p.Output = true; i++; }
				proc.Params.Add(p);
				continue;
			}
			i++;
		}
		proc.Body = TSql.Parse(toks.GetRange(i + 1, toks.Count - i - 1));
		procs[proc.Name] = proc;
	}

	void DefineView(List<Tok> toks, int i)
	{
		string name = ReadName(toks, ref i);
		var select = toks.GetRange(i + 1, toks.Count - i - 1);
		Exec($"CREATE VIEW [{name}] AS {TSql.Translate(select)}");
		var rs = Query($"SELECT * FROM [{name}] LIMIT 0", select, new Ctx { Output = new List<object>() });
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
			var d = def.Where(t => !t.Is("CLUSTERED")).ToList();
			// a table-level PRIMARY KEY beside an IDENTITY column is left out: SQLite's AUTOINCREMENT column is the key
			if (d[0].Is("CONSTRAINT"))
			{
				if (!identity) parts.Add(TSql.Translate(d));
				continue;
			}
			string col = d[0].T;
			if (d.Count > 1 && d[1].Is("AS"))
			{
				var expr = d.Skip(2).ToList();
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
				// The seed and increment of IDENTITY(s,i) are dropped: SQLite's AUTOINCREMENT
				// numbers from 1 in steps of 1, while SQL Server follows s and i.
				parts.Add($"[{col}] integer PRIMARY KEY AUTOINCREMENT");
				continue;
			}
			string collate = type.IsString ? " COLLATE NOCASE" : "";
			parts.Add($"[{col}] {type.Decl}{collate} {(rest.Count > 0 ? TSql.Translate(rest) : "")}");
		}
		Exec($"CREATE TABLE [{name}] ({string.Join(",\n", parts)})");
		catalog[name] = cols;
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
			case "NOOP": return Flow.Next;
			case "BLOCK": return Run(s.Block, ctx);
			case "IF":
				if (Truth(t, ctx)) return Exec(s.Then, ctx);
				return s.Else != null ? Exec(s.Else, ctx) : Flow.Next;
			case "RETURN":
				if (t.Count > 1) ctx.Return = (int)(long)SqlType.Int.Coerce(Eval(t.GetRange(1, t.Count - 1), ctx));
				return Flow.Return;
			case "DECLARE":
				foreach (var item in TSql.SplitTop(t, 1))
				{
					int i = 1;
					var v = new Var { Type = TSql.ReadType(item, ref i) };
					if (i < item.Count && item[i].IsOp("=")) v.Value = v.Type.Coerce(Eval(item.GetRange(i + 1, item.Count - i - 1), ctx));
					ctx.Vars[item[0].T] = v;
				}
				return Flow.Next;
			case "SET":
				if (t.Count > 2 && t[1].K == TK.Var)
				{
					var v = Variable(t[1].T, ctx);
					v.Value = v.Type.Coerce(Eval(t.GetRange(3, t.Count - 3), ctx));
				}
				return Flow.Next;
			case "EXEC": return ExecProc(t, ctx);
			case "CREATE": CreateTable(t, ctx); return Flow.Next;
			case "SELECT":
				if (SelectAssign(t, ctx)) return Flow.Next;
				Query(TSql.Translate(t), t, ctx);
				return Flow.Next;
			default:
				// A procedure name at the start of any statement runs it; SQL Server lets EXEC be
				// left out only for the first statement of a batch.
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
		return true;
	}

	static int SelectListEnd(List<Tok> t, int i)
	{
		for (int depth = 0; i < t.Count; i++)
		{
			if (t[i].K == TK.LP) depth++;
			if (t[i].K == TK.RP) depth--;
			if (depth == 0 && (t[i].Is("FROM") || t[i].Is("WHERE") || t[i].Is("GROUP") || t[i].Is("ORDER") || t[i].Is("HAVING"))) break;
		}
		return i;
	}

	// ---------------------------------------------------------------- procedures

	Flow ExecProc(List<Tok> t, Ctx ctx)
	{
		int i = t[0].Is("EXEC") ? 1 : 0;
		string name = ReadName(t, ref i);
		var args = new List<ProcArg>();
		if (i < t.Count)
			foreach (var a in TSql.SplitTop(t, i))
				if (a.Count > 0) args.Add(new ProcArg { Value = a.Count == 1 && a[0].K == TK.Var ? Variable(a[0].T, ctx).Value : Eval(a, ctx) });
		if (!procs.TryGetValue(name, out var proc)) throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
		RunProc(proc, args, ctx.Output);
		return Flow.Next;
	}

	int RunProc(Proc proc, List<ProcArg> args, List<object> output)
	{
		var ctx = new Ctx { Output = output };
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
			if (bound.TryGetValue(p, out var a) && !a.Default) value = a.Value;
			else if (p.Default != null) value = Eval(p.Default, ctx);
			else throw new SqlError(201, $"Procedure or function '{proc.Name}' expects parameter '{p.Name}', which was not supplied.");
			ctx.Vars[p.Name] = new Var { Type = p.Type, Value = p.Type.Coerce(value) };
		}
		Run(proc.Body, ctx);
		foreach (var (p, a) in bound)
			if (a.Output) { a.Value = ctx.Vars[p.Name].Value; a.Type = p.Type; }
		return ctx.Return ?? 0;
	}

	int ExecuteSql(List<ProcArg> args, List<object> output)
	{
		var ctx = new Ctx { Output = output };
		// Values reach the declared parameters by name only, so an unnamed value leaves its
		// parameter NULL, and OUTPUT parameters are never written back; SQL Server also accepts
		// values by position and returns OUTPUT values.
		var decl = args.Count > 1 && args[1].Value != null ? TSql.Tokenize(Funcs.ToText(args[1].Value)) : new List<Tok>();
		foreach (var d in TSql.SplitTop(decl))
		{
			int i = 1;
			var type = TSql.ReadType(d, ref i);
			var a = args.Skip(2).FirstOrDefault(x => string.Equals(x.Name, d[0].T, StringComparison.OrdinalIgnoreCase));
			ctx.Vars[d[0].T] = new Var { Type = type, Value = type.Coerce(a?.Value) };
		}
		Run(TSql.Parse(TSql.Tokenize(Funcs.ToText(args[0].Value))), ctx);
		return 0;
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
						_ => null
					};
				rs.Rows.Add(row);
			}
			if (rc != raw.SQLITE_DONE) throw Error(sql);
			if (cols == 0)
			{
				ushort cmd = original[0].Is("INSERT") ? (ushort)0xC3 : original[0].Is("UPDATE") ? (ushort)0xC5 : original[0].Is("DELETE") ? (ushort)0xC4 : (ushort)0;
				if (cmd != 0 && emit) ctx.Output.Add(new RowCount { Command = cmd, Rows = raw.sqlite3_changes(db) });
				return rs;
			}
			var hints = Hints(original, ctx);
			for (int c = 0; c < cols; c++)
			{
				// A column whose type is found nowhere gets it from its values: 1 and 2.5 give
				// float, only NULLs give nvarchar, whereas SQL Server takes the type from the
				// query itself.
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
		// Other failures, such as a foreign-key violation, get 102, SQL Server's syntax-error
		// number; SQL Server reports a foreign-key conflict as 547.
		return code switch
		{
			raw.SQLITE_CONSTRAINT_UNIQUE or raw.SQLITE_CONSTRAINT_PRIMARYKEY => new SqlError(2627, $"Violation of PRIMARY KEY or UNIQUE constraint. Cannot insert duplicate key ({msg})."),
			raw.SQLITE_CONSTRAINT_NOTNULL => new SqlError(515, $"Cannot insert the value NULL into column '{msg.Split('.')[^1]}'; column does not allow nulls. INSERT fails."),
			_ => new SqlError(102, $"{msg} (in: {sql})")
		};
	}

	static SqlType FromValues(IEnumerable<object> values)
	{
		var present = values.Where(v => v != null).ToList();
		if (present.Count == 0) return SqlType.NVarChar;
		if (present.All(v => v is long)) return SqlType.Int;
		if (present.All(v => v is long or double)) return SqlType.Float;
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
		if (i < t.Count && t[i].Is("DISTINCT")) i++;
		if (i < t.Count && t[i].Is("TOP")) i += 2;
		var res = new List<SqlType>();
		foreach (var item in TSql.SplitTop(t, i, SelectListEnd(t, i)))
		{
			if (item.Count == 0 || item[^1].IsOp("*")) break;
			var expr = item;
			if (item.Count >= 3 && item[^2].Is("AS")) expr = item.GetRange(0, item.Count - 2);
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
				case "ISNULL": case "MAX": case "SUM": return Hint(args[0], ctx, stmt);
				case "COUNT": case "LEN": case "DATEDIFF": case "YEAR": case "MONTH": case "CHARINDEX": return SqlType.Int;
				case "GETDATE": case "DATEADD": return SqlType.DateTime;
				case "SCOPE_IDENTITY": return SqlType.Parse("decimal(38,0)");
			}
		}
		// arithmetic: the widest type of the columns and variables in it (strings joined: nvarchar of any length)
		if (e.Any(x => x.K == TK.Op && x.T is "+" or "-" or "*" or "/"))
		{
			var types = e.Select((x, k) => x.K == TK.Var ? Hint(new List<Tok> { x }, ctx, stmt)
				: x.IsName && (k + 1 >= e.Count || e[k + 1].K != TK.LP) && (k + 1 >= e.Count || e[k + 1].K != TK.Dot) ? Lookup(x.T, stmt, referencedOnly: false) : null).Where(x => x != null).ToList();
			return (types.Any(x => x.IsString) ? SqlType.NVarChar : null) ?? types.FirstOrDefault(x => x.Name.EndsWith("money")) ?? types.FirstOrDefault(x => x.Name == "decimal")
				?? types.FirstOrDefault(x => x.Name == "float") ?? types.FirstOrDefault(x => x.IsDate);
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
		if (v is not string s) return null;
		s = s.Trim();
		string[] formats = { "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" };
		if (DateTime.TryParseExact(s, formats, Inv, DateTimeStyles.None, out var dt)) return dt;
		if (DateTime.TryParse(s, Inv, DateTimeStyles.None, out dt)) return dt;
		return null;
	}

	public static string ToText(object v) => v switch
	{
		null => null,
		double d => d.ToString("0.############", Inv),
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

	/// <summary>T-SQL `+`: NULL + x = NULL, string + string joins, numbers add.</summary>
	public static object Add(object a, object b)
	{
		a = N(a); b = N(b);
		if (a == null || b == null) return null;
		if (a is string sa && b is string sb) return sa + sb;
		if (a is long la && b is long lb) return la + lb;
		if (Number(a, out var x) && Number(b, out var y))
			return a is double || b is double || x + y != Math.Floor(x + y) || ToText(a).Contains('.') || ToText(b).Contains('.') ? x + y : (object)(long)(x + y);
		return ToText(a) + ToText(b);
	}

	static DateTime Date(object v) => ParseDate(N(v)) ?? throw new InvalidOperationException("Conversion failed when converting date and/or time from character string.");

	/// <summary>CONVERT(type, x [, style]) and CAST(x AS type).</summary>
	static object ConvertTo(string typeText, object v, object style)
	{
		v = N(v);
		var type = SqlType.Parse(typeText);
		if (v == null) return null;
		if (type.IsString && N(style) != null && ParseDate(v) is DateTime d)
		{
			// Only style 101 has its own format; every other style, such as 103, gives the style
			// 120 text, unlike SQL Server.
			string s = Convert.ToInt32(style) == 101 ? d.ToString("MM/dd/yyyy", Inv) : d.ToString("yyyy-MM-dd HH:mm:ss", Inv);  // 101 or 120
			return type.Length > 0 && s.Length > type.Length ? s[..type.Length] : s;
		}
		if (type.IsInteger && v is string str && double.TryParse(str, NumberStyles.Float, Inv, out _) && str.Contains('.'))
			throw new InvalidOperationException($"Conversion failed when converting the varchar value '{str}' to data type {type.Name}.");
		return type.Coerce(v);
	}

	public static void Register(SqliteConnection conn)
	{
		using (var cmd = conn.CreateCommand()) { cmd.CommandText = "select sqlite_version()"; SqliteVersion = (string)cmd.ExecuteScalar(); }
		void F(string name, Func<object[], object> f, bool deterministic = true) => conn.CreateFunction(name, f, deterministic);
		F("tsql_add", a => Add(a[0], a[1]));
		F("tsql_now", a => FormatDate(DateTime.Now));  // "deterministic" to SQLite, so that a computed column may use GETDATE(); a virtual column reads it anew
		F("tsql_convert", a => ConvertTo((string)a[0], a[1], a.Length > 2 ? a[2] : null));
		// Any part name other than year gives the month.
		F("tsql_datepart", a => N(a[1]) == null ? null : (string)a[0] == "year" ? Date(a[1]).Year : (long)Date(a[1]).Month);
		// The datepart in a[0] is ignored, so every call counts calendar years, unlike SQL Server.
		F("tsql_datediff", a => N(a[1]) == null || N(a[2]) == null ? null : (long)(Date(a[2]).Year - Date(a[1]).Year));  // DATEDIFF(year, ..)
		// Only month is honoured; any other datepart, such as year or hour, adds days, and the
		// number is cut to an int.
		F("tsql_dateadd", a => N(a[1]) == null || N(a[2]) == null ? null
			: FormatDate((string)a[0] == "month" ? Date(a[2]).AddMonths((int)Convert.ToDouble(a[1], Inv)) : Date(a[2]).AddDays((int)Convert.ToDouble(a[1], Inv))));
		F("tsql_len", a => N(a[0]) == null ? null : (long)ToText(a[0]).TrimEnd(' ').Length);
		F("tsql_charindex", a => N(a[0]) == null || N(a[1]) == null ? null : (long)(ToText(a[1]).IndexOf(ToText(a[0]), StringComparison.OrdinalIgnoreCase) + 1));
		// A negative length gives an empty string here and in tsql_right; SQL Server raises an
		// error.
		F("tsql_left", a => N(a[0]) == null ? null : ToText(a[0]) is var s && Convert.ToInt32(a[1]) is var n && n < s.Length ? s[..Math.Max(0, n)] : ToText(a[0]));
		F("tsql_right", a => N(a[0]) == null ? null : ToText(a[0]) is var s && Convert.ToInt32(a[1]) is var n && n < s.Length ? s[(s.Length - Math.Max(0, n))..] : ToText(a[0]));
	}
}
