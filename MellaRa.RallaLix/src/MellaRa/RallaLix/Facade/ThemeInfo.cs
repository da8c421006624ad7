/*
 * Rolls theme figures up from the Model through the theme's epics, and converts between Theme and
 * ThemeDto. A theme's epics are those whose Theme string equals its Id, sorted by position. Its
 * stories are gathered epic by epic through EpicInfo.StoriesForEpic. Its estimate totals and
 * completion date are combined from EpicInfo's per-epic results, not read straight from stories.
 * Every figure re-runs these queries, so GetDtoFromTheme walks the model many times. The nested
 * FSharpFunc subclasses are the callbacks passed to ListModule.
 */
using System;
using MellaRa.RallaLix.Engine;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace MellaRa.RallaLix.Facade
{
    internal static partial class ThemeInfo
    {
        internal static FSharpList<Epic> EpicsForTheme(Theme t, Model m)
        {
            // Matching is ordinal on e.Theme against t.Id, and the stable SortBy keeps the model
            // order for epics with equal Position.
            return ListModule.SortBy(new EpicPositionSelector(), ListModule.Filter(new EpicThemeFilter(t), m.Epics));
        }
        internal static FSharpList<Story> StoriesForTheme(Theme t, Model m)
        {
            // The result is each epic's sorted story list concatenated in epic order, not one list
            // sorted by story position. Example: epic A at position 1 holds stories at positions 3
            // and 5, and epic B at position 2 holds a story at position 1; the result order is 3,
            // 5, 1.
            return ListModule.Collect(new ThemeEpicStoriesSelector(m), EpicsForTheme(t, m));
        }
        internal static FSharpOption<int> ThemeEstimateTotal(Theme t, Model m)
        {
            // This combines per-epic totals that EpicInfo already built with TypeHelper.Add from
            // story points, so Add runs at two levels.
            return TypeHelper.Add(ListModule.Map(new EpicEstimateSelector(m), EpicsForTheme(t, m)));
        }
        internal static FSharpOption<int> ThemeDoneEstimateTotal(Theme t, Model m)
        {
            // Each epic's done total already counts only its done stories, so this combines those
            // figures across epics.
            return TypeHelper.Add(ListModule.Map(new EpicDoneEstimateSelector(m), EpicsForTheme(t, m)));
        }

        /// <summary>
        /// Every failure while building the DTO, including null fields and lookup errors, is
        /// rethrown as one generic exception, with the original exception attached as its inner
        /// exception.
        /// </summary>
        internal static ThemeDto GetDtoFromTheme(Model m, Theme t)
        {
            ThemeDto dto;
            try
            {
                // Both counts and every aggregate re-collect the theme's stories through all of
                // its epics.
                dto = new ThemeDto(t.Id, t.Name, t.Description, t.Position, t.Project, TypeConverter.StateOptToNullableEnum(GetThemeState(t, m)), GetThemeProgress(t, m), CountThemeStories(t, m), CountDoneThemeStories(t, m), TypeConverter.OptToNullable<int>(ThemeEstimateTotal(t, m)), TypeConverter.OptToNullable<int>(ThemeDoneEstimateTotal(t, m)), TypeConverter.OptToNullable<DateTime>(GetThemeCompletionDate(t, m)));
            }
            catch (Exception ex)
            {
                throw new Exception("psg: not supported type", ex);
            }
            return dto;
        }

        /// <summary>
        /// The theme's state from the states of its epics' stories; None when it has no stories.
        /// </summary>
        internal static FSharpOption<State> GetThemeState(Theme t, Model m)
        {
            FSharpList<Story> stories = StoriesForTheme(t, m);
            if (stories.IsEmpty)
            {
                return null;
            }
            // TypeHelper.GetState gets one state per story, in the concatenated epic-then-story
            // order.
            return FSharpOption<State>.Some(TypeHelper.GetState(ListModule.Map(new ThemeStoryStateSelector(m), stories)));
        }

        internal static int GetThemeProgress(Theme t, Model m)
        {
            // The state and both totals are derived independently, each repeating the epic and
            // story queries.
            return TypeConverter.StateToProgress(GetThemeState(t, m), ThemeEstimateTotal(t, m), ThemeDoneEstimateTotal(t, m));
        }

        internal static int CountThemeStories(Theme t, Model m)
        {
            return StoriesForTheme(t, m).Length;
        }

        internal static int CountDoneThemeStories(Theme t, Model m)
        {
            // This reuses EpicInfo.DoneStoryFilter, so done means the same here as it does for
            // epics.
            return ListModule.Filter(new EpicInfo.DoneStoryFilter(m), StoriesForTheme(t, m)).Length;
        }

        /// <summary>
        /// The latest completion date of the theme's epics once the theme is Done, otherwise None.
        /// </summary>
        internal static FSharpOption<DateTime> GetThemeCompletionDate(Theme t, Model m)
        {
            FSharpOption<State> state = GetThemeState(t, m);
            if (state != null && state.Value.IsDone)
            {
                // Choose drops epics whose GetEpicCompletionDate is None. That includes any epic
                // with no stories or whose state is not Done.
                return TypeHelper.GetLatestDate(ListModule.Choose(new EpicDateSelector(m), EpicsForTheme(t, m)));
            }
            return null;
        }

        internal static Theme GetThemeFromDto(ThemeDto dto)
        {
            try
            {
                // Only the five stored fields are read; the DTO's derived figures are ignored.
                return new Theme(dto.themeId, dto.themeName, dto.themeDescription, dto.themePosition, dto.themeProject);
            }
            catch (Exception)
            {
                // The caught exception is not attached as an inner exception here.
                throw new Exception("psg: not supported type");
            }
        }

        internal class EpicPositionSelector : FSharpFunc<Epic, int>
        {
            internal EpicPositionSelector()
            {
            }
            public override int Invoke(Epic e)
            {
                return e.Position;
            }
        }

        internal class EpicThemeFilter : FSharpFunc<Epic, bool>
        {
            public Theme Theme;
            internal EpicThemeFilter(Theme theme)
            {
                Theme = theme;
            }
            public override bool Invoke(Epic e)
            {
                // The comparison is ordinal, so an epic with a null theme matches only a theme
                // whose Id is null.
                return string.Equals(e.Theme, Theme.Id);
            }
        }

        internal partial class ThemeEpicStoriesSelector : FSharpFunc<Epic, FSharpList<Story>>
        {
            public Model Model;
            internal ThemeEpicStoriesSelector(Model model)
            {
                Model = model;
            }
            public override FSharpList<Story> Invoke(Epic e)
            {
                // Each call re-filters and sorts the model's stories for this epic.
                return EpicInfo.StoriesForEpic(e, Model);
            }
        }

        internal partial class ThemeStoryStateSelector : FSharpFunc<Story, State>
        {
            public Model Model;
            internal ThemeStoryStateSelector(Model model)
            {
                Model = model;
            }
            public override State Invoke(Story s)
            {
                return StoryInfo.GetState(s, Model);
            }
        }

        internal partial class EpicEstimateSelector : FSharpFunc<Epic, FSharpOption<int>>
        {
            public Model Model;
            internal EpicEstimateSelector(Model model)
            {
                Model = model;
            }
            public override FSharpOption<int> Invoke(Epic e)
            {
                return EpicInfo.EpicEstimateTotal(e, Model);
            }
        }

        internal partial class EpicDoneEstimateSelector : FSharpFunc<Epic, FSharpOption<int>>
        {
            public Model Model;
            internal EpicDoneEstimateSelector(Model model)
            {
                Model = model;
            }
            public override FSharpOption<int> Invoke(Epic e)
            {
                return EpicInfo.EpicDoneEstimateTotal(e, Model);
            }
        }

        internal partial class EpicDateSelector : FSharpFunc<Epic, FSharpOption<DateTime>>
        {
            public Model Model;
            internal EpicDateSelector(Model model)
            {
                Model = model;
            }
            public override FSharpOption<DateTime> Invoke(Epic e)
            {
                return EpicInfo.GetEpicCompletionDate(e, Model);
            }
        }
    }
}
