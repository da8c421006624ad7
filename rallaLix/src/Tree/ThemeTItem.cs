/*
 * Tree node for a theme. It shows the theme's name and state and binds add-above, add-epic, delete
 * and move commands of a Theme model-view to its menu. It accepts epic nodes dragged from a
 * sibling theme and passes them to Theme.DropEpicCmd. The theme itself is not a drag source.
 */
using System.Windows;
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class ThemeTItem : BaseTItem 
    {
        public ThemeTItem(TreeTheme theDto, ModelMgr model, BaseTItem parent)
            : base(theDto.Theme.Id, parent)
        {
            Dto = theDto;
            Theme = new Theme(Dto, model);
        }

        public override void Init()
        {
            var state = Dto.Theme.State == null ? StateEnum.ToDo : Dto.Theme.State.Value;
            Init(Dto.Theme.Name, "theme", state, "Theme", "Epic");
        }

        private bool IsDropAllowed(IDataObject item)
        {
            var epic = item.GetData(typeof(EpicTItem)) as EpicTItem;
            if (epic == null)
            {
                return false;
            }
            // An epic dropped on the theme it already sits under is refused.
            if (epic.TreeParent == this)
            {
                return false;
            }
            // The epic's grandparent must be this theme's parent. So an epic in theme T1 can move
            // to this theme T2 only if T1 and T2 share the same parent node.
            return epic.TreeParent.TreeParent == TreeParent;
        }

        /// <summary>
        /// Returns quietly when the data holds no EpicTItem. Otherwise it passes the epic's model
        /// object, not the node.
        /// </summary>
        private void DoDrop(IDataObject item)
        {
            var epic = item.GetData(typeof(EpicTItem)) as EpicTItem;
            if (epic == null)
            {
                return;
            }
            Theme.DropEpicCmd(epic.Dto.Epic);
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

        public TreeTheme Dto
        {
            get;
            private set;
        }

        #region Context Menu

        protected override System.Action AddAboveAction
        {
            get
            {
                return Theme.AddAboveCmd;
            }
        }

        protected override System.Action AddChildAction
        {
            get
            {
                return Theme.AddEpicCmd;
            }
        }

        protected override System.Action DeleteAction
        {
            get
            {
                // A lambda, so that DeleteCmd receives the parent node's Id.
                return () => Theme.DeleteCmd(TreeParent.Id);
            }
        }

        protected override System.Action MoveUpAction
        {
            get
            {
                return Theme.MoveUpCmd;
            }
        }

        protected override System.Action MoveDownAction
        {
            get
            {
                return Theme.MoveDownCmd;
            }
        }

        #endregion

        #region Model-View

        public Theme Theme
        {
            get;
            private set;
        }

        #endregion
    }
}
