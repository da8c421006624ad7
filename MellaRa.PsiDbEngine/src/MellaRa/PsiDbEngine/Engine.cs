/*
 * Turns schema descriptions and write commands into SQL Server Compact statement text and routes
 * it through function arguments that perform the actual database access. Writes first pass through
 * TruncateCommandValues, which cuts values to 4000 characters to fit the nvarchar(4000) columns
 * that CreateTableFormatter declares. They then pass through BuildWriteCommandText, which doubles
 * single quotes and yields one statement per command. Schema checks read
 * INFORMATION_SCHEMA.COLUMNS and compare the set of (table, column) pairs built from the rows with
 * the set built from the expected scheme. The nested FSharpFunc classes are the per-item functions
 * handed to ListModule.Map and Collect, and TableColumnPairer is the only one that carries state.
 */
using System;
using System.Linq;
using System.Data.SqlServerCe;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MellaRa.PsiFsLibrary;

namespace MellaRa.PsiDbEngine
{
    using TableScheme = Tuple<string, FSharpList<string>>;  // table, columns

    static partial class Engine
    {
        /// <summary>
        /// Only values are cut. For Update, the table, the key column, the key value and the column
        /// names pass through unchanged, and Delete or any other case is returned exactly as given.
        /// </summary>
        public static WriteCommand TruncateCommandValues(WriteCommand command)
        {
            if (command is WriteCommand.Update)
            {
                var c = (WriteCommand.Update)(command);

                var items = c.item4;

                var table = c.item1;
                var uniqueIndexColumn = c.item2;
                var uniqueIndexValue = c.item3;

                // Unzip splits the (column, value) pairs into two aligned lists so that only the
                // values are truncated. Zip then rebuilds the pairs in the same order, so [(A,
                // 5000 chars)] becomes [(A, first 4000 chars)].
                var unzip = Microsoft.FSharp.Collections.ListModule.Unzip(items);
                var values = unzip.Item2;
                var columns = unzip.Item1;
                var truncatedValues = Microsoft.FSharp.Collections.ListModule.Map(new UpdateValueTruncator(), values);

                return WriteCommand.NewUpdate(table, uniqueIndexColumn, uniqueIndexValue, 
                    Microsoft.FSharp.Collections.ListModule.Zip(columns, truncatedValues));
            }
            else if (command is WriteCommand.Insert)
            {
                var c = (WriteCommand.Insert)command;
                var items = c.item2;
                // Insert holds only values, so every item is truncated.
                return WriteCommand.NewInsert(c.item1, 
                    Microsoft.FSharp.Collections.ListModule.Map(new InsertValueTruncator(), items));
            }
            else
            {
                return command;
            }
        }

        static string EscapeSqlValue(string value)
        {
            // Doubling quotes keeps a value inside its quoted literal, so it's becomes it''s. Null
            // stays null, and C# concatenation then writes it as '' in the statement, an empty
            // string rather than SQL NULL.
            return value == null ? null : value.Replace("'", "''");
        }

        public static Microsoft.FSharp.Collections.FSharpList<string> BuildWriteCommandText(WriteCommand command)
        {
            // Truncation runs before escaping. Doubled quotes can therefore make the literal
            // longer than 4000 characters, while the value stored after unescaping stays within
            // the limit.
            var c = TruncateCommandValues(command);
            if (c is WriteCommand.Insert)
            {
                var cc = (WriteCommand.Insert)c;

                var values = Microsoft.FSharp.Collections.ListModule.Map(new SqlValueEscaper(), cc.item2);
                var table = cc.item1;    

                // Values are listed without column names, so they must follow the table's column
                // order. Each separator closes one quoted value and opens the next, and the outer
                // quotes wrap the first and the last value.
                return Microsoft.FSharp.Collections.FSharpList<string>.Cons("INSERT INTO [" + table + "] VALUES ('" + MellaRa.PsiFsLibrary.String.chain("', '" , values) + "')", Microsoft.FSharp.Collections.FSharpList<string>.Empty);
            }
            else if (c is WriteCommand.Update)
            {
                var cc = (WriteCommand.Update)c;

                var updatedColumns = cc.item4;
                var table = cc.item1;
                var uniqueIndexColumn = cc.item2;
                var uniqueIndexValue = cc.item3;

                var mapped = Microsoft.FSharp.Collections.ListModule.Map(
                                new ColumnAssignmentFormatter(), 
                                updatedColumns);
                // The key value in the WHERE clause is escaped but not truncated, unlike the
                // values in SET.
                return Microsoft.FSharp.Collections.FSharpList<string>.Cons("UPDATE [" + table + "] SET " 
                    + MellaRa.PsiFsLibrary.String.chain(", ", mapped)
                    + " WHERE [" + uniqueIndexColumn + "] = '" + EscapeSqlValue(uniqueIndexValue) + "'", Microsoft.FSharp.Collections.FSharpList<string>.Empty);
            }
            else
            {
                // Any command that is neither Insert nor Update is cast to Delete here, and a case
                // of any other type would throw InvalidCastException.
                var cc = (WriteCommand.Delete) c;
                var table = cc.item1;
                var uniqueIndexColumn = cc.item2;
                var uniqueIndexValue = cc.item3;
                return Microsoft.FSharp.Collections.FSharpList<string>.Cons("DELETE FROM [" + table + "] WHERE [" + uniqueIndexColumn + "] = '" + EscapeSqlValue(uniqueIndexValue) + "'", Microsoft.FSharp.Collections.FSharpList<string>.Empty);
            }
        }

        public static Result<FSharpList<FSharpList<FSharpList<string>>>>
            Read(FSharpFunc<string, FSharpFunc<FSharpList<string>, Result<FSharpList<FSharpList<FSharpList<string>>>>>> executeDbReads, string file, Microsoft.FSharp.Collections.FSharpList<string> tables)
        {
            // Tables [A; B] give the queries SELECT * FROM [A] and SELECT * FROM [B], which are
            // passed together in one call.
            return FSharpFunc<string, FSharpList<string>>.InvokeFast(executeDbReads, file, Microsoft.FSharp.Collections.ListModule.Map(new SelectAllFormatter(), tables));
        }

        public static Result<Unit> 
            Write(FSharpFunc<string, FSharpFunc<FSharpList<string>, Result<Unit>>> executeDbWrite, string file, Microsoft.FSharp.Collections.FSharpList<WriteCommand> commands)
        {
            // Collect flattens the one-statement lists into a single list, keeping one statement
            // per command in input order.
            return FSharpFunc<string, FSharpList<string>>.InvokeFast(executeDbWrite, file, Microsoft.FSharp.Collections.ListModule.Collect(new WriteCommandCollector(), commands));
        }

        public static Result<bool>
            WriteChecked(FSharpFunc<string, FSharpFunc<Tuple<string, string, string, string>, FSharpFunc<FSharpList<string>, Result<bool>>>> 
                           executeDbWrite, string file, string table, string column,
                           string oldValue, string newValue, Microsoft.FSharp.Collections.FSharpList<WriteCommand> commands)
        {
            // Only the new value is truncated. The statements come from
            // CheckedWriteCommandCollector, not from the unchecked Write path.
            return FSharpFunc<string, Tuple<string, string, string, string>>.InvokeFast(executeDbWrite, file, new Tuple<string, string, string, string>(table, column, oldValue, TruncateString(newValue)), Microsoft.FSharp.Collections.ListModule.Collect(new CheckedWriteCommandCollector(), commands));
        }

        /// <summary>
        /// PairOfTwoItems returns one pair only for a list of exactly two items: [a; b] gives [(a,
        /// b)]. Every other length, three or more included, gives an empty list.
        /// </summary>
        internal static FSharpFunc<Microsoft.FSharp.Collections.FSharpList<TItem>, 
                    Microsoft.FSharp.Collections.FSharpList<Tuple<TItem, TItem>>> 
            CreatePairOfTwoItems<TItem>()
        {
            // A fresh instance is returned on each call, and the class holds no state.
            return new PairOfTwoItems<TItem>();
        }

        public static bool SchemaMatches(Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpList<string>> dbScheme, 
            Microsoft.FSharp.Collections.FSharpList<TableScheme> scheme)
        {
            // Expected pairs: the scheme [(T, [A; B])] gives the set {(T, A), (T, B)}.
            var pairs = new Microsoft.FSharp.Collections.FSharpSet<Tuple<string, string>>(
                    Microsoft.FSharp.Collections.ListModule.Collect(new TableColumnsExpander(), scheme));

            // Each row of the schema query should hold TABLE_NAME and COLUMN_NAME, and rows of any
            // other length contribute nothing.
            var pairsInDb = new Microsoft.FSharp.Collections.FSharpSet<Tuple<string, string>>(Microsoft.FSharp.Collections.ListModule.Collect(CreatePairOfTwoItems<string>(), dbScheme));
            // Set equality ignores order and duplicates but fails on any missing or extra column.
            // Names compare as exact strings, so a difference in case also counts as a mismatch.
            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(pairs, pairsInDb);
        }

        public static Result<Unit>
            CheckDatabase(FSharpFunc<string, FSharpFunc<FSharpList<string>, Result<FSharpList<FSharpList<FSharpList<string>>>>>> 
                       executeDbReads, 
                       string file, Microsoft.FSharp.Collections.FSharpList<TableScheme> scheme)
        {
            // The query list holds a single statement, so a well-formed result has exactly one
            // result set.
            var read = FSharpFunc<string, FSharpList<string>>.InvokeFast(executeDbReads, file, Microsoft.FSharp.Collections.FSharpList<string>.Cons("SELECT TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS", Microsoft.FSharp.Collections.FSharpList<string>.Empty));
            if (read is Result<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpList<string>>>>.Succeeded)
            {
                var s = ((Result<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpList<string>>>>.Succeeded)read);
                // The first check requires the outer list to be non-empty and the next requires
                // exactly one element. Zero or several result sets fall through to the failure
                // below.
                if (s.Item.TailOrNull != null)
                {
                    var result = s.Item;
                    if (result.TailOrNull.TailOrNull == null)
                    {
                        // dbScheme is the list of rows, each a list of cell strings.
                        var dbScheme = result.HeadOrDefault;
                        if (SchemaMatches(dbScheme, scheme))
                            return Result<Unit>.NewSucceeded(null);
                        else
                            return Result<Unit>.NewFailed("unknown database schema");
                    }

                }
                return Result<Unit>.NewFailed("unknown database schema");
            }
            else
            {
                // A read failure keeps its own reason text instead of the schema message.
                var reason = ((Result<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Collections.FSharpList<string>>>>.Failed)read).Item;
                return Result<Unit>.NewFailed(reason);
            }
        }

        /// <summary>
        /// Creates the empty file, then one table per scheme entry. A file that can't be created,
        /// e.g. because it exists, is left alone.
        /// </summary>
        public static Result<Unit> CreateDatabase(FSharpFunc<string, bool> createEmptyDatabase, FSharpFunc<string, FSharpFunc<FSharpList<string>, Result<Unit>>> executeDbWrites, string file, Microsoft.FSharp.Collections.FSharpList<TableScheme> scheme)
        {
            // No CREATE TABLE statement is sent when the creator returns false, and the failure
            // message includes the file name.
            if (createEmptyDatabase.Invoke(file))
                return FSharpFunc<string, FSharpList<string>>.InvokeFast(executeDbWrites, file, BuildCreateTableStatements(scheme));
            return Result<Unit>.NewFailed("unable to create database " + file);
        }

        /// <summary>
        /// Cuts a value to the column width of nvarchar(4000). Null stays null.
        /// </summary>
        internal static string TruncateString(string s)
        {
            // Substring counts UTF-16 code units, so a 4500-unit string keeps its first 4000.
            // Strings of 4000 units or fewer, and null, are returned as the same reference.
            return s != null && s.Length > 4000 ? s.Substring(0, 4000) : s;
        }

        internal static Microsoft.FSharp.Collections.FSharpList<string> BuildCreateTableStatements(Microsoft.FSharp.Collections.FSharpList<TableScheme> schema)
        {
            // Produces one CREATE TABLE statement per scheme entry, in the scheme's order.
            return Microsoft.FSharp.Collections.ListModule.Map(new CreateTableFormatter(), schema);
        }

        internal class InsertValueTruncator : FSharpFunc<string, string>
        {
            internal InsertValueTruncator()
            {
            }

            public override string Invoke(string s)
            {
                // Applied to every Insert value, in the same way as UpdateValueTruncator.
                return TruncateString(s);
            }
        }

        internal class UpdateValueTruncator : FSharpFunc<string, string>
        {
            internal UpdateValueTruncator()
            {
            }

            public override string Invoke(string s)
            {
                return TruncateString(s);
            }
        }

        internal class SqlValueEscaper : FSharpFunc<string, string>
        {
            internal SqlValueEscaper()
            {
            }

            public override string Invoke(string s)
            {
                return EscapeSqlValue(s);
            }
        }

        internal class ColumnAssignmentFormatter : FSharpFunc<Tuple<string, string>, string>
        {
            internal ColumnAssignmentFormatter()
            {
            }

            public override string Invoke(Tuple<string, string> columnValue)
            {
                var column = columnValue.Item1;
                var value = columnValue.Item2;
                // (Name, O'Neil) gives [Name] = 'O''Neil'. The column name is bracketed but not
                // escaped.
                return "[" + column + "] = '" + EscapeSqlValue(value) + "'";
            }
        }

        internal class SelectAllFormatter : FSharpFunc<string, string>
        {
            internal SelectAllFormatter()
            {
            }

            public override string Invoke(string s)
            {
                // Brackets delimit the table name as an identifier, so names containing spaces
                // still parse.
                return "SELECT * FROM [" + s + "]";
            }
        }

        internal partial class WriteCommandCollector : FSharpFunc<WriteCommand, FSharpList<string>>
        {
            internal WriteCommandCollector()
            {
            }

            public override FSharpList<string> Invoke(WriteCommand c)
            {
                return BuildWriteCommandText(c);
            }
        }

        internal partial class CheckedWriteCommandCollector : FSharpFunc<WriteCommand, FSharpList<string>>
        {
            internal CheckedWriteCommandCollector()
            {
            }

            public override FSharpList<string> Invoke(WriteCommand c)
            {
                // Produces the same statements as WriteCommandCollector, so any checking lies in
                // the function that executes them.
                return BuildWriteCommandText(c);
            }
        }

        internal class PairOfTwoItems<TItem> : FSharpFunc<FSharpList<TItem>, FSharpList<Tuple<TItem, TItem>>>
        {
            internal PairOfTwoItems()
            {
            }

            public override FSharpList<Tuple<TItem, TItem>> Invoke(FSharpList<TItem> list)
            {
                // Three TailOrNull steps measure the length. For [a; b] the tail is [b], then [],
                // then null, so only a two-item list reaches the Cons.
                if (list.TailOrNull != null)
                {
                    if (list.TailOrNull.TailOrNull != null)
                    {
                        var tail = list.TailOrNull;
                        if (tail.TailOrNull.TailOrNull == null)
                        {
                            var second = tail.HeadOrDefault;
                            var first = list.HeadOrDefault;
                            return FSharpList<Tuple<TItem, TItem>>.Cons(
                                        new Tuple<TItem, TItem>(first, second), FSharpList<Tuple<TItem, TItem>>.Empty);
                        }
                    }
                }
                return FSharpList<Tuple<TItem, TItem>>.Empty;
            }
        }

        internal class TableColumnPairer : FSharpFunc<string, Tuple<string, string>>
        {
            public string table;

            internal TableColumnPairer(string table)
            {
                this.table = table;
            }

            public override Tuple<string, string> Invoke(string column)
            {
                // table is fixed per instance, so one pairer tags every column of a single table.
                return new Tuple<string, string>(table, column);
            }
        }

        internal class TableColumnsExpander : FSharpFunc<TableScheme, FSharpList<Tuple<string, string>>>
        {
            internal TableColumnsExpander()
            {
            }

            public override FSharpList<Tuple<string, string>> Invoke(TableScheme tableScheme)
            {
                var table = tableScheme.Item1;
                var columns = tableScheme.Item2;
                // (T, [A; B]) gives [(T, A); (T, B)].
                return ListModule.Map(new TableColumnPairer(table), columns);
            }
        }

        internal class CreateTableFormatter : FSharpFunc<TableScheme, string>
        {
            internal CreateTableFormatter()
            {
            }

            public override string Invoke(TableScheme tableScheme)
            {
                var table = tableScheme.Item1;
                var columns = tableScheme.Item2;
                // Every column is declared nvarchar(4000), which matches the limit in
                // TruncateString. With the columns joined by the separator, (T, [A; B]) gives
                // CREATE TABLE [T] ([A] nvarchar(4000), [B] nvarchar(4000)).
                return "CREATE TABLE [" + table + "] ([" + MellaRa.PsiFsLibrary.String.chain("] nvarchar(4000), [", columns) + "] nvarchar(4000))";
            }
        }
    }
}
