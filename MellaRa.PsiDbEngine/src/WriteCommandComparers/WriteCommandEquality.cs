/*
 * Implements structural comparison, equality and hashing for the three cases of WriteCommand:
 * Update, Delete and Insert. Each method tests the case of its first argument, casts both
 * arguments to that case and checks fields in order. Strings are compared ordinally, and list
 * fields go through F#'s structural list comparison or equality. The second argument must be of
 * the same case, since the cast to the first argument's case would otherwise throw. Hashes start
 * from a seed for each case and fold the fields in from last to first.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MellaRa.PsiDbEngine;

namespace WriteCommandComparers
{
  internal static class WriteCommandEquality
  {
    /// <summary>
    /// Null strings hash to 0, so a null field doesn't throw.
    /// </summary>
    static int HashString(string value)
    {
      return value != null ? value.GetHashCode() : 0;
    }

    /// <summary>
    /// Fields are compared left to right and the first non-zero result wins. CompareOrdinal
    /// compares by character code and orders null before any string. For example,
    /// Delete("a","x","z") against Delete("a","y","b") returns a negative value at the second field
    /// and never reaches the third.
    /// </summary>
    internal static int CompareGeneric(WriteCommand @this, WriteCommand obj, Unit unitVar)
    {
      int val;
      if (@this is WriteCommand.Update)
      {
        var update = (WriteCommand.Update) @this;
        var other = (WriteCommand.Update) obj;
        if ((val = String.CompareOrdinal(update.item1, other.item1)) != 0) return val;
        if ((val = String.CompareOrdinal(update.item2, other.item2)) != 0) return val;
        if ((val = String.CompareOrdinal(update.item3, other.item3)) != 0) return val;
        // The lists of string pairs are compared element by element with the generic comparer.
        return update.item4.CompareTo(other.item4, LanguagePrimitives.GenericComparer);
      }
      if (@this is WriteCommand.Delete)
      {
        var delete = (WriteCommand.Delete) @this;
        var other = (WriteCommand.Delete) obj;
        if ((val = String.CompareOrdinal(delete.item1, other.item1)) != 0) return val;
        if ((val = String.CompareOrdinal(delete.item2, other.item2)) != 0) return val;
        return String.CompareOrdinal(delete.item3, other.item3);
      }
      // Any value that is neither Update nor Delete is handled as Insert.
      var insert = (WriteCommand.Insert) @this;
      var otherInsert = (WriteCommand.Insert) obj;
      if ((val = String.CompareOrdinal(insert.item1, otherInsert.item1)) != 0) return val;
      return insert.item2.CompareTo(otherInsert.item2, LanguagePrimitives.GenericComparer);
    }

    /// <summary>
    /// This uses the same field order and string rules as CompareGeneric. Only the list fields use
    /// the comparer passed in, and strings always compare ordinally.
    /// </summary>
    internal static int CompareWithComparer(IComparer comp, WriteCommand @this, WriteCommand obj, Unit unitVar)
    {
      int val;
      if (@this is WriteCommand.Update)
      {
        var update = (WriteCommand.Update) @this;
        var other = (WriteCommand.Update) obj;
        if ((val = String.CompareOrdinal(update.item1, other.item1)) != 0) return val;
        if ((val = String.CompareOrdinal(update.item2, other.item2)) != 0) return val;
        if ((val = String.CompareOrdinal(update.item3, other.item3)) != 0) return val;
        return update.item4.CompareTo(other.item4, comp);
      }
      if (@this is WriteCommand.Delete)
      {
        var delete = (WriteCommand.Delete) @this;
        var other = (WriteCommand.Delete) obj;
        if ((val = String.CompareOrdinal(delete.item1, other.item1)) != 0) return val;
        if ((val = String.CompareOrdinal(delete.item2, other.item2)) != 0) return val;
        return String.CompareOrdinal(delete.item3, other.item3);
      }
      var insert = (WriteCommand.Insert) @this;
      var otherInsert = (WriteCommand.Insert) obj;
      if ((val = String.CompareOrdinal(insert.item1, otherInsert.item1)) != 0) return val;
      return insert.item2.CompareTo(otherInsert.item2, comp);
    }

    /// <summary>
    /// Seeds differ by case (Insert 0, Update 1, Delete 2), so cases with matching field hashes
    /// still tend to hash apart. Each step adds the constant, the field hash, and the running hash
    /// shifted left 6 and right 2.
    /// </summary>
    internal static int HashWithComparer(IEqualityComparer comp, WriteCommand @this, Unit unitVar)
    {
      int hash;
      if (@this is WriteCommand.Update)
      {
        var update = (WriteCommand.Update) @this;
        hash = 1;
        // The list field is hashed through comp, while the string fields use their own hash codes.
        hash = -1640531527 + (update.item4.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashString(update.item3) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashString(update.item2) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashString(update.item1) + ((hash << 6) + (hash >> 2)));
        return hash;
      }
      if (@this is WriteCommand.Delete)
      {
        var delete = (WriteCommand.Delete) @this;
        // Worked first step for Delete with a null item3: 2 << 6 = 128 and 2 >> 2 = 0, so the hash
        // becomes -1640531527 + 0 + 128 = -1640531399.
        hash = 2;
        hash = -1640531527 + (HashString(delete.item3) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashString(delete.item2) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashString(delete.item1) + ((hash << 6) + (hash >> 2)));
        return hash;
      }
      var insert = (WriteCommand.Insert) @this;
      hash = 0;
      // Insert mixes its string list first and then its first field.
      hash = -1640531527 + (insert.item2.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (HashString(insert.item1) + ((hash << 6) + (hash >> 2)));
      return hash;
    }

    /// <summary>
    /// String fields use the null-safe ordinal String.Equals and ignore comp. Only the list field
    /// uses comp, and &amp;&amp; stops at the first mismatch.
    /// </summary>
    internal static bool EqualsWithComparer(WriteCommand @this, WriteCommand that, IEqualityComparer comp, Unit unitVar)
    {
      if (@this is WriteCommand.Update)
      {
        var update = (WriteCommand.Update) @this;
        var other = (WriteCommand.Update) that;
        return String.Equals(update.item1, other.item1)
          && String.Equals(update.item2, other.item2)
          && String.Equals(update.item3, other.item3)
          && update.item4.Equals((object) other.item4, comp);
      }
      if (@this is WriteCommand.Delete)
      {
        var delete = (WriteCommand.Delete) @this;
        var other = (WriteCommand.Delete) that;
        return String.Equals(delete.item1, other.item1)
          && String.Equals(delete.item2, other.item2)
          && String.Equals(delete.item3, other.item3);
      }
      var insert = (WriteCommand.Insert) @this;
      var otherInsert = (WriteCommand.Insert) that;
      return String.Equals(insert.item1, otherInsert.item1)
        && insert.item2.Equals((object) otherInsert.item2, comp);
    }

    /// <summary>
    /// Works like EqualsWithComparer, except that the list fields use F#'s generic structural
    /// equality instead of a comparer passed in.
    /// </summary>
    internal static bool EqualsGeneric(WriteCommand @this, WriteCommand obj, Unit unitVar)
    {
      if (@this is WriteCommand.Update)
      {
        var update = (WriteCommand.Update) @this;
        var other = (WriteCommand.Update) obj;
        return String.Equals(update.item1, other.item1)
          && String.Equals(update.item2, other.item2)
          && String.Equals(update.item3, other.item3)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Tuple<string, string>>>(update.item4, other.item4);
      }
      if (@this is WriteCommand.Delete)
      {
        var delete = (WriteCommand.Delete) @this;
        var other = (WriteCommand.Delete) obj;
        return String.Equals(delete.item1, other.item1)
          && String.Equals(delete.item2, other.item2)
          && String.Equals(delete.item3, other.item3);
      }
      var insert = (WriteCommand.Insert) @this;
      var otherInsert = (WriteCommand.Insert) obj;
      return String.Equals(insert.item1, otherInsert.item1)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(insert.item2, otherInsert.item2);
    }
  }
}
