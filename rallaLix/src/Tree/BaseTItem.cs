/*
 * Abstract base for every node in the tree view. The constructor only records the Id and parent.
 * Each subclass's Init override must then call the protected Init, which builds the header, the
 * context menu and the drag-and-drop handlers from virtual hook properties. A null hook means the
 * feature is absent: no menu entry, no drag source or target, and the matching public method
 * (AddChild, Delete, Open and so on) does nothing. Select and Expand walk up the TreeParent chain
 * so that deep items become visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using MellaRa.RallaLix.Model;

namespace MellaRa.RallaLix.Tree
{
    public abstract class BaseTItem : TreeViewItem
    {
        /// <summary>
        /// Overrides call the protected Init with a label, icon and state. It must run after
        /// construction: the base constructor runs before subclass constructors assign the Dto and
        /// model-view properties that the hook overrides read.
        /// </summary>
        public abstract void Init();

        /// <summary>
        /// DisplayName and the icon path stay null until Init runs, so GetIcon returns null before
        /// then.
        /// </summary>
        public BaseTItem(string theId, BaseTItem theParent)
        {
            Id = theId;
            DisplayName = null;
            iconString = null;
            TreeParent = theParent;
        }

        /// <summary>
        /// Reads each hook once, here. Menu entries, their enabled flags and the drag wiring
        /// therefore reflect the item's state at the time of this call. typeName and childTypeName
        /// only feed menu labels such as "Add Story" or "Add Epic Above".
        /// </summary>
        protected void Init(
            string name, 
            string icon, 
            StateEnum state,
            string typeName, 
            string childTypeName)
        {
            DisplayName = name;
            iconString = "pack://application:,,,/Images/Tree/" + icon + ".png";
            // Must follow the two assignments above, since SetHeader reads DisplayName and the
            // icon path.
            SetHeader(state);

            if (HasContextMenu())
            {
                SetContextMenu(typeName, childTypeName);
            }
            else
            {
                // A hidden, disabled menu is set instead of none. WPF shows the nearest ancestor's
                // ContextMenu, so without it right-clicking this item would open the parent node's
                // menu.
                ContextMenu = new ContextMenu { IsEnabled = false, Visibility = Visibility.Hidden };
            }

            if (IsDragSource)
            {
                // Starts a move drag whenever the mouse moves over the item with the left button
                // held. The data format is the item's runtime type, which is how targets find it
                // with GetData(typeof(StoryTItem)) and similar. DoDragDrop blocks until the drag
                // ends.
                MouseMove += (s, e) =>
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        DragDrop.DoDragDrop(this, new DataObject(GetType(), this), DragDropEffects.Move);
                    }
                };
            }

            if (IsDragTarget())
            {
                AllowDrop = true;
                DragOver += (s, e) =>
                {
                    // DragOver bubbles through the enclosing TreeViewItems. Marking it handled
                    // stops an ancestor that is also a drop target from overwriting the effect
                    // chosen here.
                    e.Handled = true;
                    // Evaluated on every DragOver, so the cursor shows Move only while CanDrop
                    // accepts the dragged data.
                    e.Effects = CanDrop(e.Data) ? DragDropEffects.Move : DragDropEffects.None;
                };
                Drop += (s, e) =>
                {
                    // Handled for the same reason, so that only the innermost target under the
                    // cursor runs its DropAction.
                    e.Handled = true;
                    DropAction(e.Data);
                };
            }
        }

        /// <summary>
        /// Builds a new Image on each call, because one WPF element can have only one visual
        /// parent.
        /// </summary>
        public Image GetIcon()
        {
            if (iconString != null)
            {
                return new Image
                {
                    Source = new BitmapImage(new Uri(iconString))
                };
            }
            return null;
        }

        string iconString;

        public string Id { get; private set; }

        public string DisplayName { get; private set; }

        public BaseTItem TreeParent { get; private set; }

        /// <summary>
        /// Expands every ancestor first so the selected item is visible. On the root, TreeParent is
        /// null and only IsSelected is set.
        /// </summary>
        public void Select()
        {
            if (TreeParent != null)
            {
                TreeParent.Expand();
            }
            IsSelected = true;
        }

        /// <summary>
        /// Recurses to the root before setting IsExpanded. Calling it on an item three levels deep
        /// expands its parent, grandparent and great-grandparent as well as the item itself.
        /// </summary>
        public void Expand()
        {
            if (TreeParent != null)
            {
                TreeParent.Expand();
            }
            IsExpanded = true;
        }

        private void SetHeader(StateEnum state)
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(GetIcon());
            panel.Children.Add(new TextBlock { Text = DisplayName, Margin = new Thickness(5, 0, 5, 1) });
            if (state == StateEnum.Done)
            {
                var path = "pack://application:,,,/Images/Tree/done.png";
                var img = new Image 
                { 
                    Source = new BitmapImage(new Uri(path)),
                    Margin = new Thickness(0, 0, 0, -1)
                };
                panel.Children.Add(img);
            }
            else if (state == StateEnum.InProgress)
            {
                var path = "pack://application:,,,/Images/Tree/inProgress.png";
                var img = new Image
                {
                    Source = new BitmapImage(new Uri(path)),
                    Margin = new Thickness(0, 0, 0, -1)
                };
                panel.Children.Add(img);
            }
            Header = panel;
        }

        #region Drag & Drop

        /// <summary>
        /// Defaults to false. Overriding it to true makes Init attach the MouseMove drag starter.
        /// </summary>
        protected virtual bool IsDragSource
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Both hooks must be non-null; an item that supplies only one of them is not a drop
        /// target.
        /// </summary>
        private bool IsDragTarget()
        {
            return DropAction != null && CanDrop != null;
        }

        /// <summary>
        /// Called with the dropped data when WPF raises Drop on this item. Null means the item
        /// accepts no drops.
        /// </summary>
        protected virtual Action<IDataObject> DropAction
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Asked on each DragOver whether the dragged data may land here.
        /// </summary>
        protected virtual Predicate<IDataObject> CanDrop
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region Context Menu

        /// <summary>
        /// Entries come in five groups in a fixed order: Open/Close, Add, Move, Refresh, Delete. A
        /// separator goes before a group only when that group has entries and an earlier group had
        /// any, so the menu never starts, ends or doubles with a separator. For a task item the
        /// menu is: Add Task Above, separator, Move Up, Move Down, separator, Delete.
        /// </summary>
        private void SetContextMenu(string typeName, string childTypeName)
        {
            var cm = new ContextMenu();

            // Turns true once any earlier group has produced an entry, and never resets.
            var separator = false;
            if (OpenAction != null)
            {
                AddItem(cm, "Open", "open", null, OpenAction, true);
            }
            if (CloseAction != null)
            {
                AddItem(cm, "Close", "close", null, CloseAction, true);
            }
            separator |= (OpenAction != null || CloseAction != null);

            if (separator)
            {
                if (AddChildAction != null || AddDefaultChildAction != null || AddAboveAction != null)
                {
                    cm.Items.Add(new Separator());
                }
            }
            if (AddChildAction != null)
            {
                // Shortcut strings are only display text; InputGestureText binds no key.
                AddItem(cm, "Add " + childTypeName, "add", "Alt + A", AddChildAction, true);
            }
            if (AddDefaultChildAction != null)
            {
                // This is the only entry that can be shown disabled. Its state is
                // IsAddDefaultChildEnabled as read at this moment.
                AddItem(cm, "Add Default " + childTypeName, "add", null, AddDefaultChildAction, IsAddDefaultChildEnabled);
            }
            if (AddAboveAction != null)
            {
                AddItem(cm, "Add " + typeName + " Above", "addAbove", null, AddAboveAction, true);
            }
            separator |= (AddChildAction != null || AddDefaultChildAction != null || AddAboveAction != null);

            if (separator)
            {
                if (MoveUpAction != null || MoveDownAction != null)
                {
                    cm.Items.Add(new Separator());
                }
            }
            if (MoveUpAction != null)
            {
                AddItem(cm, "Move Up", "up", "Alt + U", MoveUpAction, true);
            }
            if (MoveDownAction != null)
            {
                AddItem(cm, "Move Down", "down", "Alt + D", MoveDownAction, true);
            }
            separator |= (MoveUpAction != null || MoveDownAction != null);

            if (separator && RefreshAction != null)
            {
                cm.Items.Add(new Separator());
            }
            if (RefreshAction != null)
            {
                AddItem(cm, "Refresh", "refresh", "F5", RefreshAction, true);
            }
            separator |= (RefreshAction != null);

            if (separator && DeleteAction != null)
            {
                cm.Items.Add(new Separator());
            }
            if (DeleteAction != null)
            {
                AddItem(cm, "Delete", "delete", null, DeleteAction, true);
            }

            ContextMenu = cm;
        }

        /// <summary>
        /// Any one non-null hook in this list is enough to build a real menu instead of the hidden
        /// one.
        /// </summary>
        private bool HasContextMenu()
        {
            return AddAboveAction != null
                || AddChildAction != null
                || DeleteAction != null
                || MoveUpAction != null
                || MoveDownAction != null
                || RefreshAction != null
                || OpenAction != null
                || CloseAction != null;

        }

        /// <summary>
        /// Menu icons come from Images/Menu in the application resources. The click handler calls
        /// the Action captured here, not the property, so an existing menu keeps the actions it was
        /// built with.
        /// </summary>
        private void AddItem(ContextMenu menu, string header, string imageName, string cmdShortcut, Action handler, bool enabled)
        {
            var mi = new MenuItem { Header = header, IsEnabled = enabled };
            if (imageName != null)
            {
                var path = "pack://application:,,,/Images/Menu/" + imageName + ".png";
                var img = new Image { Source = new BitmapImage(new Uri(path)) };
                mi.Icon = img;
            }
            if (cmdShortcut != null)
            {
                mi.InputGestureText = cmdShortcut;
            }
            mi.Click += (s, e) => handler();
            menu.Items.Add(mi);
        }

        /// <summary>
        /// Every action hook below defaults to null, meaning absent.
        /// </summary>
        protected virtual Action AddAboveAction
        {
            get
            {
                return null;
            }
        }

        protected virtual Action AddChildAction
        {
            get
            {
                return null;
            }
        }

        protected virtual Action AddDefaultChildAction
        {
            get
            {
                return null;
            }
        }

        protected virtual Action DeleteAction
        {
            get
            {
                return null;
            }
        }

        protected virtual Action MoveUpAction
        {
            get
            {
                return null;
            }
        }

        protected virtual Action MoveDownAction
        {
            get
            {
                return null;
            }
        }

        protected virtual Action RefreshAction
        {
            get
            {
                return null;
            }
        }

        protected virtual Action OpenAction
        {
            get
            {
                return null;
            }
        }

        protected virtual Action CloseAction
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Defaults to false, so an "Add Default" entry stays disabled unless a subclass enables
        /// it.
        /// </summary>
        protected virtual bool IsAddDefaultChildEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// These public wrappers re-read the hook on every call, so unlike the menu they follow the
        /// item's current state. A null hook makes the call a no-op.
        /// </summary>
        public void AddAbove()
        {
            if (AddAboveAction != null)
            {
                AddAboveAction();
            }
        }

        public void AddChild()
        {
            if (AddChildAction != null)
            {
                AddChildAction();
            }
        }

        public void AddDefaultChild()
        {
            if (AddDefaultChildAction != null)
            {
                AddDefaultChildAction();
            }
        }

        public void Delete()
        {
            if (DeleteAction != null)
            {
                DeleteAction();
            }
        }

        public void MoveUp()
        {
            if (MoveUpAction != null)
            {
                MoveUpAction();
            }
        }

        public void MoveDown()
        {
            if (MoveDownAction != null)
            {
                MoveDownAction();
            }
        }

        public void Refresh()
        {
            if (RefreshAction != null)
            {
                RefreshAction();
            }
        }

        public void Open()
        {
            if (OpenAction != null)
            {
                OpenAction();
            }
        }

        public void Close()
        {
            if (CloseAction != null)
            {
                CloseAction();
            }
        }

        #endregion
    }
}
