using System;
using System.Windows.Forms;
using System.ComponentModel;
using InstallDesigner.Common;

namespace InstallDesigner.Controls
{
    /// <summary>
    /// group box control with properties according to NSIS Scripting language
    /// </summary>
    public class ScriptGroupBox : GroupBox, IScriptName
    {                
                
        /// <summary>
        /// name of the component
        /// </summary>
        [Browsable(true), Category("General"), Description("Name of the control (used e.g. for naming Events and Variables."), DisplayName("Name")]
        public string Script_Name { get; set; }

        /// <summary>
        /// OnClick declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event that occurs when the control is clicked by the mouse."), DisplayName("OnClick")]        
        [TypeConverter(typeof(OnClickConverter))]
        public string Script_OnClick { get; set; }

        /// <summary>
        /// OnClick body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnClick event declared above."), DisplayName("OnClickBody")]
        [Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        public ScriptData Script_OnClickBody { get; set; }

        /// <summary>
        /// OnChange declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event (notification) that occurs when the control is changed. The control's HWND will be waiting on its stack"), DisplayName("OnChange")]
        [TypeConverter(typeof(OnClickConverter))]
        public string Script_OnChange { get; set; }

        /// <summary>
        /// OnChange body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnChange event declared above."), DisplayName("OnChangeBody")]
        [Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ScriptData Script_OnChangeBody { get; set; }
                
        /// <summary>
        /// property Style in NSIS enumeration format
        /// </summary>
        [Browsable(true), Category("General"), Description("Control's style."), DisplayName("Style")]
        [Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList Style { get; set; }

        /// <summary>
        /// property ExStyle in NSIS enumeration format
        /// </summary>
        [Browsable(true), Category("General"), Description("Control's Ex Style."), DisplayName("ExStyle")]
        [Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList ExStyle { get; set; }

        /// <summary>
        /// property Anchors in NSIS enumeration format
        /// </summary>
        [Browsable(true), Category("General"), Description("Control's Anchors."), DisplayName("Anchors")]
        [Editor(typeof(GridCheckBoxListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridCheckBoxList Anchors { get; set; }
        
        /// <summary>
        /// constructor - initialize new instance
        /// </summary>
        /// <param name="name">name of the group box </param>
        public ScriptGroupBox(string name) : base()
        {
            // The constructor sets Script_Name, Name and Text from one argument. After that,
            // script renames touch only Script_Name.
            Script_Name = name;
            // Name stays the WinForms identity and is what ToString prints.
            this.Name = name;
            // The caption starts as the name so the group's frame is labelled on the design
            // surface. Styles, anchors and event bodies stay null until edited.
            this.Text = name;
        }

        #region Data Getters

        /// <summary>
        /// simple - get the name the component should have in the properties window
        /// </summary>
        public string GetScriptName()
        {
            // This returns the script-facing name used in the properties window, not Control.Name.
            return Script_Name;
        }
                
        #endregion

        #region Overrides
        /// <summary>
        /// This gives a short label for lists, showing the group's current caption beside its
        /// WinForms name.
        /// </summary>
        public override string ToString()
        {
            // Example: a group box named "Group1" with its caption unchanged renders as Group1 :
            // GroupBox ("Group1").
            return String.Format("{0} : GroupBox (\"{1}\")", Name, Text);
        }
        #endregion
    }
}
