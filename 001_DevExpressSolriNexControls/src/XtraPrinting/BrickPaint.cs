using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraPrinting.Native;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// Draws the parts of a visual brick with the brick's style: background and borders, text,
	/// image and check box. Rects are in document units; the border width is in pixels.
	/// </summary>
	public class BrickPaint {
		/// <summary>
		/// In pixels; DrawCheck turns it into 40.625 document units.
		/// </summary>
		const float checkSize = 13f;
		BrickStyle style;
		public BrickStyle BrickStyle {
			get { return style; }
			set { style = value; }
		}
		/// <summary>
		/// A one pixel border is 3.125 document units.
		/// </summary>
		float BorderWidth { get { return GraphicsUnitConverter.PixelToDoc(style.BorderWidth); } }
		/// <summary>
		/// The rect inside the borders.
		/// </summary>
		RectangleF GetClientRect(RectangleF rect) {
			// Only the sides that are drawn shrink the rect.
			float w = BorderWidth;
			BorderSide sides = style.Sides;
			if((sides & BorderSide.Left) > 0) { rect.X += w; rect.Width -= w; }
			if((sides & BorderSide.Top) > 0) { rect.Y += w; rect.Height -= w; }
			if((sides & BorderSide.Right) > 0) rect.Width -= w;
			if((sides & BorderSide.Bottom) > 0) rect.Height -= w;
			return rect;
		}
		public void DrawRect(IGraphics gr, RectangleF rect, GdiHashtable gdi) {
			// A fully transparent back colour skips the fill entirely.
			if(style.BackColor.A > 0)
				gr.FillRectangle(gdi.GetBrush(style.BackColor), rect);
			float w = BorderWidth;
			if(w <= 0 || style.Sides == BorderSide.None) return;
			Brush brush = gdi.GetBrush(style.BorderColor);
			BorderSide sides = style.Sides;
			// Borders are drawn inside the rect, overlapping at the corners.
			if((sides & BorderSide.Left) > 0) gr.FillRectangle(brush, new RectangleF(rect.Left, rect.Top, w, rect.Height));
			if((sides & BorderSide.Top) > 0) gr.FillRectangle(brush, new RectangleF(rect.Left, rect.Top, rect.Width, w));
			if((sides & BorderSide.Right) > 0) gr.FillRectangle(brush, new RectangleF(rect.Right - w, rect.Top, w, rect.Height));
			if((sides & BorderSide.Bottom) > 0) gr.FillRectangle(brush, new RectangleF(rect.Left, rect.Bottom - w, rect.Width, w));
		}
		public void DrawString(string text, IGraphics gr, RectangleF rect, GdiHashtable gdi) {
			// The background and borders are painted even when there is no text.
			DrawRect(gr, rect, gdi);
			if(text == null || text.Length == 0) return;
			gr.DrawString(text, style.Font, gdi.GetBrush(style.ForeColor), GetClientRect(rect), style.StringFormat.Value);
		}
		public void DrawImage(Image image, IGraphics gr, RectangleF rect, GdiHashtable gdi, PictureBoxSizeMode sizeMode) {
			DrawRect(gr, rect, gdi);
			if(image == null) return;
			RectangleF client = GetClientRect(rect);
			// The image size is read as pixels at 96 dpi: a 96 x 48 image becomes 300 x 150
			// document units.
			SizeF size = GraphicsUnitConverter.Convert(new SizeF(image.Width, image.Height), GraphicsDpi.Pixel, GraphicsDpi.Document);
			switch(sizeMode) {
				case PictureBoxSizeMode.StretchImage:
					gr.DrawImage(image, client);
					return;
				case PictureBoxSizeMode.CenterImage:
					gr.DrawImage(image, RectF.Align(new RectangleF(PointF.Empty, size), client, BrickAlignment.Center, BrickAlignment.Center));
					return;
				case PictureBoxSizeMode.Zoom:
					// One scale for both axes keeps the aspect ratio. A 600 x 300 client and a 300
					// x 150 image give a scale of 2.
					float scale = Math.Min(client.Width / size.Width, client.Height / size.Height);
					gr.DrawImage(image, RectF.Align(new RectangleF(0, 0, size.Width * scale, size.Height * scale), client, BrickAlignment.Center, BrickAlignment.Center));
					return;
				default:
					// Normal and every other mode draw at natural size from the top-left of the
					// client.
					gr.DrawImage(image, new RectangleF(client.Location, size));
					return;
			}
		}
		/// <summary>
		/// A check box of 13 pixels in the middle of the brick.
		/// </summary>
		public void DrawCheck(CheckState state, IGraphics gr, RectangleF rect, GdiHashtable gdi) {
			DrawRect(gr, rect, gdi);
			float size = GraphicsUnitConverter.PixelToDoc(checkSize);
			gr.DrawCheckBox(RectF.Align(new RectangleF(0, 0, size, size), GetClientRect(rect), BrickAlignment.Center, BrickAlignment.Center), state);
		}
	}
}
