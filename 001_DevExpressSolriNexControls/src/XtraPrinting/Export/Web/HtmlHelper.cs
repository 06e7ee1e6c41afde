/*
 * Static helpers that fill HTML table cells for web export with aligned text, images, check-box
 * glyphs or a solid line. The static constructor maps five raster formats to file extensions and
 * loads the embedded check, uncheck, grey-check and 1x1 images. Every image src comes from the
 * settable ImageRepository, and is an empty string while it is unset. A line is drawn by giving
 * the cell a background colour and sizing a 1x1 image inside it.
 */
using System;
using System.Web.UI;
using System.Drawing;
using System.Collections;
using System.Web.UI.HtmlControls;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Reflection;
using DevExpress.SolriNex.Controls.Utils.Controls;
namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Web {
	public class HtmlHelper {
		/// <summary>
		/// Shared by all callers; while null, every image cell gets an empty src.
		/// </summary>
		protected static IImageRepository fImageRepository = null;
		static HtmlHelper() {
			imageExtHT = new Hashtable();
			ImageFormat[] imageFormats = new ImageFormat[5] {
				ImageFormat.Bmp,
				ImageFormat.Gif,
				ImageFormat.Jpeg,
				ImageFormat.Png,
				ImageFormat.Tiff};
			string[] ext = new string[5] { "bmp", "gif", "jpg", "png", "tif" };
			for (int i = 0; i < imageFormats.Length; i++)
				imageExtHT.Add(imageFormats[i].Guid, ext[i]);

			Assembly execAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			checkImage = ImageHelper.CreateImageFromResources("DevExpress.SolriNex.Controls.XtraPrinting.Images.check.gif", execAssembly);
			uncheckImage = ImageHelper.CreateImageFromResources("DevExpress.SolriNex.Controls.XtraPrinting.Images.uncheck.gif", execAssembly);
			checkGrayImage = ImageHelper.CreateImageFromResources("DevExpress.SolriNex.Controls.XtraPrinting.Images.check_grey.gif", execAssembly);
			dummyImage = ImageHelper.CreateImageFromResources("DevExpress.SolriNex.Controls.XtraPrinting.Images.1x1.gif", execAssembly);
		}
		public static IImageRepository ImageRepository {
			get { return fImageRepository; }
			set { fImageRepository = value; }
		}
		static Hashtable imageExtHT = null;
		static Image dummyImage;
		static Image checkImage;
		static Image uncheckImage;
		static Image checkGrayImage;
		public static string GetMimeType(Image img) {
			// Returns a file extension, not a full MIME string; any format outside the five mapped
			// ones, such as EMF or icon, falls back to "png".
			string ext = imageExtHT[img.RawFormat.Guid] as string;
			if (ext == null)
				ext = "png";
			return ext;
		}
		public static ImageFormat GetImageFormat(Image img) {
			string ext = imageExtHT[img.RawFormat.Guid] as string;
			// Matches GetMimeType: mapped formats keep their own format, all others become PNG.
			return ext == null ? ImageFormat.Png : img.RawFormat;
		}
		/// <summary>
		/// HTML collapses runs of whitespace, so leading spaces become &amp;nbsp; to keep the
		/// indent. Only ' ' counts, not tabs: "  ab" gives "&amp;nbsp;&amp;nbsp;ab", and an
		/// all-space string becomes only &amp;nbsp; entities.
		/// </summary>
		private static string ReplaceLeadingSpaces(string innerHtml) {
			if (innerHtml == null)
				return null;
			int leadingSpaceCount = 0;
			for (int i = 0, len = innerHtml.Length; i < len; i++) {
				if (innerHtml[i] != ' ') break;
				leadingSpaceCount++;
			}
			string res = string.Empty;
			for (int i = 0; i < leadingSpaceCount; i++)
				res += "&nbsp;";
			res += innerHtml.Substring(leadingSpaceCount);
			return res;
		}
		public static void SetCellContent(HtmlTableCell cell, string innerHtml, StringFormat stringFormat) {
			cell.Align = HtmlConvert.ToHtmlAlign(stringFormat.Alignment);
			cell.VAlign = HtmlConvert.ToHtmlVAlign(stringFormat.LineAlignment);
			innerHtml = ReplaceLeadingSpaces(innerHtml);
			cell.InnerHtml = innerHtml;
		}
		public static void SetCellContent(HtmlTableCell cell, Image image, PictureBoxSizeMode sizeMode, Rectangle bounds) {
			HtmlImage img = new HtmlImage();
			cell.Controls.Add(img);
			img.Src = GetImageSource(image);
			AdjustImageCell(cell, img, sizeMode);
			// Only stretch mode forces the image to the bounds; the other modes leave it at its
			// natural size.
			if (sizeMode == PictureBoxSizeMode.StretchImage) {
				img.Width = bounds.Width;
				img.Height = bounds.Height;
			}
		}
		static void AdjustImageCell(HtmlTableCell cell, HtmlImage img, PictureBoxSizeMode sizeMode) {
			// Modes not listed, such as Zoom, leave the cell's alignment as it was.
			switch(sizeMode) {
				case PictureBoxSizeMode.StretchImage:
				case PictureBoxSizeMode.CenterImage:
					cell.Align = "Center";
					cell.VAlign = "Middle";
					break;
				case PictureBoxSizeMode.AutoSize:
				case PictureBoxSizeMode.Normal:
					cell.Align = "Left";
					cell.VAlign = "Top";
					break;
			}
		}
		static string GetImageSource(Image img) {
			if (fImageRepository == null) return "";
			return fImageRepository.GetImageSource(img);
		}
		public static void SetCellContent(HtmlTableCell cell, bool isChecked) {
			CheckState checkState = isChecked ? CheckState.Checked : CheckState.Unchecked;
			SetCellContent(cell, checkState);
		}
		public static void SetCellContent(HtmlTableCell cell, CheckState checkState) {
			Image img = GetCheckStateImage(checkState);
			HtmlImage imgControl = new HtmlImage();
			imgControl.Src = GetImageSource(img);
			cell.Controls.Add(imgControl);
		}
		static Image GetCheckStateImage(CheckState checkState) {
			switch (checkState) {
				case CheckState.Checked:
					return checkImage;
				case CheckState.Indeterminate:
					return checkGrayImage;
				case CheckState.Unchecked:
					return uncheckImage;
			}
			// Reached only for a CheckState value outside the three defined members.
			return null;
		}

		public static void SetCellContent(HtmlTableCell cell, Color foreColor, int lineWidth, Rectangle bounds) {
			HtmlImage img = new HtmlImage();
			cell.Controls.Add(img);
			// The line's colour is the cell background; the 1x1 image only gives the cell its
			// size.
			cell.BgColor = HtmlConvert.ToHtml(foreColor);
			img.Src = GetImageSource(dummyImage);
			// The longer side takes the bounds' length and the shorter takes lineWidth. For
			// example, bounds of 100x10 with lineWidth 1 give a 100x1 horizontal line, and square
			// bounds give lineWidth on both sides.
			img.Width = bounds.Width > bounds.Height ? bounds.Width : lineWidth;
			img.Height = bounds.Height > bounds.Width ? bounds.Height : lineWidth;
		}
	}
}
