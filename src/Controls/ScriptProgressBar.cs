/*
 * Wraps a WinForms ProgressBar so a PropertyGrid can edit its script settings. These are a name,
 * click and change event names with their bodies, style, extended style and anchor lists, and a
 * state and a bar style, each edited as an enum. All of them are auto-properties that only hold
 * values for the grid. None is passed on to the base bar, which keeps its own Minimum, Maximum and
 * drawing.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

using InstallDesigner.Common;



namespace InstallDesigner.Controls
{
    public class ScriptProgressBar : ProgressBar, IScriptName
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
        /// This Style is a GridCheckBoxList and hides the ProgressBar's own Style property when
        /// used through this class. The bar-style enum is kept in ProgressBarStyle instead.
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

        [Browsable(true)]
        [Category("General")]
        [Description("Control's State.")]
        [DisplayName("State")]
        [TypeConverter(typeof(EnumConverter))]
        public ProgressBarState ProgressBarState
        {
            get;
            set;
        }

        /// <summary>
        /// Separate from the base control's style, so changing it in the grid does not change how
        /// the bar draws. It starts at the enum's zero value, Blocks.
        /// </summary>
        [Browsable(true)]
        [Category("General")]
        [Description("Control's Style.")]
        [DisplayName("ProgressBarStyle")]
        [TypeConverter(typeof(EnumConverter))]
        public ProgressBarStyle ProgressBarStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Seeds Script_Name, Name and Text from one string. Minimum and Maximum keep the base
        /// control's defaults.
        /// </summary>
        public ScriptProgressBar(string name)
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
        /// Reads Minimum and Maximum from the base bar. With the defaults, a bar named "bar1" gives
        /// bar1 : ProgressBar (Blocks, 0-100).
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} : ProgressBar ({1}, {2}-{3})", Name, ProgressBarStyle.ToString(), Minimum, Maximum);
        }
    }
}
