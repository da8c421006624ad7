/*
 * About view; SetData accepts the root tree item and changes nothing.
 */
using System.Windows;
using System.Windows.Controls;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
	public partial class UcAbout : UserControl
	{
		public UcAbout()
		{
			InitializeComponent();
		}
		
		public void SetData(RootTItem item)
		{
		}
	}
}
