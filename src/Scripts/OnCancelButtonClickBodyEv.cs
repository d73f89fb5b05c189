/*
 * Holds "OnCancelButtonClick", the same text OnCancelButtonClickEv uses as its Name, in Value; its
 * Inno definition returns null instead of script text.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnCancelButtonClickBodyEv : ScriptPr, IScriptInno
    {
        public OnCancelButtonClickBodyEv()
        {
            Name = "OnCancelButtonClickBody";
            Value = "OnCancelButtonClick";
        } // End constructor

        string IScriptInno.Definition(object data)
        {
            return null;
        } // End function
    } // End class
} // End namespace
