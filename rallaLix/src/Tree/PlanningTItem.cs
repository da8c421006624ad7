/*
 * Tree node for a sprint's planning view. It wraps the TreeSprint and model in a Planning
 * model-view and exposes only that view's Refresh.
 */
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class PlanningTItem : BaseTItem
    {
        /// <summary>
        /// The "Planning" prefix keeps this Id apart from the sprint node that uses the bare sprint
        /// Id.
        /// </summary>
        public PlanningTItem(TreeSprint theDto, ModelMgr model, BaseTItem parent)
            : base("Planning" + theDto.Sprint.Id, parent)
        {
            Dto = theDto;
            Planning = new Planning(Dto, model);
        }

        public override void Init()
        {
            Init("Planning", "planning", StateEnum.ToDo, "", "");
        }

        public TreeSprint Dto
        {
            get;
            private set;
        }

        #region Context Menu

        /// <summary>
        /// Refresh is its only hook, so the menu holds a single Refresh entry showing F5.
        /// </summary>
        protected override System.Action RefreshAction
        {
            get
            {
                return Planning.Refresh;
            }
        }

        #endregion

        #region Model-View

        public Planning Planning
        {
            get;
            private set;
        }

        #endregion
    }
}
