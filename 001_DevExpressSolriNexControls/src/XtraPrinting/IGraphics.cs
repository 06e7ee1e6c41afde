using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// What a brick draws with: a screen, a printer, an image or an exported file.
	/// </summary>
	public interface IGraphics : IDisposable {
		void FillRectangle(Brush brush, RectangleF rect);
		void DrawLine(Pen pen, PointF pt1, PointF pt2);
		void DrawImage(Image image, RectangleF rect);
		void DrawString(string s, Font font, Brush brush, RectangleF rect, StringFormat format);
		void DrawCheckBox(RectangleF rect, CheckState state);
	}
}
