/*
 * Edit view for an epic bound as DataContext. Text changes re-evaluate the OK and Cancel buttons,
 * OK commits with EndEdit, and Cancel reverts with CancelEdit. Clicking a story entry selects it
 * by the id in its Tag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
	public partial class UcEpic : UserControl
	{
		private Epic epic = null;

		public UcEpic()
		{
			InitializeComponent();
		}

		public void SetData(EpicTItem item)
		{
			epic = (item == null) ? null : item.Epic;
			if (epic != null)
			{
				DataContext = epic;
			}
		}

		public void OnSave(object sender, RoutedEventArgs e)
		{
			if (epic == null) return;
			// Because OnSave is public, it re-checks the button so nothing is committed while OK
			// is disabled.
			if (!btnOk.IsEnabled) return;
			
			epic.EndEdit();
			SetCmdState();
		}

		private void OnCancel(object sender, RoutedEventArgs e)
		{
			if (epic == null) return;
			
			epic.CancelEdit();
			SetCmdState();
		}

		#region event handling
		private void TextChanged(object sender, TextChangedEventArgs e)
		{
			if (epic == null) return;

			SetCmdState();
		}

		private void StoryClicked(object sender, MouseButtonEventArgs e)
		{
			if (epic == null) return;
			
			TextBlock tb = sender as TextBlock;
			string storyId = (tb == null) ? null : tb.Tag as string;
			if (storyId != null)
			{
				epic.SelectStory(storyId);
			}
		}
		#endregion
		
		/// <summary>
		/// Both buttons are enabled only when the epic reports changes and neither text box has a
		/// validation error; epic must be non-null, which every caller checks.
		/// </summary>
		private void SetCmdState()
		{
			bool errors = false;
			errors = errors || (bool)txtName.GetValue(Validation.HasErrorProperty);
			errors = errors || (bool)txtDescription.GetValue(Validation.HasErrorProperty);
			
			bool changed = epic.Changed && !errors;
			btnOk.IsEnabled = changed;
			btnCancel.IsEnabled = changed;
		}
	}
}
