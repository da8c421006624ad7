/*
 * Edits one sprint taken from a tree item and enables OK and Cancel only while the sprint reports
 * changes and none of its four checked text fields has a validation error. Every handler returns
 * early until SetData has stored a sprint.
 */
using System.Windows;
using System.Windows.Controls;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
  /// <summary>
  /// Interaction logic for UcSprint.xaml
  /// </summary>
  public partial class UcSprint : UserControl
  {
    private Sprint sprint = null;

    public UcSprint()
    {
      InitializeComponent();
    }

    // -- functions
    public void SetData( SprintTItem item )
    {
      sprint = item == null ? null : item.Sprint;
      // With no sprint, DataContext keeps the previously bound object.
      if( sprint != null)
      {
        DataContext = sprint;
      }
    }

    // -- command handlers
    public void OnSave( object sender, RoutedEventArgs e )
    {
      // OnSave is public, so the IsEnabled check makes a call do nothing unless SetCmdState last
      // enabled OK.
      if( sprint == null || btnOk.IsEnabled == false ) { return; }

      sprint.EndEdit( );
      SetCmdState( );
    }
 
    private void OnCancel( object sender, RoutedEventArgs e )
    {
      if( sprint == null ) { return; }

      // SetCmdState runs after CancelEdit so the buttons follow the restored Changed state.
      sprint.CancelEdit( );
      SetCmdState( );
    }
 
    private void TextChanged( object sender, TextChangedEventArgs e )
    {
      if( sprint == null ) { return; }
      SetCmdState( );
    }
 
    private void SetCmdState( )
    {
      bool error = false;
      
      // Working days and available hours are validated by their bindings; any error here blocks
      // both Save and Cancel.
      error = error || (bool)txtName.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtDescription.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtWorkingDays.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtAvailableHours.GetValue(Validation.HasErrorProperty);
      
      bool enable = sprint.Changed && !error;
      btnOk.IsEnabled = enable;
      btnCancel.IsEnabled = enable;
    }
  }
}
