/*
 * Carries out the PDF export's drawing calls on a PdfSharp XGraphics, turning GDI+ rectangles,
 * colours, brushes, pens and fonts into their XGraphics forms. The constructor scales the page
 * once, so every later call can pass document coordinates unchanged. PdfExport creates one
 * instance per page and draws that page into it. Dispose does nothing, so the XGraphics stays with
 * the caller that created it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using PdfSharp.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Pdf {
	/// <summary>
	/// Draws bricks on a PDF page through the PDF writer's XGraphics, in document units (1/300 inch)
	/// scaled to the PDF's points.
	/// </summary>
	class PdfPageGraphics : PdfGraphics {
		XGraphics graphics;
		public PdfPageGraphics(XGraphics graphics) {
			this.graphics = graphics;
			// With this scale, a brick 3000 units wide spans 720 points, which is ten inches.
			graphics.ScaleTransform(72.0 / GraphicsDpi.Document);
		}
		static XRect ToXRect(RectangleF r) {
			return new XRect(r.X, r.Y, r.Width, r.Height);
		}
		static XColor ToXColor(Color color) {
			return XColor.FromArgb(color.A, color.R, color.G, color.B);
		}
		static XBrush ToXBrush(Brush brush) {
			// Only a solid brush keeps its colour; any other brush falls back to black.
			SolidBrush solid = brush as SolidBrush;
			return new XSolidBrush(ToXColor(solid != null ? solid.Color : Color.Black));
		}
		public override void FillRectangle(Brush brush, RectangleF rect) {
			graphics.DrawRectangle(ToXBrush(brush), ToXRect(rect));
		}
		public override void DrawLine(Pen pen, PointF pt1, PointF pt2) {
			// The pen's width is in document units, so the page scale gives it its final
			// thickness.
			XPen xpen = new XPen(ToXColor(pen.Color), pen.Width);
			graphics.DrawLine(xpen, pt1.X, pt1.Y, pt2.X, pt2.Y);
		}
		public override void DrawImage(Image image, RectangleF rect) {
			if(image == null) return;
			// The image is re-encoded as PNG for XImage, and the position is rewound so that
			// reading starts at the first byte.
			MemoryStream stream = new MemoryStream();
			image.Save(stream, ImageFormat.Png);
			stream.Position = 0;
			using(XImage ximage = XImage.FromStream(stream))
				graphics.DrawImage(ximage, ToXRect(rect));
		}
		/// <summary>
		/// The text is placed by the format's alignments and clipped to the rectangle; the font's
		/// size is taken in points and turned into document units.
		/// </summary>
		public override void DrawString(string s, Font font, Brush brush, RectangleF rect, StringFormat format) {
			if(s == null || s.Length == 0) return;
			XFontStyleEx style = (font.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (font.Italic ? XFontStyleEx.Italic : XFontStyleEx.Regular);
			// The point size is converted into document units, and the constructor's scale brings
			// it back to its size in points on the page.
			XFont xfont = new XFont(font.FontFamily.Name, font.SizeInPoints * GraphicsDpi.Document / GraphicsDpi.Point, style);
			XStringFormat xformat = new XStringFormat();
			if(format != null) {
				xformat.Alignment = (XStringAlignment)format.Alignment;
				xformat.LineAlignment = (XLineAlignment)format.LineAlignment;
			} else xformat.LineAlignment = XLineAlignment.Near;
			// Saving and restoring the state limits the clip to this one string.
			XGraphicsState state = graphics.Save();
			graphics.IntersectClip(ToXRect(rect));
			graphics.DrawString(s, xfont, ToXBrush(brush), ToXRect(rect), xformat);
			graphics.Restore(state);
		}
		public override void DrawCheckBox(RectangleF rect, CheckState state) {
			// The box is the largest centred square. For example, a 60×48 rectangle gives a
			// 48-unit box inset 6 units from each side and a pen 4 units wide.
			float size = Math.Min(rect.Width, rect.Height);
			RectangleF box = new RectangleF(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);
			XPen pen = new XPen(state == CheckState.Indeterminate ? XColors.Gray : XColors.Black, size / 12);
			graphics.DrawRectangle(pen, ToXRect(box));
			if(state != CheckState.Unchecked)
				graphics.DrawLines(pen, new XPoint[] { new XPoint(box.X + size * 0.2, box.Y + size * 0.5), new XPoint(box.X + size * 0.4, box.Y + size * 0.75), new XPoint(box.X + size * 0.8, box.Y + size * 0.25) });
		}
		public override void Dispose() {
		}
	}
}
