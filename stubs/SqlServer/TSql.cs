// Stand-in for Microsoft SQL Server (TDS 7.4 over in-memory SQLite): the T-SQL translator.
//
// The T-SQL subset that the stand-in runs (what the schema script and the code's SQL text use):
//   Batches separated by GO lines (in script files). Comments -- and /* */. [brackets], dbo. prefixes, N'..'.
//   CREATE TABLE with int, smallint, tinyint, bit, money, datetime, smalldatetime, char/varchar/nchar/nvarchar(n|max),
//     IDENTITY(s,i), PRIMARY KEY [CLUSTERED], table-level CONSTRAINT .. PRIMARY KEY, NULL/NOT NULL, DEFAULT,
//     REFERENCES (enforced), computed columns `Col AS (expr)`; CREATE VIEW name AS SELECT ...
//   CREATE PROCEDURE name @p type [= default] [OUTPUT], ... AS [BEGIN] ... [END] with statements:
//     SELECT (result sets), INSERT, UPDATE, DELETE, DECLARE @x type [= expr], SET @x = expr | (SELECT ...),
//     SELECT @x = col, ... FROM ..., IF cond stmt|BEGIN..END [ELSE ...], RETURN [expr], EXEC proc arg, ...;
//     ignored: SET NOCOUNT ON, BEGIN/COMMIT TRAN inside procedures.
//   Batches sent by clients: the same statements; a procedure called by name without EXEC ("spS_X 1, 'a'").
//   Expressions: `+` adds numbers and concatenates strings (NULL + x = NULL), TOP n (-> LIMIT), ISNULL, GETDATE(),
//     CONVERT(type, x [, style 101/120]), CAST(x AS type), YEAR/MONTH, DATEDIFF(year, ..), DATEADD(day|month, ..), LEN,
//     CHARINDEX, LEFT, RIGHT, UPPER, LOWER, RTRIM, REPLACE, STRING_AGG(x, sep) [WITHIN GROUP (ORDER BY ..)],
//     @@VERSION, SCOPE_IDENTITY(), 'MM/dd/yyyy' and 'yyyy-MM-dd' date literals.
//   Dates are stored as text 'yyyy-MM-dd HH:mm:ss.fff'; string comparisons on char columns ignore case.
//   Result columns carry the declared type of a table/view column, of a CAST/CONVERT, of a @variable, or of the
//     money/decimal/varchar column in an arithmetic expression; else the type of the values (integer -> int,
//     real -> float, text -> nvarchar). For ExecuteXmlReader return one column CAST(... AS xml) built with STRING_AGG.
// Not supported: anything not listed (WHILE, TRY/CATCH, #temp tables, table variables, cursors, ALTER/DROP, functions ...).
// Foreign keys are enforced (SQLite as loaded checks REFERENCES: a row with a missing key fails).
// SQLite's message for a failing statement goes to stderr.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

public enum TK { Ident, QIdent, Str, Num, Var, SysVar, Op, LP, RP, Comma, Semi, Dot }

public sealed class Tok
{
	public TK K; public string T;
	public Tok(TK k, string t) { K = k; T = t; }
	public bool Is(string word) => (K == TK.Ident) && string.Equals(T, word, StringComparison.OrdinalIgnoreCase);
	public bool IsOp(string op) => K == TK.Op && T == op;
	public bool IsName => K == TK.QIdent || K == TK.Ident && !TSql.Keywords.Contains(T);
	public override string ToString() => T;
}

/// <summary>A token, or a parenthesised group / CASE..END run of nodes.</summary>
sealed class Node
{
	public Tok Tok; public List<Node> Kids; public bool Paren;
	public bool IsTok(Func<Tok, bool> f) => Tok != null && f(Tok);
}

public static class TSql
{
	public static readonly HashSet<string> Keywords = new(StringComparer.OrdinalIgnoreCase)
	{
		"AND","AS","BEGIN","BETWEEN","BY","CASE","COMMIT","CONSTRAINT","CONVERT","CREATE","DECLARE","DEFAULT","DELETE","DESC",
		"DISTINCT","ELSE","END","EXEC","EXISTS","FROM","GROUP","HAVING","IDENTITY","IF","IN","INNER","INSERT","INTO","IS","JOIN","KEY",
		"LEFT","LIKE","NOT","NULL","ON","OR","ORDER","OUTER","PRIMARY","PROCEDURE","REFERENCES","RETURN","RIGHT","SELECT","SET","TABLE",
		"THEN","TOP","TRAN","UPDATE","VALUES","WHEN","WHERE","WITH","LIMIT","OUTPUT",
	};

	static readonly HashSet<string> StatementStarts = new(StringComparer.OrdinalIgnoreCase)
	{
		"SELECT","INSERT","UPDATE","DELETE","DECLARE","SET","IF","BEGIN","END","ELSE","RETURN","EXEC","CREATE","COMMIT",
	};

	// ---------------------------------------------------------------- tokens

	public static List<Tok> Tokenize(string s)
	{
		var list = new List<Tok>();
		int i = 0;
		while (i < s.Length)
		{
			char c = s[i];
			if (char.IsWhiteSpace(c)) { i++; continue; }
			if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
			if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
			{
				int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
				i = e < 0 ? s.Length : e + 2; continue;
			}
			if (c == '\'' || (c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\'')
			{
				if (c != '\'') i++;
				var sb = new StringBuilder(); i++;
				while (i < s.Length)
				{
					if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
					sb.Append(s[i++]);
				}
				list.Add(new Tok(TK.Str, sb.ToString())); continue;
			}
			if (c == '[')
			{
				int e = s.IndexOf(']', i + 1);
				if (e < 0) e = s.Length;
				list.Add(new Tok(TK.QIdent, s[(i + 1)..e])); i = e + 1; continue;
			}
			if (char.IsDigit(c) || c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1]))
			{
				int st = i;
				while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
				if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && i + 1 < s.Length && (char.IsDigit(s[i + 1]) || s[i + 1] is '-' or '+')) { i += 2; while (i < s.Length && char.IsDigit(s[i])) i++; }
				list.Add(new Tok(TK.Num, s[st..i])); continue;
			}
			if (c == '@' || char.IsLetter(c) || c == '_')
			{
				int st = i; i++;
				if (c == '@' && i < s.Length && s[i] == '@') i++;
				while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
				string w = s[st..i];
				list.Add(w.StartsWith("@@") ? new Tok(TK.SysVar, w.ToUpperInvariant()) : w.StartsWith('@') ? new Tok(TK.Var, w.ToLowerInvariant()) : new Tok(TK.Ident, w));
				continue;
			}
			switch (c)
			{
				case '(': list.Add(new Tok(TK.LP, "(")); i++; continue;
				case ')': list.Add(new Tok(TK.RP, ")")); i++; continue;
				case ',': list.Add(new Tok(TK.Comma, ",")); i++; continue;
				case ';': list.Add(new Tok(TK.Semi, ";")); i++; continue;
				case '.': list.Add(new Tok(TK.Dot, ".")); i++; continue;
			}
			string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
			if (two is "<=" or ">=" or "<>" or "!=")
			{ list.Add(new Tok(TK.Op, two)); i += 2; continue; }
			list.Add(new Tok(TK.Op, c.ToString())); i++;
		}
		return list;
	}

	static readonly Regex UsDate = new(@"^\s*\d{1,2}/\d{1,2}/\d{4}(\s+\d{1,2}:\d{2}(:\d{2}(\.\d+)?)?\s*([AaPp][Mm])?)?\s*$");
	static readonly Regex IsoDate = new(@"^\s*\d{4}-\d{2}-\d{2}( \d{2}:\d{2}(:\d{2}(\.\d+)?)?)?\s*$");

	/// <summary>Text of one token for SQLite.</summary>
	public static string Emit(Tok t) => t.K switch
	{
		TK.Str => "'" + ((UsDate.IsMatch(t.T) || IsoDate.IsMatch(t.T)) && Funcs.ParseDate(t.T) is DateTime d ? Funcs.FormatDate(d) : t.T).Replace("'", "''") + "'",
		TK.QIdent => "[" + t.T + "]",
		TK.Ident => Keywords.Contains(t.T) ? t.T : "[" + t.T + "]",
		_ => t.T
	};

	// ---------------------------------------------------------------- tree

	static List<Node> Tree(List<Tok> toks, ref int i, bool inParen)
	{
		var list = new List<Node>();
		while (i < toks.Count)
		{
			var t = toks[i++];
			if (t.K == TK.LP) list.Add(new Node { Paren = true, Kids = Tree(toks, ref i, true) });
			else if (t.K == TK.RP) { if (inParen) return list; }
			else list.Add(new Node { Tok = t });
		}
		return list;
	}

	static void Flatten(List<Node> nodes, StringBuilder sb)
	{
		foreach (var n in nodes)
		{
			if (n.Tok != null) { sb.Append(Emit(n.Tok)).Append(' '); continue; }
			if (n.Paren) sb.Append("( ");
			Flatten(n.Kids, sb);
			if (n.Paren) sb.Append(") ");
		}
	}

	static Node T(string text, TK k = TK.Ident) => new() { Tok = new Tok(k, text) };
	static Node Fn(string name, params List<Node>[] args)
	{
		var kids = new List<Node>();
		for (int i = 0; i < args.Length; i++) { if (i > 0) kids.Add(T(",", TK.Comma)); kids.AddRange(args[i]); }
		return new Node { Kids = new List<Node> { T(name, TK.Op), new Node { Paren = true, Kids = kids } } };
	}

	static List<List<Node>> SplitArgs(List<Node> kids)
	{
		var res = new List<List<Node>> { new() };
		foreach (var k in kids)
			if (k.IsTok(t => t.K == TK.Comma)) res.Add(new List<Node>()); else res[^1].Add(k);
		return res;
	}

	static string TypeText(List<Node> nodes)
	{
		var sb = new StringBuilder();
		foreach (var n in nodes)
			if (n.Tok != null) sb.Append(n.Tok.T).Append(' ');
			else sb.Append('(').Append(string.Join(",", n.Kids.Where(k => k.Tok != null && k.Tok.K != TK.Comma).Select(k => k.Tok.T))).Append(')');
		return sb.ToString().Trim().Replace(" (", "(");
	}

	/// <summary>Translates one T-SQL statement or expression to SQLite.</summary>
	public static string Translate(List<Tok> toks)
	{
		int i = 0;
		var tree = Tree(toks, ref i, false);
		var sb = new StringBuilder();
		Flatten(Level(tree), sb);
		return sb.ToString().Trim();
	}

	static bool IsFunc(Node n, Node next) => n.Tok != null && n.Tok.K == TK.Ident && next != null && next.Paren;

	/// <summary>Translates the nodes of one level (inside one pair of parentheses or CASE..END).</summary>
	static List<Node> Level(List<Node> input)
	{
		// CASE .. END runs become one node
		var nodes = new List<Node>();
		for (int i = 0; i < input.Count; i++)
		{
			if (input[i].IsTok(t => t.Is("CASE")))
			{
				int depth = 0, j = i;
				for (; j < input.Count; j++)
				{
					if (input[j].IsTok(t => t.Is("CASE"))) depth++;
					else if (input[j].IsTok(t => t.Is("END")) && --depth == 0) break;
				}
				var inner = Level(input.GetRange(i + 1, Math.Min(j, input.Count) - i - 1));
				inner.Insert(0, T("CASE")); inner.Add(T("END"));
				nodes.Add(new Node { Kids = inner });
				i = j;
				continue;
			}
			nodes.Add(input[i]);
		}

		var o = new List<Node>();
		string limit = null;
		for (int i = 0; i < nodes.Count; i++)
		{
			var n = nodes[i];
			var next = i + 1 < nodes.Count ? nodes[i + 1] : null;
			if (n.Tok == null) { o.Add(n.Paren ? new Node { Paren = true, Kids = Level(n.Kids) } : n); continue; }
			var t = n.Tok;
			if ((t.Is("dbo") || t.K == TK.QIdent && t.T.Equals("dbo", StringComparison.OrdinalIgnoreCase)) && next != null && next.IsTok(x => x.K == TK.Dot)) { i++; continue; }
			if (t.K == TK.SysVar)
			{
				o.Add(T("Microsoft SQL Server 2012 - 11.0.3128.0 (stand-in: TDS 7.4 over SQLite " + Funcs.SqliteVersion + ")", TK.Str));
				continue;
			}
			if (t.Is("TOP") && next != null) { limit = next.Tok.T; i++; continue; }
			if (IsFunc(n, next))
			{
				var args = SplitArgs(next.Kids);
				string name = t.T.ToUpperInvariant();
				Node rewritten = name switch
				{
					"ISNULL" => Fn("ifnull", args.ToArray()),
					"GETDATE" => T("tsql_now()", TK.Op),
					"SCOPE_IDENTITY" => T("last_insert_rowid()", TK.Op),
					"LEN" => Fn("tsql_len", args.ToArray()),
					"CHARINDEX" => Fn("tsql_charindex", args.ToArray()),
					"LEFT" => Fn("tsql_left", args.ToArray()),
					"RIGHT" => Fn("tsql_right", args.ToArray()),
					"YEAR" or "MONTH" => Fn("tsql_datepart", new List<Node> { T(name.ToLowerInvariant(), TK.Str) }, args[0]),
					"DATEDIFF" or "DATEADD" =>
						Fn("tsql_" + name.ToLowerInvariant(), new[] { new List<Node> { T(args[0][0].Tok.T.ToLowerInvariant(), TK.Str) } }.Concat(args.Skip(1)).ToArray()),
					"CONVERT" => Fn("tsql_convert", new[] { new List<Node> { T(TypeText(args[0]), TK.Str) } }.Concat(args.Skip(1)).ToArray()),
					"CAST" => CastNode(next.Kids),
					"STRING_AGG" => StringAgg(args, nodes, ref i),
					_ => null
				};
				if (rewritten != null)
				{
					if (name != "STRING_AGG") i++;
					o.Add(rewritten.Kids == null ? rewritten : new Node { Kids = Level(rewritten.Kids) });
					continue;
				}
			}
			o.Add(n);
		}
		if (limit != null) { o.Add(T("LIMIT")); o.Add(T(limit, TK.Op)); }
		return Sums(o);
	}

	static Node CastNode(List<Node> kids)
	{
		int at = kids.FindLastIndex(k => k.IsTok(t => t.Is("AS")));
		return Fn("tsql_convert", new List<Node> { T(TypeText(kids.GetRange(at + 1, kids.Count - at - 1)), TK.Str) }, kids.GetRange(0, at));
	}

	static Node StringAgg(List<List<Node>> args, List<Node> nodes, ref int i)
	{
		i++;
		var inner = new List<Node>(args[0]) { T(",", TK.Comma) };
		inner.AddRange(args[1]);
		if (i + 2 < nodes.Count && nodes[i + 1].IsTok(t => t.Is("WITHIN")) && nodes[i + 2].IsTok(t => t.Is("GROUP")) && i + 3 < nodes.Count && nodes[i + 3].Paren)
		{
			inner.AddRange(nodes[i + 3].Kids);
			i += 3;
		}
		return new Node { Kids = new List<Node> { T("group_concat", TK.Op), new Node { Paren = true, Kids = inner } } };
	}

	// ---------------------------------------------------------------- `+` between strings

	static bool StartsOperand(Node n) => n.Tok == null || n.Tok.K is TK.Str or TK.Num or TK.Var or TK.QIdent
		|| n.Tok.K == TK.Op && n.Tok.T.Contains('(') || n.Tok.K == TK.Ident && (!Keywords.Contains(n.Tok.T) || n.Tok.Is("NULL"));

	/// <summary>Reads one operand (unary signs, a name chain, a call, a group) starting at i; returns its end.</summary>
	static int Operand(List<Node> n, int i)
	{
		while (i < n.Count && n[i].IsTok(t => t.IsOp("-") || t.IsOp("+"))) i++;
		if (i >= n.Count || !StartsOperand(n[i])) return -1;
		i++;
		while (i + 1 < n.Count && n[i].IsTok(t => t.K == TK.Dot)) i += 2;
		if (i < n.Count && n[i].Paren && n[i - 1].Tok != null && n[i - 1].Tok.K is TK.Ident or TK.QIdent or TK.Op) i++;
		return i;
	}

	/// <summary>Rewrites a + b chains as tsql_add(a, b), which adds numbers and joins strings.</summary>
	static List<Node> Sums(List<Node> n)
	{
		var o = new List<Node>();
		int i = 0;
		while (i < n.Count)
		{
			bool prevOperand = o.Count > 0 && (o[^1].Tok == null || o[^1].Tok.K is TK.Str or TK.Num or TK.Var or TK.QIdent || o[^1].Tok.K == TK.Ident && !Keywords.Contains(o[^1].Tok.T));
			int end = prevOperand ? -1 : Operand(n, i);
			if (end < 0) { o.Add(n[i++]); continue; }
			// term := operand ((* / %) operand)*; sum := term ((+|-) term)*
			var terms = new List<List<Node>>(); var ops = new List<string>();
			int p = i;
			while (true)
			{
				int ts = p;
				while (true)
				{
					int e = Operand(n, p);
					if (e < 0) break;
					p = e;
					if (p < n.Count && n[p].IsTok(t => t.IsOp("*") || t.IsOp("/") || t.IsOp("%")) && Operand(n, p + 1) > 0) { p++; continue; }
					break;
				}
				terms.Add(n.GetRange(ts, p - ts));
				if (p < n.Count && n[p].IsTok(t => t.IsOp("+") || t.IsOp("-")) && Operand(n, p + 1) > 0) { ops.Add(n[p].Tok.T); p++; continue; }
				break;
			}
			if (!ops.Contains("+")) { o.AddRange(n.GetRange(i, p - i)); i = p; continue; }
			var acc = terms[0];
			for (int k = 0; k < ops.Count; k++)
			{
				if (ops[k] == "+") acc = new List<Node> { Fn("tsql_add", acc, terms[k + 1]) };
				else { acc = new List<Node>(acc) { T("-", TK.Op) }; acc.AddRange(terms[k + 1]); acc = new List<Node> { new Node { Paren = true, Kids = acc } }; }
			}
			o.AddRange(acc);
			i = p;
		}
		return o;
	}

	// ---------------------------------------------------------------- statements

	/// <summary>Splits a batch or procedure body into statements (no semicolons needed).</summary>
	public static List<Stmt> Parse(List<Tok> toks)
	{
		int p = 0;
		var list = new List<Stmt>();
		while (p < toks.Count)
		{
			if (toks[p].K == TK.Semi) { p++; continue; }
			list.Add(Statement(toks, ref p));
		}
		return list;
	}

	static Stmt Statement(List<Tok> toks, ref int p)
	{
		while (p < toks.Count && toks[p].K == TK.Semi) p++;
		if (p >= toks.Count) return new Stmt { Kind = "NOOP" };
		var t = toks[p];
		if (t.Is("BEGIN") && p + 1 < toks.Count && toks[p + 1].Is("TRAN")) { p += 2; return new Stmt { Kind = "NOOP" }; }
		if (t.Is("BEGIN"))
		{
			p++;
			var block = new Stmt { Kind = "BLOCK", Block = new List<Stmt>() };
			while (p < toks.Count && !toks[p].Is("END"))
			{
				if (toks[p].K == TK.Semi) { p++; continue; }
				block.Block.Add(Statement(toks, ref p));
			}
			p++;
			return block;
		}
		if (t.Is("IF"))
		{
			p++;
			var s = new Stmt { Kind = "IF", Toks = Collect(toks, ref p, "IF") };
			s.Then = Statement(toks, ref p);
			while (p < toks.Count && toks[p].K == TK.Semi) p++;
			if (p < toks.Count && toks[p].Is("ELSE")) { p++; s.Else = Statement(toks, ref p); }
			return s;
		}
		var stmtToks = new List<Tok> { t };
		p++;
		stmtToks.AddRange(Collect(toks, ref p, t.T.ToUpperInvariant()));
		string kind = t.T.ToUpperInvariant();
		if (kind == "COMMIT") kind = "NOOP";
		return new Stmt { Kind = kind, Toks = stmtToks };
	}

	/// <summary>Collects tokens up to the start of the next statement at depth 0.</summary>
	static List<Tok> Collect(List<Tok> toks, ref int p, string first)
	{
		var res = new List<Tok>();
		int depth = 0, caseDepth = 0;
		bool sawSet = false;
		while (p < toks.Count)
		{
			var t = toks[p];
			if (depth == 0 && caseDepth == 0)
			{
				if (t.K == TK.Semi) break;
				if (t.K == TK.Ident && StatementStarts.Contains(t.T))
				{
					if (!(t.Is("SET") && first == "UPDATE" && !sawSet)) break;
					sawSet = true;
				}
			}
			if (t.K == TK.LP) depth++;
			else if (t.K == TK.RP) depth--;
			else if (t.Is("CASE")) caseDepth++;
			else if (t.Is("END") && caseDepth > 0) caseDepth--;
			res.Add(t);
			p++;
		}
		return res;
	}

	/// <summary>Splits tokens at commas outside parentheses.</summary>
	public static List<List<Tok>> SplitTop(List<Tok> toks, int start = 0, int end = -1)
	{
		if (end < 0) end = toks.Count;
		var res = new List<List<Tok>> { new() };
		int depth = 0;
		for (int i = start; i < end; i++)
		{
			var t = toks[i];
			if (t.K == TK.LP) depth++;
			if (t.K == TK.RP) depth--;
			if (t.K == TK.Comma && depth == 0) res.Add(new List<Tok>());
			else res[^1].Add(t);
		}
		return res;
	}

	/// <summary>Reads a type name like int, varchar(50), decimal(9,2) at position i.</summary>
	public static SqlType ReadType(List<Tok> toks, ref int i)
	{
		var sb = new StringBuilder(toks[i++].T);
		if (i < toks.Count && toks[i].K == TK.LP)
		{
			sb.Append('(');
			for (i++; i < toks.Count && toks[i].K != TK.RP; i++) sb.Append(toks[i].T);
			i++;
			sb.Append(')');
		}
		return SqlType.Parse(sb.ToString().Replace("(max)", "", StringComparison.OrdinalIgnoreCase));
	}
}

/// <summary>One parsed T-SQL statement.</summary>
public sealed class Stmt
{
	public string Kind;           // BLOCK IF SELECT INSERT UPDATE DELETE DECLARE SET RETURN EXEC CREATE NOOP, or a procedure's name
	public List<Tok> Toks;        // the statement (for IF: the condition)
	public Stmt Then, Else;
	public List<Stmt> Block;
}
