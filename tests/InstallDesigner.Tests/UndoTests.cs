/*
 * Tests drive a MainForm through adding, moving, renaming, deleting, copying, cutting and pasting
 * controls, and check the undo history list after these changes. The first test records the
 * compiled page script after each change and checks that undo and redo bring back each recorded
 * script in turn. The helpers reach the form's inner controls: the property grid, through
 * reflection on its entry, and the history list box, read as UndoItem objects. Scripts are
 * compared as sorted lines so a changed control order does not fail a comparison.
 */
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
        /// <summary>Edits a property of the selected object in the grid as the user does: Mono's grid entry takes the new value.</summary>
        static void EditInGrid(string name, object value)
        {
            // Starts at the grid's selected item and climbs to the root so the search covers every
            // category, not just the one holding the selection.
            GridItem root = MainForm.PropertyWindow.Controls.OfType<PropertyGrid>().Single().SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            // Searches two levels down (categories, then their properties); Single throws if the
            // name is missing or appears twice.
            GridItem item = root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>()).Single(i => i.PropertyDescriptor.Name == name);
            // Calls the grid entry's SetValue(object, ref string) by reflection so the change
            // takes the same path as typing in the grid; the null fills the by-ref string slot.
            item.GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() }).Invoke(item, new[] { value, null });
        }

        [Fact]
        public void UndoWalksBackEveryKindOfChangeAndRedoForward()
        {
            var mainForm = DesignTests.NewMainForm(DesignerPlatform.Nsis);
            ControlContainer page = mainForm.Page;
            // scripts[0] is the page before any change, so scripts[i] is the state after i
            // changes.
            var scripts = new System.Collections.Generic.List<string> { page.Compile(null, false) };

            Control label = mainForm.AddNewControl("Label", new Point(10, 10));
            scripts.Add(page.Compile(null, false));
            Control button = mainForm.AddNewControl("Button", new Point(10, 50));
            scripts.Add(page.Compile(null, false));

            mainForm.SelectControl(label, false);
            // With false as the second argument the Right key moves the label by one pixel, as the
            // history entry from X=10 to X=11 shows.
            page.SetKeyDown(KeyEvent.Right, false);
            scripts.Add(page.Compile(null, false));

            mainForm.SelectControl(button, false);
            EditInGrid("Script_Name", "btnNext");
            scripts.Add(page.Compile(null, false));

            mainForm.SelectControl(label, false);
            mainForm.DeleteSelection();
            scripts.Add(page.Compile(null, false));

            // Every change must alter the compiled script, or the undo walk below could pass
            // without restoring anything.
            Assert.Equal(scripts.Distinct().Count(), scripts.Count);
            // The history is listed newest first.
            Assert.Equal(new[] { "Deleted control: 'Label1' ●", "Button1.Script_Name : \"Button1\" → \"btnNext\"",
                "Label1.Location : \"{X=10,Y=10}\" → \"{X=11,Y=10}\"", "● Created control: 'Button1'", "● Created control: 'Label1'" },
                HistoryEntries(mainForm));

            // Starts at Count-2 because one undo from the fifth change must give scripts[3], the
            // state after four changes; the loop ends at scripts[0].
            for (int step = scripts.Count - 2; step >= 0; step--)
            {
                mainForm.Undo(-1);
                Assert.Equal(Lines(scripts[step]), Lines(page.Compile(null, false)));
            }
            // Redo walks forward to the last script, which needs undo to have kept every entry.
            for (int step = 1; step < scripts.Count; step++)
            {
                mainForm.Redo(-1);
                Assert.Equal(Lines(scripts[step]), Lines(page.Compile(null, false)));
            }

            // The label brought back by undo is the one that undo moves afterwards.
            mainForm.Undo(-1);
            mainForm.Undo(-1);
            mainForm.Undo(-1);
            // Undoing the delete, the rename and the move leaves both controls with the label back
            // at (10,10), the state of scripts[2].
            Assert.Equal(Lines(scripts[2]), Lines(page.Compile(null, false)));
        }

        /// <summary>A control brought back by undo comes last on the page, so its lines move.</summary>
        static string[] Lines(string script)
        {
            // Splitting on '\n' and sorting ignores line order but not content, and repeated lines
            // still count.
            return script.Split('\n').OrderBy(l => l).ToArray();
        }

        static UndoItem[] HistoryItems(MainForm mainForm)
        {
            // The history is the single ListBox found inside the main form's panels; Single fails
            // if there are none or several.
            var history = (ListBox)mainForm.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<ListBox>()).Single();
            return history.Items.OfType<UndoItem>().ToArray();
        }

        static string[] HistoryEntries(MainForm mainForm)
        {
            return HistoryItems(mainForm).Select(i => i.ToString()).ToArray();
        }

        [Fact]
        public void UndoAndRedoOfAChosenEntryTakeEveryEntryBetweenAndAnEmptyHistoryChangesNothing()
        {
            var mainForm = DesignTests.NewMainForm(DesignerPlatform.Nsis);
            string title = mainForm.Text;
            // With nothing recorded, undo and redo must leave the window title unchanged.
            mainForm.Undo(-1);
            mainForm.Redo(-1);
            Assert.Equal(title, mainForm.Text);

            var scripts = new System.Collections.Generic.List<string>();
            mainForm.AddNewControl("Label", new Point(10, 10));
            scripts.Add(mainForm.Page.Compile(null, false));
            mainForm.AddNewControl("Button", new Point(10, 50));
            mainForm.Page.SetKeyDown(KeyEvent.Right, false);
            mainForm.Page.SetKeyDown(KeyEvent.Down, true);
            mainForm.AddNewControl("Link", new Point(10, 90));
            scripts.Add(mainForm.Page.Compile(null, false));

            // Undoing to history[3] must leave just the label, so that entry and every newer one
            // are undone in one call.
            UndoItem[] history = HistoryItems(mainForm);
            mainForm.Undo(history[3].Id);
            Assert.Equal(Lines(scripts[0]), Lines(mainForm.Page.Compile(null, false)));
            // Redoing to the newest entry reapplies every undone one, and the history must still
            // hold the same entries in the same order.
            mainForm.Redo(history[0].Id);
            Assert.Equal(Lines(scripts[1]), Lines(mainForm.Page.Compile(null, false)));
            Assert.Equal(history, HistoryItems(mainForm));
        }

        [Fact]
        public void CopyCutAndPasteTakeTheWholeSelectionAndNameCopiesAfterTheOriginals()
        {
            var mainForm = DesignTests.NewMainForm(DesignerPlatform.InnoSetup);
            Control[] originals = { mainForm.AddNewControl("Link", new Point(10, 10)), mainForm.AddNewControl("Label", new Point(10, 40)),
                mainForm.AddNewControl("Button", new Point(10, 70)) };
            // Adding with true keeps the previously selected control, so the paste below yields
            // three copies, in the order Button, Link, Label.
            mainForm.SelectControl(originals[0], true);
            mainForm.SelectControl(originals[1], true);

            mainForm.CopySelection();
            Assert.Equal(new[] { "Button1Copy", "Link1Copy", "Label1Copy" }, mainForm.Paste().Select(c => c.Name));
            // Each copy gets its own entry, newest first, so the history lists them in reverse of
            // paste order.
            Assert.Equal(new[] { "● Created control: 'Label1Copy'", "● Created control: 'Link1Copy'", "● Created control: 'Button1Copy'" },
                HistoryEntries(mainForm).Take(3));
            // The Copy names are taken, so a second paste adds the suffix 2.
            Assert.Equal(new[] { "Button1Copy2", "Link1Copy2", "Label1Copy2" }, mainForm.Paste().Select(c => c.Name));

            foreach (Control original in originals)
                mainForm.SelectControl(original, original != originals[0]);
            mainForm.CutSelection();
            // Cut removes the three originals, leaving the six copies.
            Assert.Equal(6, mainForm.Page.Controls.Count);
            // Copy and Copy2 are still taken by the earlier pastes, so the new copies end with 3
            // and follow the new selection order.
            Assert.Equal(new[] { "Link1Copy3", "Label1Copy3", "Button1Copy3" }, mainForm.Paste().Select(c => c.Name));
        }
    }
}
