/*
 * Checks that a design handed to OpenFileOnUiThread from a worker thread is opened on the window's
 * own thread. It also checks that ChmHelpLibrary picks its help file from the given folder and the
 * platform flag.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using InstallDesigner.Scripts;
using veldaTra.Common;
using Xunit;

namespace InstallDesigner.Tests
{
    /// <summary>The hand-over of a file from another start, and the help files.</summary>
    public class InstanceTests
    {
        [Fact]
        public void AFileHandedOverFromAnotherThreadOpensOnTheWindowsThread()
        {
            var source = DesignTests.NewMainForm(DesignerPlatform.InnoSetup);
            source.AddNewControl("CheckBox", new System.Drawing.Point(5, 5));
            string file = Path.Combine(Path.GetTempPath(), "handed-over.json");
            Assert.True(source.SaveAs(file));

            var mainForm = new MainForm(null);
            // Reading Handle forces the window to exist before another thread hands it a file.
            Assert.NotEqual(IntPtr.Zero, mainForm.Handle);
            // The worker returns once the file is handed over. The loop below then pumps messages
            // until Page is set or five seconds pass.
            Task.Run(() => mainForm.OpenFileOnUiThread(file)).Wait();

            var clock = Stopwatch.StartNew();
            while (mainForm.Page == null && clock.ElapsedMilliseconds < 5000)
                Application.DoEvents();
            Assert.NotNull(mainForm.Page);
            Assert.Equal("CheckBox1", mainForm.Page.Controls[0].Name);
        }

        [Fact]
        public void TheHelpFileIsTheOneBesideTheCompiler()
        {
            string folder = Path.Combine(Path.GetTempPath(), "compiler-with-help");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "NSIS.chm"), string.Empty);
            File.Delete(Path.Combine(folder, "ISetup.chm"));
            // mChmFilePath is private and static, so reflection reads it. The Nsis instance sets
            // it to NSIS.chm in the folder, and the Inno instance leaves it null because
            // ISetup.chm was deleted.
            FieldInfo chmFile = typeof(ChmHelpLibrary).GetField("mChmFilePath", BindingFlags.NonPublic | BindingFlags.Static);

            new ChmHelpLibrary(folder, false).ShowHelpIndex();
            Assert.Equal(Path.GetFullPath(Path.Combine(folder, "NSIS.chm")), Path.GetFullPath(((string)chmFile.GetValue(null)).Replace('\\', '/')));

            var inno = new ChmHelpLibrary(folder, true);
            Assert.Null(chmFile.GetValue(null));
            inno.ShowHelpForKeyword("TNewButton");
        }
    }
}
