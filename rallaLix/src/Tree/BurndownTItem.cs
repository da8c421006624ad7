/*
 * Tree node for a sprint's burndown. It builds a Burndown model-view from the TreeSprint alone,
 * without passing the model, and defines no menu or drag hooks.
 */
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class BurndownTItem : BaseTItem
    {
        /// <summary>
        /// The "Burndown" prefix keeps this Id apart from the sprint node and its other child
        /// nodes, which use the same sprint Id.
        /// </summary>
        public BurndownTItem(TreeSprint theDto, ModelMgr model, BaseTItem parent)
            : base("Burndown" + theDto.Sprint.Id, parent)
        {
            Dto = theDto;
            Burndown = new Burndown(Dto);
        }

        public override void Init()
        {
            Init("Burndown", "burndown", StateEnum.ToDo, "", "");
        }

        public TreeSprint Dto
        {
            get;
            private set;
        }

        #region Model-View

        public Burndown Burndown
        {
            get;
            private set;
        }

        #endregion
    }
}
