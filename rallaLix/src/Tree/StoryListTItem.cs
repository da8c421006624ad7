/*
 * Tree node for a project's story list. It wraps the TreeProject and model in a StoryList
 * model-view and exposes only that view's Refresh.
 */
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class StoryListTItem : BaseTItem
    {
        /// <summary>
        /// The "Stories" prefix keeps this Id apart from the project node ("P1" becomes
        /// "StoriesP1") and from its backlog node.
        /// </summary>
        public StoryListTItem(TreeProject theDto, ModelMgr model, BaseTItem parent)
            : base("Stories"+ theDto.Project.Id, parent)
        {
            Dto = theDto;
            StoryList = new StoryList(Dto, model);
        }

        public override void Init()
        {
            Init("StoryList", "priorityList", StateEnum.ToDo, "", "");
        }

        public TreeProject Dto
        {
            get;
            private set;
        }

        #region Context Menu

        /// <summary>
        /// The only hook, so the menu holds a single Refresh entry showing F5.
        /// </summary>
        protected override System.Action RefreshAction
        {
            get
            {
                return StoryList.Refresh;
            }
        }

        #endregion

        #region Model-View

        public StoryList StoryList
        {
            get;
            private set;
        }

        #endregion
    }
}
