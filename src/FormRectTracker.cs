/*
 * Tracks the designed form's rectangle and limits how it can be grabbed. Hits on the top-left,
 * top-right, bottom-left, top and left handles and on the middle are reported as no hit. An
 * all-zero rectangle counts as cleared, and Draw paints nothing in that state.
 */
using System;
using System.Drawing;

namespace InstallDesigner {
    /// <summary>
    /// Implementation of a tracking rectangle.
    /// </summary>
    public class FormRectTracker : RectTracker {
        public FormRectTracker()
            : base(false) {
            Construct();
            m_nHandleSize = 6;
            m_nStyle = StyleFlags.resizeOutside;
        }

        /// <summary>
        /// Any hit not listed below, hitNothing included, is returned as the base class reported
        /// it.
        /// </summary>
        protected override TrackerHit HitTestHandles(Point point) {
            TrackerHit trackerHit = base.HitTestHandles(point);
            switch (trackerHit) {
                case TrackerHit.hitTopLeft:
                case TrackerHit.hitTopRight:
                case TrackerHit.hitBottomLeft:

                case TrackerHit.hitTop:
                case TrackerHit.hitLeft:
                case TrackerHit.hitMiddle:
                    trackerHit = TrackerHit.hitNothing;
                    break;

                default:
                    break;
            }
            return trackerHit;
        }

        public override void Draw(Graphics gs) {
            if (!IsEmpty()) {
                base.Draw(gs);
            }
        }

        public void Clear() {
            m_rect = new Rectangle(0, 0, 0, 0);
        }

        /// <summary>
        /// All four values must be zero, so a zero-size rectangle at (5, 5) is not empty and is
        /// still drawn.
        /// </summary>
        public bool IsEmpty() {
            return m_rect.Equals(new Rectangle(0, 0, 0, 0));
        }
    }
}
