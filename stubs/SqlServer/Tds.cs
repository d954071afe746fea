// Stand-in for Microsoft SQL Server (TDS 7.4 over in-memory SQLite): the wire protocol.
// Speaks the part of TDS that Mono's System.Data.SqlClient uses: PRELOGIN (no encryption), LOGIN7,
// SQL batches, RPC (stored procedures, sp_executesql), transaction-manager requests and attention.
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

/// <summary>A declared SQL Server type (int, decimal(9,2), nvarchar(50) ...).</summary>
public sealed class SqlType
{
	public string Name = "nvarchar";   // lower case base name
	public int Length = -1;            // char length, -1 = max / not given
	public byte Precision = 18, Scale;

	public static readonly SqlType Int = new() { Name = "int" }, Float = new() { Name = "float" },
		NVarChar = new() { Name = "nvarchar" }, DateTime = new() { Name = "datetime" }, Bit = new() { Name = "bit" };

	public static SqlType Parse(string text)
	{
		text = text.Trim().ToLowerInvariant();
		var t = new SqlType();
		int p = text.IndexOf('(');
		t.Name = (p < 0 ? text : text[..p]).Trim();
		if (t.Name == "integer") t.Name = "int";   // the declared type of an IDENTITY column in SQLite
		if (p >= 0)
		{
			var args = text[(p + 1)..].TrimEnd(')').Split(',');
			if (t.Name == "decimal") { t.Precision = byte.Parse(args[0].Trim()); t.Scale = args.Length > 1 ? byte.Parse(args[1].Trim()) : (byte)0; }
			else if (int.TryParse(args[0].Trim(), out int n)) t.Length = n;
		}
		if (t.Name == "money") { t.Precision = 19; t.Scale = 4; }
		return t;
	}

	public bool IsInteger => Name is "int" or "smallint" or "tinyint";
	public bool IsNumeric => IsInteger || Name is "bit" or "money" or "decimal" or "float";
	public bool IsDate => Name is "datetime" or "smalldatetime";
	public bool IsString => !IsNumeric && !IsDate;
	public bool Known => IsNumeric || IsDate || Name is "char" or "varchar" or "nchar" or "nvarchar" or "xml";

	/// <summary>SQLite column type text that keeps the declaration readable through sqlite3_column_decltype.</summary>
	public string Decl => Name == "decimal" ? $"decimal({Precision},{Scale})" : Length > 0 ? $"{Name}({Length})" : Name;

	/// <summary>Converts an engine value (long, double, string, null) to this type's engine value.</summary>
	public object Coerce(object v)
	{
		if (v == null || v is DBNull) return null;
		if (IsInteger || Name == "bit")
		{
			long n = v switch
			{
				long l => l, double d => (long)d,
				string s => long.TryParse(s.Trim(), out var l) ? l : double.TryParse(s.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? (long)d
					: s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : s.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) ? 0
					: throw new SqlError(245, $"Conversion failed when converting the varchar value '{s}' to data type {Name}."),
				_ => Convert.ToInt64(v)
			};
			return Name == "bit" ? (n != 0 ? 1L : 0L) : n;
		}
		if (IsNumeric)
		{
			double d = v switch
			{
				long l => l, double x => x,
				string s => double.TryParse(s.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var x) ? x
					: throw new SqlError(8114, $"Error converting data type varchar to {Name}."),
				_ => Convert.ToDouble(v)
			};
			// decimal and money values are held as double and only rounded to the scale, so they
			// keep about 15 significant digits; SQL Server keeps them exact up to their full
			// precision.
			return Name == "decimal" || Name == "money" ? Math.Round(d, Scale) : d;
		}
		if (IsDate)
		{
			var dt = Funcs.ParseDate(v);
			if (dt == null) throw new SqlError(241, $"Conversion failed when converting date and/or time from character string.");
			return Funcs.FormatDate(dt.Value);
		}
		var str = Funcs.ToText(v);
		return Length > 0 && str.Length > Length ? str[..Length] : str;
	}
}

/// <summary>An error that goes back to the client as an ERROR token (and so as a SqlException).</summary>
public sealed class SqlError : Exception
{
	public int Number;
	public SqlError(int number, string message) : base(message) { Number = number; }
}

/// <summary>One result set: column names, their SQL types and the rows.</summary>
public sealed class ResultSet
{
	public List<string> Names = new();
	public List<SqlType> Types = new();
	public List<bool> Guessed = new();     // type derived from the values, not from a declaration
	public List<object[]> Rows = new();
}

/// <summary>Reads a TDS message body.</summary>
sealed class TdsReader
{
	readonly byte[] b; public int Pos;
	public TdsReader(byte[] data, int pos = 0) { b = data; Pos = pos; }
	public bool AtEnd => Pos >= b.Length;
	public byte U8() => b[Pos++];
	public ushort U16() { var v = BitConverter.ToUInt16(b, Pos); Pos += 2; return v; }
	public uint U32() { var v = BitConverter.ToUInt32(b, Pos); Pos += 4; return v; }
	public ulong U64() { var v = BitConverter.ToUInt64(b, Pos); Pos += 8; return v; }
	public byte[] Bytes(int n) { var v = b[Pos..(Pos + n)]; Pos += n; return v; }
	public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
	public string BVarChar() => Unicode(U8());
	public void SkipAllHeaders() { int len = BitConverter.ToInt32(b, Pos); Pos += len; }

	byte[] Plp()
	{
		ulong total = U64();
		if (total == ulong.MaxValue) return null;
		var ms = new MemoryStream();
		for (uint n; (n = U32()) != 0;) ms.Write(Bytes((int)n));
		return ms.ToArray();
	}

	/// <summary>Reads TYPE_INFO and a value of an RPC parameter: returns its SQL type and an engine value.
	/// SqlClient sends the types that the code's SqlDbType values and AddWithValue give: int, tinyint, bit, money,
	/// datetime, smalldatetime, char, varchar, nchar, nvarchar.</summary>
	public (SqlType, object) TypedValue()
	{
		byte t = U8();
		switch (t)
		{
			case 0x26: case 0x68: case 0x6E: case 0x6F:
			{
				byte max = U8(); byte len = U8();
				SqlType type = t switch
				{
					0x26 => SqlType.Parse(max == 1 ? "tinyint" : "int"), 0x68 => SqlType.Bit, 0x6E => SqlType.Parse("money"),
					_ => SqlType.Parse(max == 4 ? "smalldatetime" : "datetime")
				};
				if (len == 0) return (type, null);
				var x = Bytes(len);
				object v = t switch
				{
					0x26 => len == 1 ? x[0] : (long)BitConverter.ToInt32(x),
					0x68 => (long)(x[0] != 0 ? 1 : 0),
					0x6E => ((long)BitConverter.ToInt32(x, 0) << 32 | BitConverter.ToUInt32(x, 4)) / 10000.0,
					_ => Funcs.FormatDate(len == 4
						? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(x, 0)).AddMinutes(BitConverter.ToUInt16(x, 2))
						: new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(x, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(x, 4) * 10 / 3.0)))
				};
				return (type, v);
			}
			case 0xE7: case 0xA7: case 0xEF: case 0xAF:
			{
				ushort max = U16();
				Bytes(5);
				var type = SqlType.Parse(t switch { 0xE7 => "nvarchar", 0xA7 => "varchar", 0xEF => "nchar", _ => "char" });
				byte[] x;
				if (max == 0xFFFF) x = Plp();
				else { ushort len = U16(); x = len == 0xFFFF ? null : Bytes(len); }
				if (x == null) return (type, null);
				return (type, t is 0xE7 or 0xEF ? Encoding.Unicode.GetString(x) : Encoding.Latin1.GetString(x));
			}
			default: throw new SqlError(8009, $"The stand-in does not read TDS type 0x{t:X2}.");
		}
	}
}

/// <summary>Builds a TDS response out of tokens.</summary>
sealed class TdsWriter
{
	readonly MemoryStream ms = new();
	static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };  // SQL_Latin1_General_CP1_CI_AS
	public const ushort More = 0x01, Error = 0x02, Count = 0x10, Attention = 0x20;

	public byte[] ToArray() => ms.ToArray();
	public void U8(int v) => ms.WriteByte((byte)v);
	public void U16(int v) { U8(v); U8(v >> 8); }
	public void I32(int v) => ms.Write(BitConverter.GetBytes(v));
	public void I64(long v) => ms.Write(BitConverter.GetBytes(v));
	public void Raw(byte[] x) => ms.Write(x);
	public void BVarChar(string s) { U8(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
	public void USVarChar(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

	void Token(byte token, Action<TdsWriter> body)
	{
		var inner = new TdsWriter(); body(inner);
		var x = inner.ToArray();
		U8(token); U16(x.Length); Raw(x);
	}

	public void EnvChange(int type, string newValue, string oldValue) =>
		Token(0xE3, w => { w.U8(type); w.BVarChar(newValue); w.BVarChar(oldValue); });

	public void EnvChangeBytes(int type, byte[] newValue, byte[] oldValue) =>
		Token(0xE3, w => { w.U8(type); w.U8(newValue.Length); w.Raw(newValue); w.U8(oldValue.Length); w.Raw(oldValue); });

	public void CollationChange() => EnvChangeBytes(7, Collation, Array.Empty<byte>());

	public void LoginAck() => Token(0xAD, w =>
	{
		w.U8(1); w.Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 });
		w.BVarChar("Microsoft SQL Server"); w.Raw(new byte[] { 11, 0, 0x0C, 0x38 });
	});

	public void Done(byte token, ushort status, ushort curCmd, long rows)
	{
		U8(token); U16(status); U16(curCmd); I64(rows);
	}

	public void ErrorToken(int number, string message, string proc) => Token(0xAA, w =>
	{
		w.I32(number); w.U8(1); w.U8(16); w.USVarChar(message); w.BVarChar("STANDIN"); w.BVarChar(proc ?? ""); w.I32(1);
	});

	public void ReturnStatus(int v) { U8(0x79); I32(v); }

	public void ReturnValue(int ordinal, string name, SqlType type, object value)
	{
		U8(0xAC); U16(ordinal); BVarChar(name.StartsWith('@') ? name : "@" + name); U8(1);
		I32(0); U16(0x0001);
		bool plp = type.IsString && value is string s && s.Length > 4000;
		TypeInfo(type, plp); Value(type, value, plp);
	}

	public void ResultSet(ResultSet rs)
	{
		var plp = new bool[rs.Types.Count];
		for (int c = 0; c < plp.Length; c++)
			plp[c] = rs.Types[c].IsString && rs.Rows.Any(r => r[c] is string s && s.Length > 4000);
		U8(0x81); U16(rs.Names.Count);
		for (int c = 0; c < rs.Names.Count; c++)
		{
			I32(0); U16(0x0001 | 0x0008);
			TypeInfo(rs.Types[c], plp[c]);
			BVarChar(rs.Names[c]);
		}
		foreach (var row in rs.Rows)
		{
			U8(0xD1);
			for (int c = 0; c < row.Length; c++) Value(rs.Types[c], row[c], plp[c]);
		}
	}

	void TypeInfo(SqlType t, bool plp)
	{
		switch (t.Name)
		{
			case "tinyint": U8(0x26); U8(1); break;
			case "smallint": U8(0x26); U8(2); break;
			case "int": U8(0x26); U8(4); break;
			case "bit": U8(0x68); U8(1); break;
			case "money": U8(0x6E); U8(8); break;
			case "decimal": U8(0x6A); U8(17); U8(t.Precision); U8(t.Scale); break;
			case "float": U8(0x6D); U8(8); break;
			case "xml": U8(0xF1); U8(0); break;
			default:
				// smalldatetime goes out as 8-byte datetime, and every other string type, char and
				// varchar included, goes out as nvarchar with this fixed collation; SQL Server
				// describes each column by its declared type.
				if (t.IsDate) { U8(0x6F); U8(8); }
				else { U8(0xE7); U16(plp ? 0xFFFF : 8000); Raw(Collation); }
				break;
		}
	}

	void Value(SqlType t, object v, bool plp)
	{
		v = v == null ? null : t.Coerce(v);
		switch (t.Name)
		{
			case "tinyint": case "smallint": case "int":
			{
				int len = t.Name switch { "tinyint" => 1, "smallint" => 2, _ => 4 };
				if (v == null) { U8(0); break; }
				U8(len); Raw(BitConverter.GetBytes((long)v)[..len]);
				break;
			}
			case "bit": if (v == null) U8(0); else { U8(1); U8((long)v != 0 ? 1 : 0); } break;
			case "money":
			{
				if (v == null) { U8(0); break; }
				long m = (long)Math.Round((double)v * 10000);
				U8(8); I32((int)(m >> 32)); I32((int)(m & 0xFFFFFFFF));
				break;
			}
			case "decimal":
			{
				if (v == null) { U8(0); break; }
				decimal d = Math.Round((decimal)(double)v, t.Scale);
				var unscaled = new System.Numerics.BigInteger(Math.Abs(d) * (decimal)Math.Pow(10, t.Scale));
				var mag = new byte[16]; unscaled.TryWriteBytes(mag, out _, isUnsigned: true);
				U8(17); U8(d < 0 ? 0 : 1); Raw(mag);
				break;
			}
			case "float": if (v == null) U8(0); else { U8(8); Raw(BitConverter.GetBytes((double)v)); } break;
			default:
				if (t.IsDate)
				{
					if (v == null) { U8(0); break; }
					var dt = Funcs.ParseDate(v).Value;
					var day = dt.Date;
					U8(8); I32((day - new DateTime(1900, 1, 1)).Days); I32((int)Math.Round((dt - day).TotalMilliseconds * 0.3));
				}
				else
				{
					byte[] x = v == null ? null : Encoding.Unicode.GetBytes((string)v);
					if (plp || t.Name == "xml")
					{
						if (x == null) { I64(-1); break; }
						I64(x.Length); if (x.Length > 0) { I32(x.Length); Raw(x); } I32(0);
					}
					else if (x == null) U16(0xFFFF);
					else { U16(x.Length); Raw(x); }
				}
				break;
		}
	}
}

/// <summary>One client connection: reads requests, hands them to the engine, writes the answers.</summary>
sealed class TdsSession
{
	readonly NetworkStream net;
	readonly Engine engine;
	int packetSize = 4096;
	readonly Stack<string> savepoints = new();
	static int savepointCounter;

	public TdsSession(TcpClient client, Engine engine) { net = client.GetStream(); this.engine = engine; }

	byte[] ReadMessage(out byte type)
	{
		var ms = new MemoryStream(); type = 0;
		var h = new byte[8];
		while (true)
		{
			if (!ReadFull(h)) return null;
			type = h[0];
			var body = new byte[(h[2] << 8 | h[3]) - 8];
			if (!ReadFull(body)) return null;
			ms.Write(body);
			if ((h[1] & 0x01) != 0) return ms.ToArray();
		}
	}

	bool ReadFull(byte[] buf)
	{
		for (int n = 0; n < buf.Length;)
		{
			int r = net.Read(buf, n, buf.Length - n);
			if (r <= 0) return false;
			n += r;
		}
		return true;
	}

	void Send(byte[] data, byte type = 0x04)
	{
		int max = packetSize - 8, id = 1;
		for (int off = 0; off < data.Length || off == 0; off += max)
		{
			int n = Math.Min(max, data.Length - off);
			bool last = off + n >= data.Length;
			// The SPID bytes are always zero, whereas SQL Server puts the session's ID in the
			// header of every response packet.
			var h = new byte[] { type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 };
			net.Write(h); net.Write(data, off, n);
			if (last) break;
		}
	}

	public void Run()
	{
		try
		{
			while (true)
			{
				var msg = ReadMessage(out byte type);
				if (msg == null) break;
				Send(type switch
				{
					0x12 => PreLogin(),
					0x10 => Login(msg),
					0x01 => Batch(msg),
					0x03 => Rpc(msg),
					0x0E => TransactionManager(msg),
					0x06 => Attention(),
					_ => Failure(new SqlError(8009, $"The stand-in does not handle TDS packet type 0x{type:X2}."), 0xFD)
				});
			}
		}
		catch (IOException) { }
		finally
		{
			// an open transaction of a dropped connection is rolled back, as SQL Server does
			while (savepoints.Count > 0) engine.Savepoint("ROLLBACK TO", savepoints.Pop(), true);
			net.Dispose();
		}
	}

	static byte[] PreLogin()
	{
		var w = new TdsWriter();
		byte[][] data = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
		int off = data.Length * 5 + 1;
		for (int i = 0; i < data.Length; i++)
		{
			w.U8(i); w.U8(off >> 8); w.U8(off); w.U8(0); w.U8(data[i].Length);
			off += data[i].Length;
		}
		w.U8(0xFF);
		foreach (var d in data) w.Raw(d);
		return w.ToArray();
	}

	byte[] Login(byte[] msg)
	{
		int requested = BitConverter.ToInt32(msg, 8);
		if (requested >= 512 && requested <= 32767) packetSize = requested;
		// No user name or password is read or checked, and any database name is accepted; SQL
		// Server rejects a failed login or a database it cannot open.
		int dbOff = BitConverter.ToUInt16(msg, 68), dbLen = BitConverter.ToUInt16(msg, 70);
		string db = dbLen > 0 ? new TdsReader(msg, dbOff).Unicode(dbLen) : "master";
		var w = new TdsWriter();
		w.EnvChange(1, db, "master");
		w.CollationChange();
		w.LoginAck();
		w.EnvChange(4, packetSize.ToString(), packetSize.ToString());
		w.Done(0xFD, 0, 0, 0);
		return w.ToArray();
	}

	static byte[] Attention()
	{
		var w = new TdsWriter();
		w.Done(0xFD, TdsWriter.Attention, 0, 0);
		return w.ToArray();
	}

	static byte[] Failure(SqlError e, byte doneToken)
	{
		var w = new TdsWriter();
		w.ErrorToken(e.Number, e.Message, null);
		w.Done(doneToken, TdsWriter.Error, 0, 0);
		return w.ToArray();
	}

	/// <summary>Writes what a request produced: result sets and row counts, then (for RPC) status and output values.</summary>
	static void WriteOutput(TdsWriter w, List<object> output, byte doneToken)
	{
		foreach (var o in output)
		{
			if (o is ResultSet rs) { w.ResultSet(rs); w.Done(doneToken, TdsWriter.More | TdsWriter.Count, 0xC1, rs.Rows.Count); }
			else if (o is RowCount rc) w.Done(doneToken, TdsWriter.More | TdsWriter.Count, rc.Command, rc.Rows);
		}
	}

	byte[] Batch(byte[] msg)
	{
		var r = new TdsReader(msg);
		r.SkipAllHeaders();
		string sql = r.Unicode((msg.Length - r.Pos) / 2);
		var output = new List<object>();
		var w = new TdsWriter();
		try
		{
			engine.RunBatch(sql, output);
			WriteOutput(w, output, 0xFD);
			w.Done(0xFD, 0, 0, 0);
		}
		catch (SqlError e)
		{
			WriteOutput(w, output, 0xFD);
			w.ErrorToken(e.Number, e.Message, null);
			w.Done(0xFD, TdsWriter.Error, 0, 0);
		}
		return w.ToArray();
	}

	byte[] Rpc(byte[] msg)
	{
		var r = new TdsReader(msg);
		r.SkipAllHeaders();
		var w = new TdsWriter();
		while (!r.AtEnd)
		{
			ushort nameLen = r.U16();
			// Of the procedure IDs that a request may send in place of a name, only 10 is
			// recognised, and every other ID becomes sp_unknown; SQL Server runs the other
			// well-known ones too, such as the sp_prepare and sp_cursor procedures.
			string name = nameLen == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "sp_unknown") : r.Unicode(nameLen);
			r.U16();
			var args = new List<ProcArg>();
			while (!r.AtEnd && r.U8() is var b && b != 0xFF && b != 0x80 && b != 0xFE)
			{
				r.Pos--;
				string pname = r.BVarChar();
				byte status = r.U8();
				var (type, value) = r.TypedValue();
				args.Add(new ProcArg { Name = pname, Type = type, Value = value, Output = (status & 1) != 0, Default = (status & 2) != 0 });
			}
			var output = new List<object>();
			try
			{
				int ret = engine.RunRpc(name, args, output);
				WriteOutput(w, output, 0xFF);
				w.ReturnStatus(ret);
				for (int i = 0; i < args.Count; i++)
					if (args[i].Output) w.ReturnValue(i, args[i].Name, args[i].Type, args[i].Value);
				w.Done(0xFE, 0, 0, 0);
			}
			catch (SqlError e)
			{
				WriteOutput(w, output, 0xFF);
				w.ErrorToken(e.Number, e.Message, name);
				w.Done(0xFE, TdsWriter.Error, 0, 0);
			}
		}
		return w.ToArray();
	}

	byte[] TransactionManager(byte[] msg)
	{
		var r = new TdsReader(msg);
		r.SkipAllHeaders();
		ushort request = r.U16();
		var w = new TdsWriter();
		switch (request)
		{
			case 5: // begin
			{
				string sp = "tx" + Interlocked.Increment(ref savepointCounter);
				engine.Savepoint("SAVEPOINT", sp, false);
				savepoints.Push(sp);
				w.EnvChangeBytes(8, Descriptor(), Array.Empty<byte>());
				break;
			}
			case 7: case 8: // commit, rollback
			{
				var old = Descriptor();
				if (savepoints.Count > 0)
				{
					// Commit and rollback act on the innermost savepoint only; in SQL Server a
					// commit of a nested transaction only lowers the transaction count, and a
					// rollback undoes the whole outermost transaction.
					string sp = savepoints.Pop();
					if (request == 8) engine.Savepoint("ROLLBACK TO", sp, true);
					else engine.Savepoint("RELEASE", sp, true);
				}
				w.EnvChangeBytes(request == 7 ? 9 : 10, Array.Empty<byte>(), old);
				break;
			}
			default:
				// save points and DTC requests: acknowledged and ignored
				break;
		}
		w.Done(0xFD, 0, 0, 0);
		return w.ToArray();
	}

	byte[] Descriptor() => BitConverter.GetBytes((long)(savepoints.Count > 0 ? int.Parse(savepoints.Peek()[2..]) : 0));
}
