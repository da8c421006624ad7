/*
 * Tree node for an epic, with add-above, add-story, delete and move commands of an Epic model-view
 * on its menu. It is a drag source and a drop target for story nodes coming from another epic that
 * shares this epic's grandparent. Accepted stories go to Epic.DropStoryCmd.
 */
using System.Windows;
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class EpicTItem : BaseTItem 
    {
        public EpicTItem(TreeEpic theDto, ModelMgr model, BaseTItem parent)
            : base(theDto.Epic.Id, parent)
        {
            Dto = theDto;
            Epic = new Epic(Dto, model);
        }

        public override void Init()
        {
            var state = Dto.Epic.State == null ? StateEnum.ToDo : Dto.Epic.State.Value;
            Init(Dto.Epic.Name, "epic", state, "Epic", "Story");
        }

        private bool IsDropAllowed(IDataObject item)
        {
            var story = item.GetData(typeof(StoryTItem)) as StoryTItem;
            if (story == null)
            {
                return false;
            }
            // A story dropped on the epic it already sits under is refused.
            if (story.TreeParent == this)
            {
                return false;
            }
            // The story's great-grandparent must be this epic's grandparent. So a story under epic
            // A in theme T1 may move to this epic in theme T2 only when T1 and T2 have the same
            // parent.
            return story.TreeParent.TreeParent.TreeParent == TreeParent.TreeParent;
        }

        /// <summary>
        /// Returns quietly when the data holds no StoryTItem. Otherwise it hands the story's model
        /// object, not the tree node, to the epic.
        /// </summary>
        private void DoDrop(IDataObject item)
        {
            var story = item.GetData(typeof(StoryTItem)) as StoryTItem;
            if (story == null)
            {
                return;
            }
            Epic.DropStoryCmd(story.Dto.Story);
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

        public TreeEpic Dto
        {
            get;
            private set;
        }

        #region Context Menu

        protected override System.Action AddAboveAction
        {
            get
            {
                return Epic.AddAboveCmd;
            }
        }

        protected override System.Action AddChildAction
        {
            get
            {
                return Epic.AddStoryCmd;
            }
        }

        protected override System.Action DeleteAction
        {
            get
            {
                // Wrapped in a lambda because DeleteCmd needs the parent node's Id, which the
                // parameterless menu action cannot pass.
                return () => Epic.DeleteCmd(TreeParent.Id);
            }
        }

        protected override System.Action MoveUpAction
        {
            get
            {
                return Epic.MoveUpCmd;
            }
        }

        protected override System.Action MoveDownAction
        {
            get
            {
                return Epic.MoveDownCmd;
            }
        }

        #endregion

        #region Model-View

        public Epic Epic
        {
            get;
            private set;
        }

        #endregion
    }
}
