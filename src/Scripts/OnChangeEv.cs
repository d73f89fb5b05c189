/*
 * Emits an NSD_OnChange line binding the control variable in data to the callback named by Value,
 * for the NSIS output.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnChangeEv : ScriptPr, IScriptNsis
    {
        public OnChangeEv()
        {
            Name = "Script_OnChange";
        } // End constructor

        string IScriptNsis.Definition(object data)
        {
            if (Value == null)
                return string.Empty;

            // Doubled braces print literal braces, e.g. "\t${NSD_OnChange} X Cb"; a null Value
            // returns empty.
            return string.Format("\t${{NSD_OnChange}} {0} {1}", data.ToString(), Value.ToString());
        } // End function
    } // End class
} // End namespace
