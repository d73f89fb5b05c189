/*
 * Turns the checked anchor names in a GridCheckBoxList into one Anchors assignment line for the
 * IScriptInno output, with data supplying the control's variable name.
 */
using System;
using System.Collections.Generic;

using InstallDesigner.Controls;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class AnchorsPr : ScriptPr, IScriptInno
    {
        public AnchorsPr() {
            Name = "Anchors";
        } // End constructor

        string IScriptInno.Definition(object data) {
            if (Value == null)
                return string.Empty;

            string anchor = string.Empty;
            // Value must be a GridCheckBoxList whose Values is a Dictionary<string, bool>; each
            // checked key is appended after ", ", so checking Left and Top gives ", Left, Top".
            foreach (KeyValuePair<string, bool> item in (Dictionary<string, bool>)((GridCheckBoxList)Value).Values) {
                if (item.Value)
                    anchor += string.Format(", {0}", item.Key);
            } // End loop

            if (string.IsNullOrEmpty(anchor))
                return string.Empty;

            // Substring(2) drops the leading separator, so that example yields "\tX.Anchors :=
            // [Left, Top];".
            return string.Format("\t{0}.Anchors := [{1}];", data.ToString(), anchor[0] == ',' ? anchor.Substring(2) : anchor);
        } // End function
    } // End class
} // End namespace
