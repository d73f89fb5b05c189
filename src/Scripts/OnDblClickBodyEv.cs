using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnDblClickBodyEv : ScriptPr, IScriptInno
    {
        /// <summary>
        /// Value names the OnDblClick property it belongs to. The definition returns null.
        /// </summary>
        public OnDblClickBodyEv()
        {
            Name = "OnDblClickBody";
            Value = "OnDblClick";
        } // End constructor

        string IScriptInno.Definition(object data)
        {
            return null;
        } // End function
    } // End class
} // End namespace
