/*
 * Shows plain-text help for one topic in a single non-modal window owned by MainWindow.Instance.
 * ShowWindow builds the window on its first call and, while it stays open, reuses it for later
 * calls by swapping the title and the text. The Closed handler clears the shared reference, so the
 * next call builds a fresh window. GetText maps a topic to its fixed help string and falls back to
 * the general help.
 */
namespace MellaRa.RallaLix
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// One help window, reused for every topic while it stays open.
    /// </summary>
    public class HelpWindow : Window
    {
        /// <summary>
        /// Global comes first, so the default value is the general help.
        /// </summary>
        public enum HelpFile { Global, Task, Story, Epic, Theme, Backlog, Project, StoryList, Sprint, Board, Burndown, Planning, Repository }

        /// <summary>
        /// Shared by every call to ShowWindow, and null whenever no help window is open.
        /// </summary>
        private static HelpWindow window = null;
        /// <summary>
        /// A single text block whose Text is replaced for each topic. Wrapping lets the long
        /// strings fit the 450-wide window, and the ScrollViewer holds whatever overflows at the
        /// bottom.
        /// </summary>
        private readonly TextBlock text = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10) };

        /// <summary>
        /// The constructor is private, so windows come only from ShowWindow, which builds one only
        /// while none is open.
        /// </summary>
        private HelpWindow()
        {
            this.Width = 450;
            this.Height = 350;
            this.Content = new ScrollViewer { Content = this.text };
            // A closed WPF window cannot be shown again. Forgetting it here makes the next
            // ShowWindow build a new window instead of calling Show on a closed one.
            this.Closed += (s, e) => window = null;
        }

        public static void ShowWindow(HelpFile file)
        {
            // As the owned window, the help stays above the main window and closes together with
            // it.
            if (window == null) window = new HelpWindow { Owner = MainWindow.Instance };
            // The enum name becomes the title suffix. For example, HelpFile.StoryList gives
            // "rallaLix Help: StoryList".
            window.Title = "rallaLix Help: " + file;
            window.text.Text = GetText(file);
            // Show makes a new window visible, and Activate brings an already open one to the
            // front, so the reuse case needs both calls.
            window.Show();
            window.Activate();
        }

        /// <summary>
        /// Global has no case of its own, so it falls through to default and gets the general help.
        /// Any value outside the enum gets the same text.
        /// </summary>
        private static string GetText(HelpFile file)
        {
            switch (file)
            {
                case HelpFile.Repository:
                    return "A repository is one .psg file. Give it a name, a folder and a file name and press OK; open it from its menu (the file is created if it does not exist) and close it again. Move Up, Move Down and Delete change only the list of repositories, never the file. An open repository can add projects.";
                case HelpFile.Project:
                    return "Edit the name, description, start and end of the project and press OK (Ctrl+S), or Cancel. The panel shows the points, the points done, the points per day and the velocity of each sprint; click a sprint to select it. The menu adds a project above, adds a sprint, moves and deletes the project with everything under it.";
                case HelpFile.Backlog:
                    return "The backlog holds the themes of the project. Add a theme from the menu (Alt+A); click a theme to select it.";
                case HelpFile.Theme:
                    return "Edit the name and description of the theme and press OK. The menu adds a theme above, adds an epic, moves and deletes the theme. Drag an epic onto a theme to move it there. Click an epic to select it.";
                case HelpFile.Epic:
                    return "Edit the name and description of the epic and press OK. The menu adds an epic above, adds a story, moves and deletes the epic. Drag a story onto an epic to move it there. Click a story to select it.";
                case HelpFile.Story:
                    return "Edit the name, description, points (0 or more, blank for none) and priority (1 or more) and press OK. The menu adds a story above, adds a task, adds a default task (8 hours a point, while the story has no task), moves and deletes the story. Drag a task onto a story to move it; drag a story onto a sprint to plan it.";
                case HelpFile.Task:
                    return "Edit the name, description, owner, state, hours and completion date and press OK. Choosing Done sets today as the completion date. The menu adds a task above, moves and deletes the task.";
                case HelpFile.StoryList:
                    return "The open themes, epics and stories of the project. Edit points and priority in place; a change is saved when the field loses focus. The menu of a row adds a child or an item above it; Refresh reads the list again.";
                case HelpFile.Sprint:
                    return "Edit the name, description, available hours and working days (dates separated by ';') and press OK. The menu adds a sprint above, moves and deletes the sprint; its stories go back to the backlog.";
                case HelpFile.Board:
                    return "Each story of the sprint with its tasks in To Do, In Progress and Done. Use the menu of a task to move it to another state; edit owner and hours in place. The menu of a story adds a task or a default task, or withdraws the story: its unfinished tasks move to a copy outside the sprint.";
                case HelpFile.Burndown:
                    return "The ideal line and the hours left after each working day. Enter the working days gone since the last result to extend the line.";
                case HelpFile.Planning:
                    return "The stories of the sprint and the open stories of the backlog by priority. Tick a story to put it into the sprint, untick it to take it out. Edit points and priority in place. The total shows the points in the sprint.";
                default:
                    return "rallaLix plans Scrum projects. The tree on the left holds the repositories; select an item to see it, and right-click it for its menu. < and > go back and forward, the path above the panel selects an item, F5 reads the repositories again, Ctrl+S saves the panel, Ctrl+N adds a child.";
            }
        }
    }
}
