// TDS 7.4 framing for the stand-in SQL Server: packets, the tokens it sends and the RPC parameters it reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServer
{
  /// <summary>
  /// Joins incoming packets into messages, reads RPC parameters into the text PostgreSQL takes, and
  /// builds the token stream of replies; several fields that SQL Server fills per server or session
  /// are fixed here.
  /// </summary>
  class TdsMessage { public byte Type; public byte[] Data; public bool Reset; }

  class TdsStream
  {
    readonly NetworkStream net;
    public int PacketSize = 4096;
    byte packetId;
    public TdsStream(NetworkStream s) { net = s; }

    void ReadExact(byte[] b, int off, int n)
    {
      while (n > 0) { int r = net.Read(b, off, n); if (r <= 0) throw new EndOfStreamException(); off += r; n -= r; }
    }

    // one message: the packets up to the one marked end-of-message
    public TdsMessage Read()
    {
      var ms = new MemoryStream(); var h = new byte[8]; byte type; bool reset = false;
      while (true)
      {
        ReadExact(h, 0, 8); type = h[0]; reset |= (h[1] & 0x18) != 0;
        int len = (h[2] << 8) | h[3]; var body = new byte[len - 8];
        ReadExact(body, 0, body.Length); ms.Write(body, 0, body.Length);
        if ((h[1] & 1) != 0) break;
      }
      return new TdsMessage { Type = type, Data = ms.ToArray(), Reset = reset };
    }

    public void Send(byte[] data)
    {
      int max = PacketSize - 8, off = 0;
      do
      {
        int n = Math.Min(max, data.Length - off); var p = new byte[n + 8];
        p[0] = 4; p[1] = (byte)(off + n >= data.Length ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
        // The header's SPID is always 51, where SQL Server puts the session's own SPID.
        p[4] = 0; p[5] = 51; p[6] = ++packetId; p[7] = 0;
        Buffer.BlockCopy(data, off, p, 8, n); net.Write(p, 0, p.Length); off += n;
      } while (off < data.Length);
    }
  }

  class TdsReader
  {
    readonly byte[] b; public int Pos;
    public TdsReader(byte[] data, int pos = 0) { b = data; Pos = pos; }
    public bool More => Pos < b.Length;
    public byte Byte() => b[Pos++];
    public byte Peek() => b[Pos];
    public ushort UShort() { var v = BitConverter.ToUInt16(b, Pos); Pos += 2; return v; }
    public int Int() { var v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
    public long Long() { var v = BitConverter.ToInt64(b, Pos); Pos += 8; return v; }
    public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(b, Pos, r, 0, n); Pos += n; return r; }
    public string Ucs2(int chars) { var s = Encoding.Unicode.GetString(b, Pos, chars * 2); Pos += chars * 2; return s; }
    public string BVarChar() => Ucs2(Byte());
    public void SkipAllHeaders() { Pos += BitConverter.ToInt32(b, Pos); }

    static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

    // a parameter of an RPC request: name and value as the text PostgreSQL reads it (null = NULL)
    public KeyValuePair<string, string> Param()
    {
      string name = BVarChar(); Byte(); byte t = Byte(); byte[] v; int len, scale = 0;
      switch (t)
      {
        case 0x1F: return P(name, null);
        case 0x30: case 0x32: return P(name, Fixed(t, Bytes(1)));
        case 0x34: return P(name, Fixed(t, Bytes(2)));
        case 0x38: case 0x3A: case 0x3B: case 0x7A: return P(name, Fixed(t, Bytes(4)));
        case 0x3C: case 0x3D: case 0x3E: case 0x7F: return P(name, Fixed(t, Bytes(8)));
        case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
          Byte(); len = Byte(); return P(name, len == 0 ? null : Fixed(t, Bytes(len)));
        case 0x6A: case 0x6C: case 0x37: case 0x3F:
          Byte(); Byte(); scale = Byte(); len = Byte();
          if (len == 0) return P(name, null);
          v = Bytes(len); return P(name, DecimalText(v[0] == 1, v, 1, len - 1, scale));
        case 0x28: len = Byte(); return P(name, len == 0 ? null : Date3(Bytes(3), 0).ToString("yyyy-MM-dd"));
        case 0x29: case 0x2A: case 0x2B:
          scale = Byte(); len = Byte(); if (len == 0) return P(name, null);
          v = Bytes(len); return P(name, Time(t, v, scale));
        case 0xA7: case 0xAF: case 0xE7: case 0xEF:
          { int max = UShort(); Bytes(5); v = max == 0xFFFF ? Plp() : Short();
            if (v == null) return P(name, null);
            // The collation sent with a varchar or text value is skipped and code page 1252 (else
            // Latin-1) is used, where SQL Server decodes by that collation.
            return P(name, t >= 0xE7 ? Encoding.Unicode.GetString(v) : Ansi.GetString(v)); }
        case 0xA5: case 0xAD:
          { int max = UShort(); v = max == 0xFFFF ? Plp() : Short(); return P(name, v == null ? null : "\\x" + BitConverter.ToString(v).Replace("-", "")); }
        case 0x23: case 0x63: case 0x22:
          Int(); if (t != 0x22) Bytes(5); len = Int();
          if (len < 0) return P(name, null);
          v = Bytes(len); return P(name, t == 0x63 ? Encoding.Unicode.GetString(v) : t == 0x23 ? Ansi.GetString(v) : "\\x" + BitConverter.ToString(v).Replace("-", ""));
        case 0xF1: if (Byte() != 0) throw new NotSupportedException("typed xml"); v = Plp(); return P(name, v == null ? null : Encoding.Unicode.GetString(v));
        // Types outside this switch, such as table-valued or sql_variant parameters, fail the
        // whole RPC request, though SQL Server takes them.
        default: throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
      }
    }

    static KeyValuePair<string, string> P(string n, string v) => new KeyValuePair<string, string>(n, v);
    public static readonly Encoding Ansi = GetAnsi();
    static Encoding GetAnsi() { try { return Encoding.GetEncoding(1252); } catch { return Encoding.GetEncoding(28591); } }

    byte[] Short() { int n = UShort(); return n == 0xFFFF ? null : Bytes(n); }

    byte[] Plp()
    {
      if ((ulong)Long() == ulong.MaxValue) return null;
      var ms = new MemoryStream();
      for (int n; (n = Int()) != 0; ) ms.Write(Bytes(n), 0, n);
      return ms.ToArray();
    }

    static string Fixed(byte t, byte[] v)
    {
      var ci = CultureInfo.InvariantCulture;
      switch (t)
      {
        case 0x24: return new Guid(v).ToString();
        case 0x32: case 0x68: return v[0] != 0 ? "1" : "0";
        case 0x3B: return BitConverter.ToSingle(v, 0).ToString("R", ci);
        case 0x3E: return BitConverter.ToDouble(v, 0).ToString("R", ci);
        case 0x6D: return v.Length == 4 ? BitConverter.ToSingle(v, 0).ToString("R", ci) : BitConverter.ToDouble(v, 0).ToString("R", ci);
        case 0x3C: case 0x7A: case 0x6E:
          long m = v.Length == 4 ? BitConverter.ToInt32(v, 0) : ((long)BitConverter.ToInt32(v, 0) << 32) | BitConverter.ToUInt32(v, 4);
          return (m / 10000m).ToString(ci);
        case 0x3A: case 0x3D: case 0x6F:
          DateTime d = v.Length == 4 ? Base1900.AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2))
            : Base1900.AddDays(BitConverter.ToInt32(v, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(v, 4) / 0.3));
          return d.ToString("yyyy-MM-dd HH:mm:ss.fff", ci);
        default:
          long i = v.Length == 1 ? v[0] : v.Length == 2 ? BitConverter.ToInt16(v, 0) : v.Length == 4 ? BitConverter.ToInt32(v, 0) : BitConverter.ToInt64(v, 0);
          return i.ToString(ci);
      }
    }

    static string DecimalText(bool positive, byte[] v, int off, int n, int scale)
    {
      var mag = new byte[n + 1]; Buffer.BlockCopy(v, off, mag, 0, n);
      string s = new BigInteger(mag).ToString().PadLeft(scale + 1, '0');
      if (scale > 0) s = s.Substring(0, s.Length - scale) + "." + s.Substring(s.Length - scale);
      return positive ? s : "-" + s;
    }

    static DateTime Date3(byte[] v, int off) => new DateTime(1, 1, 1).AddDays(v[off] | (v[off + 1] << 8) | (v[off + 2] << 16));

    static string Time(byte t, byte[] v, int scale)
    {
      int tl = v.Length - (t == 0x29 ? 0 : 3) - (t == 0x2B ? 2 : 0); long units = 0;
      for (int i = tl - 1; i >= 0; i--) units = (units << 8) | v[i];
      var time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - scale));
      if (t == 0x29) return time.ToString("c", CultureInfo.InvariantCulture);
      var dt = Date3(v, tl) + time;
      if (t == 0x2A) return dt.ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture);
      // The trailing offset minutes are not read: the date and time, which TDS sends in UTC, come
      // out with +00, so the moment is kept but the offset the client gave is lost.
      return dt.ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture) + "+00";
    }
  }

  // column of a result set as sent in COLMETADATA
  class TdsColumn { public string Name; public byte Type; public int Size; public byte Precision, Scale; }

  class TdsWriter
  {
    readonly MemoryStream ms = new MemoryStream();
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };  // SQL_Latin1_General_CP1_CI_AS
    public const ushort More = 0x01, Error = 0x02, Count = 0x10, Attn = 0x20;
    public int Length => (int)ms.Length;
    public byte[] ToArray() => ms.ToArray();
    public void Clear() => ms.SetLength(0);

    public void B(byte v) => ms.WriteByte(v);
    public void U16(int v) { ms.WriteByte((byte)v); ms.WriteByte((byte)(v >> 8)); }
    public void I32(int v) => Raw(BitConverter.GetBytes(v));
    public void I64(long v) => Raw(BitConverter.GetBytes(v));
    public void Raw(byte[] v) => ms.Write(v, 0, v.Length);
    public void BVarChar(string s) { B((byte)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

    // a token with a 2-byte length in front of its body
    void Sized(byte token, Action<TdsWriter> body)
    {
      var t = new TdsWriter(); body(t); var d = t.ToArray();
      B(token); U16(d.Length); Raw(d);
    }

    public void EnvChange(byte type, string nv, string old) => Sized(0xE3, t => { t.B(type); t.BVarChar(nv); t.BVarChar(old); });
    public void EnvCollation() => Sized(0xE3, t => { t.B(7); t.B(5); t.Raw(Collation); t.B(0); });

    public void LoginAck() => Sized(0xAD, t =>
    {
      t.B(1); t.Raw(new byte[] { 0x74, 0, 0, 4 }); t.BVarChar("Microsoft SQL Server"); t.Raw(new byte[] { 15, 0, 0x07, 0xD0 });
    });

    public void Message(byte token, int number, byte cls, string text) => Sized(token, t =>
    {
      t.I32(number); t.B(1); t.B(cls); t.UsVarChar(text); t.BVarChar("PAM"); t.BVarChar(""); t.I32(1);
    });

    public void Done(byte token, ushort status, ushort cmd, long rows) { B(token); U16(status); U16(cmd); I64(rows); }
    public void ReturnStatus(int v) { B(0x79); I32(v); }

    public void ColMetadata(List<TdsColumn> cols)
    {
      B(0x81); U16(cols.Count);
      foreach (var c in cols)
      {
        // Every column goes out with user type 0 and the same flags whatever its source column,
        // where SQL Server sets them per column.
        I32(0); U16(0x0009); B(c.Type);
        switch (c.Type)
        {
          case 0x26: case 0x68: case 0x6D: case 0x6F: B((byte)c.Size); break;
          case 0x6A: B(17); B(c.Precision); B(c.Scale); break;
          case 0xA5: U16(c.Size); break;
          default: U16(c.Size); Raw(Collation); break;   // 0xE7 nvarchar (0xFFFF = max)
        }
        BVarChar(c.Name);
      }
    }

    public void Value(TdsColumn c, object v)
    {
      bool nul = v == null || v is DBNull;
      switch (c.Type)
      {
        case 0x26:
          if (nul) { B(0); break; }
          B((byte)c.Size);
          long l = Convert.ToInt64(v);
          if (c.Size == 2) U16((short)l); else if (c.Size == 4) I32((int)l); else I64(l);
          break;
        case 0x68: if (nul) B(0); else { B(1); B((byte)((bool)v ? 1 : 0)); } break;
        case 0x6D:
          if (nul) B(0); else if (c.Size == 4) { B(4); Raw(BitConverter.GetBytes(Convert.ToSingle(v))); } else { B(8); Raw(BitConverter.GetBytes(Convert.ToDouble(v))); }
          break;
        case 0x6F:
          if (nul) { B(0); break; }
          var d = (DateTime)v; int days = (d.Date - new DateTime(1900, 1, 1)).Days;
          long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
          if (ticks >= 300L * 86400) { days++; ticks = 0; }
          B(8); I32(days); I32((int)(uint)ticks);
          break;
        case 0x6A:
          if (nul) { B(0); break; }
          var m = Mantissa((decimal)v, c.Scale); int n = c.Precision <= 9 ? 4 : c.Precision <= 19 ? 8 : c.Precision <= 28 ? 12 : 16;
          var bytes = BigInteger.Abs(m).ToByteArray(); var slot = new byte[n];
          Buffer.BlockCopy(bytes, 0, slot, 0, Math.Min(n, bytes.Length));
          B((byte)(n + 1)); B((byte)(m.Sign < 0 ? 0 : 1)); Raw(slot);
          break;
        case 0xA5:
          if (nul) { U16(0xFFFF); break; }
          var bin = (byte[])v; U16(bin.Length); Raw(bin);
          break;
        default:
          var s = nul ? null : Program.Text(v);
          if (c.Size != 0xFFFF) { if (s == null) U16(0xFFFF); else { U16(s.Length * 2); Raw(Encoding.Unicode.GetBytes(s)); } }
          else if (s == null) I64(-1);
          else { var u = Encoding.Unicode.GetBytes(s); I64(u.Length); if (u.Length > 0) { I32(u.Length); Raw(u); } I32(0); }
          break;
      }
    }

    public static BigInteger Mantissa(decimal v, int scale)
    {
      int[] bits = decimal.GetBits(v); int s = (bits[3] >> 16) & 0xFF;
      var mag = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
      mag = scale >= s ? mag * BigInteger.Pow(10, scale - s) : mag / BigInteger.Pow(10, s - scale);
      return v < 0 ? -mag : mag;
    }
  }
}
