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
		public void DrawLine(Pen pen, PointF pt1, PointF pt2) {
			graphics.DrawLine(pen, pt1, pt2);
		}
		public void DrawImage(Image image, RectangleF rect) {
			graphics.DrawImage(image, rect);
		}
		/// <summary>
		/// libgdiplus draws no text, or draws it out of place, in page units other than the pixel, so
		/// the string is drawn in pixels, scaled back to the page unit, with the font scaled the other
		/// way. Its clip is kept in world coordinates, as libgdiplus does not carry it over the change
		/// of unit.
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
				using(Font scaled = new Font(font.FontFamily, font.SizeInPoints / k, font.Style, GraphicsUnit.Point))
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
			graphics.FillRectangle(Brushes.White, rect);
			float w = rect.Width / 13f;
			using(Pen frame = new Pen(Color.FromArgb(28, 81, 128), w))
				graphics.DrawRectangle(frame, rect.X, rect.Y, rect.Width, rect.Height);
			if(state == CheckState.Unchecked) return;
			using(Pen tick = new Pen(state == CheckState.Checked ? Color.Black : Color.Gray, w * 2)) {
				PointF[] pts = new PointF[] {
					new PointF(rect.X + 3 * w, rect.Y + 6 * w),
					new PointF(rect.X + 5.5f * w, rect.Y + 9 * w),
					new PointF(rect.X + 10 * w, rect.Y + 3.5f * w) };
				graphics.DrawLines(tick, pts);
			}
		}
		public void Dispose() {
			graphics.Dispose();
		}
	}
}
