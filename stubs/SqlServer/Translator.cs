// Rewrites the T-SQL the pages send into PostgreSQL: a tokenizer and a few rules, not a full parser.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServer
{
  enum K { Word, Var, Str, QId, Num, Op, Comma, Dot, Semi, Group }

  class Node
  {
    public K Kind; public string Text; public List<Node> Kids;
    public Node(K k, string t) { Kind = k; Text = t; }
    public bool Is(string w) => Kind == K.Word && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string o) => Kind == K.Op && Text == o;
  }

  class Statement
  {
    public string Sql;                   // PostgreSQL text, parameters as @p0, @p1 ...
    public List<string> Params = new List<string>();   // T-SQL parameter names (lowercase, no '@') by index
    public Dictionary<string, string> Names = new Dictionary<string, string>();  // result column name -> T-SQL spelling
    public ushort Cmd;                   // DONE CurCmd
    public bool Skip;                    // SET options and the like: answered, not run
    public string Use;                   // USE <catalog>
  }

  static class Translator
  {
    static readonly HashSet<string> NotAlias = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
      "select", "distinct", "all", "where", "and", "or", "not", "like", "in", "is", "then", "else", "when", "case", "on", "by",
      "set", "values", "as", "return", "top", "union", "escape", "between", "exec", "execute", "having", "from", "join", "print", "exists" };
    static readonly HashSet<string> NoBareLabel = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
      "year", "month", "day", "hour", "minute", "second", "filter", "window", "within", "without", "over", "offset", "limit", "fetch", "array" };
    static readonly HashSet<string> StmtStart = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
      "insert", "update", "delete", "exec", "execute", "declare", "truncate", "use", "begin", "commit", "rollback", "set", "select", "with" };

    public static List<Statement> Translate(string tsql)
    {
      var result = new List<Statement>(); var toks = Tokens(tsql);
      if (toks.Count > 0 && (toks[0].Is("create") || toks[0].Is("drop") || toks[0].Is("alter")))
        return new List<Statement> { new Statement { Sql = tsql } };   // DDL (tests, set-up) goes to PostgreSQL as written
      foreach (var stmt in Split(Tree(toks)))
      {
        var st = new Statement(); var first = stmt[0];
        string w = first.Kind == K.Word ? first.Text.ToLowerInvariant() : "";
        var x = new Emitter(st);
        switch (w)
        {
          case "set": st.Skip = true; break;
          case "use": st.Use = stmt.Count > 1 ? stmt[1].Text.ToLowerInvariant() : null; break;
          case "begin": st.Sql = "BEGIN"; break;
          case "commit": st.Sql = "COMMIT"; break;
          case "rollback": st.Sql = "ROLLBACK"; break;
          case "": case "select": case "with": case "insert": case "update": case "delete": case "truncate":
            st.Cmd = (ushort)(w == "select" || w == "with" || w == "" ? 0xC1 : w == "insert" ? 0xC3 : w == "delete" ? 0xC4 : w == "update" ? 0xC5 : 0);
            st.Sql = x.Level(stmt);
            break;
          default:   // EXEC proc args / proc args
            st.Cmd = 0xE0;
            st.Sql = x.Proc(stmt.Skip(w == "exec" || w == "execute" ? 1 : 0).ToList());
            break;
        }
        result.Add(st);
      }
      return result;
    }

    // ---- tokens and groups
    static List<Node> Tokens(string s)
    {
      var r = new List<Node>(); int i = 0;
      while (i < s.Length)
      {
        char c = s[i];
        if (char.IsWhiteSpace(c)) { i++; continue; }
        if (c == '-' && At(s, i + 1) == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
        if (c == '/' && At(s, i + 1) == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 2; continue; }
        if ((c == 'N' || c == 'n') && At(s, i + 1) == '\'') { i++; continue; }
        if (c == '\'')
        {
          int j = i + 1; var sb = new StringBuilder();
          while (j < s.Length) { if (s[j] == '\'') { if (At(s, j + 1) == '\'') { sb.Append('\''); j += 2; continue; } break; } sb.Append(s[j++]); }
          r.Add(new Node(K.Str, sb.ToString())); i = j + 1; continue;
        }
        if (c == '[' || c == '"')
        {
          char close = c == '[' ? ']' : '"'; int j = i + 1; var sb = new StringBuilder();
          while (j < s.Length) { if (s[j] == close) { if (At(s, j + 1) == close) { sb.Append(close); j += 2; continue; } break; } sb.Append(s[j++]); }
          r.Add(new Node(K.QId, sb.ToString())); i = j + 1; continue;
        }
        if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
        {
          int j = i + 1; while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '#' || s[j] == '$' || s[j] == '@')) j++;
          r.Add(new Node(c == '@' ? K.Var : K.Word, s.Substring(i, j - i))); i = j; continue;
        }
        if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(s, i + 1))))
        {
          int j = i; while (j < s.Length && (char.IsDigit(s[j]) || s[j] == '.')) j++;
          if (j < s.Length && (s[j] == 'e' || s[j] == 'E') && (char.IsDigit(At(s, j + 1)) || ((At(s, j + 1) == '-' || At(s, j + 1) == '+') && char.IsDigit(At(s, j + 2))))) { j += 2; while (j < s.Length && char.IsDigit(s[j])) j++; }
          r.Add(new Node(K.Num, s.Substring(i, j - i))); i = j; continue;
        }
        if (c == ',') { r.Add(new Node(K.Comma, ",")); i++; continue; }
        if (c == '.') { r.Add(new Node(K.Dot, ".")); i++; continue; }
        if (c == ';') { r.Add(new Node(K.Semi, ";")); i++; continue; }
        string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
        if (two == "<>" || two == "!=" || two == ">=" || two == "<=" || two == "!<" || two == "!>") { r.Add(new Node(K.Op, two == "!<" ? ">=" : two == "!>" ? "<=" : two)); i += 2; continue; }
        r.Add(new Node(K.Op, c.ToString())); i++;
      }
      return r;
    }

    static char At(string s, int i) => i < s.Length ? s[i] : '\0';

    static List<Node> Tree(List<Node> toks)
    {
      var stack = new Stack<List<Node>>(); var cur = new List<Node>();
      foreach (var t in toks)
      {
        if (t.IsOp("(")) { stack.Push(cur); var g = new Node(K.Group, "()") { Kids = new List<Node>() }; cur.Add(g); cur = g.Kids; }
        else if (t.IsOp(")") && stack.Count > 0) cur = stack.Pop();
        else cur.Add(t);
      }
      while (stack.Count > 0) cur = stack.Pop();
      return cur;
    }

    // statements: split at ';' and where a new statement keyword starts at the top level
    static List<List<Node>> Split(List<Node> top)
    {
      var r = new List<List<Node>>(); var cur = new List<Node>();
      foreach (var n in top)
      {
        if (n.Kind == K.Semi) { if (cur.Count > 0) r.Add(cur); cur = new List<Node>(); continue; }
        if (cur.Count > 0 && n.Kind == K.Word && StmtStart.Contains(n.Text) && StartsNew(cur, n)) { r.Add(cur); cur = new List<Node>(); }
        cur.Add(n);
      }
      if (cur.Count > 0) r.Add(cur);
      return r;
    }

    static bool StartsNew(List<Node> cur, Node n)
    {
      var first = cur[0]; var prev = cur[cur.Count - 1];
      if (first.Is("set") || first.Is("use") || first.Is("begin") || first.Is("commit") || first.Is("rollback")) return !n.Is("tran") && !n.Is("transaction");
      if (n.Is("select")) return !(prev.Is("union") || prev.Is("all") || prev.Is("except") || prev.Is("intersect") || first.Is("with")
        || (first.Is("insert") && !cur.Any(x => x.Is("values"))));
      if (n.Is("set")) return !first.Is("update");
      if (n.Is("update") || n.Is("delete")) return !(prev.Is("for") || prev.Is("on"));
      return !n.Is("with") && !n.Is("begin") && !n.Is("commit") && !n.Is("rollback");
    }

    // arguments of a group, split at its top-level commas
    static List<List<Node>> Args(List<Node> kids)
    {
      var r = new List<List<Node>> { new List<Node>() };
      foreach (var k in kids) { if (k.Kind == K.Comma) r.Add(new List<Node>()); else r[r.Count - 1].Add(k); }
      return r;
    }

    class Emitter
    {
      readonly Statement st;
      public Emitter(Statement s) { st = s; }

      public string Proc(List<Node> s)
      {
        var name = new List<Node>(); int i = 0;
        while (i < s.Count && (s[i].Kind == K.Word || s[i].Kind == K.QId || s[i].Kind == K.Dot)) name.Add(s[i++]);
        var args = i < s.Count ? Args(s.Skip(i).ToList()) : new List<List<Node>>();
        var parts = new List<string>();
        foreach (var a in args)
        {
          if (a.Count == 0) continue;
          var v = a.Where(n => !n.Is("output") && !n.Is("out")).ToList();
          if (v.Count > 2 && v[0].Kind == K.Var && v[1].IsOp("=")) parts.Add(Ident(v[0].Text.Substring(1)) + " => " + Level(v.Skip(2).ToList()));
          else parts.Add(Level(v));
        }
        return "SELECT * FROM " + Level(name) + "(" + string.Join(", ", parts) + ")";
      }

      public string Level(List<Node> s)
      {
        s = new List<Node>(s);
        string limit = TakeTop(s);
        SelectAssignments(s);
        UnionOrderBy(s);
        var o = new StringBuilder();
        Node prev = null;
        for (int i = 0; i < s.Count; i++)
        {
          var n = s[i]; Node next = i + 1 < s.Count ? s[i + 1] : null;
          string piece;
          switch (n.Kind)
          {
            case K.Group: piece = "(" + Level(n.Kids) + ")"; break;
            case K.Str:
              if (prev != null && prev.Is("as")) piece = Quote(n.Text);
              else if (prev != null && ExprEnd(prev)) piece = "AS " + Quote(n.Text);
              else piece = "'" + n.Text.Replace("'", "''") + "'";
              break;
            case K.QId: piece = Ident(n.Text, true); Name(n.Text, next); break;
            case K.Var: piece = Var(n.Text); break;
            case K.Dot: piece = "."; break;
            case K.Comma: piece = ","; break;
            case K.Word:
              string lw = n.Text.ToLowerInvariant();
              if (next != null && next.Kind == K.Dot && i + 2 < s.Count && s[i + 2].Kind == K.Dot) { piece = Ident(n.Text); i++; break; }
              if (lw == "dbo" && next != null && next.Kind == K.Dot) { i++; continue; }
              if (next != null && next.Kind == K.Group) { piece = Call(lw, n.Text, next.Kids); i++; n = next; break; }
              if (lw == "like") { piece = "ILIKE"; break; }
              if (NoBareLabel.Contains(lw) && prev != null && ExprEnd(prev) && (next == null || next.Kind == K.Comma || next.Is("from"))) { piece = "AS " + Quote(lw); Name(n.Text, null); break; }
              piece = Ident(n.Text); Name(n.Text, next);
              break;
            default: piece = n.Text; break;
          }
          if (o.Length > 0 && n.Kind != K.Dot && !(prev != null && prev.Kind == K.Dot)) o.Append(' ');
          o.Append(piece); prev = n;
        }
        if (limit != null) o.Append(" LIMIT ").Append(limit);
        return o.ToString();
      }

      // a node after which a string literal is a column alias
      static bool ExprEnd(Node p) => p.Kind == K.Group || p.Kind == K.Num || p.Kind == K.QId || p.Kind == K.Var || p.Kind == K.Str
        || (p.Kind == K.Word && !NotAlias.Contains(p.Text));

      // SELECT [DISTINCT] TOP n -> LIMIT n at the end of the same level
      static string TakeTop(List<Node> s)
      {
        for (int i = 0; i + 1 < s.Count; i++)
          if (s[i].Is("top") && i > 0 && (s[i - 1].Is("select") || s[i - 1].Is("distinct") || s[i - 1].Is("all")))
          {
            var v = s[i + 1]; string n = v.Kind == K.Group ? string.Join("", v.Kids.Select(k => k.Text)) : v.Text;
            s.RemoveRange(i, 2); return n;
          }
        return null;
      }

      // SELECT alias = expr -> expr AS alias
      static void SelectAssignments(List<Node> s)
      {
        int i = s.FindIndex(n => n.Is("select")); if (i < 0) return;
        i++;
        while (i < s.Count && (s[i].Is("distinct") || s[i].Is("all"))) i++;
        int start = i;
        while (start < s.Count)
        {
          int end = start; while (end < s.Count && s[end].Kind != K.Comma && !s[end].Is("from") && !s[end].Is("into") && !s[end].Is("where") && !s[end].Is("union") && !s[end].Is("order") && !s[end].Is("group")) end++;
          if (end - start > 2 && (s[start].Kind == K.Word || s[start].Kind == K.QId) && s[start + 1].IsOp("="))
          {
            var alias = s[start]; var expr = s.GetRange(start + 2, end - start - 2);
            s.RemoveRange(start, end - start); expr.Add(new Node(K.Word, "AS")); expr.Add(alias);
            s.InsertRange(start, expr);
          }
          if (end >= s.Count || s[end].Kind != K.Comma) break;
          start = end + 1;
        }
      }

      // ORDER BY after UNION names the result columns: drop the table qualifiers
      static void UnionOrderBy(List<Node> s)
      {
        int u = s.FindLastIndex(n => n.Is("union")); if (u < 0) return;
        int o = s.FindLastIndex(n => n.Is("order")); if (o < u) return;
        for (int i = o; i + 2 < s.Count; i++)
          if ((s[i].Kind == K.Word || s[i].Kind == K.QId) && s[i + 1].Kind == K.Dot) s.RemoveRange(i, 2);
      }

      string Call(string lw, string orig, List<Node> kids)
      {
        var a = Args(kids);
        switch (lw)
        {
          case "isnull":
            if (a.Count == 2 && (a[1].Count == 1 && a[1][0].Kind == K.Num || a[1].Count == 2 && a[1][0].IsOp("-") && a[1][1].Kind == K.Num))
              return "coalesce(" + Level(a[0]) + ", '" + string.Concat(a[1].Select(n => n.Text)) + "')";
            return "coalesce(" + Level(kids) + ")";
          case "datediff": case "datepart": case "dateadd": case "datename":
            // DATENAME is emitted as datepart, so it gives a number here. SQL Server gives a
            // string, such as the month's name for the month part.
            return (lw == "datename" ? "datepart" : lw) + "('" + a[0][0].Text.ToLowerInvariant() + "', " + string.Join(", ", a.Skip(1).Select(Level)) + ")";
          case "convert":
            {
              string t = a[0][0].Text.ToLowerInvariant(), type = Type(a[0]), expr = Level(a[1]), style = a.Count > 2 ? Level(a[2]) : null;
              if (t.EndsWith("char")) return "CAST(tsql_convert(" + expr + ", " + (style ?? "0") + ") AS " + type + ")";
              if (style != null && (t.StartsWith("datetime") || t == "smalldatetime" || t == "date")) return "CAST(tsql_todate(" + expr + ", " + style + ") AS " + type + ")";
              return "CAST(" + expr + " AS " + type + ")";
            }
          case "cast":
            {
              int k = kids.FindLastIndex(n => n.Is("as"));
              return "CAST(" + Level(kids.GetRange(0, k)) + " AS " + Type(kids.Skip(k + 1).ToList()) + ")";
            }
          // lastval() returns the value most recently taken from any sequence in the PostgreSQL
          // session, including one advanced by a trigger. SCOPE_IDENTITY in SQL Server only sees
          // identity values made in the current scope.
          case "scope_identity": return "lastval()";
          default: Name(orig, null); return Ident(orig) + "(" + Level(kids) + ")";
        }
      }

      static string Type(List<Node> t)
      {
        string n = t[0].Text.ToLowerInvariant(); var g = t.Count > 1 && t[1].Kind == K.Group ? t[1].Kids : null;
        string len = g == null ? null : string.Join("", g.Select(k => k.Text)).ToLowerInvariant();
        switch (n)
        {
          case "datetime": case "smalldatetime": case "datetime2": return "timestamp";
          case "datetimeoffset": return "timestamptz";
          case "tinyint": return "smallint";
          case "bit": return "boolean";
          case "decimal": case "numeric": case "dec": return "numeric(" + (len ?? "18,0") + ")";
          case "money": return "numeric(19,4)";
          case "smallmoney": return "numeric(10,4)";
          case "float": return len != null && int.Parse(len) <= 24 ? "real" : "double precision";
          // A char or nchar with no length becomes char(1) here. SQL Server gives such a type a
          // length of 30 in CAST and CONVERT, the only places this method's result is used.
          case "char": case "nchar": return "char(" + (len ?? "1") + ")";
          // A varchar or nvarchar with no length becomes an unbounded varchar here. SQL Server
          // gives it a length of 30 in CAST and CONVERT.
          case "varchar": case "nvarchar": return len == null ? "varchar" : len == "max" ? "text" : "varchar(" + len + ")";
          case "ntext": case "sql_variant": return "text";
          case "uniqueidentifier": return "uuid";
          case "varbinary": case "binary": case "image": return "bytea";
          default: return len == null ? n : n + "(" + len + ")";
        }
      }

      string Var(string v)
      {
        if (v.StartsWith("@@")) return v.Equals("@@identity", StringComparison.OrdinalIgnoreCase) ? "lastval()" : v;
        string name = v.Substring(1).ToLowerInvariant(); int i = st.Params.IndexOf(name);
        if (i < 0) { st.Params.Add(name); i = st.Params.Count - 1; }
        return "@p" + i;
      }

      // the spelling a result column gets back: the first one that ends a select item, else the first one seen
      readonly HashSet<string> itemEnds = new HashSet<string>();
      void Name(string orig, Node next)
      {
        string lw = orig.ToLowerInvariant(); bool end = next == null || next.Kind == K.Comma || next.Is("from");
        if (!st.Names.ContainsKey(lw) || (end && !itemEnds.Contains(lw))) st.Names[lw] = orig;
        if (end) itemEnds.Add(lw);
      }

      static string Quote(string s) => "\"" + s.Replace("\"", "\"\"") + "\"";

      static string Ident(string w, bool quoted = false)
      {
        string lw = w.ToLowerInvariant();
        bool plain = !quoted && lw.Length > 0 && (char.IsLetter(lw[0]) || lw[0] == '_') && lw.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '$');
        return plain ? lw : Quote(lw);
      }
    }
  }
}
