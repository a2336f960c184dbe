// Stand-in for SQL Server, written from its callers in this project: the ADO.NET provider objects
// (factory, connection, transaction, parameter, parameter collection, data adapter). The T-SQL the
// data access layer sends runs on a SQLite file through Mono.Data.Sqlite (see SqlServerCommand.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>Provider factory; Web.config registers it under system.data/DbProviderFactories.</summary>
    public sealed class SqlServerFactory : DbProviderFactory
    {
        public static readonly SqlServerFactory Instance = new SqlServerFactory();
        public override DbConnection CreateConnection() { return new SqlServerConnection(); }
        public override DbCommand CreateCommand() { return new SqlServerCommand(); }
        public override DbParameter CreateParameter() { return new SqlServerParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new SqlServerDataAdapter(); }
    }

    /// <summary>One SQLite connection per DbConnection. Connection string: "Data Source=/abs/path.db"
    /// or "Data Source=|DataDirectory|ObneBex.db".</summary>
    public sealed class SqlServerConnection : DbConnection
    {
        internal SqliteConnection Inner;
        internal SqliteTransaction Tx;
        internal Schema Schema;
        string cs = "";

        public override string ConnectionString { get { return cs; } set { cs = value ?? ""; } }
        public override string Database { get { return "main"; } }
        public override string DataSource { get { return FilePath(); } }
        public override string ServerVersion { get { return Inner != null ? Inner.ServerVersion : ""; } }
        public override ConnectionState State { get { return Inner != null ? ConnectionState.Open : ConnectionState.Closed; } }
        /// <summary>
        /// ChangeDatabase does nothing here, and Database always reports "main", whereas
        /// SqlConnection switches to the named database and reports it.
        /// </summary>
        public override void ChangeDatabase(string databaseName) { }

        internal string FilePath()
        {
            var b = new DbConnectionStringBuilder { ConnectionString = cs };
            object v;
            string path = b.TryGetValue("Data Source", out v) ? Convert.ToString(v) : "";
            if (path.StartsWith("|DataDirectory|", StringComparison.OrdinalIgnoreCase))
            {
                string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                if (string.IsNullOrEmpty(dir))
                {
                    string app = AppDomain.CurrentDomain.GetData(".appPath") as string;
                    dir = Path.Combine(string.IsNullOrEmpty(app) ? Directory.GetCurrentDirectory() : app, "App_Data");
                }
                path = Path.Combine(dir, path.Substring("|DataDirectory|".Length).TrimStart('\\', '/'));
            }
            return path;
        }

        public override void Open()
        {
            // A second Open on a connection that is already open returns quietly, while
            // SqlConnection throws InvalidOperationException.
            if (Inner != null) return;
            // WAL lets the site and the tests read while one of them writes; a locked file is retried for 30 s.
            var c = new SqliteConnection("Data Source=" + FilePath() + ";Journal Mode=WAL;Default Timeout=30");
            c.Open();
            using (var cmd = c.CreateCommand())
            {
                // foreign_keys=OFF leaves declared foreign keys unenforced, unlike SQL Server,
                // which rejects rows that break them.
                cmd.CommandText = "PRAGMA busy_timeout=30000; PRAGMA foreign_keys=OFF;";
                cmd.ExecuteNonQuery();
            }
            Inner = c;
        }

        public override void Close()
        {
            if (Inner == null) return;
            Inner.Dispose();
            Inner = null; Tx = null; Schema = null;
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null) throw new InvalidOperationException("Connection is not open.");
            // The requested isolation level is ignored and the transaction always reports
            // Serializable, whereas SqlTransaction keeps the level it was begun with.
            Tx = Inner.BeginTransaction();
            return new SqlServerTransaction(this, Tx);
        }

        protected override DbCommand CreateDbCommand() { return new SqlServerCommand { Connection = this }; }

        protected override void Dispose(bool disposing) { if (disposing) Close(); base.Dispose(disposing); }
    }

    public sealed class SqlServerTransaction : DbTransaction
    {
        readonly SqlServerConnection conn;
        SqliteTransaction tx;
        internal SqlServerTransaction(SqlServerConnection c, SqliteTransaction t) { conn = c; tx = t; }
        protected override DbConnection DbConnection { get { return conn; } }
        public override IsolationLevel IsolationLevel { get { return IsolationLevel.Serializable; } }
        /// <summary>
        /// A second Commit or Rollback reaches a null tx and throws NullReferenceException, where a
        /// completed SqlTransaction throws InvalidOperationException.
        /// </summary>
        public override void Commit() { tx.Commit(); End(); }
        public override void Rollback() { tx.Rollback(); End(); }
        void End() { if (conn.Tx == tx) conn.Tx = null; tx = null; }
        protected override void Dispose(bool disposing)
        {
            if (disposing && tx != null) { try { tx.Rollback(); } catch (Exception) { } End(); }
            base.Dispose(disposing);
        }
    }

    public sealed class SqlServerParameter : DbParameter
    {
        /// <summary>
        /// DbType stays String whatever Value holds, while SqlParameter infers its type from Value
        /// until one is set.
        /// </summary>
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; } = true;
        public override string ParameterName { get; set; } = "";
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    /// <summary>Parameters are looked up by name case-insensitively, with or without the leading '@'.</summary>
    public sealed class SqlServerParameterCollection : DbParameterCollection
    {
        readonly List<DbParameter> list = new List<DbParameter>();
        static string Key(string n) { return (n ?? "").TrimStart('@'); }

        public override int Count { get { return list.Count; } }
        public override object SyncRoot { get { return list; } }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        public override int Add(object value) { list.Add((DbParameter)value); return list.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { list.Clear(); }
        public override bool Contains(object value) { return list.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        protected override DbParameter GetParameter(int index) { return list[index]; }
        protected override DbParameter GetParameter(string parameterName) { int i = IndexOf(parameterName); return i < 0 ? null : list[i]; }
        public override int IndexOf(object value) { return list.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName)
        {
            string k = Key(parameterName);
            return list.FindIndex(p => string.Equals(Key(p.ParameterName), k, StringComparison.OrdinalIgnoreCase));
        }
        public override void Insert(int index, object value) { list.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { list.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { list.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { int i = IndexOf(parameterName); if (i >= 0) list.RemoveAt(i); }
        protected override void SetParameter(int index, DbParameter value) { list[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value)
        {
            int i = IndexOf(parameterName);
            // An unknown name appends the parameter here, and reading by an unknown name gives
            // null; SqlParameterCollection's name indexer throws IndexOutOfRangeException in both
            // cases.
            if (i < 0) list.Add(value); else list[i] = value;
        }
    }

    /// <summary>Fill reads the command's result tables through a DataTableReader.</summary>
    public sealed class SqlServerDataAdapter : DbDataAdapter
    {
    }
}
