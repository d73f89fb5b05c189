namespace InstallDesigner.Controls
{
    using System.Windows.Forms;
    using System.ComponentModel;
    using InstallDesigner.Scripts;
    using InstallDesigner.Common;

    /// <summary>
    /// A derived class of RadioButton, used in the designer to SGui radio buttons. It allows to edit control-specific Properties.
    /// </summary>
    public class ScriptRadioButton : RadioButton, IScriptName
    {
        /// <summary>
        /// RadioButton's internal script name (used e.g. for naming Variables).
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
        /// Double click event.
        /// </summary>
        [Browsable(true),
        Category("Events"),
        Description("Event that occurs when the control is double clicked by the mouse."),
        DisplayName("OnDblClick"),
        TypeConverter(typeof(OnClickConverter))]
        public string OnDblClick { get; set; }

        /// <summary>
        /// OnDblClick event body containing script code - used for code generation.
        /// </summary>
        [Browsable(true),
        Category("Events (Advanced)"),
        Description("The Body of the OnDblClick event declared above."),
        DisplayName("OnDblClickBody"),
        Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ScriptData OnDblClickBody { get; set; }

        /// <summary>
        /// OnChange event.
        /// </summary>
        [Browsable(true),
        Category("Events"),
        Description("Event (notification) that occurs when the control is changed. The control's HWND will be waiting on its stack"),
        DisplayName("OnChange"),
        TypeConverter(typeof(OnClickConverter))]
        public string Script_OnChange { get; set; }

        /// <summary>
        /// OnChange event body containing script code - used for code generation.
        /// </summary>
        [Browsable(true),
        Category("Events (Advanced)"),
        Description("The Body of the OnChange event declared above."),
        DisplayName("OnChangeBody"),
        Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ScriptData Script_OnChangeBody { get; set; }

        /// <summary>
        /// Defines the Style of the RadioButton's instance.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("Style"),
        Description("Control's style."),
        Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList Style { get; set; }

        /// <summary>
        /// Defines the Ex Style of the RadioButton's instance.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("ExStyle"),
        Description("Control's Ex Style."),
        Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList ExStyle { get; set; }

        /// <summary>
        /// Defines Anchors of the RadioButton's instance.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("Anchors"),
        Description("Control's Anchors."),
        Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList Anchors { get; set; }

        /// <summary>
        /// Initializes a new instance of the ScriptRadioButton class.
        /// </summary>
        /// <param name="name">RadioButton's name to use.</param>
        public ScriptRadioButton(string name)
        {
            // The same string seeds the script name, the WinForms Name and the caption, so a new
            // control starts with all three equal; they can diverge afterwards because each is
            // edited separately.
            Script_Name = name;
            Name = name;
            Text = name;
        }

        /// <summary>
        /// Returns RadioButton's script name.
        /// </summary>
        /// <returns>String containing RadioButton's script name.</returns>
        public string GetScriptName()
        {
            // Returns the script name rather than Name, so renaming the control in the grid does
            // not change generated identifiers unless Script_Name is edited too.
            return Script_Name;
        }

        /// <summary>
        /// Creates RadioButton's string presentation to display in designer.
        /// </summary>
        /// <returns>String containing RadioButton's string presentation.</returns>
        public override string ToString()
        {
            // Quotes the caption so an empty or space-padded Text stays visible in the designer's
            // list, e.g. radio1 : RadioButton ("radio1").
            return string.Format("{0} : RadioButton (\"{1}\")", Name, Text);
        }
    }
}
