/*
 * Backlog view that binds the selected tree item's Backlog as DataContext and, when a theme text
 * is clicked, selects the theme whose id is in its Tag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
	public partial class UcBacklog : UserControl
	{
		private Backlog backlog = null;

		public UcBacklog()
		{
			InitializeComponent();
		}

		public void SetData(BacklogTItem item)
		{
			// With no backlog the click handler stops, but DataContext keeps the earlier one.
			backlog = (item == null) ? null : item.Backlog;
			if (backlog != null)
			{
				DataContext = backlog;
			}
		}

		#region event handling
		void ThemeClicked(object sender, MouseButtonEventArgs e)
		{
			if (backlog == null) return;
			
			TextBlock tb = sender as TextBlock;
			string themeId = (tb == null) ? null : tb.Tag as string;
			if (themeId != null)
			{
				backlog.SelectTheme(themeId);
			}
		}
		#endregion
	}
}
