using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Pdf {
	/// <summary>
	/// The graphics of the PDF export, which draws bricks into a PDF page; the PDF writer derives
	/// from it.
	/// </summary>
	public abstract class PdfGraphics : IGraphics {
		public abstract void FillRectangle(Brush brush, RectangleF rect);
		public abstract void DrawLine(Pen pen, PointF pt1, PointF pt2);
		public abstract void DrawImage(Image image, RectangleF rect);
		public abstract void DrawString(string s, Font font, Brush brush, RectangleF rect, StringFormat format);
		public abstract void DrawCheckBox(RectangleF rect, CheckState state);
		public abstract void Dispose();
	}
}
