using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class TabIndexPr : ScriptPr, IScriptInno, IScriptNsis
    {
        /// <summary>
        /// Tab order is kept in the designer only; both systems always get an empty string.
        /// </summary>
        public TabIndexPr() {
            Name = "TabIndex";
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
