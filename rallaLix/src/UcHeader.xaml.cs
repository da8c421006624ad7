/*
 * Header showing a breadcrumb for the selected tree item, plus help and back/next buttons. SetData
 * tests the item against each tree item type. On a match, Init records that help topic and
 * rebuilds the header panel from the item and its ancestors. Each breadcrumb label asks TreeMgr to
 * refresh the tree to the node whose id it carries. Help opens the recorded topic, and the arrows
 * call TreeMgr's navigation.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
	public partial class UcHeader : UserControl
	{
		private HelpWindow.HelpFile helpFile;
		
		public UcHeader()
		{
			InitializeComponent();
		}

		/// <summary>
		/// An item matching none of the listed types leaves the breadcrumb and help topic as they
		/// were.
		/// </summary>
		public void SetData(TreeViewItem item)
		{
			TaskTItem taskTItem = item as TaskTItem;
			if (taskTItem != null) Init(taskTItem, HelpWindow.HelpFile.Task);

			StoryTItem storyTItem = item as StoryTItem;
			if (storyTItem != null) Init(storyTItem, HelpWindow.HelpFile.Story);
			
			EpicTItem epicTItem = item as EpicTItem;
			if (epicTItem != null) Init(epicTItem, HelpWindow.HelpFile.Epic);
			
			ThemeTItem themeTItem = item as ThemeTItem;
			if (themeTItem != null) Init(themeTItem, HelpWindow.HelpFile.Theme);
			
			BacklogTItem backlogTItem = item as BacklogTItem;
			if (backlogTItem != null) Init(backlogTItem, HelpWindow.HelpFile.Backlog);
			
			ProjectTItem projectTItem = item as ProjectTItem;
			if (projectTItem != null) Init(projectTItem, HelpWindow.HelpFile.Project);
			
			StoryListTItem storyListTItem = item as StoryListTItem;
			if (storyListTItem != null) Init(storyListTItem, HelpWindow.HelpFile.StoryList);

			SprintTItem sprintTItem = item as SprintTItem;
			if (sprintTItem != null) Init(sprintTItem, HelpWindow.HelpFile.Sprint);

			BoardTItem boardTItem = item as BoardTItem;
			if (boardTItem != null) Init(boardTItem, HelpWindow.HelpFile.Board);

			BurndownTItem burndownTItem = item as BurndownTItem;
			if (burndownTItem != null) Init(burndownTItem, HelpWindow.HelpFile.Burndown);

			PlanningTItem planningTItem = item as PlanningTItem;
			if (planningTItem != null) Init(planningTItem, HelpWindow.HelpFile.Planning);

			RepoTItem repoTItem = item as RepoTItem;
			if (repoTItem != null) Init(repoTItem, HelpWindow.HelpFile.Repository);
			
			RootTItem rootTItem = item as RootTItem;
			if (rootTItem != null) Init(rootTItem, HelpWindow.HelpFile.Global);
		}
		
		#region private
		/// <summary>
		/// Walks up TreeParent, prepending each item's icon and then its label, so each entry reads
		/// label then icon and the outermost ancestor comes first. For a task under a story under a
		/// repository, the panel holds story label, story icon, task label, task icon. The walk
		/// stops before any RootTItem or RepoTItem parent, though the starting item itself is
		/// always shown.
		/// </summary>
		private void Init(BaseTItem item, HelpWindow.HelpFile theHelpFile)
		{
			helpFile = theHelpFile;
			
			var path = new LinkedList<UIElement>();
			BaseTItem currItem = item;
			while (currItem != null)
			{
				var img = currItem.GetIcon();
				
				path.AddFirst(img);
				var tb = new TextBlock() { 
					Text = currItem.DisplayName
					, Margin = new Thickness(10, 0, 1, 0)
					, FontFamily = new FontFamily("Segoe UI Semibold"), FontSize = 16};
				tb.Style = FindResource("psNavigable") as Style;
				// The Id stored here is what ItemClicked passes to TreeMgr.
				tb.Tag = currItem.Id;
				tb.MouseLeftButtonDown += ItemClicked;
				path.AddFirst(tb);
				
				currItem = currItem.TreeParent;
				if (currItem is RootTItem || currItem is RepoTItem)
					break;
			}
			
			spHeader.Children.Clear();
			foreach (UIElement uie in path)
			{
				spHeader.Children.Add(uie);
			}
		}

		private void ItemClicked(object sender, MouseButtonEventArgs e)
		{
			TextBlock tb = sender as TextBlock;
			string nodeId = (tb == null) ? null : tb.Tag as string;
			if (nodeId != null)
			{
				TreeMgr.Instance.RefreshTree(nodeId);
			}
		}

		private void ShowHelp(object sender, RoutedEventArgs e)
		{
			HelpWindow.ShowWindow(helpFile);
		}

		private void NavigateBack(object sender, RoutedEventArgs e)
		{
			TreeMgr.Instance.NavigateBack();
		}

		private void NavigateNext(object sender, RoutedEventArgs e)
		{
			TreeMgr.Instance.NavigateNext();
		}
		#endregion
	}
}
