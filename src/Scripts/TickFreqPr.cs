using System;

using InstallDesigner.Controls;

namespace InstallDesigner.Scripts {
    // TickFrequency
    [Serializable]
    public class TickFreqPr : ScriptPr, IScriptNsis
    {
        public TickFreqPr()
        {
            Name = "TickFrequency";
        } // End constructor

        string IScriptNsis.Definition(object data)
        {
            // data is the control's variable, followed by this property's value.
            return string.Format("\t${{NSD_TrackBar_SetTicFreq}} {0} {1}", data.ToString(), Value);
        } // End function
    } // End class
} // End namespace
