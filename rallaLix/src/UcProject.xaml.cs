/*
 * Shows one project for editing and keeps its OK and Cancel buttons in step with the data. SetData
 * binds the project held by a tree item. Text edits, saves and cancels all end in SetCmdState,
 * which enables both buttons only while the project reports changes and no checked field has a
 * validation error. Clicking a sprint entry passes that entry's Tag id to the project.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
  /// <summary>
  /// Interaction logic for UcProject.xaml
  /// </summary>
  public partial class UcProject : UserControl
  {
    private Project project = null;

    public UcProject()
    {
      InitializeComponent();
    }

    // -- functions
    public void SetData( ProjectTItem item )
    {
      // A null item or project sets the field to null but leaves DataContext on the previously
      // bound object, so the old bindings stay while every handler returns early.
      project = item == null ? null : item.Project;
      if( project != null)
      {
        DataContext = project;
      }
    }

    // -- command handlers
    public void OnSave( object sender, RoutedEventArgs e )
    {
      // OnSave is public, so it can be called without the button; the IsEnabled check makes such a
      // call do nothing unless SetCmdState last enabled OK.
      if( project == null || btnOk.IsEnabled == false ) { return; }

      project.EndEdit( );
      SetCmdState( );
    }
 
    private void OnCancel( object sender, RoutedEventArgs e )
    {
      if( project == null ) { return; }

      project.CancelEdit( );
      SetCmdState( );
    }
 
    private void SprintClicked( object sender, MouseButtonEventArgs e )
    {
      if( project == null ) { return; }
      string id = (sender as TextBlock)?.Tag as string;
      if( id != null )
      {
        project.SelectSprint( id );
      }
    }
 
    private void TextChanged( object sender, TextChangedEventArgs e )
    {
      if( project == null ) { return; }
      SetCmdState( );
    }
 
    private void SetCmdState( )
    {
      bool error = false;
      
      // Each check stops at the first error found; a field that fails validation keeps OK and
      // Cancel disabled even if the project reports changes.
      error = error || (bool)txtName.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtDescription.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtStart.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtEnd.GetValue(Validation.HasErrorProperty);
      
      bool enable = project.Changed && !error;
      btnOk.IsEnabled = enable;
      btnCancel.IsEnabled = enable;
    }
  }
}
