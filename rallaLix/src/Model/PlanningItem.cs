/*
 * View item for one story in sprint planning. Points and priority each keep a parsed value plus an
 * original and a current text. The changed flags compare those two texts and are raised whenever a
 * value is typed, and Saved makes the formatted values the new baseline. IsContent starts as
 * whether the story already belongs to the given sprint and is settable afterwards.
 */
namespace MellaRa.RallaLix.Model
{
    using System;
    using System.Windows;

    public class PlanningItem : BaseItem
    {
        private int? points;
        private string origPoints;
        private string currentPoints;

        private bool isFirst;

        private int priority;
        private string origPriority;
        private string currentPriority;

        public PlanningItem(StoryDto s, string sprintId, bool first)
        {
            this.Id = s.Id;
            // The display name is the story name, three spaces and the epic name in brackets, e.g.
            // "Login   [Accounts]".
            this.Name = string.Format("{0}   [{1}]", s.Name, s.EpicName);
            this.State = ProgressIcon.Get(s.State, s.Progress);

            this.points = s.Points;
            this.origPoints = TxtConverter.FromNullableInt(this.points);
            this.currentPoints = this.origPoints;

            this.priority = s.Priority;
            this.origPriority = TxtConverter.FromNullableInt(this.priority);
            this.currentPriority = this.origPriority;

            this.IsContent = s.Sprint == sprintId;
            // Only the first item of the list gets true, which IsFirst turns into Visible.
            this.isFirst = first;
        }

        public void Saved()
        {
            // The formatted values replace the typed texts, so e.g. "08" becomes "8" and both
            // changed flags clear.
            this.origPoints = this.Points;
            this.currentPoints = this.origPoints;
            this.origPriority = this.Priority;
            this.currentPriority = this.origPriority;

            this.OnPropertyChanged("PointsChanged");
            this.OnPropertyChanged("PriorityChanged");
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string State { get; private set; }
        public bool IsContent { get; set; }

        public int? GetPoints()
        {
            return this.points;
        }

        public Boolean PointsChanged
        {
            get
            {
                return this.currentPoints != this.origPoints;
            }

            // dummy
            set
            {
            }
        }

        public string Points
        {
            get
            {
                return TxtConverter.FromNullableInt(this.points);
            }

            set
            {
                // The text is kept and the flag raised before parsing, so a rejected value still
                // shows as changed while the parsed points keep their last accepted value.
                this.currentPoints = value;
                this.OnPropertyChanged("PointsChanged");

                int? p = TxtConverter.ToNullableInt(value);
                // Points below zero are rejected with ArgumentException; a null result is accepted
                // as no points.
                if (p != null && p < 0)
                {
                    throw new ArgumentException();
                }
                this.points = p;
            }
        }

        public Visibility IsFirst
        {
            get
            {
                return this.isFirst ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public int GetPrio()
        {
            return this.priority;
        }

        public Boolean PriorityChanged
        {
            get
            {
                return this.currentPriority != this.origPriority;
            }

            // dummy
            set
            {
            }
        }

        public string Priority
        {
            get
            {
                return TxtConverter.FromInt(this.priority);
            }

            set
            {
                this.currentPriority = value;
                this.OnPropertyChanged("PriorityChanged");

                int p = TxtConverter.ToInt(value);
                // Priority must be at least 1; e.g. 0 throws ArgumentException and leaves the last
                // accepted priority in place.
                if (p < 1)
                {
                    throw new ArgumentException();
                }

                this.priority = p;
            }
        }
    }
}
