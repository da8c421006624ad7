/*
 * Defines a closed, three-case write command value and gives it structural equality, hashing and
 * ordering. The Insert case holds a string and a string list, the Update case three strings and a
 * list of string pairs, and the Delete case three strings. Callers build values only through the
 * NewInsert, NewUpdate and NewDelete factories, and test the case with IsInsert, IsUpdate,
 * IsDelete or Tag. Equality and comparison first compare case tags (Insert 0, Update 1, Delete 2),
 * and only when the tags match do they pass both values to the WriteCommandEquality helpers.
 * Nested debug view classes and __DebugDisplay control what a debugger shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using WriteCommandComparers;

namespace MellaRa.PsiDbEngine
{
  /// <summary>
  /// The CompilationMapping attributes mark this class as an F# union type, so F# code can
  /// pattern-match on it. Serializable lets all three cases go through binary serialization.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class WriteCommand : IEquatable<WriteCommand>,
                                       IStructuralEquatable,
                                       IComparable<WriteCommand>,
                                       IComparable, IStructuralComparable
  {
    /// <summary>
    /// The internal constructor stops other assemblies from deriving new cases, which keeps the set
    /// of cases closed for Tag and the comparison code.
    /// </summary>
    [DebuggerNonUserCode]
    internal WriteCommand() { }

    /// <summary>
    /// Case index 0; this is the only public way to create an Insert.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static WriteCommand NewInsert(string item1, FSharpList<string> item2)
    {
      return new WriteCommand.Insert(item1, item2);
    }

    /// <summary>
    /// The Insert case; its data is reached through Item1 and Item2.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(WriteCommand.InsertDebugView))]
    public class Insert : WriteCommand
    {
      /// <summary>
      /// Raw fields are hidden from the debugger, so it shows the public properties or
      /// InsertDebugView instead.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<string> item2;

      /// <summary>
      /// Stores the arguments as given with no validation, so null strings or a null list are
      /// accepted.
      /// </summary>
      [DebuggerNonUserCode]
      internal Insert(string item1, FSharpList<string> item2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }

      /// <summary>
      /// The Field mapping arguments are the case index (0) and this field's position within the
      /// case (0).
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public string Item1 => item1;

      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [DebuggerNonUserCode]
      public FSharpList<string> Item2 => item2;
    }

    /// <summary>
    /// A type test on the runtime class, equivalent to Tag == 0 for the three nested cases.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInsert => this is WriteCommand.Insert;

    /// <summary>
    /// Case index 1; Item4 holds a list of string pairs.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static WriteCommand NewUpdate(
      string item1,
      string item2,
      string item3,
      FSharpList<Tuple<string, string>> item4)
    {
      return new WriteCommand.Update(item1, item2, item3, item4);
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(WriteCommand.UpdateDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Update : WriteCommand
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item3;

      /// <summary>
      /// The list of string pairs passed to NewUpdate as item4.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<Tuple<string, string>> item4;

      [DebuggerNonUserCode]
      internal Update(
        string item1,
        string item2,
        string item3,
        FSharpList<Tuple<string, string>> item4)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string Item1 => this.item1;

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      public string Item2 => this.item2;

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
      public string Item3 => this.item3;

      [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
      [DebuggerNonUserCode]
      public FSharpList<Tuple<string, string>> Item4 => this.item4;
    }

    /// <summary>
    /// True only for the Update case.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsUpdate => this is WriteCommand.Update;

    /// <summary>
    /// Case index 2; Delete carries three strings and no list.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static WriteCommand NewDelete(string item1, string item2, string item3)
    {
      return new WriteCommand.Delete(item1, item2, item3);
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(WriteCommand.DeleteDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Delete : WriteCommand
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item3;

      [DebuggerNonUserCode]
      internal Delete(string item1, string item2, string item3)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      public string Item1 => this.item1;

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      public string Item2 => this.item2;

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
      public string Item3 => this.item3;
    }

    /// <summary>
    /// True only for the Delete case.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsDelete => this is WriteCommand.Delete;

    /// <summary>
    /// Hidden from the debugger because the case already shows in the display string.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      // Delete is tested first, then Update, and anything else reports 0; for example,
      // NewUpdate(...).Tag is 1.
      [DebuggerNonUserCode] get { return this is WriteCommand.Delete ? 2 : (this is WriteCommand.Update ? 1 : 0); }
    }

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      // Formats the whole value with F# %A structured printing, applied to this instance through
      // the curried printer.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WriteCommand, string>>(new PrintfFormat<FSharpFunc<WriteCommand, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Orders values by case tag first, so every Insert sorts before every Update and every Update
    /// before every Delete.
    /// </summary>
    public int CompareTo(WriteCommand obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int thisTag = this is WriteCommand.Delete ? 2 : (this is WriteCommand.Update ? 1 : 0);
          int objTag = obj is WriteCommand.Delete ? 2 : (obj is WriteCommand.Update ? 1 : 0);
          // When the tags differ, the result is their difference; for example, Delete against
          // Insert gives 2 - 0 = 2. When the tags are equal, the result comes from the
          // WriteCommandEquality helper.
          return thisTag != objTag ? thisTag - objTag : WriteCommandEquality.CompareGeneric(this, obj, null);
        }
        // A non-null value compares greater than null.
        return 1;
      }
      return obj == null ? 0 : -1;
    }

    /// <summary>
    /// A null argument casts to null and yields 1. An argument that is not a WriteCommand throws
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((WriteCommand) obj);
    }

    /// <summary>
    /// Same tag-first ordering as CompareTo(WriteCommand), but same-case values are compared using
    /// the supplied IComparer. A non-WriteCommand argument throws on the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      WriteCommand x = (WriteCommand) obj;
      if (this != null)
      {
        if (x != null)
        {
          int thisTag = this is WriteCommand.Delete ? 2 : (this is WriteCommand.Update ? 1 : 0);
          int objTag = x is WriteCommand.Delete ? 2 : (x is WriteCommand.Update ? 1 : 0);
          // The comparer is passed to the helper only when the tags match.
          return thisTag != objTag ? thisTag - objTag : WriteCommandEquality.CompareWithComparer(comp, this, x, null);
        }
        return 1;
      }
      return x == null ? 0 : -1;
    }

    /// <summary>
    /// Hashing is delegated to the WriteCommandEquality helper with the given comparer.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      return this != null ? WriteCommandEquality.HashWithComparer(comp, this, null) : 0;
    }

    public sealed override int GetHashCode()
    {
      // Sealed so that no case can override hashing; it uses F#'s generic equality comparer.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Structural equality that uses the supplied comparer for the fields of same-case values.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      WriteCommand x = obj as WriteCommand;
      if (x != null)
      {
        int thisTag = this is WriteCommand.Delete ? 2 : (this is WriteCommand.Update ? 1 : 0);
        int objTag = x is WriteCommand.Delete ? 2 : (x is WriteCommand.Update ? 1 : 0);

        // The short-circuit skips the helper call when the cases differ.
        return thisTag == objTag && WriteCommandEquality.EqualsWithComparer(this, x, comp, null);
      }
      // Returns false when obj is null or not a WriteCommand.
      return false;
    }

    public bool Equals(WriteCommand obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int thisTag = this is WriteCommand.Delete ? 2 : (this is WriteCommand.Update ? 1 : 0);
          int objTag = obj is WriteCommand.Delete ? 2 : (obj is WriteCommand.Update ? 1 : 0);
          // Two values are equal only if they share a tag and the helper reports their contents
          // equal.
          return thisTag == objTag && WriteCommandEquality.EqualsGeneric(this, obj, null);
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Sealed and routed through Equals(WriteCommand), so null or a foreign type returns false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      WriteCommand other = obj as WriteCommand;
      return other != null && this.Equals(other);
    }

    /// <summary>
    /// Debugger proxy for Insert that exposes the stored fields under their Item names.
    /// </summary>
    internal class InsertDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WriteCommand.Insert _obj;

      [DebuggerNonUserCode]
      public InsertDebugView(WriteCommand.Insert obj) => this._obj = obj;

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public string Item1 => this._obj.item1;

      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [DebuggerNonUserCode]
      public FSharpList<string> Item2 => this._obj.item2;
    }

    /// <summary>
    /// Debugger proxy for Update that exposes all four stored fields.
    /// </summary>
    internal class UpdateDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WriteCommand.Update _obj;

      [DebuggerNonUserCode]
      public UpdateDebugView(WriteCommand.Update obj) => this._obj = obj;

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string Item1 => this._obj.item1;

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      public string Item2 => this._obj.item2;

      [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
      [DebuggerNonUserCode]
      public string Item3 => this._obj.item3;

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
      public FSharpList<Tuple<string, string>> Item4 => this._obj.item4;
    }

    /// <summary>
    /// Debugger proxy for Delete that exposes its three stored fields.
    /// </summary>
    internal class DeleteDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WriteCommand.Delete _obj;

      [DebuggerNonUserCode]
      public DeleteDebugView(WriteCommand.Delete obj) => this._obj = obj;

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public string Item1 => this._obj.item1;

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      public string Item2 => this._obj.item2;

      [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
      [DebuggerNonUserCode]
      public string Item3 => this._obj.item3;
    }
  }
}
