using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnKeyPressBodyEv : ScriptPr, IScriptInno
    {
        /// <summary>
        /// Value names Script_OnKeyPress, the property this body pairs with. Inno output is null.
        /// </summary>
        public OnKeyPressBodyEv()
        {
            Name = "Script_OnKeyPressBody";
            Value = "Script_OnKeyPress";
        } // End constructor

        string IScriptInno.Definition(object data)
        {
            return null;
        } // End function
    } // End class
} // End namespace
