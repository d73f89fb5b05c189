using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnChangeBodyEv : ScriptPr, IScriptNsis
    {
        /// <summary>
        /// Value names the Script_OnChange property this body pairs with. NSIS output is null.
        /// </summary>
        public OnChangeBodyEv()
        {
            Name = "Script_OnChangeBody";
            Value = "Script_OnChange";
        } // End constructor

        string IScriptNsis.Definition(object data)
        {
            return null;
        } // End function
    } // End class
} // End namespace
