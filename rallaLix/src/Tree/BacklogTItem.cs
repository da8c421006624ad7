/*
 * Tree node for a project's backlog. It wraps the project's TreeProject and model in a Backlog
 * model-view, and its only context-menu entry, "Add Theme", runs that model-view's AddThemeCmd.
 */
using System.Windows;
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public class BacklogTItem : BaseTItem
    {
        /// <summary>
        /// The Id is "Backlog" plus the project Id, so project "P1" gives "BacklogP1". This keeps
        /// it apart from the ProjectTItem built from the same TreeProject, whose Id is the bare
        /// "P1".
        /// </summary>
        public BacklogTItem(TreeProject theDto, ModelMgr model, BaseTItem parent)
            : base("Backlog" + theDto.Project.Id, parent)
        {
            Dto = theDto;
            Backlog = new Backlog(Dto, model);
        }

        public override void Init()
        {
            Init("Backlog", "backlog", StateEnum.ToDo, "", "Theme");
        }

        public TreeProject Dto
        {
            get;
            private set;
        }

        #region Model-View

        public Backlog Backlog
        {
            get;
            private set;
        }

        protected override System.Action AddChildAction
        {
            get
            {
                return Backlog.AddThemeCmd;
            }
        }

        #endregion
    }
}
