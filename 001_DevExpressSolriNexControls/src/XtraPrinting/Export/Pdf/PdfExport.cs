using System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Pdf {
	/// <summary>
	/// Writes a document as PDF: a PDF page of the same size for each page, its bricks drawn
	/// through PdfGraphics.
	/// </summary>
	internal class PdfExport {
		PdfExport() {
		}
		public static void Write(PrintingSystem ps, string fileName) {
			Document document = ps.Document;
			RectangleF rect = ps.PageSettings.PageRect;
			PdfFontResolver.Register();
			using(PdfDocument pdf = new PdfDocument()) {
				pdf.Info.Title = document.Name;
				for(int i = 0; i < document.PageCount; i++) {
					Page page = document.Pages[i];
					PdfPage pdfPage = pdf.AddPage();
					pdfPage.Width = XUnit.FromPoint(rect.Width * GraphicsDpi.Point / GraphicsDpi.Document);
					pdfPage.Height = XUnit.FromPoint(rect.Height * GraphicsDpi.Point / GraphicsDpi.Document);
					using(XGraphics xg = XGraphics.FromPdfPage(pdfPage))
					using(PdfGraphics gr = new PdfPageGraphics(xg))
						page.DrawInternal(gr, rect, RectangleF.Empty);
				}
				pdf.Save(fileName);
			}
		}
	}
}
