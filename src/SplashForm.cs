using System;
using System.Drawing;
using System.Windows.Forms;
using InstallDesigner.Properties;
using InstallDesigner.Settings;

namespace InstallDesigner
{
    /// <summary>
    /// The splash picture shown at start. It then opens the main window with the file named on
    /// the command line, if any, and ends the program when that window closes.
    /// </summary>
    public class SplashForm : Form
    {
        private readonly string _fileName;
        private readonly Timer _timer;

        public SplashForm(string fileName)
        {
            _fileName = fileName;

            Image splash = Resources.splash;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackgroundImage = splash;
            ClientSize = splash.Size;
            Icon = Resources.AppIcon;
            Text = EvaluationInfo.coInstallDesigner;

            Label labelVersion = new Label
            {
                Text = string.Format("{0} {1}", EvaluationInfo.coInstallDesigner, VersionInfo.versionString),
                Font = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold),
                BackColor = Color.Transparent,
                AutoSize = true,
                Location = new Point(20, ClientSize.Height - 50)
            };
            Controls.Add(labelVersion);

            _timer = new Timer { Interval = 1500 };
            _timer.Tick += Timer_Tick;
        }

        // Held while the program runs, so that a later start knows of this one.
        private static System.Threading.Mutex _instance;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            bool first;
            _instance = new System.Threading.Mutex(true, "unSigned.Install.Designer.Instance", out first);
            // The running window has its own working folder, so it gets the full path. A file that
            // cannot be handed over opens in a window of this start.
            if (!first && !SettingsManager.Instance.LoadBool(SettingsPath.General, SettingsValues.AllowMultiOpen)
                && PayloadCommunicator.NamedPipeClientSendOptions(new NamedPipeXmlPayload
                    { CommandLineArguments = _fileName == null ? null : System.IO.Path.GetFullPath(_fileName) }))
            {
                Close();
                return;
            }

            _timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();

            MainForm mainForm = new MainForm(_fileName);
            mainForm.FormClosed += (s, args) => Close();
            mainForm.Show();
            Hide();
        }
    }
}
