using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// A brick that draws itself with plain GDI+ calls in whole pixels of the device, as the tree
	/// list's cells do: lines one pixel wide and fonts at their own size, whatever unit the page
	/// is drawn in (libgdiplus also draws no text in the document unit).
	/// </summary>
	public class DummyBrick : CustomBrick {
		public override void Draw(Graphics gr, RectangleF rect) {
			float k = gr.DpiX / GraphicsDpi.UnitToDpi(gr.PageUnit);
			GraphicsState state = gr.Save();
			Region clip = gr.Clip;
			try {
				float[] m;
				using(Matrix transform = gr.Transform) m = transform.Elements;
				gr.PageUnit = GraphicsUnit.Pixel;
				gr.Transform = new Matrix(m[0], m[1], m[2], m[3], m[4] * k, m[5] * k);
				using(Matrix scale = new Matrix(k, 0, 0, k, 0, 0)) clip.Transform(scale);
				gr.Clip = clip;
				DrawBrick(gr, Rectangle.Round(new RectangleF(rect.X * k, rect.Y * k, rect.Width * k, rect.Height * k)));
			} finally {
				gr.Restore(state);
				clip.Dispose();
			}
		}
		protected virtual void DrawBrick(Graphics g, Rectangle r) {
		}
	}
}
