/*
 * Builds one NSD_AddExStyle line for the NSIS output from the checked keys of a GridCheckBoxList
 * held in Value, using data as the control's variable.
 */
using System;
using System.Collections.Generic;

using InstallDesigner.Controls;

namespace InstallDesigner.Scripts {
    // ExStyle
    [Serializable]
    public class ExStylePr : ScriptPr, IScriptNsis
    {
        public ExStylePr()
        {
            Name = "ExStyle";
        } // End constructor

        string IScriptNsis.Definition(object data)
        {
            if (Value == null)
                return string.Empty;

            string style = string.Empty;
            foreach (KeyValuePair<string, bool> item in (Dictionary<string, bool>)((GridCheckBoxList)Value).Values) {
                if (item.Value)
                    style += string.Format("|${{{0}}}", item.Key);
            } // End loop

            if (string.IsNullOrEmpty(style))
                return string.Empty;

            // Substring(1) strips the first pipe, giving "${A}|${B}"; with no key checked the
            // result is an empty string.
            return string.Format("\t${{NSD_AddExStyle}} {0} {1}", data.ToString(), style[0] == '|' ? style.Substring(1) : style);
        } // End function
    } // End class
} // End namespace
