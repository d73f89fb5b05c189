/*
 * Gives a WinForms LinkLabel grid-editable script settings: a script name, an OnClick name with
 * its body, and style, extended style and anchor lists. Unlike the label wrapper it has no
 * double-click or change events. All of these are auto-properties that only hold values for the
 * grid.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

using InstallDesigner.Common;

namespace InstallDesigner.Controls
{
    public class ScriptLink : LinkLabel, IScriptName
    {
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
        /// Copies the name into Script_Name, Name and Text. Only Name and Text feed ToString, so a
        /// later Script_Name change does not show up there.
        /// </summary>
        public ScriptLink(String name)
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
        /// A link built with "link1" gives link1 : Link ("link1").
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} : Link (\"{1}\")", Name, Text);
        }
    }
}
