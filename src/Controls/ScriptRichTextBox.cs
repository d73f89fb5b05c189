namespace InstallDesigner.Controls
{
    using System.Windows.Forms;
    using System.ComponentModel;
    using InstallDesigner.Scripts;
    using InstallDesigner.Common;

    /// <summary>
    /// A derived class of RichTextBox, used in the designer to SGui RTF editbox. It allows to edit control-specific Properties.
    /// </summary>
    public class ScriptRichTextBox : RichTextBox, IScriptName
    {
        /// <summary>
        /// RichTextBox's internal script name (used e.g. for naming Variables).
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
        /// Defines the Style of the RichTextBox's instance.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("Style"),
        Description("Control's style."),
        Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList Style { get; set; }

        /// <summary>
        /// Defines the Ex Style of the RichTextBox's instance.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("ExStyle"),
        Description("Control's Ex Style."),
        Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList ExStyle { get; set; }

        /// <summary>
        /// Defines Anchors of the RichTextBox's instance.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("Anchors"),
        Description("Control's Anchors."),
        Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList Anchors { get; set; }

        /// <summary>
        /// Backing copy of the RTF markup as the user set it; Rtf on the base control may normalise
        /// the text, so this keeps the exact value for code generation.
        /// </summary>
        string _rtfText;
        /// <summary>
        /// Contains Text of the control stored in RTF format.
        /// </summary>
        [Browsable(true),
        Category("General"),
        DisplayName("RTF Text"),
        Description("RTF Text to set in the control.")]
        public string RTFText
        {
            // Returns the stored string, not the control's current Rtf, so edits typed into the
            // control at design time are not reflected here.
            get { return _rtfText; }
            set { setRtf(value); }
        }

        private void setRtf(string value)
        {
            // Stored before assigning Rtf, so the backing value is kept even if the control
            // rejects or rewrites the markup.
            _rtfText = value;
            // Pushing the markup into the control makes the designer surface show the formatted
            // text; malformed RTF raises here, from the setter.
            Rtf = _rtfText;
        }

        /// <summary>
        /// Initializes a new instance of the ScriptRichTextBox class.
        /// </summary>
        /// <param name="name">RichTextBox's name to use.</param>
        public ScriptRichTextBox(string name)
        {
            // All three names start equal; the RTF content stays empty until RTFText is set, so
            // ToString shows "-".
            Script_Name = name;
            Name = name;
            Text = name;
        }

        /// <summary>
        /// Returns RichTextBox's script name.
        /// </summary>
        /// <returns>String containing RichTextBox's script name.</returns>
        public string GetScriptName()
        {
            // Code generation reads this name, not the WinForms Name.
            return Script_Name;
        }

        /// <summary>
        /// Creates RichTextBox's string presentation to display in designer.
        /// </summary>
        /// <returns>String containing RichTextBox's string presentation.</returns>
        public override string ToString()
        {
            // Shows only whether RTF content exists, since raw RTF markup would be unreadable in a
            // one-line list, e.g. rich1 : RichTextBox (RTF).
            return string.Format("{0} : RichTextBox ({1})", Name, string.IsNullOrEmpty(RTFText) ? "-" : "RTF");
        }
    }
}
