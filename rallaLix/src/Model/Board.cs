/*
 * Builds a sprint task board with one BoardRow per story of the sprint, sorting the story's tasks
 * into to-do, in-progress and done lists of BoardItem wrappers. Edits coming from the board
 * (state, owner and hours) are written through the ModelMgr and followed by a tree refresh through
 * the TreeMgr singleton. Changing a task's state first flushes every pending owner and hours edit
 * on the board, so those edits are saved before the state change itself.
 */
namespace MellaRa.RallaLix.Model
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    using MellaRa.RallaLix.Tree;

    public class Board : BaseItem
    {
        private List<BoardRow> stories = new List<BoardRow>();
        private readonly ModelMgr mgr;

        public Board(TreeSprint dto, ModelMgr theMgr)
        {
            this.mgr = theMgr;
            this.InitBoardItems(dto.Stories);
        }

        private void InitBoardItems(IEnumerable<TreeStory> treeItems)
        {
            List<TreeStory> l = new List<TreeStory>(treeItems);

            // A sprint without stories still gets one row with a null Dto and empty lists, so the
            // board shows a single placeholder row; BoardRow reports an empty name and no actions
            // for that row.
            if (l.Count == 0)
            {
                this.stories.Add(new BoardRow { Dto = null, TasksToDo = new List<BoardItem>(), TasksInProgress = new List<BoardItem>(), TasksDone = new List<BoardItem>(), IsFirst = Visibility.Visible });
                return;
            }

            // Only the first row gets Visible for IsFirst; every later row gets Collapsed.
            Visibility first = Visibility.Visible;
            foreach (TreeStory s in l)
            {
                BoardRow story = new BoardRow { Dto = s.Story, TasksToDo = new List<BoardItem>(), TasksInProgress = new List<BoardItem>(), TasksDone = new List<BoardItem>(), IsFirst = first };
                this.stories.Add(story);
                first = Visibility.Collapsed;

                // Each task lands in the list that matches its state; a task whose state is none
                // of the three checked here is not placed on the board.
                foreach (TaskDto t in s.Tasks)
                {
                    if (t.State == StateEnum.ToDo)
                    {
                        story.TasksToDo.Add(new BoardItem(t));
                    }

                    if (t.State == StateEnum.InProgress)
                    {
                        story.TasksInProgress.Add(new BoardItem(t));
                    }

                    if (t.State == StateEnum.Done)
                    {
                        story.TasksDone.Add(new BoardItem(t));
                    }
                }
            }
        }

        public void SetTaskState(BoardItem item, StateEnum state)
        {
            if (item == null || item.Dto == null || item.Dto.State == state)
            {
                return;
            }

            // Pending owner and hours edits on every card are flushed before the state change. The
            // card being moved is in this list too, so its Dto may be replaced here, and the new
            // state is then set on that updated Dto, which keeps a just-typed owner or hours
            // value.
            foreach (BoardItem i in this.GetBoardItems())
            {
                this.SetTaskOwner(i);
                this.SetTaskHours(i);
            }

            TaskDto t = item.Dto.SetState(state);
            // Moving a task to done also stamps today's date as its completion date; moving it to
            // any other state leaves that date as it is.
            if (state == StateEnum.Done)
            {
                t = t.SetCompleted(DateTime.Today);
            }

            this.mgr.Save(t);
            item.Saved();
            TreeMgr.Instance.RefreshTree();
        }

        public void SelectTask(TaskDto dto)
        {
            if (dto == null)
            {
                return;
            }

            TreeMgr.Instance.RefreshTree(dto.Id);
        }

        public void SelectStory(StoryDto dto)
        {
            if (dto == null)
            {
                return;
            }

            TreeMgr.Instance.RefreshTree(dto.Id);
        }

        public void AddTask(StoryDto dto)
        {
            if (dto == null)
            {
                return;
            }

            StoryTItem s = TreeMgr.Instance.GetItem(dto.Id) as StoryTItem;
            if (s != null)
            {
                s.AddChild();
            }
        }

        public void AddDefaultTask(StoryDto dto)
        {
            if (dto == null)
            {
                return;
            }

            StoryTItem s = TreeMgr.Instance.GetItem(dto.Id) as StoryTItem;
            if (s != null)
            {
                s.AddDefaultChild();
            }
        }

        public void WithdrawStory(StoryDto dto)
        {
            if (dto == null)
            {
                return;
            }

            StoryTItem s = TreeMgr.Instance.GetItem(dto.Id) as StoryTItem;
            if (s != null)
            {
                s.Story.SplitCmd();
            }
        }

        public void SetTaskOwner(BoardItem item)
        {
            if (item == null || item.Dto == null)
            {
                return;
            }

            // An empty owner text is treated as null, so clearing the field on a task that had no
            // owner matches the stored value and saves nothing.
            string o = item.Owner == string.Empty ? null : item.Owner;

            if (item.Dto.Owner == o)
            {
                return;
            }

            // The new Dto is stored back on the card so that later saves from this card start from
            // it; the model is reloaded after the save.
            item.Dto = item.Dto.SetOwner(o);

            this.mgr.Save(item.Dto);
            this.mgr.Load();

            item.Saved();
            TreeMgr.Instance.ScheduleRefresh();
        }

        public void SetTaskHours(BoardItem item)
        {
            // The save is skipped when the typed hours equal the stored hours, including when both
            // are null ("-").
            if (item == null || item.Dto == null || item.Dto.Hours == item.GetHours())
            {
                return;
            }

            item.Dto = item.Dto.SetHours(item.GetHours());

            this.mgr.Save(item.Dto);
            this.mgr.Load();

            item.Saved();
            TreeMgr.Instance.ScheduleRefresh();
        }

        private List<BoardItem> GetBoardItems()
        {
            List<BoardItem> l = new List<BoardItem>();

            foreach (BoardRow r in this.stories)
            {
                l.AddRange(r.TasksToDo);
                l.AddRange(r.TasksInProgress);
                l.AddRange(r.TasksDone);
            }

            return l;
        }

        public List<BoardRow> Stories
        {
            get
            {
                return this.stories;
            }
        }
    }
}
