/*
 * Computes per-project rollups from a model and converts between Project and ProjectDto. A
 * project's themes are found by matching each theme's Project string to the project's Id. Its
 * epics are collected from those themes and its stories from those epics, while its sprints are
 * matched by Id directly. State, estimate totals, done-story lists and done-sprint sums are all
 * derived from these lists, and GetDtoFromProject calls every one of them to fill a DTO. Nothing
 * is cached, so each query walks the model again. The second namespace supplies field-by-field
 * hashing and two equality variants for ProjectDto.
 */
#pragma warning disable 1591
namespace MellaRa.RallaLix.Facade
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using MellaRa.RallaLix.Engine;
    using System;
    
    /// <summary>
    /// Every query takes the project and the whole model and recomputes from scratch, so results
    /// always reflect the model passed in and no call order is required.
    /// </summary>
    internal static class ProjectInfo
    {
        /// <summary>
        /// Filters the model's themes with ThemeInProject, then orders them by Position.
        /// ListModule.SortBy is stable, so themes with equal positions keep their order from
        /// m.Themes.
        /// </summary>
        internal static FSharpList<Theme> ThemesInProject(Project p, Model m)
        {
            return Microsoft.FSharp.Collections.ListModule.SortBy(new ProjectInfo.ThemePositionKey(), Microsoft.FSharp.Collections.ListModule.Filter(new ProjectInfo.ThemeInProject(p), m.Themes));
        }
        
        /// <summary>
        /// Collect concatenates each theme's EpicsForTheme list in theme order before the whole
        /// list is re-sorted by epic Position. For example, theme A with epics at positions 2 and 1
        /// and theme B with an epic at position 1 concatenate as A2, A1, B1. The stable sort then
        /// gives A1, B1, A2.
        /// </summary>
        internal static FSharpList<Epic> EpicsInProject(Project p, Model m)
        {
            return Microsoft.FSharp.Collections.ListModule.SortBy(new ProjectInfo.EpicPositionKey(), Microsoft.FSharp.Collections.ListModule.Collect(new ProjectInfo.ThemeEpics(m), ProjectInfo.ThemesInProject(p, m)));
        }
        
        /// <summary>
        /// Sprints are matched to the project directly through their own Project string, not
        /// through themes.
        /// </summary>
        internal static FSharpList<Sprint> SprintsInProject(Project p, Model m)
        {
            return Microsoft.FSharp.Collections.ListModule.SortBy(new ProjectInfo.SprintPositionKey(), Microsoft.FSharp.Collections.ListModule.Filter(new ProjectInfo.SprintInProject(p), m.Sprints));
        }
        
        /// <summary>
        /// Stories are reached only through the project's themes and then their epics. A story
        /// whose epic is not under one of those themes is not counted. The result is ordered by
        /// ascending Priority, and ties keep their concatenation order.
        /// </summary>
        internal static FSharpList<Story> StoriesInProject(Project p, Model m)
        {
            return Microsoft.FSharp.Collections.ListModule.SortBy(new ProjectInfo.StoryPriorityKey(), Microsoft.FSharp.Collections.ListModule.Collect(new ProjectInfo.EpicStories(m), ProjectInfo.EpicsInProject(p, m)));
        }
        
        /// <summary>
        /// Each story is mapped to its StoryInfo.GetState value, and the whole list goes to
        /// TypeHelper.GetState, which combines it into the single project state.
        /// </summary>
        internal static State ProjectState(Project p, Model m)
        {
            return MellaRa.RallaLix.Engine.TypeHelper.GetState(Microsoft.FSharp.Collections.ListModule.Map(new ProjectInfo.StoryStateSelector(m), ProjectInfo.StoriesInProject(p, m)));
        }
        
        /// <summary>
        /// Each theme yields an optional estimate, and TypeHelper.Add combines the list, so the
        /// total stays an option rather than defaulting to a number.
        /// </summary>
        internal static FSharpOption<int> TotalEstimate(Project p, Model m)
        {
            return MellaRa.RallaLix.Engine.TypeHelper.Add(Microsoft.FSharp.Collections.ListModule.Map(new ProjectInfo.ThemeEstimateSelector(m), ProjectInfo.ThemesInProject(p, m)));
        }
        
        /// <summary>
        /// Built the same way as TotalEstimate, but the per-theme values come from
        /// ThemeDoneEstimateTotal rather than from any hours field on sprints or stories.
        /// </summary>
        internal static FSharpOption<int> TotalSpent(Project p, Model m)
        {
            return MellaRa.RallaLix.Engine.TypeHelper.Add(Microsoft.FSharp.Collections.ListModule.Map(new ProjectInfo.ThemeSpentSelector(m), ProjectInfo.ThemesInProject(p, m)));
        }
        
        internal static FSharpList<Story> DoneStories(Project p, Model m)
        {
            // Filter keeps the priority order produced by StoriesInProject and keeps only stories
            // whose state equals Done.
            return Microsoft.FSharp.Collections.ListModule.Filter(new ProjectInfo.StoryDoneFilter(m), ProjectInfo.StoriesInProject(p, m));
        }
        
        /// <summary>
        /// Sums GetDoneStoryEstimate over the project's sprints that are in the Done state. A None
        /// estimate adds nothing. For example, done sprints giving Some 8 and None sum to 8, and a
        /// project with no done sprints gives 0.
        /// </summary>
        internal static int DoneSprintCapacity(Project p, Model m)
        {
            return Microsoft.FSharp.Collections.ListModule.Fold(new ProjectInfo.SprintCapacityFold(m), 0, Microsoft.FSharp.Collections.ListModule.Filter(new ProjectInfo.SprintDoneFilter(m), ProjectInfo.SprintsInProject(p, m)));
        }
        
        internal static int DoneSprintDays(Project p, Model m)
        {
            // Sums AvailableHours of done sprints, skipping None, and then integer-divides by 8,
            // so the remainder is dropped. A sum of 60 gives 7, and a sum of 7 gives 0.
            return Microsoft.FSharp.Collections.ListModule.Fold(new ProjectInfo.SprintAvailableHoursFold(), 0, Microsoft.FSharp.Collections.ListModule.Filter(new ProjectInfo.SprintCompletedFilter(m), ProjectInfo.SprintsInProject(p, m))) / 8;
        }
        
        /// <summary>
        /// Progress is 0 for ToDo and 100 for Done. For InProgress it is the share of the
        /// estimate already spent. Any other state gives 0.
        /// </summary>
        internal static int ProjectProgressPercent(Project p, Model m)
        {
            // The state is computed once here and reused by every branch below.
            MellaRa.RallaLix.Engine.State state = ProjectInfo.ProjectState(p, m);
            if (state.Tag == MellaRa.RallaLix.Engine.State.Tags.ToDo)
            {
                return 0;
            }
            else
            {
                if (state.Tag == MellaRa.RallaLix.Engine.State.Tags.InProgress)
                {
                    // The totals are computed only in the InProgress branch, and each one walks
                    // the project's themes again.
                    FSharpOption<int> estimate = ProjectInfo.TotalEstimate(p, m);
                    FSharpOption<int> spent = ProjectInfo.TotalSpent(p, m);
                    if (FSharpOption<int>.get_IsSome(estimate))
                    {
                        // The zero test keeps the division below from throwing
                        // DivideByZeroException. An estimate of Some 0, or a spent value of None,
                        // both give 0.
                        if (FSharpOption<int>.get_IsSome(spent) && estimate.Value != 0)
                        {
                            int value = spent.Value;
                            int total = estimate.Value;
                            // Integer division truncates toward zero. Spent 7 of 20 gives 700/20 =
                            // 35, and spent 1 of 3 gives 33. Nothing caps the result, so spent 50
                            // of an estimate of 40 gives 125.
                            return (value * 100) / total;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        // A missing estimate gives 0 even when a spent total exists.
                        return 0;
                    }
                }
                else
                {
                    if (state.Tag == MellaRa.RallaLix.Engine.State.Tags.Done)
                    {
                        return 100;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
        
        /// <summary>
        /// Passes the DTO fields positionally to the Project constructor and turns the nullable
        /// dates into options. Any exception raised inside, whether by the constructor or by the
        /// converters, is replaced by a plain Exception with a fixed message. The original is not
        /// attached as InnerException, so callers cannot tell the underlying cause apart.
        /// </summary>
        internal static Project GetProjectFromDto(ProjectDto dto)
        {
            try
            {
                return new Project(dto.projectIdentifier, dto.projectTitle, dto.projectSummary, dto.projectOrder, TypeConverter.NullableToOpt(dto.projectStartDate), TypeConverter.NullableToOpt(dto.projectEndDate));
            }
            catch (System.Exception)
            {
                throw new System.Exception("branerex: not supported type");
            }
        }
        
        /// <summary>
        /// Fills every computed DTO field by calling the query methods above. Each of those
        /// re-walks the model, so the themes are filtered many times per call, and
        /// FSharpList.Length walks the whole list each time. Failures are rewrapped exactly as in
        /// GetProjectFromDto.
        /// </summary>
        internal static ProjectDto GetDtoFromProject(Model m, Project p)
        {
            try
            {
                string id = p.Id;
                string name = p.Name;
                string description = p.Description;
                int position = p.Position;
                // The options become nullables, so a project without a start or end date carries
                // null in the DTO.
                System.Nullable<System.DateTime> start = TypeConverter.OptToNullable(p.Start);
                System.Nullable<System.DateTime> end = TypeConverter.OptToNullable(p.End);
                MellaRa.RallaLix.Engine.State projectState = ProjectInfo.ProjectState(p, m);
                StateEnum state;
                // The engine state is mapped onto the transfer enum. Any tag other than InProgress
                // or Done ends up as ToDo.
                if (projectState.Tag == MellaRa.RallaLix.Engine.State.Tags.InProgress)
                {
                    state = StateEnum.InProgress;
                }
                else
                {
                    if (projectState.Tag == MellaRa.RallaLix.Engine.State.Tags.Done)
                    {
                        state = StateEnum.Done;
                    }
                    else
                    {
                        state = StateEnum.ToDo;
                    }
                }
                // ProjectProgressPercent evaluates ProjectState again on its own; it does not
                // reuse projectState from above.
                int progress = ProjectInfo.ProjectProgressPercent(p, m);
                int themeCount = ProjectInfo.ThemesInProject(p, m).Length;
                int epicCount = ProjectInfo.EpicsInProject(p, m).Length;
                int storyCount = ProjectInfo.StoriesInProject(p, m).Length;
                int doneStoryCount = ProjectInfo.DoneStories(p, m).Length;
                // Both totals stay nullable, so a missing estimate or spent value reaches the DTO
                // as null instead of 0.
                System.Nullable<int> estimate = TypeConverter.OptToNullable(ProjectInfo.TotalEstimate(p, m));
                System.Nullable<int> spent = TypeConverter.OptToNullable(ProjectInfo.TotalSpent(p, m));
                int doneCapacity = ProjectInfo.DoneSprintCapacity(p, m);
                int doneDays = ProjectInfo.DoneSprintDays(p, m);
                // The constructor arguments are positional, and many of them are ints. Reordering
                // them would still compile but would put counts into the wrong fields.
                return new ProjectDto(id, name, description, position, start, end, state, progress, themeCount, epicCount, storyCount, doneStoryCount, estimate, spent, doneCapacity, doneDays);
            }
            catch (System.Exception)
            {
                throw new System.Exception("branerex: not supported type");
            }
        }
        
        /// <summary>
        /// An immutable record of a story with two priority values. Equality, hashing and ordering
        /// all work field by field in the order story, story priority, epic priority.
        /// </summary>
        [System.SerializableAttribute()]
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType | Microsoft.FSharp.Core.SourceConstructFlags.NonPublicRepresentation)]
        internal sealed class StoryItem : System.IEquatable<ProjectInfo.StoryItem>, System.Collections.IStructuralEquatable, System.IComparable<ProjectInfo.StoryItem>, System.IComparable, System.Collections.IStructuralComparable
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Story story;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int storyPriority;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int epicPriority;
            
            [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            internal Story Story
            {
                get
                {
                    return this.story;
                }
            }
            
            [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            internal int StoryPrio
            {
                get
                {
                    return this.storyPriority;
                }
            }
            
            [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            internal int EpicPrio
            {
                get
                {
                    return this.epicPriority;
                }
            }
            
            /// <summary>
            /// Stores the three values as given, with no range checks.
            /// </summary>
            internal StoryItem(Story story, int storyPrio, int epicPrio)
            {
                this.story = story;
                this.storyPriority = storyPrio;
                this.epicPriority = epicPrio;
            }
            
            /// <summary>
            /// Orders by story first, using the F# generic comparer. Ties fall through to
            /// storyPriority and then to epicPriority. A null argument sorts before any instance,
            /// so the method returns 1 in that case.
            /// </summary>
            public int CompareTo(ProjectInfo.StoryItem obj)
            {
                if (this == null)
                {
                    if (obj == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (obj == null)
                    {
                        return 1;
                    }
                    else
                    {
                        int result = this.story.CompareTo(obj.story, LanguagePrimitives.GenericComparer);
                        if (result == 0)
                        {
                            result = this.storyPriority.CompareTo(obj.storyPriority);
                            if (result == 0)
                            {
                                result = this.epicPriority.CompareTo(obj.epicPriority);
                            }
                        }
                        return result;
                    }
                }
            }
            
            /// <summary>
            /// The cast throws InvalidCastException when given a non-StoryItem. A null argument
            /// passes the cast and yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo(((ProjectInfo.StoryItem)obj));
            }
            
            /// <summary>
            /// Uses the same ordering, but the story is compared with the supplied comparer. The
            /// two priorities are always compared as plain ints, whatever comp is.
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp)
            {
                ProjectInfo.StoryItem objTyped = ((ProjectInfo.StoryItem)obj);
                if (this == null)
                {
                    if (objTyped == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (objTyped == null)
                    {
                        return 1;
                    }
                    else
                    {
                        int result = this.story.CompareTo(objTyped.story, comp);
                        if (result == 0)
                        {
                            result = this.storyPriority.CompareTo(objTyped.storyPriority);
                            if (result == 0)
                            {
                                result = this.epicPriority.CompareTo(objTyped.epicPriority);
                            }
                        }
                        return result;
                    }
                }
            }
            
            /// <summary>
            /// Mixes epicPriority, then storyPriority, then the story's own structural hash under
            /// comp. Each step adds the value to a shifted copy of the running hash plus a fixed
            /// constant, starting from 0. Arithmetic wraps on overflow under C#'s default unchecked
            /// context.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }
                else
                {
                    int hash = 0;
                    hash = -1640531527 + ((this.epicPriority + ((hash << 6) + (hash >> 2))));
                    hash = -1640531527 + ((this.storyPriority + ((hash << 6) + (hash >> 2))));
                    hash = -1640531527 + ((this.story.GetHashCode(comp) + ((hash << 6) + (hash >> 2))));
                    return hash;
                }
            }
            
            public sealed override int GetHashCode()
            {
                // Hashing with the F# generic equality comparer keeps this hash consistent with
                // Equals(object, comp) when that comparer is used.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// An argument of another type gives false. The fields are compared in order, and the
            /// method stops at the first mismatch.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    ProjectInfo.StoryItem objTyped = obj as ProjectInfo.StoryItem;
                    if (objTyped == null)
                    {
                        return false;
                    }
                    else
                    {
                        if (this.story.Equals(objTyped.story, comp))
                        {
                            if (this.storyPriority == objTyped.storyPriority)
                            {
                                return this.epicPriority == objTyped.epicPriority;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Here the story is compared with Story.Equals(Story), without an external comparer.
            /// The priorities are compared only after the stories match.
            /// </summary>
            public bool Equals(ProjectInfo.StoryItem obj)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj != null)
                    {
                        if (this.story.Equals(obj.story))
                        {
                            if (this.storyPriority == obj.storyPriority)
                            {
                                return this.epicPriority == obj.epicPriority;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            
            public sealed override bool Equals(object obj)
            {
                // The as-cast turns both null and other types into null, and either one gives
                // false.
                ProjectInfo.StoryItem objTyped = obj as ProjectInfo.StoryItem;
                if (objTyped != null)
                {
                    return this.Equals(objTyped);
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Sort key used by ThemesInProject; SortBy orders ascending, so lower positions come
        /// first.
        /// </summary>
        [System.SerializableAttribute()]
        internal class ThemePositionKey : FSharpFunc<Theme, int>
        {
            internal ThemePositionKey()
            {
            }
            
            public override int Invoke(Theme t)
            {
                return t.Position;
            }
        }
        
        [System.SerializableAttribute()]
        internal class ThemeInProject : FSharpFunc<Theme, bool>
        {
            /// <summary>
            /// The captured project; only its Id is read, once per theme.
            /// </summary>
            public Project Project;
            internal ThemeInProject(Project p)
            {
                this.Project = p;
            }
            
            public override bool Invoke(Theme t)
            {
                // The static string.Equals is ordinal and case-sensitive, and it treats two nulls
                // as equal. A theme with a null Project therefore matches a project whose Id is
                // null.
                return string.Equals(t.Project, this.Project.Id);
            }
        }
        
        /// <summary>
        /// Sort key that EpicsInProject applies across the epics of all of the project's themes
        /// together.
        /// </summary>
        [System.SerializableAttribute()]
        internal class EpicPositionKey : FSharpFunc<Epic, int>
        {
            internal EpicPositionKey()
            {
            }
            
            public override int Invoke(Epic e)
            {
                return e.Position;
            }
        }
        
        /// <summary>
        /// Used by Collect in EpicsInProject. It captures the model so each theme can look up its
        /// epics.
        /// </summary>
        [System.SerializableAttribute()]
        internal class ThemeEpics : FSharpFunc<Theme, FSharpList<Epic>>
        {
            public Model Model;
            internal ThemeEpics(Model m)
            {
                this.Model = m;
            }
            
            public override FSharpList<Epic> Invoke(Theme t)
            {
                return ThemeInfo.EpicsForTheme(t, this.Model);
            }
        }
        
        /// <summary>
        /// Sort key for SprintsInProject; lower positions come first.
        /// </summary>
        [System.SerializableAttribute()]
        internal class SprintPositionKey : FSharpFunc<Sprint, int>
        {
            internal SprintPositionKey()
            {
            }
            
            public override int Invoke(Sprint s)
            {
                return s.Position;
            }
        }
        
        [System.SerializableAttribute()]
        internal class SprintInProject : FSharpFunc<Sprint, bool>
        {
            public Project Project;
            internal SprintInProject(Project p)
            {
                this.Project = p;
            }
            
            public override bool Invoke(Sprint s)
            {
                // Uses the same ordinal, null-equals-null match as ThemeInProject, applied to the
                // sprint's own Project string.
                return string.Equals(s.Project, this.Project.Id);
            }
        }
        
        /// <summary>
        /// Sort key for StoriesInProject; stories with a smaller Priority value come first.
        /// </summary>
        [System.SerializableAttribute()]
        internal class StoryPriorityKey : FSharpFunc<Story, int>
        {
            internal StoryPriorityKey()
            {
            }
            
            public override int Invoke(Story x)
            {
                return x.Priority;
            }
        }
        
        /// <summary>
        /// Used by Collect in StoriesInProject. It captures the model so each epic can look up its
        /// stories.
        /// </summary>
        [System.SerializableAttribute()]
        internal class EpicStories : FSharpFunc<Epic, FSharpList<Story>>
        {
            public Model Model;
            internal EpicStories(Model m)
            {
                this.Model = m;
            }
            
            public override FSharpList<Story> Invoke(Epic e)
            {
                return EpicInfo.StoriesForEpic(e, this.Model);
            }
        }
        
        /// <summary>
        /// Used by ProjectState to turn each story into its state before the states are combined.
        /// </summary>
        [System.SerializableAttribute()]
        internal class StoryStateSelector : FSharpFunc<Story, MellaRa.RallaLix.Engine.State>
        {
            public Model Model;
            internal StoryStateSelector(Model m)
            {
                this.Model = m;
            }
            
            public override MellaRa.RallaLix.Engine.State Invoke(Story s)
            {
                return StoryInfo.GetState(s, this.Model);
            }
        }
        
        /// <summary>
        /// Used by TotalEstimate. A theme's None passes through unchanged into TypeHelper.Add.
        /// </summary>
        [System.SerializableAttribute()]
        internal class ThemeEstimateSelector : FSharpFunc<Theme, FSharpOption<int>>
        {
            public Model Model;
            internal ThemeEstimateSelector(Model m)
            {
                this.Model = m;
            }
            
            public override FSharpOption<int> Invoke(Theme t)
            {
                return ThemeInfo.ThemeEstimateTotal(t, this.Model);
            }
        }
        
        /// <summary>
        /// Used by TotalSpent. It captures the model in the same way as the estimate selector.
        /// </summary>
        [System.SerializableAttribute()]
        internal class ThemeSpentSelector : FSharpFunc<Theme, FSharpOption<int>>
        {
            public Model Model;
            internal ThemeSpentSelector(Model m)
            {
                this.Model = m;
            }
            
            /// <summary>
            /// The theme's done points, which fill PointsDone.
            /// </summary>
            public override FSharpOption<int> Invoke(Theme t)
            {
                return ThemeInfo.ThemeDoneEstimateTotal(t, this.Model);
            }
        }
        
        [System.SerializableAttribute()]
        internal class StoryDoneFilter : FSharpFunc<Story, bool>
        {
            public Model Model;
            internal StoryDoneFilter(Model m)
            {
                this.Model = m;
            }
            
            public override bool Invoke(Story s)
            {
                // Compares the story's state with State.Done using F# structural equality on the
                // union value.
                return StoryInfo.GetState(s, this.Model).Equals(MellaRa.RallaLix.Engine.State.Done, LanguagePrimitives.GenericEqualityComparer);
            }
        }
        
        /// <summary>
        /// A two-argument closure, so ListModule.Fold can pass the accumulator and the sprint in a
        /// single Invoke call.
        /// </summary>
        [System.SerializableAttribute()]
        internal class SprintCapacityFold : OptimizedClosures.FSharpFunc<int, Sprint, int>
        {
            public Model Model;
            internal SprintCapacityFold(Model m)
            {
                this.Model = m;
            }
            
            public override int Invoke(int x, Sprint s)
            {
                // The done-story estimate is looked up for each sprint, and only sprints that
                // passed SprintDoneFilter arrive here.
                FSharpOption<int> estimate = SprintInfo.GetDoneStoryEstimate(s, this.Model);
                if (FSharpOption<int>.get_IsSome(estimate))
                {
                    int value = estimate.Value;
                    // For example, an accumulator of 10 with an estimate of Some 5 gives 15, while
                    // None leaves it at 10.
                    return x + value;
                }
                else
                {
                    return x;
                }
            }
        }
        
        /// <summary>
        /// Used by DoneSprintCapacity; it keeps only sprints whose computed state equals Done.
        /// </summary>
        [System.SerializableAttribute()]
        internal class SprintDoneFilter : FSharpFunc<Sprint, bool>
        {
            public Model Model;
            internal SprintDoneFilter(Model m)
            {
                this.Model = m;
            }
            
            public override bool Invoke(Sprint s)
            {
                return SprintInfo.GetSprintState(s, this.Model).Equals(MellaRa.RallaLix.Engine.State.Done, LanguagePrimitives.GenericEqualityComparer);
            }
        }
        
        /// <summary>
        /// Reads hours straight from the sprint, which is why it has no model field.
        /// </summary>
        [System.SerializableAttribute()]
        internal class SprintAvailableHoursFold : OptimizedClosures.FSharpFunc<int, Sprint, int>
        {
            internal SprintAvailableHoursFold()
            {
            }
            
            public override int Invoke(int x, Sprint s)
            {
                FSharpOption<int> hours = s.AvailableHours;
                if (FSharpOption<int>.get_IsSome(hours))
                {
                    int value = hours.Value;
                    // For example, an accumulator of 16 with AvailableHours of Some 40 gives 56,
                    // while None leaves 16.
                    return x + value;
                }
                else
                {
                    return x;
                }
            }
        }
        
        /// <summary>
        /// Used by DoneSprintDays. It applies the same Done-state test as SprintDoneFilter.
        /// </summary>
        [System.SerializableAttribute()]
        internal class SprintCompletedFilter : FSharpFunc<Sprint, bool>
        {
            public Model Model;
            internal SprintCompletedFilter(Model m)
            {
                this.Model = m;
            }
            
            public override bool Invoke(Sprint s)
            {
                return SprintInfo.GetSprintState(s, this.Model).Equals(MellaRa.RallaLix.Engine.State.Done, LanguagePrimitives.GenericEqualityComparer);
            }
        }
    }
}
namespace Equality
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using MellaRa.RallaLix;
    using System;
    
    /// <summary>
    /// Structural hashing and two equality checks for ProjectDto. Each takes its operands
    /// explicitly, plus a Unit argument.
    /// </summary>
    internal static class ProjectDtoComparer
    {
        /// <summary>
        /// Folds all sixteen DTO fields, from daysGoneCount back to projectIdentifier, with the
        /// same shift-and-add step used by StoryItem. Strings use their own GetHashCode, and a null
        /// string counts as 0. The comparer is applied only to the nullable int and date fields.
        /// </summary>
        internal static int ProjectDtoHash(System.Collections.IEqualityComparer comp, MellaRa.RallaLix.ProjectDto dto, Unit unitVar)
        {
            // Starting at 0 means the first step reduces to the constant plus daysGoneCount,
            // because both shifts of 0 are 0.
            int hash = 0;
            hash = -1640531527 + ((dto.daysGoneCount + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((dto.pointsGoneCount + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Nullable<int>>(comp, dto.projectPointsDoneTotal) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Nullable<int>>(comp, dto.projectPointTotal) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((dto.projectStoriesDoneCount + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((dto.projectStoryCount + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((dto.epicCount + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((dto.themeCount + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((dto.projectProgressPercent + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((((int)dto.projectStateValue) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Nullable<System.DateTime>>(comp, dto.projectEndDate) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Nullable<System.DateTime>>(comp, dto.projectStartDate) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + ((dto.projectOrder + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + (((object.ReferenceEquals(dto.projectSummary, null) ? 0 : dto.projectSummary.GetHashCode()) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + (((object.ReferenceEquals(dto.projectTitle, null) ? 0 : dto.projectTitle.GetHashCode()) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + (((object.ReferenceEquals(dto.projectIdentifier, null) ? 0 : dto.projectIdentifier.GetHashCode()) + ((hash << 6) + (hash >> 2))));
            return hash;
        }
        
        /// <summary>
        /// Compares nine fields: progress, the theme, epic and story counts, done stories, both
        /// point totals, pointsGoneCount and daysGoneCount. It stops at the first mismatch. Id,
        /// title, summary, order, dates and state are not compared, so DTOs differing only in those
        /// fields are equal here.
        /// </summary>
        internal static bool ProjectDtoEqualsWithComparer(MellaRa.RallaLix.ProjectDto dto, MellaRa.RallaLix.ProjectDto that, System.Collections.IEqualityComparer comp, Unit unitVar)
        {
            if (dto.projectProgressPercent == that.projectProgressPercent)
            {
                if (dto.themeCount == that.themeCount)
                {
                    if (dto.epicCount == that.epicCount)
                    {
                        if (dto.projectStoryCount == that.projectStoryCount)
                        {
                            if (dto.projectStoriesDoneCount == that.projectStoriesDoneCount)
                            {
                                // The nullable totals go through F# generic equality with comp, so
                                // two nulls are equal and a null never equals a value.
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Nullable<int>>(comp, dto.projectPointTotal, that.projectPointTotal))
                                {
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Nullable<int>>(comp, dto.projectPointsDoneTotal, that.projectPointsDoneTotal))
                                    {
                                        if (dto.pointsGoneCount == that.pointsGoneCount)
                                        {
                                            return dto.daysGoneCount == that.daysGoneCount;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Checks the same nine fields as ProjectDtoEqualsWithComparer, plus projectStateValue
        /// first. It uses F# generic equality without an external comparer for the nullable totals.
        /// Id, title, summary, order and dates are still not compared.
        /// </summary>
        internal static bool ProjectDtoEquals(MellaRa.RallaLix.ProjectDto dto, MellaRa.RallaLix.ProjectDto obj, Unit unitVar)
        {
            if (dto.projectStateValue == obj.projectStateValue)
            {
                if (dto.projectProgressPercent == obj.projectProgressPercent)
                {
                    if (dto.themeCount == obj.themeCount)
                    {
                        if (dto.epicCount == obj.epicCount)
                        {
                            if (dto.projectStoryCount == obj.projectStoryCount)
                            {
                                if (dto.projectStoriesDoneCount == obj.projectStoriesDoneCount)
                                {
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Nullable<int>>(dto.projectPointTotal, obj.projectPointTotal))
                                    {
                                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Nullable<int>>(dto.projectPointsDoneTotal, obj.projectPointsDoneTotal))
                                        {
                                            if (dto.pointsGoneCount == obj.pointsGoneCount)
                                            {
                                                return dto.daysGoneCount == obj.daysGoneCount;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
