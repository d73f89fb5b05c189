/*
 * Emits the header of a procedure with Sender, ACancel and AConfirm parameters for the Inno
 * output, named from Value; data is not used.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnCancelButtonClickEv : ScriptPr, IScriptInno
    {
        public OnCancelButtonClickEv()
        {
            Name = "OnCancelButtonClick";
        } // End constructor

        string IScriptInno.Definition(object data)
        {
            // A null Value gives an empty string, so no header is written.
            if (Value == null)
                return string.Empty;

            return string.Format("procedure {0}(Sender: TWizardPage; var ACancel, AConfirm: Boolean);", Value.ToString());
        } // End function
    } // End class
} // End namespace
