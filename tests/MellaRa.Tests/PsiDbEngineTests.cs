/*
 * Exercises the F# file database directly through its Result values. The tests cover creating a
 * file for a scheme, checking a file against a scheme, running insert, update and delete commands,
 * reading tables back, and a write guarded by a token row. Each test uses its own temporary file,
 * deleted on dispose.
 */
using System;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MellaRa.PsiDbEngine;
using MellaRa.PsiFsLibrary;
using Xunit;

namespace MellaRa.Tests
{
    public class PsiDbEngineTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sdf");

        static FSharpList<string> L(params string[] xs) => ListModule.OfArray(xs);

        /// <summary>
        /// A scheme is a list of tables, each paired with its column names. Check fails on a file
        /// made for a scheme whose column name differs.
        /// </summary>
        static readonly FSharpList<Tuple<string, FSharpList<string>>> Scheme = ListModule.OfArray(new[]
        {
            Tuple.Create("Token", L("Id")),
            Tuple.Create("Item", L("Id", "Name"))
        });

        public void Dispose() => File.Delete(file);

        /// <summary>
        /// Read returns a list of rows of strings for each table asked for. The cast fails the test
        /// on a failed read, and Head takes the Item table.
        /// </summary>
        FSharpList<FSharpList<string>> ReadItems() =>
            ((Result<FSharpList<FSharpList<FSharpList<string>>>>.Succeeded)Database.Read(file, L("Item"))).Item.Head;

        [Fact]
        public void CreateMakesAFileThatChecksOnlyAgainstItsScheme()
        {
            Assert.True(Database.Check(file, Scheme).IsFailed);
            Assert.True(Database.Create(file, Scheme).IsSucceeded);
            Assert.True(Database.Check(file, Scheme).IsSucceeded);
            // A second Create on an existing file fails.
            Assert.True(Database.Create(file, Scheme).IsFailed);
            var other = ListModule.OfArray(new[] { Tuple.Create("Token", L("Id")), Tuple.Create("Item", L("Id", "Title")) });
            Assert.Equal(Result<Unit>.NewFailed("unknown database schema"), Database.Check(file, other));
        }

        [Fact]
        public void WriteThenReadKeepsRowsAndQuotes()
        {
            Database.Create(file, Scheme);
            // Commands in one Write run in list order, so the update finds the row just inserted.
            // Values containing quotes survive the round trip.
            Assert.True(Database.Write(file, ListModule.OfArray(new[]
            {
                WriteCommand.NewInsert("Item", L("1", "O'Brien")),
                WriteCommand.NewInsert("Item", L("2", "b")),
                WriteCommand.NewUpdate("Item", "Id", "2", ListModule.OfArray(new[] { Tuple.Create("Name", "it's") })),
            })).IsSucceeded);
            Assert.Equal(ListModule.OfArray(new[] { L("1", "O'Brien"), L("2", "it's") }), ReadItems());
            Database.Write(file, ListModule.OfArray(new[] { WriteCommand.NewDelete("Item", "Id", "1") }));
            Assert.Equal(ListModule.OfArray(new[] { L("2", "it's") }), ReadItems());
        }

        [Fact]
        public void WriteCheckedRunsOnlyWithTheCurrentToken()
        {
            Database.Create(file, Scheme);
            Database.Write(file, ListModule.OfArray(new[] { WriteCommand.NewInsert("Token", L("t1")) }));
            var insert = ListModule.OfArray(new[] { WriteCommand.NewInsert("Item", L("1", "a")) });

            // A token other than the stored one gives Succeeded(false) and writes nothing. The
            // matching token runs the commands and replaces t1 with t2.
            Assert.Equal(Result<bool>.NewSucceeded(false), Database.WriteChecked(file, "Token", "Id", "stale", "t2", insert));
            Assert.True(ReadItems().IsEmpty);

            Assert.Equal(Result<bool>.NewSucceeded(true), Database.WriteChecked(file, "Token", "Id", "t1", "t2", insert));
            Assert.Equal(ListModule.OfArray(new[] { L("1", "a") }), ReadItems());
            var tokens = ((Result<FSharpList<FSharpList<FSharpList<string>>>>.Succeeded)Database.Read(file, L("Token"))).Item.Head;
            Assert.Equal(ListModule.OfArray(new[] { L("t2") }), tokens);
        }
    }
}
