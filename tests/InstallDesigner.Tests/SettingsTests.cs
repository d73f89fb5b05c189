/*
 * Runs against the current user's registry key for the program's settings. Each test runs the
 * installer under stubs to create the keys, changes settings through SettingsManager or the
 * settings pages, and reads them back. In finally it deletes the key and reinstalls, so the next
 * test starts from the installed state. Private reads private fields by reflection to reach
 * controls inside the forms. The last test expects every AppProtectorInterface licence query to
 * come back negative.
 */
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
            // The same upward walk as CompileTests.Stub, but it returns the folder that holds
            // stubs.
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
            // Runs the installer under mono with its path and the test output folder, each quoted.
            // The test waits for it and requires exit code 0.
            var installer = Process.Start(new ProcessStartInfo("mono",
                string.Format("\"{0}\" \"{1}\"", Path.Combine(root, "stubs/Installer/bin/Debug/net48/Installer.exe"), folder))
                { UseShellExecute = false });
            installer.WaitForExit();
            Assert.Equal(0, installer.ExitCode);
        }

        [Fact]
        public void SettingsFallBackToDefaultsWithoutTheInstallersKeysAndRoundTripWithThem()
        {
            // The false argument means no exception is thrown when the key is already gone.
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
            var settings = SettingsManager.Instance;

            // Without the installer's keys a save does not stick. GridSize reads back as 10 right
            // after 25 is saved, and ShowGrid, SnapToGrid and the compiler path read back as true,
            // false and empty.
            settings.SaveInt(SettingsPath.General, SettingsValues.GridSize, 25);
            Assert.Equal(10, settings.LoadInt(SettingsPath.General, SettingsValues.GridSize));
            Assert.True(settings.LoadBool(SettingsPath.General, SettingsValues.ShowGrid));
            Assert.False(settings.LoadBool(SettingsPath.General, SettingsValues.SnapToGrid));
            Assert.Equal(string.Empty, settings.LoadString(SettingsPath.Nsis, SettingsValues.CompilerPath));

            // Once the keys are installed, saved values read back. A compiler path saved for
            // InnoSetup leaves the Nsis one empty.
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
                // After reinstalling, making a page again resets the static grid values from the
                // restored settings for later tests.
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
                    // labelPath is a private label on each page. Its text is set to /opt/ plus the
                    // page caption, and WasChanged is set before SaveChanges.
                    var path = (Label)Private(page, "labelPath");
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
        public void LeavingAnEditedPageByClickOrByKeyAsksForThatPageAndCancelStaysOnIt()
        {
            const int WM_KEYDOWN = 0x100, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, VK_DOWN = 0x28;
            Install();
            try
            {
                using (var settingsForm = new SettingsForm())
                {
                    // Shows the form and runs the loop once, so the tree and the panel are filled
                    // and the panel holds the General page.
                    settingsForm.Show();
                    Application.DoEvents();
                    var tree = (TreeView)Private(settingsForm, "treeViewPages");
                    var panel = (Panel)Private(settingsForm, "panelSettings");
                    var general = (PageGeneral)panel.Controls[0];
                    tree.Focus();
                    // With the first node selected, ticking snap to grid makes the General page an
                    // edited page.
                    tree.SelectedNode = tree.Nodes[0];
                    ((CheckBox)Private(general, "checkBoxSnapGrid")).Checked = true;

                    // A click on About..., answered Cancel: the page and its node stay.
                    var answer = System.Threading.Tasks.Task.Run(() => UpdateTests.Press("Cancel"));
                    // The task running UpdateTests.Press starts before the click and is waited on
                    // after it. The click is posted two pixels inside the About node's bounds,
                    // with y packed into the high half of lParam.
                    var about = tree.Nodes[2].Bounds;
                    LayoutTests.Post(tree, WM_LBUTTONDOWN, 1, (about.Y + 2) << 16 | (about.X + 2));
                    LayoutTests.Post(tree, WM_LBUTTONUP, 0, (about.Y + 2) << 16 | (about.X + 2));
                    answer.Wait();
                    Application.DoEvents();
                    Assert.Same(general, panel.Controls[0]);
                    Assert.Same(tree.Nodes[0], tree.SelectedNode);

                    // Down, answered Yes: the edited page is saved and the next one shown.
                    answer = System.Threading.Tasks.Task.Run(() => UpdateTests.Press("Yes"));
                    // Down moves from the first node to the next page, a PageBlank, and answering
                    // Yes has saved SnapToGrid as true.
                    LayoutTests.Post(tree, WM_KEYDOWN, VK_DOWN);
                    answer.Wait();
                    Assert.IsType<PageBlank>(panel.Controls[0]);
                    Assert.True(SettingsManager.Instance.LoadBool(SettingsPath.General, SettingsValues.SnapToGrid));
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
                Install();
            }
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// GetValue call then throws.
        /// </summary>
        static object Private(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        [Fact]
        public void TheLicenceLibraryStandInRefusesEverything()
        {
            // Every query must refuse: not licensed, no trial message, and both product flags
            // false.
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
