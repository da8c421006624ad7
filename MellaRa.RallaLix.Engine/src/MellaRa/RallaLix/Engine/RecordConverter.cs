/*
 * Turns F# records into lists of strings, one per field, and builds records back from such lists,
 * with fields public and non-public taken in declaration order. Every value passes through
 * TypeHelper, so the strings of one record type can rebuild another type whose fields line up by
 * position.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using System.Reflection;

namespace MellaRa.RallaLix.Engine {
  public static partial class RecordConverter
  {
    /// <summary>
    /// The field order here fixes the order of every string list made or read below, so reordering
    /// a record's fields changes its rows.
    /// </summary>
    internal static FSharpList<PropertyInfo> GetPropInfos(System.Type t) {
      return ArrayModule.ToList(FSharpType.GetRecordFields(t, new FSharpOption<BindingFlags>(BindingFlags.Public | BindingFlags.NonPublic)));
    }

    internal static object RecordAsObjFromStringList(System.Type t, FSharpList<string> strings) {
      // Values pair with the fields by position; Map2 throws when the counts differ.
      FSharpList<object> values = ListModule.Map2(FuncConvert.FromFunc<PropertyInfo, string, object>((pi, s) => TypeHelper.StringToValue(s, pi.PropertyType)), GetPropInfos(t), strings);
      return FSharpValue.MakeRecord(t, ArrayModule.OfList(values), new FSharpOption<BindingFlags>(BindingFlags.Public | BindingFlags.NonPublic));
    }

    internal static string GetValue(string fieldName, object r) {
      // List.find throws KeyNotFoundException when no field is named fieldName.
      PropertyInfo pi = ListModule.Find(FuncConvert.FromFunc<PropertyInfo, bool>(pinfo => pinfo.Name == fieldName), GetPropInfos(r.GetType()));
      return TypeHelper.ValueToString(pi.GetValue(r, null));
    }
    
    internal static FSharpList<string> RecordToStringList(object r) {
      return ListModule.Map(
        FuncConvert.FromFunc<object, string>((o) => TypeHelper.ValueToString(o)),
        ListModule.Map(FuncConvert.FromFunc<PropertyInfo, object>(pInfo => pInfo.GetValue(r, null)), GetPropInfos(r.GetType()))
      );
    }

    internal static r RecordFromStringList<r>(FSharpList<string> strings) {
      return (r)RecordAsObjFromStringList(typeof(r), strings);
    }

    /// <summary>
    /// Fields map by position, not name: {A; B} converts to any two-field record whose field types
    /// parse the strings of A and B.
    /// </summary>
    public static r1 RecordToRecord<r1>(object r2) {
      FSharpList<string> strings = RecordToStringList(r2);
      return (r1)RecordAsObjFromStringList(typeof(r1), strings);
    }
  }
}
