/*
 * Emits an nsDialogs::OnBack registration line for the NSIS output, using Value as the callback
 * name; data is not used.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnBackEv : ScriptPr, IScriptNsis
    {
        public OnBackEv()
        {
            Name = "OnBack";
        } // End constructor

        string IScriptNsis.Definition(object data)
        {
            // A null Value registers nothing and returns an empty string.
            if (Value == null)
                return string.Empty;

            return string.Format("\tnsDialogs::OnBack {0}", Value.ToString());
        } // End function
    } // End class
} // End namespace
