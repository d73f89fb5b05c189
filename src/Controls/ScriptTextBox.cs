namespace InstallDesigner.Controls
{
    using System.Windows.Forms;
    using System.ComponentModel;
    using InstallDesigner.Scripts;
    using InstallDesigner.Common;

    /// <summary>
    /// A derived class of TextBox, used in the designer to SGui standard editbox. It allows to edit control-specific Properties.
    /// </summary>
    public class ScriptTextBox : TextBox, IScriptName
    {
        /// <summary>
        /// Definies control's name (used e.g. for naming Variables)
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
        /// Defines the Style of the TextBox's instance.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("Style"),
        Description("Control's style."),
        Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList Style { get; set; }

        /// <summary>
        /// Defines the Ex Style of the TextBox's instance.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("ExStyle"),
        Description("Control's Ex Style."),
        Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList ExStyle { get; set; }
        /// <summary>
        /// Defines Anchors of the TextBox's instance.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("Anchors"),
        Description("Control's Anchors."),
        Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList Anchors { get; set; }

        /// <summary>
        /// Key down event.
        /// </summary>
        [Browsable(true),
        Category("Events"),
        Description("Event that occurs when the control receives key (character)."),
        DisplayName("OnKeyDown"),
        TypeConverter(typeof(OnClickConverter))]
        public string Script_OnKeyDown { get; set; }

        /// <summary>
        /// OnKeyDown event body containing script code - used for code generation.
        /// </summary>
        [Browsable(true),
        Category("Events (Advanced)"),
        Description("The Body of the OnKeyDown event declared above."),
        DisplayName("OnKeyDownBody"),
        Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ScriptData Script_OnKeyDownBody { get; set; }

        /// <summary>
        /// Key pressed event.
        /// </summary>
        [Browsable(true),
        Category("Events"),
        Description("Event that occurs when the key is pressed inside this control."),
        DisplayName("OnKeyPress"),
        TypeConverter(typeof(OnClickConverter))]
        public string Script_OnKeyPress { get; set; }

        /// <summary>
        /// OnKeyPress event body containing script code - used for code generation.
        /// </summary>
        [Browsable(true),
        Category("Events (Advanced)"),
        Description("The Body of the OnKeyPress event declared above."),
        DisplayName("OnKeyPressBody"),
        Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ScriptData Script_OnKeyPressBody { get; set; }

        /// <summary>
        /// Key up event.
        /// </summary>
        [Browsable(true),
        Category("Events"),
        Description("Event that occurs when the control receives key (character)."),
        DisplayName("OnKeyUp"),
        TypeConverter(typeof(OnClickConverter))]
        public string Script_OnKeyUp { get; set; }

        /// <summary>
        /// OnKeyUp event body containing script code - used for code generation.
        /// </summary>
        [Browsable(true),
        Category("Events (Advanced)"),
        Description("The Body of the OnKeyUp event declared above."),
        DisplayName("OnKeyUpBody"),
        Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ScriptData Script_OnKeyUpBody { get; set; }

        /// <summary>
        /// Mode of the control. Mainly used to generate different code for Styles.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("Mode"),
        Description("Defines how the control looks and behaves."),
        TypeConverter(typeof(ScriptEnumConverter))]
        public TextBoxMode Mode { get; set; }

        /// <summary>
        /// Initializes a new instance of the ScriptTextBox class.
        /// </summary>
        /// <param name="name">TextBox's name to use.</param>
        public ScriptTextBox(string name)
        {
            // The caption is seeded with the name, so a fresh text box shows its own name as
            // content until edited.
            Script_Name = name;
            Name = name;
            Text = name;
        }

        /// <summary>
        /// Returns TextBox's script name.
        /// </summary>
        /// <returns>String containing TextBox's script name.</returns>
        public string GetScriptName()
        {
            // Returns the script name that generated variables and events are built from.
            return Script_Name;
        }

        /// <summary>
        /// Creates TextBox's string presentation to display in designer.
        /// </summary>
        /// <returns>String containing TextBox's string presentation.</returns>
        public override string ToString()
        {
            // Text is quoted so empty content shows as "" rather than disappearing, e.g. edit1 :
            // TextBox ("edit1").
            return string.Format("{0} : TextBox (\"{1}\")", Name, Text);
        }
    }
}
