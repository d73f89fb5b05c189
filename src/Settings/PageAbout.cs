/*
 * Settings page showing product, version and licensing details. The constructor themes the page,
 * sets its caption and category, and stores the settings form in a static shared by all pages. On
 * load it sets the version label and switches the trial label and register button when the license
 * check passes. The logo and link open the product site, and the register button shows the license
 * dialog.
 */
using System.ComponentModel;
using System.Diagnostics;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace InstallDesigner.Settings
{
  public partial class PageAbout : SettingsPage
  {
    public PageAbout(String caption, SettingsForm settingsForm)
      : base(caption)
    {
      this.InitializeComponent();

      ThemeManager.ApplyThemeForUserControl(this, settingsForm.ColorTheme);

      this.labelCaption.Text = this.Caption;
      this.Category = SettingsCategory.About;

      // Static, so the form passed to the last page constructed is the one every page sees.
      SettingsPage.FormSettings = settingsForm;
    }

    private void linkLabelWWW_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Process.Start("http://www.product-site.example/");
    }

    private void pictureBoxLogo_Click(object sender, EventArgs e)
    {
      Process.Start("http://www.product-site.example/");
    }

    private void buttonRegister_Click(object sender, EventArgs e)
    {
      AppProtector.AppProtectorInterface.ShowLicenseInformation("Install Designer",
        AppProtector.LicenseProduct.enInstallDesigner, "1.0.1.11",
        "PROTECTOR_KEY_PLACEHOLDER");
    }

    private void PageAbout_Load(object sender, EventArgs e)
    {
      this.labelVersion.Text = "v1.0.1.11";
      this.labelVersion.TextAlign = ContentAlignment.MiddleCenter;

      // When this returns false, the trial text and register caption from the designer stay
      // unchanged.
      if (AppProtector.AppProtectorInterface.IsInstallDesignerProductLicensed("Install Designer",
          "1.0.1.11", "PROTECTOR_KEY_PLACEHOLDER"))
      {
        this.buttonRegister.Text = "&Info...";
        this.labelTrial.ForeColor = Color.Green;
        this.labelTrial.Text = "Registered version, thanks!";
      }
    }
  }
}
