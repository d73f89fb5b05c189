using System;
using System.Windows.Forms;
using InstallDesigner.Controls;

namespace InstallDesigner
{
    #region Events

    #region ToolBoxTab

    /// <summary>
    /// Represents the method that will handle the ItemSelectionChanged of a ToolBoxItem
    /// </summary>
    public delegate void TabSelectionChangedHandler(ToolBoxTab sender, System.EventArgs e);

    /// <summary>
    /// Represents the method that will handle the MouseDown and MouseUp of a ToolBoxTab
    /// </summary>
    public delegate void TabMouseEventHandler(ToolBoxTab sender, MouseEventArgs e);

    #endregion

    #region ToolBoxItem

    /// <summary>
    /// Represents the method that will handle the ItemSelectionChanged of a ToolBoxItem
    /// </summary>
    public delegate void ItemSelectionChangedHandler(ToolBoxItem sender, ToolBoxTab parent, System.EventArgs e);

    /// <summary>
    /// Represents the method that will handle the MouseDown and MouseUp of a ToolBoxItem
    /// </summary>
    public delegate void ItemMouseEventHandler(ToolBoxItem sender, ToolBoxTab parent, MouseEventArgs e);

    #endregion

    #region Layout Events

    /// <summary>
    /// Occurs when the chosen layout is finished
    /// </summary>
    public delegate void LayoutFinished();

    #endregion

    #region Script Events

    namespace Scripts
    {
        #region Interfaces

        /// <summary>
        /// Produces the NSIS script text for the given data.
        /// </summary>
        public interface IScriptNsis
        {
            string Definition(object data);
        }

        /// <summary>
        /// Produces the Inno Setup script text for the given data.
        /// </summary>
        public interface IScriptInno
        {
            string Definition(object data);
        }

        #endregion

        #region Enums

        /// <summary>
        /// Target installer platform; Nsis is 0 and InnoSetup is 1.
        /// </summary>
        public enum DesignerPlatform : int
        {
            Nsis,
            InnoSetup,
        }

        #endregion
    }

    #endregion

    #region Drag and Drop

    /// <summary>
    /// Represents the method that will handle the DragDropFinished of a UiBox
    /// </summary>
    public delegate void DragDropFinishedHandler(ToolBoxItem sender, DragDropEffects e);

    #endregion

    #region Renaming

    /// <summary>
    /// Represents the method that will handle the RenameFinished of a UiBox
    /// </summary>
    public delegate bool RenameFinishedHandler(ToolBoxItem sender, string newCaption, bool bCancelled);

    #endregion

    #endregion
}
