namespace MellaRa.RallaLix
{
    using System;
    using System.Windows;

    /// <summary>
    /// One repository of the list: its name, storage and place, and while open its Scrum and the
    /// tree last read from it. Callers never look at results, so failed writes are shown here.
    /// </summary>
    public class ModelMgr
    {
        private Scrum scrum = null;
        private TreeRepository tree = null;

        public ModelMgr()
        {
            // The tree, its expansion and the history are keyed by this id, so it must be unique
            // even for two fresh repositories with the same name and no storage.
            this.Id = Guid.NewGuid().ToString();
        }

        public string Id { get; private set; }
        public string Name { get; set; }
        public string Storage { get; set; }
        public int Position { get; set; }

        public bool IsOpen
        {
            get { return this.scrum != null; }
        }

        public void Open()
        {
            if (this.IsOpen) return;
            if (string.IsNullOrEmpty(this.Storage))
            {
                MessageBox.Show("Set the path and filename of the repository and save them before opening it.", this.Name);
                return;
            }

            Scrum s = new Scrum();
            if (!this.Report(s.Init(this.Name, this.Storage))) return;
            this.scrum = s;
            this.Load();
        }

        public void Close()
        {
            this.scrum = null;
            this.tree = null;
        }

        /// <summary>
        /// Re-reads the storage; a failed read still leaves the tree Scrum gives back.
        /// </summary>
        public void Load()
        {
            if (this.scrum == null) return;
            this.Report(this.scrum.Load());
            this.tree = this.scrum.GetTree();
        }

        /// <summary>
        /// Null while closed. Enforce re-reads the storage, otherwise the tree of the last read,
        /// which every write refreshes.
        /// </summary>
        public TreeRepository GetRepo(bool enforce)
        {
            if (this.scrum == null) return null;
            if (enforce || this.tree == null) this.Load();
            return this.tree;
        }

        public void Add(object dto)
        {
            if (this.scrum == null) return;
            this.Report(this.scrum.Add(dto));
            this.Load();
        }

        public void Save(object dto)
        {
            if (this.scrum == null) return;
            this.Report(this.scrum.Update(dto));
            this.Load();
        }

        public void Delete(object dto)
        {
            if (this.scrum == null) return;
            this.Report(this.scrum.Delete(dto));
            this.Load();
        }

        private bool Report(ScrumResult result)
        {
            if (result.IsSuccess) return true;

            if (result.IsConcurrent)
            {
                // Someone else wrote first; the change is dropped and the caller's reload shows
                // the stored data.
                MessageBox.Show("The repository was changed elsewhere, so this change was not saved. The data is read again.", this.Name);
            }
            else
            {
                MessageBox.Show(result.Exception, this.Name);
            }
            return false;
        }
    }
}
