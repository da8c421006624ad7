/*
 * Planning view bound to the Planning from the selected tree item. Story clicks select by id and
 * the refresh button reloads. The content check box and the priority and points boxes each pass
 * their story id from Tag to the matching save method.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
	public partial class UcPlanning : UserControl
	{
		private Planning planning = null;

		public UcPlanning()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// A null item clears the field so the handlers stop, yet DataContext keeps the previous
		/// planning.
		/// </summary>
		public void SetData(PlanningTItem item)
		{
			planning = (item == null) ? null : item.Planning;
			if (planning != null)
			{
				DataContext = planning;
			}
		}
		
		#region event handling
		void StoryClicked(object sender, MouseButtonEventArgs e)
		{
			if (planning == null) return;

			TextBlock tb = sender as TextBlock;
			string storyId = (tb == null) ? null : tb.Tag as string;
			if (storyId != null)
			{
				planning.SelectStory(storyId);
			}
		}

		void RefreshClicked(object sender, RoutedEventArgs e)
		{
			if (planning == null) return;

			planning.Refresh();
		}

		/// <summary>
		/// Handles Click, which comes after the binding has written IsContent, so any toggle saves
		/// sprint membership.
		/// </summary>
		void ContentChanged(object sender, RoutedEventArgs e)
		{
			if (planning == null) return;

			CheckBox cb = sender as CheckBox;
			string storyId = (cb == null) ? null : cb.Tag as string;
			planning.SaveContent(storyId);
		}
		
		/// <summary>
		/// Unlike StoryClicked, the save handlers forward a null id without checking it.
		/// </summary>
		void PrioChanged(object sender, RoutedEventArgs e)
		{
			if (planning == null) return;

			TextBox tb = sender as TextBox;
			string storyId = (tb == null) ? null : tb.Tag as string;
			planning.SavePrio(storyId);
		}
		
		void PointsChanged(object sender, RoutedEventArgs e)
		{
			if (planning == null) return;

			TextBox tb = sender as TextBox;
			string storyId = (tb == null) ? null : tb.Tag as string;
			planning.SavePoints(storyId);
		}
		#endregion
	}
}
