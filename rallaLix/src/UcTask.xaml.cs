/*
 * Edits one task bound from a tree item. Text edits and a change of state selection both refresh
 * OK and Cancel through SetCmdState, which enables them only while the task reports changes and no
 * checked field is in error. Saving and cancelling end the edit on the task and refresh the
 * buttons again.
 */
using System.Windows;
using System.Windows.Controls;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
  /// <summary>
  /// Interaction logic for UcTask.xaml
  /// </summary>
  public partial class UcTask : UserControl
  {
    private Task task = null;

    public UcTask()
    {
      InitializeComponent();
    }

    // -- functions
    public void SetData( TaskTItem item )
    {
      task = item == null ? null : item.Task;
      if( task != null)
      {
        DataContext = task;
      }
    }

    // -- command handlers
    public void OnSave( object sender, RoutedEventArgs e )
    {
      // OnSave is public like the other editors' OnSave, and a call while OK is disabled does
      // nothing.
      if( task == null || btnOk.IsEnabled == false ) { return; }

      task.EndEdit( );
      SetCmdState( );
    }
 
    private void OnCancel( object sender, RoutedEventArgs e )
    {
      if( task == null ) { return; }

      task.CancelEdit( );
      SetCmdState( );
    }
 
    private void TextChanged( object sender, TextChangedEventArgs e )
    {
      if( task == null ) { return; }
      SetCmdState( );
    }
 
    /// <summary>
    /// The state comes from a selection control, so it has its own handler, and its value is not
    /// among the validated fields.
    /// </summary>
    private void StateChanged( object sender, SelectionChangedEventArgs e )
    {
      if( task == null ) { return; }
      SetCmdState( );
    }
 
    private void SetCmdState( )
    {
      bool error = false;
      
      // Five fields are checked; an error in any of them keeps OK and Cancel disabled even while
      // the task reports changes.
      error = error || (bool)txtName.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtDescription.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtOwner.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtHours.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtCompleted.GetValue(Validation.HasErrorProperty);
      
      bool enable = task.Changed && !error;
      btnOk.IsEnabled = enable;
      btnCancel.IsEnabled = enable;
    }
  }
}
