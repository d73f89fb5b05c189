/*
 * Writes a control's dimensions, held in Value as a Size, for both outputs. The NSIS form reads a
 * CoordinateSystem from data and returns width and height with unit suffixes; the Inno form takes
 * the control's variable name and writes Width and Height assignments.
 */
using System;
using System.Drawing;
using InstallDesigner.Controls;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class SizePr : ScriptPr, IScriptInno, IScriptNsis
    {
        public SizePr() {
            Name = "Size";
        } // End constructor

        string IScriptNsis.Definition(object data) {
            string value = string.Empty;
            Size item = (Size)Value;

            // data must be a CoordinateSystem; Size(200, 30) in Percentage gives "200% 30% " with
            // a trailing space, and a value outside these four cases returns an empty string.
            switch((CoordinateSystem)data) {
                case CoordinateSystem.Default:
                    value = string.Format("{0} {1} ", item.Width, item.Height);
                    break;
                case CoordinateSystem.DialogUnits:
                    value = string.Format("{0}u {1}u ", item.Width, item.Height);
                    break;
                case CoordinateSystem.Pixels:
                    value = string.Format("{0}px {1}px ", item.Width, item.Height);
                    break;
                case CoordinateSystem.Percentage:
                    value = string.Format("{0}% {1}% ", item.Width, item.Height);
                    break;
            }

            return value;
        } // End function

        string IScriptInno.Definition(object data) {
            Size size = (Size)Value;

            // Width and Height are wrapped in ScaleX and ScaleY calls in the emitted script, not
            // scaled here.
            return string.Format("\t{0}.Width := ScaleX({1});\n\t{0}.Height := ScaleY({2});", data.ToString(), size.Width, size.Height);
        } // End function
    } // End class
} // End namespace
