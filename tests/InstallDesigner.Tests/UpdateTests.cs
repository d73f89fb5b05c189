using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace InstallDesigner.Tests
{
    /// <summary>The update check's reading of version.xml and its message, and the tip of the day.</summary>
    public class UpdateTests
    {
        const string VersionXml = @"<appinfo>
  <version>1.0.2.0</version><detail>New controls.</detail><url>http://site/download.html</url>
  <installer>http://site/id-setup.exe</installer><date>2026-12-01</date>
  <text>%NAME% %LATEST_VERSION% is out (you have %CURRENT_VERSION%).\n%DETAIL%&lt;br&gt;Get %INSTALLER%%PURCHASE%</text>
  <nsis><version>3.10</version><text>%NSIS_%NAME% %NSIS_%LATEST_VERSION% (you have %NSIS_%CURRENT_VERSION%)</text></nsis>
</appinfo>";

        static object Call(object target, string method, params object[] args)
        {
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
            Assert.False((bool)Call(downloader, "LoadXmlValues", document, product, "/appinfo"));
            Assert.False((bool)Call(downloader, "LoadXmlValues", document, nsis, "/appinfo/nsis"));
            Assert.True((bool)Call(downloader, "LoadXmlValues", document, inno, "/appinfo/inno"));
            Assert.Equal(new Version(1, 0, 2, 0), product.version);
            Assert.Equal("http://site/id-setup.exe", product.installer);
            Assert.Equal(new DateTime(2026, 12, 1), product.date);
            Assert.True(new Version(VersionInfo.assemblyVersion).CompareTo(product.version) < 0);

            Assert.Equal(string.Join(Environment.NewLine, "Install Designer 1.0.2.0 is out (you have 1.0.1.11).", "New controls.", "Get http://site/id-setup.exe"),
                Call(updater, "ReplaceVIVariables", product, product.text));
            typeof(ApplicationUpdater).GetField("nsisVersion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(updater, new Version(3, 8));
            Assert.Equal("NSIS 3.10 (you have 3.8)", Call(updater, "ReplaceVariables", false, "%NSIS_", nsis, nsis.text));
        }

        [Fact]
        public void TipOfTheDayComesFromTheTipsFileInTheInstallFolder()
        {
            SettingsTests.Install();
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string[] tips = File.ReadAllLines(Path.Combine(folder, "Tips.txt"));

            var form = new TipOfTheDayForm(Settings.SettingsManager.Instance.ReadPathFromRegistry());
            Assert.True(form.LoadRandomTip());
            Assert.Contains(form.Controls[1].Text, tips);

            Assert.False(new TipOfTheDayForm(Path.GetTempPath() + "no-such-folder").LoadRandomTip());
        }
    }
}
