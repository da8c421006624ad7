/*
 * Tree node for one repository's ModelMgr. Whether that model is open decides the icon and which
 * menu entries exist: an open repository offers Add Project and Close, a closed one offers Open.
 * Add-above, delete and move are offered in both cases. The Repository model-view is given the
 * whole list of models as well as this one.
 */
using System.Collections.Generic;
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class RepoTItem : BaseTItem
    {
        public RepoTItem(List<ModelMgr> models, ModelMgr theModel, BaseTItem parent)
            : base(theModel.Id, parent)
        {
            Model = theModel;
            Repo = new Repository(models, Model);
        }

        public override void Init()
        {
            // IsOpen is read only when Init runs. The icon and menu built here keep that state
            // until Init is called again.
            Init(Model.Name, Model.IsOpen ? "repositoryOpen" : "repository", 
                StateEnum.ToDo, "Repository", "Project");
        }

        public ModelMgr Model
        {
            get;
            private set;
        }

        #region Context Menu

        protected override System.Action AddAboveAction
        {
            get
            {
                return Repo.AddAboveCmd;
            }
        }

        protected override System.Action AddChildAction
        {
            get
            {
                // Null while closed, so Add Project is neither listed nor run by AddChild().
                return Model.IsOpen ? new System.Action(Repo.AddProjectCmd) : null;
            }
        }

        protected override System.Action DeleteAction
        {
            get
            {
                // Unlike the nodes below it, no parent Id is passed to DeleteCmd.
                return Repo.DeleteCmd;
            }
        }

        protected override System.Action MoveUpAction
        {
            get
            {
                return Repo.MoveUpCmd;
            }
        }

        protected override System.Action MoveDownAction
        {
            get
            {
                return Repo.MoveDownCmd;
            }
        }

        protected override System.Action OpenAction
        {
            get
            {
                // Open and Close are mutually exclusive: exactly one of the two hooks is non-null
                // for any IsOpen value.
                return Model.IsOpen ? null : new System.Action(Repo.OpenCmd);
            }
        }

        protected override System.Action CloseAction
        {
            get
            {
                return Model.IsOpen ? new System.Action(Repo.CloseCmd) : null;
            }
        }

        #endregion

        #region Model-View

        public Repository Repo
        {
            get;
            private set;
        }

        #endregion
    }
}
