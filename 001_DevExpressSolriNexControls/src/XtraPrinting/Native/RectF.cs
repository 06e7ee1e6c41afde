using System;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Native {
	public class RectF {
		/// <summary>
		/// Places r in bounds: Near at the left (top), Center in the middle, Far at the right
		/// (bottom); None keeps r's own coordinate.
		/// </summary>
		public static RectangleF Align(RectangleF r, RectangleF bounds, BrickAlignment alignment, BrickAlignment lineAlignment) {
			r.X = AlignCoord(r.X, r.Width, bounds.Left, bounds.Width, alignment);
			r.Y = AlignCoord(r.Y, r.Height, bounds.Top, bounds.Height, lineAlignment);
			return r;
		}
		static float AlignCoord(float pos, float size, float boundsPos, float boundsSize, BrickAlignment alignment) {
			switch(alignment) {
				case BrickAlignment.Near: return boundsPos;
				case BrickAlignment.Center: return boundsPos + (boundsSize - size) / 2;
				case BrickAlignment.Far: return boundsPos + boundsSize - size;
			}
			return pos;
		}
		public static RectangleF FromPoints(PointF pt1, PointF pt2) {
			return RectangleF.FromLTRB(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y), Math.Max(pt1.X, pt2.X), Math.Max(pt1.Y, pt2.Y));
		}
	}
	public class NativeMethods {
		public static PointF TranslatePointF(PointF pt, float dx, float dy) {
			return new PointF(pt.X + dx, pt.Y + dy);
		}
	}
}
