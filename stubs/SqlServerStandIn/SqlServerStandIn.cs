// Stand-in for SQL Server, which can't be had on this machine. LINQ to SQL writes T-SQL for a
// SQL Server connection; this connection takes a SQL Server connection string, rewrites each
// statement into MariaDB's dialect and hands it to MariaDB through MySqlConnector.
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SolreRel.Stubs
{
    public class SqlServerStandInConnection : DbConnection
    {
        private readonly MySqlConnection inner = new MySqlConnection();
        private string connectionString;

        public SqlServerStandInConnection(string sqlServerConnectionString)
        {
            ConnectionString = sqlServerConnectionString;
        }

        internal MySqlConnection Inner { get { return inner; } }

        /// <summary>
        /// Takes Data Source, Initial Catalog, User ID and Password; a named instance
        /// (host\SQLEXPRESS) stands for the host's MariaDB.
        /// </summary>
        public override string ConnectionString
        {
            // Always returns the string as given, password included, whereas SqlConnection drops
            // the password after opening unless Persist Security Info is set.
            get { return connectionString; }
            set
            {
                connectionString = value;
                // Keys other than the four below are dropped without error in this stub.
                // SqlConnection, by contrast, rejects an unsupported keyword with an
                // ArgumentException and honours others such as Integrated Security.
                DbConnectionStringBuilder given = new DbConnectionStringBuilder { ConnectionString = value };
                MySqlConnectionStringBuilder b = new MySqlConnectionStringBuilder();
                foreach (string key in given.Keys)
                {
                    string v = given[key].ToString();
                    switch (key.ToLowerInvariant())
                    {
                        case "data source": case "server": b.Server = v.Split('\\')[0]; break;
                        case "initial catalog": case "database": b.Database = v; break;
                        case "user id": case "uid": b.UserID = v; break;
                        case "password": case "pwd": b.Password = v; break;
                    }
                }
                b.AllowUserVariables = true;
                inner.ConnectionString = b.ConnectionString;
            }
        }

        public override string Database { get { return inner.Database; } }
        public override string DataSource { get { return inner.DataSource; } }
        // LINQ to SQL picks its dialect from the version: this is SQL Server 2008's.
        public override string ServerVersion { get { return "10.00.1600"; } }
        public override ConnectionState State { get { return inner.State; } }
        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }
        public override void Open() { inner.Open(); }
        public override void Close() { inner.Close(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new StandInTransaction(this, inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new StandInCommand(this, inner.CreateCommand());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }

        private static readonly Regex Top = new Regex(@"\bSELECT\s+TOP\s*\(?\s*(\d+)\s*\)?\s", RegexOptions.IgnoreCase);
        private static readonly Regex Convert = new Regex(@"\bCONVERT\s*\(\s*(\w+)(\s*\([^)]*\))?\s*,", RegexOptions.IgnoreCase);

        /// <summary>
        /// Rewrites T-SQL into MariaDB's dialect: [names] into `names` without the dbo schema,
        /// SELECT TOP (n) into LIMIT n, CONVERT(type, x) into CAST(x AS type) and the identity
        /// functions into LAST_INSERT_ID().
        /// </summary>
        public static string Translate(string sql)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    int end = i + 1;
                    while (end < sql.Length && !(sql[end] == '\'' && (end + 1 >= sql.Length || sql[end + 1] != '\'')))
                        end += sql[end] == '\'' ? 2 : 1;
                    sb.Append(sql, i, Math.Min(end, sql.Length - 1) - i + 1);
                    i = end;
                }
                else if (c == '[')
                {
                    int end = sql.IndexOf(']', i);
                    string name = sql.Substring(i + 1, end - i - 1);
                    i = end;
                    if (name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < sql.Length && sql[i + 1] == '.')
                        i++;
                    else
                        sb.Append('`').Append(name.Replace("`", "``")).Append('`');
                }
                else sb.Append(c);
            }
            string s = sb.ToString();
            s = Regex.Replace(s, @"SCOPE_IDENTITY\(\)|@@IDENTITY", "LAST_INSERT_ID()", RegexOptions.IgnoreCase);
            Match m;
            while ((m = Convert.Match(s)).Success)
            {
                int close = closing(s, m.Index + m.Value.IndexOf('('));
                string arg = s.Substring(m.Index + m.Length, close - m.Index - m.Length);
                s = s.Substring(0, m.Index) + "CAST(" + arg + " AS " + castType(m.Groups[1].Value) + ")" + s.Substring(close + 1);
            }
            while ((m = Top.Match(s)).Success)
            {
                int end = enclosingEnd(s, m.Index);
                s = s.Substring(0, m.Index) + "SELECT " + s.Substring(m.Index + m.Length, end - m.Index - m.Length)
                    + " LIMIT " + m.Groups[1].Value + s.Substring(end);
            }
            return s;
        }

        private static string castType(string sqlServerType)
        {
            switch (sqlServerType.ToLowerInvariant())
            {
                case "int": case "bigint": case "smallint": case "tinyint": return "SIGNED";
                case "bit": return "UNSIGNED";
                case "float": case "real": return "DOUBLE";
                case "datetime": case "datetime2": return "DATETIME(6)";
                case "decimal": case "money": return "DECIMAL(38,10)";
                default: return "CHAR";
            }
        }

        private static int closing(string s, int open)
        {
            int depth = 0;
            for (int i = open; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')' && --depth == 0) return i;
            }
            return s.Length - 1;
        }

        // The end of the SELECT that starts at 'start': the parenthesis that closes around it, or
        // the end of the text.
        private static int enclosingEnd(string s, int start)
        {
            int depth = 0;
            for (int i = start; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')' && --depth < 0) return i;
                else if (s[i] == ';' && depth == 0) return i;
            }
            return s.Length;
        }
    }

    internal class StandInTransaction : DbTransaction
    {
        private readonly SqlServerStandInConnection connection;
        internal readonly MySqlTransaction Inner;

        internal StandInTransaction(SqlServerStandInConnection connection, MySqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
    }

    internal class StandInCommand : DbCommand
    {
        private readonly SqlServerStandInConnection connection;
        private readonly MySqlCommand inner;
        private StandInTransaction transaction;

        internal StandInCommand(SqlServerStandInConnection connection, MySqlCommand inner)
        {
            this.connection = connection;
            this.inner = inner;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        /// <summary>
        /// The setter ignores the value, so the command stays on the connection that created it,
        /// unlike SqlCommand, whose Connection can be reassigned.
        /// </summary>
        protected override DbConnection DbConnection { get { return connection; } set { } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set
            {
                transaction = (StandInTransaction)value;
                inner.Transaction = transaction == null ? null : transaction.Inner;
            }
        }

        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Does nothing in this stub, whereas SqlCommand.Prepare creates a prepared version of the
        /// command on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

        private MySqlCommand translated()
        {
            inner.CommandText = SqlServerStandInConnection.Translate(CommandText);
            return inner;
        }

        public override int ExecuteNonQuery() { return translated().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return translated().ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return translated().ExecuteReader(behavior); }
    }
}
