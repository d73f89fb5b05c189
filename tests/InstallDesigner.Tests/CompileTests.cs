/*
 * Builds a small design, saves it and passes the saved script to CommonCompiler, with the compiler
 * path pointing at a program under the stubs folder, then checks the CompileResults it returns.
 * Compile is the shared path for the first three tests. It adds controls through
 * DesignTests.NewMainForm, sets a button's click handler and body through the filtered property
 * descriptors, saves the design to a temp JSON file and compiles the script file that
 * ScriptFileName derives from it. The last test skips the design and compiles a script path it
 * never writes, to see how an unreadable include is reported.
 */
using System;
using System.Drawing;
using System.IO;
using InstallDesigner.Common;
using InstallDesigner.Scripts;
using Xunit;

namespace InstallDesigner.Tests
{
    /// <summary>Building a test installer of the page with makensis (through its adapter) and the ISCC stand-in.</summary>
    public class CompileTests
    {
        /// <summary>
        /// Walks up from the test assembly's folder one parent at a time until a folder holding
        /// stubs appears, then returns the given path inside stubs. If no ancestor has one,
        /// Path.GetDirectoryName eventually yields null and Path.Combine throws.
        /// </summary>
        static string Stub(string path)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "stubs")))
                folder = Path.GetDirectoryName(folder);
            return Path.Combine(folder, "stubs", path);
        }

        /// <summary>
        /// Adds a Button and a Label, plus a PictureBox whose FileName is picture when one is
        /// given. It names the button's click function Button1_Click with eventBody as its body,
        /// saves the design and compiles it.
        /// </summary>
        static CompileResults Compile(DesignerPlatform platform, string eventBody, string compiler, string picture = null)
        {
            var mainForm = DesignTests.NewMainForm(platform);
            var button = mainForm.AddNewControl("Button", new Point(10, 10));
            mainForm.AddNewControl("Label", new Point(10, 40));
            if (picture != null)
                DesignTests.GridProperty(mainForm.AddNewControl("PictureBox", new Point(10, 70)), platform, "FileName").SetValue(null, picture);
            DesignTests.GridProperty(button, platform, "Script_OnClick").SetValue(null, "Button1_Click");
            DesignTests.GridProperty(button, platform, "Script_OnClickBody").SetValue(null, new ScriptData { Script = eventBody });
            // The platform is part of the file name, so the Nsis and InnoSetup runs write separate
            // design files.
            string file = Path.Combine(Path.GetTempPath(), "compile" + platform + ".json");
            Assert.True(mainForm.SaveAs(file));

            CompileResults results;
            // CustomPageFunctions is taken from the page itself, so the compiler gets the function
            // calls this page produces.
            new CommonCompiler().CompileAndGetResults(new CompileDetails
            {
                ScriptFile = mainForm.ScriptFileName(file),
                CompilerPath = Stub(compiler),
                DesignerPlatform = platform,
                CustomPageFunctions = mainForm.Page.GetPageFunctions(),
            }, out results);
            return results;
        }

        [Fact]
        public void AnNsisPageBuildsExampleExeWithMakensis()
        {
            // Removes an Example.exe left in InstallDesigner_Nsis by an earlier run before
            // building again.
            File.Delete(Path.Combine(Path.GetTempPath(), "InstallDesigner_Nsis", "Example.exe"));
            string picture = Path.Combine(Path.GetTempPath(), "compile-picture.bmp");
            // A 4 by 4 bitmap gives the PictureBox's FileName a file that really exists.
            using (var bitmap = new Bitmap(4, 4))
                bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Bmp);

            // The picture's variable is declared inside the page's function.
            CompileResults results = Compile(DesignerPlatform.Nsis, "MessageBox MB_OK \"clicked\"", "makensis/makensis", picture);

            // ErrorText is the assertion message, so a failed build shows the compiler's own
            // output.
            Assert.True(results.Success, results.ErrorText);
            Assert.True(File.Exists(results.ExeFile));
            // The generated template must register the page through its create function.
            Assert.Contains("Page custom Page1_CreateFunction", File.ReadAllText(results.TemplateFile));
        }

        [Fact]
        public void AWrongNsisCommandGivesMakensisErrorAndLine()
        {
            // An unknown command in the click body must fail the build, with the command named in
            // ErrorText and ErrorLine above zero.
            CompileResults results = Compile(DesignerPlatform.Nsis, "NoSuchCommand now", "makensis/makensis");

            Assert.False(results.Success);
            Assert.Contains("NoSuchCommand", results.ErrorText);
            Assert.True(results.ErrorLine > 0);
        }

        [Fact]
        public void AnInnoSetupPageGoesThroughTheCompiler()
        {
            // The InnoSetup template must call the page's create procedure, Page1_Create();.
            CompileResults results = Compile(DesignerPlatform.InnoSetup, "MsgBox('clicked', mbInformation, MB_OK);", "iscc/ISCC");

            Assert.True(results.Success, results.ErrorText);
            Assert.True(File.Exists(results.ExeFile));
            Assert.Contains("Page1_Create();", File.ReadAllText(results.TemplateFile));
        }

        [Fact]
        public void AnUnreadableIncludeGivesTheInnoSetupErrorLine()
        {
            CompileResults results;
            new CommonCompiler().CompileAndGetResults(new CompileDetails
            {
                ScriptFile = Path.Combine(Path.GetTempPath(), "missing-page.iss"),
                CompilerPath = Stub("iscc/ISCC"),
                DesignerPlatform = DesignerPlatform.InnoSetup,
                CustomPageFunctions = "Missing_Create();",
            }, out results);

            Assert.False(results.Success);
            Assert.Equal(14, results.ErrorLine);
            Assert.Contains("missing-page.iss", results.ErrorText);
        }
    }
}
