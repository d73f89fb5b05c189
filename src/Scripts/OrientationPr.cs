using System;

using InstallDesigner.Controls;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OrientationPr : ScriptPr, IScriptNsis
    {
        public OrientationPr()
        {
            Name = "Orientation";
        } // End constructor

        /// <summary>
        /// Orientation produces no NSIS line; the result is always empty.
        /// </summary>
        string IScriptNsis.Definition(object data)
        {
            return string.Empty;
        } // End function
    } // End class
} // End namespace
