using System;

using InstallDesigner.Controls;

namespace InstallDesigner.Scripts {
    // Value
    [Serializable]
    public class ValuePr : ScriptPr, IScriptNsis
    {
        public ValuePr()
        {
            Name = "Value";
        } // End constructor

        string IScriptNsis.Definition(object data)
        {
            // data is the control's variable, followed by this property's value.
            return string.Format("\t${{NSD_TrackBar_SetPos}} {0} {1}", data.ToString(), Value);
        } // End function
    } // End class
} // End namespace
