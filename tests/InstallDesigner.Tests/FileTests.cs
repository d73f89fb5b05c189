/*
 * Saves a design, checks the script written beside it, edits the saved JSON, reopens it in a shown
 * window and saves again, comparing the script at every step. The second test imports an INI
 * dialog description into an Nsis page. Set writes a property only when the platform shows it and
 * its type accepts the value, so one loop can offer every value to every toolbox kind. The round
 * trip runs for both platforms, and each row gives its own script extension and flag-list property
 * name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using InstallDesigner.Common;
using InstallDesigner.Controls;
using InstallDesigner.Scripts;
using Xunit;

namespace InstallDesigner.Tests
{
    /// <summary>Saving and opening designs, and importing InstallOptions dialogs.</summary>
    public class FileTests
    {
        /// <summary>
        /// A property the platform hides, or one whose type cannot take the value, is skipped
        /// without error.
        /// </summary>
        static void Set(Control control, DesignerPlatform platform, string name, object value)
        {
            PropertyDescriptor property = DesignTests.GridProperty(control, platform, name);
            if (property != null && property.PropertyType.IsInstanceOfType(value))
                property.SetValue(null, value);
        }

        [Theory]
        [InlineData(DesignerPlatform.Nsis, ".nsh", "Style")]
        [InlineData(DesignerPlatform.InnoSetup, ".iss", "Anchors")]
        public void ASavedPageOpensAgainWithTheSameControlsAndScript(DesignerPlatform platform, string scriptExtension, string listName)
        {
            string picture = Path.Combine(Path.GetTempPath(), "roundtrip.bmp");
            // A real 4 by 4 bitmap file for every FileName property in the loop.
            new Bitmap(4, 4).Save(picture, System.Drawing.Imaging.ImageFormat.Bmp);
            var mainForm = DesignTests.NewMainForm(platform);
            Set(mainForm.Page, platform, "Title", "Welcome");
            Set(mainForm.Page, platform, "Font", new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold));
            Set(mainForm.Page, platform, "Coordinates", CoordinateSystem.DialogUnits);
            int i = 0;
            foreach (string kind in DesignTests.Kinds)
            {
                // i is incremented inside the location, so the first control sits at (5, 7) with
                // size 41 by 21, and the second at (6, 9) with size 42 by 22. Each control gets
                // its own position, size and colour.
                Control control = mainForm.AddNewControl(kind, new Point(5 + i, 7 + 2 * i++));
                control.Size = new Size(40 + i, 20 + i);
                Set(control, platform, "Text", kind + " text");
                // The blue part, 30 plus i, differs for each control, so colours that are mixed up
                // between controls would change the script.
                Set(control, platform, "ForeColor", Color.FromArgb(10, 20, 30 + i));
                Set(control, platform, "Script_OnClick", kind + "_Click");
                Set(control, platform, "Script_OnClickBody", new ScriptData { Script = "; clicked " + kind });
                Set(control, platform, "Script_Items", new[] { "one", "two" });
                Set(control, platform, "FileName", picture);
                Set(control, platform, "Enabled", false);
                Set(control, platform, "Mode", TextBoxMode.Password);
                var list = DesignTests.GridProperty(control, platform, listName);
                if (list != null && list.PropertyType == typeof(GridCheckBoxList))
                {
                    var flags = (GridCheckBoxList)list.GetValue(null);
                    var values = (Dictionary<string, bool>)flags.Values;
                    // Ticks one flag per control, picked by i modulo the list's length. Every list
                    // therefore holds at least one true value, which the reopened page must keep.
                    values[values.Keys.ElementAt(i % values.Count)] = true;
                }
            }
            // The script and the ordered type names taken here are the reference for all later
            // comparisons.
            string script = mainForm.Page.Compile(null, true);
            string names = string.Join(",", mainForm.Page.Controls.Cast<Control>().Select(c => c.GetType().Name));

            string file = Path.Combine(Path.GetTempPath(), "roundtrip" + platform + ".json");
            Assert.True(mainForm.SaveAs(file));
            // Saving writes the script beside the JSON under the platform's extension, and it must
            // equal Compile's output exactly.
            Assert.Equal(script, File.ReadAllText(Path.ChangeExtension(file, scriptExtension)));

            // A page property that the file repeats keeps its first value, and every control opens.
            var design = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file));
            ((Newtonsoft.Json.Linq.JArray)design["Designer"]["Properties"]).Add(new Newtonsoft.Json.Linq.JObject { ["Name"] = "Title", ["Value"] = "Other" });
            File.WriteAllText(file, design.ToString());

            // A second window built like a normal start opens the edited file, and it must rebuild
            // the same control types in the same order and the identical script.
            var reopened = DesignTests.ShownMainForm();
            Assert.True(reopened.OpenFile(file));
            Assert.Equal(names, string.Join(",", reopened.Page.Controls.Cast<Control>().Select(c => c.GetType().Name)));
            Assert.Equal(script, reopened.Page.Compile(null, true));
            // Each reopened flag list must still contain a ticked value.
            Assert.All(reopened.Page.Controls.Cast<Control>(), control =>
            {
                var list = DesignTests.GridProperty(control, platform, listName);
                if (list != null && list.PropertyType == typeof(GridCheckBoxList))
                    Assert.Contains(true, ((Dictionary<string, bool>)((GridCheckBoxList)list.GetValue(null)).Values).Values);
            });

            // Saved as another file with no changes: the same script, and the title names that file.
            string again = Path.Combine(Path.GetTempPath(), "roundtrip" + platform + "Again.json");
            Assert.True(reopened.SaveAs(again));
            Assert.Equal(script, File.ReadAllText(Path.ChangeExtension(again, scriptExtension)));
            Assert.StartsWith(Path.GetFileName(again) + " - ", reopened.Text);

            // A control added to the opened page takes the next name that no control there has.
            Assert.Equal("Label2", ((IScriptName)reopened.AddNewControl("Label", Point.Empty)).GetScriptName());
        }

        [Fact]
        public void AnInstallOptionsDialogImportsAsAnNsisPage()
        {
            // Negative Right or Bottom values count back from the page edge. Field 2 and Field 5
            // use them, and the assertions below check the sizes that result.
            string ini = Path.Combine(Path.GetTempPath(), "dialog.ini");
            File.WriteAllText(ini, string.Join("\n",
                "[Settings]", "NumFields=5", "Title=Old dialog",
                "[Field 1]", "Type=Label", "Text=Your name:", "Left=0", "Right=100", "Top=0", "Bottom=12",
                "[Field 2]", "Type=Text", "Left=0", "Right=-10", "Top=14", "Bottom=26", "MaxLen=20", "Flags=READONLY",
                "[Field 3]", "Type=CheckBox", "Text=Agree", "Left=0", "Right=60", "Top=30", "Bottom=40",
                "[Field 4]", "Type=Button", "Text=Go", "Left=200", "Right=250", "Top=30", "Bottom=44",
                "[Field 5]", "Type=Bitmap", "Text=image.bmp", "Left=300", "Right=-1", "Top=0", "Bottom=-1", "Flags=RESIZETOFIT"));

            Assert.Equal(new[] { "Settings", "Field 1", "Field 2", "Field 3", "Field 4", "Field 5" }, IniImporter.SectionNames(ini));

            var mainForm = DesignTests.ShownMainForm();
            Assert.True(mainForm.ImportIni(ini));
            ControlContainer page = mainForm.Page;
            // Each control is named from its field's Type plus the field number, so Field 2 of
            // Type Text becomes Text2.
            Assert.Equal(new[] { "Label1", "Text2", "CheckBox3", "Button4", "Bitmap5" }, page.Controls.Cast<Control>().Select(c => c.Name));
            Assert.Equal(new Rectangle(0, 0, 100, 12), page.Controls[0].Bounds);
            Assert.Equal(new Point(0, 14), page.Controls[1].Location);
            // Right=-10 is taken from the 450-wide page: 450 - 10 = 440, and with Left=0 the width
            // is 440.
            Assert.Equal(440, page.Controls[1].Width);
            Assert.True(((TextBox)page.Controls[1]).ReadOnly);
            Assert.Equal("Agree", page.Controls[2].Text);
            // On the 450 by 228 page, Right=-1 and Bottom=-1 give 449 and 227, so the bitmap spans
            // 149 by 227 from (300, 0).
            Assert.Equal(new Rectangle(300, 0, 149, 227), page.Controls[4].Bounds);
            string script = page.Compile(null, false);
            Assert.Contains("Old dialog", script);
            Assert.Contains("\"Your name:\"", script);

            string text = Path.Combine(Path.GetTempPath(), "notes.ini");
            File.WriteAllText(text, "just some notes");
            // A file with no INI sections is refused.
            Assert.False(new IniImporter().ReadIniDialog(text));
        }
    }
}
