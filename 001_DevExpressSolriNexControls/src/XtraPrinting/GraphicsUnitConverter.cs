/*
 * Converts lengths between graphics units by scaling with their dots-per-inch ratio. Every
 * overload reduces to val * toDpi / fromDpi, applied to each component. GraphicsDpi gives each
 * unit's DPI. Units it does not list, including Pixel, Display and World, count as 96. PixelToDoc
 * and DocToPixel are shortcuts between 96 and 300.
 */
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// Dots per inch of the graphics units.
	/// </summary>
	public class GraphicsDpi {
		public const float Document = 300f;
		public const float Pixel = 96f;
		public const float Point = 72f;
		public const float Inch = 1f;
		public const float Millimeter = 25.4f;
		/// <summary>
		/// UnitToDpi has no case returning this value; it is reached only through the overloads
		/// that take DPI numbers.
		/// </summary>
		public const float HundredthsOfInch = 100f;
		public static float UnitToDpi(GraphicsUnit unit) {
			switch(unit) {
				case GraphicsUnit.Document: return Document;
				case GraphicsUnit.Point: return Point;
				case GraphicsUnit.Inch: return Inch;
				case GraphicsUnit.Millimeter: return Millimeter;
				// Pixel, Display, World and any other unit not matched above count as 96 DPI.
				default: return Pixel;
			}
		}
	}
	/// <summary>
	/// Converts lengths between graphics units; bricks keep theirs in document units (1/300 inch).
	/// </summary>
	public class GraphicsUnitConverter {
		public static float Convert(float val, float fromDpi, float toDpi) {
			// Multiplies before dividing, e.g. 96 pixels to document units is 96 * 300 / 96 = 300;
			// a fromDpi of 0 gives an infinite or NaN float.
			return val * toDpi / fromDpi;
		}
		public static float Convert(float val, GraphicsUnit from, GraphicsUnit to) {
			return Convert(val, GraphicsDpi.UnitToDpi(from), GraphicsDpi.UnitToDpi(to));
		}
		public static SizeF Convert(SizeF size, GraphicsUnit from, GraphicsUnit to) {
			return Convert(size, GraphicsDpi.UnitToDpi(from), GraphicsDpi.UnitToDpi(to));
		}
		public static SizeF Convert(SizeF size, float fromDpi, float toDpi) {
			return new SizeF(Convert(size.Width, fromDpi, toDpi), Convert(size.Height, fromDpi, toDpi));
		}
		public static RectangleF Convert(RectangleF rect, float fromDpi, float toDpi) {
			// The location is scaled as well as the size, so a rectangle keeps its place relative
			// to the origin.
			return new RectangleF(Convert(rect.X, fromDpi, toDpi), Convert(rect.Y, fromDpi, toDpi),
				Convert(rect.Width, fromDpi, toDpi), Convert(rect.Height, fromDpi, toDpi));
		}
		public static float PixelToDoc(float val) {
			return Convert(val, GraphicsDpi.Pixel, GraphicsDpi.Document);
		}
		public static RectangleF PixelToDoc(RectangleF rect) {
			return Convert(rect, GraphicsDpi.Pixel, GraphicsDpi.Document);
		}
		public static float DocToPixel(float val) {
			// E.g. 150 document units become 150 * 96 / 300 = 48 pixels.
			return Convert(val, GraphicsDpi.Document, GraphicsDpi.Pixel);
		}
		public static RectangleF DocToPixel(RectangleF rect) {
			return Convert(rect, GraphicsDpi.Document, GraphicsDpi.Pixel);
		}
	}
}
