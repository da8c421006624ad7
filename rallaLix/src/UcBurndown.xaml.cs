using System.Windows;
using System.Windows.Controls;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
	public partial class UcBurndown : UserControl
	{
		private Burndown burndown = null;

		public UcBurndown()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// The chart is drawn once here; later redraws come only from offset edits.
		/// </summary>
		public void SetData(BurndownTItem item)
		{
			burndown = (item == null) ? null : item.Burndown;
			if (burndown != null)
			{
				DataContext = burndown;
				chart.DrawChart(burndown.Data, burndown.Offset);
			}
		}
		
		#region event handling
		void TextChanged(object sender, TextChangedEventArgs e)
		{
			// Redraw only when the offset binding accepted the text and a burndown is shown; an
			// exception in the setter marks the box as in error and the stale chart stays.
			bool error = (bool)txtOffset.GetValue(Validation.HasErrorProperty);
			if (!error && burndown != null)
			{
				chart.DrawChart(burndown.Data, burndown.Offset);
			}
		}
		#endregion
	}
}
