// Stand-in for SQL Server Compact's SqlCeConnection, on Microsoft.Data.Sqlite.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : IDisposable
    {
        readonly SqliteConnection connection;

        /// <summary>
        /// Takes SQL Server Compact's connection string (DataSource="file"; ...). As SQL Server
        /// Compact does, opening fails for a file that does not exist.
        /// </summary>
        public SqlCeConnection(string connectionString) : this(connectionString, SqliteOpenMode.ReadWrite)
        {
        }

        internal SqlCeConnection(string connectionString, SqliteOpenMode mode)
        {
            var given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object file;
            if (!given.TryGetValue("DataSource", out file)) given.TryGetValue("Data Source", out file);
            DataSource = (string)file;
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = DataSource, Mode = mode, Pooling = false }.ToString());
        }

        internal string DataSource { get; }

        public void Open()
        {
            connection.Open();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(connection.CreateCommand());
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
