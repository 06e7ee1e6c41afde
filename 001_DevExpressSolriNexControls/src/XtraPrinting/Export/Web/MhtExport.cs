/*
 * Writes a document as a multipart/related MIME file: the document's HTML rendering first, then
 * each image collected during the rendering, each as a base64 part. While the page renders, the
 * shared HtmlHelper.ImageRepository is swapped for an MHTImageRepository, so the rendering's
 * images go into it. The previous repository is put back in a finally block, even if rendering
 * throws. Only after that is the file written, because the image table is filled by the rendering.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web.UI;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Web {
	/// <summary>
	/// Writes a document as a web archive (MHT): the HTML export in an html page, followed by the
	/// images the MHTImageRepository kept, each a MIME part at the address the page uses.
	/// </summary>
	internal class MhtExport {
		/// <summary>
		/// Declared in the header, this string opens each part as "--" plus the boundary, and
		/// closes the file with "--" appended.
		/// </summary>
		const string boundary = "----=_NextPart_PSDocument";
		MhtExport() {
		}
		/// <summary>
		/// The code page "Auto" writes UTF-8.
		/// </summary>
		public static void Write(Document document, string fileName, string codePage) {
			// A null or "Auto" code page gives UTF-8; any other name goes to Encoding.GetEncoding,
			// which throws for a name it does not know.
			Encoding encoding = codePage == null || codePage == "Auto" ? Encoding.UTF8 : Encoding.GetEncoding(codePage);
			MHTImageRepository images = new MHTImageRepository();
			IImageRepository previous = HtmlHelper.ImageRepository;
			StringWriter html = new StringWriter();
			HtmlHelper.ImageRepository = images;
			try {
				// The meta charset and the part header both use encoding.WebName, matching the
				// bytes produced from this text when the file is written.
				html.Write("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + encoding.WebName + "\"><title>");
				html.Write(System.Web.HttpUtility.HtmlEncode(document.Name));
				html.Write("</title></head><body>");
				using(HtmlTextWriter writer = new CompressedHtmlTextWriter(html))
					new PSWebControl(document).WriteTo(writer);
				html.Write("</body></html>");
			} finally {
				HtmlHelper.ImageRepository = previous;
			}
			// ASCII is enough because headers are plain text and all content, including non-ASCII
			// page text, goes through base64; an existing file is overwritten.
			using(StreamWriter writer = new StreamWriter(fileName, false, Encoding.ASCII)) {
				writer.Write("MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"" + boundary + "\"; type=\"text/html\"\r\n\r\n");
				WritePart(writer, "text/html; charset=\"" + encoding.WebName + "\"", "file:///" + document.Name + ".htm", encoding.GetBytes(html.ToString()));
				foreach(ImageUrlPair image in images.ImagesTable.Values) {
					MemoryStream stream = new MemoryStream();
					// Each image is re-encoded as PNG whatever its source format, which is why
					// every image part is image/png.
					image.Image.Save(stream, ImageFormat.Png);
					WritePart(writer, "image/png", image.Url, stream.ToArray());
				}
				writer.Write("--" + boundary + "--\r\n");
			}
		}
		static void WritePart(StreamWriter writer, string contentType, string location, byte[] content) {
			writer.Write("--" + boundary + "\r\nContent-Type: " + contentType + "\r\nContent-Transfer-Encoding: base64\r\nContent-Location: " + location + "\r\n\r\n");
			// InsertLineBreaks splits the base64 into 76-character lines, as MIME bodies expect.
			writer.Write(Convert.ToBase64String(content, Base64FormattingOptions.InsertLineBreaks));
			writer.Write("\r\n\r\n");
		}
	}
}
