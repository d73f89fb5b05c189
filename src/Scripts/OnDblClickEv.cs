/*
 * Writes the header of a procedure taking Sender: TObject for the Inno output, named from Value;
 * data is ignored.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnDblClickEv : ScriptPr, IScriptInno
    {
        public OnDblClickEv()
        {
            Name = "OnDblClick";
        } // End constructor

        string IScriptInno.Definition(object data)
        {
            // A null Value means no header and an empty string.
            if (Value == null)
                return string.Empty;

            return string.Format("procedure {0}(Sender: TObject);", Value.ToString());
        } // End function
    } // End class
} // End namespace
