/*
 * Editable model of one epic. It shows the epic's stories as simple items and exposes Name and
 * Description for editing through the Changes value kept by BaseModelItem. Its commands save, add,
 * delete or reorder through the ModelMgr, and each command ends with a tree refresh through
 * TreeMgr, passing the new or parent Id where one applies. Counters and dates are read from
 * Changes, while State is read from the saved Content.
 */
namespace MellaRa.RallaLix.Model
{
    using System;
    using System.Collections.Generic;

    using MellaRa.RallaLix.Tree;

    public class Epic : BaseModelItem<EpicDto>
    {
        private TreeEpic epic;

        public Epic(TreeEpic theEpic, ModelMgr theMgr)
            : base(theEpic.Epic, theMgr)
        {
            this.epic = theEpic;
            this.InitStoryList(this.epic.Stories);
        }

        /// <summary>
        /// String-only view of one story for the epic's list; Points shows "-" when the story has
        /// none.
        /// </summary>
        public class StoryItem
        {
            public StoryItem(TreeStory story)
            {
                StoryDto dto = story.Story;

                this.Id = dto.Id;
                this.Name = dto.Name;
                this.Points = dto.Points != null ? dto.Points.Value.ToString() : "-";
                this.Progress = ProgressIcon.Get(dto.State, dto.Progress);
            }

            public string Id { get; set; }
            public string Name { get; set; }
            public string Points { get; set; }
            public string Progress { get; set; }
        }

        /// <summary>
        /// List of defined stories to work on
        /// </summary>
        public List<StoryItem> Stories { get; set; }

        private void InitStoryList(IEnumerable<TreeStory> stories)
        {
            this.Stories = new List<StoryItem>();

            foreach (TreeStory s in stories)
            {
                this.Stories.Add(new StoryItem(s));
            }
        }

        /// <summary>
        /// Commands able to interact with the model
        /// </summary>
        public void DropStoryCmd(StoryDto story)
        {
            if (story == null)
            {
                return;
            }

            // A story dropped here is assigned to this epic and given position 10000 before it is
            // saved.
            this.mgr.Save(story.SetEpic(this.Content.Id).SetPosition(10000));
            TreeMgr.Instance.RefreshTree();
        }

        public void DeleteCmd(string parentId)
        {
            this.mgr.Delete(this.Content);

            // When the deleted epic is the current selection, the tree is refreshed on the parent
            // Id and the parent is expanded; otherwise only a plain refresh is done.
            if (TreeMgr.Instance.Selection == this.Content.Id)
            {
                TreeMgr.Instance.RefreshTree(parentId);
                TreeMgr.Instance.Expand(parentId);
            }
            else
            {
                TreeMgr.Instance.RefreshTree();
            }
        }

        public void MoveUpCmd()
        {
            // Moves the epic by three positions, e.g. position 6 is saved as 3 here and as 9 by
            // MoveDownCmd.
            this.mgr.Save(this.Content.SetPosition(this.Content.Position - 3));
            TreeMgr.Instance.RefreshTree();
        }

        public void MoveDownCmd()
        {
            this.mgr.Save(this.Content.SetPosition(this.Content.Position + 3));
            TreeMgr.Instance.RefreshTree();
        }

        public void AddAboveCmd()
        {
            // The new epic takes the position one less than this epic's, e.g. 6 gives 5, and is
            // placed in the same theme.
            EpicDto dto = new EpicDto(System.Guid.NewGuid().ToString(), "new Epic", string.Empty, this.Content.Position - 1, this.Content.Theme, StateEnum.ToDo, 0, 0, 0, null, null, null);

            this.mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);
        }

        public void AddStoryCmd()
        {
            // The new story gets a fresh GUID and is created with this epic's Id; the tree is then
            // refreshed with the new story's Id.
            StoryDto dto = new StoryDto(System.Guid.NewGuid().ToString(), "new Story", string.Empty, 10000, null, 1, this.Content.Id, string.Empty, null, StateEnum.ToDo, 0, 0, 0, null, null, null);

            this.mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);
        }

        public void SelectStory(string id)
        {
            TreeMgr.Instance.RefreshTree(id);
        }

        public string State
        {
            get
            {
                return ProgressIcon.Get(this.Content.State, this.Content.Progress);
            }
        }

        public string NrStories
        {
            get
            {
                return TxtConverter.FromInt(this.Changes.NrStories);
            }
        }

        public string NrStoriesDone
        {
            get
            {
                return TxtConverter.FromInt(this.Changes.NrStoriesDone);
            }
        }

        public string Points
        {
            get
            {
                return TxtConverter.FromNullableInt(this.Changes.Points);
            }
        }

        public string PointsDone
        {
            get
            {
                return this.Changes.Points != null && this.Changes.PointsDone == null ? "0" : TxtConverter.FromNullableInt(this.Changes.PointsDone);
            }
        }

        public string Completed
        {
            get
            {
                return TxtConverter.FromNullableDate(this.Changes.Completed);
            }
        }

        public string Name
        {
            get
            {
                return this.Changes.Name;
            }

            set
            {
                // Each edit replaces Changes with the DTO returned by SetName, leaving Content as
                // the baseline for Changed and CancelEdit.
                this.Changes = this.Changes.SetName(value);
                this.OnPropertyChanged("Name");
            }
        }

        public string Description
        {
            get
            {
                return this.Changes.Description;
            }

            set
            {
                this.Changes = this.Changes.SetDescription(value);
                this.OnPropertyChanged("Description");
            }
        }

        public override bool Changed
        {
            get
            {
                // Only the name and the description count as edits; EndEdit saves nothing if
                // neither differs from Content.
                return this.Changes.Name != this.Content.Name || this.Changes.Description != this.Content.Description;
            }
        }

        public override void CancelEdit()
        {
            // The base resets Changes only if something was edited; the notifications make the
            // view reread both fields.
            base.CancelEdit();

            this.OnPropertyChanged("Name");
            this.OnPropertyChanged("Description");
        }
    }
}
