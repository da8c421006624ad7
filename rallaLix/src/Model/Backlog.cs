/*
 * Wraps a project's tree node for a backlog view. The constructor turns each theme of the
 * project's backlog into a display-ready ThemeItem, and the properties format the project's
 * counters as text. Adding a theme and selecting a theme both end in a tree refresh through the
 * TreeMgr singleton, given the theme's Id. The theme list is built once at construction, and
 * AddThemeCmd does not rebuild it.
 */
namespace MellaRa.RallaLix.Model
{
    using System.Collections.Generic;

    public class Backlog : BaseItem
    {
        private readonly ModelMgr mgr;
        private TreeProject dto;

        public Backlog(TreeProject theDto, ModelMgr theMgr)
        {
            this.dto = theDto;
            this.mgr = theMgr;

            this.InitThemeList(this.dto.Backlog);
        }

        /// <summary>
        /// Flattened, string-only view of one theme for list binding; Points shows "-" when the
        /// theme has no points, e.g. null gives "-" and 13 gives "13".
        /// </summary>
        public class ThemeItem
        {
            public ThemeItem(TreeTheme theme)
            {
                ThemeDto dto = theme.Theme;

                this.Id = dto.Id;
                this.Name = dto.Name;
                this.Points = dto.Points != null ? dto.Points.Value.ToString() : "-";
                this.Progress = ProgressIcon.Get(dto.State, dto.Progress);
            }

            public string Id { get; set; }
            public string Name { get; set; }
            public string Points { get; set; }
            public string Progress { get; set; }
        }

        private void InitThemeList(IEnumerable<TreeTheme> themes)
        {
            this.Themes = new List<ThemeItem>();

            foreach (TreeTheme t in themes)
            {
                this.Themes.Add(new ThemeItem(t));
            }
        }

        public void AddThemeCmd()
        {
            // The new theme gets a fresh GUID as its Id and this backlog's project Id; it is added
            // through the ModelMgr first, and the tree is then refreshed with that new Id.
            ThemeDto t = new ThemeDto(System.Guid.NewGuid().ToString(), "new Theme", string.Empty, 10000, this.dto.Project.Id, StateEnum.ToDo, 0, 0, 0, null, null, null);

            this.mgr.Add(t);
            TreeMgr.Instance.RefreshTree(t.Id);
        }

        public void SelectTheme(string id)
        {
            TreeMgr.Instance.RefreshTree(id);
        }

        public string NrThemes
        {
            get
            {
                return TxtConverter.FromInt(this.dto.Project.NrThemes);
            }
        }

        public string NrEpics
        {
            get
            {
                return TxtConverter.FromInt(this.dto.Project.NrEpics);
            }
        }

        public string NrStories
        {
            get
            {
                return TxtConverter.FromInt(this.dto.Project.NrStories);
            }
        }

        public string NrStoriesDone
        {
            get
            {
                return TxtConverter.FromInt(this.dto.Project.NrStoriesDone);
            }
        }

        public string Points
        {
            get
            {
                return TxtConverter.FromNullableInt(this.dto.Project.Points);
            }
        }

        public string PointsDone
        {
            get
            {
                // Points done reads "0" rather than the converter's null text when the project has
                // points but no done total, e.g. Points 20 and PointsDone null give "0"; when both
                // are null the converter decides the text.
                return this.dto.Project.Points != null && this.dto.Project.PointsDone == null ? "0" : TxtConverter.FromNullableInt(this.dto.Project.PointsDone);
            }
        }

        public List<ThemeItem> Themes { get; set; }
    }
}
