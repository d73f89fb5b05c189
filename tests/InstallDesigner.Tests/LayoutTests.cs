/*
 * Tests the geometry helpers directly (ControlLayout.SnapToGrid, the RectTracker and
 * FormRectTracker hit tests, Align and SameSize) and then drives a page with keyboard and mouse
 * messages. ThreeLabels builds a three-label selection whose first label is the reference for
 * Align and SameSize. Post sends raw messages through the WinForms assembly's internal
 * XplatUI.PostMessage and pumps the loop, so the input is handled like real X input. The last test
 * here and SettingsTests both use it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InstallDesigner.Controls;
using InstallDesigner.Scripts;
using ScintillaNET;
using Xunit;

namespace InstallDesigner.Tests
{
    /// <summary>Moving and resizing: snapping, the arrow keys, align and same size.</summary>
    public class LayoutTests
    {
        [Fact]
        public void SnappingMovesTheCornerAndResizesOnlyTheDraggedEdges()
        {
            // Dragging the middle rounds the corner to the nearest grid point, (23, 27) to (20,
            // 30), and keeps the size.
            Assert.Equal(new Rectangle(20, 30, 33, 17), ControlLayout.SnapToGrid(new Rectangle(23, 27, 33, 17), TrackerHit.hitMiddle, 10));
            // Dragging the right edge moves only Right, which rounds from 56 to 60.
            Assert.Equal(Rectangle.FromLTRB(23, 27, 60, 44), ControlLayout.SnapToGrid(Rectangle.FromLTRB(23, 27, 56, 44), TrackerHit.hitRight, 10));
            // Dragging the top-left moves Left to 20 and Top to 30, while Right and Bottom stay
            // where they were.
            Assert.Equal(Rectangle.FromLTRB(20, 30, 56, 44), ControlLayout.SnapToGrid(Rectangle.FromLTRB(23, 27, 56, 44), TrackerHit.hitTopLeft, 10));
            // A dragged edge never comes closer than one grid step to the other.
            Assert.Equal(Rectangle.FromLTRB(23, 27, 33, 37), ControlLayout.SnapToGrid(Rectangle.FromLTRB(23, 27, 24, 28), TrackerHit.hitBottomRight, 10));
            // A grid step of 1 leaves the rectangle unchanged.
            Assert.Equal(new Rectangle(23, 27, 33, 17), ControlLayout.SnapToGrid(new Rectangle(23, 27, 33, 17), TrackerHit.hitMiddle, 1));
        }

        [Fact]
        public void TrackerHitsHandlesAndThePageOnlyOnItsRightAndBottom()
        {
            // The handles sit just outside the rectangle: (96, 96) hits the top-left handle of a
            // box starting at (100, 100), and (153, 109) hits the right one.
            var tracker = new RectTracker(new Rectangle(100, 100, 50, 20));
            Assert.Equal(TrackerHit.hitTopLeft, tracker.HitTest(new Point(96, 96)));
            Assert.Equal(TrackerHit.hitRight, tracker.HitTest(new Point(153, 109)));
            Assert.Equal(TrackerHit.hitMiddle, tracker.HitTest(new Point(120, 110)));
            Assert.Equal(TrackerHit.hitNothing, tracker.HitTest(new Point(10, 10)));
            // Track moves only the dragged edge. Top goes from 100 to 90 by -10, the bottom stays
            // at 120, and the x offset of 5 has no effect.
            Assert.Equal(Rectangle.FromLTRB(100, 90, 150, 120), RectTracker.Track(new Rectangle(100, 100, 50, 20), TrackerHit.hitTop, 5, -10));

            // The page tracker answers nothing at the top-left handle or inside, and answers
            // bottom-right at (152, 122).
            var page = new FormRectTracker { m_rect = new Rectangle(100, 100, 50, 20) };
            Assert.Equal(TrackerHit.hitNothing, page.HitTest(new Point(96, 96)));
            Assert.Equal(TrackerHit.hitNothing, page.HitTest(new Point(120, 110)));
            Assert.Equal(TrackerHit.hitBottomRight, page.HitTest(new Point(152, 122)));
        }

        /// <summary>
        /// Adds labels at (40, 10), (13, 50) and (70, 90) with widths 120, 50 and 80. It selects
        /// them in that order: the first call replaces the selection and the next two add to it.
        /// </summary>
        static Control[] ThreeLabels(MainForm mainForm)
        {
            var labels = new[]
            {
                mainForm.AddNewControl("Label", new Point(40, 10)),
                mainForm.AddNewControl("Label", new Point(13, 50)),
                mainForm.AddNewControl("Label", new Point(70, 90)),
            };
            labels[0].Width = 120;
            labels[1].Width = 50;
            labels[2].Width = 80;
            mainForm.SelectControl(labels[0], false);
            mainForm.SelectControl(labels[1], true);
            mainForm.SelectControl(labels[2], true);
            return labels;
        }

        [Fact]
        public void AlignAndSameSizeFollowTheFirstSelectedControl()
        {
            var mainForm = DesignTests.NewMainForm(DesignerPlatform.Nsis);
            var labels = ThreeLabels(mainForm);

            // Every right edge goes to the first label's: 40 + 120 = 160.
            ControlLayout.Align(labels, ControlAlign.Rights);
            Assert.All(labels, l => Assert.Equal(160, l.Right));
            // Centres line up on the first label's, 40 + 60 = 100, so the 50-wide label starts at
            // 75 and the 80-wide one at 60.
            ControlLayout.Align(labels, ControlAlign.Centers);
            Assert.Equal(new[] { 40, 75, 60 }, labels.Select(l => l.Left));
            ControlLayout.Align(labels, ControlAlign.Bottoms);
            Assert.All(labels, l => Assert.Equal(labels[0].Bottom, l.Bottom));
            // After Lefts and Widths, every label has the first one's left edge of 40 and width of
            // 120.
            ControlLayout.Align(labels, ControlAlign.Lefts);
            ControlLayout.SameSize(labels, ControlSameSize.Widths);
            Assert.All(labels, l => Assert.Equal(new[] { 40, 120 }, new[] { l.Left, l.Width }));
        }

        [Fact]
        public void ArrowKeysMoveAndWithCtrlResizeTheSelectionAsOneChangeEach()
        {
            var mainForm = DesignTests.NewMainForm(DesignerPlatform.Nsis);
            var labels = ThreeLabels(mainForm);
            Size size = labels[1].Size;

            // Right moves the selection one pixel, and Down with Ctrl grows it one pixel in
            // height. labels[1] goes from (13, 50) to (14, 50), and the script follows.
            mainForm.Page.SetKeyDown(KeyEvent.Right, false);
            mainForm.Page.SetKeyDown(KeyEvent.Down, true);

            Assert.Equal(new Point(14, 50), labels[1].Location);
            Assert.Equal(new Size(size.Width, size.Height + 1), labels[1].Size);
            Assert.Contains("${NSD_CreateLabel} 14 50", mainForm.Page.Compile(null, false));

            // Six single-step undos must together restore labels[1]'s original location and size.
            mainForm.Undo(-1);
            mainForm.Undo(-1);
            mainForm.Undo(-1);
            mainForm.Undo(-1);
            mainForm.Undo(-1);
            mainForm.Undo(-1);
            Assert.Equal(new Point(13, 50), labels[1].Location);
            Assert.Equal(size, labels[1].Size);
        }

        /// <summary>Posts a mouse or key message to the window, as X does under Mono, and runs the message loop.</summary>
        internal static void Post(Control window, int message, int wParam, int lParam = 0)
        {
            // XplatUI and Msg are internal to the WinForms assembly, so the type and the
            // PostMessage overload are looked up by name. The message number becomes a Msg value
            // through Enum.ToObject, and wParam and lParam are widened to IntPtr.
            Assembly forms = typeof(Control).Assembly;
            forms.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", BindingFlags.NonPublic | BindingFlags.Static, null,
                new[] { typeof(IntPtr), forms.GetType("System.Windows.Forms.Msg"), typeof(IntPtr), typeof(IntPtr) }, null)
                .Invoke(null, new object[] { window.Handle, Enum.ToObject(forms.GetType("System.Windows.Forms.Msg"), message), (IntPtr)wParam, (IntPtr)lParam });
            // Runs the loop so the posted message is handled before Post returns.
            Application.DoEvents();
        }

        [Fact]
        public void ClicksAndKeysDesignThePageWithoutOperatingItsControlsAndThePreviewIgnoresDeleteAndTakesANewScriptOverASelection()
        {
            // These are the Win32 message and virtual-key codes. Mouse messages pack y into the
            // high 16 bits of lParam and x into the low bits.
            const int WM_KEYDOWN = 0x100, WM_CHAR = 0x102, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, VK_DELETE = 0x2E, VK_RIGHT = 0x27;
            var mainForm = DesignTests.ShownMainForm();
            mainForm.NewPage(DesignerPlatform.Nsis);
            var checkBox = (CheckBox)mainForm.AddNewControl("CheckBox", new Point(10, 10));
            var textBox = mainForm.AddNewControl("TextBox", new Point(10, 60));
            // X sends the keys to the control on the page that holds the focus.
            Post(textBox, WM_KEYDOWN, VK_RIGHT);
            // The arrow moves the focused text box on the page by one pixel instead of moving its
            // caret.
            Assert.Equal(new Point(11, 60), textBox.Location);

            foreach (Control control in new[] { checkBox, textBox })
            {
                // 5 << 16 | 5 is the point (5, 5) inside the control.
                Post(control, WM_LBUTTONDOWN, 1, 5 << 16 | 5);
                Post(control, WM_LBUTTONUP, 0, 5 << 16 | 5);
                Post(control, WM_CHAR, 'x');
                // A click and a typed key only select the control, and the page keeps the focus.
                // Afterwards the check box must still be unchecked and the text box empty.
                Assert.Same(control, MainForm.PropertyWindow.SelectedObject);
                Assert.True(mainForm.Page.Focused);
            }
            Assert.False(checkBox.Checked);
            Assert.Equal(string.Empty, textBox.Text);

            // The preview is the window's only Scintilla editor.
            var preview = mainForm.Controls.OfType<Scintilla>().Single();
            preview.Focus();
            // Delete in the preview must not remove the selected text box from the page.
            Post(preview, WM_KEYDOWN, VK_DELETE);
            Assert.Same(textBox, mainForm.Page.Controls[1]);
            // With 20 characters at the end of the preview selected, undo takes the text box back
            // from 11 to 10. The preview must show the new script rather than keep the selection.
            preview.Select(preview.TextLength - 20, 20);
            preview.ScrollToCaret();
            mainForm.Undo(-1);
            Assert.Contains("${NSD_CreateText} 10 60", preview.Text);
            textBox.Focus();
            // Delete on the page removes the selected text box, which leaves only the check box.
            Post(textBox, WM_KEYDOWN, VK_DELETE);
            Assert.Single(mainForm.Page.Controls);
        }
    }
}
