/*
 * One row of the sprint board: a story and its tasks split into three state lists. A null Dto
 * marks the placeholder row of an empty sprint, which shows an empty name and offers neither
 * withdraw nor add-default.
 */
namespace MellaRa.RallaLix.Model
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    public class BoardRow
    {
        public StoryDto Dto { get; set; }

        public string StoryName 
        {
            get
            {
                // Shows the story name with the epic name in brackets on a second line, e.g.
                // "Login" followed by "[Accounts]".
                return (this.Dto == null) ? "" : this.Dto.Name + Environment.NewLine + "[" + this.Dto.EpicName + "]";
            }
        }

        public List<BoardItem> TasksToDo { get; set; }
        public List<BoardItem> TasksInProgress { get; set; }
        public List<BoardItem> TasksDone { get; set; }
        public Visibility IsFirst { get; set; }

        public bool CanWithdraw
        {
            get
            {
                return this.Dto != null && this.Dto.State != StateEnum.Done;
            }
        }

        public bool CanAddDefault
        {
            get
            {
                // A default task is offered only while the story has no tasks.
                return this.Dto != null && this.Dto.NrTasks == 0;
            }
        }
    }
}
