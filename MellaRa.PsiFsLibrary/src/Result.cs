/*
 * Models an outcome that is either Succeeded with a value of type a or Failed with a string
 * message, as two nested subclasses under an abstract base with an internal constructor. Callers
 * build values through NewSucceeded and NewFailed and tell the cases apart with IsSucceeded,
 * IsFailed or Tag. Equality, hashing and ordering compare case tags first, Succeeded being 0 and
 * Failed 1, and only then the payloads. They use F# generic comparison and hashing for the value
 * and ordinal string rules for the message. Debugger attributes and proxy views show the case and
 * its payload.
 */
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace MellaRa.PsiFsLibrary
{
    /// <summary>
    /// The structural interface members take an outside comparer and pass it down to a Succeeded
    /// payload, while the plain overloads use the F# generic comparer or ER equality.
    /// </summary>
    [System.Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class Result<a> : System.IEquatable<Result<a>>, System.Collections.IStructuralEquatable, System.IComparable<Result<a>>, System.IComparable, System.Collections.IStructuralComparable
    {
        [DebuggerNonUserCode]
        internal Result()
        {
        }

        /// <summary>
        /// Each call allocates a new Succeeded, so equal payloads give results that are equal under
        /// Equals but are distinct objects.
        /// </summary>
        public static Result<a> NewSucceeded(a item)
        {
            return new Result<a>.Succeeded(item);
        }

        /// <summary>
        /// A null message is accepted; hashing counts it as 0 and ordinal comparison orders it
        /// before any string.
        /// </summary>
        public static Result<a> NewFailed(string item)
        {
            return new Result<a>.Failed(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSucceeded
        {
            [DebuggerNonUserCode]
            get
            {
                return this is Succeeded;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsFailed
        {
            [DebuggerNonUserCode]
            get
            {
                return this is Failed;
            }
        }

        /// <summary>
        /// Anything that is not a Failed reports 0, the same tag the comparison methods use.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                if (this is Failed) { return 1; }
                return 0;
            }
        }

        [DebuggerNonUserCode]
        [System.Runtime.CompilerServices.SpecialName]
        internal object __DebugDisplay()
        {
            // Formats the whole value with the F# %A structured printer; the DebuggerDisplay
            // attributes on the base and on both cases call this.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Result<a>, string>>(new PrintfFormat<FSharpFunc<Result<a>, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Orders by case first, then by payload. Succeeded values compare by F# generic comparison
        /// of their items, and Failed values by ordinal comparison of their messages. A null
        /// argument sorts before any result.
        /// </summary>
        public int CompareTo(Result<a> obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int thisTag;
                    if (this is Failed) { thisTag = 1; }
                    else { thisTag = 0; }
                    int objTag;
                    if (obj is Failed) { objTag = 1; }
                    else { objTag = 0; }
                    // When the cases differ the result is thisTag - objTag, so a Succeeded
                    // compares as -1 against a Failed and +1 the other way round.
                    if (thisTag == objTag)
                    {
                        // Equal tags mean both sides are the same case, so neither cast below can
                        // fail.
                        if (this is Succeeded)
                        {
                            Succeeded selfCast = (Succeeded)this;
                            Succeeded objCast = (Succeeded)obj;
                            var comp = LanguagePrimitives.GenericComparer;
                            var selfValue = selfCast.item;
                            var objValue = objCast.item;
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<a>(comp, selfValue, objValue);
                        }
                        else
                        {
                            Failed selfCast = (Failed)this;
                            Failed objCast = (Failed)obj;
                            var comp = LanguagePrimitives.GenericComparer;
                            var selfValue = selfCast.item;
                            var objValue = objCast.item;
                            return string.CompareOrdinal(selfValue, objValue);
                        }
                    }
                    else { return thisTag - objTag; }
                }
                else { return 1; }
            }
            else
            {
                if (obj != null) { return -1; }
                else { return 0; }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for an argument that is not a Result&lt;a&gt;; null
        /// passes through and sorts first.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((Result<a>)obj);
        }

        /// <summary>
        /// Same ordering as CompareTo(Result&lt;a&gt;), except that Succeeded payloads are compared
        /// with the supplied comparer rather than the F# generic comparer; messages still use
        /// ordinal order.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            Result<a> objTyped = (Result<a>)obj;
            if (this != null)
            {
                if (objTyped != null)
                {
                    int thisTag;
                    if (this is Failed) { thisTag = 1; }
                    else { thisTag = 0; }
                    int objTag;
                    if (objTyped is Failed) { objTag = 1; }
                    else { objTag = 0; }
                    if (thisTag == objTag)
                    {
                        if (this is Succeeded)
                        {
                            Succeeded selfCast = (Succeeded)this;
                            Succeeded objCast = (Succeeded)objTyped;
                            var selfValue = selfCast.item;
                            var objValue = objCast.item;
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<a>(comp, selfValue, objValue);
                        }
                        else
                        {
                            Failed selfCast = (Failed)this;
                            Failed objCast = (Failed)objTyped;
                            var selfValue = selfCast.item;
                            var objValue = objCast.item;
                            return string.CompareOrdinal(selfValue, objValue);
                        }
                    }
                    else { return thisTag - objTag; }
                }
                else { return 1; }
            }
            else
            {
                if (objTyped != null) { return -1; }
                else { return 0; }
            }
        }

        /// <summary>
        /// Mixes a per-case seed, 0 for Succeeded and 1 for Failed, with the payload hash as
        /// constant + (payloadHash + ((seed &lt;&lt; 6) + (seed &gt;&gt; 2))). For a Failed the
        /// seed term is 64 + 0 = 64, and for a Succeeded it is 0, so equal payload hashes still
        /// give different results in the two cases.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int hashResult = 0;
                if (this is Succeeded)
                {
                    Succeeded unionCase = (Succeeded)this;
                    hashResult = 0;
                    var hashValue = unionCase.item;
                    // The value is hashed with the supplied comparer, so structural hashing
                    // follows whatever IEqualityComparer the caller passes.
                    hashResult = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<a>(comp, hashValue) + ((hashResult << 6) + (hashResult >> 2)));
                    return hashResult;
                }
                else
                {
                    Failed unionCase = (Failed)this;
                    hashResult = 1;
                    // The message uses its own string hash whatever comp is, and a null message
                    // contributes 0.
                    hashResult = -1640531527 + ((unionCase.item != null ? (unionCase.item.GetHashCode()) : 0) + ((hashResult << 6) + (hashResult >> 2)));
                    return hashResult;
                }
            }
            return 0;
        }

        /// <summary>
        /// Delegates to the comparer overload with the F# generic equality comparer.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false for null, for any object that is not a Result&lt;a&gt; and for results of
        /// different cases. Otherwise Succeeded items are compared with comp, and Failed messages
        /// with string.Equals, which is ordinal and treats two nulls as equal.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                Result<a> objTyped = obj as Result<a>;
                if (objTyped != null)
                {
                    int thisTag;
                    if (this is Failed) { thisTag = 1; }
                    else { thisTag = 0; }
                    int objTag;
                    if (objTyped is Failed) { objTag = 1; }
                    else { objTag = 0; }
                    if (thisTag == objTag)
                    {
                        if (this is Succeeded)
                        {
                            Succeeded selfCast = (Succeeded)this;
                            Succeeded objCast = (Succeeded)objTyped;
                            var selfValue = selfCast.item;
                            var objValue = objCast.item;
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<a>(comp, selfValue, objValue);
                        }
                        else
                        {
                            Failed selfCast = (Failed)this;
                            Failed objCast = (Failed)objTyped;
                            var selfValue = selfCast.item;
                            var objValue = objCast.item;
                            return string.Equals(selfValue, objValue);
                        }
                    }
                    else { return false; }
                }
                else { return false; }
            }
            else { return obj == null; }
        }

        /// <summary>
        /// Like the comparer overload but without an outside comparer: Succeeded items go through
        /// F# ER generic equality and messages through string.Equals, and a null argument gives
        /// false.
        /// </summary>
        public bool Equals(Result<a> obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int thisTag;
                    if (this is Failed) { thisTag = 1; }
                    else { thisTag = 0; }
                    int objTag;
                    if (obj is Failed) { objTag = 1; }
                    else { objTag = 0; }
                    if (thisTag == objTag)
                    {
                        if (this is Succeeded)
                        {
                            Succeeded selfCast = (Succeeded)this;
                            Succeeded objCast = (Succeeded)obj;
                            var selfValue = selfCast.item;
                            var objValue = objCast.item;
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<a>(selfValue, objValue);
                        }
                        else
                        {
                            Failed selfCast = (Failed)this;
                            Failed objCast = (Failed)obj;
                            var selfValue = selfCast.item;
                            var objValue = objCast.item;
                            return string.Equals(selfValue, objValue);
                        }
                    }
                    else { return false; }
                }
                else { return false; }
            }
            else { return obj == null; }
        }

        /// <summary>
        /// Null and objects that are not a Result&lt;a&gt; are unequal; everything else goes
        /// through Equals(Result&lt;a&gt;), the same method IEquatable uses.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            Result<a> objTyped = obj as Result<a>;
            if (objTyped != null) { return Equals(objTyped); }
            else { return false; }
        }

        /// <summary>
        /// Success case. Its value sits in a readonly field hidden from the debugger, is exposed
        /// through Item, and is shown alone by the proxy view.
        /// </summary>
        [System.Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(Result<>.SucceededDebugView))]
        [System.Runtime.CompilerServices.SpecialName]
        public class Succeeded : Result<a>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly a item;

            [DebuggerNonUserCode]
            internal Succeeded(a item)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            public a Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Failure case holding a message string, which may be null; like Succeeded it cannot
        /// change after construction.
        /// </summary>
        [System.Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(Result<>.FailedDebugView))]
        [System.Runtime.CompilerServices.SpecialName]
        public class Failed : Result<a>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            internal Failed(string item)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy named in the DebuggerTypeProxy attribute of Succeeded; it shows the
        /// wrapped item as its only visible member.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class SucceededDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Succeeded _obj;

            [DebuggerNonUserCode]
            public SucceededDebugView(Succeeded obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            public a Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Plays the same role for Failed and shows the message.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class FailedDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Failed _obj;

            [DebuggerNonUserCode]
            public FailedDebugView(Failed obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }
    }
}
