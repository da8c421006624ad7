/*
 * Leaf tree node for a task, built straight from a TaskDto. It is a drag source that story nodes
 * accept, and its menu offers add-above, move and delete through a Task model-view, with no
 * add-child entry.
 */
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class TaskTItem : BaseTItem
    {
        public TaskTItem(TaskDto theDto, ModelMgr model, BaseTItem parent)
            : base(theDto.Id, parent)
        {
            Dto = theDto;
            Task = new MellaRa.RallaLix.Model.Task(Dto, model);
        }

        public override void Init()
        {
            // Unlike epics and themes, the task's state is used as is, with no null fallback.
            Init(Dto.Name, "task", Dto.State, "Task", "");
        }

        /// <summary>
        /// Only a source: the node defines no drop hooks, so nothing can be dropped onto a task.
        /// </summary>
        protected override bool IsDragSource
        {
            get
            {
                return true;
            }
        }

        public TaskDto Dto
        {
            get;
            private set;
        }

        #region Context Menu

        protected override System.Action AddAboveAction
        {
            get
            {
                return Task.AddAboveCmd;
            }
        }

        protected override System.Action DeleteAction
        {
            get
            {
                // A lambda, so that DeleteCmd receives the parent story node's Id.
                return () => Task.DeleteCmd(TreeParent.Id);
            }
        }

        protected override System.Action MoveUpAction
        {
            get
            {
                return Task.MoveUpCmd;
            }
        }

        protected override System.Action MoveDownAction
        {
            get
            {
                return Task.MoveDownCmd;
            }
        }

        #endregion

        #region Model-View

        public MellaRa.RallaLix.Model.Task Task
        {
            get;
            private set;
        }

        #endregion
    }
}
