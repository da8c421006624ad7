/*
 * Hosts the model tree and a set of detail panels, one per tree item type, and sends the tree
 * commands to the selected item. Selecting a node hands it to every panel, cast to that panel's
 * own item type. Only the panel whose type matches is shown, and the selection is then reported to
 * TreeMgr. TreeMgr in turn rebuilds the tree and gives the new root back through SetTreeRoot,
 * reading the current selection through SelectedItem. It reaches the window through the static
 * Instance.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed window; TreeMgr
        /// depends on it for every tree rebuild and selection lookup.
        /// </summary>
        public static MainWindow Instance;

        public MainWindow()
        {
            // Assigned before InitializeComponent and RepoMgr's Init, so any code reached from
            // those calls can already use Instance.
            Instance = this;
            InitializeComponent();
            InitUserControls();
            RepoMgr.Instance.Init();
        }

        /// <summary>
        /// Replaces the whole tree with a single new root; TreeMgr's BuildTree calls this after
        /// expansion states have been reapplied to the new nodes.
        /// </summary>
        public void SetTreeRoot(TreeViewItem root)
        {
            modelTree.Items.Clear();
            modelTree.Items.Add(root);
        }

        /// <summary>
        /// Null when nothing is selected or the selection is not a BaseTItem; the move and add
        /// commands guard against that through CheckFocus.
        /// </summary>
        public BaseTItem SelectedItem { get { return modelTree.SelectedItem as BaseTItem; } }

        #region Commands
        /// <summary>
        /// Each can-execute handler enables its command unconditionally; whether the command may
        /// act is decided only when it runs.
        /// </summary>
        private void CanRefreshExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CanMoveUpExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CanMoveDownExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CanAddChildExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CanSaveExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void RefreshCmd(object sender, ExecutedRoutedEventArgs e)
        {
            // Rebuilds with enforce set to true, which TreeMgr passes on to each model's GetRepo
            // call.
            TreeMgr.Instance.ReloadTree();
        }

        private void MoveUpCmd(object sender, ExecutedRoutedEventArgs e)
        {
            // Acts only when an item is selected and keyboard focus is on that item, the window or
            // the tree itself, so the shortcut does nothing while focus is inside a detail panel.
            if (CheckFocus(SelectedItem)) SelectedItem.MoveUp();
        }

        private void MoveDownCmd(object sender, ExecutedRoutedEventArgs e)
        {
            if (CheckFocus(SelectedItem)) SelectedItem.MoveDown();
        }
        
        private void AddChildCmd(object sender, ExecutedRoutedEventArgs e)
        {
            if (CheckFocus(SelectedItem)) SelectedItem.AddChild();
        }
        #endregion

        /// <summary>
        /// Saves each editable panel that is currently visible, which ModelItemChanged limits to
        /// panels matching the selected item's type. The about, backlog, story list, burndown,
        /// board and planning panels have no save call here. OnSave is called directly, so null
        /// stands in for both sender and arguments.
        /// </summary>
        private void SaveCmd(object sender, ExecutedRoutedEventArgs e)
        {
            Visibility visible = Visibility.Visible;
            if (ucRepository.Visibility == visible) ucRepository.OnSave(null, null);
            if (ucProject.Visibility == visible) ucProject.OnSave(null, null);
            if (ucTheme.Visibility == visible) ucTheme.OnSave(null, null);
            if (ucEpic.Visibility == visible) ucEpic.OnSave(null, null);
            if (ucStory.Visibility == visible) ucStory.OnSave(null, null);
            if (ucTask.Visibility == visible) ucTask.OnSave(null, null);
            if (ucSprint.Visibility == visible) ucSprint.OnSave(null, null);
        }

        /// <summary>
        /// Returns false when there is no selection or no focused UIElement. The type checks
        /// compare exact types, so a subclass of TreeView or MainWindow holding focus does not
        /// count.
        /// </summary>
        private bool CheckFocus(BaseTItem item)
        {
            if (item == null) return false;
            UIElement element = Keyboard.FocusedElement as UIElement;
            if (element == null) return false;
            return element == item || element.GetType() == typeof(MainWindow) || element.GetType() == typeof(TreeView);
        }
        
        /// <summary>
        /// Every panel starts hidden; a panel appears only after an item of its type is selected in
        /// ModelItemChanged.
        /// </summary>
        private void InitUserControls()
        {
            Visibility collapsed = Visibility.Collapsed;
            ucAbout.Visibility = collapsed;
            ucRepository.Visibility = collapsed;
            ucProject.Visibility = collapsed;
            ucBacklog.Visibility = collapsed;
            ucTheme.Visibility = collapsed;
            ucEpic.Visibility = collapsed;
            ucStory.Visibility = collapsed;
            ucTask.Visibility = collapsed;
            ucStoryList.Visibility = collapsed;
            ucSprint.Visibility = collapsed;
            ucBurndown.Visibility = collapsed;
            ucBoard.Visibility = collapsed;
            ucPlanning.Visibility = collapsed;
        }

        private void ModelItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeView treeView = sender as TreeView;
            // A null item is passed on as well, so every panel receives null and all are hidden.
            BaseTItem item = (treeView == null) ? null : treeView.SelectedItem as BaseTItem;

            // The header receives every item, while each other panel gets null through its as-cast
            // unless the item is of that panel's type.
            ucHeader.SetData(item);
            ucAbout.SetData(item as RootTItem);
            ucRepository.SetData(item as RepoTItem);
            ucProject.SetData(item as ProjectTItem);
            ucBacklog.SetData(item as BacklogTItem);
            ucTheme.SetData(item as ThemeTItem);
            ucEpic.SetData(item as EpicTItem);
            ucStory.SetData(item as StoryTItem);
            ucTask.SetData(item as TaskTItem);
            ucStoryList.SetData(item as StoryListTItem);
            ucSprint.SetData(item as SprintTItem);
            ucBurndown.SetData(item as BurndownTItem);
            ucBoard.SetData(item as BoardTItem);
            ucPlanning.SetData(item as PlanningTItem);

            Visibility collapsed = Visibility.Collapsed;
            Visibility visible = Visibility.Visible;
            ucAbout.Visibility = (item is RootTItem) ? visible : collapsed;
            ucRepository.Visibility = (item is RepoTItem) ? visible : collapsed;
            ucProject.Visibility = (item is ProjectTItem) ? visible : collapsed;
            ucBacklog.Visibility = (item is BacklogTItem) ? visible : collapsed;
            ucTheme.Visibility = (item is ThemeTItem) ? visible : collapsed;
            ucEpic.Visibility = (item is EpicTItem) ? visible : collapsed;
            ucStory.Visibility = (item is StoryTItem) ? visible : collapsed;
            ucTask.Visibility = (item is TaskTItem) ? visible : collapsed;
            ucStoryList.Visibility = (item is StoryListTItem) ? visible : collapsed;
            ucSprint.Visibility = (item is SprintTItem) ? visible : collapsed;
            ucBurndown.Visibility = (item is BurndownTItem) ? visible : collapsed;
            ucBoard.Visibility = (item is BoardTItem) ? visible : collapsed;
            ucPlanning.Visibility = (item is PlanningTItem) ? visible : collapsed;

            // Reported after the panels are updated; TreeMgr records the id for navigation and may
            // rebuild the tree if a refresh was scheduled.
            TreeMgr.Instance.SelectionChanged(item);
        }
    }
}
