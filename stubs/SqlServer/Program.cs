// Stand-in SQL Server: takes SqlClient connections on 127.0.0.1:1433 and runs their T-SQL on PostgreSQL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

namespace SqlServer
{
  /// <summary>
  /// Takes client connections on the loopback port 1433, one thread each, and answers login, SQL
  /// batches and RPC requests by translating the T-SQL and running it on one PostgreSQL connection
  /// per session, with the login's database used as the schema on the search path.
  /// </summary>
  class Program
  {
    static void Main(string[] args)
    {
      string pg = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PAM_PG") ?? "Host=127.0.0.1;Port=5432;Database=pam;Username=pam;Password=pam";
      var listener = new TcpListener(IPAddress.Loopback, 1433);
      listener.Start();
      Console.WriteLine("SQL Server stand-in on 127.0.0.1:1433");
      while (true)
      {
        var c = listener.AcceptTcpClient();
        new Thread(() => new Session(c, pg).Run()) { IsBackground = true }.Start();
      }
    }

    public static string Text(object v)
    {
      switch (v)
      {
        case string s: return s;
        case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
        case Array a: return string.Join(",", a.Cast<object>().Select(Text));
        default: return v.ToString();
      }
    }
  }

  class Session
  {
    readonly TcpClient client; readonly string pg;
    TdsStream tds; NpgsqlConnection db; string schema;

    public Session(TcpClient c, string pgConn) { client = c; pg = pgConn; }

    public void Run()
    {
      try
      {
        tds = new TdsStream(client.GetStream());
        while (true)
        {
          var m = tds.Read();
          if (m.Reset) Reset();   // a pooled connection handed out again: back to the state of the login
          switch (m.Type)
          {
            case 0x12: PreLogin(); break;
            case 0x10: Login(m.Data); break;
            case 0x01: var r = new TdsReader(m.Data); r.SkipAllHeaders(); Run(r.Ucs2((m.Data.Length - r.Pos) / 2), new Dictionary<string, string>(), false); break;
            case 0x03: Rpc(m.Data); break;
            case 0x06: var w = new TdsWriter(); w.Done(0xFD, TdsWriter.Attn, 0, 0); tds.Send(w.ToArray()); break;
            // Requests that SQL Server accepts, such as transaction manager requests, are refused
            // here with error 40000.
            default: var e = new TdsWriter(); e.Message(0xAA, 40000, 16, "Request type " + m.Type + " is not supported"); e.Done(0xFD, TdsWriter.Error, 0, 0); tds.Send(e.ToArray()); break;
          }
        }
      }
      catch (Exception e) when (e is EndOfStreamException || e is IOException || e is ObjectDisposedException) { }
      catch (Exception e) { Console.Error.WriteLine(e); }
      finally { db?.Dispose(); client.Close(); }
    }

    void PreLogin()
    {
      // VERSION 15.0.2000, ENCRYPTION = NOT_SUP, INSTOPT ok, MARS off
      byte[] data = { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 };
      // Encryption is not offered, so a client that requires it cannot connect, unlike SQL Server,
      // which supports TLS.
      tds.Send(data);
    }

    void Login(byte[] d)
    {
      int packetSize = BitConverter.ToInt32(d, 8);
      string catalog = Str(d, 68); if (catalog == "") catalog = "master";
      var w = new TdsWriter();
      try
      {
        // Any user name and password is accepted as long as the PostgreSQL connection opens, where
        // SQL Server would check the login and fail it with 18456.
        db = new NpgsqlConnection(pg); db.Open();
        schema = catalog.ToLowerInvariant();
        Reset();
      }
      catch (Exception e)
      {
        w.Message(0xAA, 18456, 14, "Login failed for user '" + Str(d, 40) + "'. " + e.Message);
        w.Done(0xFD, TdsWriter.Error, 0, 0); tds.Send(w.ToArray()); return;
      }
      w.EnvChange(1, catalog, "master");
      w.EnvCollation();
      w.EnvChange(2, "us_english", "");
      w.EnvChange(4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
      w.LoginAck();
      w.Done(0xFD, 0, 0, 0);
      tds.Send(w.ToArray());
      if (packetSize >= 512) tds.PacketSize = packetSize;
    }

    static string Str(byte[] d, int at) => System.Text.Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);

    void Reset()
    {
      using (var c = new NpgsqlCommand("DISCARD ALL; SET DateStyle = 'ISO, MDY'", db)) c.ExecuteNonQuery();
      Use(schema);
    }

    void Use(string schema)
    {
      using (var c = new NpgsqlCommand("SET search_path = \"" + schema.Replace("\"", "\"\"") + "\", public", db)) c.ExecuteNonQuery();
    }

    void Rpc(byte[] data)
    {
      var r = new TdsReader(data); r.SkipAllHeaders();
      var calls = new List<Tuple<string, Dictionary<string, string>>>();
      try
      {
        while (r.More)
        {
          int len = r.UShort(); string proc = len == 0xFFFF ? "#" + r.UShort() : r.Ucs2(len); r.UShort();
          var ps = new List<KeyValuePair<string, string>>();
          while (r.More) { if (r.Peek() == 0x80 || r.Peek() == 0xFF || r.Peek() == 0xFE) { r.Byte(); break; } ps.Add(r.Param()); }
          var args = new Dictionary<string, string>();
          string sql;
          if (proc == "#10" || proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
          {
            sql = ps[0].Value;
            foreach (var p in ps.Skip(2)) args[p.Key.TrimStart('@').ToLowerInvariant()] = p.Value;
          }
          else
          {
            int i = 0; var names = new List<string>();
            foreach (var p in ps)
            {
              string n = p.Key == "" ? "@__" + i++ : p.Key;
              args[n.TrimStart('@').ToLowerInvariant()] = p.Value; names.Add(p.Key == "" ? n : n + "=" + n);
            }
            sql = "EXEC " + proc + " " + string.Join(", ", names);
          }
          calls.Add(Tuple.Create(sql, args));
        }
      }
      catch (Exception e)
      {
        var w = new TdsWriter(); w.Message(0xAA, 8016, 16, "Bad RPC request: " + e.Message); w.Done(0xFD, TdsWriter.Error, 0, 0); tds.Send(w.ToArray()); return;
      }
      foreach (var c in calls) Run(c.Item1, c.Item2, true, c != calls[calls.Count - 1]);
    }

    // runs a batch (or the statement of an RPC) and sends back its results
    void Run(string tsql, Dictionary<string, string> args, bool rpc, bool more = false)
    {
      var w = new TdsWriter(); byte done = (byte)(rpc ? 0xFF : 0xFD); bool failed = false; int lastDone = -1;
      List<Statement> stmts;
      try { stmts = Translator.Translate(tsql); }
      catch (Exception e) { stmts = new List<Statement>(); Fail(w, done, tsql, null, 102, "Incorrect syntax: " + e.Message); failed = true; }
      foreach (var st in stmts)
      {
        if (st.Skip) { lastDone = w.Length; w.Done(done, TdsWriter.More, 0, 0); continue; }
        try
        {
          if (st.Use != null) { Use(st.Use); w.EnvChange(1, st.Use, ""); lastDone = w.Length; w.Done(done, TdsWriter.More, 0, 0); continue; }
          using (var cmd = new NpgsqlCommand(st.Sql, db))
          {
            string[] types = st.Params.Any(p => args.TryGetValue(p, out var b) && b != null && b.Trim() == "") ? Types(st.Sql) : null;
            for (int i = 0; i < st.Params.Count; i++)
            {
              if (!args.TryGetValue(st.Params[i], out var v)) throw new Missing(st.Params[i]);
              // a blank string converts to 0 where SQL Server wants a whole or float number; PostgreSQL refuses it
              if (types != null && i < types.Length && v != null && v.Trim() == "" && Array.IndexOf(new[] { "integer", "bigint", "smallint", "real", "double precision" }, types[i]) >= 0) v = "0";
              cmd.Parameters.Add(new NpgsqlParameter("p" + i, NpgsqlDbType.Unknown) { Value = (object)v ?? DBNull.Value });
            }
            long rows = -1;
            using (var rd = cmd.ExecuteReader())
            {
              do
              {
                if (rd.FieldCount == 0 || (rd.FieldCount == 1 && rd.GetDataTypeName(0) == "void")) continue;
                rows = Math.Max(rows, 0) + SendRows(w, rd, st);
              } while (rd.NextResult());
              if (rows < 0 && rd.RecordsAffected >= 0 && st.Cmd != 0xE0) rows = rd.RecordsAffected;
            }
            lastDone = w.Length;
            w.Done(done, (ushort)(TdsWriter.More | (rows >= 0 ? TdsWriter.Count : 0)), st.Cmd, Math.Max(rows, 0));
          }
        }
        catch (Missing m) { Fail(w, done, tsql, st.Sql, 137, "Must declare the scalar variable \"@" + m.Message + "\"."); failed = true; }
        catch (PostgresException e) { Fail(w, done, tsql, st.Sql, Number(e.SqlState), e.MessageText); failed = true; }
        catch (Exception e) when (!(e is IOException)) { Fail(w, done, tsql, st.Sql, 50000, e.Message); failed = true; }
        // The rest of the batch is dropped after the first failing statement, whereas SQL Server
        // runs on past many statement-level errors.
        if (failed) { lastDone = -1; break; }
      }
      if (rpc)
      {
        w.ReturnStatus(failed ? -6 : 0);
        w.Done(0xFE, (ushort)((failed ? TdsWriter.Error : 0) | (more ? TdsWriter.More : 0)), 0, 0);
      }
      else if (lastDone < 0 || failed) w.Done(0xFD, failed ? TdsWriter.Error : (ushort)0, 0, 0);
      var bytes = w.ToArray();
      if (!rpc && !failed) bytes[lastDone + 1] &= 0xFE;   // the last DONE of a batch is final
      tds.Send(bytes);
    }

    class Missing : Exception { public Missing(string n) : base(n) { } }

    // the types PostgreSQL gives the statement's parameters @p0, @p1 ... (null when it can't prepare it)
    string[] Types(string sql)
    {
      try
      {
        using (var c = new NpgsqlCommand("PREPARE tsql_types AS " + Regex.Replace(sql, @"@p(\d+)\b", m => "$" + (int.Parse(m.Groups[1].Value) + 1)), db)) c.ExecuteNonQuery();
        using (var c = new NpgsqlCommand("SELECT parameter_types::text[] FROM pg_prepared_statements WHERE name = 'tsql_types'; DEALLOCATE tsql_types", db))
          return (string[])c.ExecuteScalar();
      }
      catch (PostgresException) { return null; }
    }

    static void Fail(TdsWriter w, byte done, string tsql, string sql, int number, string msg)
    {
      Console.Error.WriteLine("T-SQL: " + tsql + "\nPostgreSQL: " + sql + "\nError: " + msg);
      // Every error is sent with severity 16 whatever its number, where SQL Server's severity
      // varies by error.
      w.Message(0xAA, number, 16, msg);
      w.Done(done, TdsWriter.Error | TdsWriter.More, 0, 0);
    }

    static int Number(string state)
    {
      // Only these PostgreSQL states get a matching SQL Server error number, and all others become
      // 50000, the number SQL Server gives user-raised messages.
      switch (state)
      {
        case "23505": return 2627;
        case "23503": return 547;
        case "23502": return 515;
        case "42P01": return 208;
        case "42703": return 207;
        case "42601": return 102;
        case "42883": return 4121;
        case "22P02": case "22007": case "22008": return 245;
        case "22012": return 8134;
        default: return 50000;
      }
    }

    static int SendRows(TdsWriter w, NpgsqlDataReader rd, Statement st)
    {
      int n = rd.FieldCount; var rows = new List<object[]>();
      while (rd.Read())
      {
        var v = new object[n];
        for (int i = 0; i < n; i++)
          try { v[i] = rd.GetValue(i); }
          catch (Exception) { v[i] = rd.GetProviderSpecificValue(i)?.ToString(); }
        rows.Add(v);
      }
      var cols = new List<TdsColumn>();
      for (int i = 0; i < n; i++)
      {
        string name = rd.GetName(i);
        // Column types come from the returned values rather than declared column types: strings
        // and unmatched types go out as nvarchar(4000) or nvarchar(max), and decimal precision and
        // scale are the smallest that hold the rows, so they can differ from what SQL Server
        // reports for the same query.
        var c = new TdsColumn { Name = name == "?column?" ? "" : st.Names.TryGetValue(name, out var orig) ? orig : name, Type = 0xE7, Size = 8000 };
        var t = rd.GetFieldType(i);
        var vals = rows.Select(r => r[i]).Where(x => x != null && !(x is DBNull)).ToList();
        if (vals.Any(x => x.GetType() != t)) t = typeof(string);
        if (t == typeof(int)) { c.Type = 0x26; c.Size = 4; }
        else if (t == typeof(long)) { c.Type = 0x26; c.Size = 8; }
        else if (t == typeof(short)) { c.Type = 0x26; c.Size = 2; }
        else if (t == typeof(double)) { c.Type = 0x6D; c.Size = 8; }
        else if (t == typeof(float)) { c.Type = 0x6D; c.Size = 4; }
        else if (t == typeof(DateTime)) { c.Type = 0x6F; c.Size = 8; }
        else if (t == typeof(bool)) { c.Type = 0x68; c.Size = 1; }
        else if (t == typeof(byte[]) && vals.All(x => ((byte[])x).Length <= 8000)) { c.Type = 0xA5; c.Size = 8000; }
        else if (t == typeof(decimal))
        {
          c.Type = 0x6A; int scale = 0, digits = 1;
          foreach (decimal d in vals) scale = Math.Max(scale, (decimal.GetBits(d)[3] >> 16) & 0xFF);
          foreach (decimal d in vals) digits = Math.Max(digits, BigInteger.Abs(TdsWriter.Mantissa(d, scale)).ToString().Length);
          c.Scale = (byte)scale; c.Precision = (byte)Math.Min(38, Math.Max(digits, scale));
          if (vals.Count == 0) { c.Precision = 18; c.Scale = 0; }
        }
        else
        {
          for (int k = 0; k < rows.Count; k++) if (rows[k][i] != null && !(rows[k][i] is DBNull)) rows[k][i] = Program.Text(rows[k][i]);
          if (rows.Any(r => r[i] is string s && s.Length > 4000)) c.Size = 0xFFFF;
        }
        cols.Add(c);
      }
      w.ColMetadata(cols);
      foreach (var r in rows)
      {
        w.B(0xD1);
        for (int i = 0; i < n; i++) w.Value(cols[i], r[i]);
      }
      return rows.Count;
    }
  }
}
