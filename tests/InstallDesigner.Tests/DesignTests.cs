/*
 * Drives a MainForm, either not shown (NewMainForm) or shown (ShownMainForm), to add controls,
 * edit them through filtered property descriptors and read the script that Page.Compile produces.
 * The other test classes reuse NewMainForm, ShownMainForm, GridProperty and Kinds to build their
 * pages. GridProperty takes its descriptors from PropertiesEvaluator.FilterObjectProperties for
 * one platform, the same per-platform filter that PropertiesTests checks. GridContext is a minimal
 * ITypeDescriptorContext for calling a type converter without a grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using InstallDesigner.Common;
using InstallDesigner.Controls;
using InstallDesigner.Scripts;
using InstallDesigner.Settings;
using Xunit;

namespace InstallDesigner.Tests
{
    /// <summary>Designing a page in the main window: new page, toolbox, property grid, preview.</summary>
    public class DesignTests
    {
        /// <summary>
        /// Sixteen toolbox kinds, in the order the tests add them. The first test expects the
        /// page's controls back in this order, each named kind plus "1", so index 15 is TrackBar1.
        /// </summary>
        internal static readonly string[] Kinds = { "Label", "Link", "TextBox", "GroupBox", "PictureBox", "ListBox", "ComboBox", "Button",
            "CheckBox", "TreeView", "DatePicker", "Panel", "ProgressBar", "RichTextBox", "RadioButton", "TrackBar" };

        /// <summary>
        /// Opens a new page for the platform and only then turns snapping off. SettingsTests shows
        /// that creating a ControlContainer sets the static SnapGrid from the settings, so clearing
        /// it earlier would be undone. With snapping off, controls stay at the exact points the
        /// tests give them.
        /// </summary>
        internal static MainForm NewMainForm(DesignerPlatform platform)
        {
            var mainForm = new MainForm(null);
            mainForm.NewPage(platform);
            ControlContainer.SnapGrid = false;
            return mainForm;
        }

        /// <summary>A main window on the screen, as the start shows it, without the tip of the day and the update check.</summary>
        internal static MainForm ShownMainForm()
        {
            SettingsManager.Instance.SaveBool(SettingsPath.General, SettingsValues.ShowTipOfTheDay, false);
            SettingsManager.Instance.SaveBool(SettingsPath.General, SettingsValues.CheckForNewVersion, false);
            var mainForm = new MainForm(null);
            mainForm.Show();
            return mainForm;
        }

        /// <summary>
        /// Wraps the control in the platform's filtered object, with no search text, and looks the
        /// property up by name. The collection's indexer returns null when that platform does not
        /// show the property, and FileTests.Set and the flag-list checks test for that null.
        /// </summary>
        internal static PropertyDescriptor GridProperty(Control control, DesignerPlatform platform, string name)
        {
            return TypeDescriptor.GetProperties(new PropertiesEvaluator().FilterObjectProperties(control, null, platform))[name];
        }

        /// <summary>
        /// Each row gives the new page's client size, the name of the flag-list property, and a
        /// label line the compiled script must contain.
        /// </summary>
        [Theory]
        [InlineData(DesignerPlatform.Nsis, 450, 228, "Style", "${NSD_CreateLabel}")]
        [InlineData(DesignerPlatform.InnoSetup, 516, 309, "Anchors", "TLabel.Create(Page1)")]
        public void EveryToolboxKindLandsOnTheNewPageWithItsDefaults(DesignerPlatform platform, int width, int height, string listName, string labelLine)
        {
            var mainForm = NewMainForm(platform);
            Assert.Equal(new Size(width, height), mainForm.Page.ClientSize);

            foreach (string kind in Kinds)
                mainForm.AddNewControl(kind, new Point(10, 10));

            Assert.Equal(Kinds.Select(k => k + "1"), mainForm.Page.Controls.Cast<Control>().Select(c => c.Name));
            // Every control whose flag-list property is a GridCheckBoxList must have a non-null
            // list; controls without that property are skipped.
            Assert.All(mainForm.Page.Controls.Cast<Control>(), c =>
            {
                PropertyDescriptor list = TypeDescriptor.GetProperties(c)[listName];
                if (list != null && list.PropertyType == typeof(GridCheckBoxList))
                    Assert.NotNull(list.GetValue(c));
            });
            // After all sixteen additions, the property window shows the last one added.
            Assert.Same(mainForm.Page.Controls[15], MainForm.PropertyWindow.SelectedObject);

            string script = mainForm.Page.Compile(null, false);
            Assert.Contains(labelLine, script);
            foreach (string kind in Kinds)
                Assert.Contains(kind + "1", script);
        }

        [Fact]
        public void GridEditsShowInTheScript()
        {
            var mainForm = NewMainForm(DesignerPlatform.Nsis);
            Control label = mainForm.AddNewControl("Label", new Point(10, 10));
            int changes = 0;
            // The handler is attached before the four SetValue calls, yet the count must be
            // exactly 1 after the Style change below.
            MainForm.PropertyWindow.PropertyValueChanged += (s, e) => changes++;

            GridProperty(label, DesignerPlatform.Nsis, "Script_Name").SetValue(null, "lblHello");
            GridProperty(label, DesignerPlatform.Nsis, "ForeColor").SetValue(null, Color.Red);
            GridProperty(label, DesignerPlatform.Nsis, "Script_OnClick").SetValue(null, "lblHello_OnClick");
            GridProperty(label, DesignerPlatform.Nsis, "Script_OnClickBody").SetValue(null, new ScriptData { Script = "MessageBox MB_OK hi" });

            // A tick in the Style list reports through the page to the property window.
            var style = (GridCheckBoxList)GridProperty(label, DesignerPlatform.Nsis, "Style").GetValue(null);
            ((System.Collections.Generic.Dictionary<string, bool>)style.Values)["WS_TABSTOP"] = true;
            // The flag is ticked in the Values dictionary, and then SelectedItem is set to the
            // list's text form. After that, exactly one change must have been reported.
            style.SelectedItem = style.ToString();
            Assert.Equal(1, changes);

            // Each edit must show up in the script: the renamed variable, red as 0xFF0000, the
            // handler function with its body, and the added style.
            string script = mainForm.Page.Compile(null, true);
            Assert.Contains("Var varPage1.lblHello", script);
            Assert.Contains("SetCtlColors $varPage1.lblHello 0xFF0000", script);
            Assert.Contains("Function lblHello_OnClick", script);
            Assert.Contains("MessageBox MB_OK hi", script);
            Assert.Contains("${NSD_AddStyle} $varPage1.lblHello ${WS_TABSTOP}", script);
        }

        [Fact]
        public void TheInnoSetupScriptDoublesQuotesAndKeepsTheWholeEventBody()
        {
            var mainForm = NewMainForm(DesignerPlatform.InnoSetup);
            Control label = mainForm.AddNewControl("Label", new Point(10, 10));
            Control textBox = mainForm.AddNewControl("TextBox", new Point(10, 40));
            Control comboBox = mainForm.AddNewControl("ComboBox", new Point(10, 70));
            // Single quotes must come out doubled in the Pascal literals, so Let's go becomes
            // 'Let''s go', and the same holds for the text box and the combo item.
            GridProperty(label, DesignerPlatform.InnoSetup, "Text").SetValue(null, "Let's go");
            GridProperty(textBox, DesignerPlatform.InnoSetup, "Text").SetValue(null, "it's");
            GridProperty(comboBox, DesignerPlatform.InnoSetup, "Script_Items").SetValue(null, new[] { "Bob's" });
            GridProperty(label, DesignerPlatform.InnoSetup, "Script_OnClick").SetValue(null, "Label1_Click");
            // The body has its own var section and a nested begin/end. The expected text keeps
            // every statement between the outer begin and end, in order, with the indentation
            // removed.
            GridProperty(label, DesignerPlatform.InnoSetup, "Script_OnClickBody").SetValue(null, new ScriptData { Script = string.Join(Environment.NewLine,
                "var", "  n: Integer;", "begin", "  if Sender = Label1 then", "  begin", "    n := 1;", "  end;", "  MsgBox('done', mbInformation, MB_OK);", "end;") });

            string script = mainForm.Page.Compile(null, true);
            Assert.Contains("Label1.Caption := 'Let''s go';", script);
            Assert.Contains("TextBox1.Text := 'it''s';", script);
            Assert.Contains("ComboBox1.Items.Add('Bob''s');", script);
            Assert.Contains(string.Join(Environment.NewLine, "if Sender = Label1 then", "begin", "n := 1;", "end;", "MsgBox('done', mbInformation, MB_OK);"), script);
        }

        /// <summary>
        /// Only Instance and PropertyDescriptor carry values. There is no container and no
        /// services, and a change is always allowed to go ahead.
        /// </summary>
        class GridContext : ITypeDescriptorContext
        {
            public object Instance { get; set; }
            public PropertyDescriptor PropertyDescriptor { get; set; }
            public IContainer Container { get { return null; } }
            public object GetService(Type serviceType) { return null; }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
        }

        [Fact]
        public void EventNameIsSuggestedFromTheControlsScriptName()
        {
            // A ScriptButton is built without a page and shown through the Nsis filter. The cast
            // checks that the filter returns a DynamicTypeDescriptor, whose Properties supply the
            // descriptor for the context.
            var button = new ScriptButton("Button1");
            var shown = (DynamicTypeDescriptor)new PropertiesEvaluator().FilterObjectProperties(button, null, DesignerPlatform.Nsis);
            var context = new GridContext { Instance = shown, PropertyDescriptor = shown.Properties["Script_OnClick"] };

            var values = new OnClickConverter().GetStandardValues(context);

            Assert.Equal(new[] { "Button1_OnClick" }, values.Cast<string>());
        }

        [Fact]
        public void SearchKeepsPropertiesWhoseNameOrValueMatches()
        {
            // The search text "go" matches the Text value "Go on" and the handler value "GoNext"
            // regardless of case, while no property name contains it. The names are sorted because
            // the filter's order is not under test.
            var button = new ScriptButton("Button1") { Text = "Go on" };
            button.Script_OnClick = "GoNext";
            var shown = new PropertiesEvaluator().FilterObjectProperties(button, "go", DesignerPlatform.Nsis);

            Assert.Equal(new[] { "Script_OnClick", "Text" },
                TypeDescriptor.GetProperties(shown).Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n));
        }
    }
}
