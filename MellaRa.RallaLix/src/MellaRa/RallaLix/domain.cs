/*
 * Defines four value records, for tasks, stories, epics and themes. Each holds its values in
 * internal fields that the class assigns only in its constructor, and exposes them through
 * get-only properties. A change is made by calling a Set method, which builds a fresh instance
 * that copies every field except the one replaced, so callers must keep the returned object. Every
 * type implements IEquatable and IStructuralEquatable, and hands hashing and the final equality
 * decision to helper classes under Equality. The parameterless GetHashCode routes through the F#
 * generic equality comparer. StoryDto, EpicDto and ThemeDto first compare a few fields directly
 * and call their helper only when those all match.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace MellaRa.RallaLix
{
    /// <summary>
    /// Task record. The nine fields below are filled positionally by the constructor and are never
    /// reassigned by this class; each Set method returns a copy instead.
    /// </summary>
    [Serializable]
    public sealed class TaskDto : IEquatable<TaskDto>, IStructuralEquatable
    {
        internal string taskId;
        internal string taskName;
        internal string taskDescription;
        internal int taskPosition;
        internal string taskOwner;
        internal StateEnum taskState;
        /// <summary>
        /// Nullable, so a task can exist with no hours recorded; SetHours(null) produces that state
        /// again.
        /// </summary>
        internal int? taskHours;
        /// <summary>
        /// Nullable completion time. It is independent of taskState, because nothing here sets or
        /// clears it when the state changes.
        /// </summary>
        internal DateTime? taskCompleted;
        internal string taskStory;

        /// <summary>
        /// Stores each argument exactly as given, with no checks. Null strings, negative positions
        /// and null hours or dates all pass through unchanged.
        /// </summary>
        public TaskDto(
            string id,
            string name,
            string description,
            int position,
            string owner,
            StateEnum state,
            int? hours,
            DateTime? completed,
            string story)
        {
            taskId = id;
            taskName = name;
            taskDescription = description;
            taskPosition = position;
            taskOwner = owner;
            taskState = state;
            taskHours = hours;
            taskCompleted = completed;
            taskStory = story;
        }

        /// <summary>
        /// Get-only properties. Code outside the assembly can read values but can change them only
        /// by building a new instance through a Set method.
        /// </summary>
        public string Id { get { return taskId; } }
        public string Name { get { return taskName; } }
        public string Description { get { return taskDescription; } }
        public int Position { get { return taskPosition; } }
        public string Owner { get { return taskOwner; } }
        public StateEnum State { get { return taskState; } }
        public int? Hours { get { return taskHours; } }
        public DateTime? Completed { get { return taskCompleted; } }
        public string Story { get { return taskStory; } }

        /// <summary>
        /// Returns a new task with only the name replaced; the receiver keeps its old name. A call
        /// whose result is discarded has no effect. For example, t.SetName("x") gives a task whose
        /// Id, Position, State and other values all equal t's.
        /// </summary>
        public TaskDto SetName(string n)
        {
            return new TaskDto(
                taskId,
                n,
                taskDescription,
                taskPosition,
                taskOwner,
                taskState,
                taskHours,
                taskCompleted,
                taskStory);
        }

        /// <summary>
        /// Copy with a new description; every other field is carried over from this instance.
        /// </summary>
        public TaskDto SetDescription(string d)
        {
            return new TaskDto(
                taskId,
                taskName,
                d,
                taskPosition,
                taskOwner,
                taskState,
                taskHours,
                taskCompleted,
                taskStory);
        }

        /// <summary>
        /// Copy with a new position. Siblings are not renumbered, so any reordering across several
        /// tasks needs one call per task.
        /// </summary>
        public TaskDto SetPosition(int p)
        {
            return new TaskDto(
                taskId,
                taskName,
                taskDescription,
                p,
                taskOwner,
                taskState,
                taskHours,
                taskCompleted,
                taskStory);
        }

        /// <summary>
        /// Copy with a new owner. Null is accepted and stored as is.
        /// </summary>
        public TaskDto SetOwner(string o)
        {
            return new TaskDto(
                taskId,
                taskName,
                taskDescription,
                taskPosition,
                o,
                taskState,
                taskHours,
                taskCompleted,
                taskStory);
        }

        /// <summary>
        /// Copy with a new state. taskCompleted is copied unchanged, so moving to any state neither
        /// stamps nor clears a completion time here.
        /// </summary>
        public TaskDto SetState(StateEnum s)
        {
            return new TaskDto(
                taskId,
                taskName,
                taskDescription,
                taskPosition,
                taskOwner,
                s,
                taskHours,
                taskCompleted,
                taskStory);
        }

        /// <summary>
        /// Copy with new hours. Passing null clears the value, and passing 3 gives Hours == 3 on
        /// the result only.
        /// </summary>
        public TaskDto SetHours(int? h)
        {
            return new TaskDto(
                taskId,
                taskName,
                taskDescription,
                taskPosition,
                taskOwner,
                taskState,
                h,
                taskCompleted,
                taskStory);
        }

        /// <summary>
        /// Copy with a new completion time. Null removes it.
        /// </summary>
        public TaskDto SetCompleted(DateTime? c)
        {
            return new TaskDto(
                taskId,
                taskName,
                taskDescription,
                taskPosition,
                taskOwner,
                taskState,
                taskHours,
                c,
                taskStory);
        }

        /// <summary>
        /// Copy pointing at a different story value. Only taskStory changes.
        /// </summary>
        public TaskDto SetStory(string s)
        {
            return new TaskDto(
                taskId,
                taskName,
                taskDescription,
                taskPosition,
                taskOwner,
                taskState,
                taskHours,
                taskCompleted,
                s);
        }

        /// <summary>
        /// Structural hash: passes the supplied comparer and this instance to the shared helper,
        /// with null as the third argument.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return Equality.TaskDtoComparer.ComputeHash(comp, this, null);
        }

        /// <summary>
        /// The default hash reuses the structural overload with the F# generic comparer, so both
        /// hash entry points go through the same helper call.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The as-cast turns null or any non-TaskDto object into null, which returns false before
        /// the helper is reached. A matching type is compared by the helper using comp.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            TaskDto other = obj as TaskDto;
            if (other != null)
            {
                return Equality.TaskDtoComparer.EqualsWithComparer(this, other, comp, null);
            }
            return false;
        }

        /// <summary>
        /// Passes obj to the helper with no local null test, so the outcome for a null argument is
        /// decided by EqualsDefault.
        /// </summary>
        public bool Equals(TaskDto obj)
        {
            return Equality.TaskDtoComparer.EqualsDefault(this, obj, null);
        }

        /// <summary>
        /// Null or a different type gives false. Otherwise the typed overload above makes the
        /// decision.
        /// </summary>
        public override bool Equals(object obj)
        {
            TaskDto other = obj as TaskDto;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }


    /// <summary>
    /// Story record. It has sixteen fields, including counters and nullable hours, and Set methods
    /// exist only for the editable descriptive fields. The counters, state and dates can be changed
    /// only by calling the constructor.
    /// </summary>
    [Serializable]
    public sealed class StoryDto : IEquatable<StoryDto>, IStructuralEquatable
    {
        internal string storyId;
        internal string storyName;
        internal string storyDescription;
        internal int storyPosition;
        internal int? storyPoints;
        internal int storyPriority;
        internal string storyEpic;
        /// <summary>
        /// Kept apart from storyEpic. SetEpic replaces only storyEpic and leaves this value as it
        /// was.
        /// </summary>
        internal string storyEpicName;
        internal string storySprint;
        internal StateEnum storyState;
        /// <summary>
        /// Stored as given. This class does not derive it from the task counts or hours.
        /// </summary>
        internal int storyProgress;
        /// <summary>
        /// Two task counters stored independently. No check ties storyNrTasksDone to storyNrTasks.
        /// </summary>
        internal int storyNrTasks;
        internal int storyNrTasksDone;
        internal int? storyHours;
        internal int? storyHoursDone;
        internal DateTime? storyCompleted;

        /// <summary>
        /// Assigns all sixteen arguments positionally. position, priority, progress, nrTasks and
        /// nrTasksDone are all int, so swapping two of them in a call still compiles and stores
        /// them under the wrong names.
        /// </summary>
        public StoryDto(
            string id,
            string name,
            string description,
            int position,
            int? points,
            int priority,
            string epic,
            string epicName,
            string sprint,
            StateEnum state,
            int progress,
            int nrTasks,
            int nrTasksDone,
            int? hours,
            int? hoursDone,
            DateTime? completed)
        {
            storyId = id;
            storyName = name;
            storyDescription = description;
            storyPosition = position;
            storyPoints = points;
            storyPriority = priority;
            storyEpic = epic;
            storyEpicName = epicName;
            storySprint = sprint;
            storyState = state;
            storyProgress = progress;
            storyNrTasks = nrTasks;
            storyNrTasksDone = nrTasksDone;
            storyHours = hours;
            storyHoursDone = hoursDone;
            storyCompleted = completed;
        }

        public string Id { get { return storyId; } }
        public string Name { get { return storyName; } }
        public string Description { get { return storyDescription; } }
        public int Position { get { return storyPosition; } }
        public int? Points { get { return storyPoints; } }
        public int Priority { get { return storyPriority; } }
        public string Epic { get { return storyEpic; } }
        public string EpicName { get { return storyEpicName; } }
        public string Sprint { get { return storySprint; } }
        public StateEnum State { get { return storyState; } }
        public int Progress { get { return storyProgress; } }
        public int NrTasks { get { return storyNrTasks; } }
        public int NrTasksDone { get { return storyNrTasksDone; } }
        public int? Hours { get { return storyHours; } }
        public int? HoursDone { get { return storyHoursDone; } }
        public DateTime? Completed { get { return storyCompleted; } }

        /// <summary>
        /// Returns a new story with only the name replaced; counters, hours, state and completion
        /// are copied unchanged.
        /// </summary>
        public StoryDto SetName(string n)
        {
            return new StoryDto(
                storyId,
                n,
                storyDescription,
                storyPosition,
                storyPoints,
                storyPriority,
                storyEpic,
                storyEpicName,
                storySprint,
                storyState,
                storyProgress,
                storyNrTasks,
                storyNrTasksDone,
                storyHours,
                storyHoursDone,
                storyCompleted);
        }

        /// <summary>
        /// Copy with a new description; the other fifteen fields are copied from this instance.
        /// </summary>
        public StoryDto SetDescription(string d)
        {
            return new StoryDto(
                storyId,
                storyName,
                d,
                storyPosition,
                storyPoints,
                storyPriority,
                storyEpic,
                storyEpicName,
                storySprint,
                storyState,
                storyProgress,
                storyNrTasks,
                storyNrTasksDone,
                storyHours,
                storyHoursDone,
                storyCompleted);
        }

        /// <summary>
        /// Copy with a new position, leaving priority untouched even though both are ints.
        /// </summary>
        public StoryDto SetPosition(int p)
        {
            return new StoryDto(
                storyId,
                storyName,
                storyDescription,
                p,
                storyPoints,
                storyPriority,
                storyEpic,
                storyEpicName,
                storySprint,
                storyState,
                storyProgress,
                storyNrTasks,
                storyNrTasksDone,
                storyHours,
                storyHoursDone,
                storyCompleted);
        }

        /// <summary>
        /// Copy with new points. Null clears them, and Equals then treats null and null as equal
        /// but null and 5 as different.
        /// </summary>
        public StoryDto SetPoints(int? p)
        {
            return new StoryDto(
                storyId,
                storyName,
                storyDescription,
                storyPosition,
                p,
                storyPriority,
                storyEpic,
                storyEpicName,
                storySprint,
                storyState,
                storyProgress,
                storyNrTasks,
                storyNrTasksDone,
                storyHours,
                storyHoursDone,
                storyCompleted);
        }

        /// <summary>
        /// Copy with a new priority. No range is enforced, so negative values are stored.
        /// </summary>
        public StoryDto SetPriority(int p)
        {
            return new StoryDto(
                storyId,
                storyName,
                storyDescription,
                storyPosition,
                storyPoints,
                p,
                storyEpic,
                storyEpicName,
                storySprint,
                storyState,
                storyProgress,
                storyNrTasks,
                storyNrTasksDone,
                storyHours,
                storyHoursDone,
                storyCompleted);
        }

        /// <summary>
        /// Copy with a new epic reference. storyEpicName is carried over unchanged, so the two can
        /// disagree until a new instance is built through the constructor.
        /// </summary>
        public StoryDto SetEpic(string e)
        {
            return new StoryDto(
                storyId,
                storyName,
                storyDescription,
                storyPosition,
                storyPoints,
                storyPriority,
                e,
                storyEpicName,
                storySprint,
                storyState,
                storyProgress,
                storyNrTasks,
                storyNrTasksDone,
                storyHours,
                storyHoursDone,
                storyCompleted);
        }

        /// <summary>
        /// Copy with a new sprint value. Null is stored as given.
        /// </summary>
        public StoryDto SetSprint(string s)
        {
            return new StoryDto(
                storyId,
                storyName,
                storyDescription,
                storyPosition,
                storyPoints,
                storyPriority,
                storyEpic,
                storyEpicName,
                s,
                storyState,
                storyProgress,
                storyNrTasks,
                storyNrTasksDone,
                storyHours,
                storyHoursDone,
                storyCompleted);
        }

        /// <summary>
        /// Structural hash computed by the story helper from comp and this instance, with null as
        /// the third argument.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return Equality.StoryDtoComparer.ComputeHash(comp, this, null);
        }

        /// <summary>
        /// Default hash routed through the structural overload with the F# generic comparer.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks id, name, description, position, points, priority and epic in that order, and
        /// &amp;&amp; stops at the first mismatch. The static string.Equals is ordinal and treats
        /// two nulls as equal, and it ignores comp. comp reaches only the helper, which runs after
        /// all seven direct checks pass. Example: two stories that differ only in position return
        /// false before the helper is called.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            StoryDto other = obj as StoryDto;
            if (other == null)
            {
                return false;
            }
            return string.Equals(storyId, other.storyId)
                && string.Equals(storyName, other.storyName)
                && string.Equals(storyDescription, other.storyDescription)
                && storyPosition == other.storyPosition
                && storyPoints.Equals(other.storyPoints)
                && storyPriority == other.storyPriority
                && string.Equals(storyEpic, other.storyEpic)
                && Equality.StoryDtoComparer.EqualsWithComparer(this, other, comp, null);
        }

        /// <summary>
        /// A null argument gives false. The direct checks cover id, name, description, position,
        /// points and priority, but not storyEpic. Every other field is decided by EqualsDefault.
        /// </summary>
        public bool Equals(StoryDto obj)
        {
            if (obj == null)
            {
                return false;
            }
            return string.Equals(storyId, obj.storyId)
                && string.Equals(storyName, obj.storyName)
                && string.Equals(storyDescription, obj.storyDescription)
                && storyPosition == obj.storyPosition
                && storyPoints.Equals(obj.storyPoints)
                && storyPriority == obj.storyPriority
                && Equality.StoryDtoComparer.EqualsDefault(this, obj, null);
        }

        /// <summary>
        /// Null or a non-StoryDto gives false. Otherwise the typed overload makes the decision.
        /// </summary>
        public override bool Equals(object obj)
        {
            StoryDto other = obj as StoryDto;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }


    /// <summary>
    /// Epic record with a nullable state, story counters and nullable points. Only name,
    /// description, position and theme have Set methods.
    /// </summary>
    [Serializable]
    public sealed class EpicDto : IEquatable<EpicDto>, IStructuralEquatable
    {
        internal string epicId;
        internal string epicName;
        internal string epicDescription;
        internal int epicPosition;
        internal string epicTheme;
        /// <summary>
        /// Nullable, unlike the task and story state fields, so an epic can carry no state at all.
        /// </summary>
        internal StateEnum? epicState;
        internal int epicProgress;
        internal int epicNrStories;
        /// <summary>
        /// Stored as given, with no check against epicNrStories or epicProgress.
        /// </summary>
        internal int epicNrStoriesDone;
        internal int? epicPoints;
        internal int? epicPointsDone;
        internal DateTime? epicCompleted;

        /// <summary>
        /// Assigns all twelve arguments positionally without validation. progress, nrStories and
        /// nrStoriesDone are adjacent ints, so their order in a call matters.
        /// </summary>
        public EpicDto(
            string id,
            string name,
            string description,
            int position,
            string theme,
            StateEnum? state,
            int progress,
            int nrStories,
            int nrStoriesDone,
            int? points,
            int? pointsDone,
            DateTime? completed)
        {
            epicId = id;
            epicName = name;
            epicDescription = description;
            epicPosition = position;
            epicTheme = theme;
            epicState = state;
            epicProgress = progress;
            epicNrStories = nrStories;
            epicNrStoriesDone = nrStoriesDone;
            epicPoints = points;
            epicPointsDone = pointsDone;
            epicCompleted = completed;
        }

        public string Id { get { return epicId; } }
        public string Name { get { return epicName; } }
        public string Description { get { return epicDescription; } }
        public int Position { get { return epicPosition; } }
        public string Theme { get { return epicTheme; } }
        public StateEnum? State { get { return epicState; } }
        public int Progress { get { return epicProgress; } }
        public int NrStories { get { return epicNrStories; } }
        public int NrStoriesDone { get { return epicNrStoriesDone; } }
        public int? Points { get { return epicPoints; } }
        public int? PointsDone { get { return epicPointsDone; } }
        public DateTime? Completed { get { return epicCompleted; } }

        /// <summary>
        /// Returns a new epic with only the name replaced; state, counters and points are copied
        /// from this instance.
        /// </summary>
        public EpicDto SetName(string n)
        {
            return new EpicDto(
                epicId,
                n,
                epicDescription,
                epicPosition,
                epicTheme,
                epicState,
                epicProgress,
                epicNrStories,
                epicNrStoriesDone,
                epicPoints,
                epicPointsDone,
                epicCompleted);
        }

        /// <summary>
        /// Copy with a new description; all other fields are carried over.
        /// </summary>
        public EpicDto SetDescription(string d)
        {
            return new EpicDto(
                epicId,
                epicName,
                d,
                epicPosition,
                epicTheme,
                epicState,
                epicProgress,
                epicNrStories,
                epicNrStoriesDone,
                epicPoints,
                epicPointsDone,
                epicCompleted);
        }

        /// <summary>
        /// Copy with a new position. No other epic is adjusted.
        /// </summary>
        public EpicDto SetPosition(int p)
        {
            return new EpicDto(
                epicId,
                epicName,
                epicDescription,
                p,
                epicTheme,
                epicState,
                epicProgress,
                epicNrStories,
                epicNrStoriesDone,
                epicPoints,
                epicPointsDone,
                epicCompleted);
        }

        /// <summary>
        /// Copy pointing at a different theme value. Only epicTheme changes.
        /// </summary>
        public EpicDto SetTheme(string t)
        {
            return new EpicDto(
                epicId,
                epicName,
                epicDescription,
                epicPosition,
                t,
                epicState,
                epicProgress,
                epicNrStories,
                epicNrStoriesDone,
                epicPoints,
                epicPointsDone,
                epicCompleted);
        }

        /// <summary>
        /// Structural hash delegated to the epic helper with comp, this instance and null.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return Equality.EpicComparer.ComputeHash(comp, this, null);
        }

        /// <summary>
        /// Default hash routed through the structural overload with the F# generic comparer.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Ordinal checks on id, name and description come first. Any mismatch returns false
        /// without calling the helper, and comp is used only inside the helper call.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            EpicDto other = obj as EpicDto;
            if (other == null)
            {
                return false;
            }
            return string.Equals(epicId, other.epicId)
                && string.Equals(epicName, other.epicName)
                && string.Equals(epicDescription, other.epicDescription)
                && Equality.EpicComparer.EqualsWithComparer(this, other, comp, null);
        }

        /// <summary>
        /// A null argument gives false. Only id and name are compared directly, and description and
        /// the rest are left to EqualsDefault.
        /// </summary>
        public bool Equals(EpicDto obj)
        {
            if (obj == null)
            {
                return false;
            }
            return string.Equals(epicId, obj.epicId)
                && string.Equals(epicName, obj.epicName)
                && Equality.EpicComparer.EqualsDefault(this, obj, null);
        }

        /// <summary>
        /// Null or a non-EpicDto gives false. Otherwise the typed overload decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            EpicDto other = obj as EpicDto;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }


    /// <summary>
    /// Theme record with the same shape as EpicDto, but holding a project value where the epic
    /// holds a theme. Set methods cover only name, description and position.
    /// </summary>
    [Serializable]
    public sealed class ThemeDto : IEquatable<ThemeDto>, IStructuralEquatable
    {
        internal string themeId;
        internal string themeName;
        internal string themeDescription;
        internal int themePosition;
        internal string themeProject;
        /// <summary>
        /// Nullable state, so a theme may have none.
        /// </summary>
        internal StateEnum? themeState;
        internal int themeProgress;
        internal int themeNrStories;
        internal int themeNrStoriesDone;
        internal int? themePoints;
        internal int? themePointsDone;
        internal DateTime? themeCompleted;

        /// <summary>
        /// Assigns all twelve arguments as given. The int arguments progress, nrStories and
        /// nrStoriesDone must be passed in declared order.
        /// </summary>
        public ThemeDto(
            string id,
            string name,
            string description,
            int position,
            string project,
            StateEnum? state,
            int progress,
            int nrStories,
            int nrStoriesDone,
            int? points,
            int? pointsDone,
            DateTime? completed)
        {
            themeId = id;
            themeName = name;
            themeDescription = description;
            themePosition = position;
            themeProject = project;
            themeState = state;
            themeProgress = progress;
            themeNrStories = nrStories;
            themeNrStoriesDone = nrStoriesDone;
            themePoints = points;
            themePointsDone = pointsDone;
            themeCompleted = completed;
        }

        public string Id { get { return themeId; } }
        public string Name { get { return themeName; } }
        public string Description { get { return themeDescription; } }
        public int Position { get { return themePosition; } }
        public string Project { get { return themeProject; } }
        public StateEnum? State { get { return themeState; } }
        public int Progress { get { return themeProgress; } }
        public int NrStories { get { return themeNrStories; } }
        public int NrStoriesDone { get { return themeNrStoriesDone; } }
        public int? Points { get { return themePoints; } }
        public int? PointsDone { get { return themePointsDone; } }
        public DateTime? Completed { get { return themeCompleted; } }

        /// <summary>
        /// Returns a new theme with only the name replaced; the project, state, counters and points
        /// are copied.
        /// </summary>
        public ThemeDto SetName(string n)
        {
            return new ThemeDto(
                themeId,
                n,
                themeDescription,
                themePosition,
                themeProject,
                themeState,
                themeProgress,
                themeNrStories,
                themeNrStoriesDone,
                themePoints,
                themePointsDone,
                themeCompleted);
        }

        /// <summary>
        /// Copy with a new description; every other field comes from this instance.
        /// </summary>
        public ThemeDto SetDescription(string d)
        {
            return new ThemeDto(
                themeId,
                themeName,
                d,
                themePosition,
                themeProject,
                themeState,
                themeProgress,
                themeNrStories,
                themeNrStoriesDone,
                themePoints,
                themePointsDone,
                themeCompleted);
        }

        /// <summary>
        /// Copy with a new position. Other themes are not renumbered.
        /// </summary>
        public ThemeDto SetPosition(int p)
        {
            return new ThemeDto(
                themeId,
                themeName,
                themeDescription,
                p,
                themeProject,
                themeState,
                themeProgress,
                themeNrStories,
                themeNrStoriesDone,
                themePoints,
                themePointsDone,
                themeCompleted);
        }

        /// <summary>
        /// Structural hash from the theme helper's GetThemeDtoHashCode, given comp, this instance
        /// and null.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return Equality.ThemeDtoEquality.GetThemeDtoHashCode(comp, this, null);
        }

        /// <summary>
        /// Default hash routed through the structural overload with the F# generic comparer.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Ordinal checks on id, name and description run first, and the first mismatch returns
        /// false. Only after all three match does EqualsThemeFields receive comp.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            ThemeDto other = obj as ThemeDto;
            if (other == null)
            {
                return false;
            }
            return string.Equals(themeId, other.themeId)
                && string.Equals(themeName, other.themeName)
                && string.Equals(themeDescription, other.themeDescription)
                && Equality.ThemeDtoEquality.EqualsThemeFields(this, other, comp, null);
        }

        /// <summary>
        /// A null argument gives false. Id and name are compared directly, and the remaining fields
        /// are decided by EqualsThemeDto.
        /// </summary>
        public bool Equals(ThemeDto obj)
        {
            if (obj == null)
            {
                return false;
            }
            return string.Equals(themeId, obj.themeId)
                && string.Equals(themeName, obj.themeName)
                && Equality.ThemeDtoEquality.EqualsThemeDto(this, obj, null);
        }

        /// <summary>
        /// Null or a non-ThemeDto gives false. Otherwise the typed overload makes the decision.
        /// </summary>
        public override bool Equals(object obj)
        {
            ThemeDto other = obj as ThemeDto;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
