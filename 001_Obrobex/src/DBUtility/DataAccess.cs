/*
 * Runs SQL text or stored procedures against the database named by a connection string, with the
 * provider resolved through DbProviderFactories, so the same code works with any registered
 * provider. Every public query goes through Run. Run opens a fresh connection, builds the command
 * with Command, hands it to a delegate, and then disposes both, so no connection is kept between
 * calls. Table and set readers fill through a data adapter made by the provider, while scalar and
 * non-query calls return the command's own result. The ArrayList overload instead runs every
 * statement on one connection inside one transaction.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace Obrobex.DBUtility
{
    /// <summary>
    /// 数据访问类：按连接串名称取 providerName，经 DbProviderFactories 创建连接，与具体数据库无关。
    /// </summary>
    public class DataAccess
    {
        /// <summary>
        /// Set once in the constructor from the connection string's ProviderName. It creates every
        /// connection, parameter and adapter, so they all belong to one provider.
        /// </summary>
        private readonly DbProviderFactory factory;
        private readonly string connectionString;

        /// <summary>
        /// connName 为 connectionStrings 中的名称，如 "SQLConnStr"
        /// </summary>
        public DataAccess(string connName)
        {
            // An unknown name makes this null, and reading ProviderName on the next line then
            // throws NullReferenceException.
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[connName];
            factory = DbProviderFactories.GetFactory(cs.ProviderName);
            connectionString = cs.ConnectionString;
        }

        /// <summary>
        /// 创建参数，value 为 null 时取 defaultValue（为空串时用 DBNull）
        /// </summary>
        public DbParameter CreateParameter(string name, string defaultValue, object value)
        {
            DbParameter p = factory.CreateParameter();
            p.ParameterName = name;
            // A non-null value wins. Otherwise a non-empty defaultValue is stored as a string, and
            // otherwise DBNull is stored. Example: value null with defaultValue "" gives DBNull;
            // value null with defaultValue "0" gives the string "0".
            p.Value = value ?? (string.IsNullOrEmpty(defaultValue) ? (object)DBNull.Value : defaultValue);
            return p;
        }

        /// <summary>
        /// Returns a connection that is already open. The caller owns it and must dispose it, as
        /// Run and the transaction overload do with using.
        /// </summary>
        private DbConnection Open()
        {
            DbConnection conn = factory.CreateConnection();
            conn.ConnectionString = connectionString;
            conn.Open();
            return conn;
        }

        private DbCommand Command(DbConnection conn, string cmdText, CommandType cmdType, DbParameter[] parms)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = cmdText;
            cmd.CommandType = cmdType;
            // A null array adds nothing, so commands without parameters are accepted.
            if (parms != null) cmd.Parameters.AddRange(parms);
            return cmd;
        }

        /// <summary>
        /// 打开连接执行命令；结束后清空参数集合，调用方的参数数组可再次使用
        /// </summary>
        private T Run<T>(string cmdText, CommandType cmdType, DbParameter[] parms, Func<DbCommand, T> work)
        {
            // The finally block clears the parameters before the command and then the connection
            // are disposed, so the caller's parameter objects are detached even when work throws.
            using (DbConnection conn = Open())
            using (DbCommand cmd = Command(conn, cmdText, cmdType, parms))
            {
                try { return work(cmd); }
                finally { cmd.Parameters.Clear(); }
            }
        }

        public DataTable GetDataTable(string cmdText, params DbParameter[] parms)
        {
            return GetDataTable(cmdText, CommandType.Text, parms);
        }

        public DataTable GetDataTable(string cmdText, CommandType cmdType, params DbParameter[] parms)
        {
            DataTable dt = new DataTable();
            // The row count returned by Fill is discarded. The lambda captures the table, which is
            // returned after Run has closed the connection.
            Run(cmdText, cmdType, parms, cmd => Adapter(cmd).Fill(dt));
            return dt;
        }

        public DataSet GetDataSet(string cmdText, params DbParameter[] parms)
        {
            return GetDataSet(cmdText, CommandType.Text, parms);
        }

        /// <summary>
        /// 每个结果集一个表（Table、Table1……）
        /// </summary>
        public DataSet GetDataSet(string cmdText, CommandType cmdType, params DbParameter[] parms)
        {
            DataSet ds = new DataSet();
            Run(cmdText, cmdType, parms, cmd => Adapter(cmd).Fill(ds));
            return ds;
        }

        /// <summary>
        /// The connection is already open when Fill runs, so Fill leaves it open and Run closes it.
        /// </summary>
        private DbDataAdapter Adapter(DbCommand cmd)
        {
            DbDataAdapter da = factory.CreateDataAdapter();
            da.SelectCommand = cmd;
            return da;
        }

        public object ExecuteScalar(string cmdText, params DbParameter[] parms)
        {
            return ExecuteScalar(cmdText, CommandType.Text, parms);
        }

        public object ExecuteScalar(string cmdText, CommandType cmdType, params DbParameter[] parms)
        {
            // Returns the first column of the first row, null when no row comes back, and DBNull
            // when that cell is null.
            return Run(cmdText, cmdType, parms, cmd => cmd.ExecuteScalar());
        }

        /// <summary>
        /// 返回影响行数
        /// </summary>
        public int ExecuteCommand(string cmdText, params DbParameter[] parms)
        {
            return ExecuteCommand(cmdText, CommandType.Text, parms);
        }

        public int ExecuteCommand(string cmdText, CommandType cmdType, params DbParameter[] parms)
        {
            return Run(cmdText, cmdType, parms, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>
        /// 在一个事务中执行多条SQL语句，全部成功返回true，有一条失败则全部回滚并返回false
        /// </summary>
        public bool ExecuteCommand(ArrayList sqlList)
        {
            // All statements share this connection and transaction. Each command is enlisted by
            // setting Transaction in the loop below.
            using (DbConnection conn = Open())
            using (DbTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    // Each element becomes SQL through ToString, so non-string items are accepted.
                    // An empty list commits an empty transaction and returns true.
                    foreach (object sql in sqlList)
                    {
                        using (DbCommand cmd = Command(conn, sql.ToString(), CommandType.Text, null))
                        {
                            cmd.Transaction = tran;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tran.Commit();
                    return true;
                }
                catch
                {
                    // Any exception, including one thrown by Commit, rolls everything back and is
                    // reported only as false. The exception itself is not passed on.
                    tran.Rollback();
                    return false;
                }
            }
        }
    }
}
