/*
 * Tree node for a sprint. It shows the sprint's name and state and binds add-above, delete and
 * move commands of a Sprint model-view to its menu. It is not a drag source, but it accepts story
 * nodes dropped onto it and passes them to Sprint.DropStoryCmd.
 */
using System.Windows;
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class SprintTItem : BaseTItem
    {
        public SprintTItem(TreeSprint theDto, ModelMgr model, BaseTItem parent)
            : base(theDto.Sprint.Id, parent)
        {
            Dto = theDto;
            Sprint = new Sprint(Dto, model);
        }

        public override void Init()
        {
            Init(Dto.Sprint.Name, "sprint", Dto.Sprint.State, "Sprint", "");
        }

        private bool IsDropAllowed(IDataObject item)
        {
            var story = item.GetData(typeof(StoryTItem)) as StoryTItem;
            if (story == null)
            {
                return false;
            }
            // Only stories whose Content.Sprint is null are accepted. Unlike the epic target,
            // where the story sits in the tree does not matter.
            return story.Story.Content.Sprint == null;
        }

        /// <summary>
        /// Returns quietly when the data holds no StoryTItem. Otherwise it passes the story's model
        /// object, not the node, to the sprint.
        /// </summary>
        private void DoDrop(IDataObject item)
        {
            var story = item.GetData(typeof(StoryTItem)) as StoryTItem;
            if (story == null)
            {
                return;
            }
            Sprint.DropStoryCmd(story.Dto.Story);
        }

        public TreeSprint Dto
        {
            get;
            private set;
        }

        #region Drag & Drop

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

        #endregion

        #region Context Menu

        protected override System.Action AddAboveAction
        {
            get
            {
                return Sprint.AddAboveCmd;
            }
        }

        protected override System.Action DeleteAction
        {
            get
            {
                // A lambda, so that DeleteCmd receives the parent node's Id.
                return () => Sprint.DeleteCmd(TreeParent.Id);
            }
        }

        protected override System.Action MoveUpAction
        {
            get
            {
                return Sprint.MoveUpCmd;
            }
        }

        protected override System.Action MoveDownAction
        {
            get
            {
                return Sprint.MoveDownCmd;
            }
        }

        #endregion

        #region Model-View

        public Sprint Sprint
        {
            get;
            private set;
        }

        #endregion
    }
}
