/*
 * Sprint planning list: each story offered for the sprint becomes a PlanningItem, indexed by Id
 * next to its latest StoryDto. The view edits the items. SaveContent, SavePrio and SavePoints then
 * compare one item against its DTO, save only on a difference, and replace the indexed DTO. Points
 * holds the sum of points of the stories marked as sprint content and is recomputed when content
 * or points change.
 */
namespace MellaRa.RallaLix.Model
{
    using System.Collections.Generic;

    using MellaRa.RallaLix.Tree;

    public class Planning : BaseItem
    {
        private int points;
        private readonly ModelMgr mgr;
        private TreeSprint sprint;

        /// <summary>
        /// Latest DTO per story Id; each save replaces the entry, so later comparisons use the
        /// saved values.
        /// </summary>
        private Dictionary<string, StoryDto> dtos = new Dictionary<string, StoryDto>();
        /// <summary>
        /// View item per story Id, filled together with dtos; an Id missing from either dictionary
        /// is ignored by the save methods.
        /// </summary>
        private Dictionary<string, PlanningItem> items = new Dictionary<string, PlanningItem>();

        public Planning(TreeSprint theSprint, ModelMgr theMgr)
        {
            this.sprint = theSprint;
            this.mgr = theMgr;

            this.Stories = new List<PlanningItem>();
            this.InitList(this.sprint.Planning);
            this.SetPoints();
        }

        public void Refresh()
        {
            TreeMgr.Instance.RefreshTree();
        }

        public void SaveContent(string id)
        {
            if (id == null || !this.items.ContainsKey(id) || !this.dtos.ContainsKey(id))
            {
                return;
            }

            bool c = this.items[id].IsContent;
            // This reads as (stored sprint is this sprint) == IsContent, so it returns when the
            // stored membership already matches the item, e.g. the story is stored in this sprint
            // and IsContent is true.
            if (this.dtos[id].Sprint == this.sprint.Sprint.Id == c)
            {
                return;
            }

            // The total is computed from the items, whose IsContent already holds the new value,
            // so it can be updated before the save.
            this.SetPoints();

            // A checked story gets this sprint's Id, and an unchecked one gets a null sprint.
            this.dtos[id] = this.dtos[id].SetSprint(c ? this.sprint.Sprint.Id : null);
            this.Save(this.dtos[id]);
        }

        public void SavePrio(string id)
        {
            if (id == null || !this.items.ContainsKey(id) || !this.dtos.ContainsKey(id))
            {
                return;
            }

            int p = this.items[id].GetPrio();
            if (this.dtos[id].Priority == p)
            {
                return;
            }

            this.dtos[id] = this.dtos[id].SetPriority(p);
            this.Save(this.dtos[id]);
        }

        public void SavePoints(string id)
        {
            if (id == null || !this.items.ContainsKey(id) || !this.dtos.ContainsKey(id))
            {
                return;
            }

            int? p = this.items[id].GetPoints();
            if (this.dtos[id].Points == p)
            {
                return;
            }

            this.SetPoints();

            this.dtos[id] = this.dtos[id].SetPoints(p);
            this.Save(this.dtos[id]);
        }

        public void SelectStory(string id)
        {
            TreeMgr.Instance.RefreshTree(id);
        }

        private void Save(StoryDto dto)
        {
            this.mgr.Save(dto);

            // needed to update the tree nodes later on
            this.mgr.Load();

            // After the save, the item's edited texts become its new baseline, and a tree refresh
            // is scheduled.
            this.items[dto.Id].Saved();
            TreeMgr.Instance.ScheduleRefresh();
        }

        private void InitList(IEnumerable<StoryDto> stories)
        {
            // set values for flags
            bool first = true;

            // build item list
            foreach (StoryDto s in stories)
            {
                // wrap model data to prepare view consumption
                PlanningItem i = new PlanningItem(s, this.sprint.Sprint.Id, first);

                // reset flag regardless wether if it has been visible and did fit
                first = false;

                // build list for view
                this.Stories.Add(i);

                // build index for updates
                this.items.Add(s.Id, i);
                // Dictionary.Add throws on a duplicate story Id, so each story can appear only
                // once in the planning list.
                this.dtos.Add(s.Id, s);
            }
        }

        private void SetPoints()
        {
            this.points = 0;
            foreach (PlanningItem i in this.Stories)
            {
                if (i.IsContent)
                {
                    int? p = i.GetPoints();
                    if (p != null)
                    {
                        // Null points add nothing, e.g. content items with 5, null and 8 points
                        // give 13.
                        this.points = this.points + i.GetPoints().Value;
                    }
                }
            }

            this.OnPropertyChanged("Points");
        }

        public List<PlanningItem> Stories { get; private set; }

        public string Points
        {
            get
            {
                return TxtConverter.FromInt(this.points);
            }
        }
    }
}
