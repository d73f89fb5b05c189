/*
 * Lets a property grid edit a set of named on/off flags through a drop-down checked list.
 * GridCheckBoxList keeps the flags as a Dictionary<string, bool> in Values and reports edits
 * through SelectedItem. Its setter raises PropertyChanged and, for subscribers,
 * PropertyValueChanged with a copy of the new flags and the old flags rebuilt from the previous
 * text. GridCheckBoxListEditor fills a CheckedListBox from Values and reads the check states back
 * after the drop-down closes. It writes Values before SelectedItem so the event sees the new
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace InstallDesigner.Controls
{
    [Serializable]
    public class GridCheckBoxList : INotifyPropertyChanged
    {
        /// <summary>
        /// Typed as object, but cast to Dictionary&lt;string, bool&gt; by SelectedItem and ToString
        /// and read as string/bool pairs by the editor.
        /// </summary>
        object _values;
        /// <summary>
        /// Holds the checked flag names joined by ", ", e.g. "A, B"; the setter casts the previous
        /// value to string.
        /// </summary>
        object selectedItem;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyValueChangedEventHandler PropertyValueChanged;

        public GridCheckBoxList(string name)
        {
            PropertyName = name;
        }

        /// <summary>
        /// Sent as the property name in both events and compared with "Anchors", "Style" and
        /// "ExStyle" to pick the default set that rebuilds the old value.
        /// </summary>
        string PropertyName { get; set; }
        public object Values
        {
            get
            { return _values; }

            set 
            {
                // A null assignment is ignored, so the previous dictionary stays.
                if (value != null)
                    _values = value;
            }
        }
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }

        [Browsable(false)]
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // Captured before overwriting so the previous flags can be rebuilt below.
                var text = (string)selectedItem;
                selectedItem = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));

                // Skipped when both the old and new text are null.
                if (PropertyValueChanged != null && (text != null || selectedItem != null))
                {
                    GridCheckBoxList change = new GridCheckBoxList(PropertyName);
                    Dictionary<string, bool> changed = new Dictionary<string, bool>();
                    // Copies the flags into a new dictionary so the event's changed item does not
                    // share this instance's dictionary.
                    foreach (var i in (Dictionary<string, bool>)_values)
                        changed.Add(i.Key, i.Value);
                    change.Values = changed;
                    var selections = new GridCheckBoxList(PropertyName);
                    // For any other name, selections keeps null Values and the old text is not
                    // applied.
                    if (PropertyName == "Anchors")
                        selections = ControlContainer.BuildAnchors();
                    else if (PropertyName == "Style")
                        selections = ControlContainer.BuildStyle();
                    else if (PropertyName == "ExStyle")
                        selections = ControlContainer.BuildExStyle();

                    // Trims the space left by the ", " join; e.g. "A, B" sets A and B to true,
                    // adding a key the default set lacks.
                    if (selections.Values != null && !string.IsNullOrEmpty(text))
                        foreach (var item in text.Split(','))
                            ((Dictionary<string, bool>)selections.Values)[item.Trim()] = true;

                    // The copied new flags go in as the changed item and the rebuilt flags as the
                    // old value.
                    PropertyValueChanged?.Invoke(this, new PropertyValueChangedEventArgs(new PropertyGridItem(PropertyName,change), selections));
                }
            }
        }

        public override string ToString()
        {
            var selections = new Dictionary<string, bool>();
            selections = (Dictionary<string, bool>)_values;
            // Lists the checked keys in dictionary order, in the same format the editor assigns to
            // SelectedItem.
            return string.Join(", ", selections.Where(v => v.Value).Select(v => v.Key).ToList());
        }
    }

    public class GridCheckBoxListEditor : UITypeEditor
    {
        IWindowsFormsEditorService es;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
            {
                es = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                // Anything other than a GridCheckBoxList, including null, is returned unchanged.
                if ((es != null) && (value is GridCheckBoxList))
                {
                    GridCheckBoxList fac = (GridCheckBoxList)value;

                    CheckedListBox clb = new CheckedListBox();
                    clb.CheckOnClick = true;

                    var selections = new Dictionary<string, bool>();                    
                    // The key becomes the item text and the bool its initial check state.
                    foreach (var v1 in (System.Collections.IEnumerable)fac.Values)
                    {
                        var v = (KeyValuePair<string, bool>)v1;
                        selections[v.Key] = v.Value;
                        clb.Items.Add(v.Key,v.Value);
                    }

                    // Blocks until the drop-down closes.
                    es.DropDownControl(clb);

                    // When no item is selected, the edit is dropped and the value comes back
                    // untouched.
                    if (clb.SelectedItem != null)
                    {
                        selections[clb.SelectedItem.ToString()] = !selections[clb.SelectedItem.ToString()];

                        // Rereads every item's check state, so selections ends up matching the
                        // list.
                        for (var i = 0; i < clb.Items.Count; i++)
                        {
                            if (clb.GetItemChecked(i))
                                selections[clb.Items[i].ToString()] = true;
                            else
                                selections[clb.Items[i].ToString()] = false;
                        }

                        // Set before SelectedItem because its setter copies Values into the event;
                        // e.g. with A checked and B newly checked, SelectedItem becomes "A, B".
                        fac.Values = selections;
                        fac.SelectedItem = string.Join(", ", selections.Where(v => v.Value).Select(v => v.Key).ToList());                        
                        value = fac;
                    }
                }
            }

            return value;
        }
    }
}
