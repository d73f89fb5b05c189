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
            // The emitted line carries only data as its argument.
            return string.Format("\t${{NSD_TrackBar_SetTicFreq}} {0}", data.ToString());
        } // End function
    } // End class
} // End namespace
