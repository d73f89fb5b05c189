/*
 * Keeps a linear history of designer edits so they can be undone and redone, one step at a time or
 * up to an entry picked from a list. Controls are registered under integer keys, and each history
 * entry reaches its control through that key, so a control rebuilt by undo or redo is put back
 * under the same key and later entries still find it. Recording calls first cut off any undone
 * entries and then append. Undo and Redo move CurrentStep through the list and apply the entry
 * through PerformChangeAction. Removed controls are kept as data objects in UndoClipboard, keyed
 * by entry Id, and each change raises events so the designer and the history view can refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace InstallDesigner
{
    /// <summary>
    /// One history entry. Id comes from GlobalId and is what Undo(id) and Redo(id) look up, while
    /// ControlId is the control's key in UndoManager.Controls.
    /// </summary>
    public class UndoItem
    {
        public int Id;
        public int ControlId;
        public string ControlName;
        public UndoChange Change;
        public string Property;
        public object OldValue;
        public object NewValue;

        public UndoItem(string controlName, int id, int controlId, UndoChange change, string property, object oldValue, object newValue)
        {
            ControlName = controlName;
            Id = id;
            ControlId = controlId;
            Change = change;
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Builds the history-list text; a value that is null or prints as empty shows as the ●
        /// marker, so Text going from empty to Next reads Name.Text : ● → "Next". A Change value
        /// not handled below gives an empty string.
        /// </summary>
        public override string ToString()
        {
            string ttt = string.Empty;
            switch (Change)
            {
                case UndoChange.Property:
                case UndoChange.Location:
                case UndoChange.Size:
                    string valueOld = "●";
                    if (OldValue != null && !string.IsNullOrEmpty(OldValue.ToString()))
                        valueOld = string.Format(@"""{0}""", OldValue.ToString());
                    string valueNew = "●";
                    if (NewValue != null && !string.IsNullOrEmpty(NewValue.ToString()))
                        valueNew = string.Format(@"""{0}""", NewValue.ToString());
                    ttt = string.Format("{0}.{1} : {2} → {3}", ControlName, Property, valueOld, valueNew);
                    break;
                case UndoChange.Create:
                    ttt = string.Format("● Created control: '{0}'", ControlName);
                    break;
                case UndoChange.Delete:
                    ttt = string.Format("Deleted control: '{0}' ●", ControlName);
                    break;
            }
            return ttt;
        }
    }

    public class UndoManager
    {
        /// <summary>
        /// Last entry Id handed out; it only grows, so Ids stay unique even after
        /// RemoveExceedActions cuts entries off, which keeps UndoClipboard keys from clashing.
        /// </summary>
        private int GlobalId;
        //Index of the last applied action; -1 = all actions applied, -2 = all actions undone
        private int CurrentStep;
        //Dictionarykey - number of control in sequence [Tag number, Control]
        private Dictionary<int, System.Windows.Forms.Control> Controls;
        private List<UndoItem> Actions; //********************* History actions (Undo and Redo)
        private Dictionary<int, System.Windows.Forms.IDataObject> UndoClipboard; //******* Clipboard from undo/Redo

        /// <summary>
        /// Raised with the undoable entries, newest first, and the redoable entries, next-to-redo
        /// first, after each recorded change and each undo or redo step.
        /// </summary>
        public delegate void AfterPerformChangeActionHandler(List<UndoItem> undoChanges, List<UndoItem> redoChanges);
        public event AfterPerformChangeActionHandler AfterPerformChangeActionEvent;

        public delegate void AfterPositionSizeChangeActionHandler();
        public event AfterPositionSizeChangeActionHandler AfterPositionSizeChangeActionEvent;

        /// <summary>
        /// Receives the control rebuilt from UndoClipboard so the designer can show it again.
        /// </summary>
        public delegate void AfterControlPasteActionHandler(System.Windows.Forms.Control control);
        public event AfterControlPasteActionHandler AfterControlPasteActionEvent;

        /// <summary>
        /// Receives the control that undo or redo takes away, after it has been snapshotted and
        /// unregistered.
        /// </summary>
        public delegate void AfterControlDeleteActionHandler(System.Windows.Forms.Control control);
        public event AfterControlDeleteActionHandler AfterControlDeleteActionEvent;

        public UndoManager()
        {
            GlobalId = 0;
            CurrentStep = -1;
            Controls = new Dictionary<int, System.Windows.Forms.Control>();
            Actions = new List<UndoItem>();
            UndoClipboard = new Dictionary<int, System.Windows.Forms.IDataObject>();
        }

        public void CreateControl(System.Windows.Forms.Control control)
        {
            // Keys are 1-based and never reused, so a control taken off by undo keeps its key.
            int i = Controls.Keys.Count == 0 ? 1 : Controls.Keys.Max() + 1;
            Controls.Add(i, control);
            RemoveExceedActions();
            // Appended after RemoveExceedActions has reset CurrentStep to -1, so the new entry
            // counts as the newest applied one.
            Actions.Add(new UndoItem(string.Format("{0}", control.Name, control.GetType().ToString()), ++GlobalId, i, UndoChange.Create, null, null, null));
            if (AfterPerformChangeActionEvent != null) AfterPerformChangeActionEvent(GetUndoChanges(), GetRedoChanges());
        }

        public void CreateControlWithoutHistory(System.Windows.Forms.Control control)
        {
            // Registers a control that arrives from a file or an import, with no history entry.
            int i = Controls.Keys.Count == 0 ? 1 : Controls.Keys.Max() + 1;
            Controls.Add(i, control);
        }

        public void DeleteControl(System.Windows.Forms.Control control)
        {
            // A control that was never registered yields the default key 0, which no registered
            // control has, so undo and redo of this entry will find no control.
            int i = Controls.FirstOrDefault(x => x.Value == control).Key;
            RemoveExceedActions();
            Actions.Add(new UndoItem(string.Format("{0}", control.Name, control.GetType().ToString()), ++GlobalId, i, UndoChange.Delete, null, null, null));
            // The control is snapshotted under the new entry's Id so that undoing the delete can
            // rebuild it.
            UndoClipboard.Add(GlobalId, ControlFactory.CopyControl2Ido(control));
            if (AfterPerformChangeActionEvent != null) AfterPerformChangeActionEvent(GetUndoChanges(), GetRedoChanges());
        }

        /// <summary>
        /// Records a property, location or size change the caller has already made; undo and redo
        /// later write oldValue or newValue back through ControlFactory.SetSinglePropertyUndo.
        /// </summary>
        public void ApplyChange(System.Windows.Forms.Control control, UndoChange change, string property, object oldValue, object newValue)
        {
            int i = Controls.FirstOrDefault(x => x.Value == control).Key;
            RemoveExceedActions();
            Actions.Add(new UndoItem(string.Format("{0}", control.Name, control.GetType().ToString()), ++GlobalId, i, change, property, oldValue, newValue));
            if (AfterPerformChangeActionEvent != null) AfterPerformChangeActionEvent(GetUndoChanges(), GetRedoChanges());
        }

        //New change after undo - redo history will be cleared
        private void RemoveExceedActions()
        {
            // With 5 entries and CurrentStep 2, indexes 4 and 3 are removed and the loop stops at
            // 2. With -2 nothing is applied, so the break never fires and every entry is removed.
            // With -1 nothing is undone and the list is kept.
            if (CurrentStep > -1 || CurrentStep == -2)
            {
                for (int i = Actions.Count - 1; i >= 0; i--)
                {
                    if (i <= CurrentStep) break;
                    Actions.RemoveAt(i);
                }
                CurrentStep = -1;
            }
        }

        //Perform undo - last action, or exact one selected in undo/redo explorer
        public System.Windows.Forms.Control Undo(int id = -1)
        {
            if (id == -1)
            {
                if (GetUndoChanges().Count == 0) return null;
                // With 3 entries and CurrentStep -1, index 2 is undone and CurrentStep becomes 1.
                int lastIndex = CurrentStep == -1 ? Actions.Count - 1 : CurrentStep;
                CurrentStep = lastIndex - 1;
                // Undoing index 0 would leave -1, which means all applied, so -2 marks that
                // nothing is applied.
                if (CurrentStep == -1) CurrentStep = -2;
                System.Windows.Forms.Control c = null;
                // c stays null when the key was 0 or has no control, and PerformChangeAction is
                // still called with it.
                Controls.TryGetValue(Actions[lastIndex].ControlId, out c);
                PerformChangeAction(c, Actions[lastIndex], true);
                return c;
            }
            // Undoing a chosen entry reverts every entry after it first, newest first, and then
            // the entry itself.
            UndoItem chosen = Actions.FirstOrDefault(a => a.Id == id);
            System.Windows.Forms.Control cctrl = null;
            // If id matches no entry, or that entry is already undone, the loop does not run and
            // null is returned; otherwise the control of the last step, the chosen entry's, is
            // returned.
            while (chosen != null && GetUndoChanges().Contains(chosen))
                cctrl = Undo();
            return cctrl;
        }

        //Perform redo - next action, or exact one selected in undo/redo explorer
        public System.Windows.Forms.Control Redo(int id = -1)
        {
            if (id == -1)
            {
                if (GetRedoChanges().Count == 0) return null;
                // The -2 state is turned into -1 so that the increment lands on index 0.
                if (CurrentStep == -2) CurrentStep = -1;
                CurrentStep++;
                System.Windows.Forms.Control c = null;
                Controls.TryGetValue(Actions[CurrentStep].ControlId, out c);
                PerformChangeAction(c, Actions[CurrentStep], false);
                return c;
            }
            // Redoing a chosen entry applies every undone entry before it first, oldest first,
            // and then the entry itself.
            UndoItem chosen = Actions.FirstOrDefault(a => a.Id == id);
            System.Windows.Forms.Control cctrl = null;
            // Mirrors Undo(id): null when id is unknown or the entry is already applied.
            while (chosen != null && GetRedoChanges().Contains(chosen))
                cctrl = Redo();
            return cctrl;
        }

        private void PerformChangeAction(System.Windows.Forms.Control control, UndoItem change, bool isUndo)
        {
            switch (change.Change)
            {
                case UndoChange.Create:
                    if (isUndo)
                    {
                        // After an undo, redo and undo cycle the Id is already present, where Add
                        // would throw, so the snapshot is replaced with the control's current
                        // state.
                        if (UndoClipboard.ContainsKey(change.Id)) UndoClipboard[change.Id] = ControlFactory.CopyControl2Ido(control);
                        else UndoClipboard.Add(change.Id, ControlFactory.CopyControl2Ido(control));
                        // The key is freed here; redo registers the rebuilt control under it again.
                        Controls.Remove(change.ControlId); //************ This shall be in prepared clipboard
                        if (AfterControlDeleteActionEvent != null) AfterControlDeleteActionEvent(control);
                    }
                    else
                    {
                        // The control is rebuilt under its own key, so later entries still find
                        // it, and that same instance is handed to the designer. UndoClipboard must
                        // hold change.Id, which the undo branch always adds first.
                        control = ControlFactory.GetControlFromIdo(UndoClipboard[change.Id], false, null);
                        Controls[change.ControlId] = control;
                        if (AfterControlPasteActionEvent != null) AfterControlPasteActionEvent(control);
                    }
                    break;
                case UndoChange.Delete:
                    if (isUndo)
                    {
                        // DeleteControl added this Id when the entry was recorded, so the lookup
                        // finds it.
                        control = ControlFactory.GetControlFromIdo(UndoClipboard[change.Id], false, null);
                        Controls[change.ControlId] = control;
                        if (AfterControlPasteActionEvent != null) AfterControlPasteActionEvent(control);
                    }
                    else
                    {
                        // Same overwrite-or-add as in the Create undo branch, since this Id
                        // already holds the snapshot taken by DeleteControl.
                        if (UndoClipboard.ContainsKey(change.Id)) UndoClipboard[change.Id] = ControlFactory.CopyControl2Ido(control);
                        else UndoClipboard.Add(change.Id, ControlFactory.CopyControl2Ido(control));
                        Controls.Remove(change.ControlId);
                        if (AfterControlDeleteActionEvent != null) AfterControlDeleteActionEvent(control);
                    }
                    break;
                // All three kinds write a single property: undo puts back the value from before
                // the change, redo the value after it.
                case UndoChange.Location:
                    ControlFactory.SetSinglePropertyUndo(control, change.Property, isUndo ? change.OldValue : change.NewValue);
                    break;
                case UndoChange.Property:
                    ControlFactory.SetSinglePropertyUndo(control, change.Property, isUndo ? change.OldValue : change.NewValue);
                    break;
                case UndoChange.Size:
                    ControlFactory.SetSinglePropertyUndo(control, change.Property, isUndo ? change.OldValue : change.NewValue);
                    break;
            }
            // Moves and resizes also raise their own event, before the history lists are sent out.
            if (change.Change == UndoChange.Location || change.Change == UndoChange.Size)
                if (AfterPositionSizeChangeActionEvent != null) AfterPositionSizeChangeActionEvent();
            if (AfterPerformChangeActionEvent != null) AfterPerformChangeActionEvent(GetUndoChanges(), GetRedoChanges());
        }

        /// <summary>
        /// Raises the history event with the current lists without changing anything, so the view
        /// can be redrawn on demand.
        /// </summary>
        public void ForceUndoRedraw()
        {
            if (AfterPerformChangeActionEvent != null) AfterPerformChangeActionEvent(GetUndoChanges(), GetRedoChanges());
        }

        /// <summary>
        /// Applied entries from CurrentStep back to index 0, newest first. With 4 entries and
        /// CurrentStep 1 this gives entries 1 and 0; -1 gives all four and -2 gives none.
        /// </summary>
        private List<UndoItem> GetUndoChanges()
        {
            List<UndoItem> list = new List<UndoItem>(10);
            if (CurrentStep > -2)
            {
                for (int i = CurrentStep == -1 ? Actions.Count - 1 : CurrentStep; i >= 0; i--)
                    list.Add(Actions[i]);
            }
            return list;
        }

        /// <summary>
        /// Undone entries in the order Redo applies them. With 4 entries and CurrentStep 1 this
        /// gives entries 2 and 3; -1 gives none and -2 gives all four.
        /// </summary>
        private List<UndoItem> GetRedoChanges()
        {
            List<UndoItem> list = new List<UndoItem>(10);
            if (CurrentStep > -1)
            {
                for (int i = CurrentStep + 1; i <= Actions.Count - 1; i++)
                    list.Add(Actions[i]);
            }
            else if (CurrentStep == -2)
            {
                for (int i = 0; i < Actions.Count; i++)
                    list.Add(Actions[i]);
            }
            return list;
        }
    }
}
