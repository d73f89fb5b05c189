/*
 * Emits a control's Enabled state for both script outputs, with data giving the control's variable
 * name and Value holding a bool.
 */
using System;
using InstallDesigner.Controls;

namespace InstallDesigner.Scripts
{
    [Serializable]
    public class EnabledPr : ScriptPr, IScriptInno, IScriptNsis
    {
        public EnabledPr() {
            Name = "Enabled";
        } // End constructor

        string IScriptInno.Definition(object data) {
            // Value is cast straight to bool, so it must hold one; the Inno form writes True or
            // False.
            return string.Format("\t{0}.Enabled := {1};", data.ToString(), (bool)Value ? "True" : "False");
        } // End function

        string IScriptNsis.Definition(object data) {
            // The NSIS form passes 1 or 0 to EnableWindow.
            return string.Format("\tEnableWindow {0} {1}", data.ToString(), (bool)Value ? "1" : "0");
        } // End function
    } // End class
} // End namespace
