/*
 * Builds a small A4 document through AreasLink: a title, a detail area with a yellow text cell, a
 * second text, an 8x8 picture and a checked box, and a footer. The tests then export it to HTML
 * through PSWebControl, first with a folder-backed image repository and then with an MHT one, and
 * to PNG, BMP, JPEG and GIF files. Each test gets its own temp folder, made in the constructor and
 * deleted in Dispose, which also clears the static HtmlHelper.ImageRepository.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DevExpress.SolriNex.Controls.XtraPrinting;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.Imaging;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.Web;
using Tests.Editors;
using Xunit;

namespace Tests.Printing {
	public class ExportTests : IDisposable {
		/// <summary>
		/// xUnit makes a new instance for each test, so every test writes into its own folder.
		/// </summary>
		string dir = Path.Combine(Path.GetTempPath(), "printing-" + Guid.NewGuid().ToString("N"));
		public ExportTests() {
			Directory.CreateDirectory(Path.Combine(dir, "img"));
		}
		public void Dispose() {
			// The repository is static, so clearing it keeps this test's repository, aimed at a
			// folder about to be deleted, from reaching the next test.
			HtmlHelper.ImageRepository = null;
			Directory.Delete(dir, true);
		}
		/// <summary>
		/// Detail layout: the cell spans 0 to 100 and "Next" spans 100 to 200 across the top 20
		/// units. The picture spans 0 to 40 and the check box 40 to 60 across the next 40 units, so
		/// the area is 200 by 60, the size the raster test expects.
		/// </summary>
		static PrintingSystem Document(Image picture) {
			PrintingSystem ps = Pages.A4();
			AreasLink link = new AreasLink(ps);
			link.PageHeader = g => Pages.Text(g, "Title", 0, 0, 200, 20);
			link.Detail = g => {
				TextBrick text = Pages.Text(g, "  Cell", 0, 0, 100, 20);
				text.BackColor = Color.Yellow;
				Pages.Text(g, "Next", 100, 0, 100, 20);
				ImageBrick image = new ImageBrick();
				image.Image = picture;
				g.DrawBrick(image, new RectangleF(0, 20, 40, 40));
				CheckBoxBrick check = new CheckBoxBrick();
				check.Checked = true;
				g.DrawBrick(check, new RectangleF(40, 20, 20, 20));
			};
			link.PageFooter = g => Pages.Text(g, "Foot", 0, 0, 200, 20);
			link.CreateDocument();
			return ps;
		}
		/// <summary>
		/// The writer is disposed before the text is read, so the output is complete; image files
		/// go wherever HtmlHelper.ImageRepository points at call time.
		/// </summary>
		static string Html(PrintingSystem ps) {
			StringWriter text = new StringWriter();
			using(CompressedHtmlTextWriter writer = new CompressedHtmlTextWriter(text))
				new PSWebControl(ps.Document).WriteTo(writer);
			return text.ToString();
		}

		[Fact]
		public void HtmlHoldsStylesTheThreeTablesAndTheImageFiles() {
			// Building a document shows the wait cursor: a UI thread's work, as in a program.
			Sta.Run(() => {
				using(Bitmap picture = new Bitmap(8, 8))
				using(PrintingSystem ps = Document(picture)) {
					HtmlHelper.ImageRepository = new PSImageRepository(dir, "img");
					string html = Html(ps);
					File.WriteAllText(Path.Combine(dir, "doc.html"), html);
					Assert.StartsWith("<style type=\"text/css\"> <!--", html);
					Assert.Contains("background-color:#ffff00;", html);
					int head = html.IndexOf(">Title<"), cell = html.IndexOf("&nbsp;&nbsp;Cell"), foot = html.IndexOf(">Foot<");
					Assert.True(head > 0 && cell > head && html.IndexOf(">Next<") > cell && foot > cell, html);
					// Splitting on the table's exact opening tag yields one piece more than the
					// number of tags, hence the minus one.
					Assert.Equal(3, html.Split(new[] { "<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" style=\"border-collapse:collapse;\"" }, StringSplitOptions.None).Length - 1);
					// The picture and the check mark are written once each, as PNG and GIF files.
					Assert.Contains("src=\"img/image0.png\"", html);
					Assert.Contains("src=\"img/image1.gif\"", html);
					Assert.Equal(8, Image.FromFile(Path.Combine(dir, "img", "image0.png")).Width);
					Assert.Equal(13, Image.FromFile(Path.Combine(dir, "img", "image1.gif")).Width);

					// This export keeps images in ImagesTable instead of writing files, so the img
					// folder still holds only the first export's two.
					MHTImageRepository mht = new MHTImageRepository();
					HtmlHelper.ImageRepository = mht;
					Assert.Contains("src=\"file://image0.png\"", Html(ps));
					Assert.Equal(2, mht.ImagesTable.Count);
					Assert.Equal(2, Directory.GetFiles(Path.Combine(dir, "img")).Length);
				}
			});
		}

		[Fact]
		public void ImagesOfTheDocumentInEachRasterFormat() {
			// Building a document shows the wait cursor: a UI thread's work, as in a program.
			Sta.Run(() => {
				using(Bitmap picture = new Bitmap(8, 8))
				using(PrintingSystem ps = Document(picture)) {
					// The picture is painted after the document is built; the check at 20,40 lies
					// inside the picture's 0-40 by 20-60 area and expects lime there.
					using(Graphics g = Graphics.FromImage(picture)) g.Clear(Color.Lime);
					ImageFormat[] formats = { ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Gif };
					foreach(ImageFormat format in formats) {
						string path = Path.Combine(dir, "doc." + format);
						new ImageDocumentBuilder(ps).CreateDocument(path, format);
						using(Bitmap image = new Bitmap(path)) {
							Assert.Equal(format.Guid, image.RawFormat.Guid);
							// The detail's bricks from the origin: 200 x 60 pixels.
							Assert.Equal(new Size(200, 60), image.Size);
							Color yellow = image.GetPixel(50, 10), green = image.GetPixel(20, 40);
							// Loose bounds rather than exact colours, since JPEG is lossy.
							Assert.True(yellow.R > 200 && yellow.G > 200 && yellow.B < 80, format + " " + yellow);
							Assert.True(green.R < 80 && green.G > 200 && green.B < 80, format + " " + green);
						}
					}
				}
			});
		}
	}
}
