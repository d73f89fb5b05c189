/*
 * Geometry for the designer's grid snapping, alignment and same-size commands. Snap rounds a
 * single coordinate, and SnapToGrid applies it to the edges that a drag handle moves. Align and
 * SameSize change the controls from the second one on, measuring them against the bounds or size
 * of the first, which stays untouched. A list of fewer than two controls is left as it is.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace InstallDesigner
{
    /// <summary>
    /// The layout rules of the designer: snapping to the grid, aligning controls and making them
    /// the same size. The first control of a selection is the reference.
    /// </summary>
    public static class ControlLayout
    {
        /// <summary>
        /// The multiple of gridSize nearest to value.
        /// </summary>
        public static int Snap(int value, int gridSize)
        {
            // A grid size of 0 or 1 turns snapping off and returns the value unchanged.
            if (gridSize <= 1)
                return value;

            // With gridSize 8: value 12 gives 1.5, which rounds away from zero to 2, so 16; value
            // -12 gives -16; value 11 gives 1.375, which rounds to 1, so 8.
            return (int)Math.Round(value / (double)gridSize, MidpointRounding.AwayFromZero) * gridSize;
        }

        /// <summary>
        /// A moved rectangle keeps its size and snaps its corner; a resized one snaps the edges
        /// that the handle moves, and never gets smaller than one grid step.
        /// </summary>
        public static Rectangle SnapToGrid(Rectangle rect, TrackerHit hit, int gridSize)
        {
            // The body was dragged, so only the position snaps and the size stays as the drag left
            // it.
            if (hit == TrackerHit.hitMiddle)
                return new Rectangle(Snap(rect.X, gridSize), Snap(rect.Y, gridSize), rect.Width, rect.Height);

            int left = rect.Left, top = rect.Top, right = rect.Right, bottom = rect.Bottom;
            bool movesLeft = hit == TrackerHit.hitLeft || hit == TrackerHit.hitTopLeft || hit == TrackerHit.hitBottomLeft;
            bool movesTop = hit == TrackerHit.hitTop || hit == TrackerHit.hitTopLeft || hit == TrackerHit.hitTopRight;
            bool movesRight = hit == TrackerHit.hitRight || hit == TrackerHit.hitTopRight || hit == TrackerHit.hitBottomRight;
            bool movesBottom = hit == TrackerHit.hitBottom || hit == TrackerHit.hitBottomLeft || hit == TrackerHit.hitBottomRight;
            // At least 1, so that with snapping off a resize still keeps the width and height at 1
            // pixel or more.
            int step = Math.Max(1, gridSize);

            // With grid 8, right at 20 and the left edge dragged to 17: Snap gives 16, which would
            // leave less than a step, so left becomes 20 - 8 = 12.
            if (movesLeft) left = Math.Min(Snap(left, gridSize), right - step);
            if (movesTop) top = Math.Min(Snap(top, gridSize), bottom - step);
            // Uses left as already updated, so a corner handle that moves two edges keeps the
            // minimum size against the new opposite edge.
            if (movesRight) right = Math.Max(Snap(right, gridSize), left + step);
            if (movesBottom) bottom = Math.Max(Snap(bottom, gridSize), top + step);

            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        public static void Align(IList<Control> controls, ControlAlign align)
        {
            if (controls.Count < 2)
                return;

            Rectangle reference = controls[0].Bounds;
            for (int i = 1; i < controls.Count; i++)
            {
                Control control = controls[i];
                switch (align)
                {
                    case ControlAlign.Lefts:
                        control.Left = reference.Left;
                        break;
                    case ControlAlign.Centers:
                        // Integer division: with a reference at left 10 and width 100, a control
                        // 41 wide gets 10 + 59 / 2 = 39.
                        control.Left = reference.Left + (reference.Width - control.Width) / 2;
                        break;
                    case ControlAlign.Rights:
                        // Right edges line up: the control's left is the reference's right minus
                        // the control's own width.
                        control.Left = reference.Right - control.Width;
                        break;
                    case ControlAlign.Tops:
                        control.Top = reference.Top;
                        break;
                    case ControlAlign.Middles:
                        // Vertical centering rounds the same way as horizontal centering.
                        control.Top = reference.Top + (reference.Height - control.Height) / 2;
                        break;
                    case ControlAlign.Bottoms:
                        control.Top = reference.Bottom - control.Height;
                        break;
                }
            }
        }

        public static void SameSize(IList<Control> controls, ControlSameSize sameSize)
        {
            if (controls.Count < 2)
                return;

            // The size is captured before the loop; because the first control is never changed,
            // the reference stays the same for every control.
            Size reference = controls[0].Size;
            for (int i = 1; i < controls.Count; i++)
            {
                Control control = controls[i];
                switch (sameSize)
                {
                    case ControlSameSize.Widths:
                        control.Width = reference.Width;
                        break;
                    case ControlSameSize.Heights:
                        control.Height = reference.Height;
                        break;
                    case ControlSameSize.Both:
                        control.Size = reference;
                        break;
                }
            }
        }
    }
}
