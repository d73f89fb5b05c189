/*
 * Builds, copies and restores designer controls. CreateControl maps a type name, either a plain
 * name such as "TextBox" or an alternate spelling such as "TNewEdit", to one of the Script
 * controls. The property setters then copy values onto a control by TypeDescriptor property name,
 * one with conversion from JSON tokens and strings, and one that sets a single named property for
 * undo. Cloning and clipboard paste go through ClipboardFormControl: take a snapshot, create a
 * control from its recorded type name, then copy the property table onto it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using InstallDesigner.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace InstallDesigner
{
    public class ControlFactory
    {
        public ControlFactory()
        {
        }

        /// <summary>
        /// A name that matches no case returns null, because ctrl starts null and there is no
        /// default branch; a constructor that throws instead yields a plain Control after a trace.
        /// partialName is not read.
        /// </summary>
        public static Control CreateControl(string ctrlName, string partialName, string newName)
        {
            try
            {
                Control ctrl = null;

                switch (ctrlName)
                {
                    case "TLabel":
                    case "Label":
                        ctrl = new ScriptLabel(newName);
                        break;
                    case "TLinkXXX":
                    case "TLinkLabel":
                    case "LinkLabel":
                    case "Link":
                        ctrl = new ScriptLink(newName);
                        break;
                    case "Text":
                    case "Password":
                    case "TNewEdit":
                    case "TextBox":
                        ctrl = new ScriptTextBox(newName);
                        // Text is cleared after construction, so the box starts empty whatever the
                        // constructor put there.
                        ctrl.Text = string.Empty;
                        break;
                    case "Bitmap":
                    case "Icon":
                    case "TBitmapImage":
                    case "PictureBox":
                        ctrl = new ScriptPictureBox(newName);
                        break;
                    case "TNewGroupBox":
                    case "GroupBox":
                        ctrl = new ScriptGroupBox(newName);
                        break;
                    case "TNewListBox":
                    case "ListBox":
                        ctrl = new ScriptListBox(newName);
                        break;
                    case "DropList":
                    case "TNewComboBox":
                    case "ComboBox":
                        ctrl = new ScriptComboBox(newName);
                        break;
                    case "TNewButton":
                    case "Button":
                        ctrl = new ScriptButton(newName);
                        break;
                    case "TNewCheckBox":
                    case "CheckBox":
                        ctrl = new ScriptCheckBox(newName);
                        break;
                    case "TNewTreeView":
                    case "TreeView":
                        ctrl = new ScriptTreeView(newName);
                        break;
                    #region extra support
                    case "TDatePickerXXX":
                    case "DatePicker":
                    case "DateTimePicker":
                        ctrl = new ScriptDatePicker(newName);
                        break;
                    case "TPanel":
                    case "Panelxxx":
                    case "Panel":
                        ctrl = new ScriptPanel(newName);
                        break;
                    case "TNewProgressBar":
                    case "ProgressBar":
                        ctrl = new ScriptProgressBar(newName);
                        break;
                    case "TRichEditViewer":
                    case "RichEdit":
                    case "RichTextBox":
                        ctrl = new ScriptRichTextBox(newName);
                        // Cleared for the same reason as the text box case above.
                        ctrl.Text = string.Empty;
                        break;
                    case "TNewRadioButton":
                    case "RadioButton":
                        ctrl = new ScriptRadioButton(newName);
                        break;
                    case "TTrackBarXXX":
                    case "TrackBar":
                        ctrl = new ScriptTrackBar(newName);
                        break;
                    #endregion
                }

                return ctrl;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Create control failed:" + e.Message);
                return new Control();
            }
        }

        public static void SetControlProperties(Control ctrl, Hashtable propertyList)
        {
            // The loop walks the control's own properties, not the table, so table keys with no
            // matching property are ignored; each failing setter is traced and skipped so the
            // remaining values still apply.
            PropertyDescriptorCollection ctrlProperties = TypeDescriptor.GetProperties(ctrl);

            foreach (PropertyDescriptor desc in ctrlProperties)
            {
                if (propertyList.Contains(desc.Name))
                {
                    object val = propertyList[desc.Name];
                    try
                    {
                        desc.SetValue(ctrl, val);
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine(e.Message);
                    }
                }

            }

        }

        /// <summary>
        /// Like SetControlProperties, but each value is first turned into its property's type: a
        /// designer file gives strings for fonts, colours, points and sizes, numbers for ints and
        /// enums, objects for check lists and event bodies and arrays for items; the INI importer
        /// gives strings and ready values.
        /// </summary>
        public static void SetControlPropertiesWithTypes(Control ctrl, Hashtable propertyList)
        {
            PropertyDescriptorCollection ctrlProperties = TypeDescriptor.GetProperties(ctrl);

            // This walks the table instead. Keys must be strings: the cast sits outside the try,
            // so any other key type ends the whole call with an exception.
            foreach (DictionaryEntry entry in propertyList)
            {
                PropertyDescriptor desc = ctrlProperties[(string)entry.Key];
                // Names the control does not have and null values are skipped, leaving those
                // properties as they were.
                if (desc == null || entry.Value == null)
                    continue;

                try
                {
                    desc.SetValue(ctrl, ConvertToPropertyType(desc, entry.Value));
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Conversion order: check lists are rebuilt first, then JSON tokens are unwrapped, a value
        /// already of the property's type is returned as is, enums are parsed, strings go through
        /// the type converter, and anything else goes through Convert.ChangeType. Any throw here is
        /// caught by the caller.
        /// </summary>
        static object ConvertToPropertyType(PropertyDescriptor desc, object value)
        {
            Type type = desc.PropertyType;

            if (type == typeof(GridCheckBoxList))
            {
                GridCheckBoxList source = value as GridCheckBoxList;
                // Defaults are chosen by property name: "Anchors", "ExStyle", and any other name
                // gets the Style set. defaults.Values must really be a Dictionary<string, bool>,
                // or the cast below throws.
                GridCheckBoxList defaults = desc.Name == "Anchors" ? ControlContainer.BuildAnchors()
                    : desc.Name == "ExStyle" ? ControlContainer.BuildExStyle() : ControlContainer.BuildStyle();
                Dictionary<string, bool> values = (Dictionary<string, bool>)defaults.Values;
                // Stored flags come from a GridCheckBoxList, or else from a JSON object whose
                // "Values" member holds name-to-bool pairs. They overwrite the defaults key by
                // key: defaults {A: false, B: true} with stored {A: true} give {A: true, B: true},
                // and a stored key not in the defaults is added.
                IDictionary<string, bool> stored = source != null ? (IDictionary<string, bool>)source.Values
                    : ((JToken)value)["Values"].ToObject<Dictionary<string, bool>>();

                foreach (KeyValuePair<string, bool> flag in stored)
                    values[flag.Key] = flag.Value;

                // The selection text is set before anyone listens, so that the next edit reports
                // these flags as its old value.
                GridCheckBoxList list = new GridCheckBoxList(desc.Name);
                list.Values = values;
                list.SelectedItem = list.ToString();
                list.PropertyValueChanged += ControlContainer.GridCheckBoxList_PropertyValueChanged;
                return list;
            }

            JToken token = value as JToken;
            if (token != null)
            {
                // A JValue is unwrapped and falls through to the checks below; arrays and objects
                // are turned straight into the property type by ToObject. A JSON null returns
                // null.
                if (token is JValue)
                    value = ((JValue)token).Value;
                else
                    return token.ToObject(type);

                if (value == null)
                    return null;
            }

            if (type.IsInstanceOfType(value))
                return value;

            if (type.IsEnum)
            {
                string text = value as string;
                // Text that is not all digits is parsed as an enum member name, ignoring case;
                // digit-only text and numbers go through Convert.ToInt64, so "3" becomes the
                // member with value 3. A blank string passes the All test, since it has no
                // characters, and then fails in Convert.ToInt64.
                if (text != null && !text.Trim().All(char.IsDigit))
                    return Enum.Parse(type, text, true);
                return Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }

            // Uses the type's own converter with invariant culture, so a Point property accepts
            // "10, 20" whatever the current culture.
            if (value is string)
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString((string)value);

            // Covers non-string values of another type, such as a long for an int property; values
            // that cannot convert throw.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets one property named propertyName, or its "Script_" counterpart, on the first
        /// descriptor whose name matches either, then stops. Enum-like names read the value's text
        /// as an int and cast it, so "2" for ShowType becomes (ShowType)2. Any failure is only
        /// traced.
        /// </summary>
        public static void SetSinglePropertyUndo(Control control, string propertyName, object value)
        {
            PropertyDescriptorCollection ctrlProperties = TypeDescriptor.GetProperties(control);
            foreach (PropertyDescriptor desc in ctrlProperties)
            {
                string nameCam = string.Format("Script_{0}", propertyName);
                // Either name matches, so whichever of the two comes first in the descriptor
                // collection is the one that is set.
                if (desc.Name == propertyName || desc.Name == nameCam)
                {
                    try
                    {
                        switch (desc.Name)
                        {
                            case "TabIndex":
                                int t = (int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromString(value.ToString());
                                desc.SetValue(control, t);
                                break;
                            case "Coordinates":
                                CoordinateSystem cs = (CoordinateSystem)((int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromString(value.ToString()));
                                desc.SetValue(control, cs);
                                break;
                            case "ShowType":
                                ShowType st = (ShowType)((int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromString(value.ToString()));
                                desc.SetValue(control, st);
                                break;
                            case "StartPage":
                                StartPage sp = (StartPage)((int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromString(value.ToString()));
                                desc.SetValue(control, sp);
                                break;
                            case "Font":
                                Font font = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromString(value.ToString());
                                desc.SetValue(control, font);
                                break;
                            case "Color":
                            case "BackColor":
                            case "ForeColor":
                            case "LinkColor":
                                {
                                    TypeConverter tc = TypeDescriptor.GetConverter(typeof(Color));
                                    Color color = Color.Black;
                                    // A Color value is used directly and a string is converted; a
                                    // value of any other type sets Black.
                                    if (value.GetType() == color.GetType())
                                    {
                                        color = (Color)value;
                                    }
                                    else if (value.GetType() == typeof(string))
                                    {
                                        color = (Color)tc.ConvertFromString(value.ToString());
                                    }
                                    desc.SetValue(control, color);
                                }
                                break;
                            case "Point_UNUSED":
                            case "Location_UNUSED":
                                Point pt = (Point)TypeDescriptor.GetConverter(typeof(Point)).ConvertFromString(value.ToString());
                                desc.SetValue(control, pt);
                                break;
                            case "Size_UNUSED":
                                Size sz = (Size)TypeDescriptor.GetConverter(typeof(Size)).ConvertFromString(value.ToString());
                                desc.SetValue(control, sz);
                                break;
                            case "Script_Items":
                                // The value must be a JArray here, or the cast throws and is
                                // traced; each element's ToString() becomes one string of the
                                // array.
                                JArray arr = (JArray)value;
                                string[] arrStr = new string[arr.Count];
                                int i = 0;
                                foreach (JToken tkn in arr)
                                {
                                    arrStr[i] = tkn.ToString();
                                    i++;
                                }
                                desc.SetValue(control, arrStr);
                                break;
                            case "Style":
                            case "ExStyle":
                            case "Anchors":
                                {
                                    // The value must already be a GridCheckBoxList. The change
                                    // handler is attached before it is set, so later edits on the
                                    // list are reported to ControlContainer.
                                    GridCheckBoxList obj = (GridCheckBoxList)value;
                                    obj.PropertyValueChanged += new PropertyValueChangedEventHandler(ControlContainer.GridCheckBoxList_PropertyValueChanged);
                                    desc.SetValue(control, obj);
                                }
                                break;
                            default:
                                // When a "Script_" counterpart exists, it is set first by a
                                // recursive call, where it can reach its own case such as
                                // "Script_Items". The matched property is then also set with the
                                // raw value, and a failure there is only traced.
                                if (ctrlProperties[nameCam] != null)
                                {
                                    SetSinglePropertyUndo(control, nameCam, value);
                                }

                                desc.SetValue(control, value);
                                break;
                        }

                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine(e.Message);
                    }
                    // The loop ends after the first matching descriptor, whether its set worked or
                    // not.
                    break;
                }

            }
        }

        public static Control CloneControl(Control control)
        {
            // A snapshot and a rebuild by the recorded base-type name; the properties are then
            // copied with SetControlProperties, so only those with serializable types carry over.
            ClipboardFormControl cfc = new ClipboardFormControl(control);
            Control ctrl = CreateControl(cfc.CtrlName, cfc.PartialName, "Object---2");
            SetControlProperties(ctrl, cfc.PropertyList);
            return ctrl;
        }

        public static IDataObject CopyControl2Ido(Control control)
        {
            ClipboardFormControl cfc = new ClipboardFormControl(control);
            DataObject dobj = new DataObject();
            // The snapshot is stored under the registered format's name; passing true lets the
            // data object offer it in formats it can convert to.
            dobj.SetData(ClipboardFormControl.Format.Name, true, cfc);

            return dobj;
        }

        /// <summary>
        /// Returns null when the data holds no snapshot under the registered format; otherwise
        /// rebuilds the control, optionally renames it as a copy, and syncs Script_Name to the
        /// final name.
        /// </summary>
        public static Control GetControlFromIdo(IDataObject ido, bool asCopy, ControlContainer formContainer = null)
        {
            Control ctrl = new Control();

            if (ido.GetDataPresent(ClipboardFormControl.Format.Name))
            {
                // The payload must be a ClipboardFormControl: as yields null for anything else,
                // and reading CtrlName then throws, with no try here.
                ClipboardFormControl cfc = ido.GetData(ClipboardFormControl.Format.Name) as ClipboardFormControl;
                ctrl = CreateControl(cfc.CtrlName, cfc.PartialName, "Control-Copy");
                SetControlProperties(ctrl, cfc.PropertyList);

                if (asCopy)
                {
                    // Example: "Label1" becomes "Label1Copy". If formContainer already has that
                    // name, suffixes 2 to 99 are tried in turn, giving "Label1Copy2" and so on; if
                    // all of them are taken, the name ends as "Label1Copy99" anyway.
                    string sName = ctrl.Name + "Copy";
                    ctrl.Name = sName;

                    if (formContainer != null)
                    {
                        // Only direct children of formContainer are checked; controls nested
                        // inside panels or group boxes are not compared.
                        foreach (var vCtrl in formContainer.Controls)
                        {
                            if (((Control)vCtrl).Name == sName)
                            {
                                for (int i = 2; i <= 99; i++)
                                {
                                    sName = ctrl.Name + i.ToString();
                                    bool chk = true;
                                    foreach (var vCtrl2 in formContainer.Controls)
                                    {
                                        if (((Control)vCtrl2).Name == sName)
                                        {
                                            chk = false;
                                            break;
                                        }
                                    }
                                    if (chk) { break; }
                                }
                                ctrl.Name = sName;
                                break;
                            }
                        }
                    }
                   
                }

                // Each test checks one Script type and copies the control's final Name, including
                // any copy suffix, into its Script_Name.
                if (ctrl is ScriptLabel)
                {
                    (ctrl as ScriptLabel).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptLink)
                {
                    (ctrl as ScriptLink).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptTextBox)
                {
                    (ctrl as ScriptTextBox).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptPictureBox)
                {
                    (ctrl as ScriptPictureBox).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptGroupBox)
                {
                    (ctrl as ScriptGroupBox).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptListBox)
                {
                    (ctrl as ScriptListBox).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptComboBox)
                {
                    (ctrl as ScriptComboBox).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptButton)
                {
                    (ctrl as ScriptButton).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptCheckBox)
                {
                    (ctrl as ScriptCheckBox).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptTreeView)
                {
                    (ctrl as ScriptTreeView).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptPanel)
                {
                    (ctrl as ScriptPanel).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptProgressBar)
                {
                    (ctrl as ScriptProgressBar).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptRichTextBox)
                {
                    (ctrl as ScriptRichTextBox).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptRadioButton)
                {
                    (ctrl as ScriptRadioButton).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptTrackBar)
                {
                    (ctrl as ScriptTrackBar).Script_Name = ctrl.Name;
                }
                if (ctrl is ScriptDatePicker)
                {
                    (ctrl as ScriptDatePicker).Script_Name = ctrl.Name;
                }
            }
            else
            {
                // Without the registered format nothing is rebuilt and the caller gets null.
                ctrl = null;
            }

            return ctrl;
        }
    }
}
