/*
 * Declares scroll directions with explicit values 3 to 6 and the delegate signature for UI
 * drag-and-drop notifications.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using InstallDesigner.Controls;

namespace InstallDesigner
{
    #region ScrollDirection

    public enum ScrollDirection
    {
        #region Scroll Types

        Left = 3,
        Right = 4,
        Up = 5,
        Down = 6, 

        #endregion
    }

    #endregion

    #region Events

    public delegate void OnUiDragDrop(UiDragDropEventArgs e);

    #endregion
}
