/*
 * Wraps one sprint record for display, editing and tree commands. Commands save or add records
 * through the shared ModelMgr and then rebuild the tree through TreeMgr.Instance, passing the new
 * node's id where one was created. Read-only properties turn counts, points, hours and dates from
 * Changes into text, while editable ones write parsed values into Changes and raise
 * PropertyChanged. Changed compares the four editable fields with Content, and CancelEdit resets
 * through the base class and re-raises those names.
 */
using System;
using System.Collections.Generic;

namespace MellaRa.RallaLix.Model {
    public class Sprint : BaseModelItem<SprintDto> {
        private TreeSprint sprint;

        public Sprint(TreeSprint theSprint, ModelMgr theMgr) : base(theSprint.Sprint, theMgr) {
            sprint = theSprint;
        }

        #region Commands
        public void DropStoryCmd(StoryDto story) {
            // A null drop payload is ignored.
            if (story == null) return;

            // Only the story's sprint link changes and its position is kept, unlike dropped tasks
            // and epics, which are moved to position 10000.
            mgr.Save(story.SetSprint(Content.Id));
            TreeMgr.Instance.RefreshTree();
        }

        public void DeleteCmd(String parentId) {
            mgr.Delete(Content);

            // If the deleted sprint was the current selection, the tree is rebuilt with the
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
            // Each step shifts position by 3, e.g. 10 to 7 going up or to 13 going down, and saves
            // at once.
            mgr.Save(Content.SetPosition(Content.Position - 3));
            TreeMgr.Instance.RefreshTree();
        }

        public void MoveDownCmd() {
            mgr.Save(Content.SetPosition(Content.Position + 3));
            TreeMgr.Instance.RefreshTree();
        }

        public void AddAboveCmd() {
            // Position - 1 places the new sprint just before this one, in the same project, with
            // no working days yet.
            SprintDto dto = new SprintDto(Guid.NewGuid().ToString(), "new Sprint", "", Content.Position - 1, null, new List<DateTime>(), Content.Project, StateEnum.ToDo, 0, null, null, 0, 0, null, null, null, null, null);
            mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);
        }
        #endregion

        #region Properties

        public String State {
            get { return TxtConverter.FromState(Changes.State); }
        }

        public String StatePercent {
            get {
                // Integer percent, truncated: PointsDone 3 of Points 8 gives 300 / 8 = 37. Missing
                // points or a zero Points skip the division and show "0".
                int? progress = (Changes.Points == null || Changes.PointsDone == null || Changes.Points == 0) ? null : (Changes.PointsDone * 100) / Changes.Points;
                return (progress == null) ? "0" : TxtConverter.FromNullableInt(progress);
            }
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
            // Shows "0" when Points is set but PointsDone is null; otherwise the converter's text
            // for PointsDone.
            get { return (Changes.Points != null && (Changes.PointsDone == null)) ? "0" : TxtConverter.FromNullableInt(Changes.PointsDone); }
        }

        public String Hours {
            get { return TxtConverter.FromNullableInt(Changes.Hours); }
        }

        public String HoursDone {
            // The same rule for hours: planned hours with no done hours show "0".
            get { return (Changes.Hours != null && (Changes.HoursDone == null)) ? "0" : TxtConverter.FromNullableInt(Changes.HoursDone); }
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

        public String AvailableHours {
            get { return TxtConverter.FromNullableInt(Changes.AvailableHours); }
            set {
                int? parsed = TxtConverter.ToNullableInt(value);
                // Negative values throw before Changes is touched; a null parse result passes
                // through and clears the value.
                if (parsed != null && parsed < 0) throw new ArgumentException();
                Changes = Changes.SetAvailableHours(parsed);
                OnPropertyChanged("AvailableHours");
            }
        }

        public String WorkingDays {
            get { return TxtConverter.FromDateList(Changes.WorkingDays); }
            set {
                // Text goes through the converter in both directions, so the stored list is
                // whatever ToDateList makes of the input.
                Changes = Changes.SetWorkingDays(TxtConverter.ToDateList(value));
                OnPropertyChanged("WorkingDays");
            }
        }

        /// <summary>
        /// Start and End are read-only here; a sprint's dates cannot be edited through this object.
        /// </summary>
        public String Start {
            get { return TxtConverter.FromNullableDate(Changes.Start); }
        }

        public String End {
            get { return TxtConverter.FromNullableDate(Changes.End); }
        }

        #endregion

        #region editing
        public override Boolean Changed {
            get {
                // Working days are compared by their text form, which compares the dates
                // themselves rather than list references.
                return Changes.Name != Content.Name || Changes.Description != Content.Description || Changes.AvailableHours != Content.AvailableHours
                    || TxtConverter.FromDateList(Changes.WorkingDays) != TxtConverter.FromDateList(Content.WorkingDays);
            }
        }
        #endregion

        public override void CancelEdit() {
            base.CancelEdit();
            OnPropertyChanged("Name");
            OnPropertyChanged("Description");
            OnPropertyChanged("AvailableHours");
            OnPropertyChanged("WorkingDays");
        }
    }
}
