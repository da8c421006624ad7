/*
 * Converts between the engine's Story and Task records and the flat StoryDto and TaskDto shapes,
 * and supplies hashing and equality for EpicDto, StoryDto and TaskDto. Most StoryInfo queries
 * start from GetTasks, which picks one story's tasks out of the model and orders them by position.
 * Done tasks, state, hours, progress and completion date are then derived from that list again on
 * every call, and GetDtoFromStory gathers them into one DTO. TypeConverter holds the option,
 * nullable and state-enum mappings that both directions of conversion share. The comparers fold
 * fields into a hash with one repeated mixing step and compare fields pairwise.
 */
using Equality;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MellaRa.RallaLix;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Equality
{
    /// <summary>
    /// Hash and equality helpers for EpicDto. Each method takes the record as an explicit first
    /// argument instead of using an instance.
    /// </summary>
    static class EpicComparer
    {
  /// <summary>
  /// Starts from 0 and folds one field per step: hash = C + fieldHash + (hash &lt;&lt; 6) + (hash
  /// &gt;&gt; 2), with C the constant -1640531527. With the first field hashing to 5, the first
  /// step gives -1640531527 + 5 + 0 + 0 = -1640531522, and later steps shift and add that value.
  /// The step order is epicCompleted first and epicId last, so reordering the lines changes every
  /// resulting hash. Sums that pass int range wrap around in the default unchecked context.
  /// </summary>
  public static int ComputeHash(System.Collections.IEqualityComparer comp,EpicDto @this, Microsoft.FSharp.Core.Unit unitVar) {
    int hash = 0;
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.epicCompleted) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.epicPointsDone) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.epicPoints) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.epicNrStoriesDone + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.epicNrStories + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.epicProgress + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.epicState) + ((hash << 6) + (hash >> 2)));
    // A null string adds 0 where its hash would go, so a null epicTheme and a theme that hashes to
    // 0 fold in identically.
    hash = -1640531527 + (((@this.epicTheme)==null?0:@this.epicTheme.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.epicPosition + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.epicDescription)==null?0:@this.epicDescription.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.epicName)==null?0:@this.epicName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.epicId)==null?0:@this.epicId.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    return hash;
  }
  /// <summary>
  /// Each string is compared with the static String.Equals, which is ordinal and treats two nulls
  /// as equal. The other non-int fields go through F# generic equality using the supplied comparer.
  /// The &amp;&amp; chain returns false at the first mismatch without evaluating the rest.
  /// </summary>
  public static bool EqualsWithComparer(MellaRa.RallaLix.EpicDto @this, MellaRa.RallaLix.EpicDto that, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) {
    return (@this.epicPosition == that.epicPosition) && ((System.String.Equals(@this.epicTheme, that.epicTheme) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.epicState, that.epicState) && ((@this.epicProgress == that.epicProgress) && ((@this.epicNrStories == that.epicNrStories) && ((@this.epicNrStoriesDone == that.epicNrStoriesDone) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.epicPoints, that.epicPoints) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.epicPointsDone, that.epicPointsDone) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.epicCompleted, that.epicCompleted)))))))));
  }
  /// <summary>
  /// Same pairwise checks as EqualsWithComparer plus epicDescription, but the non-int, non-string
  /// fields use F#'s equivalence-relation equality (the ER intrinsic) with no external comparer.
  /// </summary>
  public static bool EqualsDefault(MellaRa.RallaLix.EpicDto @this, MellaRa.RallaLix.EpicDto obj, Microsoft.FSharp.Core.Unit unitVar) {
    return (System.String.Equals(@this.epicDescription, obj.epicDescription) && ((@this.epicPosition == obj.epicPosition) && (System.String.Equals(@this.epicTheme, obj.epicTheme) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.epicState, obj.epicState) && ((@this.epicProgress == obj.epicProgress) && ((@this.epicNrStories == obj.epicNrStories) && ((@this.epicNrStoriesDone == obj.epicNrStoriesDone) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.epicPoints, obj.epicPoints) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.epicPointsDone, obj.epicPointsDone) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.epicCompleted, obj.epicCompleted))))))))));
  }
    }
}
namespace MellaRa.RallaLix.Facade {
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    static partial class StoryInfo {
  /// <summary>
  /// Keeps the model tasks whose Story equals s.Id (ordinal, exact case) and sorts them by
  /// Position. List.sortBy is stable, so two tasks with the same Position keep their order from
  /// m.Tasks. A story with no tasks yields the empty list.
  /// </summary>
  public static Microsoft.FSharp.Collections.FSharpList<MellaRa.RallaLix.Engine.Task> GetTasks(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    return Microsoft.FSharp.Collections.ListModule.SortBy(new PositionSelector(),Microsoft.FSharp.Collections.ListModule.Filter(new StoryTaskFilter(s), m.Tasks));
  }
  /// <summary>
  /// Re-runs GetTasks and keeps only tasks whose State equals State.Done, so the result stays in
  /// position order.
  /// </summary>
  public static Microsoft.FSharp.Collections.FSharpList<MellaRa.RallaLix.Engine.Task> GetDoneTasks(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    return Microsoft.FSharp.Collections.ListModule.Filter(new DoneTaskFilter(), MellaRa.RallaLix.Facade.StoryInfo.GetTasks(s, m));
  }
  /// <summary>
  /// Maps the story's sorted tasks to their states and lets TypeHelper.GetState reduce that list to
  /// one State for the story.
  /// </summary>
  public static MellaRa.RallaLix.Engine.State GetState(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    return MellaRa.RallaLix.Engine.TypeHelper.GetState(Microsoft.FSharp.Collections.ListModule.Map(new StateSelector(), MellaRa.RallaLix.Facade.StoryInfo.GetTasks(s, m)));
  }
  /// <summary>
  /// List.find throws KeyNotFoundException when no epic in m.Epics has an Id equal to s.Epic.
  /// </summary>
  public static System.String GetEpicName(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    return Microsoft.FSharp.Collections.ListModule.Find(new EpicFilter(s), m.Epics).Name;
  }
  /// <summary>
  /// Maps each task to its optional Hours and hands that list of options to TypeHelper.Add for
  /// summing.
  /// </summary>
  public static Microsoft.FSharp.Core.FSharpOption<int> GetHours(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    return MellaRa.RallaLix.Engine.TypeHelper.Add(Microsoft.FSharp.Collections.ListModule.Map(new HoursSelector(), MellaRa.RallaLix.Facade.StoryInfo.GetTasks(s, m)));
  }
  /// <summary>
  /// Same summation as GetHours, but only over tasks that GetDoneTasks kept.
  /// </summary>
  public static Microsoft.FSharp.Core.FSharpOption<int> GetDoneHours(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    return MellaRa.RallaLix.Engine.TypeHelper.Add(Microsoft.FSharp.Collections.ListModule.Map(new DoneHoursSelector(), MellaRa.RallaLix.Facade.StoryInfo.GetDoneTasks(s, m)));
  }
  /// <summary>
  /// Wraps the derived state in Some, so StateToProgress never takes its None branch from here.
  /// With the story InProgress, hours Some 8 and done hours Some 3, the result is 3 * 100 / 8 = 37
  /// after integer truncation.
  /// </summary>
  public static int GetProgress(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    return MellaRa.RallaLix.Facade.TypeConverter.StateToProgress(Microsoft.FSharp.Core.FSharpOption<MellaRa.RallaLix.Engine.State>.Some(MellaRa.RallaLix.Facade.StoryInfo.GetState(s, m)), MellaRa.RallaLix.Facade.StoryInfo.GetHours(s, m), MellaRa.RallaLix.Facade.StoryInfo.GetDoneHours(s, m));
  }
  public static Microsoft.FSharp.Core.FSharpOption<System.DateTime> GetCompleted(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    // Only a Done story has a completion date: the latest one among its tasks.
    if (MellaRa.RallaLix.Facade.StoryInfo.GetState(s, m).IsDone) {
      // Choose drops done tasks whose Completed is None, so only real dates reach GetLatestDate.
      return MellaRa.RallaLix.Engine.TypeHelper.GetLatestDate(Microsoft.FSharp.Collections.ListModule.Choose(new CompletedSelector(), MellaRa.RallaLix.Facade.StoryInfo.GetDoneTasks(s, m)));
    }
    // A null FSharpOption is F#'s None, so a story that is not Done has no completion date.
    return null;
  }
    /// <summary>
    /// Builds an engine Story from the DTO. storyPoints passes through NullableToOpt, and storyEpic
    /// is converted by StringToValue and cast back to string.
    /// </summary>
    internal static MellaRa.RallaLix.Engine.Story GetStoryFromDto(MellaRa.RallaLix.StoryDto dto) {
        MellaRa.RallaLix.Engine.Story res;
        try {
        // storySprint goes through StringToOpt, so an empty storySprint becomes None.
        res = new MellaRa.RallaLix.Engine.Story(dto.storyId, dto.storyName, dto.storyDescription, dto.storyPosition, MellaRa.RallaLix.Facade.TypeConverter.NullableToOpt(dto.storyPoints), dto.storyPriority, (System.String)MellaRa.RallaLix.Engine.TypeHelper.StringToValue(dto.storyEpic, typeof(System.String)), MellaRa.RallaLix.Facade.TypeConverter.StringToOpt(dto.storySprint));
        } catch (System.Exception ex) {
        // Exceptions thrown from non-.NET code arrive wrapped in RuntimeWrappedException, so the
        // wrapped object is taken out before it is inspected.
        var thrown = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
        {
            if (thrown is System.Exception) {
              var e = (System.Exception)thrown;
              // Any Exception raised while building the Story is replaced by a new Exception
              // carrying only the fixed message. Callers see neither the original type nor the
              // original message.
              throw new System.Exception("psg: not supported type");
            } else {
              var e = thrown;
              throw (System.Exception)e;
            }
          }
        }
        return res;
      }
  /// <summary>
  /// Flattens a Story into a StoryDto, filling the derived fields (epic name, state, progress, task
  /// counts, hours, completion date) from model m. Each derived getter filters and sorts m.Tasks
  /// again; nothing is cached between them.
  /// </summary>
  internal static MellaRa.RallaLix.StoryDto GetDtoFromStory(MellaRa.RallaLix.Engine.Model m, MellaRa.RallaLix.Engine.Story s) {
    MellaRa.RallaLix.StoryDto res;
    try {
    string id = s.Id;
    string name = s.Name;
    string description = s.Description;
    int position = s.Position;
    System.Nullable<int> points = MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(s.Points);
    int priority = s.Priority;
    string epic = s.Epic;
    string epicValue = MellaRa.RallaLix.Engine.TypeHelper.ValueToString(epic);
    // Throws when the story's epic is missing from m.Epics. The catch below turns that into the
    // fixed "not supported type" exception.
    string epicName = MellaRa.RallaLix.Facade.StoryInfo.GetEpicName(s, m);
    Microsoft.FSharp.Core.FSharpOption<string> sprintOpt = s.Sprint;
    string sprint;
    // None becomes a null sprint string. Going back through GetStoryFromDto, StringToOpt maps that
    // null to None again.
    if (sprintOpt != null) {
      sprint = sprintOpt.Value;
    } else {
      sprint = null;
    }
    MellaRa.RallaLix.Engine.State state = MellaRa.RallaLix.Facade.StoryInfo.GetState(s, m);
    MellaRa.RallaLix.StateEnum stateEnum;
    if (state.IsInProgress) {
      stateEnum = MellaRa.RallaLix.StateEnum.InProgress;
    } else {
      if (state.IsDone) {
        stateEnum = MellaRa.RallaLix.StateEnum.Done;
      } else {
        stateEnum = MellaRa.RallaLix.StateEnum.ToDo;
      }
    }
    // The task count is the length of GetTasks, and the done count is the length of GetDoneTasks,
    // which is never larger because it filters the same list.
    res = new MellaRa.RallaLix.StoryDto(id, name, description, position, points, priority, epicValue, epicName, sprint, stateEnum, MellaRa.RallaLix.Facade.StoryInfo.GetProgress(s, m), MellaRa.RallaLix.Facade.StoryInfo.GetTasks(s, m).Length, MellaRa.RallaLix.Facade.StoryInfo.GetDoneTasks(s, m).Length, MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(MellaRa.RallaLix.Facade.StoryInfo.GetHours(s, m)), MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(MellaRa.RallaLix.Facade.StoryInfo.GetDoneHours(s, m)), MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(MellaRa.RallaLix.Facade.StoryInfo.GetCompleted(s, m)));
    } catch (System.Exception ex) {
    var thrown = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
    {
        if (thrown is System.Exception) {
          var e = (System.Exception)thrown;
          // As in GetStoryFromDto, any failure while building the DTO surfaces as a plain
          // Exception with a fixed message.
          throw new System.Exception("psg: not supported type");
        } else {
          var e = thrown;
          throw (System.Exception)e;
        }
      }
    }
    return res;
  }
      /// <summary>
      /// Key selector for List.sortBy in GetTasks. It orders tasks by ascending Position.
      /// </summary>
      class PositionSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,int> {
        internal PositionSelector() {
          
        }
        public override int Invoke(MellaRa.RallaLix.Engine.Task t) {
          return t.Position;
        }
      }
      /// <summary>
      /// Filter closure that holds the story and keeps tasks whose Story field equals that story's
      /// Id.
      /// </summary>
      class StoryTaskFilter : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,bool> {
        public MellaRa.RallaLix.Engine.Story Story;
        internal StoryTaskFilter(MellaRa.RallaLix.Engine.Story s) {
          this.Story=s;
        }
        public override bool Invoke(MellaRa.RallaLix.Engine.Task t) {
          return System.String.Equals(t.Story, Story.Id);
        }
      }
      /// <summary>
      /// Predicate for GetDoneTasks. It tests a task's State for equality with State.Done through
      /// F#'s generic equality comparer.
      /// </summary>
      class DoneTaskFilter : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,bool> {
        internal DoneTaskFilter() {
          
        }
        public override bool Invoke(MellaRa.RallaLix.Engine.Task t) {
          MellaRa.RallaLix.Engine.State state = t.State;
          MellaRa.RallaLix.Engine.State doneState = MellaRa.RallaLix.Engine.State.Done;
          return state.Equals(doneState, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
      }
      partial class StateSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,MellaRa.RallaLix.Engine.State> {
        internal StateSelector() {
          
        }
        /// <summary>
        /// Projection used by GetState to turn the task list into a list of states.
        /// </summary>
        public override MellaRa.RallaLix.Engine.State Invoke(MellaRa.RallaLix.Engine.Task t) {
          return t.State;
        }
      }
      /// <summary>
      /// Predicate for List.find in GetEpicName. It matches an epic whose Id equals the captured
      /// story's Epic, using ordinal comparison.
      /// </summary>
      class EpicFilter : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Epic,bool> {
        public MellaRa.RallaLix.Engine.Story Story;
        internal EpicFilter(MellaRa.RallaLix.Engine.Story s) {
          this.Story=s;
        }
        public override bool Invoke(MellaRa.RallaLix.Engine.Epic e) {
          return System.String.Equals(e.Id, Story.Epic);
        }
      }
      partial class HoursSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,Microsoft.FSharp.Core.FSharpOption<int>> {
        internal HoursSelector() {
          
        }
        /// <summary>
        /// Projection used by GetHours. A task without hours yields None, and TypeHelper.Add
        /// receives that None as it is.
        /// </summary>
        public override Microsoft.FSharp.Core.FSharpOption<int> Invoke(MellaRa.RallaLix.Engine.Task t) {
          return t.Hours;
        }
      }
      partial class DoneHoursSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,Microsoft.FSharp.Core.FSharpOption<int>> {
        internal DoneHoursSelector() {
          
        }
        /// <summary>
        /// Reads the same Hours field as HoursSelector. It counts as done hours only because
        /// GetDoneHours applies it to done tasks alone.
        /// </summary>
        public override Microsoft.FSharp.Core.FSharpOption<int> Invoke(MellaRa.RallaLix.Engine.Task t) {
          return t.Hours;
        }
      }
      partial class CompletedSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,Microsoft.FSharp.Core.FSharpOption<System.DateTime>> {
        internal CompletedSelector() {
          
        }
        /// <summary>
        /// Projection used by GetCompleted's Choose. A None here drops the task from the date list.
        /// </summary>
        public override Microsoft.FSharp.Core.FSharpOption<System.DateTime> Invoke(MellaRa.RallaLix.Engine.Task t) {
          return t.Completed;
        }
      }
    }
}
namespace Equality {
    /// <summary>
    /// Hash and equality helpers for StoryDto. They use the same fold and short-circuit pattern as
    /// EpicComparer.
    /// </summary>
    static class StoryDtoComparer
    {
  public static int ComputeHash(System.Collections.IEqualityComparer comp,StoryDto @this, Microsoft.FSharp.Core.Unit unitVar) {
    int hash = 0;
    // Same fold as the other comparers, over fields storyCompleted back to storyId. The enum storyState is folded in as its
    // underlying int.
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.storyCompleted) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.storyHoursDone) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.storyHours) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.storyNrTasksDone + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.storyNrTasks + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.storyProgress + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + ((int)@this.storyState + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.storySprint)==null?0:@this.storySprint.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.storyEpicName)==null?0:@this.storyEpicName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.storyEpic)==null?0:@this.storyEpic.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.storyPriority + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.storyPoints) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.storyPosition + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.storyDescription)==null?0:@this.storyDescription.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.storyName)==null?0:@this.storyName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.storyId)==null?0:@this.storyId.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    return hash;
  }
  /// <summary>
  /// Compares the enum storyState with ==. Strings use ordinal, null-equal String.Equals, and the
  /// remaining non-int fields use generic equality with the supplied comparer.
  /// </summary>
  public static bool EqualsWithComparer(MellaRa.RallaLix.StoryDto @this, MellaRa.RallaLix.StoryDto that, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) {
    return System.String.Equals(@this.storyEpicName, that.storyEpicName) && ((System.String.Equals(@this.storySprint, that.storySprint) && ((@this.storyState == that.storyState) && ((@this.storyProgress == that.storyProgress) && ((@this.storyNrTasks == that.storyNrTasks) && ((@this.storyNrTasksDone == that.storyNrTasksDone) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.storyHours, that.storyHours) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.storyHoursDone, that.storyHoursDone) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.storyCompleted, that.storyCompleted)))))))));
  }
  /// <summary>
  /// Adds storyEpic to the fields checked by EqualsWithComparer and uses ER equality without a
  /// comparer for the remaining non-int, non-string fields.
  /// </summary>
  public static bool EqualsDefault(MellaRa.RallaLix.StoryDto @this, MellaRa.RallaLix.StoryDto obj, Microsoft.FSharp.Core.Unit unitVar) {
    return System.String.Equals(@this.storyEpic, obj.storyEpic) && System.String.Equals(@this.storyEpicName, obj.storyEpicName) && System.String.Equals(@this.storySprint, obj.storySprint) && (@this.storyState == obj.storyState) && (@this.storyProgress == obj.storyProgress) && (@this.storyNrTasks == obj.storyNrTasks) && (@this.storyNrTasksDone == obj.storyNrTasksDone) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.storyHours, obj.storyHours) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.storyHoursDone, obj.storyHoursDone) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.storyCompleted, obj.storyCompleted);
  }
    }
}
namespace MellaRa.RallaLix.Facade {
  /// <summary>
  /// Conversions between engine Task records and TaskDto.
  /// </summary>
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    static class TaskInfo {
  /// <summary>
  /// Owner goes through StringToOpt, so an empty owner becomes None. taskState maps through
  /// EnumToState, and hours and completion date turn from nullable values into options. Any
  /// exception during construction is rethrown as a plain Exception with the fixed message.
  /// </summary>
  public static MellaRa.RallaLix.Engine.Task GetTaskFromDto(TaskDto dto) {
    MellaRa.RallaLix.Engine.Task res;
    try {
        res = new MellaRa.RallaLix.Engine.Task(dto.taskId, dto.taskName, dto.taskDescription, dto.taskPosition, MellaRa.RallaLix.Facade.TypeConverter.StringToOpt(dto.taskOwner), MellaRa.RallaLix.Facade.TypeConverter.EnumToState(dto.taskState), MellaRa.RallaLix.Facade.TypeConverter.NullableToOpt(dto.taskHours), MellaRa.RallaLix.Facade.TypeConverter.NullableToOpt(dto.taskCompleted), dto.taskStory);
    } catch (System.Exception) {
      throw new System.Exception("psg: not supported type");
    }
    return res;
  }
  /// <summary>
  /// Flattens a Task into a TaskDto. Unlike GetDtoFromStory it reads nothing from model m.
  /// </summary>
  public static MellaRa.RallaLix.TaskDto GetDtoFromTask(MellaRa.RallaLix.Engine.Model m, MellaRa.RallaLix.Engine.Task t) {
    MellaRa.RallaLix.TaskDto res;
    try {
    string id = t.Id;
    string name = t.Name;
    string description = t.Description;
    int position = t.Position;
    Microsoft.FSharp.Core.FSharpOption<string> owner = t.Owner;
    string ownerName;
    // None becomes a null owner string. A task created from an empty owner therefore comes back
    // with null, not "".
    if (owner != null) {
      ownerName = owner.Value;
    } else {
      ownerName = null;
    }
    MellaRa.RallaLix.Engine.State state = t.State;
    if (state.IsDone) {
      res = new MellaRa.RallaLix.TaskDto(id, name, description, position, ownerName, MellaRa.RallaLix.StateEnum.Done, MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(t.Hours), MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(t.Completed), t.Story);
    } else {
      if (state.IsInProgress) {
        res = new MellaRa.RallaLix.TaskDto(id, name, description, position, ownerName, MellaRa.RallaLix.StateEnum.InProgress, MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(t.Hours), MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(t.Completed), t.Story);
      } else {
        res = new MellaRa.RallaLix.TaskDto(id, name, description, position, ownerName, MellaRa.RallaLix.StateEnum.ToDo, MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(t.Hours), MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(t.Completed), t.Story);
      }
    }
    } catch (System.Exception) {
      // Any failure is replaced by a plain Exception with the fixed message, and the original
      // exception is dropped.
      throw new System.Exception("psg: not supported type");
    }
    return res;
  }
    }
}
namespace Equality {
    /// <summary>
    /// Hash and equality helpers for TaskDto. They use the same fold as EpicComparer, and every
    /// field they compare is also folded into the hash.
    /// </summary>
    static class TaskDtoComparer
    {
  public static int ComputeHash(System.Collections.IEqualityComparer comp,TaskDto @this, Microsoft.FSharp.Core.Unit unitVar) {
    int hash = 0;
    // Same fold, over fields taskStory back to taskId. Null strings add 0 and the enum taskState adds its int value.
    hash = -1640531527 + (((@this.taskStory)==null?0:@this.taskStory.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.taskCompleted) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.taskHours) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + ((int)@this.taskState + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.taskOwner)==null?0:@this.taskOwner.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.taskPosition + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.taskDescription)==null?0:@this.taskDescription.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.taskName)==null?0:@this.taskName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.taskId)==null?0:@this.taskId.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    return hash;
  }
  /// <summary>
  /// Compares every TaskDto field in declaration order, stopping at the first mismatch. taskHours
  /// and taskCompleted use generic equality with the supplied comparer.
  /// </summary>
  public static bool EqualsWithComparer(MellaRa.RallaLix.TaskDto @this, MellaRa.RallaLix.TaskDto that, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) {
    return System.String.Equals(@this.taskId, that.taskId) && System.String.Equals(@this.taskName, that.taskName) && System.String.Equals(@this.taskDescription, that.taskDescription) && (@this.taskPosition == that.taskPosition) && System.String.Equals(@this.taskOwner, that.taskOwner) && (@this.taskState == that.taskState) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.taskHours, that.taskHours) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.taskCompleted, that.taskCompleted) && System.String.Equals(@this.taskStory, that.taskStory);
  }
  public static bool EqualsDefault(MellaRa.RallaLix.TaskDto @this, MellaRa.RallaLix.TaskDto obj, Microsoft.FSharp.Core.Unit unitVar) {
    // A null obj returns false before any field is read. Otherwise every field must match, with
    // hours and completion date compared by ER equality.
    if ((obj != null) && System.String.Equals(@this.taskId, obj.taskId) && System.String.Equals(@this.taskName, obj.taskName) && System.String.Equals(@this.taskDescription, obj.taskDescription) && (@this.taskPosition == obj.taskPosition) && System.String.Equals(@this.taskOwner, obj.taskOwner) && (@this.taskState == obj.taskState) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.taskHours, obj.taskHours) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.taskCompleted, obj.taskCompleted) && System.String.Equals(@this.taskStory, obj.taskStory)) {
    return true;
    } else {
    return false;
    }
  }
    }
}
namespace MellaRa.RallaLix.Facade {
  /// <summary>
  /// Shared mappings between .NET nullable, string and enum forms and their F# option and State
  /// counterparts.
  /// </summary>
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class TypeConverter {
    /// <summary>
    /// A nullable with a value becomes Some of that value. Otherwise the result is null, which is
    /// how F# represents None.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpOption<t> NullableToOpt<t>(System.Nullable<t> n)
      where t : struct {
      if (n.HasValue) {
        return Microsoft.FSharp.Core.FSharpOption<t>.Some(n.Value);
      } else {
        return null;
      }
    }
    /// <summary>
    /// Inverse of NullableToOpt: Some v becomes a nullable holding v, and None becomes a nullable
    /// without a value.
    /// </summary>
    public static System.Nullable<t> OptToNullable<t>(Microsoft.FSharp.Core.FSharpOption<t> o)
      where t : struct {
      if (((o)!=null)) {
      return new System.Nullable<t>(o.Value);
      } else {
      return default(System.Nullable<t>);
      }
    }
    /// <summary>
    /// Null and the empty string both map to None, so an empty owner or empty storySprint never reaches the
    /// engine as Some "".
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpOption<string> StringToOpt(string s) {
      if (s!=null) {
        if (System.String.Equals(s, "")) {
          return null;
        } else {
          return Microsoft.FSharp.Core.FSharpOption<string>.Some(s);
        }
      } else {
        return null;
      }
    }
    /// <summary>
    /// Maps each StateEnum member to the State case of the same name.
    /// </summary>
    public static MellaRa.RallaLix.Engine.State EnumToState(StateEnum e) {
      switch (e) {
        case StateEnum.ToDo:
          return MellaRa.RallaLix.Engine.State.ToDo;
      case StateEnum.InProgress:
          return MellaRa.RallaLix.Engine.State.InProgress;
      case StateEnum.Done:
          return MellaRa.RallaLix.Engine.State.Done;
        default:
          return MellaRa.RallaLix.Engine.State.ToDo;
      }
    }
    public static StateEnum StateToEnum(MellaRa.RallaLix.Engine.State s) {
      if (s.IsInProgress) {
        return StateEnum.InProgress;
      } else {
        if (s.IsDone) {
          return StateEnum.Done;
        } else {
          return StateEnum.ToDo;
        }
      }
    }
    /// <summary>
    /// None gives a nullable without a value. Some state gives the same enum StateToEnum would
    /// return, wrapped once in an option and then unwrapped into a nullable.
    /// </summary>
    public static System.Nullable<StateEnum> StateOptToNullableEnum(Microsoft.FSharp.Core.FSharpOption<MellaRa.RallaLix.Engine.State> so) {
      if (((so)!=null)) {
      var v = so.Value;
      if (v.IsInProgress) {
      return OptToNullable(Microsoft.FSharp.Core.FSharpOption<StateEnum>.Some(StateEnum.InProgress));
      } else {
      if (v.IsDone) {
      return OptToNullable(Microsoft.FSharp.Core.FSharpOption<StateEnum>.Some(StateEnum.Done));
      } else {
      return OptToNullable(Microsoft.FSharp.Core.FSharpOption<StateEnum>.Some(StateEnum.ToDo));
      }
      }
      } else {
      return OptToNullable<StateEnum>(null);
      }
    }
    public static int StateToProgress(Microsoft.FSharp.Core.FSharpOption<MellaRa.RallaLix.Engine.State> state, Microsoft.FSharp.Core.FSharpOption<int> total, Microsoft.FSharp.Core.FSharpOption<int> finished) {
      if (((state)!=null)) {
        var stateValue = state.Value;
        if (stateValue.IsDone) {
        return 100;
        } else {
          if (stateValue.IsInProgress&&(total)!=null) {
              if (((finished)!=null)) {
              var tot = total.Value;
              var fin = finished.Value;
              // A total of zero returns 0 here, before the division would throw
              // DivideByZeroException.
              if (tot == 0) {
              return 0;
              }
              // Multiplies before dividing so integer division keeps the percentage: fin 1, tot 3
              // gives 100 / 3 = 33, while 1 / 3 * 100 would give 0.
              return fin*100/tot;
              } else {
              return 0;
              }
          } else {
          return 0;
          }
        }
      } else {
      return 0;
      }
    }
    }
}
