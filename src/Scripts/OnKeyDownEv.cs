/*
 * Writes a procedure header with Sender, var Key: Word and Shift: TShiftState for the Inno output,
 * named from Value; the constructor's argument becomes Name.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnKeyDownEv : ScriptPr, IScriptInno
    {
        public OnKeyDownEv(string name)
        {
            Name = name;
        } // End constructor

        string IScriptInno.Definition(object data)
        {
            // An unset Value returns an empty string.
            if (Value == null)
                return string.Empty;

            return string.Format("procedure {0}(Sender: TObject; var Key: Word; Shift: TShiftState);", Value.ToString());
        } // End function
    } // End class
} // End namespace
