/*
 * Writes a control's position, held in Value as a Point, for both outputs. The NSIS form reads a
 * CoordinateSystem from data and returns only the two numbers with unit suffixes; the Inno form
 * takes the control's variable name and writes Left and Top assignments.
 */
using System;
using System.Drawing;
using InstallDesigner.Controls;

namespace InstallDesigner.Scripts {
    [Serializable]
    public class LocationPr : ScriptPr, IScriptInno, IScriptNsis
    {
        public LocationPr() {
            Name = "Location";
        } // End constructor

        string IScriptNsis.Definition(object data) {
            string value = string.Empty;
            Point item = (Point)Value;

            // data must be a CoordinateSystem; Point(10, 20) in DialogUnits gives "10u 20u " with
            // a trailing space, and a value outside these four cases returns an empty string.
            switch((CoordinateSystem)data) {
                case CoordinateSystem.Default:
                    value = string.Format("{0} {1} ", item.X, item.Y);
                    break;
                case CoordinateSystem.DialogUnits:
                    value = string.Format("{0}u {1}u ", item.X, item.Y);
                    break;
                case CoordinateSystem.Pixels:
                    value = string.Format("{0}px {1}px ", item.X, item.Y);
                    break;
                case CoordinateSystem.Percentage:
                    value = string.Format("{0}% {1}% ", item.X, item.Y);
                    break;
            }

            return value;
        } // End function

        string IScriptInno.Definition(object data) {
            Point point = (Point)Value;

            // X and Y are wrapped in ScaleX and ScaleY calls in the emitted script rather than
            // scaled here.
            return string.Format("\t{0}.Left := ScaleX({1});\n\t{0}.Top := ScaleY({2});", data.ToString(), point.X, point.Y);
        } // End function
    } // End class
} // End namespace
