/*
 * Picks a transparent-redraw macro line for the NSIS output by comparing data's text with three
 * control type names.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class GiRedrawPr : ScriptPr, IScriptNsis
    {
        public GiRedrawPr() {
            Name = "Script_GiRedraw";
        }

        /// <summary>
        /// Here data is compared as a type name and the macro gets no argument; each result is a
        /// comment line and a macro line joined by \n.
        /// </summary>
        string IScriptNsis.Definition(object data)
        {
            // Allow transparent redrawing if the proper typename is given.
            if (data.ToString() == "Label")
                return string.Format("\t# Apply transparent redrawing to control\n\t${{GraphicalInstallerRedrawLabel}}");
            if (data.ToString() == "CheckBox")
                return string.Format("\t# Apply transparent redrawing to control\n\t${{GraphicalInstallerRedrawCheckBox}}");
            if (data.ToString() == "RadioButton")
                return string.Format("\t# Apply transparent redrawing to control\n\t${{GraphicalInstallerRedrawRadioButton}}");

            // The comparisons are exact and case-sensitive, so "label" or any other type name
            // returns an empty string.
            return string.Empty;
        } // End function
    } // End class
} // End namespace
