using System;
using System.Windows.Forms;
using System.ComponentModel;
using InstallDesigner.Common;

namespace InstallDesigner.Controls
{
    /// <summary>
    /// date picker control with properties according to NSIS Scripting language
    /// </summary>
    public class ScriptDatePicker : DateTimePicker, IScriptName
    {                
                
        /// <summary>
        /// name of the component
        /// </summary>
        [Browsable(true), Category("General"), Description("Name of the control (used e.g. for naming Events and Variables."), DisplayName("Name")]
        public string Script_Name { get; set; }        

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
        /// constructor - initialize new instance
        /// </summary>
        /// <param name="name">name of the date picker</param>
        public ScriptDatePicker(string name) : base()
        {
            // Unlike the other script controls, the constructor does not set Text here, because a
            // date picker's caption is its date value.
            Script_Name = name;
            // Name is the WinForms identity and is what ToString prints. Style and ExStyle stay
            // null until edited in the grid.
            this.Name = name;            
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
        /// This label shows the picker's current value instead of a caption.
        /// </summary>
        public override string ToString()
        {
            // Value.ToString uses the current culture, so the same value can read differently on
            // different machines. This text is for display only and should not be parsed.
            return String.Format("{0} : DatePicker ({1})", Name, Value.ToString());
        }
        #endregion
    }
}
