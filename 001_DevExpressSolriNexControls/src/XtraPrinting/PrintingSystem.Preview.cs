using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraPrinting.Export;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.Imaging;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.Pdf;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.Rtf;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.Web;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.XLS;
using DevExpress.SolriNex.Controls.XtraPrinting.Localization;
using DevExpress.SolriNex.Controls.XtraPrinting.Native;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// What the print preview asks of the printing system: printing through System.Drawing.Printing
	/// (each page drawn by its bricks), page setup, and the exports.
	/// </summary>
	public partial class PrintingSystem {
		const float printDpi = 200f;
		#region exports
		public void ExportToPdf(string fileName) {
			PdfExport.Write(this, fileName);
		}
		/// <summary>
		/// Text with the cells of a line separated by tabs.
		/// </summary>
		public void ExportToText(string fileName) {
			ExportToText(fileName, "\t", false);
		}
		/// <summary>
		/// With quoteStringsWithSeparators, a cell holding the separator is quoted, as CSV needs.
		/// </summary>
		public void ExportToText(string fileName, string separator, bool quoteStringsWithSeparators) {
			new TextGrid(Document).WriteText(fileName, separator, quoteStringsWithSeparators);
		}
		/// <summary>
		/// The HTML export, its images beside the file.
		/// </summary>
		public void ExportToHtml(string fileName) {
			HtmlHelper.ImageRepository = new PSImageRepository(Path.GetDirectoryName(Path.GetFullPath(fileName)), ".");
			using(StreamWriter file = new StreamWriter(fileName))
				new PSWebControl(Document).WriteTo(new CompressedHtmlTextWriter(file));
		}
		public void ExportToMht(string fileName, string codePage) {
			MhtExport.Write(Document, fileName, codePage);
		}
		public void ExportToXls(string fileName, bool showGridLines) {
			XlsExport.Write(new TextGrid(Document), Document.Name, fileName, showGridLines);
		}
		public void ExportToRtf(string fileName) {
			RtfExport.Write(new TextGrid(Document), fileName);
		}
		public void ExportToImage(string fileName, ImageFormat format) {
			new ImageDocumentBuilder(this).CreateDocument(fileName, format);
		}
		#endregion
		#region printing
		/// <summary>
		/// Asks for the printer, the pages and the copies, then prints.
		/// </summary>
		public void PrintDlg() {
			if(!HasPrinters()) return;
			using(PrintDocument document = CreatePrintDocument())
			using(PrintDialog dialog = new PrintDialog()) {
				dialog.Document = document;
				dialog.AllowSomePages = true;
				document.PrinterSettings.MinimumPage = 1;
				document.PrinterSettings.MaximumPage = Document.PageCount;
				document.PrinterSettings.FromPage = 1;
				document.PrinterSettings.ToPage = Document.PageCount;
				if(DialogRunner.ShowDialog(dialog) == DialogResult.OK) Print(document);
			}
		}
		/// <summary>
		/// Prints every page on the default printer.
		/// </summary>
		public void Print() {
			if(!HasPrinters()) return;
			using(PrintDocument document = CreatePrintDocument())
				Print(document);
		}
		/// <summary>
		/// Shows the page settings; the paper, orientation and margins chosen lay the document out
		/// anew.
		/// </summary>
		public void PageSetup() {
			if(!HasPrinters()) return;
			using(PageSetupDialog dialog = new PageSetupDialog()) {
				PageSettings settings = new PageSettings();
				settings.PaperSize = PageSettings.PaperSize;
				// The dialog selects the printer's paper of the same name: the paper in use is given as the
				// printer names it.
				foreach(PaperSize size in settings.PrinterSettings.PaperSizes)
					if(size.Width == PageSettings.PaperSize.Width && size.Height == PageSettings.PaperSize.Height) settings.PaperSize = size;
				settings.Landscape = PageSettings.Landscape;
				settings.Margins = (Margins)PageSettings.Margins.Clone();
				dialog.PageSettings = settings;
				dialog.EnableMetric = System.Globalization.RegionInfo.CurrentRegion.IsMetric;
				if(DialogRunner.ShowDialog(dialog) == DialogResult.OK) {
					PageSettings.PaperSize = settings.PaperSize;
					PageSettings.Landscape = settings.Landscape;
					PageSettings.Margins = settings.Margins;
					if(ActiveLink != null) ActiveLink.CreateDocument();
				}
			}
		}
		static bool HasPrinters() {
			if(PrinterSettings.InstalledPrinters.Count > 0) return true;
			MessageBox.Show(PreviewLocalizer.GetString(PreviewStringId.Msg_NeedPrinter));
			return false;
		}
		PrintDocument CreatePrintDocument() {
			PrintDocument document = new PrintDocument();
			document.DocumentName = Document.Name;
			document.DefaultPageSettings.PaperSize = PageSettings.PaperSize;
			document.DefaultPageSettings.Landscape = PageSettings.Landscape;
			document.DefaultPageSettings.Margins = (Margins)PageSettings.Margins.Clone();
			return document;
		}
		/// <summary>
		/// Prints the pages of the printer settings' range, each page from the paper's top left
		/// corner.
		/// </summary>
		void Print(PrintDocument document) {
			PrinterSettings settings = document.PrinterSettings;
			bool some = settings.PrintRange == PrintRange.SomePages;
			int index = some ? settings.FromPage - 1 : 0;
			int last = some ? Math.Min(settings.ToPage, Document.PageCount) - 1 : Document.PageCount - 1;
			PrintPageEventHandler printPage = delegate(object sender, PrintPageEventArgs e) {
				// libgdiplus draws no text on a printer page in any unit but Display, so the page's
				// bricks are drawn into an image of printer resolution that is then printed.
				RectangleF rect = PageSettings.PageRect;
				Size size = Size.Ceiling(GraphicsUnitConverter.Convert(rect.Size, GraphicsDpi.Document, printDpi));
				using(Bitmap bmp = new Bitmap(size.Width, size.Height)) {
					bmp.SetResolution(printDpi, printDpi);
					using(Graphics g = Graphics.FromImage(bmp)) {
						PrepareGraphics(g);
						Document.Pages[index].DrawInternal(new GdiGraphics(g), rect, RectangleF.Empty);
					}
					e.Graphics.PageUnit = GraphicsUnit.Display;
					e.Graphics.DrawImage(bmp, new RectangleF(PointF.Empty, GraphicsUnitConverter.Convert(rect.Size, GraphicsDpi.Document, GraphicsDpi.HundredthsOfInch)));
				}
				e.HasMorePages = ++index <= last;
			};
			document.PrintPage += printPage;
			IsPrinting = true;
			try {
				if(index <= last) document.Print();
			} finally {
				IsPrinting = false;
				document.PrintPage -= printPage;
			}
		}
		#endregion
	}
}
