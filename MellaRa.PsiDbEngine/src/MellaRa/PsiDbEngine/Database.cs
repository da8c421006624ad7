/*
 * Exposes the database operations as static methods that hand F# function objects to Engine and
 * DbOperations. Each nested class wraps one static call as an FSharpFunc so that F# code can
 * invoke it. The two-argument wrappers derive from OptimizedClosures, which lets InvokeFast call
 * their two-argument Invoke directly. Check, Create, Read and WriteChecked delegate to Engine,
 * which builds the SQL text and then calls back into these wrappers with the file and the
 * statements. Write instead builds the statement texts here and runs them through
 * ExecuteDbOperation, which supplies the SqlCeCommand to DbWriteExecutor.
 */
using System;
using System.Data.SqlServerCe;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MellaRa.PsiFsLibrary;

namespace MellaRa.PsiDbEngine
{
    using TableScheme = Tuple<string, FSharpList<string>>;  // table, columns

    public static partial class Database
    {
        public static Result<Unit> Check(string file, FSharpList<TableScheme> scheme)
        {
            // Engine sends one INFORMATION_SCHEMA.COLUMNS query through SchemaReadFunction and
            // compares the returned rows with the given table and column pairs.
            return Engine.CheckDatabase(new SchemaReadFunction(), file, scheme);
        }

        public static Result<Unit> Create(string file, FSharpList<TableScheme> scheme)
        {
            // The creator runs first, and the write function only receives the CREATE TABLE
            // statements if the creator returns true.
            return Engine.CreateDatabase(new EmptyDatabaseCreator(), new DatabaseWriteFunction(), file, scheme);
        }

        public static Result<FSharpList<FSharpList<FSharpList<string>>>> Read(string file, FSharpList<string> tables)
        {
            // Each table name becomes one SELECT * query. The outer result list therefore holds
            // one result set per query, each a list of rows of string cells.
            return Engine.Read(new TableReadFunction(), file, tables);
        }

        public static Result<Unit> Write(string file, FSharpList<WriteCommand> commands)
        {
            // Collect concatenates the one-statement lists from BuildWriteCommandText, so texts
            // holds one statement per command in input order, with values already truncated and
            // quotes doubled.
            var texts = ListModule.Collect(new WriteCommandTextBuilder(), commands);
            return DbOperations.ExecuteDbOperation<Unit>(file, new DbWriteExecutor(texts));
        }

        /// <summary>
        /// Only newValue is truncated before use. The other three are passed on unchanged.
        /// </summary>
        public static Result<bool> WriteChecked(string file, string table, string column, string oldValue, string newValue, FSharpList<WriteCommand> commands)
        {
            // The factory receives the file and a tuple of the four check values, and the executor
            // it returns is then called with the statement texts.
            return Engine.WriteChecked(new CheckedWriteFactory(), file, table, column, oldValue, newValue, commands);
        }

        internal partial class SchemaReadFunction : OptimizedClosures.FSharpFunc<string, FSharpList<string>, Result<FSharpList<FSharpList<FSharpList<string>>>>>
        {
            internal SchemaReadFunction()
            {
            }

            public override Result<FSharpList<FSharpList<FSharpList<string>>>> Invoke(string file, FSharpList<string> commandTexts)
            {
                return DbOperations.ExecuteDatabaseReads(file, commandTexts);
            }
        }

        internal class EmptyDatabaseCreator : FSharpFunc<string, bool>
        {
            internal EmptyDatabaseCreator()
            {
            }

            public override bool Invoke(string file)
            {
                return DbOperations.CreateEmptyDatabase(file);
            }
        }

        internal partial class DatabaseWriteFunction : OptimizedClosures.FSharpFunc<string, FSharpList<string>, Result<Unit>>
        {
            internal DatabaseWriteFunction()
            {
            }

            public override Result<Unit> Invoke(string file, FSharpList<string> commandTexts)
            {
                return DbOperations.ExecuteDatabaseWrites(file, commandTexts);
            }
        }

        internal partial class TableReadFunction : OptimizedClosures.FSharpFunc<string, FSharpList<string>, Result<FSharpList<FSharpList<FSharpList<string>>>>>
        {
            internal TableReadFunction()
            {
            }

            public override Result<FSharpList<FSharpList<FSharpList<string>>>> Invoke(string file, FSharpList<string> commandTexts)
            {
                return DbOperations.ExecuteDatabaseReads(file, commandTexts);
            }
        }

        internal class WriteCommandTextBuilder : FSharpFunc<WriteCommand, FSharpList<string>>
        {
            internal WriteCommandTextBuilder()
            {
            }

            public override FSharpList<string> Invoke(WriteCommand command)
            {
                return Engine.BuildWriteCommandText(command);
            }
        }

        internal class DbWriteExecutor : FSharpFunc<SqlCeCommand, Unit>
        {
            /// <summary>
            /// Captured at construction and passed unchanged to ExecuteDbWrites each time Invoke
            /// runs.
            /// </summary>
            public FSharpList<string> commandTexts;

            internal DbWriteExecutor(FSharpList<string> commandTexts)
            {
                this.commandTexts = commandTexts;
            }

            public override Unit Invoke(SqlCeCommand command)
            {
                DbOperations.ExecuteDbWrites(commandTexts, command);
                // F# represents the unit value as null, so this is the normal return and not a
                // failure.
                return null;
            }
        }

        internal class CheckedWriteExecutor : FSharpFunc<FSharpList<string>, Result<bool>>
        {
            /// <summary>
            /// Captured state, filled by CheckedWriteFactory. Invoke passes all five values on to
            /// ExecuteCheckedDatabaseWrites together with the statement texts.
            /// </summary>
            public string file;
            public string table;
            public string column;
            public string oldValue;
            public string newValue;

            internal CheckedWriteExecutor(string file, string table, string column, string oldValue, string newValue)
            {
                this.file = file;
                this.table = table;
                this.column = column;
                this.oldValue = oldValue;
                this.newValue = newValue;
            }

            public override Result<bool> Invoke(FSharpList<string> commandTexts)
            {
                return DbOperations.ExecuteCheckedDatabaseWrites(file, table, column, oldValue, newValue, commandTexts);
            }
        }

        internal class CheckedWriteFactory : OptimizedClosures.FSharpFunc<string, Tuple<string, string, string, string>, FSharpFunc<FSharpList<string>, Result<bool>>>
        {
            internal CheckedWriteFactory()
            {
            }

            public override FSharpFunc<FSharpList<string>, Result<bool>> Invoke(string file, Tuple<string, string, string, string> consistencyInfo)
            {
                // Unpacks the tuple in the order table, column, old value, new value.
                // Engine.WriteChecked has already truncated the fourth item.
                return new CheckedWriteExecutor(file, consistencyInfo.Item1, consistencyInfo.Item2, consistencyInfo.Item3, consistencyInfo.Item4);
            }
        }
    }
}
