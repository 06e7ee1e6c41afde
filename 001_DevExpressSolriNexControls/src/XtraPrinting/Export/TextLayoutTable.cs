using System.Drawing;
using System.Collections;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export {
	/// <summary>
	/// A brick's text as rows of cells, for the text export.
	/// </summary>
	public class TextLayoutTable {
		ArrayList rows = new ArrayList();
		public TextLayoutTable() {
		}
		public int RowCount { get { return rows.Count; } }
		public string[] this[int row] { get { return (string[])rows[row]; } }
		public string[] AddRow(int cells) {
			string[] row = new string[cells];
			rows.Add(row);
			return row;
		}
	}
	/// <summary>
	/// What a brick gives the XLS and RTF exports; the exporters give it its members.
	/// </summary>
	public class BrickViewData {
	}
	/// <summary>
	/// Pixels of the HTML export from document units.
	/// </summary>
	public class DocToPixelConverter {
		public static Rectangle Convert(RectangleF rect) {
			return System.Drawing.Rectangle.Round(GraphicsUnitConverter.DocToPixel(rect));
		}
		public static Size Convert(SizeF size) {
			return Convert(new RectangleF(PointF.Empty, size)).Size;
		}
	}
	/// <summary>
	/// One CSS class name per combination of style values, the same for the same values.
	/// </summary>
	public class HtmlStyleNameHelper {
		static Hashtable names = new Hashtable();
		public static string GetStyleClassName(int sides, int borderWidth, Color borderColor, Color backColor, Color foreColor, Font font, TextAlignment alignment) {
			string key = string.Join("|", new string[] { sides.ToString(), borderWidth.ToString(), borderColor.ToArgb().ToString(), backColor.ToArgb().ToString(),
				foreColor.ToArgb().ToString(), font == null ? "" : font.ToString(), alignment.ToString() });
			lock(names) {
				string name = (string)names[key];
				if(name == null) {
					name = "cs" + names.Count;
					names[key] = name;
				}
				return name;
			}
		}
	}
}
