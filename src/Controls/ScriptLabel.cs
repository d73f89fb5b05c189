/*
 * Wraps a WinForms Label so a PropertyGrid can show and edit a designed label's script settings: a
 * script name, click, double-click and change event names each paired with a body, and style,
 * extended style and anchor flag lists. The System.ComponentModel attributes on each property set
 * its grid category, caption and help text, and pick the converter or editor used to change it.
 * These are plain auto-properties with no effect on how the label draws. Only the constructor ties
 * the script name to the control's own Name and Text.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

using InstallDesigner.Common;

namespace InstallDesigner.Controls
{
    public class ScriptLabel : Label, IScriptName
    {
        /// <summary>
        /// Kept apart from Control.Name. Setting Script_Name after construction leaves Name, Text
        /// and the ToString output unchanged.
        /// </summary>
        [Browsable(true)]
        [Category("General")]
        [Description("Name of the control (used e.g. for naming Events and Variables.")]
        [DisplayName("Name")]
        public string Script_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Holds only the event's name. The code it runs is kept separately in Script_OnClickBody,
        /// and neither is connected to the label's own Click event here.
        /// </summary>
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

        /// <summary>
        /// Style, ExStyle and Anchors start out null because the constructor creates no
        /// GridCheckBoxList, so code reading them must allow for an unset list.
        /// </summary>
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
        /// Seeds the script name, the WinForms Name and the shown caption from one string, so a
        /// label created with "label1" displays "label1".
        /// </summary>
        public ScriptLabel(string name)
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
        /// Builds a one-line summary from Name and Text. A label built with "label1" gives label1 :
        /// Label ("label1").
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} : Label (\"{1}\")", Name, Text);
        }
    }
}
