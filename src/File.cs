/*
 * Declares the delegate signature for UI file actions, which takes System.IO RenamedEventArgs.
 */
using System.IO;
using InstallDesigner.Scripts;
using System.Windows.Forms;
using InstallDesigner.Controls;
using WeifenLuo.WinFormsUI.Docking;
using veldaTra.Common;

namespace InstallDesigner
{
    #region Events

    public delegate void OnUiFileAction(RenamedEventArgs e);

    #endregion
}
