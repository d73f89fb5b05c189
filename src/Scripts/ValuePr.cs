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
            // The emitted line carries only data as its argument.
            return string.Format("\t${{NSD_TrackBar_SetPos}} {0}", data.ToString());
        } // End function
    } // End class
} // End namespace
