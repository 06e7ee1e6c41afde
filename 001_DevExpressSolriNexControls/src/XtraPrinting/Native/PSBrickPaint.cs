using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Native {
	/// <summary>
	/// Draws a caller's brick into an image of its size, for outputs that take images.
	/// </summary>
	public class PSBrickPaint {
		/// <summary>
		/// rect is in document units; the image is in pixels.
		/// </summary>
		public static Image GetBrickImage(IBrick brick, RectangleF rect) {
			Size size = Size.Ceiling(GraphicsUnitConverter.Convert(rect.Size, GraphicsUnit.Document, GraphicsUnit.Pixel));
			Bitmap bmp = new Bitmap(System.Math.Max(1, size.Width), System.Math.Max(1, size.Height));
			using(Graphics gr = Graphics.FromImage(bmp)) {
				PrintingSystem.PrepareGraphics(gr);
				brick.Draw(gr, new RectangleF(PointF.Empty, rect.Size));
			}
			return bmp;
		}
	}
}
