/*
 * Loads six general settings from SettingsManager into the page's controls when the page loads,
 * and writes all six back only when SaveChanges runs after any of them has changed. Every checkbox
 * and the grid-size spinner share one handler that marks the page as changed. The remaining
 * handlers start an update check or open online help.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace InstallDesigner.Settings
{
    public partial class PageGeneral : SettingsPage
    {
        public PageGeneral(String caption, SettingsForm settingsForm)
            : base(caption)
        {
            InitializeComponent();

            // The theme comes from the owning SettingsForm, so settingsForm must not be null.
            ThemeManager.ApplyThemeForUserControl(this, settingsForm.ColorTheme);

            // Replaces the designer's fixed caption text with the caption passed to the base
            // constructor.
            this.labelCaption.Text = this.Caption;
            this.Category = SettingsCategory.General;
        }

        private void anyControl_CheckedChanged(object sender, EventArgs e)
        {
            // Programmatic assignments raise these events too, not only user edits.
            this.WasChanged = true;
        }

        public override void SaveChanges()
        {
            // An unchanged page skips every write, but the base SaveChanges runs either way.
            if (this.WasChanged)
            {
                // update settings
                SettingsManager.Instance.SaveBool(SettingsPath.General, SettingsValues.ShowTipOfTheDay,
                    this.checkBoxShowTipOfTheDay.Checked);
                SettingsManager.Instance.SaveBool(SettingsPath.General, SettingsValues.CheckForNewVersion,
                    this.checkBoxCheckNewversion.Checked);
                SettingsManager.Instance.SaveBool(SettingsPath.General, SettingsValues.ShowGrid,
                    this.checkBoxShowGrid.Checked);
                SettingsManager.Instance.SaveBool(SettingsPath.General, SettingsValues.SnapToGrid,
                    this.checkBoxSnapGrid.Checked);
                // The spinner keeps the default of zero decimal places, so the cast drops nothing
                // for values set through it.
                SettingsManager.Instance.SaveInt(SettingsPath.General, SettingsValues.GridSize,
                    (int)this.numericUpDownGridSize.Value);
                SettingsManager.Instance.SaveBool(SettingsPath.General, SettingsValues.AllowMultiOpen,
                    this.checkBoxAllowMultiOpen.Checked);

            }

            base.SaveChanges();
        }

        private void PageGeneral_Load(object sender, EventArgs e)
        {
            // setup controls
            this.checkBoxShowTipOfTheDay.Checked = SettingsManager.Instance.LoadBool(SettingsPath.General, 
                SettingsValues.ShowTipOfTheDay);
            this.checkBoxCheckNewversion.Checked = SettingsManager.Instance.LoadBool(SettingsPath.General, 
                SettingsValues.CheckForNewVersion);
            this.checkBoxShowGrid.Checked = SettingsManager.Instance.LoadBool(SettingsPath.General, 
                SettingsValues.ShowGrid);
            this.checkBoxSnapGrid.Checked = SettingsManager.Instance.LoadBool(SettingsPath.General, 
                SettingsValues.SnapToGrid);
            // With no Minimum or Maximum set in the designer, the range is 0 to 100, so a stored
            // value of 150 would make this assignment throw.
            this.numericUpDownGridSize.Value = SettingsManager.Instance.LoadInt(SettingsPath.General, 
                SettingsValues.GridSize);
            this.checkBoxAllowMultiOpen.Checked = SettingsManager.Instance.LoadBool(SettingsPath.General, 
                SettingsValues.AllowMultiOpen);

            // Each load above that differs from the designer default raises a change event, so
            // WasChanged can already be true when this runs.
            base.SaveChanges();
        }

        private void buttonCheckNow_Click(object sender, EventArgs e)
        {
            // A new updater is built on each click from the update site and the program's version.
            ApplicationUpdater updater = new ApplicationUpdater(OnlineInfo.coOnlinePath + OnlineInfo.coXmlVersion,
                new Version(VersionInfo.assemblyVersion));

            updater.CheckForUpdate(true);
        }

        private void linkLabelShowGrid_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each link handler joins the site base with a page anchor and passes the result to
            // Process.Start.
            System.Diagnostics.Process.Start(String.Format("{0}features.html#show-grid",
                "http://www.product-site.example/"));
        }

        private void linkLabelSnapGrid_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(String.Format("{0}features.html#snap-grid", 
                "http://www.product-site.example/"));
        }

        private void linkLabelAllowMultiOpen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(String.Format("{0}features.html#allow-multiopen",
                "http://www.product-site.example/"));
        }
    }
}
