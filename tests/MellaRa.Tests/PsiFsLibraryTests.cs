/*
 * Checks small helpers of the F# utility library: merging lists by a key, membership tests and
 * joining strings with an infix.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MellaRa.PsiFsLibrary;
using Xunit;

namespace MellaRa.Tests
{
    public class PsiFsLibraryTests
    {
        static FSharpList<string> L(params string[] xs) => ListModule.OfArray(xs);

        [Fact]
        public void AppendNewAddsOnlyUnknownIdsAndIsStableWhenNothingIsNew()
        {
            // Items are keyed by their first letter. Only c1 has a key missing from the first
            // list, so it alone is appended after the kept originals.
            var id = FuncConvert.FromFunc<string, char>(s => s[0]);
            Assert.Equal(L("a1", "b1", "c1"), List.appendNew(id, L("a1", "b1"), L("a2", "c1", "b2")));
            Assert.Equal(L("a1", "b1"), List.appendNew(id, L("a1", "b1"), L("b9", "a9")));
        }

        [Fact]
        public void ContainsAndContainsAnyUseStructuralEquality()
        {
            Assert.True(List.contains("b", L("a", "b")));
            Assert.False(List.contains("c", L("a", "b")));
            // containsAny holds when any item of the first list occurs in the second.
            Assert.True(List.containsAny(L("x", "b"), L("a", "b")));
            Assert.False(List.containsAny(L("x", "y"), L("a", "b")));
        }

        [Fact]
        public void ChainJoinsWithTheInfix()
        {
            Assert.Equal("a, b, c", String.chain(", ", L("a", "b", "c")));
            Assert.Equal("", String.chain(", ", L()));
        }
    }
}
