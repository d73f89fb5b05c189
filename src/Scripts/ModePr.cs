using System;

namespace InstallDesigner.Scripts {
    // Mode
    [Serializable]
    public class ModePr : ScriptPr, IScriptInno, IScriptNsis
    {
        public ModePr()
        {
            Name = "Mode";
        } // End constructor

        /// <summary>
        /// The raw value text is passed through unchanged to both systems; a null Value throws
        /// here.
        /// </summary>
        string IScriptNsis.Definition(object data)
        {
            return Value.ToString();
        } // End function

        string IScriptInno.Definition(object data)
        {
            return Value.ToString();
        } // End function
    } // End class
} // End namespace
