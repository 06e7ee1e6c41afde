/*
 * Fills a rectangle through XPaint only when its width and height are both positive.
 */
using System;
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils.Paint;

namespace DevExpress.SolriNex.Controls.XtraBars.Helpers {
	public class PaintHelper {
		public static void FillRectangle(Graphics g, Brush brush, Rectangle r) {
			if(r.Width > 0 && r.Height > 0) XPaint.Graphics.FillRectangle(g, brush, r);
		}
	}
}
