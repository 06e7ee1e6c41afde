/*
 * Provides the shared text, fill, focus and image drawing that painters reach through
 * GraphicsCache.Paint, which returns the single static instance. Every image overload leads to the
 * virtual overload that takes destination and source rectangles. An enabled image is drawn
 * directly, while a disabled one is first copied into a bitmap and then drawn greyed by
 * ControlPaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.Utils.Paint {
	/// <summary>
	/// Text, image and focus drawing shared by the painters; a disabled image is drawn greyed.
	/// </summary>
	public class XPaint {
		static XPaint graphics = new XPaint();
		public static XPaint Graphics { get { return graphics; } }
		public virtual void DrawString(System.Drawing.Graphics g, string s, Font font, Brush brush, Rectangle r, StringFormat sf) {
			// Null text or a rectangle with no area draws nothing.
			if(s == null || r.Width <= 0 || r.Height <= 0) return;
			g.DrawString(s, font, brush, r, sf);
		}
		public virtual void DrawFocusRectangle(System.Drawing.Graphics g, Rectangle r, Color foreColor, Color backColor) {
			ControlPaint.DrawFocusRectangle(g, r, foreColor, backColor);
		}
		public virtual void FillRectangle(System.Drawing.Graphics g, Brush brush, Rectangle r) {
			g.FillRectangle(brush, r);
		}
		public void DrawImage(GraphicsInfoArgs info, ImageList list, int index, Rectangle r, bool enabled) {
			// A null list or an index outside the list draws nothing. Otherwise the whole image is
			// the source, scaled into r.
			if(list == null || index < 0 || index >= list.Images.Count) return;
			Image img = list.Images[index];
			DrawImage(info.Graphics, img, r, new Rectangle(Point.Empty, img.Size), enabled);
		}
		public void DrawImage(System.Drawing.Graphics g, Image img, int x, int y, Rectangle src, bool enabled) {
			// The destination takes the source's size, so the image is drawn unscaled at (x, y).
			DrawImage(g, img, new Rectangle(x, y, src.Width, src.Height), src, enabled);
		}
		public virtual void DrawImage(System.Drawing.Graphics g, Image img, Rectangle dest, Rectangle src, bool enabled) {
			if(img == null || dest.Width <= 0 || dest.Height <= 0) return;
			if(enabled) {
				g.DrawImage(img, dest, src, GraphicsUnit.Pixel);
				return;
			}
			// DrawImageDisabled draws a whole image at a point, so the source part is first scaled
			// into a bitmap the size of dest. That bitmap is disposed once drawing is done.
			using(Bitmap part = new Bitmap(dest.Width, dest.Height)) {
				using(System.Drawing.Graphics pg = System.Drawing.Graphics.FromImage(part))
					pg.DrawImage(img, new Rectangle(Point.Empty, dest.Size), src, GraphicsUnit.Pixel);
				ControlPaint.DrawImageDisabled(g, part, dest.X, dest.Y, Color.Transparent);
			}
		}
	}
}
