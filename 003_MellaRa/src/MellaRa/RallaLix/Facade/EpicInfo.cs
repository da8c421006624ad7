using System;
using Microsoft.FSharp.Core;
using MellaRa.RallaLix.Engine;
using Microsoft.FSharp.Collections;

namespace MellaRa.RallaLix.Facade
{
    internal static partial class EpicInfo
    {
        /// <summary>
        /// Returns the epic's stories sorted by Position. This order carries through to the done
        /// list and to the totals.
        /// </summary>
        internal static FSharpList<Story> StoriesForEpic(Epic e, Model m)
        {
            return ListModule.SortBy(new StoryPositionSelector(), ListModule.Filter(new StoryEpicFilter(e), m.Stories));
        }
        /// <summary>
        /// Runs the state lookup once per story, so the cost grows with the number of stories in
        /// the epic.
        /// </summary>
        internal static FSharpList<Story> DoneStoriesForEpic(Epic e, Model m)
        {
            return ListModule.Filter(new DoneStoryFilter(m), StoriesForEpic(e, m));
        }
        internal static FSharpOption<int> EpicEstimateTotal(Epic e, Model m)
        {
            return TypeHelper.Add(ListModule.Map(new StoryEstimateSelector(), StoriesForEpic(e, m)));
        }
        /// <summary>
        /// Sums only stories whose state is Done, which makes this total a subset of
        /// EpicEstimateTotal.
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
                // The story count and done count each recompute the filter and sort over the whole
                // model. The DTO takes the Length of each list.
                dto = new EpicDto(id, name, desc, position, theme, TypeConverter.StateOptToNullableEnum(jo(e, m)), ju(e, m), StoriesForEpic(e, m).Length, DoneStoriesForEpic(e, m).Length, TypeConverter.OptToNullable<int>(EpicEstimateTotal(e, m)), TypeConverter.OptToNullable<int>(EpicDoneEstimateTotal(e, m)), TypeConverter.OptToNullable<DateTime>(jt(e, m)));
            }
            catch (Exception e2)
            {
                throw new Exception("psg: not supported type");
            }
            return dto;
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
                // An ordinal string match, with null Epic values matching only a null Id.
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
                // Done is decided by StoryInfo.GetState against the model rather than by a field
                // on the story, so a change in the model can change the result.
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
        }

        internal partial class StoryEstimateSelector : FSharpFunc<Story, FSharpOption<int>>
        {
            internal StoryEstimateSelector()
            {
            }
        }

        internal partial class DoneStoryEstimateSelector : FSharpFunc<Story, FSharpOption<int>>
        {
            internal DoneStoryEstimateSelector()
            {
            }
        }

        internal partial class StoryDateSelector : FSharpFunc<Story, FSharpOption<DateTime>>
        {
            public Model Model;
            internal StoryDateSelector(Model model)
            {
                Model = model;
            }
        }
    }
}
