/*
 * Edits a repository and marks its path and filename labels when a save fails. SetData binds the
 * repository, locks or unlocks the storage inputs and resets the labels before capturing their
 * normal colour. OnSave, OnCancel and the text handlers then recompute the buttons through
 * SetCmdState.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
  /// <summary>
  ///   Interaction logic for UcRepository.xaml
  /// </summary>
  public partial class UcRepository : UserControl
  {
    private Repository repo = null;
    /// <summary>
    /// Holds the label colour that ResetAlert restores; it is null until the first SetData
    /// completes, which is why ResetAlert checks it.
    /// </summary>
    private Brush defaultForeground;

    public UcRepository()
    {
      InitializeComponent();
    }

    // -- functions
    public void SetData( RepoTItem item )
    {
      repo = item == null ? null : item.Repo;
      if( repo == null ) { return; }

      DataContext = repo;
      SetStorageTextInputs( );
      // A failed save's alert on the previous repository is cleared first, so the colour
      // captured here is never the red one and ResetAlert can restore it.
      ResetAlert( );
      defaultForeground = lblPath.Foreground;
    }

    // -- command handlers
    public void OnSave( object sender, RoutedEventArgs e )
    {
      if( repo == null || btnOk.IsEnabled == false ) { return; }

      // EndEdit reports failure as false. The storage inputs are re-evaluated only on success, so
      // after a failure the typed filename is kept rather than reset to the default.
      bool ok = repo.EndEdit( );
      if( !ok )
      {
        lblPath.Content = "!! Path:";
        lblFile.Content = "!! Filename:";
        lblPath.Foreground = (Brush)new BrushConverter( ).ConvertFromString( "Red" );
        lblFile.Foreground = (Brush)new BrushConverter( ).ConvertFromString( "Red" );
      }
      else
      {
        SetStorageTextInputs( );
      }
      SetCmdState( );
    }
 
    private void OnCancel( object sender, RoutedEventArgs e )
    {
      if( repo == null ) { return; }

      repo.CancelEdit( );
      // This runs after CancelEdit. When Storage is empty it also sets Filename back to
      // "Repository", which replaces any typed name.
      SetStorageTextInputs( );
      ResetAlert( );
      SetCmdState( );
    }
 
    private void ResetAlert(  )
    {
      lblPath.Content = "Path:";
      lblFile.Content = "Filename:";
      if( defaultForeground != null)
      {
        lblPath.Foreground = defaultForeground;
      }
      if( defaultForeground != null)
      {
        lblFile.Foreground = defaultForeground;
      }
    }
 
    private void StorageTextChanged( object sender, TextChangedEventArgs e )
    {
      // Editing the path or filename clears the failure marking, but TextChanged for the other
      // fields leaves it in place.
      if( repo == null ) { return; }
      ResetAlert( );
      SetCmdState( );
    }
    
    private void TextChanged( object sender, TextChangedEventArgs e )
    {
      if( repo == null ) { return; }
      SetCmdState( );
    }
 
    private void SetCmdState( )
    {
      bool error = false;
      
      // Only the name and filename are checked; txtPath is not.
      error = error || (bool)txtName.GetValue(Validation.HasErrorProperty);
      error = error || (bool)txtFilename.GetValue(Validation.HasErrorProperty);
      
      bool enable = repo.Changed && !error;
      btnOk.IsEnabled = enable;
      btnCancel.IsEnabled = enable;
    }

    private void SetStorageTextInputs( )
    {
      // Once Storage is non-empty, path and filename become read-only and disabled, and Storage
      // must not be null. For example, when Storage is "", both inputs are enabled and Filename is
      // set to "Repository".
      txtFilename.IsReadOnly = repo.Storage.Length > 0;
      txtFilename.IsEnabled = repo.Storage.Length == 0;
      txtPath.IsReadOnly = repo.Storage.Length > 0;
      txtPath.IsEnabled = repo.Storage.Length == 0;

      if( repo.Storage.Length == 0 )
      {
        repo.Filename = "Repository";
      }
    }
  }
}
