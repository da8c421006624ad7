/*
 * Wraps one task as a board card and tracks unsaved owner and hours edits. The original owner and
 * the original hours text are kept as a baseline. OwnerChanged and HoursChanged compare the
 * current values against that baseline and are raised as property changes, so the view can mark
 * edited fields. Board reads GetHours and Owner to save, then calls Saved to make the current
 * values the new baseline.
 */
namespace MellaRa.RallaLix.Model
{
    using System;

    public class BoardItem : BaseItem
    {
        private string owner;
        private string origOwner;

        private int? hours;
        private string origHours;
        private string currentHours;

        public BoardItem(TaskDto dto)
        {
            this.Dto = dto;

            this.owner = dto.Owner;
            this.origOwner = this.owner;

            this.hours = this.Dto.Hours;
            // Hours are compared as text; a task without hours has "-" as both its baseline and
            // its current text.
            this.origHours = this.hours != null ? this.hours.Value.ToString() : "-";
            this.currentHours = this.origHours;
        }

        public void Saved()
        {
            this.origOwner = this.owner;
            // The baseline is taken from the formatted hours, so typed text such as "05" becomes
            // "5" and the changed flag clears.
            this.origHours = this.Hours;
            this.currentHours = this.origHours;

            this.OnPropertyChanged("OwnerChanged");
            this.OnPropertyChanged("HoursChanged");
        }

        // use this to be able to pass the item itself
        public BoardItem Self
        {
            get { return this; }
        }

        public TaskDto Dto { get; set; }

        public string TaskName
        {
            get
            {
                return this.Dto.Name;
            }
        }

        public Boolean OwnerChanged
        {
            get
            {
                return this.origOwner != this.owner;
            }

            // dummy
            set { }
        }

        public string Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                this.owner = value;
                this.OnPropertyChanged("OwnerChanged");
            }
        }

        public int? GetHours()
        {
            return this.hours;
        }

        public Boolean HoursChanged
        {
            get
            {
                return this.currentHours != this.origHours;
            }

            // dummy
            set { }
        }

        public string Hours
        {
            get
            {
                return (this.hours == null) ? "-" : this.hours.Value.ToString();
            }

            set
            {
                // The raw text is kept and the flag notification raised before parsing, so a value
                // rejected below still marks the field as changed while the stored hours keep
                // their last accepted value.
                this.currentHours = value;
                this.OnPropertyChanged("HoursChanged");

                // "-" clears the hours to null, matching how a missing value is displayed.
                if (value == "-")
                {
                    this.hours = null;
                    return;
                }

                int? h = TxtConverter.ToNullableInt(value);

                // A parsed value below zero is rejected with ArgumentException; a null result from
                // the converter is accepted as no hours.
                if (h != null && h < 0)
                {
                    throw new ArgumentException();
                }

                this.hours = h;
            }
        }

        public bool CanSwitchToToDo
        {
            get { return this.Dto.State != StateEnum.ToDo; }
        }

        public bool CanSwitchToDone
        {
            get { return this.Dto.State != StateEnum.Done; }
        }

        public bool CanSwitchToInProgress
        {
            get { return this.Dto.State != StateEnum.InProgress; }
        }
    }
}
