using System;
using MellaRa.RallaLix.Engine;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace MellaRa.RallaLix.Facade
{
    internal static partial class ThemeInfo
    {
        /// <summary>
        /// Returns the epics whose Theme matches this theme's Id, sorted by Position. SortBy is
        /// stable, so epics with the same position keep the order they have in the model.
        /// </summary>
        internal static FSharpList<Epic> EpicsForTheme(Theme t, Model m)
        {
            return ListModule.SortBy(new EpicPositionSelector(), ListModule.Filter(new EpicThemeFilter(t), m.Epics));
        }
        /// <summary>
        /// The stories come out grouped by epic in epic-position order. Within each epic the order
        /// is whatever the selector returns.
        /// </summary>
        internal static FSharpList<Story> StoriesForTheme(Theme t, Model m)
        {
            return ListModule.Collect(new ThemeEpicStoriesSelector(m), EpicsForTheme(t, m));
        }
        /// <summary>
        /// The per-epic option totals are combined by TypeHelper.Add. How it treats None or an
        /// empty list is decided there.
        /// </summary>
        internal static FSharpOption<int> ThemeEstimateTotal(Theme t, Model m)
        {
            return TypeHelper.Add(ListModule.Map(new EpicEstimateSelector(m), EpicsForTheme(t, m)));
        }
        internal static FSharpOption<int> ThemeRemainingTotal(Theme t, Model m)
        {
            return TypeHelper.Add(ListModule.Map(new EpicRemainingSelector(m), EpicsForTheme(t, m)));
        }

        /// <summary>
        /// Every failure while building the DTO, including null fields and lookup errors, is
        /// rethrown as one generic exception. The original exception is dropped, not attached as an
        /// inner exception.
        /// </summary>
        internal static ThemeDto GetDtoFromTheme(Model m, Theme t)
        {
            ThemeDto dto;
            try
            {
                // Options become nullable values, so an estimate that TypeHelper.Add returns as
                // None shows as null in the DTO.
                dto = new ThemeDto(t.Id, t.Name, t.Description, t.Position, t.Project, TypeConverter.StateOptToNullableEnum(ja(t, m)), ji(t, m), jc(t, m), je(t, m), TypeConverter.OptToNullable<int>(ThemeEstimateTotal(t, m)), TypeConverter.OptToNullable<int>(ThemeRemainingTotal(t, m)), TypeConverter.OptToNullable<DateTime>(jh(t, m)));
            }
            catch (Exception ex)
            {
                throw new Exception("psg: not supported type");
            }
            return dto;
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
                // An ordinal comparison of the epic's Theme against the theme Id. An epic with a
                // null Theme never matches a theme whose Id is non-null.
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
        }

        internal partial class ThemeStoryStateSelector : FSharpFunc<Story, State>
        {
            public Model Model;
            internal ThemeStoryStateSelector(Model model)
            {
                Model = model;
            }
        }

        internal partial class EpicEstimateSelector : FSharpFunc<Epic, FSharpOption<int>>
        {
            public Model Model;
            internal EpicEstimateSelector(Model model)
            {
                Model = model;
            }
        }

        internal partial class EpicRemainingSelector : FSharpFunc<Epic, FSharpOption<int>>
        {
            public Model Model;
            internal EpicRemainingSelector(Model model)
            {
                Model = model;
            }
        }

        internal partial class EpicDateSelector : FSharpFunc<Epic, FSharpOption<DateTime>>
        {
            public Model Model;
            internal EpicDateSelector(Model model)
            {
                Model = model;
            }
        }
    }
}
