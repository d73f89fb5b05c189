/*
 * Emits a text-length limit for a control in both outputs, with data as the control's variable and
 * Value as an int.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class MaxLengthPr : ScriptPr, IScriptInno, IScriptNsis
    {
        public MaxLengthPr()
        {
            Name = "MaxLength";
        } // End constructor

        string IScriptInno.Definition(object data)
        {
            if (Value == null)
                return string.Empty;

            // Only a value other than 32767 produces a line, so 32767 and a null Value both give
            // an empty string; 100 gives "\tX.MaxLength := 100;".
            if((int)Value != 32767)
                return string.Format("\t{0}.MaxLength := {1};", data.ToString(), (int)Value);

            return string.Empty;
        } // End function

        string IScriptNsis.Definition(object data)
        {
            if (Value == null)
                return string.Empty;

            // The NSIS NSD_Edit_SetTextLimit form applies the same 32767 check.
            if ((int)Value != 32767)
                return string.Format("\t${{NSD_Edit_SetTextLimit}} {0} {1}", data.ToString(), (int)Value);

            return string.Empty;
        } // End function
    } // End class
} // End namespace
