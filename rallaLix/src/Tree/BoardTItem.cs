/*
 * Tree node for a sprint's board. It wraps the sprint's TreeSprint and model in a Board model-view
 * and supplies no menu or drag hooks, so it gets the hidden context menu.
 */
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class BoardTItem : BaseTItem
    {
        /// <summary>
        /// The "Board" prefix keeps this Id apart from the SprintTItem of the same sprint, whose Id
        /// is the bare sprint Id.
        /// </summary>
        public BoardTItem(TreeSprint theDto, ModelMgr model, BaseTItem parent)
            : base("Board" + theDto.Sprint.Id, parent)
        {
            Dto = theDto;
            Board = new Board(Dto, model);
        }

        public override void Init()
        {
            Init("Board", "board", StateEnum.ToDo, "", "");
        }

        public TreeSprint Dto
        {
            get;
            private set;
        }

        #region Model-View

        public Board Board
        {
            get;
            private set;
        }

        #endregion
    }
}
