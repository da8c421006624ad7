/*
 * Holds the list of repositories as ModelMgr instances, loaded from the configuration, and keeps
 * their positions numbered 2, 4, 6 and so on. Init loads the list, renumbers it and refreshes the
 * tree from the root. Deleting, adding and Refresh each sort by position, renumber, write the list
 * back to the configuration and refresh the tree through TreeMgr.
 */
namespace MellaRa.RallaLix
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    ///  Global one-writer access to the model
    /// </summary>
    public class RepoMgr
    {
        /// <summary>
        /// Access as a singleton
        /// </summary>
        public static readonly RepoMgr Instance = new RepoMgr();

        // specific constructor to define access as a single instance
        private RepoMgr()
        {
        }

        /// <summary>
        /// Shared list of repositories in display order; Renumber gives each one its position.
        /// </summary>
        public List<ModelMgr> Models = new List<ModelMgr>();

        public void Init()
        {
            List<ConfigInfo> infos = ConfigHandler.GetConfigInfo();
            foreach (ConfigInfo i in infos)
            {
                // Repositories read from the configuration keep their list order, because Renumber
                // assigns positions in that order.
                Models.Add(new ModelMgr { Name = i.Name, Storage = i.Storage });
            }

            Renumber();

            TreeMgr.Instance.RefreshTree(TreeMgr.RootId);
            TreeMgr.Instance.Expand(TreeMgr.RootId);
        }

        public void Refresh()
        {
            // Sorts ascending by position using subtraction, then renumbers; e.g. positions 4, 2,
            // 6 are ordered 2, 4, 6 and renumbered to the same values.
            this.Models.Sort((ModelMgr m1, ModelMgr m2) => m1.Position - m2.Position);
            this.Renumber();

            this.SaveRepoInfo();
            TreeMgr.Instance.RefreshTree();
        }

        public void DeleteRepo(ModelMgr mgr)
        {
            this.Models.Remove(mgr);

            this.Refresh();
        }

        public void AddRepo()
        {
            // Position 10000 sorts after existing repositories whose positions are below it, e.g.
            // 2, 4 and 6, so the new one ends up last.
            AddRepo(10000);
        }

        public void AddRepo(int position)
        {
            ModelMgr m = new ModelMgr();
            m.Name = "new Repository";
            m.Storage = string.Empty;
            m.Position = position;
            this.Models.Add(m);

            // The sort comes before the renumbering; e.g. adding at 10000 to repositories at 2, 4
            // and 6 gives 2, 4, 6 and 8.
            this.Models.Sort((ModelMgr m1, ModelMgr m2) => m1.Position - m2.Position);
            this.Renumber();

            this.SaveRepoInfo();
            TreeMgr.Instance.RefreshTree(m.Id);
        }

        private void Renumber()
        {
            // Positions start at 2 and step by two, e.g. three repositories get 2, 4 and 6.
            int pos = 2;
            foreach (ModelMgr m in this.Models)
            {
                m.Position = pos;
                pos = pos + 2;
            }
        }

        private void SaveRepoInfo()
        {
            List<ConfigInfo> r = new List<ConfigInfo>();

            foreach (ModelMgr m in this.Models)
            {
                // Repositories with an empty or null storage or name are not written, e.g. a
                // freshly added one stays out of the configuration until both are filled.
                if (m.Storage != null && m.Storage.Length > 0)
                {
                    if (m.Name != null && m.Name.Length > 0)
                    {
                        ConfigInfo i = new ConfigInfo { Name = m.Name, Storage = m.Storage };
                        r.Add(i);
                    }
                }
            }

            ConfigHandler.SetConfigInfo(r);
        }
    }
}
