/*
 * Carries "Script_OnClick", which matches the Name set by OnClickEv, as its Value, and returns
 * null from both the Inno and NSIS definitions instead of script text.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnClickBodyEv : ScriptPr, IScriptInno, IScriptNsis
    {
        public OnClickBodyEv()
        {
            Name = "Script_OnClickBody";
            Value = "Script_OnClick";
        } // End constructor

        string IScriptNsis.Definition(object data)
        {
            return null;
        } // End function

        string IScriptInno.Definition(object data)
        {
            return null;
        } // End function
    } // End class
} // End namespace
