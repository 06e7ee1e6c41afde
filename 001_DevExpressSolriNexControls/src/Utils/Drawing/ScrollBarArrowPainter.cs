/*
 * Draws a scroll bar arrow. ScrollBarArrowArgs adds the arrow's direction to the bounds and state.
 * The painter builds a triangle around the centre of the bounds, sized from the bounds' shorter
 * side, and fills it with a system brush.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.Utils.Drawing {
	public class ScrollBarArrowArgs : ObjectInfoArgs {
		ScrollButton scrollButton;
		public ScrollBarArrowArgs(GraphicsCache cache, Rectangle bounds, ObjectState state, ScrollButton scrollButton) : base(cache, bounds, state) {
			this.scrollButton = scrollButton;
		}
		public ScrollButton ScrollButton { get { return scrollButton; } set { scrollButton = value; } }
	}
	/// <summary>
	/// A flat arrow pointing the way of ScrollButton, centred in the bounds; grey when disabled.
	/// </summary>
	public class ScrollBarArrowPainter : ObjectPainter {
		public override void DrawObject(ObjectInfoArgs e) {
			ScrollBarArrowArgs args = (ScrollBarArrowArgs)e;
			Rectangle r = e.Bounds;
			// s is a quarter of the shorter side, but never less than 2. For bounds (0,0,16,16):
			// cx=8, cy=8, s=4, so the Left arrow is (10,4), (10,12), (5,8).
			int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2, s = Math.Max(2, Math.Min(r.Width, r.Height) / 4);
			Point[] arrow;
			switch(args.ScrollButton) {
				case ScrollButton.Left: arrow = new Point[] { new Point(cx + s / 2, cy - s), new Point(cx + s / 2, cy + s), new Point(cx - s / 2 - 1, cy) }; break;
				case ScrollButton.Right: arrow = new Point[] { new Point(cx - s / 2, cy - s), new Point(cx - s / 2, cy + s), new Point(cx + s / 2 + 1, cy) }; break;
				case ScrollButton.Up: arrow = new Point[] { new Point(cx - s, cy + s / 2), new Point(cx + s, cy + s / 2), new Point(cx, cy - s / 2 - 1) }; break;
				// Down, and any value not listed above, gets the downward triangle.
				default: arrow = new Point[] { new Point(cx - s, cy - s / 2), new Point(cx + s, cy - s / 2), new Point(cx, cy + s / 2 + 1) }; break;
			}
			// Disabled arrows are filled in GrayText; all others in ControlText.
			e.Graphics.FillPolygon((e.State & ObjectState.Disabled) != 0 ? SystemBrushes.GrayText : SystemBrushes.ControlText, arrow);
		}
	}
}
