/*
 * Builds the open-work tree for a project's story list: the themes, epics and stories that are not
 * done, shown as StoryListItem nodes. Themes and epics are dropped when nothing below them
 * remains. Only story nodes carry editable points and priority, tracked with original and current
 * text. StoryList saves one story at a time by comparing its item with the indexed DTO, saving
 * through the ModelMgr, reloading and scheduling a tree refresh.
 */
namespace MellaRa.RallaLix.Model
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    using MellaRa.RallaLix.Tree;

    public class StoryListItem : BaseItem
    {
        private int? points;
        private string origPoints;
        private string currentPoints;

        private bool isStory;

        private int priority;
        private string origPriority;
        private string currentPriority;

        /// <summary>
        /// Defaults for theme and epic nodes: no points, priority 100 and not a story, so their
        /// story-only fields stay hidden.
        /// </summary>
        private StoryListItem()
        {
            this.points = null;
            this.priority = 100;

            this.isStory = false;
            this.Children = new List<StoryListItem>();
        }

        public StoryListItem(ThemeDto t) : this()
        {
            this.Id = t.Id;
            // Theme nodes carry the theme icon and the menu texts for adding a theme above or an
            // epic below.
            this.Icon = "/Images/Tree/theme.png";
            this.Name = t.Name;
            this.AddAboveMenuText = " Add Theme Above";
            this.AddChildMenuText = "Add Epic";

            this.State = ProgressIcon.Get(t.State, t.Progress);
        }

        public StoryListItem(EpicDto e) : this()
        {
            this.Id = e.Id;
            this.Icon = "/Images/Tree/epic.png";
            this.Name = e.Name;
            this.AddAboveMenuText = "Add Epic Above";
            this.AddChildMenuText = "Add Story";

            this.State = ProgressIcon.Get(e.State, e.Progress);
        }

        /// <summary>
        /// Story nodes do not chain to the private constructor; they set the points, priority,
        /// story flag and Children themselves.
        /// </summary>
        public StoryListItem(StoryDto s)
        {
            this.Id = s.Id;
            this.Icon = "/Images/Tree/story.png";
            this.Name = s.Name;
            this.AddAboveMenuText = "Add Story Above";
            this.AddChildMenuText = "Add Task";

            this.State = ProgressIcon.Get(s.State, s.Progress);

            this.points = s.Points;
            this.origPoints = TxtConverter.FromNullableInt(this.points);
            this.currentPoints = this.origPoints;

            this.priority = s.Priority;
            // The priority text starts from the story's stored value and is the baseline for
            // PriorityChanged.
            this.origPriority = TxtConverter.FromNullableInt(this.priority);
            this.currentPriority = this.origPriority;

            this.isStory = true;
            this.Children = new List<StoryListItem>();
        }

        /// <summary>
        /// Called after a save; the saved values' text becomes both the baseline and the current
        /// text, so the changed flags clear even when the typed text had a leading zero.
        /// </summary>
        public void Saved()
        {
            this.origPoints = this.Points;
            this.currentPoints = this.origPoints;
            this.origPriority = this.Priority;
            this.currentPriority = this.origPriority;

            this.OnPropertyChanged("PointsChanged");
            this.OnPropertyChanged("PriorityChanged");
        }

        public string Id { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
        public string State { get; private set; }
        public string AddAboveMenuText { get; private set; }
        public string AddChildMenuText { get; private set; }

        public List<StoryListItem> Children { get; set; }

        public int? GetPoints()
        {
            return this.points;
        }

        public Boolean PointsChanged
        {
            get
            {
                return this.currentPoints != this.origPoints;
            }

            // dummy
            set
            {
            }
        }

        public string Points
        {
            get
            {
                return TxtConverter.FromNullableInt(this.points);
            }

            set
            {
                // The text is kept and the flag raised before parsing, so a rejected entry stays
                // marked as changed while the stored points keep their last accepted value.
                this.currentPoints = value;
                this.OnPropertyChanged("PointsChanged");

                int? p = TxtConverter.ToNullableInt(value);
                // Values below zero throw ArgumentException; null is accepted as no points.
                if (p != null && p < 0)
                {
                    throw new ArgumentException();
                }

                this.points = p;
            }
        }

        public Visibility IsStory
        {
            get
            {
                // IsStory and IsNotStory are opposite visibilities, letting the view switch
                // between the story fields and the theme or epic fields.
                return this.isStory ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility IsNotStory
        {
            get
            {
                return this.isStory ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public int GetPrio()
        {
            return this.priority;
        }

        public Boolean PriorityChanged
        {
            get
            {
                return this.currentPriority != this.origPriority;
            }

            // dummy
            set
            {
            }
        }

        public string Priority
        {
            get
            {
                return TxtConverter.FromInt(this.priority);
            }

            set
            {
                this.currentPriority = value;
                this.OnPropertyChanged("PriorityChanged");

                int p = TxtConverter.ToInt(value);
                // Priority below 1 throws ArgumentException, e.g. 0.
                if (p < 1)
                {
                    throw new ArgumentException();
                }

                this.priority = p;
            }
        }
    }

    public class StoryList : BaseItem
    {
        /// <summary>
        /// Latest DTO per story Id, replaced on every save; only story nodes are indexed, so theme
        /// and epic Ids are ignored by the save methods.
        /// </summary>
        private Dictionary<string, StoryDto> dtos = new Dictionary<string, StoryDto>();
        /// <summary>
        /// Story nodes by Id, filled together with dtos.
        /// </summary>
        private Dictionary<string, StoryListItem> items = new Dictionary<string, StoryListItem>();

        private readonly ModelMgr mgr;
        private TreeProject project;

        public StoryList(TreeProject theProject, ModelMgr theMgr)
        {
            this.project = theProject;
            this.mgr = theMgr;

            this.Tree = new List<StoryListItem>();
            this.InitList(this.project.Backlog);
        }

        public void Refresh()
        {
            TreeMgr.Instance.RefreshTree();
        }

        public void SavePrio(string id)
        {
            if (id == null || !this.items.ContainsKey(id) || !this.dtos.ContainsKey(id))
            {
                return;
            }

            int p = this.items[id].GetPrio();
            // Nothing is saved when the typed priority equals the stored one.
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
            // Nullable comparison: null against null counts as equal, so clearing points that were
            // already empty saves nothing.
            if (this.dtos[id].Points == p)
            {
                return;
            }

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

            // needed to update the tree nodes later
            this.mgr.Load();

            // After the save, the item's edited text becomes its baseline, and a tree refresh is
            // scheduled.
            this.items[dto.Id].Saved();
            TreeMgr.Instance.ScheduleRefresh();
        }

        private void InitList(IEnumerable<TreeTheme> themes)
        {
            // build tree
            foreach (TreeTheme t in themes)
            {
                // A theme that is done is skipped together with all its epics and stories.
                if (!(t.Theme.State == StateEnum.Done))
                {
                    StoryListItem th = new StoryListItem(t.Theme);

                    foreach (TreeEpic e in t.Epics)
                    {
                        if (!(e.Epic.State == StateEnum.Done))
                        {
                            StoryListItem ep = new StoryListItem(e.Epic);

                            foreach (TreeStory s in e.Stories)
                            {
                                if (s.Story.State != StateEnum.Done)
                                {
                                    StoryListItem st = new StoryListItem(s.Story);
                                    ep.Children.Add(st);

                                    // build indexes
                                    this.items.Add(st.Id, st);
                                    // Dictionary.Add throws on a duplicate story Id, so each story
                                    // can occur only once in the backlog.
                                    this.dtos.Add(st.Id, s.Story);
                                }
                            }

                            // An epic whose stories are all done is left out, e.g. an epic with
                            // three stories that are all done gets no node.
                            if (ep.Children.Count > 0)
                            {
                                th.Children.Add(ep);
                            }
                        }
                    }

                    // A theme is shown only if at least one of its epics kept a story.
                    if (th.Children.Count > 0)
                    {
                        this.Tree.Add(th);
                    }
                }
            }
        }

        public List<StoryListItem> Tree { get; private set; }
    }
}
