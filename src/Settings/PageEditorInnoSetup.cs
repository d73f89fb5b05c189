/*
 * Binds the Inno Setup options page to stored settings. On load it reads the fill-events flag, the
 * compiler path and the global-variables flag into two check boxes and a label. SaveChanges writes
 * the same three values back only when WasChanged is set, then calls the base SaveChanges. Both
 * check boxes and the path button set that flag, and the two link labels open online help.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace InstallDesigner.Settings
{
    /// <summary>
    /// A class to represent layout for the Code editor -> Inno Setup settings.
    /// </summary>
    public partial class PageEditorInnoSetup : SettingsPage
    {
        #region Constructor
        /// <summary>
        /// A constructor.
        /// </summary>
        public PageEditorInnoSetup(string caption, SettingsForm settingsForm)
            : base(caption)
        {
            // Must run first: it creates labelCaption and the other controls that the theme call
            // and the caption line below touch.
            InitializeComponent();
            ThemeManager.ApplyThemeForUserControl(this, settingsForm.ColorTheme);
            // Replaces the designer text of the caption with the Caption handed to the base
            // constructor.
            labelCaption.Text = Caption;

            Category = SettingsCategory.TextEditorInnoSetup;
        }
        #endregion

        #region SaveChanges
        public override void SaveChanges()
        {
            // All three values are written together, so changing one control also rewrites the
            // other two; the label text is stored as the compiler path exactly as shown.
            if (WasChanged)
            {
                SettingsManager.Instance.SaveBool(SettingsPath.InnoSetup, SettingsValues.FillEvents,
                    checkBoxFillEvents.Checked);
                SettingsManager.Instance.SaveString(SettingsPath.InnoSetup, SettingsValues.CompilerPath,
                    labelPath.Text);
                SettingsManager.Instance.SaveBool(SettingsPath.InnoSetup, SettingsValues.ControlsGlobalVars,
                    checkBoxGlobalVars.Checked);
            }
            base.SaveChanges();
        }
        #endregion

        #region What was changed?
        private void checkBoxInnoSetupSettings_CheckedChanged(object sender, EventArgs e)
        {
            WasChanged = true;
        }
        #endregion

        #region Load settings
        private void PageEditor_Load(object sender, EventArgs e)
        {
            // The designer leaves both check boxes checked, so loading false raises CheckedChanged
            // and the shared handler sets WasChanged, while loading true raises nothing.
            checkBoxFillEvents.Checked = SettingsManager.Instance.LoadBool(SettingsPath.InnoSetup, SettingsValues.FillEvents);
            labelPath.Text = SettingsManager.Instance.LoadString(SettingsPath.InnoSetup, SettingsValues.CompilerPath);
            base.SaveChanges();
            checkBoxGlobalVars.Checked = SettingsManager.Instance.LoadBool(SettingsPath.InnoSetup, SettingsValues.ControlsGlobalVars);
        }
        #endregion

        #region linkLabelFillEvents_LinkClicked
        private void linkLabelFillEvents_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Joins the site root with the fill-events anchor and passes the result to
            // Process.Start to open it.
            System.Diagnostics.Process.Start(string.Format("{0}features.html#fill-events", "http://www.setup-studio.example/"));
        }
        #endregion

        private void buttonPath_Click(object sender, EventArgs e)
        {
            // Cancel leaves both the label and WasChanged untouched.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                labelPath.Text = openFileDialog.FileName;
                WasChanged = true;
            }
        }

        #region linkLabelGlobalVars_LinkClicked
        private void linkLabelGlobalVars_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(string.Format("{0}features.html#controls-global-vars", "http://www.setup-studio.example/"));
        }
        #endregion
    }
}
