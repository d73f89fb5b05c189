/*
 * Settings page that shows only its caption and a description text, themed to the settings form's
 * colors and tagged as the Blank category.
 */
namespace InstallDesigner.Settings
{
  public partial class PageBlank : SettingsPage
  {
    public PageBlank(string caption, string description, SettingsForm settingsForm) :
      base(caption)
    {
      this.InitializeComponent();

      ThemeManager.ApplyThemeForUserControl(this, settingsForm.ColorTheme);

      this.labelCaption.Text = this.Caption;
      this.Category = SettingsCategory.Blank;

      this.labelDescription.Text = description;
    }
  }
}
