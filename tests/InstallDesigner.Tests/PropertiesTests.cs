/*
 * Checks which properties PropertiesEvaluator shows for a button on each platform, comparing
 * sorted names so the descriptor order does not matter. The assembly attribute runs every test
 * class one at a time, which also keeps the static ControlContainer.SnapGrid and
 * MainForm.PropertyWindow from being shared between tests that run at once.
 */
using System.ComponentModel;
using System.Linq;
using InstallDesigner.Controls;
using InstallDesigner.Scripts;
using Xunit;

// WinForms under Mono wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InstallDesigner.Tests
{
    public class PropertiesTests
    {
        static string[] GridNames(object shown)
        {
            return TypeDescriptor.GetProperties(shown).Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void FilterKeepsExactlyThePlatformsScriptProperties()
        {
            var evaluator = new PropertiesEvaluator();
            var button = new ScriptButton("Button1");

            // Nsis adds ExStyle, Style and the OnChange pair, while InnoSetup shows Anchors
            // instead and has no OnChange.
            Assert.Equal(new[] { "Enabled", "ExStyle", "Font", "Location", "Script_Name", "Script_OnChange", "Script_OnChangeBody", "Script_OnClick", "Script_OnClickBody",
                "Size", "Style", "TabIndex", "Text", "Visible" },
                GridNames(evaluator.FilterObjectProperties(button, null, DesignerPlatform.Nsis)));
            Assert.Equal(new[] { "Anchors", "Enabled", "Font", "Location", "Script_Name", "Script_OnClick", "Script_OnClickBody",
                "Size", "TabIndex", "Text", "Visible" },
                GridNames(evaluator.FilterObjectProperties(button, null, DesignerPlatform.InnoSetup)));
        }
    }
}
