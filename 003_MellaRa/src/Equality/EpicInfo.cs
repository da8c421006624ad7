using Equality;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MellaRa.RallaLix;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Equality
{
    static class EpicComparer
    {
  public static int ComputeHash(System.Collections.IEqualityComparer comp,EpicDto @this, Microsoft.FSharp.Core.Unit unitVar) {
    int hash = 0;
    // Each step folds one field into the running hash: hash = -1640531527 + (fieldHash + (hash <<
    // 6) + (hash >> 2)). Fields go from the last declared to the first, so the order of these
    // lines changes every hash value. From hash 0, the first step gives -1640531527 + fieldHash.
    // The sums overflow and wrap, which only works in C#'s default unchecked context; a checked
    // build would throw here.
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.eh) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.eg) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.ef) + ((hash << 6) + (hash >> 2)));
    // Int fields are added directly as their own hash; null strings below add 0.
    hash = -1640531527 + (@this.ee + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.ed + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.ec + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.eb) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.ea)==null?0:@this.ea.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.dz + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.dy)==null?0:@this.dy.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.dx)==null?0:@this.dx.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.dw)==null?0:@this.dw.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    return hash;
  }
  public static bool EqualsWithComparer(MellaRa.RallaLix.EpicDto @this, MellaRa.RallaLix.EpicDto that, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) {
    return (@this.dz == that.dz) && ((System.String.Equals(@this.ea, that.ea) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.eb, that.eb) && ((@this.ec == that.ec) && ((@this.ed == that.ed) && ((@this.ee == that.ee) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.ef, that.ef) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.eg, that.eg) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.eh, that.eh)))))))));
  }
  public static bool EqualsDefault(MellaRa.RallaLix.EpicDto @this, MellaRa.RallaLix.EpicDto obj, Microsoft.FSharp.Core.Unit unitVar) {
    return (System.String.Equals(@this.dy, obj.dy) && ((@this.dz == obj.dz) && (System.String.Equals(@this.ea, obj.ea) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.eb, obj.eb) && ((@this.ec == obj.ec) && ((@this.ed == obj.ed) && ((@this.ee == obj.ee) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.ef, obj.ef) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.eg, obj.eg) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.eh, obj.eh))))))))));
  }
    }
}
namespace MellaRa.RallaLix.Facade {
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    static partial class StoryInfo {
  public static Microsoft.FSharp.Collections.FSharpList<MellaRa.RallaLix.Engine.Task> GetTasks(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    // Keeps only this story's tasks and orders them by Position. List sorting is stable, so tasks
    // with equal positions keep their order in m.Tasks.
    return Microsoft.FSharp.Collections.ListModule.SortBy(new PositionSelector(),Microsoft.FSharp.Collections.ListModule.Filter(new StoryTaskFilter(s), m.Tasks));
  }
  public static Microsoft.FSharp.Collections.FSharpList<MellaRa.RallaLix.Engine.Task> GetDoneTasks(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    return Microsoft.FSharp.Collections.ListModule.Filter(new DoneTaskFilter(), MellaRa.RallaLix.Facade.StoryInfo.GetTasks(s, m));
  }
  public static MellaRa.RallaLix.Engine.State GetState(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    return MellaRa.RallaLix.Engine.TypeHelper.GetState(Microsoft.FSharp.Collections.ListModule.Map(new StateSelector(), MellaRa.RallaLix.Facade.StoryInfo.GetTasks(s, m)));
  }
  public static System.String GetEpicName(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    // Find throws KeyNotFoundException when no epic has the story's epic id. Inside
    // GetDtoFromStory that surfaces as the generic "not supported type" exception.
    return Microsoft.FSharp.Collections.ListModule.Find(new EpicFilter(s), m.Epics).Name;
  }
  public static Microsoft.FSharp.Core.FSharpOption<int> GetHours(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    return MellaRa.RallaLix.Engine.TypeHelper.Add(Microsoft.FSharp.Collections.ListModule.Map(new HoursSelector(), MellaRa.RallaLix.Facade.StoryInfo.GetTasks(s, m)));
  }
  public static Microsoft.FSharp.Core.FSharpOption<int> GetDoneHours(MellaRa.RallaLix.Engine.Story s, MellaRa.RallaLix.Engine.Model m) {
    return MellaRa.RallaLix.Engine.TypeHelper.Add(Microsoft.FSharp.Collections.ListModule.Map(new DoneHoursSelector(), MellaRa.RallaLix.Facade.StoryInfo.GetDoneTasks(s, m)));
  }
    internal static MellaRa.RallaLix.Engine.Story GetStoryFromDto(MellaRa.RallaLix.StoryDto dto) {
        MellaRa.RallaLix.Engine.Story res;
        try {
        // dn goes through StringToOpt, so an empty dn becomes None.
        res = new MellaRa.RallaLix.Engine.Story(dto.df, dto.dg, dto.dh, dto.di, MellaRa.RallaLix.Facade.TypeConverter.NullableToOpt(dto.dj), dto.dk, (System.String)MellaRa.RallaLix.Engine.TypeHelper.StringToValue(dto.dl, typeof(System.String)), MellaRa.RallaLix.Facade.TypeConverter.StringToOpt(dto.dn));
        } catch (System.Exception ex) {
        // A non-Exception object thrown from another language arrives wrapped in
        // RuntimeWrappedException and is unwrapped here. Any Exception is then replaced by the
        // generic one, and the original cause is dropped.
        var matchValue_2 = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
        {
            if (matchValue_2 is System.Exception) {
              var e = (System.Exception)matchValue_2;
              throw new System.Exception("psg: not supported type");
            } else {
              var e = matchValue_2;
              throw (System.Exception)e;
            }
          }
        }
        return res;
      }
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
    string epicName = MellaRa.RallaLix.Facade.StoryInfo.GetEpicName(s, m);
    Microsoft.FSharp.Core.FSharpOption<string> sprintOpt = s.Sprint;
    string sprint;
    // A None option is a null reference in FSharp.Core, so this test maps None to a null sprint.
    if (((object)sprintOpt) != null) {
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
    // Each of GetState, GetTasks, GetDoneTasks, GetHours and GetDoneHours runs a fresh filter and
    // sort over all of m.Tasks. Building one DTO therefore makes several full passes over the
    // model.
    res = new MellaRa.RallaLix.StoryDto(id, name, description, position, points, priority, epicValue, epicName, sprint, stateEnum, MellaRa.RallaLix.Facade.StoryInfo.GetProgress(s, m), MellaRa.RallaLix.Facade.StoryInfo.GetTasks(s, m).Length, MellaRa.RallaLix.Facade.StoryInfo.GetDoneTasks(s, m).Length, MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(MellaRa.RallaLix.Facade.StoryInfo.GetHours(s, m)), MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(MellaRa.RallaLix.Facade.StoryInfo.GetDoneHours(s, m)), MellaRa.RallaLix.Facade.TypeConverter.OptToNullable(MellaRa.RallaLix.Facade.StoryInfo.GetCompleted(s, m)));
    } catch (System.Exception ex) {
    var matchValue_6 = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
    {
        if (matchValue_6 is System.Exception) {
          var e = (System.Exception)matchValue_6;
          throw new System.Exception("psg: not supported type");
        } else {
          var e = matchValue_6;
          throw (System.Exception)e;
        }
      }
    }
    return res;
  }
      class PositionSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,int> {
        internal PositionSelector() {
          
        }
        public override int Invoke(MellaRa.RallaLix.Engine.Task t) {
          return t.Position;
        }
      }
      class StoryTaskFilter : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,bool> {
        public MellaRa.RallaLix.Engine.Story Story;
        internal StoryTaskFilter(MellaRa.RallaLix.Engine.Story s) {
          this.Story=s;
        }
        public override bool Invoke(MellaRa.RallaLix.Engine.Task t) {
          // Ordinal, case-sensitive id match. The story and its tasks must use ids spelled exactly
          // the same.
          return System.String.Equals(t.Story, Story.Id);
        }
      }
      class DoneTaskFilter : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,bool> {
        internal DoneTaskFilter() {
          
        }
        public override bool Invoke(MellaRa.RallaLix.Engine.Task t) {
          MellaRa.RallaLix.Engine.State obj = t.State;
          MellaRa.RallaLix.Engine.State obj_1 = MellaRa.RallaLix.Engine.State.Done;
          // F# structural equality against the Done case; every other state is excluded.
          return obj.Equals(obj_1, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
      }
      partial class StateSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,MellaRa.RallaLix.Engine.State> {
        internal StateSelector() {
          
        }
      }
      class EpicFilter : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Epic,bool> {
        public MellaRa.RallaLix.Engine.Story Story;
        internal EpicFilter(MellaRa.RallaLix.Engine.Story s) {
          this.Story=s;
        }
        public override bool Invoke(MellaRa.RallaLix.Engine.Epic e) {
          // Ordinal, case-sensitive comparison. A null story epic matches an epic whose Id is also
          // null.
          return System.String.Equals(e.Id, Story.Epic);
        }
      }
      partial class HoursSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,Microsoft.FSharp.Core.FSharpOption<int>> {
        internal HoursSelector() {
          
        }
      }
      partial class DoneHoursSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,Microsoft.FSharp.Core.FSharpOption<int>> {
        internal DoneHoursSelector() {
          
        }
      }
      partial class CompletedSelector : Microsoft.FSharp.Core.FSharpFunc<MellaRa.RallaLix.Engine.Task,Microsoft.FSharp.Core.FSharpOption<System.DateTime>> {
        internal CompletedSelector() {
          
        }
      }
    }
}
namespace Equality {
    static class StoryDtoComparer
    {
  public static int ComputeHash(System.Collections.IEqualityComparer comp,StoryDto @this, Microsoft.FSharp.Core.Unit unitVar) {
    int hash = 0;
    // Same fold as the other comparers, over fields dv back to df. The enum dp is folded in as its
    // underlying int.
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.dv) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.du) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.dt) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.ds + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.dr + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.dq + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + ((int)@this.dp + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.dn)==null?0:@this.dn.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.dm)==null?0:@this.dm.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.dl)==null?0:@this.dl.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.dk + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.dj) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.di + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.dh)==null?0:@this.dh.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.dg)==null?0:@this.dg.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.df)==null?0:@this.df.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    return hash;
  }
  public static bool EqualsWithComparer(MellaRa.RallaLix.StoryDto @this, MellaRa.RallaLix.StoryDto that, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) {
    return System.String.Equals(@this.dm, that.dm) && ((System.String.Equals(@this.dn, that.dn) && ((@this.dp == that.dp) && ((@this.dq == that.dq) && ((@this.dr == that.dr) && ((@this.ds == that.ds) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.dt, that.dt) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.du, that.du) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.dv, that.dv)))))))));
  }
  public static bool EqualsDefault(MellaRa.RallaLix.StoryDto @this, MellaRa.RallaLix.StoryDto obj, Microsoft.FSharp.Core.Unit unitVar) {
    return System.String.Equals(@this.dl, obj.dl) && System.String.Equals(@this.dm, obj.dm) && System.String.Equals(@this.dn, obj.dn) && (@this.dp == obj.dp) && (@this.dq == obj.dq) && (@this.dr == obj.dr) && (@this.ds == obj.ds) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.dt, obj.dt) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.du, obj.du) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.dv, obj.dv);
  }
    }
}
namespace MellaRa.RallaLix.Facade {
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    static class TaskInfo {
  public static MellaRa.RallaLix.Engine.Task GetTaskFromDto(TaskDto dto) {
    MellaRa.RallaLix.Engine.Task res;
    try {
        // Owner goes through StringToOpt, so an owner of "" comes back from GetDtoFromTask as
        // null, not "". Hours and completion go from Nullable to option and back unchanged.
        res = new MellaRa.RallaLix.Engine.Task(dto.cw, dto.cx, dto.cy, dto.cz, MellaRa.RallaLix.Facade.TypeConverter.StringToOpt(dto.da), MellaRa.RallaLix.Facade.TypeConverter.EnumToState(dto.db), MellaRa.RallaLix.Facade.TypeConverter.NullableToOpt(dto.dc), MellaRa.RallaLix.Facade.TypeConverter.NullableToOpt(dto.dd), dto.de);
    } catch (System.Exception _arg1) {
      // Any failure while building the task is replaced by one generic exception, and the original
      // is not kept as an inner exception.
      throw new System.Exception("psg: not supported type");
    }
    return res;
  }
  public static MellaRa.RallaLix.TaskDto GetDtoFromTask(MellaRa.RallaLix.Engine.Model m, MellaRa.RallaLix.Engine.Task t) {
    MellaRa.RallaLix.TaskDto res;
    try {
    string id = t.Id;
    string name = t.Name;
    string description = t.Description;
    int position = t.Position;
    Microsoft.FSharp.Core.FSharpOption<string> owner = t.Owner;
    string ownerName;
    if (((object)owner) != null) {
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
    } catch (System.Exception _arg_5) {
      throw new System.Exception("psg: not supported type");
    }
    return res;
  }
    }
}
namespace Equality {
    static class TaskDtoComparer
    {
  public static int ComputeHash(System.Collections.IEqualityComparer comp,TaskDto @this, Microsoft.FSharp.Core.Unit unitVar) {
    int hash = 0;
    // Same fold, over fields de back to cw. Null strings add 0 and the enum db adds its int value.
    hash = -1640531527 + (((@this.de)==null?0:@this.de.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.dd) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.dc) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + ((int)@this.db + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.da)==null?0:@this.da.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (@this.cz + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.cy)==null?0:@this.cy.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.cx)==null?0:@this.cx.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (((@this.cw)==null?0:@this.cw.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    return hash;
  }
  public static bool EqualsWithComparer(MellaRa.RallaLix.TaskDto @this, MellaRa.RallaLix.TaskDto that, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) {
    // That is dereferenced without a null check, so a null argument throws NullReferenceException
    // rather than returning false.
    return System.String.Equals(@this.cw, that.cw) && System.String.Equals(@this.cx, that.cx) && System.String.Equals(@this.cy, that.cy) && (@this.cz == that.cz) && System.String.Equals(@this.da, that.da) && (@this.db == that.db) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.dc, that.dc) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.dd, that.dd) && System.String.Equals(@this.de, that.de);
  }
  public static bool EqualsDefault(MellaRa.RallaLix.TaskDto @this, MellaRa.RallaLix.TaskDto obj, Microsoft.FSharp.Core.Unit unitVar) {
    // A null obj returns false before any field is read.
    if ((obj != null) && System.String.Equals(@this.cw, obj.cw) && System.String.Equals(@this.cx, obj.cx) && System.String.Equals(@this.cy, obj.cy) && (@this.cz == obj.cz) && System.String.Equals(@this.da, obj.da) && (@this.db == obj.db) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.dc, obj.dc) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.dd, obj.dd) && System.String.Equals(@this.de, obj.de)) {
    return true;
    } else {
    return false;
    }
  }
    }
}
namespace MellaRa.RallaLix.Facade {
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class TypeConverter {
    /// <summary>
    /// Returning null yields None, because FSharp.Core represents None as null.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpOption<t> NullableToOpt<t>(System.Nullable<t> n)
      where t : struct {
      if (n.HasValue) {
        return Microsoft.FSharp.Core.FSharpOption<t>.Some(n.Value);
      } else {
        return null;
      }
    }
    public static System.Nullable<t> OptToNullable<t>(Microsoft.FSharp.Core.FSharpOption<t> o)
      where t : struct {
      // A null option is None and maps to a Nullable without a value.
      if (((o)!=null)) {
      var x = o;
      return new System.Nullable<t>(x.Value);
      } else {
      return default(System.Nullable<t>);
      }
    }
    /// <summary>
    /// Null and the empty string both map to None, so an empty owner or empty dn never reaches the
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
    /// A missing state gives a null Nullable, and a present state maps the same way as StateToEnum.
    /// </summary>
    public static System.Nullable<StateEnum> StateOptToNullableEnum(Microsoft.FSharp.Core.FSharpOption<MellaRa.RallaLix.Engine.State> so) {
      if (((so)!=null)) {
      var x = so;
      var v = x.Value;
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
        var x = state;
        var @internal = x.Value;
        if (@internal.IsDone) {
        return 100;
        } else {
          if (@internal.IsInProgress&&(total)!=null) {
              var y = total;
              if (((finished)!=null)) {
              var z = finished;
              var tot = y.Value;
              var fin = z.Value;
              // A zero total returns 0 instead of dividing, which would throw
              // DivideByZeroException.
              if (tot == 0) {
              return 0;
              }
              // Integer division truncates: 3 finished of 8 total gives 300 / 8 = 37. Nothing
              // clamps the result, so 10 finished of 8 total gives 125. The product fin * 100 is
              // taken in int before dividing, so a finished count above about 21 million overflows
              // it.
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
