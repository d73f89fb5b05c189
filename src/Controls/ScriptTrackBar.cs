namespace InstallDesigner.Controls
{
    using System.Windows.Forms;
    using System.ComponentModel;
    using InstallDesigner.Scripts;
    using InstallDesigner.Common;

    /// <summary>
    /// A derived class of TrackBar, used in the designer to SGui trackbar. It allows to edit control-specific Properties.
    /// </summary>
    public class ScriptTrackBar : TrackBar, IScriptName
    {
        /// <summary>
        /// TrackBar's internal script name (used e.g. for naming Variables).
        /// </summary>
        [Browsable(true),
        Category("General"),
        Description("Name of the control (used e.g. for naming Events and Variables."),
        DisplayName("Name")]
        public string Script_Name { get; set; }

        /// <summary>
        /// Defines the Style of the TrackBar's instance.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("Style"),
        Description("Control's style."),
        Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList Style { get; set; }

        /// <summary>
        /// Defines the Ex Style of the TrackBar's instance.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("ExStyle"),
        Description("Control's Ex Style."),
        Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList ExStyle { get; set; }

        /// <summary>
        /// Initializes a new instance of the ScriptTrackBar class.
        /// </summary>
        /// <param name="name">TrackBar's name to use.</param>
        public ScriptTrackBar(string name)
        {
            // Unlike the other controls, no Text is seeded, as a track bar has no caption to show.
            Script_Name = name;
            // Name mirrors the script name only at creation; later edits to either are
            // independent.
            Name = name;            
        }

        /// <summary>
        /// Returns TrackBar's script name.
        /// </summary>
        /// <returns>String containing TrackBar's script name.</returns>
        public string GetScriptName()
        {
            // Returns the script name used for generated identifiers.
            return Script_Name;
        }

        /// <summary>
        /// Creates TrackBar's string presentation to display in designer.
        /// </summary>
        /// <returns>String containing TrackBar's string presentation.</returns>
        public override string ToString()
        {
            // Summarises orientation and range instead of text, e.g. slider1 : TrackBar
            // (Horizontal, 0-10).
            return string.Format("{0} : TrackBar ({1}, {2}-{3})", 
                Name, Orientation.ToString(), Minimum, Maximum);
        }
    }
}
