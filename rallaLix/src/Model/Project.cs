/*
 * Wraps one project record for display, editing and tree commands. The constructor takes the
 * project from a TreeProject and turns its sprints into SprintItem rows for the velocity view.
 * Each command writes through the shared ModelMgr (Add, Save or Delete) and then asks
 * TreeMgr.Instance to rebuild the tree, passing the new node's id where one was created. Editable
 * properties write only into Changes. Changed compares Changes with Content, and CancelEdit resets
 * through the base class and re-raises each property name so bound fields reread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace MellaRa.RallaLix.Model {
    public class Project : BaseModelItem<ProjectDto> {
        private TreeProject project;

        public List<SprintItem> Sprints { get; set; }

        public Project(TreeProject theProject, ModelMgr theMgr) : base(theProject.Project, theMgr) {
            project = theProject;

            // The sprint rows are built once here from the tree node, so they reflect the sprints
            // it held at construction.
            InitSprintList(project.Sprints);
        }

        void InitSprintList(IEnumerable<TreeSprint> sprints) {
            Sprints = new List<SprintItem>();
            foreach (var s in sprints) {
                Sprints.Add(new SprintItem(s));
            }
        }

        public void DeleteCmd(String parentId) {
            mgr.Delete(Content);

            // If the deleted project was the current selection, the tree is rebuilt with the
            // parent's id and the parent is expanded; otherwise the tree is rebuilt without an id.
            if (TreeMgr.Instance.Selection == Content.Id) {
                TreeMgr.Instance.RefreshTree(parentId);
                TreeMgr.Instance.Expand(parentId);
            }
            else {
                TreeMgr.Instance.RefreshTree();
            }
        }

        public void MoveUpCmd() {
            // Shifts the stored position by 3 per step, e.g. 10 becomes 7 (or 13 for MoveDownCmd),
            // and saves it at once before the tree is rebuilt.
            mgr.Save(Content.SetPosition(Content.Position - 3));
            TreeMgr.Instance.RefreshTree();
        }

        public void MoveDownCmd() {
            mgr.Save(Content.SetPosition(Content.Position + 3));
            TreeMgr.Instance.RefreshTree();
        }

        public void AddAboveCmd() {
            // The new project takes Position - 1, e.g. 19 when this one is at 20, so it sits just
            // before this project.
            ProjectDto dto = new ProjectDto(Guid.NewGuid().ToString(), "new Project", "", Content.Position - 1, null, null, StateEnum.ToDo, 0, 0, 0, 0, 0, null, null, 0, 0);
            mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);

        }

        public void AddSprintCmd() {
            // A new sprint gets the fixed position 10000, is tied to this project through
            // Content.Id and starts with an empty working-day list.
            SprintDto dto = new SprintDto(Guid.NewGuid().ToString(), "new Sprint", "", 10000, null, new List<DateTime>(), Content.Id, StateEnum.ToDo, 0, null, null, 0, 0, null, null, null, null, null);
            mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);
        }

        public void SelectSprint(String id) {
            TreeMgr.Instance.RefreshTree(id);
        }

        #region Properties

        public String State {
            // Built from Content, not Changes, so the icon shows saved state and progress rather
            // than pending edits.
            get { return ProgressIcon.Get(Content.State, Content.Progress); }
        }

        public String Points {
            get { return TxtConverter.FromNullableInt(Changes.Points); }
        }

        public String PointsDone {
            // With Points set but PointsDone null this shows "0"; in every other case it is the
            // converter's text for PointsDone.
            get { return (Changes.Points != null && (Changes.PointsDone == null)) ? "0" : TxtConverter.FromNullableInt(Changes.PointsDone); }
        }

        public String PointsPerDay {
            // The 1.0 forces floating-point division: PointsGone 12 over DaysGone 5 gives "2.40",
            // while zero days gives "-" instead of dividing.
            get { return (Changes.DaysGone != 0) ? ((1.0 * Changes.PointsGone / Changes.DaysGone).ToString("F2")) : "-"; }
        }

        public Visibility VelTabVisibility {
            // This and the next property are opposites, so exactly one of the velocity tab and its
            // placeholder is visible.
            get { return Sprints.Count > 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility VelPlaceholderVisibility {
            get { return Sprints.Count > 0 ? Visibility.Collapsed : Visibility.Visible; }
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


        public String Start {
            get { return TxtConverter.FromNullableDate(Changes.Start); }
            set {
                Changes = Changes.SetStart(TxtConverter.ToNullableDate(value));
                OnPropertyChanged("Start");
            }
        }

        public String End {
            get { return TxtConverter.FromNullableDate(Changes.End); }
            set {
                Changes = Changes.SetEnd(TxtConverter.ToNullableDate(value));
                OnPropertyChanged("End");
            }
        }

        #endregion

        #region editing
        public override Boolean Changed {
            get {
                // Only the four editable fields count as edits; computed values such as points are
                // not compared.
                return Changes.Name != Content.Name || Changes.Description != Content.Description || Changes.Start != Content.Start || Changes.End != Content.End;
            }
        }
        #endregion

        public override void CancelEdit() {
            base.CancelEdit();
            OnPropertyChanged("Name");
            OnPropertyChanged("Description");
            OnPropertyChanged("Start");
            OnPropertyChanged("End");
        }
    }

}
