/*
 * Declares the kinds of designer change an undo record can hold and the delegate signature that
 * carries UiChangeEventArgs.
 */
using System.Drawing;
using InstallDesigner.Controls;
using System.Windows.Forms;

namespace InstallDesigner
{
    #region UndoChange

    public enum UndoChange
    {
        Property = 0,
        Location = 1,
        Size = 2,
        Create = 3,
        Delete = 4,
    }

    #endregion

    #region Events

    public delegate void OnUiChange(UiChangeEventArgs e);

    #endregion
}
