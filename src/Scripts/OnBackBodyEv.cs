using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnBackBodyEv : ScriptPr, IScriptNsis
    {
        /// <summary>
        /// Value names the OnBack property it pairs with. The definition returns null.
        /// </summary>
        public OnBackBodyEv()
        {
            Name = "OnBackBody";
            Value = "OnBack";
        } // End constructor

        string IScriptNsis.Definition(object data)
        {
            return null;
        } // End function
    } // End class
} // End namespace
