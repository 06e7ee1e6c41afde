using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.Utils.Controls {
	/// <summary>
	/// Image utilities for glyphs: transparency by the bottom-left pixel, as image strips use it,
	/// and image lists cut from strips embedded in an assembly.
	/// </summary>
	public class ImageHelper {
		#region MakeTransparent
		/// <summary>
		/// A bitmap without an alpha channel comes back as a copy whose bottom-left pixel colour is
		/// transparent. Null, metafiles and bitmaps with alpha come back as they are.
		/// </summary>
		public static Image MakeTransparent(Image image) {
			Bitmap bmp = image as Bitmap;
			if(bmp == null || Image.IsAlphaPixelFormat(bmp.PixelFormat)) return image;
			Bitmap res = new Bitmap(bmp);
			res.MakeTransparent(GetTransparentColor(res));
			return res;
		}
		static Color GetTransparentColor(Bitmap bmp) {
			return bmp.GetPixel(0, bmp.Height - 1);
		}
		#endregion

		#region CreateImageFromResources
		/// <summary>
		/// The image stored as the manifest resource 'name' of 'asm'; null when there is none.
		/// </summary>
		public static Image CreateImageFromResources(string name, Assembly asm) {
			Stream stream = asm.GetManifestResourceStream(name);
			if(stream == null) return null;
			// GDI+ reads an image lazily from its stream, so the stream stays open with it.
			return Image.FromStream(stream);
		}
		#endregion

		#region CreateImageListFromResources
		/// <summary>
		/// Cuts the strip stored as the manifest resource 'name' of 'asm' into images of 'size',
		/// left to right; the strip's bottom-left pixel colour is transparent. A missing resource
		/// gives an empty list.
		/// </summary>
		public static ImageList CreateImageListFromResources(string name, Assembly asm, Size size) {
			ImageList res = new ImageList();
			res.ImageSize = size;
			res.ColorDepth = ColorDepth.Depth32Bit;
			Stream stream = asm.GetManifestResourceStream(name);
			if(stream == null) return res;
			// The list keeps the strip, so it gets a copy that does not depend on the stream.
			Bitmap strip;
			using(stream)
			using(Bitmap loaded = new Bitmap(stream))
				strip = new Bitmap(MakeTransparent(loaded));
			res.Images.AddStrip(strip);
			return res;
		}
		#endregion
	}
}
