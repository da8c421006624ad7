/*
 * Tree node for a project. It shows the project's name and state badge and binds add-above,
 * add-sprint, delete and move commands of a Project model-view to its menu. It has no
 * drag-and-drop hooks.
 */
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class ProjectTItem : BaseTItem
    {
        /// <summary>
        /// Uses the bare project Id; the backlog and story-list nodes of the same project prefix
        /// that Id with "Backlog" and "Stories".
        /// </summary>
        public ProjectTItem(TreeProject theDto, ModelMgr model, BaseTItem parent)
            : base(theDto.Project.Id, parent)
        {
            Dto = theDto;
            Project = new Project(Dto, model);
        }

        public override void Init()
        {
            // The project state is passed straight through, so Done and InProgress projects get a
            // badge.
            Init(Dto.Project.Name, "project", Dto.Project.State, "Project", "Sprint");
        }

        public TreeProject Dto
        {
            get;
            private set;
        }

        #region Context Menu

        protected override System.Action AddAboveAction
        {
            get
            {
                return Project.AddAboveCmd;
            }
        }

        protected override System.Action AddChildAction
        {
            get
            {
                return Project.AddSprintCmd;
            }
        }

        protected override System.Action DeleteAction
        {
            get
            {
                // A lambda, so that DeleteCmd receives the parent node's Id at click time.
                return () => Project.DeleteCmd(TreeParent.Id);
            }
        }

        protected override System.Action MoveUpAction
        {
            get
            {
                return Project.MoveUpCmd;
            }
        }

        protected override System.Action MoveDownAction
        {
            get
            {
                return Project.MoveDownCmd;
            }
        }

        #endregion

        #region Model-View

        public Project Project
        {
            get;
            private set;
        }

        #endregion
    }
}
