/*
 * Edits a story bound from a tree item and lets a click on a task entry select that task through
 * the story. Saving, cancelling and text changes all refresh OK and Cancel through SetCmdState.
 * SetCmdState needs the story to be set, so each handler returns early without one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
  /// <summary>
  /// Interaction logic for UcStory.xaml
  /// </summary>
  public partial class UcStory : UserControl
  {
    private Story story = null;

    public UcStory()
    {
      InitializeComponent();
    }

    // -- functions
    public void SetData( StoryTItem item )
    {
      story = item == null ? null : item.Story;
      if( story != null)
      {
        DataContext = story;
      }
    }

    // -- command handlers
    public void OnSave( object sender, RoutedEventArgs e )
    {
      if( story == null || btnOk.IsEnabled == false ) { return; }

      // The model ends the edit, and the buttons are then recomputed from its Changed flag and the
      // field errors.
      story.EndEdit( );
      SetCmdState( );
    }
 
    private void OnCancel( object sender, RoutedEventArgs e )
    {
      if( story == null ) { return; }

      story.CancelEdit( );
      SetCmdState( );
    }
 
    private void TextChanged( object sender, TextChangedEventArgs e )
    {
      if( story == null ) { return; }
      SetCmdState( );
    }

		private void TaskClicked( object sender, MouseButtonEventArgs e )
		{
			if( story == null ) { return; }
			// The task id comes from the clicked TextBlock's Tag. A different sender or a
			// non-string Tag yields null, and then nothing is selected.
			string id = (sender as TextBlock)?.Tag as string;
			if( id != null )
      {      
				story.SelectTask( id );
			}
		}
 
    private void SetCmdState( )
    {
      bool error = false;
      
      error = error || (bool)txtName.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtDescription.GetValue(Validation.HasErrorProperty);
      // Points and priority are checked along with the text fields; any one error disables OK and
      // Cancel.
      error = error || (bool)txtPoints.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtPriority.GetValue(Validation.HasErrorProperty);
      
      bool enable = story.Changed && !error;
      btnOk.IsEnabled = enable;
      btnCancel.IsEnabled = enable;
    }
  }
}
