/*
 * Exercises the Repository functions of the engine against a fresh .psg file in the temp folder,
 * which Dispose deletes after each test. Each test opens the file, writes with Add, Update or
 * Delete under the model's token, reloads, and then checks the lists, positions and token it reads
 * back. The cases cover creating and checking the file, round-tripping each item kind, renumbering
 * among peers, updates that write only changed fields, cascading deletes and the refusal of a
 * stale token.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MellaRa.PsiFsLibrary;
using MellaRa.RallaLix.Engine;
using Xunit;
using Task = MellaRa.RallaLix.Engine.Task;

namespace MellaRa.Tests
{
    public class EngineTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so the new GUID gives every test a file of its own.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".psg");

        /// <summary>
        /// File.Delete does nothing when the file is missing, so a test that never created one
        /// still cleans up.
        /// </summary>
        public void Dispose() => File.Delete(file);

        static FSharpList<T> L<T>(params T[] xs) => ListModule.OfArray(xs);
        static FSharpOption<T> Some<T>(T x) => FSharpOption<T>.Some(x);
        static Project Proj(string id, int pos) => new Project(id, id, "", pos, null, null);

        /// <summary>
        /// Fails the test with the failure's message when r failed. Otherwise it unwraps the value;
        /// the cast is reached only after a passing assert.
        /// </summary>
        static T Ok<T>(Result<T> r)
        {
            Assert.True(r.IsSucceeded, (r as Result<T>.Failed)?.Item);
            return ((Result<T>.Succeeded)r).Item;
        }

        /// <summary>
        /// Starts with empty lists and a null token, with this test's file as the storage and
        /// "test" as the name.
        /// </summary>
        Model Empty() => new Model(L<Task>(), L<Story>(), L<Epic>(), L<Theme>(), L<Sprint>(), L<Project>(), null, file, "test");

        Model Opened()
        {
            // Open creates the file when it is missing. Load then reads it back, and the token in
            // the loaded model is the one later writes must carry.
            Ok(Repository.Open(Empty()));
            return Ok(Repository.Load(Empty()));
        }

        // each write runs under the model's token and is followed by a reload, as the program does
        static Model Written(Model m, Result<bool> r)
        {
            Assert.True(Ok(r));
            return Ok(Repository.Load(m));
        }

        static Model Add(Model m, string id, object bo) => Written(m, Repository.Add(m, Guid.NewGuid().ToString(), id, bo));

        [Fact]
        public void OpenCreatesAMissingFileWithATokenAndOnlyChecksAnExistingOne()
        {
            Ok(Repository.Open(Empty()));
            Token token = Ok(Repository.Load(Empty())).Token;
            Assert.False(string.IsNullOrEmpty(token.Id));

            Ok(Repository.Open(Empty()));
            // A second Open of the existing file keeps the token, so the file is only checked, not
            // rewritten.
            Assert.Equal(token, Ok(Repository.Load(Empty())).Token);

            File.WriteAllText(file, "not a database");
            // A file that is not a database makes Open report a failure.
            Assert.True(Repository.Open(Empty()).IsFailed);
        }

        [Fact]
        public void LoadReturnsWhatWasAdded()
        {
            var day = new DateTime(2024, 3, 4);
            var p = new Project("p", "P", "d", 2, null, Some(day));
            var th = new Theme("th", "Th", "", 2, "p");
            var sp = new Sprint("sp", "Sp", "", 2, Some(40), L(day, day.AddDays(1)), "p");
            var ep = new Epic("ep", "Ep", "", 2, "th");
            var st = new Story("st", "St", "", 2, Some(3), 1, "ep", Some("sp"));
            var tk = new Task("tk", "Tk", "", 2, null, State.InProgress, Some(5), null, "st");

            var m = Opened();
            // Parents are added before children, and each add is followed by a reload. Every item
            // is the only one among its peers, so its position 2 comes back unchanged and the read
            // values equal the given ones.
            foreach (var (id, bo) in new (string, object)[] { ("p", p), ("th", th), ("sp", sp), ("ep", ep), ("st", st), ("tk", tk) })
                m = Add(m, id, bo);

            Assert.Equal(L(p), m.Projects);
            Assert.Equal(L(th), m.Themes);
            Assert.Equal(L(sp), m.Sprints);
            Assert.Equal(L(ep), m.Epics);
            Assert.Equal(L(st), m.Stories);
            Assert.Equal(L(tk), m.Tasks);
        }

        [Fact]
        public void AddPlacesTheNewItemAmongItsPeersAndRenumbersThem()
        {
            var m = Add(Opened(), "a", Proj("a", 5));
            m = Add(m, "b", Proj("b", 1));
            m = Add(m, "c", Proj("c", 3));
            // Peers are renumbered 2, 4, 6 in position order. b asked for 1 and goes before a, and
            // c asked for 3 and lands between them, which gives b2, c4, a6.
            Assert.Equal(new[] { "b2", "c4", "a6" }, m.Projects.OrderBy(x => x.Position).Select(x => x.Id + x.Position));

            // peers share the parent: a theme of another project is numbered on its own
            m = Add(m, "t1", new Theme("t1", "", "", 7, "a"));
            m = Add(m, "t2", new Theme("t2", "", "", 7, "b"));
            // Both themes asked for 7, but each is the only theme of its project, so each becomes
            // 2.
            Assert.All(m.Themes, t => Assert.Equal(2, t.Position));
        }

        [Fact]
        public void UpdateWritesOnlyTheChangedColumnsAndMovesTheItemAmongItsPeers()
        {
            var m = Add(Opened(), "s1", new Story("s1", "S", "stored", 2, null, 1, "e", null));
            m = Add(m, "s2", new Story("s2", "S2", "", 4, null, 1, "e", null));

            // the model's copy of s1 differs from storage in the description, which the update leaves alone
            var s2 = m.Stories.Single(s => s.Id == "s2");
            var inModel = new Model(m.Tasks, L(new Story("s1", "S", "other", 2, null, 1, "e", null), s2), m.Epics, m.Themes, m.Sprints, m.Projects, m.Token, m.Storage, m.Name);
            m = Written(m, Repository.Update(inModel, Guid.NewGuid().ToString(), "s1", new Story("s1", "New", "other", 5, Some(3), 1, "e", null)));

            // Name and points differ from the model's copy and are written, while the description
            // does not differ and so stays "stored". Asking for position 5 puts s1 after s2 at 4,
            // and renumbering then gives s2 2 and s1 4.
            Assert.Equal(new Story("s1", "New", "stored", 4, Some(3), 1, "e", null), m.Stories.Single(s => s.Id == "s1"));
            Assert.Equal(2, m.Stories.Single(s => s.Id == "s2").Position);
        }

        [Fact]
        public void DeleteRemovesTheItemWithItsDescendantsAndUnlinksTheStoriesOfASprint()
        {
            var sp = new Sprint("sp", "", "", 2, null, L<DateTime>(), "p");
            var m = Add(Opened(), "p", Proj("p", 2));
            m = Add(m, "q", Proj("q", 4));
            m = Add(m, "th", new Theme("th", "", "", 2, "p"));
            m = Add(m, "sp", sp);
            m = Add(m, "ep", new Epic("ep", "", "", 2, "th"));
            m = Add(m, "st", new Story("st", "", "", 2, null, 1, "ep", Some("sp")));
            m = Add(m, "tk", new Task("tk", "", "", 2, null, State.ToDo, null, null, "st"));

            // Deleting the sprint clears the story's link to it but keeps the story.
            m = Written(m, Repository.Delete(m, Guid.NewGuid().ToString(), sp));
            Assert.Empty(m.Sprints);
            Assert.Null(m.Stories.Single().Sprint);

            // Deleting p removes its theme, epic, story and task. q, now the only project, moves
            // from 4 to 2.
            m = Written(m, Repository.Delete(m, Guid.NewGuid().ToString(), m.Projects.Single(x => x.Id == "p")));
            Assert.Equal(new[] { "q2" }, m.Projects.Select(x => x.Id + x.Position));
            Assert.Empty(m.Themes);
            Assert.Empty(m.Epics);
            Assert.Empty(m.Stories);
            Assert.Empty(m.Tasks);
        }

        [Fact]
        public void AWriteWithAStaleTokenReturnsFalseAndChangesNothing()
        {
            // The add below changes the stored token, so a write that still carries stale's token
            // no longer matches.
            var stale = Opened();
            var m = Add(stale, "a", Proj("a", 2));

            // The refusal comes back as a successful result that holds false, not as a failure.
            Assert.False(Ok(Repository.Add(stale, Guid.NewGuid().ToString(), "b", Proj("b", 2))));
            var now = Ok(Repository.Load(m));
            Assert.Equal(m.Projects, now.Projects);
            // The refused write left both the stored data and the token as they were.
            Assert.Equal(m.Token, now.Token);
        }
    }
}
