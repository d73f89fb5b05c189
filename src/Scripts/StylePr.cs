/*
 * Builds one NSD_AddStyle line for the NSIS output from the checked keys of a GridCheckBoxList in
 * Value, with data as the control's variable.
 */
using System;
using System.Collections.Generic;

using InstallDesigner.Controls;

namespace InstallDesigner.Scripts {
    // Style
    [Serializable]
    public class StylePr : ScriptPr, IScriptNsis
    {
        public StylePr()
        {
            Name = "Style";
        } // End constructor

        string IScriptNsis.Definition(object data)
        {
            // A ProgressBarStyle value returns empty just as null does, so the GridCheckBoxList
            // cast below runs only for other values.
            if (Value == null || Value is System.Windows.Forms.ProgressBarStyle)
                return string.Empty;

            string style = string.Empty;
            foreach (KeyValuePair<string, bool> item in (Dictionary<string, bool>)((GridCheckBoxList)Value).Values) {
                if (item.Value)
                    style += string.Format("|${{{0}}}", item.Key);
            } // End loop

            if (string.IsNullOrEmpty(style))
                return string.Empty;

            // With the leading pipe removed, keys join as "${A}|${B}"; with none checked the
            // result is empty.
            return string.Format("\t${{NSD_AddStyle}} {0} {1}", data.ToString(), style[0] == '|' ? style.Substring(1) : style);
        } // End function
    } // End class
} // End namespace
