/*
 * Base for editable model wrappers. Content holds the DTO as loaded, and Changes starts as the
 * same value; subclasses replace Changes as fields are edited, and Changed tells whether the two
 * differ. EndEdit saves Changes and refreshes the whole tree, while CancelEdit resets Changes to
 * Content; both do nothing when Changed is false.
 */
namespace MellaRa.RallaLix.Model
{
    using MellaRa.RallaLix.Tree;

    public abstract class BaseModelItem<T> : BaseItem
    {
        protected readonly ModelMgr mgr;

        public BaseModelItem(T theDto, ModelMgr theMgr)
        {
            this.Content = theDto;
            this.Changes = this.Content;
            this.mgr = theMgr;
        }

        public object Dto
        {
            get { return this.Content; }
        }

        public T Content
        {
            get; set;
        }
        protected T Changes
        {
            get; set;
        }

        public abstract bool Changed
        {
            get;
        }

        public virtual void EndEdit()
        {
            if (!this.Changed)
            {
                return;
            }

            this.mgr.Save(this.Changes);
            TreeMgr.Instance.RefreshTree();
        }

        public virtual void CancelEdit()
        {
            if (!this.Changed)
            {
                return;
            }

            this.Changes = this.Content;
        }
    }
}
