/*
 * Reads and writes the NSIS options under the Nsis settings path. The load handler copies the
 * fill-events flag, the compiler path and the global-variables flag into the controls. SaveChanges
 * stores the same three values when WasChanged is set, then calls the base SaveChanges. One
 * CheckedChanged handler serves both check boxes, the path button also sets the flag, and the link
 * labels open online help.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace InstallDesigner.Settings
{
    /// <summary>
    /// A class to represent layout for the Code editor -> Nsis settings.
    /// </summary>
    public partial class PageEditorNsis : SettingsPage
    {
        #region Constructor
        /// <summary>
        /// A constructor.
        /// </summary>
        public PageEditorNsis(string caption, SettingsForm settingsForm)
            : base(caption)
        {
            // Creates the controls; the theme call and the caption line below need them to exist.
            InitializeComponent();
            ThemeManager.ApplyThemeForUserControl(this, settingsForm.ColorTheme);
            labelCaption.Text = Caption;

            // Tags the page with the NSIS text-editor category rather than the Inno Setup one.
            Category = SettingsCategory.TextEditorNsis;
        }
        #endregion

        #region SaveChanges
        public override void SaveChanges()
        {
            // Nothing is written unless some control flagged a change, but then all three values
            // go out, unchanged ones included.
            if (WasChanged)
            {
                SettingsManager.Instance.SaveBool(SettingsPath.Nsis, SettingsValues.FillEvents,
                    checkBoxFillEvents.Checked);
                SettingsManager.Instance.SaveString(SettingsPath.Nsis, SettingsValues.CompilerPath,
                    labelPath.Text);
                SettingsManager.Instance.SaveBool(SettingsPath.Nsis, SettingsValues.ControlsGlobalVars,
                    checkBoxGlobalVars.Checked);
            }
            base.SaveChanges();
        }
        #endregion

        #region checkBoxFillEvents_CheckedChanged
        /// <summary>
        /// The designer wires this to both checkBoxFillEvents and checkBoxGlobalVars, despite its
        /// name.
        /// </summary>
        private void checkBoxFillEvents_CheckedChanged(object sender, EventArgs e)
        {
            WasChanged = true;
        }
        #endregion

        #region Load settings
        private void PageEditor_Load(object sender, EventArgs e)
        {
            checkBoxFillEvents.Checked = SettingsManager.Instance.LoadBool(SettingsPath.Nsis, SettingsValues.FillEvents);
            labelPath.Text = SettingsManager.Instance.LoadString(SettingsPath.Nsis, SettingsValues.CompilerPath);
            checkBoxGlobalVars.Checked = SettingsManager.Instance.LoadBool(SettingsPath.Nsis, SettingsValues.ControlsGlobalVars);
            // Runs after all three controls are filled, so it comes after any CheckedChanged those
            // assignments raised.
            base.SaveChanges();
        }
        #endregion

        #region linkLabelFillEvents_LinkClicked
        private void linkLabelFillEvents_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(string.Format("{0}features.html#fill-events", "http://www.setup-studio.example/"));
        }
        #endregion

        private void buttonPath_Click(object sender, EventArgs e)
        {
            // Only an OK result copies the chosen file, limited to .exe files by the dialog
            // filter, into the label and marks the page changed.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                labelPath.Text = openFileDialog.FileName;
                WasChanged = true;
            }
        }

        #region linkLabelGlobalVars_LinkClicked
        private void linkLabelGlobalVars_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the online help at the global-variables anchor through Process.Start.
            System.Diagnostics.Process.Start(string.Format("{0}features.html#controls-global-vars", "http://www.setup-studio.example/"));
        }
        #endregion
    }
}
