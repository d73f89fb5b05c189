/*
 * Emits a control's visibility for both outputs from a bool in Value, with data as the control's
 * variable.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class VisiblePr : ScriptPr, IScriptInno, IScriptNsis
    {
        public VisiblePr() {
            Name = "Visible";
        } // End constructor

        string IScriptNsis.Definition(object data) {
            // The SW constants pass as arguments, not as format text, so their single braces print
            // unchanged.
            return string.Format("\tShowWindow {0} {1}", data.ToString(), (bool)Value ? "${SW_SHOW}" : "${SW_HIDE}");
        } // End function

        string IScriptInno.Definition(object data) {
            // The Inno form writes True or False.
            return string.Format("\t{0}.Visible := {1};", data.ToString(), (bool)Value ? "True" : "False");
        } // End function
    } // End class
} // End namespace
