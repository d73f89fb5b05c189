/*
 * Emits a click handler from the name in Value: the NSIS form binds it to the control variable in
 * data, while the Inno form writes a procedure header taking Sender: TObject and ignores data.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnClickEv : ScriptPr, IScriptInno, IScriptNsis
    {
        public OnClickEv()
        {
            Name = "Script_OnClick";
        } // End constructor

        string IScriptNsis.Definition(object data)
        {
            if (Value == null)
                return string.Empty;

            return string.Format("\t${{NSD_OnClick}} {0} {1}", data.ToString(), Value.ToString());
        } // End function

        string IScriptInno.Definition(object data)
        {
            // Both forms return an empty string when Value is null.
            if (Value == null)
                return string.Empty;

            return string.Format("procedure {0}(Sender: TObject);", Value.ToString());
        } // End function
    } // End class
} // End namespace
