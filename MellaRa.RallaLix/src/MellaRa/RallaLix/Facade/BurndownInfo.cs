/*
 * Derives sprint summaries and burndown series from an engine Model. SprintInfo picks a sprint's
 * stories by matching their sprint id and sorts them by Priority. It then expands those stories
 * into tasks and filters the done ones, combining hour and point sums as options through
 * TypeHelper.Add. BurndownInfo takes the last burndown day from SprintInfo.GetBurndownLastDay,
 * then sums done-task hours for each sorted working day up to it. Small FSharpFunc subclasses
 * serve as the functions passed to ListModule, carrying what they need in public fields. Nothing
 * is cached, so every query recomputes from the Model, and the two DTO conversions map between
 * engine Sprints and SprintDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MellaRa.RallaLix.Engine;

namespace MellaRa.RallaLix.Facade{
    /// <summary>
    /// Turns a sprint's done tasks into one value per working day, built only from tasks with a
    /// completion date and recomputed from the Model on every call.
    /// </summary>
    internal static class BurndownInfo{
        /// <summary>
        /// Sums the Hours of the sprint's done tasks completed before the working day after d, so a
        /// task finished at any time on d itself counts. Example: working days Mon, Tue, Wed and d
        /// = Mon. nextDay is Tue, a task completed Mon 16:00 counts, and one completed Tue 09:00
        /// does not. When no working day lies after d, the fallback branch compares completions
        /// with d itself.
        /// </summary>
        internal static int GetRemainingHoursOnDay(Model m, Sprint sprint, DateTime d){
            // AfterDateFilter is strict, so d itself is never chosen even when it is a working
            // day; the chosen day is whatever TypeHelper.GetEarliestDate returns from the later
            // days.
            var nextDayOpt = TypeHelper.GetEarliestDate(ListModule.Filter<DateTime>(new AfterDateFilter(d), sprint.WorkingDays));
            // A later working day exists only when the option is not None.
            if(nextDayOpt != null){
                 var nextDay = nextDayOpt.Value;
                 // Done tasks without a Completed date are dropped by the filter; tasks whose
                 // Hours is None still reach TypeHelper.Add as None entries.
                 var hours = TypeHelper.Add(ListModule.Map<Task, FSharpOption<int>>(new TaskHoursSelector(), ListModule.Filter<Task>(new CompletedBeforeDateFilter(nextDay), SprintInfo.GetDoneSprintTasks(sprint, m))));
                 // When TypeHelper.Add yields None, the day's value is 0.
                 return hours != null ? hours.Value : 0;
            }
            // Fallback for d on or after the last working day. The inclusive test counts
            // completions up to the instant d, so with d at midnight a completion later that
            // calendar day is outside the sum.
            var doneHours = TypeHelper.Add(ListModule.Map<Task, FSharpOption<int>>(new CompletedTaskHoursSelector(), ListModule.Filter<Task>(new CompletedOnOrBeforeDateFilter(d), SprintInfo.GetDoneSprintTasks(sprint, m))));
            return doneHours != null ? doneHours.Value : 0;
        }
        
        /// <summary>
        /// Returns the working-day count, the total task estimate (0 when unknown) and one value
        /// per working day up to the date from SprintInfo.GetBurndownLastDay. When that date is
        /// absent, the series is empty and no date is passed.
        /// </summary>
        internal static BurndownDto GetBurndownDataOfSprint(Model m, Sprint sprint){
            // Counts the entries of WorkingDays as stored, duplicates included, and not the length
            // of the series built below.
            var n = sprint.WorkingDays.Length;
            var totalHours = SprintInfo.GetTotalTaskHours(sprint, m);
            // A None total becomes 0 in the DTO, so a sprint with no hour sum and one whose sum is
            // zero carry the same estimate.
            var estimated = totalHours != null ? totalHours.Value : 0;
            var lastDay = SprintInfo.GetBurndownLastDay(sprint, m);
            if(lastDay != null){
                var d = lastDay.Value;
                // Sorting before filtering puts the series in date order, so entry i belongs to
                // the i-th working day, and a day listed twice yields two equal entries. Example:
                // days Mon to Fri with lastDay Wed give three values.
                var days = ListModule.Filter<DateTime>(new WorkingDayOnOrBeforeFilter(d), ListModule.Sort<DateTime>(sprint.WorkingDays));
                // Each value calls GetRemainingHoursOnDay, which rebuilds the done-task list, so
                // the work grows with days times tasks.
                var actual = ListModule.Map<DateTime, int>(new BurndownValueSelector(m, sprint), days);
                return new BurndownDto(n, estimated, actual, d);
            }
            // Without a last day the DTO carries an empty series and a null date, while the day
            // count and estimate are still filled.
            return new BurndownDto(n, estimated, FSharpList<int>.Empty, null);
        }
        
        /// <summary>
        /// Keeps working days strictly later than Date; the field is read on each Invoke, holding
        /// the value the caller captured.
        /// </summary>
        internal class AfterDateFilter : Microsoft.FSharp.Core.FSharpFunc<System.DateTime, bool> {
            public System.DateTime Date;
            internal AfterDateFilter(System.DateTime d) {
                this.Date = d;
            }
            public override bool Invoke(System.DateTime wd) {
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericGreaterThanIntrinsic<System.DateTime>(wd, Date);
            }
        }
        
        /// <summary>
        /// Passes each task's Hours option through unchanged for TypeHelper.Add to combine.
        /// </summary>
        internal class TaskHoursSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task, Microsoft.FSharp.Core.FSharpOption<int>> {
            internal TaskHoursSelector() {
            }
            public override Microsoft.FSharp.Core.FSharpOption<int> Invoke(MellaRa.RallaLix.Engine.Task t) {
                return t.Hours;
            }
        }
        
        /// <summary>
        /// Keeps tasks completed strictly before Limit; a task with no Completed date never passes.
        /// </summary>
        internal class CompletedBeforeDateFilter : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task, bool> {
            public System.DateTime Limit;
            internal CompletedBeforeDateFilter(System.DateTime limit) {
                this.Limit = limit;
            }
            public override bool Invoke(MellaRa.RallaLix.Engine.Task t) {
                Microsoft.FSharp.Core.FSharpOption<System.DateTime> completed = t.Completed;
                if(completed != null) {
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<System.DateTime>(completed.Value, Limit);
                }
                return false;
            }
        }
        
        /// <summary>
        /// Same projection as TaskHoursSelector, used on the fallback path of
        /// GetRemainingHoursOnDay.
        /// </summary>
        internal class CompletedTaskHoursSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task, Microsoft.FSharp.Core.FSharpOption<int>> {
            internal CompletedTaskHoursSelector() {
            }
            public override Microsoft.FSharp.Core.FSharpOption<int> Invoke(MellaRa.RallaLix.Engine.Task t) {
                return t.Hours;
            }
        }
        
        /// <summary>
        /// Inclusive counterpart of CompletedBeforeDateFilter: a completion exactly at Date passes,
        /// while an absent one does not.
        /// </summary>
        internal class CompletedOnOrBeforeDateFilter : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task, bool> {
            public System.DateTime Date;
            internal CompletedOnOrBeforeDateFilter(System.DateTime d) {
                this.Date = d;
            }
            public override bool Invoke(MellaRa.RallaLix.Engine.Task t) {
                Microsoft.FSharp.Core.FSharpOption<System.DateTime> completed = t.Completed;
                if(completed != null) {
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericLessOrEqualIntrinsic<System.DateTime>(completed.Value, Date);
                }
                return false;
            }
        }
        
        /// <summary>
        /// Keeps working days at or before day, so the sorted series stops at the burndown's last
        /// day.
        /// </summary>
        internal class WorkingDayOnOrBeforeFilter : Microsoft.FSharp.Core.FSharpFunc<System.DateTime, bool> {
            public System.DateTime day;
            internal WorkingDayOnOrBeforeFilter(System.DateTime day) {
                this.day = day;
            }
            public override bool Invoke(System.DateTime d) {
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericLessOrEqualIntrinsic<System.DateTime>(d, day);
            }
        }
        
        /// <summary>
        /// Carries the model and sprint into ListModule.Map so each working day becomes one
        /// burndown value.
        /// </summary>
        internal class BurndownValueSelector : Microsoft.FSharp.Core.FSharpFunc<System.DateTime, int> {
            public MellaRa.RallaLix.Engine.Model Model;
            public MellaRa.RallaLix.Engine.Sprint sprint;
            internal BurndownValueSelector(MellaRa.RallaLix.Engine.Model m, MellaRa.RallaLix.Engine.Sprint sprint) {
                this.Model = m;
                this.sprint = sprint;
            }
            public override int Invoke(System.DateTime wd) {
                return BurndownInfo.GetRemainingHoursOnDay(Model, sprint, wd);
            }
        }
    }
    
    internal static partial class SprintInfo {
        /// <summary>
        /// A story belongs to the sprint when its Sprint option equals s.Id. Lower Priority numbers
        /// come first, and because List.sortBy is stable, stories with equal Priority keep their
        /// order in m.Stories.
        /// </summary>
        internal static Microsoft.FSharp.Collections.FSharpList<MellaRa.RallaLix.Engine.Story> GetSprintStoriesByPriority(MellaRa.RallaLix.Engine.Sprint s, MellaRa.RallaLix.Engine.Model m) {
            return Microsoft.FSharp.Collections.ListModule.SortBy<MellaRa.RallaLix.Engine.Story, int>(new StoryPrioritySelector(), Microsoft.FSharp.Collections.ListModule.Filter<MellaRa.RallaLix.Engine.Story>(new StoryOfSprintFilter(s), m.Stories));
        }
        
        /// <summary>
        /// A story is done when StoryInfo.GetState reports Done for it in the model. Priority order
        /// is kept, and this list's length is the finished-story count in the DTO.
        /// </summary>
        internal static Microsoft.FSharp.Collections.FSharpList<MellaRa.RallaLix.Engine.Story> GetDoneSprintStories(MellaRa.RallaLix.Engine.Sprint s, MellaRa.RallaLix.Engine.Model m) {
            return Microsoft.FSharp.Collections.ListModule.Filter<MellaRa.RallaLix.Engine.Story>(new StoryDoneFilter(m), GetSprintStoriesByPriority(s, m));
        }
        
        /// <summary>
        /// Each story's state, in priority order, is combined into one sprint state by
        /// TypeHelper.GetState. Its tag drives both GetCompletionPercent and the DTO state.
        /// </summary>
        internal static MellaRa.RallaLix.Engine.State GetSprintState(MellaRa.RallaLix.Engine.Sprint s, MellaRa.RallaLix.Engine.Model m) {
            return MellaRa.RallaLix.Engine.TypeHelper.GetState(Microsoft.FSharp.Collections.ListModule.Map<MellaRa.RallaLix.Engine.Story, MellaRa.RallaLix.Engine.State>(new StoryStateSelector(m), GetSprintStoriesByPriority(s, m)));
        }
        
        /// <summary>
        /// Sums story Points over all sprint stories through TypeHelper.Add, keeping the result as
        /// an option.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<int> GetTotalStoryEstimate(MellaRa.RallaLix.Engine.Sprint s, MellaRa.RallaLix.Engine.Model m) {
            return MellaRa.RallaLix.Engine.TypeHelper.Add(Microsoft.FSharp.Collections.ListModule.Map<MellaRa.RallaLix.Engine.Story, Microsoft.FSharp.Core.FSharpOption<int>>(new StoryEstimateSelector(), GetSprintStoriesByPriority(s, m)));
        }
        
        /// <summary>
        /// Same sum, restricted to the stories GetDoneSprintStories reports done.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<int> GetDoneStoryEstimate(MellaRa.RallaLix.Engine.Sprint s, MellaRa.RallaLix.Engine.Model m) {
            return MellaRa.RallaLix.Engine.TypeHelper.Add(Microsoft.FSharp.Collections.ListModule.Map<MellaRa.RallaLix.Engine.Story, Microsoft.FSharp.Core.FSharpOption<int>>(new DoneStoryEstimateSelector(), GetDoneSprintStories(s, m)));
        }
        
        /// <summary>
        /// Concatenates each story's tasks from StoryInfo.GetTasks in story priority order, so a
        /// story with no tasks adds nothing.
        /// </summary>
        internal static Microsoft.FSharp.Collections.FSharpList<MellaRa.RallaLix.Engine.Task> GetSprintTasks(MellaRa.RallaLix.Engine.Sprint s, MellaRa.RallaLix.Engine.Model m) {
            return Microsoft.FSharp.Collections.ListModule.Collect<MellaRa.RallaLix.Engine.Story, MellaRa.RallaLix.Engine.Task>(new StoryTasksSelector(m), GetSprintStoriesByPriority(s, m));
        }
        
        /// <summary>
        /// A task is done when its own State field equals Done, unlike stories, whose state comes
        /// from StoryInfo with the model.
        /// </summary>
        internal static Microsoft.FSharp.Collections.FSharpList<MellaRa.RallaLix.Engine.Task> GetDoneSprintTasks(MellaRa.RallaLix.Engine.Sprint s, MellaRa.RallaLix.Engine.Model m) {
            return Microsoft.FSharp.Collections.ListModule.Filter<MellaRa.RallaLix.Engine.Task>(new DoneTaskFilter(), GetSprintTasks(s, m));
        }
        
        /// <summary>
        /// Sums Hours over every sprint task, done or not. This is the denominator of
        /// GetCompletionPercent and the burndown estimate.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<int> GetTotalTaskHours(MellaRa.RallaLix.Engine.Sprint s, MellaRa.RallaLix.Engine.Model m) {
            return MellaRa.RallaLix.Engine.TypeHelper.Add(Microsoft.FSharp.Collections.ListModule.Map<MellaRa.RallaLix.Engine.Task, Microsoft.FSharp.Core.FSharpOption<int>>(new TaskEstimateSelector(), GetSprintTasks(s, m)));
        }
        
        /// <summary>
        /// Sums Hours over done tasks only; it is the numerator of GetCompletionPercent.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<int> GetDoneTaskHours(MellaRa.RallaLix.Engine.Sprint s, MellaRa.RallaLix.Engine.Model m) {
            return MellaRa.RallaLix.Engine.TypeHelper.Add(Microsoft.FSharp.Collections.ListModule.Map<MellaRa.RallaLix.Engine.Task, Microsoft.FSharp.Core.FSharpOption<int>>(new DoneTaskHoursSelector(), GetDoneSprintTasks(s, m)));
        }
        
        internal static int GetCompletionPercent(MellaRa.RallaLix.Engine.Sprint s, MellaRa.RallaLix.Engine.Model m) {
            switch(GetSprintState(s, m).Tag){
                case State.Tags.ToDo:
                    return 0;
                case State.Tags.Done:
                    return 100;
                case State.Tags.InProgress:
                    Microsoft.FSharp.Core.FSharpOption<int> applicable;
                    applicable = GetTotalTaskHours(s, m);
                    Microsoft.FSharp.Core.FSharpOption<int> done;
                    done = GetDoneTaskHours(s, m);
                    // If either sum is absent, or the total is 0, the result is 0, so the division
                    // never runs with a zero divisor.
                    if(applicable != null){
                        if(done != null){
                            int n;
                            n = done.Value;
                            int d;
                            d = applicable.Value;
                            if(d == 0){
                                return 0;
                            }
                            // Integer division truncates: 7 done hours of 20 give 700 / 20 = 35,
                            // and 1 of 3 gives 33.
                            return (n * 100) / d;
                        }
                    }
                    return 0;
            }
            // Reached for any tag the switch does not list.
            return 0;
        }
        
        /// <summary>
        /// Builds an engine Sprint from a DTO. A null working-day list becomes an empty list and
        /// any other is sorted ascending, so the Sprint's WorkingDays start out ordered.
        /// </summary>
        internal static MellaRa.RallaLix.Engine.Sprint GetSprintFromDto(MellaRa.RallaLix.SprintDto dto) {
            MellaRa.RallaLix.Engine.Sprint returnValue;
            try {
                string id;
                id = dto.sprintIdentifier;
                string name;
                name = dto.sprintTitle;
                string description;
                description = dto.sprintSummary;
                int position;
                position = dto.sprintOrder;
                Microsoft.FSharp.Core.FSharpOption<int> availableHours;
                availableHours = MellaRa.RallaLix.Facade.TypeConverter.NullableToOpt<int>(dto.availableHoursValue);
                Microsoft.FSharp.Collections.FSharpList<System.DateTime> workingDays;
                // F# generic equality against null is how a missing list is detected here.
                if(Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<System.Collections.Generic.IEnumerable<System.DateTime>>(dto.workingDayList, null)) {
                    workingDays = Microsoft.FSharp.Collections.FSharpList<System.DateTime>.Empty;
                }
                else {
                    workingDays = Microsoft.FSharp.Collections.ListModule.Sort<System.DateTime>(Microsoft.FSharp.Collections.SeqModule.ToList<System.DateTime>(dto.workingDayList));
                }
                string project;
                project = dto.projectName;
                returnValue = new MellaRa.RallaLix.Engine.Sprint(id, name, description, position, availableHours, workingDays, project);
            } catch (System.Exception) {
                // Any exception raised in the block, such as a NullReferenceException from a null
                // dto, is replaced by this one. The caught exception is not attached, so callers
                // see only this message.
                throw new System.Exception("psg: not supported type");
            }
            return returnValue;
        }
        
        /// <summary>
        /// Fills a SprintDto with the sprint's own fields plus values derived from the model. Each
        /// helper call recomputes the story and task lists, so the sprint's stories are filtered
        /// and sorted several times per call.
        /// </summary>
        internal static MellaRa.RallaLix.SprintDto GetDtoFromSprint(MellaRa.RallaLix.Engine.Model m, MellaRa.RallaLix.Engine.Sprint s) {
            MellaRa.RallaLix.SprintDto returnValue;
            try {
                string id;
                id = s.Id;
                string name;
                name = s.Name;
                string description;
                description = s.Description;
                int position;
                position = s.Position;
                int? availableHours;
                availableHours = MellaRa.RallaLix.Facade.TypeConverter.OptToNullable<int>(s.AvailableHours);
                System.Collections.Generic.IEnumerable<System.DateTime> workingDays;
                // Sorting again here keeps the DTO's list ordered even when s.WorkingDays is not.
                workingDays = Microsoft.FSharp.Collections.ListModule.Sort<System.DateTime>(s.WorkingDays);
                string project;
                project = s.Project;
                MellaRa.RallaLix.StateEnum state;
                // The same Tag mapping as GetCompletionPercent. Any unknown Tag is shown as ToDo.
                switch(GetSprintState(s, m).Tag){
                    case State.Tags.ToDo:
                        state = MellaRa.RallaLix.StateEnum.ToDo;
                        break;
                    case State.Tags.Done:
                        state = MellaRa.RallaLix.StateEnum.Done;
                        break;
                    case State.Tags.InProgress:
                        state = MellaRa.RallaLix.StateEnum.InProgress;
                        break;
                    default:
                        state = MellaRa.RallaLix.StateEnum.ToDo;
                        break;
                }
                int completedPercentage;
                // GetCompletionPercent calls GetSprintState again, so the state is derived twice
                // for each DTO.
                completedPercentage = GetCompletionPercent(s, m);
                System.Nullable<System.DateTime> fromDate;
                // fromDate and toDate come from the working days through TypeHelper, not from task
                // or story dates.
                fromDate = MellaRa.RallaLix.Facade.TypeConverter.OptToNullable<System.DateTime>(MellaRa.RallaLix.Engine.TypeHelper.GetEarliestDate(s.WorkingDays));
                System.Nullable<System.DateTime> toDate;
                toDate = MellaRa.RallaLix.Facade.TypeConverter.OptToNullable<System.DateTime>(MellaRa.RallaLix.Engine.TypeHelper.GetLatestDate(s.WorkingDays));
                int count_stories;
                // Story counts are list lengths: all sprint stories here, then the done subset.
                count_stories = GetSprintStoriesByPriority(s, m).Length;
                int count_finished_stories;
                count_finished_stories = GetDoneSprintStories(s, m).Length;
                System.Nullable<int> points;
                // Points and hours stay nullable in the DTO, unlike the burndown estimate, which
                // turns a missing sum into 0.
                points = MellaRa.RallaLix.Facade.TypeConverter.OptToNullable<int>(GetTotalStoryEstimate(s, m));
                System.Nullable<int> pointsDone;
                pointsDone = MellaRa.RallaLix.Facade.TypeConverter.OptToNullable<int>(GetDoneStoryEstimate(s, m));
                System.Nullable<int> applicableHours;
                applicableHours = MellaRa.RallaLix.Facade.TypeConverter.OptToNullable<int>(GetTotalTaskHours(s, m));
                System.Nullable<int> hoursDone;
                hoursDone = MellaRa.RallaLix.Facade.TypeConverter.OptToNullable<int>(GetDoneTaskHours(s, m));
                System.Nullable<System.DateTime> completed;
                // Null unless the sprint state is Done; see GetSprintCompletionDate.
                completed = MellaRa.RallaLix.Facade.TypeConverter.OptToNullable<System.DateTime>(SprintInfo.GetSprintCompletionDate(s, m));
                returnValue = new MellaRa.RallaLix.SprintDto(id, name, description, position, availableHours, workingDays, project, state, completedPercentage, fromDate, toDate, count_stories, count_finished_stories, points, pointsDone, applicableHours, hoursDone, completed);
            } catch (System.Exception) {
                // Same wrapping as in GetSprintFromDto, so any failure while deriving values
                // surfaces only as this message.
                throw new System.Exception("psg: not supported type");
            }
            return returnValue;
        }
        
        /// <summary>
        /// The burndown's last day: the latest working day on or before the latest completion date
        /// of the sprint's done tasks; None when no done task has a date or no working day lies on or
        /// before it.
        /// </summary>
        internal static FSharpOption<DateTime> GetBurndownLastDay(Sprint s, Model m) {
            // Choose drops done tasks whose Completed is None, so only dated completions set the
            // limit.
            var lastDone = TypeHelper.GetLatestDate(ListModule.Choose<Task, DateTime>(new TaskCompletionDateSelector(), GetDoneSprintTasks(s, m)));
            if(lastDone != null){
                // Example: working days Mon to Fri and a latest completion of Wed 14:00 leave Mon,
                // Tue and Wed as candidates, giving Wed. A Saturday completion gives Fri.
                return TypeHelper.GetLatestDate(ListModule.Filter<DateTime>(new WorkingDayOnOrBeforeLimitFilter(lastDone.Value), s.WorkingDays));
            }
            return null;
        }
        
        /// <summary>
        /// The sprint's completion date: the latest completion date of its stories once the sprint
        /// is Done, otherwise None.
        /// </summary>
        internal static FSharpOption<DateTime> GetSprintCompletionDate(Sprint s, Model m) {
            if(GetSprintState(s, m).IsDone){
                // Choose keeps only stories for which StoryInfo.GetCompleted returns a date, so
                // undated stories do not affect the latest date.
                return TypeHelper.GetLatestDate(ListModule.Choose<Story, DateTime>(new StoryCompletionDateSelector(m), GetSprintStoriesByPriority(s, m)));
            }
            return null;
        }
        
        /// <summary>
        /// Supplies the sort key for GetSprintStoriesByPriority.
        /// </summary>
        internal class StoryPrioritySelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Story, int> {
            internal StoryPrioritySelector() {
            }
            public override int Invoke(MellaRa.RallaLix.Engine.Story s) {
                return s.Priority;
            }
        }
        
        internal partial class StoryOfSprintFilter : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Story, bool> {
            /// <summary>
            /// Read on each Invoke; only its Id is compared.
            /// </summary>
            public MellaRa.RallaLix.Engine.Sprint Sprint;
            internal StoryOfSprintFilter(MellaRa.RallaLix.Engine.Sprint s) {
                this.Sprint = s;
            }
            public override bool Invoke(Story st) {
                // None is null, so a story in no sprint never matches.
                FSharpOption<string> sprint = st.Sprint;
                if(sprint != null) {
                    // The static string.Equals compares ordinally and case-sensitively, so ids
                    // must match exactly.
                    return string.Equals(sprint.Value, Sprint.Id);
                }
                return false;
            }
        }
        
        /// <summary>
        /// Keeps stories whose model-derived state equals Done under F# structural equality.
        /// </summary>
        internal class StoryDoneFilter : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Story, bool> {
            public MellaRa.RallaLix.Engine.Model Model;
            internal StoryDoneFilter(MellaRa.RallaLix.Engine.Model m) {
                this.Model = m;
            }
            public override bool Invoke(MellaRa.RallaLix.Engine.Story st) {
                MellaRa.RallaLix.Engine.State state = MellaRa.RallaLix.Facade.StoryInfo.GetState(st, Model);
                MellaRa.RallaLix.Engine.State doneState = MellaRa.RallaLix.Engine.State.Done;
                return state.Equals(doneState, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }
        }
        
        internal partial class StoryStateSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Story, MellaRa.RallaLix.Engine.State> {
            public MellaRa.RallaLix.Engine.Model Model;
            internal StoryStateSelector(MellaRa.RallaLix.Engine.Model m) {
                this.Model = m;
            }
            /// <summary>
            /// The state comes from StoryInfo.GetState with the model, not from a field on the
            /// story.
            /// </summary>
            public override State Invoke(Story st) {
                return StoryInfo.GetState(st, Model);
            }
        }
        
        internal partial class StoryEstimateSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Story, Microsoft.FSharp.Core.FSharpOption<int>> {
            internal StoryEstimateSelector() {
            }
            /// <summary>
            /// Yields the story's Points option, which GetTotalStoryEstimate sums.
            /// </summary>
            public override FSharpOption<int> Invoke(Story st) {
                return st.Points;
            }
        }
        
        internal partial class DoneStoryEstimateSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Story, Microsoft.FSharp.Core.FSharpOption<int>> {
            internal DoneStoryEstimateSelector() {
            }
            /// <summary>
            /// Same projection, applied to the done stories in GetDoneStoryEstimate.
            /// </summary>
            public override FSharpOption<int> Invoke(Story st) {
                return st.Points;
            }
        }
        
        internal partial class StoryTasksSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Story, Microsoft.FSharp.Collections.FSharpList<MellaRa.RallaLix.Engine.Task>> {
            public MellaRa.RallaLix.Engine.Model Model;
            internal StoryTasksSelector(MellaRa.RallaLix.Engine.Model m) {
                this.Model = m;
            }
            /// <summary>
            /// Returns the story's task list from the model, which ListModule.Collect concatenates.
            /// </summary>
            public override FSharpList<Task> Invoke(Story st) {
                return StoryInfo.GetTasks(st, Model);
            }
        }
        
        internal class DoneTaskFilter : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task, bool> {
            internal DoneTaskFilter() {
            }
            public override bool Invoke(MellaRa.RallaLix.Engine.Task t) {
                MellaRa.RallaLix.Engine.State state = t.State;
                MellaRa.RallaLix.Engine.State doneState = MellaRa.RallaLix.Engine.State.Done;
                return state.Equals(doneState, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }
        }
        
        internal partial class TaskEstimateSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task, Microsoft.FSharp.Core.FSharpOption<int>> {
            internal TaskEstimateSelector() {
            }
            /// <summary>
            /// Hours option of each task, summed in GetTotalTaskHours.
            /// </summary>
            public override FSharpOption<int> Invoke(Task t) {
                return t.Hours;
            }
        }
        
        internal partial class DoneTaskHoursSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task, Microsoft.FSharp.Core.FSharpOption<int>> {
            internal DoneTaskHoursSelector() {
            }
            /// <summary>
            /// Hours option of each done task, summed in GetDoneTaskHours.
            /// </summary>
            public override FSharpOption<int> Invoke(Task t) {
                return t.Hours;
            }
        }
        
        internal partial class StoryCompletionDateSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Story, Microsoft.FSharp.Core.FSharpOption<System.DateTime>> {
            public MellaRa.RallaLix.Engine.Model Model;
            internal StoryCompletionDateSelector(MellaRa.RallaLix.Engine.Model m) {
                this.Model = m;
            }
            /// <summary>
            /// Completion date from StoryInfo for the model; a None result makes Choose skip the
            /// story.
            /// </summary>
            public override FSharpOption<DateTime> Invoke(Story st) {
                return StoryInfo.GetCompleted(st, Model);
            }
        }
        
        /// <summary>
        /// Inclusive limit test used by GetBurndownLastDay, so a working day equal to the latest
        /// completion qualifies.
        /// </summary>
        internal class WorkingDayOnOrBeforeLimitFilter : Microsoft.FSharp.Core.FSharpFunc<System.DateTime, bool> {
            public System.DateTime Limit;
            internal WorkingDayOnOrBeforeLimitFilter(System.DateTime d) {
                this.Limit = d;
            }
            public override bool Invoke(System.DateTime wd) {
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericLessOrEqualIntrinsic<System.DateTime>(wd, Limit);
            }
        }
        
        internal class IdentityDateSelector : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<System.DateTime>, Microsoft.FSharp.Core.FSharpOption<System.DateTime>> {
            internal IdentityDateSelector() {
            }
            public override Microsoft.FSharp.Core.FSharpOption<System.DateTime> Invoke(Microsoft.FSharp.Core.FSharpOption<System.DateTime> wd) {
                // Returns its option argument as is.
                return wd;
            }
        }
        
        internal partial class TaskCompletionDateSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task, Microsoft.FSharp.Core.FSharpOption<System.DateTime>> {
            internal TaskCompletionDateSelector() {
            }
            public override FSharpOption<DateTime> Invoke(Task t) {
                // Completion date of the task, or None, which Choose drops.
                return t.Completed;
            }
        }
        
        internal partial class DateLimitFilter : Microsoft.FSharp.Core.FSharpFunc<System.DateTime, bool> {
            public System.DateTime Limit;
            internal DateLimitFilter(System.DateTime d) {
                this.Limit = d;
            }
            public override bool Invoke(DateTime d) {
                // Inclusive test: a date equal to Limit passes.
                return LanguagePrimitives.HashCompare.GenericLessOrEqualIntrinsic<DateTime>(d, Limit);
            }
        }
    }
}
