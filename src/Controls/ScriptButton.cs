/*
 * Defines a Windows Forms button for the designer that exposes script settings in the property
 * grid. These are a script name, OnClick and OnChange handler names with their bodies, and the
 * Style, ExStyle and Anchors flag sets. The flag sets are edited through the
 * GridCheckBoxListEditor drop-down. GetScriptName returns the value shown as Name in the grid.
 */
using InstallDesigner.Common;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace InstallDesigner.Controls
{
    public class ScriptButton : Button, IScriptName
    {
        /// <summary>
        /// DisplayName shows this as Name in the grid, separate from the control's own Name
        /// property.
        /// </summary>
        [Browsable(true), Category("General"), Description("Name of the control (used e.g. for naming Events and Variables."), DisplayName("Name")]
        public string Script_Name { get; set; }

        [Browsable(true), Category("Events"), Description("Event that occurs when the control is clicked by the mouse."), DisplayName("OnClick"), TypeConverter(typeof(OnClickConverter))]
        public string Script_OnClick { get; set; }

        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnClick event declared above."), DisplayName("OnClickBody"), Editor(typeof(InstallDesigner.Common.ScriptEditor), typeof(UITypeEditor))]
        public InstallDesigner.Common.ScriptData Script_OnClickBody { get; set; }

        [Browsable(true), Category("Events"), Description("Event (notification) that occurs when the control is changed. The control's HWND will be waiting on its stack"), DisplayName("OnChange"), TypeConverter(typeof(OnClickConverter))]
        public string Script_OnChange { get; set; }

        [Browsable(true), Category("Events (Advanced)"), Description("The Body of the OnChange event declared above."), DisplayName("OnChangeBody"), Editor(typeof(InstallDesigner.Common.ScriptEditor), typeof(UITypeEditor))]
        public InstallDesigner.Common.ScriptData Script_OnChangeBody { get; set; }
        
        /// <summary>
        /// Only Style also has ExpandableObjectConverter, so it alone can be expanded in the grid.
        /// </summary>
        [Browsable(true), Category("General"), DisplayName("Style"), Description("Control's style."), Editor(typeof(GridCheckBoxListEditor), typeof(UITypeEditor)), TypeConverter(typeof(ExpandableObjectConverter))]
        public GridCheckBoxList Style { get; set; }

        [Browsable(true), Category("General"), DisplayName("ExStyle"), Description("Control's Ex Style."), Editor(typeof(GridCheckBoxListEditor), typeof(UITypeEditor))]
        public GridCheckBoxList ExStyle { get; set; }

        [Browsable(true), Category("General"), DisplayName("Anchors"), Description("Control's Anchors."), Editor(typeof(GridCheckBoxListEditor), typeof(UITypeEditor))]
        public GridCheckBoxList Anchors { get; set; }
                

        /// <summary>
        /// The three flag sets start null, and GridCheckBoxListEditor returns a null value
        /// unchanged, so they have to be assigned before they can be edited.
        /// </summary>
        public ScriptButton(string name)
        {
            // The same name goes to the script name, the control Name and the caption, so they
            // match until changed separately.
            Script_Name = name;
            Name = name;
            Text = name;            
        }

        public string GetScriptName()
        {
            return Script_Name;
        }

        public override string ToString()
        {
            // E.g. name "btn1" with the caption unchanged gives btn1 : Button ("btn1").
            return $"{Name} : Button (\"{Text}\")";
        }
    }
}
