/*
 * Runs the Scrum facade end to end against a fresh repository file and checks the figures it
 * derives from the tasks, not the ones passed in. Each test adds DTOs through Write, which reloads
 * after every call. It then reads the rebuilt tree and compares states, progress, counts and
 * burndown values with numbers worked out by hand. The builders fix most constructor arguments, so
 * a test states only ids, parents, priorities, points, hours and completion days.
 */
using System;
using System.IO;
using System.Linq;
using MellaRa.RallaLix;
using Xunit;

namespace MellaRa.Tests
{
    public class FacadeTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temporary file,
        /// which Dispose removes.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".psg");
        readonly Scrum scrum = new Scrum();

        public FacadeTests()
        {
            Assert.True(scrum.Init("test", file).IsSuccess);
            Assert.True(scrum.Load().IsSuccess);
        }

        public void Dispose() => File.Delete(file);

        /// <summary>
        /// All days fall in one month, so the day number alone orders and compares them.
        /// </summary>
        static DateTime Day(int d) => new DateTime(2024, 3, d);

        /// <summary>
        /// The id doubles as the name and the position is always 1. The zeros and nulls stand where
        /// the tree later shows derived figures.
        /// </summary>
        static ProjectDto Project(string id) => new ProjectDto(id, id, "", 1, null, null, StateEnum.ToDo, 0, 0, 0, 0, 0, null, null, 0, 0);
        static ThemeDto Theme(string id, string project) => new ThemeDto(id, id, "", 1, project, null, 0, 0, 0, null, null, null);
        static EpicDto Epic(string id, string theme) => new EpicDto(id, id, "", 1, theme, null, 0, 0, 0, null, null, null);
        /// <summary>
        /// Every sprint belongs to project p and has 40 available hours. Its working days may be
        /// listed out of order, as the burndown test does.
        /// </summary>
        static SprintDto Sprint(string id, params DateTime[] days) => new SprintDto(id, id, "", 1, 40, days, "p", StateEnum.ToDo, 0, null, null, 0, 0, null, null, null, null, null);
        static StoryDto Story(string id, string epic, int prio, int? points, string sprint = null) =>
            new StoryDto(id, id, "", 1, points, prio, epic, null, sprint, StateEnum.ToDo, 0, 0, 0, null, null, null);
        static TaskDto Task(string id, string story, StateEnum state, int? hours, DateTime? completed = null) =>
            new TaskDto(id, id, "", 1, null, state, hours, completed, story);

        // each write is followed by a reload, as the program does
        void Write(Func<object, ScrumResult> op, params object[] dtos)
        {
            // Applies op to the DTOs in argument order, so parents listed first exist before their
            // children. A failed assertion reports the result's exception text.
            foreach (var dto in dtos)
            {
                ScrumResult r = op(dto);
                Assert.True(r.IsSuccess, r.Exception);
                Assert.True(scrum.Load().IsSuccess);
            }
        }

        void Add(params object[] dtos) => Write(scrum.Add, dtos);

        /// <summary>
        /// Checks that the tree keeps the name given to Init and returns project p. Single fails
        /// the test if p is missing or duplicated.
        /// </summary>
        TreeProject OnlyProject()
        {
            TreeRepository repo = scrum.GetTree();
            Assert.Equal("test", repo.Repository.Name);
            return repo.Projects.Single(p => p.Project.Id == "p");
        }

        [Fact]
        public void StatesProgressPointsAndCompletionComeFromTheTasks()
        {
            // Worked figures: s1 has tasks of 4 and 4 hours with 4 done, so it shows 50% and no
            // completion day. Every task of s2 is done, so s2 takes the latest completion, the
            // 6th. Points are 3 + 5 = 8 with 5 done, and 5/8 = 62.5 shows as 62. An epic without
            // stories has no state and zero progress.
            Add(Project("p"), Theme("th", "p"), Epic("e1", "th"), Epic("e2", "th"),
                Story("s1", "e1", 1, 3), Story("s2", "e1", 2, 5),
                Task("t1", "s1", StateEnum.Done, 4, Day(4)), Task("t2", "s1", StateEnum.ToDo, 4),
                Task("t3", "s2", StateEnum.Done, 2, Day(5)), Task("t4", "s2", StateEnum.Done, 1, Day(6)));

            TreeProject p = OnlyProject();
            TreeTheme th = p.Backlog.Single();
            // each add goes first among its peers, as its position 1 is below theirs
            TreeEpic e2 = th.Epics.First(), e1 = th.Epics.Last();
            StoryDto s2 = e1.Stories.First().Story, s1 = e1.Stories.Last().Story;

            Assert.Equal((StateEnum.InProgress, 50, 2, 1, 8, 4, (DateTime?)null), (s1.State, s1.Progress, s1.NrTasks, s1.NrTasksDone, s1.Hours, s1.HoursDone, s1.Completed));
            Assert.Equal((StateEnum.Done, 100, Day(6)), (s2.State, s2.Progress, s2.Completed.Value));
            // epic, theme and project progress: done points 5 of 8
            Assert.Equal((StateEnum.InProgress, 62, 2, 1, 8, 5, (DateTime?)null), (e1.Epic.State.Value, e1.Epic.Progress, e1.Epic.NrStories, e1.Epic.NrStoriesDone, e1.Epic.Points, e1.Epic.PointsDone, e1.Epic.Completed));
            Assert.Equal(((StateEnum?)null, 0, 0), (e2.Epic.State, e2.Epic.Progress, e2.Epic.NrStories));
            Assert.Equal((StateEnum.InProgress, 62, 2, 1, 8, 5), (th.Theme.State.Value, th.Theme.Progress, th.Theme.NrStories, th.Theme.NrStoriesDone, th.Theme.Points, th.Theme.PointsDone));
            Assert.Equal((StateEnum.InProgress, 62, 1, 2, 2, 1), (p.Project.State, p.Project.Progress, p.Project.NrThemes, p.Project.NrEpics, p.Project.NrStories, p.Project.NrStoriesDone));

            // Finishing t2 on the 7th leaves every task done, so the 7th rises through story, epic
            // and theme. Deleting the empty epic leaves one epic.
            Write(scrum.Update, Task("t2", "s1", StateEnum.Done, 4, Day(7)));
            Write(scrum.Delete, Epic("e2", "th"));

            p = OnlyProject();
            th = p.Backlog.Single();
            e1 = th.Epics.Single();
            s1 = e1.Stories.Last().Story;
            Assert.Equal((StateEnum.Done, 100, Day(7)), (s1.State, s1.Progress, s1.Completed.Value));
            Assert.Equal((StateEnum.Done, 100, Day(7)), (e1.Epic.State.Value, e1.Epic.Progress, e1.Epic.Completed.Value));
            Assert.Equal((StateEnum.Done, 100, Day(7)), (th.Theme.State.Value, th.Theme.Progress, th.Theme.Completed.Value));
            Assert.Equal((StateEnum.Done, 100, 1), (p.Project.State, p.Project.Progress, p.Project.NrEpics));
        }

        [Fact]
        public void PlanningHoldsTheSprintsStoriesAndTheOpenUnassignedOnesByPriority()
        {
            // Expected planning for sp: open (priority 1), in (priority 3, already in sp) and
            // empty (priority 4, no points). The story done drops out because its only task is
            // done, other belongs to sp2, and elsewhere belongs to project q.
            Add(Project("p"), Theme("th", "p"), Epic("e", "th"), Sprint("sp", Day(4)), Sprint("sp2", Day(5)),
                Project("q"), Theme("thq", "q"), Epic("eq", "thq"),
                Story("in", "e", 3, 2, "sp"), Story("open", "e", 1, 1), Story("done", "e", 2, 1),
                Story("other", "e", 2, 1, "sp2"), Story("empty", "e", 4, null), Story("elsewhere", "eq", 1, 1),
                Task("tin", "in", StateEnum.ToDo, 3), Task("tdone", "done", StateEnum.Done, 1, Day(4)));

            TreeSprint sp = OnlyProject().Sprints.Single(s => s.Sprint.Id == "sp");

            Assert.Equal(new[] { "open", "in", "empty" }, sp.Planning.Select(s => s.Id));
            TreeStory board = sp.Stories.Single();
            Assert.Equal("in", board.Story.Id);
            Assert.Equal("tin", board.Tasks.Single().Id);
            // Only the story in sits on the board, giving one story of 2 points.
            Assert.Equal((1, 2), (sp.Sprint.NrStories, sp.Sprint.Points));
        }

        [Fact]
        public void BurndownCountsDoneHoursPerWorkingDayUpToTheLastCompletion()
        {
            // no working day on the 6th: a task done then counts towards the 5th
            Add(Project("p"), Theme("th", "p"), Epic("e", "th"), Sprint("sp", Day(8), Day(4), Day(5), Day(7)),
                Story("s", "e", 1, 5, "sp"),
                Task("t1", "s", StateEnum.Done, 4, Day(4)), Task("t2", "s", StateEnum.Done, 6, Day(6)),
                Task("t3", "s", StateEnum.InProgress, 5), Task("t4", "s", StateEnum.Done, 3, Day(7)));

            TreeSprint sp = OnlyProject().Sprints.Single();

            // Working days 4, 5, 7 and 8 give four days. Hours are 4 + 6 + 5 + 3 = 18. The last
            // completion is the 7th, so the 8th gets no result.
            Assert.Equal((4, 18, Day(7)), (sp.Burndown.Days, sp.Burndown.Hours, sp.Burndown.LastDay.Value));
            // Cumulative done hours are 4 on the 4th, 4 + 6 = 10 on the 5th, and 13 on the 7th.
            Assert.Equal(new[] { 4, 10, 13 }, sp.Burndown.Results);
            // Progress is 13 of 18 hours, 72.2, shown as 72. Start and end are the earliest and
            // latest working days, whatever order they were listed in.
            Assert.Equal((StateEnum.InProgress, 72, Day(4), Day(8)), (sp.Sprint.State, sp.Sprint.Progress, sp.Sprint.Start.Value, sp.Sprint.End.Value));
        }

        [Fact]
        public void ASprintInProgressWithNoHoursAndNoDatesShowsWithoutData()
        {
            Add(Project("p"), Theme("th", "p"), Epic("e", "th"), Sprint("sp", Day(4)),
                Story("s", "e", 1, 1, "sp"),
                Task("t1", "s", StateEnum.Done, 0), Task("t2", "s", StateEnum.ToDo, 0));

            TreeSprint sp = OnlyProject().Sprints.Single();

            // One task is done and one is not, so the sprint is in progress, yet zero total hours
            // give zero progress.
            Assert.Equal((StateEnum.InProgress, 0), (sp.Sprint.State, sp.Sprint.Progress));
            // The done task has no completion day, so the burndown has no last day and no results.
            Assert.Equal((1, 0, (DateTime?)null), (sp.Burndown.Days, sp.Burndown.Hours, sp.Burndown.LastDay));
            Assert.Empty(sp.Burndown.Results);
        }

        [Fact]
        public void AnUnsupportedDtoGivesAnErrorResult()
        {
            // Add, Update and Delete all take object, so a plain string reaches them. Each must
            // return a failed, non-concurrent result with a fixed message.
            foreach (Func<object, ScrumResult> op in new Func<object, ScrumResult>[] { scrum.Add, scrum.Update, scrum.Delete })
            {
                ScrumResult r = op("not a dto");
                Assert.Equal((true, "branerex: not supported type", false, false), (r.HasException, r.Exception, r.IsConcurrent, r.IsSuccess));
            }
        }
    }
}
