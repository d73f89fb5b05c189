/*
 * Declares the alignment and same-size choices for arranging controls, numbered from zero in
 * declaration order.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using InstallDesigner.Controls;

namespace InstallDesigner
{
    public enum ControlAlign
    {
        Lefts = 0,
        Centers = 1,
        Rights = 2,
        Tops = 3,
        Middles = 4,
        Bottoms = 5,
    }

    public enum ControlSameSize
    {
        Widths = 0,
        Heights = 1,
        Both = 2,
    }
}
