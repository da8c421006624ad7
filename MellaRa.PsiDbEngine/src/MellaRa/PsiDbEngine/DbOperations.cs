/*
 * Runs batches of SQL text against a SQL Server Compact database file and wraps the outcome in a
 * Result. ExecuteDbOperation opens one connection and one command for each call, hands that
 * command to an F# function object, and turns any exception into a Failed result that carries its
 * message. The nested FSharpFunc classes are those function objects. Read batches map each query
 * to its rows, write batches run each text as a non-query, and UpdateValueCommand runs a
 * parameterized update first and runs the extra writes only if that update touched exactly one
 * row. Every step of a batch shares one command, so each step overwrites its CommandText.
 */
using System.Linq;
using System.Data.SqlServerCe;
using MellaRa.PsiFsLibrary;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
namespace MellaRa.PsiDbEngine
{
  [CompilationMapping(SourceConstructFlags.Module)]
  internal static partial class DbOperations
  {
    /// <summary>
    /// Gets the connection string for a Sql Server CE database file.
    /// </summary>
    /// <param name="file">File path</param>
    /// <returns>Connection string</returns>
    internal static string ConString(string file)
    {
      // The path becomes the quoted DataSource value, and the same string is used both to open
      // connections and to create new files.
      return "DataSource=\"" + file + "\"; Persist Security Info=False";
    }

    /// <summary>
    /// Opens the file and hands one command to the operation. Any exception becomes a failure
    /// carrying its message.
    /// </summary>
    internal static Result<T> ExecuteDbOperation<T>(string file, FSharpFunc<SqlCeCommand, T> operation)
    {
      try
      {
        // The connection and the command are disposed whether the operation returns or throws, so
        // an operation must not keep the command or a reader for later use.
        using (var connection = new SqlCeConnection(ConString(file)))
        {
          connection.Open();
          using (var command = connection.CreateCommand())
            return Result<T>.NewSucceeded(operation.Invoke(command));
        }
      }
      catch (Exception ex)
      {
        // Errors from opening the file, from the SQL and from inside the operation all end here.
        // Only the message is kept, and any partial results the operation built are discarded.
        return Result<T>.NewFailed(ex.Message);
      }
    }

    /// <summary>
    /// Creates an empty database file; false when it can't, e.g. because the file exists.
    /// </summary>
    internal static bool CreateEmptyDatabase(string file)
    {
      // Any exception gives false with no message, so an existing file and a bad path look the
      // same to the caller.
      try
      {
        new SqlCeEngine(ConString(file)).CreateDatabase();
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    internal static void ExecuteDbWrites(FSharpList<string> commandTexts, SqlCeCommand command)
    {
      // Texts run one at a time, in list order, on the shared command, and no transaction is
      // opened here. An exception stops the loop, leaves the later texts unrun and propagates to
      // ExecuteDbOperation.
      ListModule.Iterate(CreateWriteFunc(command), commandTexts);
    }

    internal static Result<bool> ExecuteCheckedDatabaseWrites(string file, string table, string column, string oldValue, string newValue, FSharpList<string> commandTexts)
    {
      // Succeeded(true) means the update hit exactly one row and every extra write ran.
      // Succeeded(false) means the extra writes were skipped.
      return ExecuteDbOperation<bool>(file, CreateUpdateFunc(table, column, oldValue, newValue, commandTexts));
    }

    internal static FSharpList<string> ReadRowValues(SqlCeDataReader cursor, int column, FSharpList<string> result)
    {
      // Columns are read from the last index down to 0 and each value is consed on the front, so
      // the list comes out in column order. For example, with column = 2 it conses c2, then c1,
      // then c0, giving [c0; c1; c2]. Column must be 0 or more.
      while (true)
      {
        result = FSharpList<string>.Cons(cursor.GetString(column), result);
        if (column == 0)
          return result;
        column = column - 1;
      }
    }

    internal static FSharpList<FSharpList<string>> ReadAllRows(SqlCeDataReader cursor, FSharpList<FSharpList<string>> result)
    {
      while (cursor.Read())
      {
        // Rows are prepended as they are read and reversed once at the end, so the result keeps
        // the reader's row order. Pass Empty as the accumulator.
        result = FSharpList<FSharpList<string>>.Cons(ReadRowValues(cursor, cursor.FieldCount - 1, FSharpList<string>.Empty), result);
      }

      return ListModule.Reverse(result);
    }

    internal static FSharpFunc<string, FSharpList<FSharpList<string>>> CreateReadFunc(SqlCeCommand command)
    {
      return new ReadQueryFunc(command);
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    internal static Result<FSharpList<FSharpList<FSharpList<string>>>> ExecuteDatabaseReads(string file, FSharpList<string> commandTexts)
    {
      // The result holds one list per query in query order, each a list of rows of string values.
      // A failing query fails the whole batch.
      return ExecuteDbOperation<FSharpList<FSharpList<FSharpList<string>>>>(file, new ReadCommandBatch(commandTexts));
    }

    internal static FSharpFunc<string, Unit> CreateWriteFunc(SqlCeCommand command)
    {
      return new ExecuteTextCommand(command);
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    internal static Result<Unit> ExecuteDatabaseWrites(string file, FSharpList<string> commandTexts)
    {
      // On success the value is F# unit, represented as null.
      return ExecuteDbOperation<Unit>(file, new ExecuteWriteBatch(commandTexts));
    }

    internal static FSharpFunc<SqlCeCommand, bool> CreateUpdateFunc(string table, string column, string oldValue, string newValue, FSharpList<string> commandTexts)
    {
      return new UpdateValueCommand(table, column, oldValue, newValue, commandTexts);
    }

    static string QuoteName(string name)
    {
      // Doubling ']' keeps a name intact inside [ ] brackets. For example, "a]b" becomes "a]]b"
      // and is written as [a]]b]. Null stays null and concatenates as nothing.
      return name == null ? null : name.Replace("]", "]]");
    }

    internal partial class ReadQueryFunc : FSharpFunc<string, FSharpList<FSharpList<string>>>
    {
      public SqlCeCommand command;

      internal ReadQueryFunc(SqlCeCommand command)
      {
        this.command = command;
      }

      public override FSharpList<FSharpList<string>> Invoke(string commandText)
      {
        // Each call replaces the shared command's text, so calls must not overlap.
        command.CommandText = commandText;
        // The reader is closed before the shared command runs the next query.
        using (var reader = command.ExecuteReader())
          return ReadAllRows(reader, FSharpList<FSharpList<string>>.Empty);
      }
    }

    internal partial class ReadCommandBatch : FSharpFunc<SqlCeCommand, FSharpList<FSharpList<FSharpList<string>>>>
    {
      public FSharpList<string> commandTexts;

      internal ReadCommandBatch(FSharpList<string> commandTexts)
      {
        this.commandTexts = commandTexts;
      }

      public override FSharpList<FSharpList<FSharpList<string>>> Invoke(SqlCeCommand command)
      {
        // List.map invokes the read function once per text in list order, so the queries run in
        // sequence on the one command.
        return ListModule.Map(CreateReadFunc(command), commandTexts);
      }
    }

    internal class ExecuteTextCommand : FSharpFunc<string, Unit>
    {
      public SqlCeCommand command;

      internal ExecuteTextCommand(SqlCeCommand command)
      {
        this.command = command;
      }

      public override Unit Invoke(string commandText)
      {
        command.CommandText = commandText;
        command.ExecuteNonQuery();
        // Returning null is how F# unit is produced from C#.
        return null;
      }
    }

    internal class ExecuteWriteBatch : FSharpFunc<SqlCeCommand, Unit>
    {
      public FSharpList<string> commandTexts;

      internal ExecuteWriteBatch(FSharpList<string> commandTexts)
      {
        this.commandTexts = commandTexts;
      }

      public override Unit Invoke(SqlCeCommand command)
      {
        DbOperations.ExecuteDbWrites(commandTexts, command);

        return null;
      }
    }

    internal class UpdateValueCommand : FSharpFunc<SqlCeCommand, bool>
    {
      public string table;
      public string column;
      public string oldValue;
      public string newValue;
      public FSharpList<string> commandTexts;

      internal UpdateValueCommand(string table, string column, string oldValue, string newValue, FSharpList<string> commandTexts)
      {
        this.table = table;
        this.column = column;
        this.oldValue = oldValue;
        this.newValue = newValue;
        this.commandTexts = commandTexts;
      }

      public override bool Invoke(SqlCeCommand command)
      {
        // Table and column are bracket-quoted names, and both values go in as parameters rather
        // than as SQL text.
        command.CommandText =
          "UPDATE [" + QuoteName(table) + "] SET [" +
          QuoteName(column) + "] = @newValue" +
          " WHERE [" + QuoteName(column) + "] = @oldValue";
        // The shared command may still hold parameters from earlier use, so they are cleared
        // before the two used here are added.
        command.Parameters.Clear();
        // A null value is sent as an empty string, so a null oldValue matches only cells that hold
        // an empty string.
        command.Parameters.AddWithValue("@newValue", newValue ?? string.Empty);
        command.Parameters.AddWithValue("@oldValue", oldValue ?? string.Empty);
        var result = command.ExecuteNonQuery();
        // Clearing again means the extra write texts run with no leftover @newValue or @oldValue
        // parameters.
        command.Parameters.Clear();
        // Zero rows (value not found) and several rows (duplicate values) both return false and
        // skip the extra writes. This code does not undo an update that touched several rows.
        if (result == 1)
        {
          ExecuteDbWrites(commandTexts, command);
          return true;
        }
        return false;
      }
    }
  }
}
