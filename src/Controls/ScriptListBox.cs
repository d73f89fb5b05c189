/*
 * Wraps a WinForms ListBox so a PropertyGrid can edit its script settings. These are a name;
 * click, double-click, change and key event names, each paired with a body; style, extended style
 * and anchor lists; and the list content. Content set through Script_Items is kept in _items and
 * copied into the ListBox's own Items, so the designer shows the entries. The selected-item and
 * item-index properties are stored values only and are never read from or pushed to the ListBox
 * selection.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

using InstallDesigner.Common;

namespace InstallDesigner.Controls
{
    public class ScriptListBox : ListBox, IScriptName
    {
        /// <summary>
        /// The array last given to Script_Items, kept by reference. The getter returns it and
        /// ToString counts it.
        /// </summary>
        private String[] _items;

        [Browsable(true)]
        [Category("General")]
        [Description("Name of the control (used e.g. for naming Events and Variables.")]
        [DisplayName("Name")]
        public string Script_Name
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events")]
        [Description("Event that occurs when the control is clicked by the mouse.")]
        [DisplayName("OnClick")]
        [TypeConverterAttribute(typeof(OnClickConverter))]
        public string Script_OnClick
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events (Advanced)")]
        [Description("The Body of the OnClick event declared above.")]
        [DisplayName("OnClickBody")]
        [Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
        public ScriptData Script_OnClickBody
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events")]
        [Description("Event that occurs when the control is double clicked by the mouse.")]
        [DisplayName("OnDblClick")]
        [TypeConverterAttribute(typeof(OnClickConverter))]
        public string OnDblClick
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events (Advanced)")]
        [Description("The Body of the OnDblClick event declared above.")]
        [DisplayName("OnDblClickBody")]
        [Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
        public ScriptData OnDblClickBody
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events")]
        [Description("Event (notification) that occurs when the control is changed. The control's HWND will be waiting on its stack")]
        [DisplayName("OnChange")]
        [TypeConverterAttribute(typeof(OnClickConverter))]
        public string Script_OnChange
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events (Advanced)")]
        [Description("The Body of the OnChange event declared above.")]
        [DisplayName("OnChangeBody")]
        [Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
        public ScriptData Script_OnChangeBody
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("General")]
        [DisplayName("Style")]
        [Description("Control's style.")]
        [Editor(typeof(GridCheckBoxListEditor), typeof(UITypeEditor))]
        public GridCheckBoxList Style
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("General")]
        [DisplayName("ExStyle")]
        [Description("Control's Ex Style.")]
        [Editor(typeof(GridCheckBoxListEditor), typeof(UITypeEditor))]
        public GridCheckBoxList ExStyle
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("General")]
        [DisplayName("Anchors")]
        [Description("Control's Anchors.")]
        [Editor(typeof(GridCheckBoxListEditor), typeof(UITypeEditor))]
        public GridCheckBoxList Anchors
        {
            get;
            set;
        }

        /// <summary>
        /// Entries added straight to the ListBox's Items collection are not seen by this property,
        /// and the next assignment wipes them.
        /// </summary>
        [Browsable(true)]
        [Category("General")]
        [DisplayName("Items")]
        [Description("Control's content.")]
        public String[] Script_Items
        {
            get { return _items; }
            set { setItems(value); }
        }

        /// <summary>
        /// Clears before adding, so each assignment replaces the list rather than appending.
        /// Setting {"a","b"} and then {"c"} leaves one entry. A null array just empties the list.
        /// Because the elements are copied in at assignment time, changing a slot of the stored
        /// array afterwards does not change what the ListBox shows.
        /// </summary>
        private void setItems(string[] value)
        {
            _items = value;
            Items.Clear();
            if (value != null)
            {
                Items.AddRange(value);
            }
        }

        /// <summary>
        /// Not linked to ListBox.SelectedItem. It keeps whatever the grid last set, even a string
        /// that is not in Script_Items.
        /// </summary>
        [Browsable(true)]
        [Category("General")]
        [DisplayName("SelectedItem")]
        [Description("Selected item from Control's content.")]
        public string Script_SelectedItem
        {
            get;
            set;
        }

        /// <summary>
        /// An int auto-property, so it starts at 0 and is not checked against the number of items.
        /// </summary>
        [Browsable(true)]
        [Category("General")]
        [DisplayName("ItemIndex")]
        [Description("Index of Selected item from Control's content.")]
        public int ItemIndex
        {
            get;
            set;
        }


        /// <summary>
        /// The key events follow the same name-plus-body pattern as the mouse events above, and
        /// each body is edited with ScriptEditor.
        /// </summary>
        [Browsable(true)]
        [Category("Events")]
        [Description("Event that occurs when the control receives key (character).")]
        [DisplayName("OnKeyDown")]
        [TypeConverterAttribute(typeof(OnClickConverter))]
        public string Script_OnKeyDown
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events (Advanced)")]
        [Description("The Body of the OnKeyDown event declared above.")]
        [DisplayName("OnKeyDownBody")]
        [Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
        public ScriptData Script_OnKeyDownBody
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events")]
        [Description("Event that occurs when the key is pressed inside this control.")]
        [DisplayName("OnKeyPress")]
        [TypeConverterAttribute(typeof(OnClickConverter))]
        public string Script_OnKeyPress
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events (Advanced)")]
        [Description("The Body of the OnKeyPress event declared above.")]
        [DisplayName("OnKeyPressBody")]
        [Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
        public ScriptData Script_OnKeyPressBody
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events")]
        [Description("Event that occurs when the control receives key (character).")]
        [DisplayName("OnKeyUp")]
        [TypeConverterAttribute(typeof(OnClickConverter))]
        public string Script_OnKeyUp
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Events (Advanced)")]
        [Description("The Body of the OnKeyUp event declared above.")]
        [DisplayName("OnKeyUpBOdy")]
        [Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
        public ScriptData Script_OnKeyUpBody
        {
            get;
            set;
        }

        /// <summary>
        /// Seeds Script_Name, Name and Text from one string. Script_Items stays null, so a new box
        /// shows no entries.
        /// </summary>
        public ScriptListBox(string name)
        {
            Script_Name = name;
            Name = name;
            Text = name;
        }

        public string GetScriptName()
        {
            return Script_Name;
        }

        /// <summary>
        /// Counts Script_Items, with null read as 0. A box named "list1" holding {"a","b","c"}
        /// gives list1 : ListBox (Items: 3).
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} : ListBox (Items: {1})", Name, Script_Items == null ? 0 : Script_Items.Length);
        }
    }
}
