/*
 * Keeps a control's variable name in Value plus a pair of type names given at construction, and
 * returns that name for each output.
 */
using System;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class Script_NamePr : ScriptPr, IScriptInno, IScriptNsis 
    {
        private string[] _typeNames;
        public string[] TypeNames {
            get { return _typeNames; }
        } // End property

        public Script_NamePr(string typeNsis, string typeInno) {
            Name = "Script_Name";
            // Index 0 holds the NSIS type name and index 1 the Inno one, in constructor order.
            _typeNames = new string[2] { typeNsis, typeInno };
        } // End constructor

        string IScriptNsis.Definition(object data) {
            // Data "Page" and Value "Btn" give "varPage.Btn"; the Inno form returns Value alone.
            return string.Format("var{0}.{1}", data.ToString(), Value.ToString());
        } // End function

        string IScriptInno.Definition(object data) {
            return Value.ToString();
        } // End function
    } // End class
} // End namespace
