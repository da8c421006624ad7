/*
 * Builds a nested tree of data objects for Scrum work, and a separate result record.
 * TreeRepository holds TreeProject nodes. Each project holds a backlog of TreeTheme nodes and a
 * list of TreeSprint nodes; themes hold TreeEpic nodes; epics and sprints hold TreeStory nodes;
 * and each story holds its TaskDto items. Every node is an immutable F# record that pairs one DTO
 * with its child sequences, and every node builds equality and hashing from those same fields.
 * ScrumResult is a flat record of outcome flags and an exception text, and it also supports
 * ordering through Equality.ResultComparer.
 */
namespace MellaRa.RallaLix
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using MellaRa.RallaLix;

    /// <summary>
    /// The leaf node of the tree: one StoryDto with the tasks that belong to it. Equality and
    /// hashing cover both fields, so two instances differ as soon as either the story or the task
    /// sequence compares unequal.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TreeStory : IEquatable<TreeStory>, IStructuralEquatable
    {
        /// <summary>
        /// Backing fields are internal and no setters are exposed. Code outside the assembly can
        /// only read them through the properties, while code inside the assembly can still reassign
        /// them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal StoryDto story;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IEnumerable<TaskDto> tasks;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public StoryDto Story
        {
            get
            {
                return this.story;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public IEnumerable<TaskDto> Tasks
        {
            get
            {
                return this.tasks;
            }
        }

        /// <summary>
        /// Stores both arguments exactly as given, with no null check. The sequence reference
        /// itself is kept, so later changes to a mutable collection passed in show through Tasks.
        /// </summary>
        public TreeStory(StoryDto story, IEnumerable<TaskDto> tasks)
        {
            this.story = story;
            this.tasks = tasks;
        }

        /// <summary>
        /// Mixes the field hashes from last field to first, tasks and then story. Each step
        /// computes the constant plus the field hash plus (num &lt;&lt; 6) + (num &gt;&gt; 2).
        /// Overflow wraps in the default unchecked context instead of throwing. Example: num starts
        /// at 0, so the shift terms are 0 and the first step is just -1640531527 plus the tasks
        /// hash. That value is then shifted and folded into the story step.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IEnumerable<TaskDto>>(comp, this.tasks) + ((num << 6) + (num >> 2)));
            return (-1640531527 + (this.story.GetHashCode(comp) + ((num << 6) + (num >> 2))));
        }

        /// <summary>
        /// Routes through the comparer overload with the F# generic equality comparer, so both
        /// GetHashCode overloads give the same value.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// This is the structural overload reached through IStructuralEquatable. The story DTO is
        /// compared first, and the task sequences are compared only when the stories match. A null
        /// obj, or one that is not a TreeStory, gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null);
            }
            TreeStory story = obj as TreeStory;
            if (story != null)
            {
                if (!this.story.Equals(story.story, comp))
                {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IEnumerable<TaskDto>>(comp, this.tasks, story.tasks);
            }
            return false;
        }

        /// <summary>
        /// This typed overload compares the story with its own Equals and the task sequences with
        /// F# generic equality, ignoring any external comparer.
        /// </summary>
        public bool Equals(TreeStory obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            if (obj == null)
            {
                return false;
            }
            if (!this.story.Equals(obj.story))
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IEnumerable<TaskDto>>(this.tasks, obj.tasks);
        }

        /// <summary>
        /// Anything that is not a TreeStory, including null, is unequal; otherwise the call defers
        /// to the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            TreeStory story = obj as TreeStory;
            if (story != null)
            {
                return this.Equals(story);
            }
            return false;
        }
    }

    /// <summary>
    /// Groups one EpicDto with its TreeStory children. Equality and hashing follow the same
    /// two-field pattern as TreeStory, with the stories sequence in place of the tasks.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TreeEpic : IEquatable<TreeEpic>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal EpicDto epic;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IEnumerable<TreeStory> stories;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public EpicDto Epic
        {
            get
            {
                return this.epic;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public IEnumerable<TreeStory> Stories
        {
            get
            {
                return this.stories;
            }
        }

        /// <summary>
        /// Keeps the given stories sequence by reference; nothing checks that it is non-null or
        /// non-empty.
        /// </summary>
        public TreeEpic(EpicDto epic, IEnumerable<TreeStory> stories)
        {
            this.epic = epic;
            this.stories = stories;
        }

        /// <summary>
        /// As in TreeStory, the child sequence is hashed before the DTO. Swapping the two steps
        /// changes every resulting hash value, because the first result is shifted into the second.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IEnumerable<TreeStory>>(comp, this.stories) + ((num << 6) + (num >> 2)));
            return (-1640531527 + (this.epic.GetHashCode(comp) + ((num << 6) + (num >> 2))));
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Short-circuits on the epic DTO, so the stories sequence is only examined when the epics
        /// already match. The comparer is passed down to both comparisons.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null);
            }
            TreeEpic epic = obj as TreeEpic;
            if (epic != null)
            {
                if (!this.epic.Equals(epic.epic, comp))
                {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IEnumerable<TreeStory>>(comp, this.stories, epic.stories);
            }
            return false;
        }

        /// <summary>
        /// The typed path mirrors the comparer path: the epic first, then the stories by F# generic
        /// equality.
        /// </summary>
        public bool Equals(TreeEpic obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            if (obj == null)
            {
                return false;
            }
            if (!this.epic.Equals(obj.epic))
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IEnumerable<TreeStory>>(this.stories, obj.stories);
        }

        /// <summary>
        /// The type test happens before any field access, so unrelated types return false without
        /// touching epic or stories.
        /// </summary>
        public override bool Equals(object obj)
        {
            TreeEpic epic = obj as TreeEpic;
            if (epic != null)
            {
                return this.Equals(epic);
            }
            return false;
        }
    }

    /// <summary>
    /// Groups one ThemeDto with its epics. TreeProject keeps a sequence of these nodes as its
    /// backlog.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TreeTheme : IEquatable<TreeTheme>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ThemeDto theme;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IEnumerable<TreeEpic> epics;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public ThemeDto Theme
        {
            get
            {
                return this.theme;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public IEnumerable<TreeEpic> Epics
        {
            get
            {
                return this.epics;
            }
        }

        public TreeTheme(ThemeDto theme, IEnumerable<TreeEpic> epics)
        {
            this.theme = theme;
            this.epics = epics;
        }

        /// <summary>
        /// Two-step mix, with epics first and theme last. Example: if the epics hash were 0, the
        /// first step would leave num at -1640531527, and the theme step would add the shifted
        /// forms of that number to the theme hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IEnumerable<TreeEpic>>(comp, this.epics) + ((num << 6) + (num >> 2)));
            return (-1640531527 + (this.theme.GetHashCode(comp) + ((num << 6) + (num >> 2))));
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The theme DTO must match under comp before the epics sequences are compared with the
        /// same comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null);
            }
            TreeTheme theme = obj as TreeTheme;
            if (theme != null)
            {
                if (!this.theme.Equals(theme.theme, comp))
                {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IEnumerable<TreeEpic>>(comp, this.epics, theme.epics);
            }
            return false;
        }

        /// <summary>
        /// Returns false for a null argument before any field is read; the theme is then compared
        /// ahead of the epics.
        /// </summary>
        public bool Equals(TreeTheme obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            if (obj == null)
            {
                return false;
            }
            if (!this.theme.Equals(obj.theme))
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IEnumerable<TreeEpic>>(this.epics, obj.epics);
        }

        public override bool Equals(object obj)
        {
            TreeTheme theme = obj as TreeTheme;
            if (theme != null)
            {
                return this.Equals(theme);
            }
            return false;
        }
    }

    /// <summary>
    /// Sprint node with four fields: the SprintDto, its BurndownDto, Planning as bare StoryDto
    /// values with no tasks attached, and Stories as TreeStory nodes that carry their tasks.
    /// Nothing here links entries in Planning to entries in Stories.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TreeSprint : IEquatable<TreeSprint>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SprintDto sprint;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BurndownDto burndown;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IEnumerable<StoryDto> planning;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IEnumerable<TreeStory> stories;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public SprintDto Sprint
        {
            get
            {
                return this.sprint;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public BurndownDto Burndown
        {
            get
            {
                return this.burndown;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public IEnumerable<StoryDto> Planning
        {
            get
            {
                return this.planning;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public IEnumerable<TreeStory> Stories
        {
            get
            {
                return this.stories;
            }
        }

        /// <summary>
        /// Arguments are stored in declaration order and match the field indices 0 to 3 given in
        /// the CompilationMapping attributes on the properties.
        /// </summary>
        public TreeSprint(SprintDto sprint, BurndownDto burndown, IEnumerable<StoryDto> planning, IEnumerable<TreeStory> stories)
        {
            this.sprint = sprint;
            this.burndown = burndown;
            this.planning = planning;
            this.stories = stories;
        }

        /// <summary>
        /// Four-step hash, again from the last field to the first: stories, planning, burndown,
        /// then sprint. Each step feeds the running value through (num &lt;&lt; 6) + (num &gt;&gt;
        /// 2) before adding the next field hash. The same four field hashes in a different order
        /// therefore give a different result.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IEnumerable<TreeStory>>(comp, this.stories) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IEnumerable<StoryDto>>(comp, this.planning) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.burndown.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return (-1640531527 + (this.sprint.GetHashCode(comp) + ((num << 6) + (num >> 2))));
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks fields in declaration order (sprint, burndown, planning, stories) and returns
        /// false at the first mismatch. The two sequence comparisons use the supplied comparer, and
        /// the DTO comparisons also receive it.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null);
            }
            TreeSprint sprint = obj as TreeSprint;
            if (sprint != null)
            {
                if (!this.sprint.Equals(sprint.sprint, comp))
                {
                    return false;
                }
                if (!this.burndown.Equals(sprint.burndown, comp))
                {
                    return false;
                }
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IEnumerable<StoryDto>>(comp, this.planning, sprint.planning))
                {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IEnumerable<TreeStory>>(comp, this.stories, sprint.stories);
            }
            return false;
        }

        /// <summary>
        /// Same four checks in the same order as the comparer overload, using plain Equals for the
        /// DTOs and F# generic equality for both sequences.
        /// </summary>
        public bool Equals(TreeSprint obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            if (obj == null)
            {
                return false;
            }
            if (!this.sprint.Equals(obj.sprint))
            {
                return false;
            }
            if (!this.burndown.Equals(obj.burndown))
            {
                return false;
            }
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IEnumerable<StoryDto>>(this.planning, obj.planning))
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IEnumerable<TreeStory>>(this.stories, obj.stories);
        }

        /// <summary>
        /// Casts with as, so a null or foreign object yields false rather than an exception.
        /// </summary>
        public override bool Equals(object obj)
        {
            TreeSprint sprint = obj as TreeSprint;
            if (sprint != null)
            {
                return this.Equals(sprint);
            }
            return false;
        }
    }


    /// <summary>
    /// Project node: a ProjectDto, its backlog as TreeTheme nodes, and its sprints as TreeSprint
    /// nodes. Both branches can hold TreeStory nodes, and equality compares each branch on its own
    /// without relating them.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TreeProject : IEquatable<TreeProject>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ProjectDto project;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IEnumerable<TreeTheme> backlog;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IEnumerable<TreeSprint> sprints;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public ProjectDto Project
        {
            get
            {
                return this.project;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public IEnumerable<TreeTheme> Backlog
        {
            get
            {
                return this.backlog;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public IEnumerable<TreeSprint> Sprints
        {
            get
            {
                return this.sprints;
            }
        }

        public TreeProject(ProjectDto project, IEnumerable<TreeTheme> backlog, IEnumerable<TreeSprint> sprints)
        {
            this.project = project;
            this.backlog = backlog;
            this.sprints = sprints;
        }

        /// <summary>
        /// Three-step mix: sprints, then backlog, then the project DTO last. The order matches the
        /// reverse of the declared fields, as in the other nodes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IEnumerable<TreeSprint>>(comp, this.sprints) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IEnumerable<TreeTheme>>(comp, this.backlog) + ((num << 6) + (num >> 2)));
            return (-1640531527 + (this.project.GetHashCode(comp) + ((num << 6) + (num >> 2))));
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares project, then backlog, then sprints, stopping at the first difference; each
        /// step uses the supplied comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null);
            }
            TreeProject project = obj as TreeProject;
            if (project != null)
            {
                if (!this.project.Equals(project.project, comp))
                {
                    return false;
                }
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IEnumerable<TreeTheme>>(comp, this.backlog, project.backlog))
                {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IEnumerable<TreeSprint>>(comp, this.sprints, project.sprints);
            }
            return false;
        }

        /// <summary>
        /// The typed overload follows the same order and uses F# generic equality for the two child
        /// sequences.
        /// </summary>
        public bool Equals(TreeProject obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            if (obj == null)
            {
                return false;
            }
            if (!this.project.Equals(obj.project))
            {
                return false;
            }
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IEnumerable<TreeTheme>>(this.backlog, obj.backlog))
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IEnumerable<TreeSprint>>(this.sprints, obj.sprints);
        }

        public override bool Equals(object obj)
        {
            TreeProject project = obj as TreeProject;
            if (project != null)
            {
                return this.Equals(project);
            }
            return false;
        }
    }

    /// <summary>
    /// Root of the tree: one RepositoryDto and its projects. Comparing two roots starts at the
    /// repository DTO. At each level the child sequence is handed to F# generic equality, which
    /// decides how its elements are compared.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TreeRepository : IEquatable<TreeRepository>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal RepositoryDto repository;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IEnumerable<TreeProject> projects;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public RepositoryDto Repository
        {
            get
            {
                return this.repository;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public IEnumerable<TreeProject> Projects
        {
            get
            {
                return this.projects;
            }
        }

        public TreeRepository(RepositoryDto repository, IEnumerable<TreeProject> projects)
        {
            this.repository = repository;
            this.projects = projects;
        }

        /// <summary>
        /// Same shift-and-add mix as the lower nodes, with the projects hashed before the
        /// repository DTO.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IEnumerable<TreeProject>>(comp, this.projects) + ((num << 6) + (num >> 2)));
            return (-1640531527 + (this.repository.GetHashCode(comp) + ((num << 6) + (num >> 2))));
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false on a repository mismatch before the projects sequences are compared.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null);
            }
            TreeRepository repository = obj as TreeRepository;
            if (repository != null)
            {
                if (!this.repository.Equals(repository.repository, comp))
                {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IEnumerable<TreeProject>>(comp, this.projects, repository.projects);
            }
            return false;
        }

        /// <summary>
        /// A null argument gives false; otherwise the repository is compared, then projects by F#
        /// generic equality.
        /// </summary>
        public bool Equals(TreeRepository obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            if (obj == null)
            {
                return false;
            }
            if (!this.repository.Equals(obj.repository))
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IEnumerable<TreeProject>>(this.projects, obj.projects);
        }

        public override bool Equals(object obj)
        {
            TreeRepository repository = obj as TreeRepository;
            if (repository != null)
            {
                return this.Equals(repository);
            }
            return false;
        }
    }


    /// <summary>
    /// Flat result record holding whether an exception occurred, its text, a concurrency flag and a
    /// success flag. Unlike the tree nodes, it implements IComparable and IStructuralComparable as
    /// well as equality.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ScrumResult : IStructuralEquatable, IComparable<ScrumResult>, IComparable, IStructuralComparable, IEquatable<ScrumResult>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool hasException;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string exception;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool isConcurrent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool isSuccess;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public bool HasException
        {
            get
            {
                return this.hasException;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Exception
        {
            get
            {
                return this.exception;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public bool IsConcurrent
        {
            get
            {
                return this.isConcurrent;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public bool IsSuccess
        {
            get
            {
                return this.isSuccess;
            }
        }

        /// <summary>
        /// No check ties the values together: hasException and exception, and isConcurrent and
        /// isSuccess, are stored independently as passed.
        /// </summary>
        public ScrumResult(bool hasException, string exception, bool isConcurrent, bool isSuccess)
        {
            this.hasException = hasException;
            this.exception = exception;
            this.isConcurrent = isConcurrent;
            this.isSuccess = isSuccess;
        }

        /// <summary>
        /// Null sorts before any instance, and two nulls compare as 0. Non-null pairs are passed to
        /// Equality.ResultComparer.CompareResults.
        /// </summary>
        public int CompareTo(ScrumResult obj)
        {
            if (this == null)
            {
                return ((obj == null) ? 0 : -1);
            }
            return ((obj == null) ? 1 : Equality.ResultComparer.CompareResults(this, obj, null));
        }

        /// <summary>
        /// The cast throws InvalidCastException when obj is some other type. A null obj casts to
        /// null and takes the null branch of the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((ScrumResult) obj);
        }

        /// <summary>
        /// Same null ordering as CompareTo(ScrumResult), but non-null pairs go to
        /// Equality.ResultComparer.CompareResultsWithComparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ScrumResult result = (ScrumResult) obj;
            return ((this == null) ? ((result == null) ? 0 : -1) : ((result != null) ? Equality.ResultComparer.CompareResultsWithComparer(this, result, null) : 1));
        }

        /// <summary>
        /// Hashes isSuccess, isConcurrent, exception and hasException in that order, using the same
        /// shift-and-add mix as the tree nodes. The comparer is not used. Booleans hash to 1 for
        /// true and 0 for false. Example: with isSuccess true, the first step gives -1640531527 + 1
        /// = -1640531526.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int num = 0;
            num = -1640531527 + (this.isSuccess.GetHashCode() + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.isConcurrent.GetHashCode() + ((num << 6) + (num >> 2)));
            // A null exception string contributes 0 here, which agrees with Equals, where two null
            // strings are equal.
            int num2 = -1640531527 + ((this.exception != null) ? this.exception.GetHashCode() : 0);
            num = num2 + ((num << 6) + (num >> 2));
            return (-1640531527 + (this.hasException.GetHashCode() + ((num << 6) + (num >> 2))));
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares the fields in declaration order and stops at the first difference. The
        /// exception text goes through string.Equals, an ordinal, case-sensitive comparison in
        /// which two nulls are equal and null differs from any string. The comp argument is not
        /// consulted.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null);
            }
            ScrumResult result = obj as ScrumResult;
            if (result == null)
            {
                return false;
            }
            if (this.hasException != result.hasException)
            {
                return false;
            }
            if (!string.Equals(this.exception, result.exception))
            {
                return false;
            }
            if (this.isConcurrent != result.isConcurrent)
            {
                return false;
            }
            return (this.isSuccess == result.isSuccess);
        }

        /// <summary>
        /// Same four field checks as the comparer overload, written as one short-circuit chain; a
        /// null obj gives false.
        /// </summary>
        public bool Equals(ScrumResult obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            return ((obj != null) && ((this.hasException == obj.hasException) && (string.Equals(this.exception, obj.exception) && ((this.isConcurrent == obj.isConcurrent) && (this.isSuccess == obj.isSuccess)))));
        }

        /// <summary>
        /// The type test filters out null and other types before delegating to the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            ScrumResult result = obj as ScrumResult;
            if (result != null)
            {
                return this.Equals(result);
            }
            return false;
        }
    }
}
