// Stand-in for SQL Server, written from its callers in this project: the command. It splits a T-SQL
// batch into statements (with or without ';', IF [NOT] EXISTS ... BEGIN ... END ELSE ...), rewrites
// each for SQLite (TSql.cs), binds the parameters it names, and returns one DataTable per statement
// that returns rows, typed from the declared column types. It also serves the stored procedures
// p_Pagination, p_InnerJoin, p_tablelist, p_SetAllLinePrice and P_SetLinePrice.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class SqlServerCommand : DbCommand
    {
        SqlServerConnection conn;
        readonly SqlServerParameterCollection parms = new SqlServerParameterCollection();

        public override string CommandText { get; set; } = "";
        /// <summary>
        /// CommandTimeout is kept but never read, so no statement is ever cut off here, unlike
        /// SqlCommand, which ends a command that runs past its timeout (default 30 seconds).
        /// </summary>
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get { return conn; } set { conn = (SqlServerConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parms; } }
        /// <summary>
        /// Transaction is stored but never used: statements run in the connection's own transaction
        /// (conn.Tx, set on the SQLite command further down). SqlCommand runs in the transaction
        /// set here, and throws if the connection has a pending local transaction that isn't set on
        /// the command.
        /// </summary>
        protected override DbTransaction DbTransaction { get; set; }
        /// <summary>
        /// Cancel and Prepare do nothing in this stub. SqlCommand's Cancel tries to stop a running
        /// command, and its Prepare prepares the statement on the server.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqlServerParameter(); }

        public override int ExecuteNonQuery() { return Run().Affected; }

        public override object ExecuteScalar()
        {
            var r = Run();
            return r.Tables.Count > 0 && r.Tables[0].Rows.Count > 0 ? r.Tables[0].Rows[0][0] : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var r = Run();
            // With CloseConnection the connection is closed at once, before the reader is read,
            // because every row is already held in DataTables. SqlCommand closes the connection
            // only when the returned reader is closed.
            if ((behavior & CommandBehavior.CloseConnection) != 0) conn.Close();
            // The whole batch has already run and all rows are loaded before this reader is
            // returned. A SqlDataReader instead streams each result set as it is read.
            return new DataTableReader(r.Tables.Count > 0 ? r.Tables.ToArray() : new[] { new DataTable() });
        }

        sealed class Result { public List<DataTable> Tables = new List<DataTable>(); public int Affected = -1; }

        Result Run()
        {
            // The same message is thrown whether the call was ExecuteNonQuery, ExecuteScalar or
            // ExecuteReader. SqlCommand's message names the method that was called.
            if (conn == null || conn.Inner == null) throw new InvalidOperationException("ExecuteReader requires an open connection.");
            if (conn.Schema == null) conn.Schema = Schema.Load(conn.Inner, conn.FilePath());
            return CommandType == CommandType.StoredProcedure ? Proc(CommandText) : Batch(CommandText);
        }

        // ---- batch structure ----

        abstract class Node { }
        sealed class Stmt : Node { public List<Tok> T; }
        sealed class Block : Node { public List<Node> Items; }
        sealed class If : Node { public List<Tok> Cond; public Node Then, Else; }

        static bool Op(Tok t, string s) { return t.K == K.Op && t.T == s; }

        static List<Node> ParseSeq(List<Tok> t, ref int i, bool inBlock)
        {
            var r = new List<Node>();
            while (i < t.Count)
            {
                if (Op(t[i], ";")) { i++; continue; }
                if (inBlock && TSql.Is(t[i], "end")) { i++; break; }
                r.Add(ParseOne(t, ref i));
            }
            return r;
        }

        static Node ParseOne(List<Tok> t, ref int i)
        {
            while (i < t.Count - 1 && Op(t[i], ";")) i++;
            if (TSql.Is(t[i], "begin")) { i++; return new Block { Items = ParseSeq(t, ref i, true) }; }
            int s = i, depth = 0;
            if (TSql.Is(t[i], "if"))
            {
                s = ++i;
                for (; i < t.Count; i++)
                {
                    if (Op(t[i], "(")) depth++; else if (Op(t[i], ")")) depth--;
                    else if (depth == 0 && i > s && TSql.IsAny(t[i], "begin", "select", "insert", "update", "delete", "if")) break;
                }
                var n = new If { Cond = t.GetRange(s, i - s) };
                if (i >= t.Count) return n;
                n.Then = ParseOne(t, ref i);
                int save = i;
                while (i < t.Count && Op(t[i], ";")) i++;
                if (i < t.Count && TSql.Is(t[i], "else")) { i++; n.Else = ParseOne(t, ref i); } else i = save;
                return n;
            }
            int cases = 0;
            bool insertSelect = TSql.Is(t[i], "insert");
            for (; i < t.Count; i++)
            {
                var x = t[i];
                if (Op(x, "(")) depth++;
                else if (Op(x, ")")) depth--;
                else if (TSql.Is(x, "case")) cases++;
                else if (TSql.Is(x, "end") && cases > 0) { cases--; continue; }
                if (depth > 0 || i == s) continue;
                if (Op(x, ";")) break;
                if (TSql.Is(x, "values")) insertSelect = false;
                if (cases == 0 && TSql.IsAny(x, "end", "else")) break;
                if (TSql.IsAny(x, "insert", "update", "delete", "if", "begin")) break;
                if (TSql.Is(x, "select") && !insertSelect) break;
            }
            return new Stmt { T = t.GetRange(s, i - s) };
        }

        Result Batch(string sql)
        {
            var t = TSql.Tokenize(sql);
            int i = 0;
            var res = new Result();
            Exec(ParseSeq(t, ref i, false), res);
            return res;
        }

        void Exec(IEnumerable<Node> nodes, Result res)
        {
            foreach (var n in nodes)
            {
                if (n is Stmt) { if (((Stmt)n).T.Count > 0) RunStmt(TSql.Top(TSql.Rewrite(((Stmt)n).T)), res); }
                else if (n is Block) Exec(((Block)n).Items, res);
                else
                {
                    var f = (If)n;
                    var c = TSql.Tokenize("select case when");
                    c.AddRange(f.Cond);
                    c.AddRange(TSql.Tokenize("then 1 else 0 end"));
                    var r = new Result();
                    RunStmt(TSql.Top(TSql.Rewrite(c)), r);
                    var pick = Convert.ToInt64(r.Tables[0].Rows[0][0]) == 1 ? f.Then : f.Else;
                    if (pick != null) Exec(new[] { pick }, res);
                }
            }
        }

        // ---- one statement ----

        static bool Cmp(Tok x) { return x.K == K.Op && (x.T == "=" || x.T == "<>" || x.T == "!=" || x.T == "<" || x.T == ">" || x.T == "<=" || x.T == ">="); }
        static bool Ident(Tok x) { return x.K == K.Word || x.K == K.Quoted; }

        void RunStmt(List<Tok> t, Result res)
        {
            var sch = conn.Schema;
            var tabs = t.Where(x => Ident(x) && sch.Tables.ContainsKey(TSql.Name(x))).Select(x => sch.Tables[TSql.Name(x)]).Distinct().ToList();
            Func<string, string> colType = c =>
            {
                foreach (var tb in tabs) { Schema.Col col; if (tb.ByName.TryGetValue(c, out col)) return col.Type; }
                return null;
            };
            // INSERT INTO t (cols) VALUES (vals): each value token gets its column's declared type.
            var ins = new Dictionary<Tok, string>();
            if (t.Count > 4 && TSql.Is(t[0], "insert"))
            {
                int k = TSql.Is(t[1], "into") ? 2 : 1;
                Schema.Table tb;
                if (sch.Tables.TryGetValue(TSql.Name(t[k]), out tb) && k + 1 < t.Count && Op(t[k + 1], "("))
                {
                    int j = TSql.Match(t, k + 1);
                    var cols = TSql.Split(t, k + 2, j);
                    if (j + 2 < t.Count && TSql.Is(t[j + 1], "values") && Op(t[j + 2], "("))
                    {
                        var vals = TSql.Split(t, j + 3, TSql.Match(t, j + 2));
                        for (int v = 0; v < vals.Count && v < cols.Count; v++)
                        {
                            Schema.Col col;
                            if (vals[v].Count == 1 && cols[v].Count == 1 && tb.ByName.TryGetValue(TSql.Name(cols[v][0]), out col)) ins[vals[v][0]] = col.Type;
                        }
                    }
                }
            }
            using (var sc = conn.Inner.CreateCommand())
            {
                var o = new List<Tok>(t.Count);
                for (int i = 0; i < t.Count; i++)
                {
                    var x = t[i];
                    if (x.K != K.Param && (x.K != K.Str || x.T.Length < 2 || !x.T.EndsWith("'"))) { o.Add(x); continue; }
                    string decl;
                    if (!ins.TryGetValue(x, out decl))
                    {
                        if (i >= 2 && Cmp(t[i - 1]) && Ident(t[i - 2])) decl = colType(TSql.Name(t[i - 2]));
                        else if (i + 2 < t.Count && Cmp(t[i + 1]) && Ident(t[i + 2])) decl = colType(TSql.Name(t[i + 2]));
                    }
                    if (x.K == K.Param)
                    {
                        int pi = parms.IndexOf(x.T);
                        // A parameter name the collection lacks stays in the text unbound here.
                        // SQL Server rejects such a batch with "Must declare the scalar variable".
                        if (pi < 0) { o.Add(x); continue; }
                        string name = "@p" + sc.Parameters.Count;
                        sc.Parameters.Add(new SqliteParameter(name, TSql.Coerce(((DbParameter)parms[pi]).Value, decl, false)));
                        o.Add(new Tok(K.Param, name, x.Sp));
                    }
                    else
                    {
                        object v = TSql.Coerce(x.T.Substring(1, x.T.Length - 2).Replace("''", "'"), decl, true);
                        o.Add(v is long ? new Tok(K.Num, ((long)v).ToString(CultureInfo.InvariantCulture), x.Sp) : new Tok(K.Str, "'" + ((string)v).Replace("'", "''") + "'", x.Sp));
                    }
                }
                sc.CommandText = TSql.Join(o);
                if (conn.Tx != null) sc.Transaction = conn.Tx;
                using (var r = sc.ExecuteReader())
                {
                    if (r.FieldCount > 0) res.Tables.Add(Build(r, o, colType));
                    else if (r.RecordsAffected >= 0) res.Affected = Math.Max(res.Affected, 0) + r.RecordsAffected;
                }
            }
        }

        static object Raw(SqliteDataReader r, int i)
        {
            try { return r.GetValue(i); }
            catch (Exception) { try { return r.GetString(i); } catch (Exception) { return DBNull.Value; } }
        }

        /// <summary>The select list of a statement as (output name, expression) pairs.</summary>
        static List<KeyValuePair<string, List<Tok>>> Items(List<Tok> t)
        {
            var r = new List<KeyValuePair<string, List<Tok>>>();
            int i = t.FindIndex(x => TSql.Is(x, "select"));
            if (i < 0) return r;
            i++;
            if (i < t.Count && TSql.IsAny(t[i], "distinct", "all")) i++;
            int e = i, d = 0;
            for (; e < t.Count; e++)
            {
                if (Op(t[e], "(")) d++; else if (Op(t[e], ")")) d--;
                else if (d == 0 && TSql.IsAny(t[e], "from", "where", "order", "group", "limit", "having")) break;
            }
            foreach (var it in TSql.Split(t, i, e))
            {
                if (it.Count == 0) continue;
                var last = it[it.Count - 1];
                if (it.Count >= 2 && Ident(last) && it[it.Count - 2].T != ".")
                {
                    int cut = TSql.Is(it[it.Count - 2], "as") ? 2 : 1;
                    r.Add(new KeyValuePair<string, List<Tok>>(TSql.Name(last), it.GetRange(0, it.Count - cut)));
                }
                else r.Add(new KeyValuePair<string, List<Tok>>(Ident(last) ? TSql.Name(last) : TSql.Join(it), it));
            }
            return r;
        }

        /// <summary>Type of an expression column: count(...) is int, min/max/sum(col) and (select col ...) take col's type.</summary>
        static Type ExprType(List<Tok> e, Func<string, string> colType)
        {
            if (e == null || e.Count == 0) return null;
            if (e.Count > 3 && Op(e[0], "(") && TSql.Is(e[1], "select") && TSql.Match(e, 0) == e.Count - 1)
            {
                var its = Items(e.GetRange(1, e.Count - 2));
                return its.Count == 1 ? ExprType(its[0].Value, colType) : null;
            }
            if (e.Count == 1 && Ident(e[0]) || e.Count == 3 && Op(e[1], ".") && Ident(e[2])) return TSql.NetType(colType(TSql.Name(e[e.Count - 1])));
            if (TSql.Is(e[0], "count")) return typeof(int);
            if (e.Count >= 4 && TSql.IsAny(e[0], "min", "max", "sum") && Op(e[1], "(") && Op(e[e.Count - 1], ")"))
            {
                var inner = e.GetRange(2, e.Count - 3);
                if (inner.Count == 1 && Ident(inner[0]) || inner.Count == 3 && Op(inner[1], ".") && Ident(inner[2]))
                    return TSql.NetType(colType(TSql.Name(inner[inner.Count - 1])));
            }
            return null;
        }

        static DataTable Build(SqliteDataReader r, List<Tok> stmt, Func<string, string> colType)
        {
            int n = r.FieldCount;
            var names = new string[n];
            var decl = new string[n];
            for (int i = 0; i < n; i++) { names[i] = r.GetName(i); decl[i] = r.GetDataTypeName(i); }
            var rows = new List<object[]>();
            while (r.Read())
            {
                var v = new object[n];
                for (int i = 0; i < n; i++) v[i] = Raw(r, i);
                rows.Add(v);
            }
            var items = Items(stmt);
            var dt = new DataTable();
            var outRows = rows.Select(x => new object[n]).ToArray();
            for (int i = 0; i < n; i++)
            {
                Type ty = TSql.NetType(decl[i]);
                if (ty == null)
                {
                    var it = items.Count == n ? items[i] : items.FirstOrDefault(x => string.Equals(x.Key, names[i], StringComparison.OrdinalIgnoreCase));
                    ty = ExprType(it.Value, colType);
                }
                if (ty != null)
                {
                    try { for (int j = 0; j < rows.Count; j++) outRows[j][i] = TSql.To(rows[j][i], ty); }
                    catch (Exception) { ty = null; }
                }
                if (ty == null)
                {
                    var vals = rows.Select(x => x[i]).Where(x => !(x is DBNull)).ToList();
                    ty = vals.Count > 0 && vals.All(x => x is long) ? typeof(long)
                        : vals.Count > 0 && vals.All(x => x is long || x is double) ? typeof(double)
                        : vals.Count > 0 && vals.All(x => x is byte[]) ? typeof(byte[]) : typeof(string);
                    for (int j = 0; j < rows.Count; j++) outRows[j][i] = TSql.To(rows[j][i], ty);
                }
                string bare = Regex.IsMatch(names[i], @"^@p\d+$") ? "Column" + (i + 1) : names[i], name = bare;
                for (int k = 1; dt.Columns.Contains(name); k++) name = bare + k;
                dt.Columns.Add(name, ty);
            }
            dt.BeginLoadData();
            foreach (var v in outRows) dt.Rows.Add(v);
            dt.EndLoadData();
            dt.AcceptChanges();
            return dt;
        }

        // ---- stored procedures ----

        string P(string name)
        {
            int i = parms.IndexOf(name);
            return i < 0 ? "" : Convert.ToString(((DbParameter)parms[i]).Value, CultureInfo.InvariantCulture) ?? "";
        }

        static int Int(string s) { int v; return int.TryParse(s.Trim(), out v) ? v : 0; }

        Result Proc(string proc)
        {
            string name = Regex.Replace(proc.Trim(), @"^\[?dbo\]?\.", "", RegexOptions.IgnoreCase).Trim('[', ']').ToLowerInvariant();
            string table = P("TableName"), fields = P("ReturnFieldLists"), sort = P("SortFieldLists").Trim(), where = P("WhereClause").Trim();
            string w = where == "" ? "" : " where " + where;
            string order = sort == "" ? "" : " order by " + sort;
            const string coming = "date('now','localtime')";
            switch (name)
            {
                case "p_pagination":
                {
                    int size = Int(P("PageSize")), page = Math.Max(1, Int(P("PageIndex")));
                    var cnt = Batch("select count(*) from " + (fields.TrimStart().StartsWith("distinct", StringComparison.OrdinalIgnoreCase)
                        ? "(select " + fields + " from " + table + w + ")" : table + w));
                    int total = Convert.ToInt32(cnt.Tables[0].Rows[0][0]);
                    var pg = Batch("select " + fields + " from " + table + w + order + (size > 0 ? " limit " + size + " offset " + (page - 1) * size : ""));
                    var t0 = new DataTable();
                    t0.Columns.Add("PageCount", typeof(int));
                    t0.Columns.Add("TotalCount", typeof(int));
                    t0.Rows.Add(size > 0 ? (total + size - 1) / size : 1, total);
                    var res = new Result();
                    res.Tables.Add(t0);
                    res.Tables.Add(pg.Tables[0]);
                    return res;
                }
                case "p_innerjoin":
                    return Batch("select " + fields + " from " + table + w + order);
                case "p_tablelist":
                {
                    var dt = new DataTable();
                    dt.Columns.Add("tbname", typeof(string));
                    dt.Columns.Add("colorder", typeof(int));
                    dt.Columns.Add("colname", typeof(string));
                    dt.Columns.Add("pk", typeof(int));
                    dt.Columns.Add("type", typeof(string));
                    dt.Columns.Add("isnullable", typeof(int));
                    dt.Columns.Add("colIntro", typeof(string));
                    foreach (var tb in conn.Schema.Tables.Values.OrderBy(x => x.Name, StringComparer.OrdinalIgnoreCase))
                        foreach (var c in tb.Cols)
                        {
                            string type = Regex.Match(c.Type, @"^\s*([A-Za-z]+)").Groups[1].Value.ToLowerInvariant();
                            // a column's description is the "-- text" comment on its line of the CREATE TABLE
                            var m = Regex.Match(tb.Sql, @"^\s*[\[""`]?" + Regex.Escape(c.Name) + @"[\]""`]?\s[^\n]*?--\s*([^\r\n]+)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                            dt.Rows.Add(tb.Name, c.Cid + 1, c.Name, c.Pk > 0 ? 1 : 0, type == "integer" ? "int" : type, c.NotNull ? 0 : 1, m.Success ? m.Groups[1].Value.Trim() : c.Name);
                        }
                    var res = new Result();
                    res.Tables.Add(dt);
                    return res;
                }
                case "p_setalllineprice":
                    return Batch("update L_Line set GoOffDateStr = GetGoOffDateStr(L_Line.LineID);"
                        + "update L_Line set DefaultPrice = (select min(p.Price) from L_DatePrice p where p.LineID = L_Line.LineID and p.GoOffDate >= " + coming + ") "
                        + "where LineID in (select LineID from L_DatePrice where GoOffDate >= " + coming + ")");
                case "p_setlineprice":
                    return Batch("update L_Line set DefaultPrice = (select min(Price) from L_DatePrice where LineID = @lineID) "
                        + "where LineID = @lineID and exists (select 1 from L_DatePrice where LineID = @lineID)");
            }
            // Only the five procedure names above are served. Any other name throws
            // InvalidOperationException, where SQL Server raises a SqlException for a procedure it
            // cannot find.
            throw new InvalidOperationException("Could not find stored procedure '" + proc + "'.");
        }
    }
}
