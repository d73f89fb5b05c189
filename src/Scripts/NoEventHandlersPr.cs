using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class NoEventHandlersPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// This property produces no script text for either system. It always yields an empty
        /// string.
        /// </summary>
        public NoEventHandlersPr() {
            Name = "Script_NoEventHandlers";
        } // End constructor

        string IScriptNsis.Definition(object data)
        {
            return string.Empty;
        } // End function

        string IScriptInno.Definition(object data)
        {
            return string.Empty;
        } // End function
    } // End class
} // End namespace
