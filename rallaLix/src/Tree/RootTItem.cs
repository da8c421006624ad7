/*
 * Top node of the tree, labelled "Repositories", with no parent and TreeMgr.RootId as its Id. Its
 * only menu entry, "Add Repository", calls RepoMgr.Instance.AddRepo.
 */
using System;
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class RootTItem : BaseTItem
    {
        /// <summary>
        /// The null parent is what stops Select and Expand recursing further.
        /// </summary>
        public RootTItem()
            : base(TreeMgr.RootId, null)
        {
        }

        public override void Init()
        {
            Init("Repositories", "root", StateEnum.ToDo, "", "Repository");
        }

        #region Context Menu

        protected override Action AddChildAction
        {
            get
            {
                return RepoMgr.Instance.AddRepo;
            }
        }

        #endregion
    }
}
