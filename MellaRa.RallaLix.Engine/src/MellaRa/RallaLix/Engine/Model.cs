/*
 * Defines immutable, serializable records for themes, sprints and projects, and an aggregate Model
 * that bundles lists of tasks, stories, epics, themes, sprints and projects with a token, a
 * storage string and a name. Each record receives every value through its constructor and exposes
 * it through a read-only property backed by an internal field. Equality, ordering and hashing are
 * written per record. Theme and Project hash their own fields, while several comparisons, the
 * Sprint and Model hashes and part of Model equality are handed to Comparers.ComparisonHelpers.
 * The object-typed overloads cast and forward to the typed ones, so a wrong argument type fails
 * with InvalidCastException before any field is read.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;

namespace MellaRa.RallaLix.Engine
{
    /// <summary>
    /// Theme record with string id, name, description and project plus an integer position;
    /// equality and hashing both use all five fields, so two themes with equal fields always
    /// produce the same hash.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Theme : IStructuralEquatable, IStructuralComparable, IComparable<Theme>, IEquatable<Theme>, IComparable
    {
        /// <summary>
        /// The index in each CompilationMapping attribute gives the field's place in the record's
        /// declared order, 0 through 4 here, matching the constructor's parameter order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Id
        {
            get
            {
                return this.themeId;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name
        {
            get
            {
                return this.themeName;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Description
        {
            get
            {
                return this.themeDescription;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int Position
        {
            get
            {
                return this.themePosition;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public string Project
        {
            get
            {
                return this.themeProject;
            }
        }
        /// <summary>
        /// Stores the arguments as given with no checks, so null strings and any position,
        /// including negatives, are accepted; hashing maps a null string to 0 and equality treats
        /// two nulls as equal.
        /// </summary>
        public Theme(string id, string name, string description, int position, string project)
        {
            this.themeId = id;
            this.themeName = name;
            this.themeDescription = description;
            this.themePosition = position;
            this.themeProject = project;
        }
        /// <summary>
        /// A null argument sorts below any instance and yields 1; for two instances the ordering
        /// comes entirely from CompareThemes, which receives both themes and a null third argument.
        /// </summary>
        public int CompareTo(Theme obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    return Comparers.ComparisonHelpers.CompareThemes(this, obj, null);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// The cast throws InvalidCastException for a non-Theme argument, while null passes the
        /// cast and yields 1 through the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((Theme)obj);
        }
        /// <summary>
        /// Casts before comparing, so a non-Theme argument throws rather than returning a result;
        /// the comparer argument is not forwarded, and CompareThemesWith receives the two themes
        /// and null.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            Theme theme = (Theme)obj;
            if (this != null)
            {
                if ((Theme)obj != null)
                {
                    return Comparers.ComparisonHelpers.CompareThemesWith(this, theme, null);
                }
                return 1;
            }
            if ((Theme)obj != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// The comparer argument is not used; string hashes come from string.GetHashCode and the
        /// position contributes its raw integer value.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                // The arithmetic runs unchecked, so large sums wrap around instead of throwing;
                // equal records need equal hashes, while distinct ones need not differ.
                int num = 0;
                // Fields are folded in reverse declaration order, project first and id last. Each
                // step adds the constant to the field hash plus the previous value shifted left by
                // 6 and right by 2. Starting from 0 with a null project, the first step leaves num
                // equal to -1640531527.
                num = -1640531527 + (((this.themeProject != null) ? this.themeProject.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.themePosition + ((num << 6) + (num >> 2)));
                num = -1640531527 + (((this.themeDescription != null) ? this.themeDescription.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (((this.themeName != null) ? this.themeName.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (((this.themeId != null) ? this.themeId.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }
        /// <summary>
        /// Routes through the comparer-taking overload with F#'s generic equality comparer, so both
        /// hash entry points return the same value.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// A null or non-Theme obj gives false through the 'as' test. Fields are compared in
        /// declaration order and the check stops at the first mismatch; string.Equals is ordinal
        /// and treats two nulls as equal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                Theme theme = obj as Theme;
                if (theme != null)
                {
                    return string.Equals(this.themeId, theme.themeId) && string.Equals(this.themeName, theme.themeName) && string.Equals(this.themeDescription, theme.themeDescription) && this.themePosition == theme.themePosition && string.Equals(this.themeProject, theme.themeProject);
                }
                return false;
            }
            return obj == null;
        }
        /// <summary>
        /// Same five-field test as the comparer overload, without a cast; a null argument gives
        /// false.
        /// </summary>
        public bool Equals(Theme obj)
        {
            return this == null ? obj == null : (obj != null && string.Equals(this.themeId, obj.themeId) && string.Equals(this.themeName, obj.themeName) && string.Equals(this.themeDescription, obj.themeDescription) && this.themePosition == obj.themePosition && string.Equals(this.themeProject, obj.themeProject));
        }
        /// <summary>
        /// Uses the typed Equals, so a Theme compared through object follows the same
        /// field-by-field rule that GetHashCode relies on.
        /// </summary>
        public override bool Equals(object obj)
        {
            Theme theme = obj as Theme;
            return theme != null && this.Equals(theme);
        }
        /// <summary>
        /// The backing fields are internal, so code in this assembly, such as the comparison
        /// helpers, can read them directly; DebuggerBrowsable Never hides them so only the
        /// properties appear in debugger views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string themeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string themeName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string themeDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int themePosition;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string themeProject;
    }
    /// <summary>
    /// Sprint record that adds optional available hours and a list of working days to the id, name,
    /// description, position and project strings.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Sprint : IStructuralEquatable, IStructuralComparable, IComparable<Sprint>, IEquatable<Sprint>, IComparable
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Id
        {
            get
            {
                return this.sprintId;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name
        {
            get
            {
                return this.sprintName;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Description
        {
            get
            {
                return this.sprintDescription;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int Position
        {
            get
            {
                return this.sprintPosition;
            }
        }
        /// <summary>
        /// An absent value is None, which F# represents as null, so callers must check IsSome or
        /// null before reading Value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<int> AvailableHours
        {
            get
            {
                return this.sprintAvailableHours;
            }
        }
        /// <summary>
        /// An immutable F# list of dates. The comparer-taking Equals calls a method on this list,
        /// so it must not be null there; an empty list is FSharpList&lt;DateTime&gt;.Empty.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpList<DateTime> WorkingDays
        {
            get
            {
                return this.sprintWorkingDays;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public string Project
        {
            get
            {
                return this.sprintProject;
            }
        }
        /// <summary>
        /// Stores every argument as given; nothing checks that working days are unique, sorted, or
        /// consistent with the available hours.
        /// </summary>
        public Sprint(string id, string name, string description, int position, FSharpOption<int> availableHours, FSharpList<DateTime> workingDays, string project)
        {
            this.sprintId = id;
            this.sprintName = name;
            this.sprintDescription = description;
            this.sprintPosition = position;
            this.sprintAvailableHours = availableHours;
            this.sprintWorkingDays = workingDays;
            this.sprintProject = project;
        }
        /// <summary>
        /// Ordering checks Id, then Name, by ordinal comparison and returns the first nonzero
        /// result. The description result is returned directly only when negative; zero or positive
        /// values are passed to CompareSprints with both sprints. A null argument yields 1.
        /// </summary>
        public int CompareTo(Sprint obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int compare;
                    // Ordinal comparison uses UTF-16 code units, so "Z" (0x5A) sorts before "a"
                    // (0x61), and a null string sorts before any non-null string.
                    compare = string.CompareOrdinal(this.sprintId, obj.sprintId);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    if (compare > 0)
                    {
                        return compare;
                    }
                    compare = string.CompareOrdinal(this.sprintName, obj.sprintName);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    if (compare > 0)
                    {
                        return compare;
                    }
                    // The result of this comparison is carried into CompareSprints as its third
                    // argument, so the helper sees either equal descriptions (0) or a positive
                    // difference.
                    compare = string.CompareOrdinal(this.sprintDescription, obj.sprintDescription);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    return Comparers.ComparisonHelpers.CompareSprints(this, obj, compare, null);
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Casts and forwards to the typed overload; a non-Sprint argument throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((Sprint)obj);
        }
        /// <summary>
        /// Checks only Id and Name here, then passes comp with both sprints to CompareSprintsWith.
        /// The description is not compared in this method, unlike in the typed overload. For ids
        /// "S1" and "S2", the first comparison is negative and is returned at once.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            Sprint sprint = (Sprint)obj;
            if (this != null)
            {
                if ((Sprint)obj != null)
                {
                    int num = string.CompareOrdinal(this.sprintId, sprint.sprintId);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    num = string.CompareOrdinal(this.sprintName, sprint.sprintName);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    return Comparers.ComparisonHelpers.CompareSprintsWith(comp, this, sprint, null);
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((Sprint)obj != null)
                {
                    return -1;
                }

                return 0;
            }
        }
        /// <summary>
        /// The whole hash comes from HashSprint, which receives the comparer so the option and list
        /// fields can be hashed through it.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return Comparers.ComparisonHelpers.HashSprint(comp, this, null);
            }
            return 0;
        }
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Strings are compared ordinally and the position by value. The optional hours are
        /// compared through comp, and the working-day list through its own comparer-taking Equals,
        /// which needs a non-null list. A non-Sprint obj gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                Sprint sprint = obj as Sprint;
                if (sprint != null)
                {
                    return string.Equals(this.sprintId, sprint.sprintId) && string.Equals(this.sprintName, sprint.sprintName) && string.Equals(this.sprintDescription, sprint.sprintDescription) && this.sprintPosition == sprint.sprintPosition && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this.sprintAvailableHours, sprint.sprintAvailableHours) && this.sprintWorkingDays.Equals(sprint.sprintWorkingDays, comp) && string.Equals(this.sprintProject, sprint.sprintProject);
                }
                return false;
            }
            return obj == null;
        }
        /// <summary>
        /// Options match when both are None or both hold equal values; lists match when they have
        /// the same length and equal dates in the same order. Evaluation stops at the first
        /// differing field.
        /// </summary>
        public bool Equals(Sprint obj)
        {
            return this == null ? obj == null : (obj != null && string.Equals(this.sprintId, obj.sprintId) && string.Equals(this.sprintName, obj.sprintName) && string.Equals(this.sprintDescription, obj.sprintDescription) && this.sprintPosition == obj.sprintPosition && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.sprintAvailableHours, obj.sprintAvailableHours) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<DateTime>>(this.sprintWorkingDays, obj.sprintWorkingDays) && string.Equals(this.sprintProject, obj.sprintProject));
        }
        /// <summary>
        /// A null or non-Sprint obj gives false; otherwise the typed Equals decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            Sprint sprint = obj as Sprint;
            return sprint != null && this.Equals(sprint);
        }
        /// <summary>
        /// Internal so helpers in this assembly can read the fields directly; hidden from debugger
        /// views in favour of the properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string sprintId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string sprintName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string sprintDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int sprintPosition;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> sprintAvailableHours;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<DateTime> sprintWorkingDays;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string sprintProject;
    }
    /// <summary>
    /// Project record with optional start and end dates beside the id, name, description and
    /// position; nothing requires start to be before end, or either to be present.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Project : IStructuralEquatable, IStructuralComparable, IComparable<Project>, IEquatable<Project>, IComparable
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Id
        {
            get
            {
                return this.projectId;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name
        {
            get
            {
                return this.projectName;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Description
        {
            get
            {
                return this.projectDescription;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int Position
        {
            get
            {
                return this.projectPosition;
            }
        }
        /// <summary>
        /// None when no start date is set; F# represents None as null, so check before reading
        /// Value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<DateTime> Start
        {
            get
            {
                return this.projectStart;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<DateTime> End
        {
            get
            {
                return this.projectEnd;
            }
        }
        /// <summary>
        /// Stores the arguments unchanged, including None dates and any position.
        /// </summary>
        public Project(string id, string name, string description, int position, FSharpOption<DateTime> start, FSharpOption<DateTime> end)
        {
            this.projectId = id;
            this.projectName = name;
            this.projectDescription = description;
            this.projectPosition = position;
            this.projectStart = start;
            this.projectEnd = end;
        }
        /// <summary>
        /// Ids are compared ordinally first and a nonzero result is returned at once; for example
        /// "P1" against "P10" is negative because "P1" is a prefix of "P10". Equal ids, including
        /// two nulls, are resolved by CompareProjects. A null argument yields 1.
        /// </summary>
        public int CompareTo(Project obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int compare;
                    compare = string.CompareOrdinal(this.projectId, obj.projectId);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    if (compare > 0)
                    {
                        return compare;
                    }
                    return Comparers.ComparisonHelpers.CompareProjects(this, obj, null);
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Casts and forwards; a non-Project argument throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((Project)obj);
        }
        /// <summary>
        /// Same id-first rule as the typed overload, except that comp is passed to
        /// CompareProjectsWith to resolve equal ids.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            Project project = (Project)obj;
            if (this != null)
            {
                if ((Project)obj != null)
                {
                    int num = string.CompareOrdinal(this.projectId, project.projectId);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    return Comparers.ComparisonHelpers.CompareProjectsWith(comp, this, project, null);
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((Project)obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Folds the six fields in reverse order: end, start, position, description, name, id. The
        /// option dates are hashed through comp, and None is handled by the generic hash rather
        /// than dereferenced. Equals uses the same six fields, so equal projects hash alike.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.projectEnd) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.projectStart) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.projectPosition + ((num << 6) + (num >> 2)));
                num = -1640531527 + (((this.projectDescription != null) ? this.projectDescription.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (((this.projectName != null) ? this.projectName.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (((this.projectId != null) ? this.projectId.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }
        /// <summary>
        /// Supplies F#'s generic equality comparer so the parameterless hash matches the
        /// comparer-taking one under default equality.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Checks strings ordinally and position by value, then both optional dates through comp;
        /// it stops at the first mismatch, and a non-Project obj gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                Project project = obj as Project;
                if (project != null)
                {
                    return string.Equals(this.projectId, project.projectId) && string.Equals(this.projectName, project.projectName) && string.Equals(this.projectDescription, project.projectDescription) && this.projectPosition == project.projectPosition && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.projectStart, project.projectStart) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.projectEnd, project.projectEnd);
                }
                return false;
            }
            return obj == null;
        }
        /// <summary>
        /// Start and end match when both are None or both hold the same DateTime; a null argument
        /// gives false.
        /// </summary>
        public bool Equals(Project obj)
        {
            return this == null ? obj == null : (obj != null && string.Equals(this.projectId, obj.projectId) && string.Equals(this.projectName, obj.projectName) && string.Equals(this.projectDescription, obj.projectDescription) && this.projectPosition == obj.projectPosition && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(this.projectStart, obj.projectStart) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(this.projectEnd, obj.projectEnd));
        }
        /// <summary>
        /// A null or non-Project obj gives false; otherwise the typed Equals decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            Project project = obj as Project;
            return project != null && this.Equals(project);
        }
        /// <summary>
        /// Internal so assembly code can read the fields directly; hidden from debugger views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string projectId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string projectName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string projectDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int projectPosition;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> projectStart;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> projectEnd;
    }
    /// <summary>
    /// Aggregate record that holds each collection as an immutable F# list, together with a Token,
    /// a storage string and a name. Its ordering, hashing and most of its equality are left to the
    /// comparison helpers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Model : IStructuralEquatable, IStructuralComparable, IComparable<Model>, IEquatable<Model>, IComparable
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpList<Task> Tasks
        {
            get
            {
                return this.modelTasks;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<Story> Stories
        {
            get
            {
                return this.modelStories;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpList<Epic> Epics
        {
            get
            {
                return this.modelEpics;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpList<Theme> Themes
        {
            get
            {
                return this.modelThemes;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpList<Sprint> Sprints
        {
            get
            {
                return this.modelSprints;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpList<Project> Projects
        {
            get
            {
                return this.modelProjects;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public Token Token
        {
            get
            {
                return this.modelToken;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public string Storage
        {
            get
            {
                return this.modelStorage;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public string Name
        {
            get
            {
                return this.modelName;
            }
        }
        /// <summary>
        /// Stores each list and value as given; replacing any part means building a new Model,
        /// since the shown code never assigns these fields after construction.
        /// </summary>
        public Model(FSharpList<Task> tasks, FSharpList<Story> stories, FSharpList<Epic> epics, FSharpList<Theme> themes, FSharpList<Sprint> sprints, FSharpList<Project> projects, Token token, string storage, string name)
        {
            this.modelTasks = tasks;
            this.modelStories = stories;
            this.modelEpics = epics;
            this.modelThemes = themes;
            this.modelSprints = sprints;
            this.modelProjects = projects;
            this.modelToken = token;
            this.modelStorage = storage;
            this.modelName = name;
        }
        /// <summary>
        /// A null argument yields 1; for two models the result comes entirely from CompareModels.
        /// </summary>
        public int CompareTo(Model obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    return Comparers.ComparisonHelpers.CompareModels(this, obj, null);
                }
                return 1;
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Casts and forwards; a non-Model argument throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((Model)obj);
        }
        /// <summary>
        /// Casts first, then returns 1 for null and otherwise lets CompareModelsWith order the pair
        /// using comp.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            Model model = (Model)obj;
            if (this != null)
            {
                if ((Model)obj != null)
                {
                    return Comparers.ComparisonHelpers.CompareModelsWith(comp, this, model, null);
                }
                return 1;
            }
            if ((Model)obj != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Hashing is left to HashModel, which receives the comparer and the model.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return Comparers.ComparisonHelpers.HashModel(comp, this, null);
            }
            return 0;
        }
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Compares tasks first, then stories, through each list's comparer-taking Equals, so both
        /// lists must be non-null. Only if both match does ModelEqualsWith check the remaining
        /// fields. A null or non-Model obj gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                Model model = obj as Model;
                return model != null && this.modelTasks.Equals(model.modelTasks, comp) && this.modelStories.Equals(model.modelStories, comp) && Comparers.ComparisonHelpers.ModelEqualsWith(this, model, comp, null);
            }
            return obj == null;
        }
        /// <summary>
        /// Everything is decided by ModelEquals. Unlike the other records, a null argument is not
        /// rejected here and is passed on to the helper.
        /// </summary>
        public bool Equals(Model obj)
        {
            return this == null ? obj == null : Comparers.ComparisonHelpers.ModelEquals(this, obj, null);
        }
        /// <summary>
        /// Rejects null or non-Model objects before calling the typed Equals, so the helper never
        /// receives null through this path.
        /// </summary>
        public override bool Equals(object obj)
        {
            Model model = obj as Model;
            return model != null && this.Equals(model);
        }
        /// <summary>
        /// Internal so the comparison helpers in this assembly can read every part of the model
        /// directly; hidden from debugger views in favour of the properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Task> modelTasks;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Story> modelStories;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Epic> modelEpics;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Theme> modelThemes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Sprint> modelSprints;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Project> modelProjects;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Token modelToken;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string modelStorage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string modelName;
    }
}
