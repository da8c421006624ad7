/*
 * Derives an epic's roll-up figures from a Model and packs them into an EpicDto, and rebuilds an
 * Epic from such a DTO. StoriesForEpic is the base query: it filters the model's stories by epic
 * id and sorts them by position. The done list, estimate totals, state, progress and completion
 * date are all recomputed from that query on every call, with nothing cached. The nested
 * FSharpFunc subclasses are the callbacks passed to ListModule, and those that need the Model hold
 * it in a public field. Failures while building or reading a DTO surface as a generic Exception.
 */
using System;
using Microsoft.FSharp.Core;
using MellaRa.RallaLix.Engine;
using Microsoft.FSharp.Collections;

namespace MellaRa.RallaLix.Facade
{
    internal static partial class EpicInfo
    {
        /// <summary>
        /// A story matches when s.Epic equals e.Id ordinally, so a story with a null epic matches
        /// only an epic whose Id is null. SortBy is stable, so stories with equal Position keep
        /// their order from m.Stories.
        /// </summary>
        internal static FSharpList<Story> StoriesForEpic(Epic e, Model m)
        {
            return ListModule.SortBy(new StoryPositionSelector(), ListModule.Filter(new StoryEpicFilter(e), m.Stories));
        }
        /// <summary>
        /// A story counts as done when StoryInfo.GetState gives State.Done for it in this model.
        /// The position order from StoriesForEpic is kept.
        /// </summary>
        internal static FSharpList<Story> DoneStoriesForEpic(Epic e, Model m)
        {
            return ListModule.Filter(new DoneStoryFilter(m), StoriesForEpic(e, m));
        }
        /// <summary>
        /// Each story contributes its Points option, and TypeHelper.Add decides how missing
        /// estimates combine.
        /// </summary>
        internal static FSharpOption<int> EpicEstimateTotal(Epic e, Model m)
        {
            return TypeHelper.Add(ListModule.Map(new StoryEstimateSelector(), StoriesForEpic(e, m)));
        }
        /// <summary>
        /// This uses the same Points selection as EpicEstimateTotal. Only the input differs: it
        /// covers just the done stories.
        /// </summary>
        internal static FSharpOption<int> EpicDoneEstimateTotal(Epic e, Model m)
        {
            return TypeHelper.Add(ListModule.Map(new DoneStoryEstimateSelector(), DoneStoriesForEpic(e, m)));
        }

        internal static EpicDto GetDtoFromEpic(Model m, Epic e)
        {
            EpicDto dto;
            try
            {
                string id = e.Id;
                string name = e.Name;
                string desc = e.Description;
                int position = e.Position;
                string theme = TypeHelper.ValueToString(e.Theme);
                // Each derived argument re-runs StoriesForEpic, and several of them run it more
                // than once, so building one DTO filters and sorts m.Stories many times.
                dto = new EpicDto(id, name, desc, position, theme, TypeConverter.StateOptToNullableEnum(GetEpicState(e, m)), GetEpicProgress(e, m), StoriesForEpic(e, m).Length, DoneStoriesForEpic(e, m).Length, TypeConverter.OptToNullable<int>(EpicEstimateTotal(e, m)), TypeConverter.OptToNullable<int>(EpicDoneEstimateTotal(e, m)), TypeConverter.OptToNullable<DateTime>(GetEpicCompletionDate(e, m)));
            }
            catch (Exception ex)
            {
                // Any exception thrown while building the DTO is wrapped, and the original is kept
                // as the inner exception.
                throw new Exception("psg: not supported type", ex);
            }
            return dto;
        }

        /// <summary>
        /// The epic's state from its stories' states; None when the epic has no stories.
        /// </summary>
        internal static FSharpOption<State> GetEpicState(Epic e, Model m)
        {
            FSharpList<Story> stories = StoriesForEpic(e, m);
            if (stories.IsEmpty)
            {
                return null;
            }
            // TypeHelper.GetState receives one state per story, in story position order.
            return FSharpOption<State>.Some(TypeHelper.GetState(ListModule.Map(new EpicStoryStateSelector(m), stories)));
        }

        internal static int GetEpicProgress(Epic e, Model m)
        {
            // The state and both estimate totals are computed separately, and each queries the
            // stories again.
            return TypeConverter.StateToProgress(GetEpicState(e, m), EpicEstimateTotal(e, m), EpicDoneEstimateTotal(e, m));
        }

        /// <summary>
        /// The latest completion date of the epic's stories once the epic is Done, otherwise None.
        /// </summary>
        internal static FSharpOption<DateTime> GetEpicCompletionDate(Epic e, Model m)
        {
            FSharpOption<State> state = GetEpicState(e, m);
            if (state != null && state.Value.IsDone)
            {
                // Choose drops stories whose GetCompleted is None, so only stories that have a
                // completion date reach GetLatestDate.
                return TypeHelper.GetLatestDate(ListModule.Choose(new StoryDateSelector(m), StoriesForEpic(e, m)));
            }
            return null;
        }

        internal static Epic GetEpicFromDto(EpicDto dto)
        {
            try
            {
                // Only the five stored fields are read back; the DTO's derived figures are
                // ignored.
                return new Epic(dto.epicId, dto.epicName, dto.epicDescription, dto.epicPosition, dto.epicTheme);
            }
            catch (Exception)
            {
                // The caught exception is not attached here, so callers see only the generic
                // message.
                throw new Exception("psg: not supported type");
            }
        }

        internal class StoryPositionSelector : FSharpFunc<Story, int>
        {
            internal StoryPositionSelector()
            {
            }
            public override int Invoke(Story s)
            {
                return s.Position;
            }
        }

        internal class StoryEpicFilter : FSharpFunc<Story, bool>
        {
            public Epic Epic;
            internal StoryEpicFilter(Epic epic)
            {
                Epic = epic;
            }
            public override bool Invoke(Story s)
            {
                // The comparison is ordinal, and a null epic reference equals a null Id.
                return string.Equals(s.Epic, Epic.Id);
            }
        }

        internal class DoneStoryFilter : FSharpFunc<Story, bool>
        {
            public Model Model;
            internal DoneStoryFilter(Model model)
            {
                Model = model;
            }
            public override bool Invoke(Story s)
            {
                State state = StoryInfo.GetState(s, Model);
                State done = State.Done;
                // State equality here uses F#'s generic equality comparer.
                return state.Equals(done, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        internal partial class EpicStoryStateSelector : FSharpFunc<Story, State>
        {
            public Model Model;
            internal EpicStoryStateSelector(Model model)
            {
                Model = model;
            }
            public override State Invoke(Story s)
            {
                return StoryInfo.GetState(s, Model);
            }
        }

        internal partial class StoryEstimateSelector : FSharpFunc<Story, FSharpOption<int>>
        {
            internal StoryEstimateSelector()
            {
            }
            public override FSharpOption<int> Invoke(Story s)
            {
                return s.Points;
            }
        }

        internal partial class DoneStoryEstimateSelector : FSharpFunc<Story, FSharpOption<int>>
        {
            internal DoneStoryEstimateSelector()
            {
            }
            public override FSharpOption<int> Invoke(Story s)
            {
                // This returns the same value as StoryEstimateSelector; done-ness comes from the
                // filtered list it is mapped over.
                return s.Points;
            }
        }

        internal partial class StoryDateSelector : FSharpFunc<Story, FSharpOption<DateTime>>
        {
            public Model Model;
            internal StoryDateSelector(Model model)
            {
                Model = model;
            }
            public override FSharpOption<DateTime> Invoke(Story s)
            {
                return StoryInfo.GetCompleted(s, Model);
            }
        }
    }
}
