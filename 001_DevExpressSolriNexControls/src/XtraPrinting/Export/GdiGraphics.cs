using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export {
	/// <summary>
	/// Bricks drawn on a GDI+ Graphics: a screen, a printer page or an image.
	/// </summary>
	public class GdiGraphics : IGraphics {
		Graphics graphics;
		public GdiGraphics(Graphics graphics) {
			this.graphics = graphics;
		}
		public Graphics Graphics { get { return graphics; } }
		public void FillRectangle(Brush brush, RectangleF rect) {
			graphics.FillRectangle(brush, rect);
		}
		/// <summary>
		/// libgdiplus gives pens wrong widths out of the pixel unit, so the line is filled as a
		/// polygon of the pen's width, a dash at a time.
		/// </summary>
		public void DrawLine(Pen pen, PointF pt1, PointF pt2) {
			float dx = pt2.X - pt1.X, dy = pt2.Y - pt1.Y;
			float length = (float)Math.Sqrt(dx * dx + dy * dy);
			if(length == 0) return;
			PointF dir = new PointF(dx / length, dy / length);
			float[] pattern = GetDashPattern(pen);
			using(Brush brush = new SolidBrush(pen.Color)) {
				if(pattern == null) {
					FillSegment(brush, pt1, dir, pen.Width, 0, length);
					return;
				}
				float pos = 0;
				for(int i = 0; pos < length; i++) {
					float next = pos + pattern[i % pattern.Length] * pen.Width;
					if(i % 2 == 0) FillSegment(brush, pt1, dir, pen.Width, pos, Math.Min(next, length));
					pos = next;
				}
			}
		}
		static float[] GetDashPattern(Pen pen) {
			switch(pen.DashStyle) {
				case DashStyle.Dash: return new float[] { 3, 1 };
				case DashStyle.Dot: return new float[] { 1, 1 };
				case DashStyle.DashDot: return new float[] { 3, 1, 1, 1 };
				case DashStyle.DashDotDot: return new float[] { 3, 1, 1, 1, 1, 1 };
				case DashStyle.Custom: return pen.DashPattern;
			}
			return null;
		}
		void FillSegment(Brush brush, PointF start, PointF dir, float width, float from, float to) {
			float nx = -dir.Y * width / 2, ny = dir.X * width / 2;
			PointF a = new PointF(start.X + dir.X * from, start.Y + dir.Y * from);
			PointF b = new PointF(start.X + dir.X * to, start.Y + dir.Y * to);
			graphics.FillPolygon(brush, new PointF[] {
				new PointF(a.X + nx, a.Y + ny), new PointF(b.X + nx, b.Y + ny), new PointF(b.X - nx, b.Y - ny), new PointF(a.X - nx, a.Y - ny) });
		}
		public void DrawImage(Image image, RectangleF rect) {
			graphics.DrawImage(image, rect);
		}
		/// <summary>
		/// libgdiplus draws no text, or draws it out of place, in page units other than the pixel, so
		/// the string is drawn in pixels, scaled back to the page unit, with the font scaled the other
		/// way and by the resolution's ratio to 96 dpi, at which libgdiplus draws point sizes whatever
		/// the resolution. Its clip is kept in world coordinates, as libgdiplus does not carry it over
		/// the change of unit.
		/// </summary>
		public void DrawString(string s, Font font, Brush brush, RectangleF rect, StringFormat format) {
			if(graphics.PageUnit == GraphicsUnit.Pixel) {
				graphics.DrawString(s, font, brush, rect, format);
				return;
			}
			float k = graphics.DpiX / GraphicsDpi.UnitToDpi(graphics.PageUnit);
			GraphicsState state = graphics.Save();
			Region clip = graphics.Clip;
			try {
				graphics.PageUnit = GraphicsUnit.Pixel;
				graphics.ScaleTransform(k, k, MatrixOrder.Append);
				graphics.Clip = clip;
				using(Font scaled = new Font(font.FontFamily, font.SizeInPoints * graphics.DpiX / GraphicsDpi.Pixel / k, font.Style, GraphicsUnit.Point))
					graphics.DrawString(s, scaled, brush, rect, format);
			} finally {
				graphics.Restore(state);
				clip.Dispose();
			}
		}
		/// <summary>
		/// A white box with a dark frame; a tick when checked, a grey tick when indeterminate.
		/// </summary>
		public void DrawCheckBox(RectangleF rect, CheckState state) {
			float w = rect.Width / 13f;
			using(Brush frame = new SolidBrush(Color.FromArgb(28, 81, 128)))
				graphics.FillRectangle(frame, rect);
			graphics.FillRectangle(Brushes.White, RectangleF.Inflate(rect, -w, -w));
			if(state == CheckState.Unchecked) return;
			using(Pen tick = new Pen(state == CheckState.Checked ? Color.Black : Color.Gray, w * 2)) {
				PointF corner = new PointF(rect.X + 5.5f * w, rect.Y + 9 * w);
				DrawLine(tick, new PointF(rect.X + 3 * w, rect.Y + 6.5f * w), corner);
				DrawLine(tick, corner, new PointF(rect.X + 10 * w, rect.Y + 3.5f * w));
			}
		}
		public void Dispose() {
			graphics.Dispose();
		}
	}
}
