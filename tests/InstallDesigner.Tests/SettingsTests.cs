using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AppProtector;
using InstallDesigner.Settings;
using Microsoft.Win32;
using Xunit;

namespace InstallDesigner.Tests
{
    /// <summary>Settings in the registry, the licensed settings pages, and the licence stand-in.</summary>
    public class SettingsTests
    {
        const string SettingsKey = @"SOFTWARE\unSigned\Install Designer\Settings";

        /// <summary>The checkout's folder, the one that holds stubs/.</summary>
        internal static string Root()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root);
            return root;
        }

        /// <summary>Runs the installer stand-in for the program's folder, as the README's start does.</summary>
        internal static void Install()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string root = Root();
            var installer = Process.Start(new ProcessStartInfo("mono",
                string.Format("\"{0}\" \"{1}\"", Path.Combine(root, "stubs/Installer/bin/Debug/net48/Installer.exe"), folder))
                { UseShellExecute = false });
            installer.WaitForExit();
            Assert.Equal(0, installer.ExitCode);
        }

        [Fact]
        public void SettingsFallBackToDefaultsWithoutTheInstallersKeysAndRoundTripWithThem()
        {
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
            var settings = SettingsManager.Instance;

            settings.SaveInt(SettingsPath.General, SettingsValues.GridSize, 25);
            Assert.Equal(10, settings.LoadInt(SettingsPath.General, SettingsValues.GridSize));
            Assert.True(settings.LoadBool(SettingsPath.General, SettingsValues.ShowGrid));
            Assert.False(settings.LoadBool(SettingsPath.General, SettingsValues.SnapToGrid));
            Assert.Equal(string.Empty, settings.LoadString(SettingsPath.Nsis, SettingsValues.CompilerPath));

            Install();
            try
            {
                settings.SaveInt(SettingsPath.General, SettingsValues.GridSize, 25);
                settings.SaveBool(SettingsPath.General, SettingsValues.SnapToGrid, true);
                settings.SaveString(SettingsPath.InnoSetup, SettingsValues.CompilerPath, "/opt/iscc");
                Assert.Equal(25, settings.LoadInt(SettingsPath.General, SettingsValues.GridSize));
                Assert.True(settings.LoadBool(SettingsPath.General, SettingsValues.SnapToGrid));
                Assert.Equal("/opt/iscc", settings.LoadString(SettingsPath.InnoSetup, SettingsValues.CompilerPath));
                Assert.Equal(string.Empty, settings.LoadString(SettingsPath.Nsis, SettingsValues.CompilerPath));

                // A page made afterwards takes the grid from the settings.
                new ControlContainer("Page1", Scripts.DesignerPlatform.Nsis).Dispose();
                Assert.Equal(25, ControlContainer.GridSize);
                Assert.True(ControlContainer.SnapGrid);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
                Install();
                new ControlContainer("Page1", Scripts.DesignerPlatform.Nsis).Dispose();
            }
        }

        [Fact]
        public void TheLicensedCompilerPagesSaveTheirValues()
        {
            Install();
            using (var settingsForm = new SettingsForm())
            {
                var nsis = new PageEditorNsis("NSIS settings", settingsForm);
                var inno = new PageEditorInnoSetup("Inno Setup settings", settingsForm);
                foreach (SettingsPage page in new SettingsPage[] { nsis, inno })
                {
                    var path = (Label)page.GetType().GetField("labelPath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                    path.Text = "/opt/" + page.Caption;
                    page.WasChanged = true;
                    page.SaveChanges();
                }
            }
            try
            {
                Assert.Equal("/opt/NSIS settings", SettingsManager.Instance.LoadString(SettingsPath.Nsis, SettingsValues.CompilerPath));
                Assert.Equal("/opt/Inno Setup settings", SettingsManager.Instance.LoadString(SettingsPath.InnoSetup, SettingsValues.CompilerPath));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
                Install();
            }
        }

        [Fact]
        public void TheLicenceLibraryStandInRefusesEverything()
        {
            Install();
            Assert.False(AppProtectorInterface.IsModuleLicensed("Install Designer", LicenseProduct.enInstallDesigner,
                LicenseSubProduct.enVisualInstallerNSIS, VersionInfo.assemblyVersion, EvaluationInfo.coReleaseDate));
            Assert.Null(AppProtectorInterface.TrialModeMessage("Install Designer", LicenseProduct.enInstallDesigner,
                LicenseSubProduct.enVisualInstallerInnoSetup, VersionInfo.assemblyVersion, EvaluationInfo.trialRunningString, EvaluationInfo.coReleaseDate));
            Assert.False(AppProtectorInterface.IsInstallDesignerProductLicensed("Install Designer", VersionInfo.assemblyVersion, EvaluationInfo.coReleaseDate));
            bool nsis, inno;
            Assert.False(AppProtectorInterface.GetInstallDesignerProductLicensedDetails("Install Designer", VersionInfo.assemblyVersion, EvaluationInfo.coReleaseDate, out nsis, out inno));
            Assert.False(nsis || inno);
        }
    }
}
