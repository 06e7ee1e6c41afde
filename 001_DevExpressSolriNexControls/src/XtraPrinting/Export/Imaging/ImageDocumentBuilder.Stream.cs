using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Imaging {
	public partial class ImageDocumentBuilder {
		/// <summary>
		/// One image of the document's bricks, from the origin to their right and bottom edges, on
		/// the page colour; EMF and WMF are recorded as a metafile.
		/// </summary>
		public void CreateDocument(Stream stream, ImageFormat format) {
			BrickList bricks = ps.Document.Bricks;
			RectangleF bounds = bricks.Bounds;
			rect = new RectangleF(0, 0, bounds.Right, bounds.Bottom);
			backColor = ps.Graph.PageBackColor;
			if(IsMetafile(format))
				CreateMetafile(bricks, stream);
			else
				CreateImage(bricks, stream, format);
		}
	}
}
