/*
 * Produces the header of a Boolean function taking Sender: TWizardPage for the Inno output, named
 * from Value; the constructor's argument becomes Name.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnBackButtonClickEv : ScriptPr, IScriptInno
    {
        public OnBackButtonClickEv(string name)
        {
            Name = name;
        } // End constructor

        string IScriptInno.Definition(object data)
        {
            // With no Value set, nothing is emitted.
            if (Value == null)
                return string.Empty;

            return string.Format("function {0}(Sender: TWizardPage): Boolean;", Value.ToString());
        } // End function
    } // End class
} // End namespace
