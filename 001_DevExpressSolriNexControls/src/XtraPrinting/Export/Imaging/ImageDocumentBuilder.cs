/*
 * Renders a list of bricks into one picture sized to rect, as either a raster image saved in the
 * given format or an EMF metafile recorded into a stream. Both paths wrap the target image in an
 * IGraphics from CreateGraphics and share DrawImageContent, which paints backColor over rect and
 * then each brick at its own rectangle. The file-path overload of CreateDocument creates or
 * truncates the file and hands the stream to the stream overload.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Imaging;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Imaging {
	public partial class ImageDocumentBuilder {
		PrintingSystem ps;
		RectangleF rect;
		Color backColor;

		public ImageDocumentBuilder(PrintingSystem ps) {
			this.ps = ps;
		}
		public void CreateDocument(string filePath, ImageFormat format) {
			using(FileStream stream = new FileStream(filePath, FileMode.Create)) {
				CreateDocument(stream, format);
				stream.Flush();
				stream.Close();
			}
		}
		void CreateImage(IList bricks, Stream stream, ImageFormat format) {
			// rect is in document units; converting to pixels and rounding up keeps fractional
			// edges from being clipped, e.g. 100.2 x 50.0 becomes a 101 x 50 bitmap.
			SizeF convertedSize = GraphicsUnitConverter.Convert(rect.Size, GraphicsUnit.Document, GraphicsUnit.Pixel);
			Size imageSize = Size.Ceiling(convertedSize);
			Image img = new Bitmap(imageSize.Width, imageSize.Height);
			IGraphics gr = CreateGraphics(img);
			DrawImageContent(gr, bricks);
			try {
				img.Save(stream, format);
			} finally {
				img.Dispose();
				gr.Dispose();
			}
		}
		void CreateMetafile(IList bricks, Stream stream) {
			// Window handle zero gives the screen's device context, which serves as the reference
			// device for the EMF. It and its Graphics are released as soon as the metafile exists.
			Graphics refGraphics = Graphics.FromHwnd(IntPtr.Zero); // null
			IntPtr hdc = refGraphics.GetHdc();
			// The metafile records into the given stream in EMF-only form, using the reference
			// device context obtained above.
			Image metafile = new Metafile(stream, hdc, EmfType.EmfOnly);
			refGraphics.ReleaseHdc(hdc);
			refGraphics.Dispose();

			IGraphics gr = CreateGraphics(metafile);
			try {
				DrawImageContent(gr, bricks);
			} finally {
				gr.Dispose();
				metafile.Dispose();
			}
		}
		/// <summary>
		/// True for both EMF and WMF requests.
		/// </summary>
		bool IsMetafile(ImageFormat format) {
			return format == ImageFormat.Emf || format == ImageFormat.Wmf;
		}
		IGraphics CreateGraphics(Image img) {
			Graphics gr = Graphics.FromImage(img);
			PrintingSystem.PrepareGraphics(gr);
			return new GdiGraphics(gr);
		}
		void DrawImageContent(IGraphics gr, IList bricks) {
			// The background is filled first so that every brick is drawn on top of it.
			using(Brush brush = new SolidBrush(backColor))
				gr.FillRectangle(brush, rect);
			foreach (Brick brick in bricks)
				brick.DrawInternal(gr, brick.Rect, RectangleF.Empty);
		}
	}
}
