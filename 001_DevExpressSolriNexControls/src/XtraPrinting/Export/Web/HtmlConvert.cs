/*
 * Turns values into the text that HTML attributes and CSS declarations take: integers with
 * invariant digits, colours as hex or "transparent", and string alignments as keywords.
 * HtmlStyleRender builds one inline style from these pieces. It writes the font declarations
 * first, then the fore and back colours. Last come four border declarations, one per side, each
 * either a shared width-and-colour value or "none".
 */
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Web {
	/// <summary>
	/// Values as HTML attributes and CSS write them.
	/// </summary>
	public class HtmlConvert {
		public static string ToHtml(int value) {
			// The invariant culture keeps the digits and minus sign from following the current
			// culture.
			return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// "#rrggbb"; a fully transparent colour is "transparent".
		/// </summary>
		public static string ToHtml(Color color) {
			// Only a fully transparent colour is "transparent"; partial alpha is dropped, so
			// ARGB(128, 255, 0, 0) gives "#ff0000".
			if(color.A == 0) return "transparent";
			// x2 writes two lowercase hex digits per channel, e.g. R=255, G=8, B=0 gives
			// "#ff0800".
			return string.Format("#{0:x2}{1:x2}{2:x2}", color.R, color.G, color.B);
		}
		public static string ToHtmlAlign(StringAlignment alignment) {
			switch(alignment) {
				case StringAlignment.Center: return "center";
				case StringAlignment.Far: return "right";
			}
			// Near, and any value not matched above, falls through to the default.
			return "left";
		}
		public static string ToHtmlVAlign(StringAlignment alignment) {
			switch(alignment) {
				case StringAlignment.Center: return "middle";
				case StringAlignment.Far: return "bottom";
			}
			return "top";
		}
	}
	/// <summary>
	/// The CSS of a brick's style.
	/// </summary>
	public class HtmlStyleRender {
		/// <summary>
		/// Font, colours and one border declaration per side; the width is in pixels.
		/// </summary>
		public static string GetHtmlStyle(Font font, Color foreColor, Color backColor, Color borderColor, BorderSide sides, float borderWidth) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(GetFontHtml(font));
			sb.AppendFormat("color:{0};background-color:{1};", HtmlConvert.ToHtml(foreColor), HtmlConvert.ToHtml(backColor));
			// The cast truncates the width, e.g. 1.9 becomes "1px"; every visible side shares this
			// one value.
			string border = string.Format("{0}px solid {1}", HtmlConvert.ToHtml((int)borderWidth), HtmlConvert.ToHtml(borderColor));
			// A side whose flag is missing gets "none", so the style always holds four border
			// declarations.
			AppendBorder(sb, "left", (sides & BorderSide.Left) > 0, border);
			AppendBorder(sb, "top", (sides & BorderSide.Top) > 0, border);
			AppendBorder(sb, "right", (sides & BorderSide.Right) > 0, border);
			AppendBorder(sb, "bottom", (sides & BorderSide.Bottom) > 0, border);
			return sb.ToString();
		}
		static void AppendBorder(System.Text.StringBuilder sb, string side, bool visible, string border) {
			sb.AppendFormat("border-{0}:{1};", side, visible ? border : "none");
		}
		public static string GetFontHtml(Font font) {
			// With no font the style starts directly with the colour declarations.
			if(font == null) return string.Empty;
			// SizeInPoints gives the size in points whatever unit the font was made in; the
			// invariant culture writes 8.25 as "8.25pt", not "8,25pt".
			string res = string.Format(System.Globalization.CultureInfo.InvariantCulture, "font-family:{0};font-size:{1}pt;", font.FontFamily.Name, font.SizeInPoints);
			if(font.Bold) res += "font-weight:bold;";
			if(font.Italic) res += "font-style:italic;";
			// Only one decoration is written: when both are set, underline wins over line-through.
			if(font.Underline || font.Strikeout)
				res += "text-decoration:" + (font.Underline ? "underline" : "line-through") + ";";
			return res;
		}
	}
}
