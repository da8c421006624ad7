/*
 * Wraps one theme record for display, editing and tree commands. The constructor turns the epics
 * of the TreeTheme into EpicItem rows for a summary list. Commands add, save or delete records
 * through the shared ModelMgr and then rebuild the tree through TreeMgr.Instance, passing the new
 * node's id where one was created. Only Name and Description are editable. Changed compares those
 * with Content, and CancelEdit resets through the base class and re-raises both names.
 */
using System;
using System.Collections.Generic;

namespace MellaRa.RallaLix.Model {
    public class Theme : BaseModelItem<ThemeDto> {
        private TreeTheme theme;

        public List<EpicItem> Epics { get; set; }

        public Theme(TreeTheme theTheme, ModelMgr theMgr) : base(theTheme.Theme, theMgr) {
            theme = theTheme;

            // The epic rows are built once here from the tree node.
            InitEpicList(theme.Epics);
        }

        void InitEpicList(IEnumerable<TreeEpic> epics) {
            Epics = new List<EpicItem>();
            foreach (var e in epics) {
                Epics.Add(new EpicItem(e));
            }
        }

        /// <summary>
        /// Read-only row of epic text; missing points show as "-".
        /// </summary>
        public class EpicItem {
            public String Id { get; set; }
            public String Name { get; set; }
            public String Points { get; set; }
            public String Progress { get; set; }

            public EpicItem(TreeEpic epic) {
                EpicDto e = epic.Epic;
                Id = e.Id;
                Name = e.Name;
                Points = (e.Points.HasValue) ? e.Points.Value.ToString() : "-";
                Progress = ProgressIcon.Get(e.State, e.Progress);
            }
        }

        #region Commands
        public void DropEpicCmd(EpicDto epic) {
            if (epic == null) return;

            // A dropped epic moves under this theme at position 10000; a null payload is ignored.
            mgr.Save(epic.SetTheme(Content.Id).SetPosition(10000));
            TreeMgr.Instance.RefreshTree();
        }

        public void DeleteCmd(String parentId) {
            mgr.Delete(Content);

            // If the deleted theme was the current selection, the tree is rebuilt with the
            // parent's id and the parent is expanded; otherwise it is only rebuilt.
            if (TreeMgr.Instance.Selection == Content.Id) {
                TreeMgr.Instance.RefreshTree(parentId);
                TreeMgr.Instance.Expand(parentId);
            }
            else {
                TreeMgr.Instance.RefreshTree();
            }
        }

        public void MoveUpCmd() {
            // Shifts by 3 per step, e.g. 10 to 7 or 13, and saves at once.
            mgr.Save(Content.SetPosition(Content.Position - 3));
            TreeMgr.Instance.RefreshTree();
        }

        public void MoveDownCmd() {
            mgr.Save(Content.SetPosition(Content.Position + 3));
            TreeMgr.Instance.RefreshTree();
        }

        public void AddAboveCmd() {
            // Position - 1 places the new theme just before this one, in the same project.
            ThemeDto dto = new ThemeDto(Guid.NewGuid().ToString(), "new Theme", "", Content.Position - 1, Content.Project, StateEnum.ToDo, 0, 0, 0, null, null, null);
            mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);
        }

        public void AddEpicCmd() {
            // New epics go to position 10000 under this theme.
            EpicDto dto = new EpicDto(Guid.NewGuid().ToString(), "new Epic", "", 10000, Content.Id, StateEnum.ToDo, 0, 0, 0, null, null, null);
            mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);
        }

        public void SelectEpic(String id) {
            TreeMgr.Instance.RefreshTree(id);
        }
        #endregion

        #region Properties

        public String State {
            // Uses Content, so it shows saved state and progress, not pending edits.
            get { return ProgressIcon.Get(Content.State, Content.Progress); }
        }

        public String NrStories {
            get { return TxtConverter.FromInt(Changes.NrStories); }
        }

        public String NrStoriesDone {
            get { return TxtConverter.FromInt(Changes.NrStoriesDone); }
        }

        public String Points {
            get { return TxtConverter.FromNullableInt(Changes.Points); }
        }

        public String PointsDone {
            // Shows "0" when Points is set but PointsDone is null; otherwise the converter's text.
            get { return (Changes.Points != null && (Changes.PointsDone == null)) ? "0" : TxtConverter.FromNullableInt(Changes.PointsDone); }
        }

        public String Completed {
            get { return TxtConverter.FromNullableDate(Changes.Completed); }
        }

        #endregion

        #region Editable Properties

        public String Name {
            get { return Changes.Name; }
            set {
                Changes = Changes.SetName(value);
                OnPropertyChanged("Name");
            }
        }

        public String Description {
            get { return Changes.Description; }
            set {
                Changes = Changes.SetDescription(value);
                OnPropertyChanged("Description");
            }
        }

        #endregion

        #region editing
        public override Boolean Changed {
            get {
                // Only Name and Description are compared, matching the two editable properties.
                return Changes.Name != Content.Name || Changes.Description != Content.Description;
            }
        }
        #endregion

        public override void CancelEdit() {
            base.CancelEdit();
            OnPropertyChanged("Name");
            OnPropertyChanged("Description");
        }
    }
}
