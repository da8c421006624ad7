/*
 * Edits one theme that is bound as the DataContext. SetData picks the theme, and each text change
 * recomputes whether OK and Cancel may be used. OnSave commits through EndEdit and OnCancel
 * reverts through CancelEdit. Clicking an epic's text block passes its Tag to SelectEpic as the
 * epic id.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
	public partial class UcTheme : UserControl
	{
		private Theme theme = null;

		public UcTheme()
		{
			InitializeComponent();
		}

		public void SetData(ThemeTItem item)
		{
			theme = (item == null) ? null : item.Theme;
			// A null item keeps the previous DataContext. The panel still shows the last theme,
			// but its handlers all return early.
			if (theme != null)
			{
				DataContext = theme;
			}
		}

		public void OnSave(object sender, RoutedEventArgs e)
		{
			if (theme == null) return;
			// Returns while OK is disabled, so a save with errors or without changes does nothing,
			// even when it is not reached through the button.
			if (!btnOk.IsEnabled) return;

			theme.EndEdit();
			SetCmdState();
		}

		private void OnCancel(object sender, RoutedEventArgs e)
		{
			if (theme == null) return;

			theme.CancelEdit();
			SetCmdState();
		}

		#region event handling
		private void TextChanged(object sender, TextChangedEventArgs e)
		{
			if (theme == null) return;

			SetCmdState();
		}

		private void EpicClicked(object sender, MouseButtonEventArgs e)
		{
			if (theme == null) return;

			TextBlock tb = sender as TextBlock;
			// Tag must hold the epic id as a string; a text block with any other tag is ignored.
			string epicId = (tb == null) ? null : tb.Tag as string;
			if (epicId != null)
			{
				theme.SelectEpic(epicId);
			}
		}
		#endregion

		/// <summary>
		/// OK and Cancel are enabled only when the theme has changes and neither text box holds a
		/// binding error.
		/// </summary>
		private void SetCmdState()
		{
			bool errors = false;
			errors = errors || (bool)txtName.GetValue(Validation.HasErrorProperty);
			errors = errors || (bool)txtDescription.GetValue(Validation.HasErrorProperty);

			bool changed = theme.Changed && !errors;
			btnOk.IsEnabled = changed;
			btnCancel.IsEnabled = changed;
		}
	}
}
