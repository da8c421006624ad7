/*
 * Walks through the program's jobs on one temporary repository file. Each test builds DTOs the way
 * the menus do, writes them through Scrum and checks the tree rebuilt afterwards. The fields scrum
 * and tree are shared by every helper, and writes go through Write, which reloads and refreshes
 * tree, so each lookup sees the latest write. Open replaces scrum with a new instance on the same
 * file, which lets a test reopen the file or hold two instances at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MellaRa.RallaLix;
using Xunit;

namespace MellaRa.Tests
{
    /// <summary>
    /// One test a job of the program, making the calls that its ModelMgr makes (Init and Load on
    /// open; each write followed by Load and GetTree) with the DTOs that its Model classes build.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a unique file, and Dispose removes it.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".psg");
        Scrum scrum;
        TreeRepository tree;

        public JobTests() => Open();

        public void Dispose() => File.Delete(file);

        /// <summary>
        /// A later Init on the same path opens the existing file, so earlier writes survive, as the
        /// first test shows.
        /// </summary>
        void Open()
        {
            scrum = new Scrum();
            Assert.True(scrum.Init("repo", file).IsSuccess);
            Assert.True(scrum.Load().IsSuccess);
            tree = scrum.GetTree();
        }

        /// <summary>
        /// Lookups read only tree. Without this reload and rebuild they would show the state from
        /// before the write.
        /// </summary>
        void Write(ScrumResult r)
        {
            Assert.True(r.IsSuccess, r.Exception);
            Assert.True(scrum.Load().IsSuccess);
            tree = scrum.GetTree();
        }

        /// <summary>
        /// Returns the DTO it added, so callers can take its id for children.
        /// </summary>
        T Add<T>(T dto) { Write(scrum.Add(dto)); return dto; }
        void Save(object dto) => Write(scrum.Update(dto));
        void Delete(object dto) => Write(scrum.Delete(dto));

        static string NewId() => Guid.NewGuid().ToString();
        static DateTime Day(int d) => new DateTime(2024, 3, d);

        // the DTOs of Repository.AddProjectCmd / Project.AddAboveCmd, Project.AddSprintCmd / Sprint.AddAboveCmd,
        // Backlog.AddThemeCmd / Theme.AddAboveCmd, Theme.AddEpicCmd / Epic.AddAboveCmd, Epic.AddStoryCmd / Story.AddAboveCmd,
        // Story.AddTaskCmd / Task.AddAboveCmd and Story.AddDefaultTaskCmd
        static ProjectDto NewProject(int position) => new ProjectDto(NewId(), "new Project", "", position, null, null, StateEnum.ToDo, 0, 0, 0, 0, 0, null, null, 0, 0);
        /// <summary>
        /// A new sprint has no available hours and no working days until edited. Across these
        /// builders, position 10000 puts an item after its peers, and a peer's position minus 1
        /// puts it just above that peer.
        /// </summary>
        static SprintDto NewSprint(string project, int position) => new SprintDto(NewId(), "new Sprint", "", position, null, new List<DateTime>(), project, StateEnum.ToDo, 0, null, null, 0, 0, null, null, null, null, null);
        static ThemeDto NewTheme(string project, int position) => new ThemeDto(NewId(), "new Theme", "", position, project, StateEnum.ToDo, 0, 0, 0, null, null, null);
        static EpicDto NewEpic(string theme, int position) => new EpicDto(NewId(), "new Epic", "", position, theme, StateEnum.ToDo, 0, 0, 0, null, null, null);
        static StoryDto NewStory(string epic, int position) => new StoryDto(NewId(), "new Story", "", position, null, 1, epic, "", null, StateEnum.ToDo, 0, 0, 0, null, null, null);
        static TaskDto NewTask(string story, int position) => new TaskDto(NewId(), "new Task", "", position, null, StateEnum.ToDo, null, null, story);
        /// <summary>
        /// The default task copies the story's name and description and estimates 8 hours per
        /// point, or none without points. For example, 3 points give 24 hours.
        /// </summary>
        static TaskDto DefaultTask(StoryDto s) => new TaskDto(NewId(), s.Name, s.Description, 10000, null, StateEnum.ToDo, s.Points == null ? null : (int?)(s.Points.Value * 8), null, s.Id);

        /// <summary>
        /// These lookups use Single, so a missing or repeated id fails the test.
        /// </summary>
        TreeProject Project(string id) => tree.Projects.Single(p => p.Project.Id == id);
        IEnumerable<TreeEpic> Epics(string project) => Project(project).Backlog.SelectMany(t => t.Epics);
        /// <summary>
        /// Stories are searched across every theme and epic of the project, so a story is still
        /// found after it moves to another epic.
        /// </summary>
        TreeStory Story(string project, string id) => Epics(project).SelectMany(e => e.Stories).Single(s => s.Story.Id == id);
        TreeSprint Sprint(string project, string id) => Project(project).Sprints.Single(s => s.Sprint.Id == id);

        // a project with one theme, epic and story, as the menus build them
        (string p, string th, string e, StoryDto s) Backlog()
        {
            var p = Add(NewProject(10000));
            var th = Add(NewTheme(p.Id, 10000));
            var e = Add(NewEpic(th.Id, 10000));
            return (p.Id, th.Id, e.Id, Add(NewStory(e.Id, 10000)));
        }

        [Fact]
        public void ARepositoryFileIsCreatedOnOpenAndKeepsItsContent()
        {
            // Init in the constructor has already created the file before anything is written.
            Assert.True(File.Exists(file));
            var p = Add(NewProject(10000));
            Open();
            Assert.Equal(p.Id, tree.Projects.Single().Project.Id);

            string other = file + ".txt";
            File.WriteAllText(other, "not a repository");
            // A file that isn't a repository makes Init fail with an exception, and the stray file
            // is removed either way.
            try { Assert.True(new Scrum().Init("other", other).HasException); }
            finally { File.Delete(other); }
        }

        [Fact]
        public void ProjectsAreAddedEditedMovedAndDeletedWithEverythingUnderThem()
        {
            var first = Add(NewProject(10000));
            var second = Add(NewProject(10000));
            // The second project's position minus 1 slots the new project in between, giving
            // first, above, second.
            var above = Add(NewProject(Project(second.Id).Project.Position - 1));
            Assert.Equal(new[] { first.Id, above.Id, second.Id }, tree.Projects.Select(p => p.Project.Id));

            Save(Project(first.Id).Project.SetName("Alpha").SetDescription("d").SetStart(Day(1)).SetEnd(Day(29)));
            ProjectDto edited = Project(first.Id).Project;
            Assert.Equal(("Alpha", "d", Day(1), Day(29)), (edited.Name, edited.Description, edited.Start.Value, edited.End.Value));

            ProjectDto moving = Project(second.Id).Project;
            // Lowering the position by three moves second above its neighbour, and the assertion
            // expects it still after first.
            Save(moving.SetPosition(moving.Position - 3));
            Assert.Equal(new[] { first.Id, second.Id, above.Id }, tree.Projects.Select(p => p.Project.Id));

            var th = Add(NewTheme(first.Id, 10000));
            // The nested calls run from the innermost outwards, adding epic, then story, then
            // task, each with the id just returned.
            Add(NewTask(Add(NewStory(Add(NewEpic(th.Id, 10000)).Id, 10000)).Id, 10000));
            Add(NewSprint(first.Id, 10000));
            // Deleting the project takes its theme, epic, story, task and sprint with it.
            // Reopening confirms two projects remain on file.
            Delete(Project(first.Id).Project);
            Assert.Equal(new[] { second.Id, above.Id }, tree.Projects.Select(p => p.Project.Id));
            Open();
            Assert.Equal(2, tree.Projects.Count());
        }

        [Fact]
        public void BacklogItemsAreAddedEditedMovedAndDroppedOntoAnotherParent()
        {
            var (p, th, e, s) = Backlog();
            // The theme's position minus 1 puts th2 before th.
            var th2 = Add(NewTheme(p, Project(p).Backlog.Single().Theme.Position - 1));
            Assert.Equal(new[] { th2.Id, th }, Project(p).Backlog.Select(t => t.Theme.Id));
            var e2 = Add(NewEpic(th2.Id, 10000));
            var s2 = Add(NewStory(e2.Id, 10000));

            Save(Story(p, s.Id).Story.SetName("Login").SetPoints(3).SetPriority(2));
            // The story now has 3 points, so the default task gets 24 hours and the name Login.
            var task = Add(DefaultTask(Story(p, s.Id).Story));
            var above = Add(NewTask(s.Id, Story(p, s.Id).Tasks.Single().Position - 1));
            Assert.Equal(("Login", 24), (task.Name, task.Hours.Value));
            Assert.Equal(new[] { above.Id, task.Id }, Story(p, s.Id).Tasks.Select(t => t.Id));

            // Task.State = Done stamps today; then the task moves down past its neighbour
            TaskDto t1 = Story(p, s.Id).Tasks.First();
            // The first task here is above, added just ahead of task.
            Save(t1.SetOwner("ann").SetHours(5).SetState(StateEnum.Done).SetCompleted(DateTime.Today));
            t1 = Story(p, s.Id).Tasks.First();
            // Adding 3 moves it past task, so it becomes the last task.
            Save(t1.SetPosition(t1.Position + 3));
            TaskDto moved = Story(p, s.Id).Tasks.Last();
            Assert.Equal((above.Id, "ann", 5, StateEnum.Done, DateTime.Today), (moved.Id, moved.Owner, moved.Hours.Value, moved.State, moved.Completed.Value));

            // the drops of ThemeTItem, EpicTItem and StoryTItem
            Save(Story(p, s.Id).Tasks.First().SetStory(s2.Id).SetPosition(10000));
            Save(Story(p, s.Id).Story.SetEpic(e2.Id).SetPosition(10000));
            Save(Epics(p).Single(x => x.Epic.Id == e).Epic.SetTheme(th2.Id).SetPosition(10000));
            // After the reorder the first task of s is task, so task moves to s2. Then s follows
            // s2 in e2, and e follows e2 in th2, leaving th empty.
            Assert.Equal(new[] { task.Id }, Story(p, s2.Id).Tasks.Select(t => t.Id));
            Assert.Equal(new[] { s2.Id, s.Id }, Epics(p).Single(x => x.Epic.Id == e2.Id).Stories.Select(x => x.Story.Id));
            Assert.Equal(new[] { e2.Id, e }, Project(p).Backlog.First().Epics.Select(x => x.Epic.Id));
            Assert.Empty(Project(p).Backlog.Last().Epics);
        }

        [Fact]
        public void TheStoryListShowsOpenStoriesWithPointsAndPriorityEditedInPlace()
        {
            var (p, th, e, s) = Backlog();
            var done = Add(NewStory(e, 10000));
            // A story whose only task is done counts as done. It leaves the open list while the
            // theme turns in progress.
            Add(NewTask(done.Id, 10000).SetState(StateEnum.Done).SetCompleted(Day(2)));

            Save(Story(p, s.Id).Story.SetPoints(5));
            Save(Story(p, s.Id).Story.SetPriority(3));

            TreeTheme theme = Project(p).Backlog.Single();
            Assert.Equal((th, StateEnum.InProgress), (theme.Theme.Id, theme.Theme.State.Value));
            var open = theme.Epics.Single().Stories.Where(x => x.Story.State != StateEnum.Done).Select(x => x.Story);
            // Only s stays open, carrying the points and priority saved in two separate writes.
            Assert.Equal(new[] { (s.Id, (int?)5, 3) }, open.Select(x => (x.Id, x.Points, x.Priority)));
        }

        [Fact]
        public void SprintsAreEditedPlannedAndDeletedWithTheirStoriesGoingBack()
        {
            var (p, th, e, s) = Backlog();
            var sprint = Add(NewSprint(p, 10000));
            // The second sprint is added just above the first.
            var above = Add(NewSprint(p, Sprint(p, sprint.Id).Sprint.Position - 1));
            Assert.Equal(new[] { above.Id, sprint.Id }, Project(p).Sprints.Select(x => x.Sprint.Id));

            Save(Sprint(p, sprint.Id).Sprint.SetName("S1").SetAvailableHours(40).SetWorkingDays(new[] { Day(4), Day(5) }));
            // The unassigned open story s is offered in the sprint's planning.
            Assert.Equal(new[] { s.Id }, Sprint(p, sprint.Id).Planning.Select(x => x.Id));
            // ticking the story in the planning view
            Save(Sprint(p, sprint.Id).Planning.Single().SetSprint(sprint.Id));

            TreeSprint planned = Sprint(p, sprint.Id);
            // Two working days give a burndown of two days.
            Assert.Equal(("S1", 40, 2), (planned.Sprint.Name, planned.Sprint.AvailableHours.Value, planned.Burndown.Days));
            Assert.Equal(s.Id, planned.Stories.Single().Story.Id);
            // Once assigned, s no longer appears in the other sprint's planning.
            Assert.Empty(Sprint(p, above.Id).Planning);

            Delete(planned.Sprint);
            // Deleting a sprint clears its stories' sprint, so s returns to the other sprint's
            // planning.
            Assert.Null(Story(p, s.Id).Story.Sprint);
            Assert.Equal(new[] { s.Id }, Sprint(p, above.Id).Planning.Select(x => x.Id));
        }

        [Fact]
        public void TheBoardMovesTasksAndWithdrawsAStory()
        {
            var (p, th, e, s) = Backlog();
            var sprint = Add(NewSprint(p, 10000));
            Save(Story(p, s.Id).Story.SetPoints(3).SetSprint(sprint.Id));
            var t1 = Add(NewTask(s.Id, 10000).SetHours(8));
            var t2 = Add(NewTask(s.Id, 10000).SetHours(4));

            // Board.SetTaskState; only a move to Done stamps today
            Save(Sprint(p, sprint.Id).Stories.Single().Tasks.First().SetState(StateEnum.InProgress));
            // Starting one task is enough to put both the story and the sprint in progress.
            Assert.Equal((StateEnum.InProgress, StateEnum.InProgress), (Story(p, s.Id).Story.State, Sprint(p, sprint.Id).Sprint.State));
            Save(Sprint(p, sprint.Id).Stories.Single().Tasks.First().SetState(StateEnum.Done).SetCompleted(DateTime.Today));
            StoryDto story = Story(p, s.Id).Story;
            // The first task is the 8-hour one: with it done, 8 of 12 hours is 66.7, shown as 66.
            // The story isn't done, so the sprint has no done story.
            Assert.Equal((StateEnum.InProgress, 66, 12, 8, 0), (story.State, story.Progress, story.Hours.Value, story.HoursDone.Value, Sprint(p, sprint.Id).Sprint.NrStoriesDone));

            // Story.SplitCmd: a copy outside the sprint takes the unfinished tasks
            string copy = NewId();
            // The copy carries the story's points, priority and epic but no sprint.
            Add(new StoryDto(copy, "Copy of " + story.Name, story.Description, story.Position + 1, story.Points, story.Priority, story.Epic, story.EpicName, null, StateEnum.ToDo, 0, 0, 0, 0, 0, null));
            foreach (TaskDto t in Story(p, s.Id).Tasks.Where(t => t.State != StateEnum.Done)) Save(t.SetStory(copy));

            SprintDto sp = Sprint(p, sprint.Id).Sprint;
            // With its open task moved out, s has only done work, so it is done. The sprint is
            // done too, with 3 points done.
            Assert.Equal((StateEnum.Done, 1, 1, 3), (sp.State, sp.NrStories, sp.NrStoriesDone, sp.PointsDone.Value));
            Assert.Equal(new[] { t1.Id }, Story(p, s.Id).Tasks.Select(t => t.Id));
            Assert.Equal(new[] { t2.Id }, Story(p, copy).Tasks.Select(t => t.Id));
            Assert.Null(Story(p, copy).Story.Sprint);
        }

        [Fact]
        public void TheProjectOverviewShowsPointsAndVelocity()
        {
            var (p, th, e, s) = Backlog();
            var other = Add(NewStory(e, 10000));
            var sprint = Add(NewSprint(p, 10000));
            Save(Sprint(p, sprint.Id).Sprint.SetAvailableHours(40).SetWorkingDays(new[] { Day(4) }));
            Save(Story(p, s.Id).Story.SetPoints(5).SetSprint(sprint.Id));
            Save(Story(p, other.Id).Story.SetPoints(3));
            Add(NewTask(s.Id, 10000).SetHours(8).SetState(StateEnum.Done).SetCompleted(Day(4)));
            Add(NewTask(other.Id, 10000).SetHours(8));

            ProjectDto project = Project(p).Project;
            // Project.PointsPerDay: points of done sprints over their days of 8 available hours
            Assert.Equal((8, 5, 5, 5), (project.Points.Value, project.PointsDone.Value, project.PointsGone, project.DaysGone));
            SprintDto listed = Project(p).Sprints.Single().Sprint;
            // The sprint counts only s, with all 5 of its points done.
            Assert.Equal((sprint.Id, 5, 5), (listed.Id, listed.Points.Value, listed.PointsDone.Value));
        }

        [Fact]
        public void AWriteFromAStaleCopyIsRefusedAsConcurrentUntilItReloads()
        {
            // mine keeps the first instance, while Open below replaces scrum with a second one on
            // the same file.
            var mine = scrum;
            var p = Add(NewProject(10000));
            Open();
            Save(tree.Projects.Single().Project.SetName("theirs"));

            // mine last loaded before the other instance's rename, so its write is refused as
            // concurrent.
            ScrumResult stale = mine.Update(p.SetName("mine"));
            Assert.Equal((true, false), (stale.IsConcurrent, stale.IsSuccess));
            Assert.True(mine.Load().IsSuccess);
            // After reloading, the same write succeeds, and the other instance sees it once it
            // reloads too.
            Assert.True(mine.Update(p.SetName("mine")).IsSuccess);
            Assert.True(scrum.Load().IsSuccess);
            Assert.Equal("mine", scrum.GetTree().Projects.Single().Project.Name);
        }
    }
}
