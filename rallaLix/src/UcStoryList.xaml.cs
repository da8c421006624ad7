/*
 * Shows a story list from a tree item and forwards user actions by id. Clicks select a story,
 * Refresh reloads the list, priority and points edits are saved per story, and menu items add
 * stories through the tree. Each id is read from the sender's Tag. The stored list gates every
 * handler, but the tree additions go through TreeMgr instead of the list.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
  /// <summary>
  /// Interaction logic for UcStoryList.xaml
  /// </summary>
  public partial class UcStoryList : UserControl
  {
    private StoryList storyList = null;

    public UcStoryList()
    {
      InitializeComponent();
    }

    // -- functions
    public void SetData( StoryListTItem item )
    {
      storyList = item == null ? null : item.StoryList;
      if( storyList != null)
      {
        DataContext = storyList;
      }
    }

		private void StoryClicked( object sender, MouseButtonEventArgs e )
		{
			if( storyList == null ) { return; }
			string id = (sender as TextBlock)?.Tag as string;
			if( id != null )
      {      
				storyList.SelectStory( id );
			}
		}
 
    private void RefreshClicked( object sender, RoutedEventArgs e )
    {
      if( storyList == null ) { return; }

      storyList.Refresh( );
    }
 
    private void PrioChanged( object sender, RoutedEventArgs e )
    {
      if( storyList == null ) { return; }
			string id = (sender as TextBox)?.Tag as string;
			// Unlike the click handlers, no null check is made here, so a sender without a string
			// Tag passes null to SavePrio; the same holds for SavePoints below.
			storyList.SavePrio( id );
    }

    private void PointsChanged( object sender, RoutedEventArgs e )
    {
      if( storyList == null ) { return; }
			string id = (sender as TextBox)?.Tag as string;
			storyList.SavePoints( id );
    }

		private void AddChild( object sender, RoutedEventArgs e )
		{
			if( storyList == null ) { return; }
			string id = (sender as MenuItem)?.Tag as string;
			// The insertion is done by the tree item found under the story's id, not by the story
			// list.
			BaseTItem item = id != null ? TreeMgr.Instance.GetItem( id ) : null; // same id as Story
			if( item != null )
			{
				item.AddChild( );
			}
		}
 
		private void AddAbove( object sender, RoutedEventArgs e )
		{
			if( storyList == null ) { return; }
			string id = (sender as MenuItem)?.Tag as string;
			BaseTItem item = id != null ? TreeMgr.Instance.GetItem( id ) : null; // same id as Story
			if( item != null )
			{
				item.AddAbove( );
			}
		}
 
  }
}
