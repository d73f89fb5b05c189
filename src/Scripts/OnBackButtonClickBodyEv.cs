using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class OnBackButtonClickBodyEv : ScriptPr, IScriptInno
    {
        /// <summary>
        /// The property name is the given name plus "Body", and Value is the given name, linking
        /// this body to its handler. Output is null.
        /// </summary>
        public OnBackButtonClickBodyEv(string name)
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
