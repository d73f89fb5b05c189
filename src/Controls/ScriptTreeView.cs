namespace InstallDesigner.Controls
{
    using System.Windows.Forms;
    using System.ComponentModel;
    using InstallDesigner.Scripts;
    using InstallDesigner.Common;

    /// <summary>
    /// A derived class of TreeView, used in the designer to SGui tree control. It allows to edit control-specific Properties.
    /// </summary>
    public class ScriptTreeView : TreeView, IScriptName
    {
        /// <summary>
        /// TreeView's internal script name (used e.g. for naming Variables).
        /// </summary>
        [Browsable(true),
        Category("General"),
        Description("Name of the control (used e.g. for naming Events and Variables."),
        DisplayName("Name")]
        public string Script_Name { get; set; }

        /// <summary>
        /// Click event
        /// </summary>
        [Browsable(true),
        Category("Events"),
        Description("Event that occurs when the control is clicked by the mouse."),
        DisplayName("OnClick"),
        TypeConverter(typeof(OnClickConverter))]
        public string Script_OnClick { get; set; }

        /// <summary>
        /// OnClick event body containing script code - used for code generation.
        /// </summary>
        [Browsable(true),
        Category("Events (Advanced)"),
        Description("The Body of the OnClick event declared above."),
        DisplayName("OnClickBody"),
        Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ScriptData Script_OnClickBody { get; set; }

        /// <summary>
        /// Initializes a new instance of the ScriptTreeView class.
        /// </summary>
        /// <param name="name">TreeView's name to use.</param>
        public ScriptTreeView(string name)
        {
            // Text is set for consistency with the other controls, although a tree view shows no
            // caption of its own.
            Script_Name = name;
            Name = name;
            Text = name;
        }

        /// <summary>
        /// Returns TreeView's script name.
        /// </summary>
        /// <returns>String containing TreeView's script name.</returns>
        public string GetScriptName()
        {
            // Returns the script name used for generated identifiers.
            return Script_Name;
        }

        /// <summary>
        /// Creates TreeView's string presentation to display in designer.
        /// </summary>
        /// <returns>String containing TreeView's string presentation.</returns>
        public override string ToString()
        {
            // Same format as the other controls so entries line up in the designer's list.
            return string.Format("{0} : TreeView (\"{1}\")", Name, Text);
        }
    }
}
