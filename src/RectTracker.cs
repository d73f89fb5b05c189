/*
 * Finds which of a rectangle's eight sizing handles a point is on, draws the rectangle with those
 * handles, and turns a drag from a handle into a new rectangle. GetHandleRect places each handle
 * from the stored rectangle, handle size and style. HitTestHandles tries those handles in enum
 * order before falling back to inside or nowhere, and Draw reuses that hit test, so a handle whose
 * centre is covered by an earlier one is not painted. GetCursor and Track are static and need only
 * a hit value, so a caller can hit-test once on mouse down and reshape the original rectangle on
 * every move.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace InstallDesigner {
    /// <summary>
    /// Where a point lies on a tracking rectangle: one of its eight handles, inside it, or
    /// nowhere.
    /// </summary>
    public enum TrackerHit {
        hitNothing = -1,
        /// <summary>
        /// Values 0 through 7 are the range that HitTestHandles and Draw loop over; hitMiddle,
        /// placed after them, is left out of those loops.
        /// </summary>
        hitTopLeft = 0,
        hitTopRight = 1,
        hitBottomRight = 2,
        hitBottomLeft = 3,
        hitTop = 4,
        hitRight = 5,
        hitBottom = 6,
        hitLeft = 7,
        hitMiddle = 8
    }

    /// <summary>
    /// A rectangle with eight sizing handles, drawn around a selected control or the page, that
    /// tells which handle a point is on and where a drag from it leads.
    /// </summary>
    public class RectTracker {
        /// <summary>
        /// GetHandleRect tests only resizeOutside and Draw tests only dottedLine; when a bit is
        /// clear, the other placement or a solid line follows.
        /// </summary>
        [Flags]
        public enum StyleFlags {
            solidLine = 1,
            dottedLine = 2,
            resizeInside = 4,
            resizeOutside = 8
        }

        /// <summary>
        /// Public, so callers can set the tracked rectangle directly; every hit test and draw reads
        /// it fresh.
        /// </summary>
        public Rectangle m_rect;
        protected int m_nHandleSize;
        protected StyleFlags m_nStyle;

        /// <summary>
        /// With construct false the caller runs Construct itself before setting its own handle
        /// size and style.
        /// </summary>
        public RectTracker(bool construct) {
            if (construct) {
                Construct();
            }
        }

        public RectTracker(Rectangle rect)
            : this(true) {
            m_rect = rect;
        }

        protected void Construct() {
            m_rect = Rectangle.Empty;
            m_nHandleSize = 6;
            m_nStyle = StyleFlags.dottedLine | StyleFlags.resizeOutside;
        }

        /// <summary>
        /// The handles sit outside the rectangle with resizeOutside, inside it otherwise.
        /// </summary>
        protected Rectangle GetHandleRect(TrackerHit hit) {
            int size = m_nHandleSize;
            // With rect (10,10,100,50), size 6 and resizeOutside: offset 6 gives left 4, top 4,
            // right 110, bottom 60. The top-left handle then spans 4..9, just outside the
            // rectangle, which starts at 10. Without the flag the offset is 0 and the handles lie
            // within the rectangle.
            int offset = (m_nStyle & StyleFlags.resizeOutside) != 0 ? size : 0;
            int left = m_rect.Left - offset;
            int top = m_rect.Top - offset;
            int right = m_rect.Right + offset - size;
            int bottom = m_rect.Bottom + offset - size;
            // Averaging the corner handles' left edges centres the side handles: (4+110)/2 = 57.
            int centerX = (left + right) / 2;
            int centerY = (top + bottom) / 2;

            switch (hit) {
                case TrackerHit.hitTopLeft: return new Rectangle(left, top, size, size);
                case TrackerHit.hitTopRight: return new Rectangle(right, top, size, size);
                case TrackerHit.hitBottomRight: return new Rectangle(right, bottom, size, size);
                case TrackerHit.hitBottomLeft: return new Rectangle(left, bottom, size, size);
                case TrackerHit.hitTop: return new Rectangle(centerX, top, size, size);
                case TrackerHit.hitRight: return new Rectangle(right, centerY, size, size);
                case TrackerHit.hitBottom: return new Rectangle(centerX, bottom, size, size);
                case TrackerHit.hitLeft: return new Rectangle(left, centerY, size, size);
                default: return Rectangle.Empty;
            }
        }

        protected virtual TrackerHit HitTestHandles(Point point) {
            // The first match wins, so where handles overlap on a small rectangle, corners take
            // precedence over sides.
            for (TrackerHit hit = TrackerHit.hitTopLeft; hit <= TrackerHit.hitLeft; hit++) {
                if (GetHandleRect(hit).Contains(point)) {
                    return hit;
                }
            }

            // Rectangle.Contains excludes the right and bottom edges, and outside handles were
            // already tested, so hitMiddle means a point strictly on the rectangle's own pixels.
            return m_rect.Contains(point) ? TrackerHit.hitMiddle : TrackerHit.hitNothing;
        }

        public TrackerHit HitTest(Point point) {
            return HitTestHandles(point);
        }

        public virtual void Draw(Graphics gs) {
            using (Pen pen = new Pen(Color.Black)) {
                if ((m_nStyle & StyleFlags.dottedLine) != 0) {
                    pen.DashStyle = DashStyle.Dot;
                }
                // DrawRectangle spans x to x+width, so this outline runs from X-1 to Right and
                // sits one pixel outside m_rect on every side.
                gs.DrawRectangle(pen, m_rect.X - 1, m_rect.Y - 1, m_rect.Width + 1, m_rect.Height + 1);
            }

            for (TrackerHit hit = TrackerHit.hitTopLeft; hit <= TrackerHit.hitLeft; hit++) {
                // Tests the handle's centre, e.g. (4,4)+(3,3) = (7,7); a handle is drawn only if
                // no earlier handle claims that point.
                if (HitTestHandles(GetHandleRect(hit).Location + new Size(m_nHandleSize / 2, m_nHandleSize / 2)) == hit) {
                    Rectangle handle = GetHandleRect(hit);
                    gs.FillRectangle(Brushes.White, handle);
                    // Width-1 keeps the outline on the handle's own pixels, over its fill.
                    gs.DrawRectangle(Pens.Black, handle.X, handle.Y, handle.Width - 1, handle.Height - 1);
                }
            }
        }

        /// <summary>
        /// Opposite corners share a diagonal cursor because dragging either resizes along the same
        /// axis.
        /// </summary>
        public static Cursor GetCursor(TrackerHit hit) {
            switch (hit) {
                case TrackerHit.hitTopLeft:
                case TrackerHit.hitBottomRight:
                    return Cursors.SizeNWSE;
                case TrackerHit.hitTopRight:
                case TrackerHit.hitBottomLeft:
                    return Cursors.SizeNESW;
                case TrackerHit.hitTop:
                case TrackerHit.hitBottom:
                    return Cursors.SizeNS;
                case TrackerHit.hitLeft:
                case TrackerHit.hitRight:
                    return Cursors.SizeWE;
                case TrackerHit.hitMiddle:
                    return Cursors.SizeAll;
                default:
                    return Cursors.Default;
            }
        }

        /// <summary>
        /// The rectangle that dragging the given handle of original by (dx, dy) gives; the middle
        /// moves it whole. Width and height never go below one.
        /// </summary>
        public static Rectangle Track(Rectangle original, TrackerHit hit, int dx, int dy) {
            int left = original.Left, top = original.Top, right = original.Right, bottom = original.Bottom;

            switch (hit) {
                case TrackerHit.hitMiddle:
                    // A move keeps the size and shifts only the position.
                    return new Rectangle(left + dx, top + dy, original.Width, original.Height);
                case TrackerHit.hitTopLeft: left += dx; top += dy; break;
                case TrackerHit.hitTopRight: right += dx; top += dy; break;
                case TrackerHit.hitBottomRight: right += dx; bottom += dy; break;
                case TrackerHit.hitBottomLeft: left += dx; bottom += dy; break;
                case TrackerHit.hitTop: top += dy; break;
                case TrackerHit.hitRight: right += dx; break;
                case TrackerHit.hitBottom: bottom += dy; break;
                case TrackerHit.hitLeft: left += dx; break;
                // hitNothing and any other value leave the rectangle unchanged.
                default: return original;
            }

            // Clamping keeps edges from crossing. Dragging hitLeft of LTRB (10,10,110,60) by
            // dx=150 gives left 160, and Min(160,109)=109 with Max(110,110)=110, so the result is
            // one pixel wide at 109 instead of flipping.
            return Rectangle.FromLTRB(Math.Min(left, right - 1), Math.Min(top, bottom - 1), Math.Max(right, left + 1), Math.Max(bottom, top + 1));
        }
    }
}
