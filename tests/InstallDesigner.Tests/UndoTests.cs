using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using InstallDesigner.Controls;
using InstallDesigner.Scripts;
using Xunit;

namespace InstallDesigner.Tests
{
    /// <summary>Undo and redo with their history; cut, copy, paste and delete.</summary>
    public class UndoTests
    {
        /// <summary>What the property grid reports after an edit.</summary>
        class GridEdit : GridItem
        {
            public GridEdit(PropertyDescriptor descriptor, object value) { PropertyDescriptor = descriptor; Value = value; }
            public override GridItemCollection GridItems { get { return null; } }
            public override GridItemType GridItemType { get { return GridItemType.Property; } }
            public override string Label { get { return PropertyDescriptor.DisplayName; } }
            public override GridItem Parent { get { return null; } }
            public override PropertyDescriptor PropertyDescriptor { get; }
            public override object Value { get; }
            public override bool Select() { return false; }
        }

        [Fact]
        public void UndoWalksBackEveryKindOfChangeAndRedoForward()
        {
            var mainForm = DesignTests.NewMainForm(DesignerPlatform.Nsis);
            ControlContainer page = mainForm.Page;
            var scripts = new System.Collections.Generic.List<string> { page.Compile(null, false) };

            Control label = mainForm.AddNewControl("Label", new Point(10, 10));
            scripts.Add(page.Compile(null, false));
            Control button = mainForm.AddNewControl("Button", new Point(10, 50));
            scripts.Add(page.Compile(null, false));

            mainForm.SelectControl(label, false);
            page.SetKeyDown(KeyEvent.Right, false);
            scripts.Add(page.Compile(null, false));

            mainForm.SelectControl(button, false);
            PropertyDescriptor name = DesignTests.GridProperty(button, DesignerPlatform.Nsis, "Script_Name");
            name.SetValue(null, "btnNext");
            MainForm.PropertyWindow._propertyGrid_PropertyValueChanged(null, new PropertyValueChangedEventArgs(new GridEdit(name, "btnNext"), "Button1"));
            scripts.Add(page.Compile(null, false));

            mainForm.SelectControl(label, false);
            mainForm.DeleteSelection();
            scripts.Add(page.Compile(null, false));

            Assert.Equal(scripts.Distinct().Count(), scripts.Count);
            Assert.Equal(new[] { "Deleted control: 'Label1' ●", "Button1.Script_Name : \"Button1\" → \"btnNext\"",
                "Label1.Location : \"{X=10,Y=10}\" → \"{X=11,Y=10}\"", "● Created control: 'Button1'", "● Created control: 'Label1'" },
                HistoryEntries(mainForm));

            for (int step = scripts.Count - 2; step >= 0; step--)
            {
                mainForm.Undo(-1);
                Assert.Equal(Lines(scripts[step]), Lines(page.Compile(null, false)));
            }
            for (int step = 1; step < scripts.Count; step++)
            {
                mainForm.Redo(-1);
                Assert.Equal(Lines(scripts[step]), Lines(page.Compile(null, false)));
            }

            // The label brought back by undo is the one that undo moves afterwards.
            mainForm.Undo(-1);
            mainForm.Undo(-1);
            mainForm.Undo(-1);
            Assert.Equal(Lines(scripts[2]), Lines(page.Compile(null, false)));
        }

        /// <summary>A control brought back by undo comes last on the page, so its lines move.</summary>
        static string[] Lines(string script)
        {
            return script.Split('\n').OrderBy(l => l).ToArray();
        }

        static string[] HistoryEntries(MainForm mainForm)
        {
            var history = (ListBox)mainForm.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<ListBox>()).Single();
            return history.Items.OfType<UndoItem>().Select(i => i.ToString()).ToArray();
        }

        [Fact]
        public void PastedCopiesAreNamedAfterTheOriginalAndCutTakesItOff()
        {
            var mainForm = DesignTests.NewMainForm(DesignerPlatform.InnoSetup);
            Control label = mainForm.AddNewControl("Link", new Point(10, 10));

            mainForm.CopySelection();
            Assert.Equal("Link1Copy", mainForm.Paste().Name);
            Assert.Equal("Link1Copy2", mainForm.Paste().Name);

            mainForm.SelectControl(label, false);
            mainForm.CutSelection();
            Assert.Equal(new[] { "Link1Copy", "Link1Copy2" }, mainForm.Page.Controls.Cast<Control>().Select(c => c.Name));
            Assert.Equal("Link1Copy3", mainForm.Paste().Name);
        }
    }
}
