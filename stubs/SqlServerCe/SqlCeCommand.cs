// Stand-in for SQL Server Compact's SqlCeCommand, on Microsoft.Data.Sqlite.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : IDisposable
    {
        const string SchemaQuery = "SELECT TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS";

        // SQLite has no INFORMATION_SCHEMA: the (table, column) rows of the user tables come from its catalogue.
        const string SqliteSchemaQuery = "SELECT m.name, p.name FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite_%'";

        readonly SqliteCommand command;

        internal SqlCeCommand(SqliteCommand command)
        {
            this.command = command;
        }

        /// <summary>
        /// This property is write-only here, unlike SQL Server Compact's CommandText, which can
        /// also be read.
        /// </summary>
        public string CommandText
        {
            set { command.CommandText = value == SchemaQuery ? SqliteSchemaQuery : value; }
        }

        public SqliteParameterCollection Parameters
        {
            get { return command.Parameters; }
        }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(command.ExecuteReader());
        }

        public void Dispose()
        {
            command.Dispose();
        }
    }
}
