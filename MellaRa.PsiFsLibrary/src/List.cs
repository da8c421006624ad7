/*
 * Supplies helpers over immutable F# lists: replacing matching elements, membership tests, casting
 * from object, appending elements whose identifiers are new, and fetching the last element. Most
 * helpers pass a small serializable FSharpFunc subclass to ListModule.Map, Exists or Filter. Every
 * membership test goes through contains and its F# generic structural equality.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace MellaRa.PsiFsLibrary
{
    public static partial class List
    {
        /// <summary>
        /// Every element for which predicate holds becomes newElem, and the rest stay in order;
        /// predicate x &gt; 2 with newElem 0 on [1;3;5] gives [1;0;0].
        /// </summary>
        public static FSharpList<a> exchange<a>(FSharpFunc<a, bool> predicate, a newElem, FSharpList<a> list)
        {
            return ListModule.Map(new ExchangeMapper<a>(predicate, newElem), list);
        }

        public static bool contains<a>(a elem, FSharpList<a> list)
        {
            return ListModule.Exists(new ContainsPredicate<a>(elem), list);
        }

        /// <summary>
        /// True when any element of list equals any element of elements, and false if either list
        /// is empty; each element of list scans elements in full.
        /// </summary>
        public static bool containsAny<a>(FSharpList<a> elements, FSharpList<a> list)
        {
            return ListModule.Exists(new ContainsAnyPredicate<a>(elements), list);
        }

        /// <summary>
        /// Map runs eagerly, so the first element that is not an r throws InvalidCastException here
        /// rather than on later access.
        /// </summary>
        public static FSharpList<r> cast<r>(FSharpList<object> list)
        {
            return ListModule.Map(new CastMapper<r>(), list);
        }

        /// <summary>
        /// The list, then the new elements whose identifier is not yet in it. With nothing new,
        /// the result equals the list.
        /// </summary>
        public static FSharpList<a> appendNew<a, b>(FSharpFunc<a, b> identifier, FSharpList<a> list, FSharpList<a> newElems)
        {
            // Identifiers of the existing list are computed once, and each new element is kept
            // only if its identifier is not among them. New elements are not checked against each
            // other: list [a] with identifier 1 and newElems [b, c, d] with identifiers 2, 2, 1
            // give [a, b, c].
            var known = new IdentifierInListPredicate<a, b>(identifier, ListModule.Map(identifier, list));
            return ListModule.Append(list, ListModule.Filter(FuncConvert.FromFunc<a, bool>(x => !known.Invoke(x)), newElems));
        }

        /// <summary>
        /// Stops at the node whose tail is the empty list. For [1;2;3] it passes [1;2;3] and [2;3],
        /// then returns 3 at [3]; only an empty list, whose own tail is null, reaches the throw.
        /// </summary>
        public static a last<a>(FSharpList<a> list)
        {
            while (list.TailOrNull != null)
            {
                if (list.TailOrNull.TailOrNull == null) { return list.HeadOrDefault; }
                list = list.TailOrNull;
            }
            throw new Exception("branerex: Empty list.");
        }

        [Serializable]
        internal class ExchangeMapper<a> : FSharpFunc<a, a>
        {
            public FSharpFunc<a, bool> predicate;
            public a newElem;

            internal ExchangeMapper(FSharpFunc<a, bool> predicate, a newElem)
            {
                this.predicate = predicate;
                this.newElem = newElem;
            }

            public override a Invoke(a elem)
            {
                if (predicate.Invoke(elem)) { return newElem; }
                return elem;
            }
        }

        [Serializable]
        internal partial class ContainsPredicate<a> : FSharpFunc<a, bool>
        {
            public a elem;

            internal ContainsPredicate(a elem)
            {
                this.elem = elem;
            }

            public override bool Invoke(a x)
            {
                return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(elem, x);
            }
        }

        [Serializable]
        internal partial class ContainsAnyPredicate<a> : FSharpFunc<a, bool>
        {
            public FSharpList<a> elements;

            internal ContainsAnyPredicate(FSharpList<a> elements)
            {
                this.elements = elements;
            }

            public override bool Invoke(a x)
            {
                return contains(x, elements);
            }
        }

        [Serializable]
        internal partial class CastMapper<r> : FSharpFunc<object, r>
        {
            internal CastMapper()
            {
            }

            public override r Invoke(object o)
            {
                return (r)o;
            }
        }

        [Serializable]
        internal partial class IdentifierInListPredicate<a, b> : FSharpFunc<a, bool>
        {
            public FSharpFunc<a, b> identifier;
            public FSharpList<b> Identifiers;

            internal IdentifierInListPredicate(FSharpFunc<a, b> identifier, FSharpList<b> identifiers)
            {
                this.identifier = identifier;
                this.Identifiers = identifiers;
            }

            public override bool Invoke(a x)
            {
                return contains(identifier.Invoke(x), Identifiers);
            }
        }
    }
}
