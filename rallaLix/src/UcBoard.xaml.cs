/*
 * Code-behind for the board view: it sets the Board from the selected tree item as DataContext and
 * forwards clicks and edits to it. Menu items carry a task card (BoardItem) or a story (StoryDto)
 * in Tag. They map to task state changes, adding a task or default task, or withdrawing the story.
 * Text blocks select a task or story, and the owner and hours boxes pass their card to
 * SetTaskOwner or SetTaskHours. Every handler does nothing while no board is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MellaRa.RallaLix.Model;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
	public partial class UcBoard : UserControl
	{
		private Board board = null;

		public UcBoard()
		{
			InitializeComponent();
		}
		
		public void SetData(BoardTItem item)
		{
			// A null item, or one without a board, disables the handlers, but DataContext keeps
			// the previously shown board.
			board = (item == null) ? null : item.Board;
			if (board != null)
			{
				DataContext = board;
			}
		}
		
		#region event handling
		/// <summary>
		/// The three state handlers differ only in the StateEnum value passed to SetTaskState.
		/// </summary>
		void ToDoClicked(object sender, RoutedEventArgs e)
		{
			if (board == null) return;

			MenuItem mi = sender as MenuItem;
			// Tag is the task card (BoardItem); a null card is passed on to the board unchecked.
			BoardItem boardItem = (mi == null) ? null : mi.Tag as BoardItem;
			board.SetTaskState(boardItem, StateEnum.ToDo);
		}

		void InProgressClicked(object sender, RoutedEventArgs e)
		{
			if (board == null) return;

			MenuItem mi = sender as MenuItem;
			BoardItem boardItem = (mi == null) ? null : mi.Tag as BoardItem;
			board.SetTaskState(boardItem, StateEnum.InProgress);
		}

		void DoneClicked(object sender, RoutedEventArgs e)
		{
			if (board == null) return;

			MenuItem mi = sender as MenuItem;
			BoardItem boardItem = (mi == null) ? null : mi.Tag as BoardItem;
			board.SetTaskState(boardItem, StateEnum.Done);
		}

		void TaskClicked(object sender, MouseButtonEventArgs e)
		{
			if (board == null) return;

			TextBlock tb = sender as TextBlock;
			// Tag holds the card's TaskDto, not the card itself.
			TaskDto task = (tb == null) ? null : tb.Tag as TaskDto;
			if (task != null)
			{
				board.SelectTask(task);
			}
		}

		void StoryClicked(object sender, MouseButtonEventArgs e)
		{
			if (board == null) return;
			
			TextBlock tb = sender as TextBlock;
			StoryDto story = (tb == null) ? null : tb.Tag as StoryDto;
			if (story != null)
			{
				board.SelectStory(story);
			}
		}

		/// <summary>
		/// Like the state handlers, the story menu handlers pass a null story on to the board
		/// unchecked.
		/// </summary>
		void AddTaskClicked(object sender, RoutedEventArgs e)
		{
			if (board == null) return;
			
			MenuItem mi = sender as MenuItem;
			StoryDto story = (mi == null) ? null : mi.Tag as StoryDto;
			board.AddTask(story);
		}

		void AddDefaultTaskClicked(object sender, RoutedEventArgs e)
		{
			if (board == null) return;
			
			MenuItem mi = sender as MenuItem;
			StoryDto story = (mi == null) ? null : mi.Tag as StoryDto;
			board.AddDefaultTask(story);
		}

		void WithdrawStoryClicked(object sender, RoutedEventArgs e)
		{
			if (board == null) return;
			
			MenuItem mi = sender as MenuItem;
			StoryDto story = (mi == null) ? null : mi.Tag as StoryDto;
			board.WithdrawStory(story);
		}

		/// <summary>
		/// Only the card is passed; the edited text itself is not handed to the board.
		/// </summary>
		void OwnerChanged(object sender, RoutedEventArgs e)
		{
			if (board == null) return;
			
			TextBox tb = sender as TextBox;
			BoardItem boardItem = (tb == null) ? null : tb.Tag as BoardItem;
			board.SetTaskOwner(boardItem);
		}
		
		void HoursChanged(object sender, RoutedEventArgs e)
		{
			if (board == null) return;
			
			TextBox tb = sender as TextBox;
			BoardItem boardItem = (tb == null) ? null : tb.Tag as BoardItem;
			board.SetTaskHours(boardItem);
		}
		#endregion
	}
}
