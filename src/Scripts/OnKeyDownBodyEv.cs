using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnKeyDownBodyEv : ScriptPr, IScriptInno
    {
        /// <summary>
        /// The property name is the given name plus "Body", and Value is the given name. The
        /// definition returns null.
        /// </summary>
        public OnKeyDownBodyEv(string name)
        {
            Name = name + "Body";
            Value = name;
        } // End constructor

        string IScriptInno.Definition(object data)
        {
            return null;
        } // End function
    } // End class
} // End namespace
