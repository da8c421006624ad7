/*
 * Wraps one story record for display, editing and tree commands. The constructor keeps the
 * TreeStory and turns its tasks into TaskItem rows, and SplitCmd later reads the same node's tasks
 * to decide which to move. Commands add, save or delete records through the shared ModelMgr and
 * then rebuild the tree through TreeMgr.Instance, passing the new node's id where one was created.
 * Editable properties validate and write into Changes. Changed compares them with Content, and
 * CancelEdit resets through the base class and re-raises their names.
 */
using System;
using System.Collections.Generic;

namespace MellaRa.RallaLix.Model {
    public class Story : BaseModelItem<StoryDto> {
        private TreeStory story;

        public List<TaskItem> Tasks { get; set; }

        public Story(TreeStory theStory, ModelMgr theMgr) : base(theStory.Story, theMgr) {
            story = theStory;
            // Task rows are built once here from the tree node.
            InitTaskList(story.Tasks);
        }

        void InitTaskList(IEnumerable<TaskDto> tasks) {
            Tasks = new List<TaskItem>();
            foreach (var t in tasks) {
                Tasks.Add(new TaskItem(t));
            }
        }

        /// <summary>
        /// Read-only row of task text for the story's task list; missing hours show as "-".
        /// </summary>
        public class TaskItem {
            public String Id { get; set; }
            public String Name { get; set; }
            public String Hours { get; set; }
            public String Progress { get; set; }

            public TaskItem(TaskDto t) {
                Id = t.Id;
                Name = t.Name;
                Hours = (t.Hours.HasValue) ? t.Hours.Value.ToString() : "-";
                Progress = ProgressIcon.Get(t.State, 50);
            }
        }

        #region Commands
        public void DropTaskCmd(TaskDto task) {
            if (task == null) return;

            // A dropped task is moved under this story and given position 10000; a null payload is
            // ignored.
            mgr.Save(task.SetStory(Content.Id).SetPosition(10000));
            TreeMgr.Instance.RefreshTree();
        }

        public void DeleteCmd(String parentId) {
            mgr.Delete(Content);

            // If the deleted story was the current selection, the tree is rebuilt with the
            // parent's id and the parent is expanded.
            if (TreeMgr.Instance.Selection == Content.Id) {
                TreeMgr.Instance.RefreshTree(parentId);
                TreeMgr.Instance.Expand(parentId);
            }
            else {
                TreeMgr.Instance.RefreshTree();
            }
        }

        public void MoveUpCmd() {
            // Shifts position by 3 per step, e.g. 10 to 7 or 13, and saves immediately.
            mgr.Save(Content.SetPosition(Content.Position - 3));
            TreeMgr.Instance.RefreshTree();
        }

        public void MoveDownCmd() {
            mgr.Save(Content.SetPosition(Content.Position + 3));
            TreeMgr.Instance.RefreshTree();
        }

        public void AddAboveCmd() {
            // The new story takes Position - 1 and this story's epic, so it sits just before this
            // one in the same epic; its priority starts at 1.
            StoryDto dto = new StoryDto(Guid.NewGuid().ToString(), "new Story", "", Content.Position - 1, null, 1, Content.Epic, "", null, StateEnum.ToDo, 0, 0, 0, null, null, null);
            mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);
        }

        public void AddTaskCmd() {
            // Adds an empty task at position 10000, linked to this story by Content.Id.
            TaskDto dto = new TaskDto(Guid.NewGuid().ToString(), "new Task", "", 10000, null, StateEnum.ToDo, null, null, Content.Id);
            mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);
        }

        public void AddDefaultTaskCmd() {
            // The task copies the story's name and description, and its hours are points times 8,
            // e.g. 3 points give 24; no points give no hours.
            TaskDto dto = new TaskDto(Guid.NewGuid().ToString(), Content.Name, Content.Description, 10000, null, StateEnum.ToDo, (Content.Points == null) ? null : (int?)(Content.Points.Value * 8), null, Content.Id);
            mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);
        }

        /// <summary>
        /// Split the story, moving all undone tasts to and clone of the story just below this one.
        /// </summary>
        public void SplitCmd() {
            // Done stories are not split.
            if (Content.State == StateEnum.Done) return;

            String newId = Guid.NewGuid().ToString();

            // The copy takes Position + 1, so it sits just after the original, and keeps points,
            // priority and epic, while its state and counters start fresh.
            StoryDto newStory = new StoryDto(newId, "Copy of " + Content.Name, Content.Description, Content.Position + 1,
                Content.Points, Content.Priority, Content.Epic, Content.EpicName, null, StateEnum.ToDo, 0, 0, 0, 0, 0, null);
            mgr.Add(newStory);

            // Only unfinished tasks move; Done tasks stay with the original story.
            foreach (TaskDto t in story.Tasks) {
                if (t.State != StateEnum.Done) {
                    TaskDto newTask = t.SetStory(newId);
                    mgr.Save(newTask);
                }
            }
            TreeMgr.Instance.RefreshTree(newId);
        }

        public void SelectTask(String id) {
            TreeMgr.Instance.RefreshTree(id);
        }

        #endregion

        #region Properties

        public String State {
            // Built from Content, so the icon reflects saved values rather than pending edits.
            get { return ProgressIcon.Get(Content.State, Content.Progress); }
        }

        public String NrTasks {
            get { return TxtConverter.FromInt(Changes.NrTasks); }
        }

        public String NrTasksDone {
            get { return TxtConverter.FromInt(Changes.NrTasksDone); }
        }

        public String Hours {
            get { return TxtConverter.FromNullableInt(Changes.Hours); }
        }

        public String HoursDone {
            // Planned hours with no done hours show "0"; otherwise the converter's text.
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

        public String Points {
            get { return TxtConverter.FromNullableInt(Changes.Points); }
            set {
                int? parsed = TxtConverter.ToNullableInt(value);
                // Negative points throw; a null parse result clears the points.
                if (parsed != null && parsed < 0) throw new ArgumentException();
                Changes = Changes.SetPoints(parsed);
                OnPropertyChanged("Points");
            }
        }

        public String Priority {
            get { return TxtConverter.FromInt(Changes.Priority); }
            set {
                int parsed = TxtConverter.ToInt(value);
                // Priorities start at 1; zero or negative values throw before anything changes.
                if (parsed < 1) throw new ArgumentException();
                Changes = Changes.SetPriority(parsed);
                OnPropertyChanged("Priority");
            }
        }

        #endregion

        #region editing
        public override Boolean Changed {
            get {
                return Changes.Name != Content.Name
                    || Changes.Description != Content.Description
                    || Changes.Points != Content.Points
                    || Changes.Priority != Content.Priority;
            }
        }
        #endregion

        public override void CancelEdit() {
            base.CancelEdit();
            OnPropertyChanged("Name");
            OnPropertyChanged("Description");
            OnPropertyChanged("Points");
            OnPropertyChanged("Priority");
        }
    }
}
