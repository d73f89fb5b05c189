/*
 * Tests for the update check and the tip of the day. One test parses a version XML string and
 * calls private methods of VersionDownloader and ApplicationUpdater by reflection to check the
 * read values and the message built from placeholders. Another starts a local Python server and
 * makes it the default web proxy, then runs the update check twice, clicking the shown buttons by
 * polling the open top-level windows with WaitUntil and Press. The last reads a random tip from
 * Tips.txt in the test's base folder and expects failure for a missing folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace InstallDesigner.Tests
{
    /// <summary>The update check's reading of version.xml and its message, the download, and the tip of the day.</summary>
    public class UpdateTests
    {
        /// <summary>
        /// The XML parser turns &amp;lt;br&amp;gt; into a br tag; the expected message shows both
        /// it and the literal \n becoming line breaks, and %PURCHASE% becoming empty. There is no
        /// inno element.
        /// </summary>
        const string VersionXml = @"<appinfo>
  <version>1.0.2.0</version><detail>New controls.</detail><url>http://site/download.html</url>
  <installer>http://site/id-setup.exe</installer><date>2026-12-01</date>
  <text>%NAME% %LATEST_VERSION% is out (you have %CURRENT_VERSION%).\n%DETAIL%&lt;br&gt;Get %INSTALLER%%PURCHASE%</text>
  <nsis><version>3.10</version><text>%NSIS_%NAME% %NSIS_%LATEST_VERSION% (you have %NSIS_%CURRENT_VERSION%)</text></nsis>
</appinfo>";

        static object Call(object target, string method, params object[] args)
        {
            // Looks only for non-public instance methods, by name alone.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        [Fact]
        public void VersionXmlFillsTheDownloadInfoAndTheMessagePlaceholders()
        {
            var updater = new ApplicationUpdater("http://127.0.0.1:1/version.xml", new Version(VersionInfo.assemblyVersion));
            var downloader = new VersionDownloader(updater);
            var document = new XmlDocument();
            document.LoadXml(VersionXml);

            var product = new DownloadInfo();
            var nsis = new DownloadInfo();
            var inno = new DownloadInfo();
            // LoadXmlValues returns false when it finds the given path and true when it is
            // missing, as the inno case shows.
            Assert.False((bool)Call(downloader, "LoadXmlValues", document, product, "/appinfo"));
            Assert.False((bool)Call(downloader, "LoadXmlValues", document, nsis, "/appinfo/nsis"));
            Assert.True((bool)Call(downloader, "LoadXmlValues", document, inno, "/appinfo/inno"));
            Assert.Equal(new Version(1, 0, 2, 0), product.version);
            Assert.Equal("http://site/id-setup.exe", product.installer);
            Assert.Equal(new DateTime(2026, 12, 1), product.date);
            // The version read must be newer than the running assembly's.
            Assert.True(new Version(VersionInfo.assemblyVersion).CompareTo(product.version) < 0);

            Assert.Equal(string.Join(Environment.NewLine, "Install Designer 1.0.2.0 is out (you have 1.0.1.11).", "New controls.", "Get http://site/id-setup.exe"),
                Call(updater, "ReplaceVIVariables", product, product.text));
            // Sets the private field so that %NSIS_%CURRENT_VERSION% has a value; ReplaceVariables
            // with the %NSIS_ prefix fills only the prefixed placeholders.
            typeof(ApplicationUpdater).GetField("nsisVersion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(updater, new Version(3, 8));
            Assert.Equal("NSIS 3.10 (you have 3.8)", Call(updater, "ReplaceVariables", false, "%NSIS_", nsis, nsis.text));
        }

        /// <summary>The controls of the kind that the program's open windows (not pages) hold.</summary>
        static T[] Shown<T>() where T : Control
        {
            try
            {
                // ToArray takes a snapshot of OpenForms before filtering; TopLevel drops forms
                // embedded as pages, and only each form's direct children are searched.
                return Application.OpenForms.Cast<Form>().ToArray().Where(f => f.TopLevel).SelectMany(f => f.Controls.OfType<T>()).ToArray();
            }
            catch (InvalidOperationException)
            {
                // A window opened or closed on its own thread meanwhile.
                return new T[0];
            }
        }

        static bool WaitUntil(Func<bool> condition)
        {
            // Polls up to 200 times with a 50 ms sleep after each failed check, so it waits about
            // ten seconds at most.
            for (int wait = 0; wait < 200; wait++, Thread.Sleep(50))
                if (condition())
                    return true;
            return false;
        }

        /// <summary>Clicks the button of the program's box or dialog, as the user does.</summary>
        internal static void Press(string text)
        {
            Button button = null;
            // The lambda stores the match in button; requiring Enabled keeps a disabled button
            // from being pressed.
            Assert.True(WaitUntil(() => (button = Shown<Button>().FirstOrDefault(b => b.Text == text && b.Enabled)) != null));
            // Invoke runs the click on the thread that owns the button.
            button.Invoke(new Action(button.PerformClick));
        }

        [Fact]
        public void YesDownloadsTheNewSetupWithProgressAgainAfterACancelledDownload()
        {
            // Binding port 0 gets a free port from the system; the listener stops at once so the
            // server can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // --size-mb 8 gives the total that the progress label below is expected to end with.
            var server = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --port {1} --size-mb 8",
                Path.Combine(SettingsTests.Root(), "stubs/update-server/server.py"), port)) { UseShellExecute = false });
            // Saved so the finally block can restore it for other tests.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try
            {
                // Every web request goes through the local server as proxy, so the updater's
                // online address is answered locally.
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
                // The download's events run on the program's main thread, which a test has not: here they run on the pool.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                // Waits until the server accepts connections before the first check.
                Assert.True(WaitUntil(() =>
                {
                    try { new TcpClient("127.0.0.1", port).Close(); return true; }
                    catch (SocketException) { return false; }
                }));
                var updater = new ApplicationUpdater(OnlineInfo.coOnlinePath + OnlineInfo.coXmlVersion, new Version(VersionInfo.assemblyVersion));

                // A download that the user cancels, then another that shows its progress as well.
                for (int download = 0; download < 2; download++)
                {
                    updater.CheckForUpdate(true);
                    Press("Yes");
                    // Progress above zero with a size label ending in the 8 MB total shows the
                    // download is running.
                    Assert.True(WaitUntil(() => Shown<ProgressBar>().Any(p => p.Value > 0) && Shown<Label>().Any(l => l.Text.EndsWith(" MB's / 8.00 MB's"))));
                    Press("&Cancel");
                    Assert.True(WaitUntil(() => Shown<Label>().Any(l => l.Text == "Download canceled by user!")));
                    // The progress window must be gone before the next round clicks Yes again.
                    Assert.True(WaitUntil(() => Shown<ProgressBar>().Length == 0));
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                WindowsFormsSynchronizationContext.AutoInstall = true;
                server.Kill();
            }
        }

        [Fact]
        public void TipOfTheDayComesFromTheTipsFileInTheInstallFolder()
        {
            SettingsTests.Install();
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // The random tip must be one of these lines.
            string[] tips = File.ReadAllLines(Path.Combine(folder, "Tips.txt"));

            var form = new TipOfTheDayForm(Settings.SettingsManager.Instance.ReadPathFromRegistry());
            Assert.True(form.LoadRandomTip());
            // The tip is expected to show as the text of the form's second control.
            Assert.Contains(form.Controls[1].Text, tips);

            // A folder without the tips file makes LoadRandomTip return false.
            Assert.False(new TipOfTheDayForm(Path.GetTempPath() + "no-such-folder").LoadRandomTip());
        }
    }
}
