/*
 * Wraps one task record for editing and tree commands. Commands add, save or delete records
 * through the shared ModelMgr and then rebuild the tree through TreeMgr.Instance. Editable
 * properties validate input, write into Changes and raise PropertyChanged, and setting the state
 * to Done also fills the completion date. Changed compares all six editable fields with Content,
 * and CancelEdit resets through the base class and re-raises each name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MellaRa.RallaLix.Model {
    public class Task : BaseModelItem<TaskDto> {
         /// <summary>
         /// Unlike the other items, this one is built from the record itself, not from a tree node,
         /// and keeps no child list.
         /// </summary>
         public Task(TaskDto theDto, ModelMgr theMgr) : base(theDto, theMgr) {
        }

        #region Commands
        public void AddAboveCmd() {
            // Position - 1 puts the new task just before this one, under the same story.
            TaskDto dto = new TaskDto(Guid.NewGuid().ToString(), "new Task", "", Content.Position - 1, null, StateEnum.ToDo, null, null, Content.Story);
            mgr.Add(dto);
            TreeMgr.Instance.RefreshTree(dto.Id);
        }


        public void DeleteCmd(String parentId) {
            mgr.Delete(Content);

            // If the deleted task was the current selection, the tree is rebuilt with the parent's
            // id and the parent is expanded; otherwise it is only rebuilt.
            if (TreeMgr.Instance.Selection == Content.Id) {
                TreeMgr.Instance.RefreshTree(parentId);
                TreeMgr.Instance.Expand(parentId);
            }
            else {
                TreeMgr.Instance.RefreshTree();
            }
        }

        public void MoveUpCmd() {
            // Moves by 3 positions per step, e.g. 10 to 7 or 13, saving immediately.
            mgr.Save(Content.SetPosition(Content.Position - 3));
            TreeMgr.Instance.RefreshTree();
        }

        public void MoveDownCmd() {
            mgr.Save(Content.SetPosition(Content.Position + 3));
            TreeMgr.Instance.RefreshTree();
        }
        #endregion


        #region Properties

        public String StateString {
            get { return TxtConverter.FromState(Changes.State); }
        }
        #endregion

        #region Editable Properties

        public String Name {
            get { return Changes.Name; }
            set {
                // Only the exact empty string is rejected; any other text, including whitespace,
                // is stored.
                if (value == "") throw new ArgumentException();
                Changes = Changes.SetName(value);
                OnPropertyChanged("Name");
            }
        }

        public String Description {
            get { return Changes.Description; }
            set {
                Changes = Changes.SetDescription(value);
                OnPropertyChanged("Description");
            }
        }

        public String Owner {
            // Owner text passes through the converter in both directions, so the stored value is
            // whatever TxtConverter.ToString makes of the input.
            get { return TxtConverter.FromString(Changes.Owner); }
            set {
                Changes = Changes.SetOwner(TxtConverter.ToString(value));
                OnPropertyChanged("Owner");
            }
        }

        public StateEnum State {
            get { return Changes.State; }
            set {
                Changes = Changes.SetState(value);
                OnPropertyChanged("State");

                // Setting Done stamps today as the completion date, replacing any earlier date.
                // Leaving Done keeps the date.
                if (value == StateEnum.Done) {
                    Changes = Changes.SetCompleted(DateTime.Today);
                    OnPropertyChanged("Completed");
                }
            }
        }

        public IEnumerable<StateEnum> StateValues {
            get {
                // Lists every StateEnum value, in order of their numeric values, as choices for
                // the state editor.
                return from StateEnum state in Enum.GetValues(typeof(StateEnum)) select state;
            }
        }

        public String Hours {
            get { return TxtConverter.FromNullableInt(Changes.Hours); }
            set {
                int? parsed = TxtConverter.ToNullableInt(value);
                // Negative hours throw; a null parse result clears the hours.
                if (parsed != null && parsed < 0) throw new ArgumentException();
                Changes = Changes.SetHours(parsed);
                OnPropertyChanged("Hours");
            }
        }

        public String Completed {
            get { return TxtConverter.FromNullableDate(Changes.Completed); }
            set {
                // The date can also be set by hand, including to a date other than the one the
                // State setter stamps.
                Changes = Changes.SetCompleted(TxtConverter.ToNullableDate(value));
                OnPropertyChanged("Completed");
            }
        }

        #endregion

        #region editing
        public override Boolean Changed {
            get {
                // Completed is included, so choosing Done again on a task already Done counts as a
                // change when the stored date differs from today.
                return Changes.Name != Content.Name
                    || Changes.Description != Content.Description
                    || Changes.Owner != Content.Owner
                    || Changes.State != Content.State
                    || Changes.Hours != Content.Hours
                    || Changes.Completed != Content.Completed;
            }
        }
        #endregion

        public override void CancelEdit() {
            base.CancelEdit();
            OnPropertyChanged("Name");
            OnPropertyChanged("Description");
            OnPropertyChanged("Owner");
            OnPropertyChanged("State");
            OnPropertyChanged("Hours");
            OnPropertyChanged("Completed");
        }
    }
}
