namespace MellaRa.RallaLix
{
    using System.Collections.Generic;

    /// <summary>
    /// Selection history behind back and forward, as in a browser: a new selection drops the
    /// entries ahead of the current one.
    /// </summary>
    internal class Navigator
    {
        private List<string> history = new List<string>();
        private int current = -1;

        public void Add(string id)
        {
            if (this.current >= 0 && this.history[this.current] == id) return;
            this.history.RemoveRange(this.current + 1, this.history.Count - this.current - 1);
            this.history.Add(id);
            this.current = this.history.Count - 1;
        }

        /// <summary>
        /// One step forward; null at the newest entry.
        /// </summary>
        public string Forward()
        {
            if (this.current + 1 >= this.history.Count) return null;
            this.current++;
            return this.history[this.current];
        }

        /// <summary>
        /// One step back; null at the oldest entry.
        /// </summary>
        public string Back()
        {
            if (this.current <= 0) return null;
            this.current--;
            return this.history[this.current];
        }

        /// <summary>
        /// Drops ids no longer in the tree and the repeats this leaves side by side; the cursor
        /// stays on its entry, or on the one before it if that entry is gone.
        /// </summary>
        public void Filter(IEnumerable<string> ids)
        {
            HashSet<string> keep = new HashSet<string>(ids);
            List<string> filtered = new List<string>();
            int newCurrent = -1;
            for (int i = 0; i < this.history.Count; i++)
            {
                string id = this.history[i];
                if (keep.Contains(id) && (filtered.Count == 0 || filtered[filtered.Count - 1] != id))
                    filtered.Add(id);
                if (i == this.current) newCurrent = filtered.Count - 1;
            }
            this.history = filtered;
            this.current = newCurrent;
        }
    }
}
