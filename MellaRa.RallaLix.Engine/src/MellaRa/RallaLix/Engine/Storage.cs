/*
 * Maps F# record types onto tables named by type name plus a version suffix, with one column per
 * field, and sends all reads and writes through functions the caller passes in, keyed by a file
 * name. Creating a database also seeds the Token table with a row holding a fresh GUID, and each
 * stored write batch carries that table's current and new id. Reads return string rows, one list
 * per requested table, which RecordConverter turns back into records. Failures, including
 * conversion exceptions, come back as Result values rather than exceptions.
 */
using System;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MellaRa.PsiDbEngine;
using System.Linq;
using System.Reflection;
using MellaRa.PsiFsLibrary;

namespace MellaRa.RallaLix.Engine {
  internal static class Storage {
    /// <summary>
    /// For example, type Order with version "v2" gives "Orderv2". The other methods build this name
    /// inline, so any change here must be made there too.
    /// </summary>
    internal static string GetTable(string version, Type t) {
      return t.Name + version;
    }

    /// <summary>
    /// Columns follow record field order, the same order RecordConverter.RecordToStringList gives
    /// values in, so insert rows line up with columns.
    /// </summary>
    internal static Tuple<string, FSharpList<string>> GetTableScheme(string version, Type t) {
      FSharpList<PropertyInfo> fields = ArrayModule.ToList(FSharpType.GetRecordFields(t, new FSharpOption<BindingFlags>(BindingFlags.Public | BindingFlags.NonPublic)));
      FSharpList<string> columns = ListModule.Map(FuncConvert.FromFunc<PropertyInfo, string>((pi) => pi.Name), fields);
      return new Tuple<string, FSharpList<string>>(t.Name + version, columns);
    }

    internal static Result<Unit> InitDatabase(
      FSharpFunc<string, FSharpFunc<FSharpList<Tuple<string, FSharpList<string>>>, Result<Unit>>> manipulateFile,
      string version, string file, FSharpList<Type> types) {
      return manipulateFile.Invoke(file).Invoke(ListModule.Map(FuncConvert.FromFunc<Type, Tuple<string, FSharpList<string>>>((t) => Storage.GetTableScheme(version, t)), types));
    }

    internal static Result<Unit> CreateDatabase(
      FSharpFunc<string, FSharpFunc<FSharpList<Tuple<string, FSharpList<string>>>, Result<Unit>>> createFile,
      FSharpFunc<string, FSharpFunc<FSharpList<WriteCommand>, Result<Unit>>> writeUnchecked,
      string version, string file, FSharpList<Type> types) {
      // Tables are created first, and the Token row is inserted only if that succeeds.
      Result<Unit> r = createFile.Invoke(file).Invoke(ListModule.Map(FuncConvert.FromFunc<Type, Tuple<string, FSharpList<string>>>((t) => Storage.GetTableScheme(version, t)), types));
      if(r.IsSucceeded) {
        Type tokenType = typeof(Token);
        string tableName = tokenType.Name + version;
        Guid newId = System.Guid.NewGuid();
        string newTokenId = newId.ToString();

        // The row holds only the new GUID string.
        WriteCommand insertToken = WriteCommand.NewInsert(tableName, FSharpList<string>.Cons(newTokenId, FSharpList<string>.Empty));

        return writeUnchecked.Invoke(file).Invoke(FSharpList<WriteCommand>.Cons(insertToken, FSharpList<WriteCommand>.Empty));
      } else {
        Result<Unit>.Failed f = (Result<Unit>.Failed)r;
        return Result<Unit>.NewFailed(f.Item);
      }
    }

    internal static Result<FSharpList<r>> RetrieveObjects<r>(FSharpFunc<string, FSharpFunc<FSharpList<string>, Result<FSharpList<FSharpList<FSharpList<string>>>>>> retrieveValues, string version, string file) {
      Type type = typeof(r);
      string tableName = type.Name + version;
      // Only this type's table is asked for, so a good read should hold exactly one row list.
      Result<FSharpList<FSharpList<FSharpList<string>>>> readResult = retrieveValues.Invoke(file).Invoke(FSharpList<string>.Cons(tableName, FSharpList<string>.Empty));
      Result<FSharpList<r>> objectsResult;
      try {
        if (readResult.IsSucceeded) {
          Result<FSharpList<FSharpList<FSharpList<string>>>>.Succeeded s = (Result<FSharpList<FSharpList<FSharpList<string>>>>.Succeeded)readResult;
          // TailOrNull is null only for the empty list, so this checks that at least one row list
          // came back.
          if (s.Item.TailOrNull != null) {
            FSharpList<FSharpList<FSharpList<string>>> results = s.Item;
            // A null second tail means exactly one element, so two or more row lists count as a
            // failure.
            if (results.TailOrNull.TailOrNull == null) {
              FSharpList<FSharpList<string>> rowList = results.HeadOrDefault;
              objectsResult = Result<FSharpList<r>>.NewSucceeded(
                ListModule.Map(FuncConvert.FromFunc<FSharpList<string>, r>((strings) => (r)RecordConverter.RecordAsObjFromStringList(type, strings)), rowList));
            } else {
              objectsResult = Result<FSharpList<r>>.NewFailed("unable to convert result to business objects");
            }
          } else {
            objectsResult = Result<FSharpList<r>>.NewFailed("unable to convert result to business objects");
          }
        } else {
          string errorMessage = ((Result<FSharpList<FSharpList<FSharpList<string>>>>.Failed)readResult).Item;
          objectsResult = Result<FSharpList<r>>.NewFailed(errorMessage);
        }
      }
      catch (Exception) {
        objectsResult = Result<FSharpList<r>>.NewFailed("unable to convert result to business objects");
      }

      return objectsResult;
    }
      
    internal static Result<FSharpList<FSharpList<object>>> RetrieveObjectsMany(
      FSharpFunc<string, FSharpFunc<FSharpList<string>, Result<FSharpList<FSharpList<FSharpList<string>>>>>> retrieveValues, string version, string file, FSharpList<Type> types) {
      // call retrieve
      FSharpList<string> tableNames = ListModule.Map(FuncConvert.FromFunc<Type, string>((t) => t.Name + version), types);
      // The row lists must come back in the order of tableNames, because they are paired with
      // types by position below.
      Result<FSharpList<FSharpList<FSharpList<string>>>> readResult = retrieveValues.Invoke(file).Invoke(tableNames);

      Result<FSharpList<FSharpList<object>>> objectsResult;
      try {
        if (readResult.IsSucceeded) {
          Result<FSharpList<FSharpList<FSharpList<string>>>>.Succeeded s = (Result<FSharpList<FSharpList<FSharpList<string>>>>.Succeeded)readResult;
          FSharpList<FSharpList<FSharpList<string>>> rowLists = s.Item;

          FSharpFunc<Type, FSharpFunc<FSharpList<FSharpList<string>>, FSharpList<object>>> makeObjects =
          FuncConvert.FromFunc<Type, FSharpList<FSharpList<string>>, FSharpList<object>>(
              (t, rl) => ListModule.Map(FuncConvert.FromFunc<FSharpList<string>, object>(stringList => RecordConverter.RecordAsObjFromStringList(t, stringList)), rl));

          // Map2 throws when the number of row lists differs from the number of types, and the
          // catch turns that into a failure. For example, types [A; B] with row lists [[r1]; []]
          // give [[an A record]; []].
          objectsResult = Result<FSharpList<FSharpList<object>>>.NewSucceeded(ListModule.Map2(makeObjects, types, rowLists));
        } else {
          Result<FSharpList<FSharpList<FSharpList<string>>>>.Failed f = (Result<FSharpList<FSharpList<FSharpList<string>>>>.Failed)readResult;
          objectsResult = Result<FSharpList<FSharpList<object>>>.NewFailed(f.Item);
        }
      }
      catch (Exception) {
        objectsResult = Result<FSharpList<FSharpList<object>>>.NewFailed("unable to convert result to business objects");
      }
      return objectsResult;
    }
      
    internal static Result<bool> StoreObjects(
      FSharpFunc<string, FSharpFunc<Tuple<string, string, string, string>, FSharpFunc<FSharpList<WriteCommand>, Result<bool>>>> executeCommands,
      string version, string file, Token token, string newTokenId, FSharpList<WriteCommand> commandList) {
      string tableName = typeof(Token).Name + version;
      string tokenId = token.Id;
      // The tuple holds the token table name, its key column "Id", the given token's id and
      // newTokenId, all passed along with the commands.
      return executeCommands.Invoke(file).Invoke(new Tuple<string, string, string, string>(tableName, "Id", tokenId, newTokenId)).Invoke(commandList);
    }
    
    internal static WriteCommand GetDeleteCmd(string version, object bo) {
      // Rows are deleted by the string form of the record's Id field, and a record with no Id
      // field makes GetValue throw.
      return WriteCommand.NewDelete(bo.GetType().Name + version, "Id", RecordConverter.GetValue("Id", bo));
    }
    
    internal static WriteCommand GetInsertCmd(string version, object bo) {
      return WriteCommand.NewInsert(bo.GetType().Name + version, RecordConverter.RecordToStringList(bo));
    }

    /// <summary>
    /// Compares two records field by field through their string forms. It returns an update of only
    /// the changed columns, keyed by bo's Id, or None when nothing differs. For example, bo
    /// {Id="1"; Name="a"} and changes {Id="1"; Name="b"} give Update(table, "Id", "1", [("Name",
    /// "b")]).
    /// </summary>
    internal static FSharpOption<WriteCommand> GetUpdateCmd(string version, object bo, object changes) {
      if (bo.GetType() != changes.GetType()) throw new Exception("psg: inconsistent types");

      Tuple<string, FSharpList<string>> scheme = GetTableScheme(version, bo.GetType());
      string table = scheme.Item1;
      FSharpList<string> fieldNames = scheme.Item2;
      string id = RecordConverter.GetValue("Id", bo);

      var lines = ListModule.Zip3(fieldNames, RecordConverter.RecordToStringList(bo), RecordConverter.RecordToStringList(changes));
      var changedLines = ListModule.Choose(FuncConvert.FromFunc<Tuple<string, string, string>, FSharpOption<Tuple<string, string>>>((t) => {
        string name = t.Item1;
        string oldValue = t.Item2;
        string newValue = t.Item3;

        // To Choose, a null return is None, which drops the unchanged field.
        if (oldValue == newValue) return null;
        else return FSharpOption<Tuple<string, string>>.Some(new Tuple<string, string>(name, newValue));
      }), lines);

      // A non-null tail means at least one field changed. Otherwise null, which is None, is
      // returned.
      return (changedLines.TailOrNull != null) ?
        FSharpOption<WriteCommand>.Some(WriteCommand.NewUpdate(table, "Id", id, changedLines))
        : null;
    }
  }
}
