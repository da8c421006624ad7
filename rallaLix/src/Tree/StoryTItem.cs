/*
 * Tree node for a story, with add-above, add-task, add-default-task, delete and move commands of a
 * Story model-view on its menu. It is a drag source, picked up by epic and sprint nodes. It is
 * also a drop target for task nodes from another story that shares this story's great-grandparent,
 * and hands accepted tasks to Story.DropTaskCmd.
 */
using System.Windows;
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class StoryTItem : BaseTItem
    {
        public StoryTItem(TreeStory theDto, ModelMgr model, BaseTItem parent)
            : base(theDto.Story.Id, parent)
        {
            Dto = theDto;
            Story = new Story(Dto, model);
        }

        public override void Init()
        {
            Init(Dto.Story.Name, "story", Dto.Story.State, "Story", "Task");
        }

        private bool IsDropAllowed(IDataObject item)
        {
            var task = item.GetData(typeof(TaskTItem)) as TaskTItem;
            if (task == null)
            {
                return false;
            }
            // A task dropped on the story it already sits under is refused.
            if (task.TreeParent == this)
            {
                return false;
            }
            // Compares the task's fourth ancestor with this story's third. In effect, the task's
            // story and this story must share the same great-grandparent.
            return task.TreeParent.TreeParent.TreeParent.TreeParent == TreeParent.TreeParent.TreeParent;
        }

        private void DoDrop(IDataObject item)
        {
            var task = item.GetData(typeof(TaskTItem)) as TaskTItem;
            if (task == null)
            {
                return;
            }
            // Passes the TaskDto itself. The other drop targets instead pass a model object taken
            // from the dragged node's Dto.
            Story.DropTaskCmd(task.Dto);
        }

        protected override bool IsDragSource
        {
            get
            {
                return true;
            }
        }

        protected override System.Action<IDataObject> DropAction
        {
            get
            {
                return DoDrop;
            }
        }

        protected override System.Predicate<IDataObject> CanDrop
        {
            get
            {
                return IsDropAllowed;
            }
        }

        public TreeStory Dto
        {
            get;
            private set;
        }
        #region Context Menu

        protected override System.Action AddAboveAction
        {
            get
            {
                return Story.AddAboveCmd;
            }
        }

        protected override System.Action AddChildAction
        {
            get
            {
                return Story.AddTaskCmd;
            }
        }

        protected override System.Action AddDefaultChildAction
        {
            get
            {
                return Story.AddDefaultTaskCmd;
            }
        }

        protected override System.Action DeleteAction
        {
            get
            {
                // A lambda, so that DeleteCmd receives the parent node's Id.
                return () => Story.DeleteCmd(TreeParent.Id);
            }
        }

        protected override System.Action MoveUpAction
        {
            get
            {
                return Story.MoveUpCmd;
            }
        }

        protected override System.Action MoveDownAction
        {
            get
            {
                return Story.MoveDownCmd;
            }
        }

        /// <summary>
        /// Read once when Init builds the menu. NrTasks 0 enables "Add Default Task", and any count
        /// above 0 shows it disabled.
        /// </summary>
        protected override bool IsAddDefaultChildEnabled
        {
            get
            {
                return Dto.Story.NrTasks == 0;
            }
        }

        #endregion

        #region Model-View

        public Story Story
        {
            get;
            private set;
        }

        #endregion
    }
}
