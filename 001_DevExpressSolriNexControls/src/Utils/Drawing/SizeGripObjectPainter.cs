/*
 * Draws a size grip and a raised frame. SizeGripObjectInfoArgs chooses the corner, which defaults
 * to RightBottom. The painter draws dark and light diagonal line pairs that step inward from that
 * corner. Border3DRaisedPainter draws a raised 3D border two pixels wide.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.Utils.Drawing {
	public enum SizeGripPosition { LeftTop, RightTop, LeftBottom, RightBottom }
	public class SizeGripObjectInfoArgs : ObjectInfoArgs {
		ViewStyle style;
		SizeGripPosition gripPosition;
		public SizeGripObjectInfoArgs() {
			gripPosition = SizeGripPosition.RightBottom;
		}
		public ViewStyle Style { get { return style; } set { style = value; } }
		public SizeGripPosition GripPosition { get { return gripPosition; } set { gripPosition = value; } }
	}
	/// <summary>
	/// The diagonal ridges of a size grip, turned to its corner.
	/// </summary>
	public class SizeGripObjectPainter : ObjectPainter {
		const int GripSize = 12;
		/// <summary>
		/// The furthest line reaches 11 pixels from the corner, so 12 pixels square holds every
		/// ridge.
		/// </summary>
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) { return new Rectangle(0, 0, GripSize, GripSize); }
		public override void DrawObject(ObjectInfoArgs e) {
			SizeGripObjectInfoArgs ee = (SizeGripObjectInfoArgs)e;
			Rectangle r = e.Bounds;
			if(r.Width <= 0 || r.Height <= 0) return;
			bool right = ee.GripPosition == SizeGripPosition.RightBottom || ee.GripPosition == SizeGripPosition.RightTop;
			bool bottom = ee.GripPosition == SizeGripPosition.RightBottom || ee.GripPosition == SizeGripPosition.LeftBottom;
			// x0,y0 is the last pixel of the chosen corner inside the bounds, and dx,dy point back
			// into the rectangle. For RightBottom in (0,0,20,20), the corner is (19,19) and both
			// steps are -1.
			int x0 = right ? r.Right - 1 : r.X, y0 = bottom ? r.Bottom - 1 : r.Y, dx = right ? -1 : 1, dy = bottom ? -1 : 1;
			// i takes the values 2, 6 and 10, which gives three ridges. In the example, the first
			// dark line runs from (17,19) to (19,17), and the light line one pixel further in runs
			// from (16,19) to (19,16).
			for(int i = 2; i < GripSize; i += 4) {
				e.Graphics.DrawLine(SystemPens.ControlDark, x0 + dx * i, y0, x0, y0 + dy * i);
				e.Graphics.DrawLine(SystemPens.ControlLightLight, x0 + dx * (i + 1), y0, x0, y0 + dy * (i + 1));
			}
		}
	}
	/// <summary>
	/// The two-pixel raised frame of the system.
	/// </summary>
	public class Border3DRaisedPainter : BorderPainter {
		/// <summary>
		/// A width of 2 makes the inherited client rectangle shrink the bounds by two pixels on
		/// each side, matching the 3D border.
		/// </summary>
		public override int BorderWidth { get { return 2; } }
		public override void DrawObject(ObjectInfoArgs e) {
			ControlPaint.DrawBorder3D(e.Graphics, e.Bounds, Border3DStyle.Raised);
		}
	}
}
