using System;
using System.Collections;
using System.Collections.Generic;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace MellaRa.RallaLix.Engine
{
  #region Agile data structures

  /// <summary>
  /// A record with a single id string. Equality, ordering and hashing all depend only on that id,
  /// so two tokens with the same id are interchangeable as dictionary keys and set members.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class Token : global::System.IEquatable<Token>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Token>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// The field is internal and not readonly, so code in the same assembly can reassign it. Doing
    /// that after the token sits in a hash set or sorted collection changes its hash and its order.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string id;
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string Id
    {
      get
      {
        return this.id;
      }
    }

    /// <summary>
    /// Stores the id exactly as given, with no validation. A null id is accepted: it hashes to
    /// -1640531527, and String.CompareOrdinal orders it before any non-null id.
    /// </summary>
    public Token(string id)
    {
      this.id = id;
    }

    /// <summary>
    /// A null argument returns 1, so null tokens sort before all others. Otherwise the order is
    /// ordinal by UTF-16 code unit and ignores culture: "B" sorts before "a" because 66 is less
    /// than 97.
    /// </summary>
    public int CompareTo(Token obj)
    {
      if (object.ReferenceEquals(this, null))
      {
        if (object.ReferenceEquals(obj, null))
          return 0;
        else
          return -1;
      }
      else
      {
        if (object.ReferenceEquals(obj, null))
          return 1;
        else
        {
          return global::System.String.CompareOrdinal(this.id, obj.id);
        }
      }
    }
    
    /// <summary>
    /// The cast throws InvalidCastException for any non-Token argument. A null argument casts
    /// cleanly and reaches the typed overload, which returns 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((Token)obj);
    }
    
    /// <summary>
    /// Orders the same way as CompareTo(Token): a null argument gives 1, and otherwise the ids are
    /// compared ordinally.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      Token obj1 = (Token)obj;
      if (object.ReferenceEquals(this, null))
      {
        if ((Token)obj == null)
          return 0;
        else
          return -1;
      }
      else
      {
        if ((Token)obj == null)
          return 1;
        else
          return global::System.String.CompareOrdinal(this.id, obj1.id);
      }
    }

    /// <summary>
    /// num starts at 0, so both shift terms add nothing and the result is -1640531527 plus the id's
    /// string hash. A null id yields exactly -1640531527. The addition wraps around on overflow
    /// because C# arithmetic is unchecked by default.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if (object.ReferenceEquals(this, null))
        return 0;
      else
      {
        int num = 0;
        num = -1640531527 + ((this.id == null ? 0 : this.id.GetHashCode()) + ((num << 6) + (num >> 2)));
        return num;
      }
    }
    
    /// <summary>
    /// Routing through the structural overload keeps this hash identical to the one F# collections
    /// compute, and it matches the id-only equality below.
    /// </summary>
    public override int GetHashCode()
    {
      return ((global::System.Collections.IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Any object that is not a Token, including null, is unequal. Otherwise the ids are compared
    /// ordinally, case-sensitively, and two null ids count as equal.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      if (!object.ReferenceEquals(this, null))
      {
        Token tmp = obj as Token;
        if (tmp != null)
          return global::System.String.Equals(this.id, tmp.id);
        else
          return false;
      }
      else
        return object.ReferenceEquals(obj, null);
    }

    /// <summary>
    /// A null argument is unequal to a non-null receiver.
    /// </summary>
    public bool Equals(Token obj)
    {
      if (!object.ReferenceEquals(this, null))
      {
        if (!object.ReferenceEquals(obj, null))
          return global::System.String.Equals(this.id, obj.id);
        else
          return false;
      }
      else
        return object.ReferenceEquals(obj, null);
    }
    
    /// <summary>
    /// The as-cast turns both null and foreign types into false before the typed comparison runs.
    /// </summary>
    public override bool Equals(object obj)
    {
      Token tmp = obj as Token;
      if (tmp != null)
        return ((IEquatable<Token>)this).Equals(tmp);
      else
        return false;
    }
  }

  /// <summary>
  /// A union with three cases, told apart only by _tag. The DebuggerDisplay attribute shows each
  /// instance through __DebugDisplay rather than the type name.
  /// </summary>
  [global::System.Serializable]
  [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  public class State : global::System.IEquatable<State>, global::System.Collections.IStructuralEquatable, global::System.IComparable<State>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Set once by the constructor. Tag, the Is* properties, ordering, hashing and equality all
    /// read it.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    public static class Tags
    {
      public const int ToDo = 0;
      public const int InProgress = 1;
      public const int Done = 2;
    }
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly State _unique_ToDo = new State(Tags.ToDo);

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static State ToDo
    {
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      get
      {
        return State._unique_ToDo;
      }
    }
    
    /// <summary>
    /// Tests the tag, not the reference, so it is true for any State built with tag 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsToDo
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == Tags.ToDo;
      }
    }
    /// <summary>
    /// A static instance for the InProgress case, returned by the InProgress property.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly State _unique_InProgress = new State(Tags.InProgress);
    
    /// <summary>
    /// Returns the shared InProgress instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static State InProgress
    {
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      get
      {
        return State._unique_InProgress;
      }
    }
    
    /// <summary>
    /// True whenever the tag is 1.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsInProgress
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == Tags.InProgress;
      }
    }
    /// <summary>
    /// A static instance for the Done case, returned by the Done property.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly State _unique_Done = new State(Tags.Done);
    
    /// <summary>
    /// Returns the shared Done instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static State Done
    {
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
      get
      {
        return State._unique_Done;
      }
    }
    
    /// <summary>
    /// True whenever the tag is 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsDone
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == Tags.Done;
      }
    }

    /// <summary>
    /// Exposes the raw tag so callers can switch on the Tags constants instead of chaining the Is*
    /// checks.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this._tag;
      }
    }

    /// <summary>
    /// Formats the value with F#'s structured "%+0.8A" printf pattern. Only the DebuggerDisplay
    /// attribute calls it.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State, string>>(new PrintfFormat<FSharpFunc<State, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Because the constructor is internal, code outside this assembly can obtain State values only
    /// through the three static properties. Inside the assembly, passing any other integer creates
    /// a state that matches none of the Is* properties.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal State(int _tag)
    {
      this._tag = _tag;
    }

    public int CompareTo(State obj)
    {
      if (object.ReferenceEquals(this, null))
      {
        if (object.ReferenceEquals(obj, null))
          return 0;
        else
          return -1;
      }
      else
      {
        if (object.ReferenceEquals(obj, null))
          return 1;
        else
        {
          int num1 = this._tag;
          int num2 = obj._tag;
          if (num1 == num2)
            return 0;
          else
            return num1 - num2;
        }
      }
    }
    
    /// <summary>
    /// A non-State argument throws InvalidCastException on the cast.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((State)obj);
    }
    
    /// <summary>
    /// Orders the same way as the typed overload: null handling first, then the tag difference.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      State obj1 = (State)obj;
      if (object.ReferenceEquals(this, null))
      {
        if ((State)obj == null)
          return 0;
        else
          return -1;
      }
      else
      {
        if ((State)obj == null)
          return 1;
        else
        {
          int num1 = this._tag;
          int num2 = obj1._tag;
          if (num1 == num2)
            return 0;
          else
            return num1 - num2;
        }
      }
    }

    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if (!object.ReferenceEquals(this, null))
      {
        int num;
        switch (this._tag)
        {
          case 0:
            num = 0;
            break;
          case 1:
            num = 1;
            break;
          case 2:
            num = 2;
            break;
          default:
            num = 0;
            break;
        }
        return num;
      }
      else
        return 0;
    }

    /// <summary>
    /// Sealed, so a subclass inside the assembly cannot break the agreement between this hash and
    /// the tag-based equality.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return ((global::System.Collections.IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Two States are equal exactly when their tags match, so a separately constructed State with
    /// tag 2 equals State.Done.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      if (!object.ReferenceEquals(this, null))
      {
        State tmp = obj as State;
        if (tmp != null)
        {
          int num1 = this._tag;
          int num2 = tmp._tag;
          return num1 == num2;
        }
        else
          return false;
      }
      else
        return object.ReferenceEquals(obj, null);
    }
    
    /// <summary>
    /// A null argument is unequal. Otherwise only the tags are compared.
    /// </summary>
    public bool Equals(State obj)
    {
      if (!object.ReferenceEquals(this, null))
      {
        if (!object.ReferenceEquals(obj, null))
        {
          int num1 = this._tag;
          int num2 = obj._tag;
          return num1 == num2;
        }
        else
          return false;
      }
      else
        return object.ReferenceEquals(obj, null);
    }
    
    /// <summary>
    /// Sealed, like GetHashCode. Non-State objects and null give false before the tag comparison
    /// runs.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      State tmp = obj as State;
      if (tmp != null)
        return ((IEquatable<State>) this).Equals(tmp);
      else
        return false;
    }
  }

  /// <summary>
  /// A record with nine fields. Its ordering and hashing, and all equality except an id pre-check,
  /// go through Comparers.ComparisonHelpers, with this record and the other one as arguments.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class Task : global::System.IEquatable<Task>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Task>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// All nine backing fields are internal and writable within the assembly. The public properties
    /// below only read them, and any change to them affects hashing and equality for instances
    /// already stored in collections.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string id;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string name;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string description;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int position;
    /// <summary>
    /// F# option: None means no owner, Some carries the owner string.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpOption<string> owner;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal State state;
    /// <summary>
    /// Optional hours: None and Some 0 are distinct values.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpOption<int> hours;
    /// <summary>
    /// Optional DateTime, None until a value is supplied.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpOption<System.DateTime> completed;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string story;
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string Id
    {
      get
      {
        return this.id;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string Name
    {
      get
      {
        return this.name;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public string Description
    {
      get
      {
        return this.description;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int Position
    {
      get
      {
        return this.position;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public FSharpOption<string> Owner
    {
      get
      {
        return this.owner;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public State State
    {
      get
      {
        return this.state;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
    public FSharpOption<int> Hours
    {
      get
      {
        return this.hours;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
    public FSharpOption<System.DateTime> Completed
    {
      get
      {
        return this.completed;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
    public string Story
    {
      get
      {
        return this.story;
      }
    }
    
    /// <summary>
    /// Stores every argument unchanged. Nothing is validated, so null strings, a null state and any
    /// position value are all accepted.
    /// </summary>
    public Task(string id, string name, string description, int position, FSharpOption<string> owner, State state, FSharpOption<int> hours, FSharpOption<System.DateTime> completed, string story)
    {
      this.id = id;
      this.name = name;
      this.description = description;
      this.position = position;
      this.owner = owner;
      this.state = state;
      this.hours = hours;
      this.completed = completed;
      this.story = story;
    }

    /// <summary>
    /// A null argument returns 1. Every non-null pair is ordered entirely by
    /// ComparisonHelpers.CompareTasks.
    /// </summary>
    public int CompareTo(Task obj)
    {
      if (object.ReferenceEquals(this, null))
      {
        if (object.ReferenceEquals(obj, null))
          return 0;
        else
          return -1;
      }
      else
      {
        if (object.ReferenceEquals(obj, null))
          return 1;
        else
          return global::Comparers.ComparisonHelpers.CompareTasks(this, obj, null);
      }
    }
    
    /// <summary>
    /// A non-Task argument throws InvalidCastException on the cast.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((Task)obj);
    }
    
    /// <summary>
    /// Same null rules as the typed overload, but the caller's comparer is forwarded to
    /// CompareTasksWith, so F# structural comparison can reach nested values.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      Task obj1 = (Task)obj;
      if (object.ReferenceEquals(this, null))
      {
        if ((Task)obj == null)
          return 0;
        else
          return -1;
      }
      else
      {
        if ((Task)obj == null)
          return 1;
        else
          return global::Comparers.ComparisonHelpers.CompareTasksWith(comp, this, obj1, null);
      }
    }

    /// <summary>
    /// A null receiver hashes to 0. Otherwise ComparisonHelpers.HashTask computes the hash with the
    /// given comparer.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if (object.ReferenceEquals(this, null))
        return 0;
      else
        return global::Comparers.ComparisonHelpers.HashTask(comp, this, null);
    }

    /// <summary>
    /// Uses F#'s GenericEqualityComparer so this hash matches the structural one.
    /// </summary>
    public override int GetHashCode()
    {
      return ((global::System.Collections.IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Ids are compared ordinally first: tasks with different ids, or a non-Task argument, return
    /// false without calling TaskEqualsWith.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      if (!object.ReferenceEquals(this, null))
      {
        Task tmp = obj as Task;
        if (tmp != null && global::System.String.Equals(this.id, tmp.id))
          return global::Comparers.ComparisonHelpers.TaskEqualsWith(this, tmp, comp, null);
        else
          return false;
      }
      else
        return object.ReferenceEquals(obj, null);
    }
    
    /// <summary>
    /// The argument is passed to ComparisonHelpers.TaskEquals as is, null included, and that helper
    /// alone decides the result.
    /// </summary>
    public bool Equals(Task obj)
    {
      if (!object.ReferenceEquals(this, null))
        return global::Comparers.ComparisonHelpers.TaskEquals(this, obj, null);
      else
        return object.ReferenceEquals(obj, null);
    }

    /// <summary>
    /// Null and non-Task arguments give false before the typed Equals runs.
    /// </summary>
    public override bool Equals(object obj)
    {
      Task tmp = obj as Task;
      if (tmp != null)
        return ((System.IEquatable<Task>) this).Equals(tmp);
      else
        return false;
    }
  }

  /// <summary>
  /// A record with eight fields. Ordering compares id, name and description inline and leaves ties
  /// to helpers. Typed equality is inline over all fields, while the structural equality and hash
  /// are delegated.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class Story : global::System.IEquatable<Story>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Story>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string id;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string name;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string description;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int position;
    /// <summary>
    /// Optional points: None is distinct from Some 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpOption<int> points;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int priority;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string epic;
    /// <summary>
    /// Optional sprint name, None when unassigned.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpOption<string> sprint;
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string Id
    {
      get
      {
        return this.id;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string Name
    {
      get
      {
        return this.name;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public string Description
    {
      get
      {
        return this.description;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int Position
    {
      get
      {
        return this.position;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public FSharpOption<int> Points
    {
      get
      {
        return this.points;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public int Priority
    {
      get
      {
        return this.priority;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
    public string Epic
    {
      get
      {
        return this.epic;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
    public FSharpOption<string> Sprint
    {
      get
      {
        return this.sprint;
      }
    }
    
    /// <summary>
    /// Stores every argument unchanged, with no checks on nulls or numeric ranges.
    /// </summary>
    public Story(string id, string name, string description, int position, FSharpOption<int> points, int priority, string epic, FSharpOption<string> sprint)
    {
      this.id = id;
      this.name = name;
      this.description = description;
      this.position = position;
      this.points = points;
      this.priority = priority;
      this.epic = epic;
      this.sprint = sprint;
    }

    /// <summary>
    /// A null argument returns 1. Otherwise the first non-zero ordinal comparison decides: ids "S1"
    /// and "S2" give a negative result at the first step. Only when id, name and description all
    /// match does CompareStories decide.
    /// </summary>
    public int CompareTo(Story obj)
    {
      if (object.ReferenceEquals(this, null))
      {
        if (object.ReferenceEquals(obj, null))
          return 0;
        else
          return -1;
      }
      else
      {
        if (object.ReferenceEquals(obj, null))
          return 1;
        else
        {
          int num1 = global::System.String.CompareOrdinal(this.id, obj.id);
          if (num1 != 0)
            return num1;
          int num2 = global::System.String.CompareOrdinal(this.name, obj.name);
          if (num2 != 0)
            return num2;
          int num3 = global::System.String.CompareOrdinal(this.description, obj.description);
          if (num3 != 0)
            return num3;
          return global::Comparers.ComparisonHelpers.CompareStories(this, obj, null);
        }
      }
    }
    
    /// <summary>
    /// A non-Story argument throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((Story)obj);
    }
    
    /// <summary>
    /// The branches are nested in reverse order but give the same results as the typed overload.
    /// The final tie-break goes to CompareStoriesWith, with the caller's comparer forwarded.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      Story obj1 = (Story)obj;
      if (!object.ReferenceEquals(this, null))
      {
        if ((Story)obj != null)
        {
          int num1 = global::System.String.CompareOrdinal(this.id, obj1.id);
          if (num1 != 0)
            return num1;
          int num2 = global::System.String.CompareOrdinal(this.name, obj1.name);
          if (num2 != 0)
            return num2;
          int num3 = global::System.String.CompareOrdinal(this.description, obj1.description);
          if (num3 != 0)
            return num3;
          return global::Comparers.ComparisonHelpers.CompareStoriesWith(comp, this, obj1, null);
        }
        else
          return 1;
      }
      else
      {
        if ((Story)obj != null)
          return -1;
        else
          return 0;
      }
    }

    /// <summary>
    /// A null receiver hashes to 0. Otherwise ComparisonHelpers.HashStory computes the hash with
    /// the given comparer.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if (!object.ReferenceEquals(this, null))
        return global::Comparers.ComparisonHelpers.HashStory(comp, this, null);
      else
        return 0;
    }

    /// <summary>
    /// Uses F#'s GenericEqualityComparer so the parameterless and structural hashes agree.
    /// </summary>
    public override int GetHashCode()
    {
      return ((global::System.Collections.IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// The argument is passed uncast, so StoryEquals does its own type test as well as the field
    /// comparison.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      if (!object.ReferenceEquals(this, null))
        return global::Comparers.ComparisonHelpers.StoryEquals(this, obj, comp, null);
      else
        return object.ReferenceEquals(obj, null);
    }
    
    /// <summary>
    /// True only when all eight fields match. Strings are compared ordinally, the ints with ==, and
    /// the two options with F# generic equality, so two None values match and two Some values match
    /// when their contents are equal.
    /// </summary>
    public bool Equals(Story obj)
    {
      if (!object.ReferenceEquals(this, null))
      {
        if (!object.ReferenceEquals(obj, null) && global::System.String.Equals(this.id, obj.id) && (global::System.String.Equals(this.name, obj.name) && global::System.String.Equals(this.description, obj.description)) && (this.position == obj.position && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.points, obj.points)) && (this.priority == obj.priority && global::System.String.Equals(this.epic, obj.epic)))
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.sprint, obj.sprint);
        else
          return false;
      }
      else
        return object.ReferenceEquals(obj, null);
    }
    
    /// <summary>
    /// Null and non-Story arguments give false before the field-by-field check.
    /// </summary>
    public override bool Equals(object obj)
    {
      Story tmp = obj as Story;
      if (tmp != null)
        return ((IEquatable<Story>) this).Equals(tmp);
      else
        return false;
    }
  }

  /// <summary>
  /// A record with five fields. Equality and hashing are computed inline from all five, while
  /// ordering goes through Comparers.ComparisonHelpers.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class Epic : global::System.IEquatable<Epic>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Epic>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string id;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string name;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string description;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int position;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string theme;
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string Id
    {
      get
      {
        return this.id;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string Name
    {
      get
      {
        return this.name;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public string Description
    {
      get
      {
        return this.description;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int Position
    {
      get
      {
        return this.position;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public string Theme
    {
      get
      {
        return this.theme;
      }
    }

    /// <summary>
    /// Stores every argument unchanged; null strings are accepted and hash as 0.
    /// </summary>
    public Epic(string id, string name, string description, int position, string theme)
    {
      this.id = id;
      this.name = name;
      this.description = description;
      this.position = position;
      this.theme = theme;
    }

    /// <summary>
    /// A null argument returns 1. Otherwise the order comes entirely from
    /// ComparisonHelpers.CompareEpics.
    /// </summary>
    public int CompareTo(Epic obj)
    {
      if (object.ReferenceEquals(this, null))
      {
        if (object.ReferenceEquals(obj, null))
          return 0;
        else
          return -1;
      }
      else
      {
        if (object.ReferenceEquals(obj, null))
          return 1;
        else
          return global::Comparers.ComparisonHelpers.CompareEpics(this, obj, null);
      }
    }
    
    /// <summary>
    /// A non-Epic argument throws InvalidCastException on the cast.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((Epic)obj);
    }
    
    /// <summary>
    /// Same null rules as the typed overload. A non-null argument is ordered by
    /// ComparisonHelpers.CompareEpicsWith.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      Epic obj1 = (Epic)obj;
      if (object.ReferenceEquals(this, null))
      {
        if ((Epic)obj == null)
          return 0;
        else
          return -1;
      }
      else
      {
        if ((Epic)obj == null)
          return 1;
        else
          return global::Comparers.ComparisonHelpers.CompareEpicsWith(this, obj1, null);
      }
    }

    /// <summary>
    /// Folds the fields in reverse order: theme, position, description, name, id. Each step
    /// computes num = -1640531527 + field + (num &lt;&lt; 6) + (num &gt;&gt; 2), where &gt;&gt;
    /// keeps the sign and overflow wraps. With a null theme the first step leaves num at
    /// -1640531527, which the next step shifts and adds to the position. Because id is mixed in
    /// last, it perturbs the result least by shifting.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if (object.ReferenceEquals(this, null))
        return 0;
      else
      {
        int num = 0;
        num = -1640531527 + ((this.theme == null ? 0 : this.theme.GetHashCode()) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.position + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((this.description == null ? 0 : this.description.GetHashCode()) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((this.name == null ? 0 : this.name.GetHashCode()) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((this.id == null ? 0 : this.id.GetHashCode()) + ((num << 6) + (num >> 2)));
        return num;
      }
    }

    /// <summary>
    /// Uses F#'s GenericEqualityComparer so this matches the structural hash.
    /// </summary>
    public override int GetHashCode()
    {
      return ((global::System.Collections.IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Equal only when all five fields match: the four strings by ordinal String.Equals and the
    /// position by ==. Since the hash uses the same five fields, equal epics always hash alike.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      if (!object.ReferenceEquals(this, null))
      {
        Epic tmp = obj as Epic;
        if (tmp != null && global::System.String.Equals(this.id, tmp.id) && (global::System.String.Equals(this.name, tmp.name) && global::System.String.Equals(this.description, tmp.description)) && (this.position == tmp.position && global::System.String.Equals(this.theme, tmp.theme)))
          return true;
        else
          return false;
      }
      else
        return object.ReferenceEquals(obj, null);
    }
    
    /// <summary>
    /// Same five-field test as the structural overload. A null argument is unequal.
    /// </summary>
    public bool Equals(Epic obj)
    {
      if (!object.ReferenceEquals(this, null))
      {
        if (!object.ReferenceEquals(obj, null) && global::System.String.Equals(this.id, obj.id) && (global::System.String.Equals(this.name, obj.name) && global::System.String.Equals(this.description, obj.description)) && (this.position == obj.position && global::System.String.Equals(this.theme, obj.theme)))
          return true;
        else
          return false;
      }
      else
        return object.ReferenceEquals(obj, null);
    }
    
    /// <summary>
    /// Null and non-Epic arguments give false before the typed comparison runs.
    /// </summary>
    public override bool Equals(object obj)
    {
      Epic tmp = obj as Epic;
      if (tmp != null)
        return ((IEquatable<Epic>) this).Equals(tmp);
      else
        return false;
    }
  }
  #endregion
}
