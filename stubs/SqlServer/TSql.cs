// Stand-in for SQL Server, written from its callers in this project: the T-SQL tokenizer and the
// rewrites of what SQLite does not take (TOP, @@IDENTITY, getdate(), DATEADD, CONVERT, '+' on strings,
// DELETE without FROM, dbo., the database's scalar and table-valued functions), plus the
// SQL Server-like conversion of values to the declared column types and the schema cache.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    internal enum K { Word, Quoted, Str, Num, Param, Var, Op }

    internal sealed class Tok
    {
        public K K; public string T; public bool Sp;
        public Tok(K k, string t, bool sp = true) { K = k; T = t; Sp = sp; }
        public override string ToString() { return T; }
    }

    internal static class TSql
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static List<Tok> Tokenize(string s)
        {
            var r = new List<Tok>();
            int i = 0; bool sp = false;
            while (i < s.Length)
            {
                char c = s[i];
                char n = i + 1 < s.Length ? s[i + 1] : '\0';
                if (char.IsWhiteSpace(c)) { sp = true; i++; continue; }
                if (c == '-' && n == '-') { while (i < s.Length && s[i] != '\n') i++; sp = true; continue; }
                if (c == '/' && n == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? s.Length : e + 2; sp = true; continue; }
                int st = i; K k;
                if (c == '\'')
                {
                    i++;
                    while (i < s.Length) { if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') i += 2; else { i++; break; } } else i++; }
                    k = K.Str;
                }
                else if (c == '[' || c == '"')
                {
                    int e = s.IndexOf(c == '[' ? ']' : '"', i + 1); i = e < 0 ? s.Length : e + 1; k = K.Quoted;
                }
                else if (c == '@')
                {
                    i++; if (n == '@') i++;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    k = n == '@' ? K.Var : K.Param;
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(n)))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    k = K.Num;
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    k = K.Word;
                }
                else
                {
                    string two = s.Substring(i, Math.Min(2, s.Length - i));
                    i += two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||" ? 2 : 1;
                    k = K.Op;
                }
                r.Add(new Tok(k, s.Substring(st, i - st), sp));
                sp = false;
            }
            return r;
        }

        static bool Wordish(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == ']' || c == '[' || c == '\'' || c == '@' || c == '"' || c == '$' || c == '#'; }

        public static string Join(IList<Tok> t, int a = 0, int b = -1)
        {
            if (b < 0) b = t.Count;
            var sb = new StringBuilder();
            for (int i = a; i < b; i++)
            {
                string x = t[i].T;
                if (sb.Length > 0 && x.Length > 0 && (t[i].Sp || (Wordish(sb[sb.Length - 1]) && Wordish(x[0])))) sb.Append(' ');
                sb.Append(x);
            }
            return sb.ToString();
        }

        public static bool Is(Tok t, string w) { return t != null && t.K == K.Word && string.Equals(t.T, w, StringComparison.OrdinalIgnoreCase); }
        public static bool IsAny(Tok t, params string[] w) { return w.Any(x => Is(t, x)); }
        public static string Name(Tok t) { return t.K == K.Quoted ? t.T.Substring(1, t.T.Length - 2) : t.T; }

        /// <summary>Index of the ')' matching the '(' at open (or the last index when unbalanced).</summary>
        public static int Match(IList<Tok> t, int open)
        {
            int d = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].T == "(" && t[i].K == K.Op) d++;
                else if (t[i].T == ")" && t[i].K == K.Op && --d == 0) return i;
            }
            return t.Count - 1;
        }

        /// <summary>Token ranges [a,b) split at depth-0 commas.</summary>
        public static List<List<Tok>> Split(IList<Tok> t, int a, int b)
        {
            var r = new List<List<Tok>> { new List<Tok>() };
            int d = 0;
            for (int i = a; i < b; i++)
            {
                if (t[i].K == K.Op && t[i].T == "(") d++;
                if (t[i].K == K.Op && t[i].T == ")") d--;
                if (d == 0 && t[i].K == K.Op && t[i].T == ",") { r.Add(new List<Tok>()); continue; }
                r[r.Count - 1].Add(t[i]);
            }
            return r;
        }

        // Recursive walks for the table-valued functions over the parent column (D_Tag.TopTagID, A_Class.mainClassID);
        // {0} = starting id, {1} = levels.
        const string Down = "with recursive s__(id__, lv__) as (select {0}, 0 union select x__.{3}, s__.lv__ + 1 from {2} x__ join s__ on x__.{4} = s__.id__ where s__.lv__ < {1}) ";
        const string Up = Down + "select {5}.* from {5} join (select id__, max(lv__) lv__ from s__ group by id__) p__ on {5}.{6} = p__.id__ order by p__.lv__ desc";
        const string Coming = "date('now','localtime')";

        static string Unit(string u)
        {
            switch (u.Trim().ToLowerInvariant())
            {
                case "yy": case "yyyy": case "year": return "years";
                case "mm": case "m": case "month": return "months";
                case "hh": case "hour": return "hours";
                case "mi": case "n": case "minute": return "minutes";
                case "ss": case "s": case "second": return "seconds";
                // Other units, such as quarter or ms, fall through to days, so DATEADD(quarter, 1,
                // d) adds one day, where SQL Server adds three months.
                default: return "days";
            }
        }

        /// <summary>Rewrites of T-SQL functions into SQLite text; null leaves the call as it is.</summary>
        static string Func(string name, List<string> a)
        {
            string A(int i) { return i < a.Count ? a[i] : ""; }
            switch (name.ToLowerInvariant())
            {
                case "getdate": return "datetime('now','localtime')";
                case "dateadd":
                    if (Regex.IsMatch(A(0), @"^\s*(wk|ww|week)\s*$", RegexOptions.IgnoreCase)) return "datetime(" + A(2) + ", ((" + A(1) + ")*7)||' days')";
                    // Month arithmetic differs from SQL Server at month ends: SQLite turns
                    // 2024-01-31 plus '1 months' into 2024-03-02, while DATEADD(month, 1,
                    // '2024-01-31') clamps to 2024-02-29.
                    return "datetime(" + A(2) + ", (" + A(1) + ")||' " + Unit(A(0)) + "')";
                case "convert":
                    var m = Regex.Match(A(0), @"char\s*\(\s*(\d+)\s*\)", RegexOptions.IgnoreCase);
                    // The style argument A(2) is never read, so CONVERT(varchar(10), d, 103) gives
                    // the first ten characters of the stored text, 'yyyy-MM-dd', not SQL Server's
                    // dd/mm/yyyy. A fixed-length char(n) is truncated but not padded with spaces
                    // as SQL Server pads it.
                    if (m.Success) return "substr(" + A(1) + ",1," + m.Groups[1].Value + ")";
                    if (Regex.IsMatch(A(0), "char|text", RegexOptions.IgnoreCase)) return "cast(" + A(1) + " as text)";
                    if (Regex.IsMatch(A(0), "int|bit", RegexOptions.IgnoreCase)) return "cast(" + A(1) + " as integer)";
                    // Decimal and money targets become SQLite REAL, a double, so the exact decimal
                    // arithmetic that SQL Server keeps is lost here.
                    return "cast(" + A(1) + " as real)";
                case "f_s_getviewdir":
                    return "(select x_.ViewDir from (select ViewDir, ViewID k__ from S_View) x_ where x_.k__ = " + A(0) + ")";
                case "f_v_getminprice":
                    return "(select min(x_.Price) from (select Price, CountryID k__ from V_Visa) x_ where x_.k__ = " + A(0) + ")";
                case "getgooffdatestr":
                    return "ifnull((select group_concat(x_.v__, ',') from (select distinct substr(GoOffDate,3,2)||'.'||substr(GoOffDate,6,2)||'.'||substr(GoOffDate,9,2) v__, LineID k__ from L_DatePrice where GoOffDate >= "
                        + Coming + " order by 1) x_ where x_.k__ = " + A(0) + "),'')";
                case "f_d_tagcids":
                    return "(" + string.Format(Down, A(0), A(1), "D_Tag", "TagID", "TopTagID") + "select * from D_Tag where TagID in (select id__ from s__))";
                case "f_d_tagcidsandid":
                    return "(select a__.TagID TagID, a__.ArticleID ID from A_AToT a__ where a__.TagID in (" + string.Format(Down, A(0), A(1), "D_Tag", "TagID", "TopTagID") + "select id__ from s__))";
                case "f_a_classcids":
                    return "(" + string.Format(Down, A(0), A(1), "A_Class", "ClassID", "mainClassID") + "select * from A_Class where ClassID in (select id__ from s__))";
                case "f_a_classfather":
                    return "(" + string.Format(Up, A(0), A(1), "A_Class", "mainClassID", "ClassID", "A_Class", "ClassID") + ")";
                case "f_d_tagfather":
                    return "(" + string.Format(Up, A(0), A(1), "D_Tag", "TopTagID", "TagID", "D_Tag", "TagID") + ")";
                case "f_listplatformline":
                    return "(select * from L_Line where ShopID = " + A(0) + " and StateID = 1)";
            }
            return null;
        }

        /// <summary>dbo., @@IDENTITY, functions, DELETE without FROM, '+' next to a string literal,
        /// ORDER BY d.x where d is a derived table and x a select-list alias (taken as x, as SQL Server's level 80 does).</summary>
        public static List<Tok> Rewrite(List<Tok> t)
        {
            var alias = new HashSet<string>(Enumerable.Range(1, Math.Max(0, t.Count - 1)).Where(i => Is(t[i - 1], "as")).Select(i => Name(t[i])), StringComparer.OrdinalIgnoreCase);
            var derived = new HashSet<string>(Enumerable.Range(1, Math.Max(0, t.Count - 1)).Where(i => t[i - 1].T == ")" && t[i].K == K.Word && !IsAny(t[i], "as", "where", "order", "group", "on", "and", "or", "union", "limit", "from", "join", "left", "inner", "having", "then", "else", "end", "desc", "asc")).Select(i => t[i].T), StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i + 4 < t.Count; i++)
                if (Is(t[i], "order") && Is(t[i + 1], "by"))
                    for (int j = i + 2, d = 0; j + 2 < t.Count && d >= 0; j++)
                    {
                        if (t[j].K == K.Op) d += t[j].T == "(" ? 1 : t[j].T == ")" ? -1 : 0;
                        if (d == 0 && derived.Contains(t[j].T) && t[j + 1].T == "." && alias.Contains(Name(t[j + 2]))) t.RemoveRange(j, 2);
                    }
            var o = new List<Tok>();
            for (int i = 0; i < t.Count; i++)
            {
                var x = t[i];
                if (Is(x, "dbo") && i + 1 < t.Count && t[i + 1].T == ".") { i++; continue; }
                // SQL Server gives NULL for @@IDENTITY when no row went into an identity column.
                // last_insert_rowid() instead gives the rowid of the connection's last insert into
                // any table, or 0 when nothing has been inserted.
                if (x.K == K.Var && x.T.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) { o.Add(new Tok(K.Word, "last_insert_rowid()", x.Sp)); continue; }
                if (x.K == K.Word && i + 1 < t.Count && t[i + 1].T == "(" && t[i + 1].K == K.Op)
                {
                    int j = Match(t, i + 1);
                    var args = Split(t, i + 2, j).Select(a => Join(a)).ToList();
                    string rep = Func(x.T, args);
                    if (rep != null) { o.AddRange(Rewrite(Tokenize(rep))); i = j; continue; }
                }
                if (Is(x, "delete") && i + 1 < t.Count && !Is(t[i + 1], "from")) { o.Add(x); o.Add(new Tok(K.Word, "from")); continue; }
                // '+' becomes '||' only when the token before or after it is a string literal. Two
                // text columns joined with '+' stay as SQLite numeric addition, which turns 'ab' +
                // 'cd' into 0, whereas SQL Server would concatenate them.
                if (x.K == K.Op && x.T == "+" && ((o.Count > 0 && o[o.Count - 1].K == K.Str) || (i + 1 < t.Count && t[i + 1].K == K.Str)))
                {
                    o.Add(new Tok(K.Op, "||")); continue;
                }
                o.Add(x);
            }
            return o;
        }

        /// <summary>SELECT [DISTINCT] TOP n ... -> SELECT [DISTINCT] ... LIMIT n at the end of that SELECT's level.</summary>
        public static List<Tok> Top(List<Tok> t, int a = 0, int b = -1)
        {
            if (b < 0) b = t.Count;
            var o = new List<Tok>();
            List<Tok> lim = null;
            for (int i = a; i < b; i++)
            {
                if (t[i].K == K.Op && t[i].T == "(")
                {
                    int j = Math.Min(Match(t, i), b - 1);
                    o.Add(t[i]);
                    if (j > i) { o.AddRange(Top(t, i + 1, j)); o.Add(t[j]); }
                    i = j; continue;
                }
                o.Add(t[i]);
                if (!Is(t[i], "select")) continue;
                int k = i + 1;
                if (k < b && IsAny(t[k], "distinct", "all")) o.Add(t[k++]);
                if (k + 1 < b && Is(t[k], "top"))
                {
                    if (t[k + 1].T == "(") { int j = Match(t, k + 1); lim = t.GetRange(k + 2, j - k - 2); k = j + 1; }
                    else { lim = t.GetRange(k + 1, 1); k += 2; }
                }
                i = k - 1;
            }
            if (lim != null) { o.Add(new Tok(K.Word, "limit")); o.AddRange(lim); }
            return o;
        }

        // ---- values ----

        static readonly Regex Ymd = new Regex(@"^(\d{4})[-/.](\d{1,2})[-/.](\d{1,2})(?:[ T]+(\d{1,2}):(\d{1,2})(?::(\d{1,2})(?:\.\d+)?)?)?$");
        static readonly Regex Compact = new Regex(@"^(\d{4})(\d{2})(\d{2})(?: +(\d{1,2}):(\d{1,2})(?::(\d{1,2}))?)$");
        static readonly Regex Dmy = new Regex(@"^\d{1,2}[-/.]\d{1,2}[-/.]\d{4}\b|^\d{4}[-/.]\d{1,2}[-/.]\d{1,2}\b");

        /// <summary>A date-looking string as 'yyyy-MM-dd HH:mm:ss', else null.</summary>
        public static string NormDate(string s)
        {
            s = s.Trim();
            if (s.Length < 8 || s.Length > 40 || !char.IsDigit(s[0])) return null;
            var m = Ymd.Match(s);
            if (!m.Success) m = Compact.Match(s);
            if (m.Success)
            {
                int G(int i) { return m.Groups[i].Success ? int.Parse(m.Groups[i].Value, Inv) : 0; }
                try { return new DateTime(G(1), G(2), G(3), G(4), G(5), G(6)).ToString("yyyy-MM-dd HH:mm:ss", Inv); }
                catch (ArgumentException) { return null; }
            }
            if (!Dmy.IsMatch(s)) return null;
            DateTime d;
            if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d) || DateTime.TryParse(s, Inv, DateTimeStyles.None, out d))
                return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
            return null;
        }

        static readonly Regex CanonInt = new Regex(@"^-?(0|[1-9][0-9]{0,17})$");

        /// <summary>i int, b bit, m money/decimal, f float, d datetime, s text, u unknown.</summary>
        public static char Cls(string decl)
        {
            if (string.IsNullOrEmpty(decl)) return 'u';
            decl = decl.ToLowerInvariant();
            if (decl.Contains("int")) return 'i';
            if (decl.Contains("bit") || decl.Contains("bool")) return 'b';
            if (decl.Contains("money") || decl.Contains("dec") || decl.Contains("numeric")) return 'm';
            if (decl.Contains("float") || decl.Contains("real") || decl.Contains("doub")) return 'f';
            if (decl.Contains("date") || decl.Contains("time")) return 'd';
            return 's';
        }

        /// <summary>A value converted the way SQL Server converts it for a column of type decl.</summary>
        public static object Coerce(object v, string decl, bool literal)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", Inv);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is int || v is long || v is short || v is byte) return Convert.ToInt64(v);
            // Decimal parameters are stored as double, so a value such as 0.1m keeps only double
            // precision, unlike SQL Server's fixed-point decimal and money columns.
            if (v is decimal || v is double || v is float) return Convert.ToDouble(v);
            string s = Convert.ToString(v, Inv);
            char c = Cls(decl);
            switch (c)
            {
                case 'i': case 'b': case 'm': case 'f':
                    string x = s.Trim();
                    if (x == "") return 0L;
                    if (c == 'b' && x.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L;
                    if (c == 'b' && x.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L;
                    return CanonInt.IsMatch(x) ? (object)long.Parse(x, Inv) : s;
                case 'd':
                    return s.Trim() == "" ? "1900-01-01 00:00:00" : (NormDate(s) ?? s);
                case 's':
                    return s;
                default:
                    string nd = NormDate(s);
                    if (nd != null) return nd;
                    return !literal && CanonInt.IsMatch(s) ? (object)long.Parse(s, Inv) : s;
            }
        }

        public static Type NetType(string decl)
        {
            string d = (decl ?? "").ToLowerInvariant();
            if (d.Contains("bigint")) return typeof(long);
            switch (Cls(decl))
            {
                case 'i': return typeof(int);
                case 'b': return typeof(bool);
                case 'm': return typeof(decimal);
                case 'f': return typeof(double);
                case 'd': return typeof(DateTime);
                case 's': return typeof(string);
                default: return null;
            }
        }

        /// <summary>A value read from SQLite as the .NET type of its column; throws when it does not convert.</summary>
        public static object To(object v, Type ty)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (v.GetType() == ty) return v;
            if (ty == typeof(string)) return v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", Inv) : Convert.ToString(v, Inv);
            if (ty == typeof(DateTime))
                return DateTime.ParseExact(NormDate(Convert.ToString(v, Inv)) ?? "?", "yyyy-MM-dd HH:mm:ss", Inv);
            if (v is string)
            {
                string s = ((string)v).Trim();
                if (s == "") v = 0L;
                else if (ty == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) ? true
                        : s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase) ? false : (object)bool.Parse(s);
                else v = decimal.Parse(s, NumberStyles.Float, Inv);
            }
            return Convert.ChangeType(v, ty, Inv);
        }
    }

    /// <summary>Tables and declared column types of the SQLite file, cached per file and schema version.</summary>
    internal sealed class Schema
    {
        internal sealed class Col { public int Cid, Pk; public string Name, Type; public bool NotNull; }
        internal sealed class Table
        {
            public string Name, Sql;
            public List<Col> Cols = new List<Col>();
            public Dictionary<string, Col> ByName = new Dictionary<string, Col>(StringComparer.OrdinalIgnoreCase);
        }

        public readonly Dictionary<string, Table> Tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        long version;
        static readonly Dictionary<string, Schema> cache = new Dictionary<string, Schema>();

        public static Schema Load(SqliteConnection c, string path)
        {
            long ver;
            using (var cmd = c.CreateCommand()) { cmd.CommandText = "PRAGMA schema_version"; ver = Convert.ToInt64(cmd.ExecuteScalar()); }
            lock (cache)
            {
                Schema s;
                if (cache.TryGetValue(path, out s) && s.version == ver) return s;
                s = new Schema { version = ver };
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = "select m.name, m.sql, p.cid, p.name, p.type, p.\"notnull\", p.pk from sqlite_master m, pragma_table_info(m.name) p "
                        + "where m.type = 'table' and m.name not like 'sqlite%' order by m.name, p.cid";
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            Table t;
                            string tn = r.GetString(0);
                            if (!s.Tables.TryGetValue(tn, out t)) s.Tables[tn] = t = new Table { Name = tn, Sql = r.IsDBNull(1) ? "" : r.GetString(1) };
                            var col = new Col { Cid = Convert.ToInt32(r.GetValue(2)), Name = r.GetString(3), Type = r.IsDBNull(4) ? "" : r.GetString(4), NotNull = Convert.ToInt64(r.GetValue(5)) != 0, Pk = Convert.ToInt32(r.GetValue(6)) };
                            t.Cols.Add(col);
                            t.ByName[col.Name] = col;
                        }
                }
                cache[path] = s;
                return s;
            }
        }
    }
}
