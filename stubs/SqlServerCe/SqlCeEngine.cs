// Stand-in for SQL Server Compact's SqlCeEngine, on Microsoft.Data.Sqlite.
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine
    {
        readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Creates a new empty database file. As SQL Server Compact does, it fails when the file
        /// already exists.
        /// </summary>
        public void CreateDatabase()
        {
            using (var connection = new SqlCeConnection(connectionString, SqliteOpenMode.ReadWriteCreate))
            {
                if (File.Exists(connection.DataSource)) throw new IOException("The database file already exists: " + connection.DataSource);
                connection.Open();
            }
        }
    }
}
