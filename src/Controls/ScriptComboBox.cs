using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using InstallDesigner.Common;

namespace InstallDesigner.Controls
{
    /// <summary>
    /// combo box control with properties according to NSIS Scripting language
    /// </summary>
    public class ScriptComboBox : ComboBox, IScriptName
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
        /// OnDblClick declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event that occurs when the control is double clicked by the mouse."), DisplayName("OnDblClick")]        
        [TypeConverter(typeof(OnClickConverter))]
        public string OnDblClick { get; set; }

        /// <summary>
        /// OnDblClick body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnDblClick event declared above."), DisplayName("OnDblClickBody")]
        [Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        public ScriptData OnDblClickBody { get; set; }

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
        /// content of the control
        /// </summary>
        [Browsable(true), Category("General"), Description("Control's content."), DisplayName("Items")]        
        public string[] Script_Items { get; set; }

        /// <summary>
        /// selected item 
        /// </summary>
        [Browsable(true), Category("General"), Description("Selected item from Control's content."), DisplayName("SelectedItem")]                
        public string Script_SelectedItem { get; set; }
        

        /// <summary>
        /// index of the selected item - no direct index in the NSIS script for Combo Box
        /// </summary>
        [Browsable(true), Category("General"), Description("Index of Selected item from Control's content."), DisplayName("ItemIndex")]                        
        public int ItemIndex { get; set; }

        /// <summary>
        /// OnKeyDown declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event that occurs when the control receives key (character)."), DisplayName("OnKeyDown")]        
        [TypeConverter(typeof(OnClickConverter))]
        public string Script_OnKeyDown { get; set; }

        /// <summary>
        /// OnKeyDown body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnKeyDown event declared above."), DisplayName("OnKeyDownBody")]
        [Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        public ScriptData Script_OnKeyDownBody { get; set; }

        /// <summary>
        /// OnKeyPress declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event that occurs when the key is pressed inside this control."), DisplayName("OnKeyPress")]        
        [TypeConverter(typeof(OnClickConverter))]
        public string Script_OnKeyPress { get; set; }

        /// <summary>
        /// OnKeyPress body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnKeyPress event declared above."), DisplayName("OnKeyPressBody")]
        [Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        public ScriptData Script_OnKeyPressBody { get; set; }

        /// <summary>
        /// OnKeyUp declaration line
        /// </summary>
        [Browsable(true), Category("Events"), Description("Event that occurs when the control receives key (character)."), DisplayName("OnKeyUp")]        
        [TypeConverter(typeof(OnClickConverter))]
        public string Script_OnKeyUp { get; set; }

        /// <summary>
        /// OnKeyUp body
        /// </summary>
        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnKeyUp event declared above."), DisplayName("OnKeyUpBody")]
        [Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        public ScriptData Script_OnKeyUpBody { get; set; }        

        /// <summary>
        /// combo box mode
        /// </summary>
        [Browsable(true), Category("General"), Description("Defines how the control looks and behaves."), DisplayName("Mode")]
        [TypeConverter(typeof(ScriptEnumConverter))]        
        public ComboBoxMode Mode { get; set; }

        /// <summary>
        /// constructor - initialize new instance
        /// </summary>
        /// <param name="name">name of the combo box</param>
        public ScriptComboBox(string name) : base()
        {
            // The constructor sets Script_Name, Name and Text from one argument. Only Script_Name
            // is edited through the grid afterwards, so Name can go stale.
            Script_Name = name;
            // Name stays the WinForms identity and is what ToString prints, independent of later
            // script renames.
            this.Name = name;
            // Text starts equal to the name. Script_Items, Script_SelectedItem and the event
            // bodies are left null, and ItemIndex starts at 0, the default for an int. Nothing
            // here keeps ItemIndex, Script_SelectedItem and Script_Items consistent with each
            // other.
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
        /// This label reports the mode and the number of script items, not the WinForms Items
        /// collection. Those are separate lists, and the native Items collection is not filled from
        /// Script_Items here.
        /// </summary>
        public override string ToString()
        {
            // A null Script_Items is shown as a count of 0, so a new combo box formats without
            // throwing. Example: a box named "Combo1" with three script items renders as Combo1 :
            // ComboBox (<mode>, Items: 3).
            return String.Format("{0} : ComboBox ({1}, Items: {2})", Name, Mode.ToString(), Script_Items == null ? "0" : Script_Items.Length.ToString());
        }
        #endregion
    }
}
