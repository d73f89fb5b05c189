/*
 * Writes a procedure header with Sender and var Key: Char for the Inno output, named from Value;
 * data is ignored.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnKeyPressEv : ScriptPr, IScriptInno
    {
        public OnKeyPressEv()
        {
            Name = "Script_OnKeyPress";
        } // End constructor

        string IScriptInno.Definition(object data)
        {
            // With Value null, the result is an empty string.
            if (Value == null)
                return string.Empty;

            return string.Format("procedure {0}(Sender: TObject; var Key: Char);", Value.ToString());
        } // End function
    } // End class
} // End namespace
