using System;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// Borders, colours, font and text layout of a visual brick. The Change methods return a new
	/// style; equal values give equal hash codes, which key the shared style table.
	/// </summary>
	public class BrickStyle {
		BorderSide sides;
		float borderWidth;
		Color borderColor, backColor, foreColor;
		Font font;
		BrickStringFormat stringFormat;
		public BrickStyle(BorderSide sides, float borderWidth, Color borderColor, Color backColor, Color foreColor, Font font, BrickStringFormat stringFormat) {
			this.sides = sides;
			this.borderWidth = borderWidth;
			this.borderColor = borderColor;
			this.backColor = backColor;
			this.foreColor = foreColor;
			this.font = font;
			this.stringFormat = stringFormat;
		}
		protected BrickStyle(BrickStyle style)
			: this(style.sides, style.borderWidth, style.borderColor, style.backColor, style.foreColor, style.font, style.stringFormat) {
		}
		public BorderSide Sides { get { return sides; } }
		public float BorderWidth { get { return borderWidth; } }
		public Color BorderColor { get { return borderColor; } }
		public Color BackColor { get { return backColor; } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; } }
		public Font Font { get { return font; } }
		public BrickStringFormat StringFormat { get { return stringFormat; } }
		public TextAlignment TextAlignment {
			get {
				StringFormat sf = stringFormat.Value;
				// StringAlignment is Near 0, Center 1, Far 2. Vertically centred, right-aligned
				// text gives 1 * 3 + 2 = 5.
				return (TextAlignment)((int)sf.LineAlignment * 3 + (int)sf.Alignment);
			}
		}
		public BrickStyle ChangeSides(BorderSide value) {
			return new BrickStyle(value, borderWidth, borderColor, backColor, foreColor, font, stringFormat);
		}
		public BrickStyle ChangeBorderWidth(float value) {
			return new BrickStyle(sides, value, borderColor, backColor, foreColor, font, stringFormat);
		}
		public BrickStyle ChangeBorderColor(Color value) {
			return new BrickStyle(sides, borderWidth, value, backColor, foreColor, font, stringFormat);
		}
		public BrickStyle ChangeBackColor(Color value) {
			return new BrickStyle(sides, borderWidth, borderColor, value, foreColor, font, stringFormat);
		}
		public BrickStyle ChangeForeColor(Color value) {
			return new BrickStyle(sides, borderWidth, borderColor, backColor, value, font, stringFormat);
		}
		public BrickStyle ChangeFont(Font value) {
			return new BrickStyle(sides, borderWidth, borderColor, backColor, foreColor, value, stringFormat);
		}
		public BrickStyle ChangeStringFormat(BrickStringFormat value) {
			return new BrickStyle(sides, borderWidth, borderColor, backColor, foreColor, font, value);
		}
		/// <summary>
		/// Fonts and formats compare by their own Equals, so two separate but equal
		/// BrickStringFormat instances still match.
		/// </summary>
		public override bool Equals(object obj) {
			BrickStyle style = obj as BrickStyle;
			return style != null && style.sides == sides && style.borderWidth == borderWidth && style.borderColor == borderColor &&
				style.backColor == backColor && style.foreColor == foreColor && Equals(style.font, font) && Equals(style.stringFormat, stringFormat);
		}
		/// <summary>
		/// It mixes exactly the fields Equals compares. A field added to one must be added to the
		/// other, or equal styles can land in different table slots.
		/// </summary>
		public override int GetHashCode() {
			int hash = (int)sides;
			hash = hash * 31 + borderWidth.GetHashCode();
			hash = hash * 31 + borderColor.ToArgb();
			hash = hash * 31 + backColor.ToArgb();
			hash = hash * 31 + foreColor.ToArgb();
			hash = hash * 31 + (font == null ? 0 : font.GetHashCode());
			return hash * 31 + (stringFormat == null ? 0 : stringFormat.GetHashCode());
		}
	}
	/// <summary>
	/// A style held in the shared table, counting the bricks that use it.
	/// </summary>
	public class InnerBrickStyle : BrickStyle {
		int refCount;
		public InnerBrickStyle(BrickStyle style) : base(style) {
		}
		public void AddRef() {
			refCount++;
		}
		/// <summary>
		/// Returns the count left; 0 means no brick uses the style any more.
		/// </summary>
		public int Release() {
			return --refCount;
		}
	}
	/// <summary>
	/// The text layout of a brick; equal layouts are equal values.
	/// </summary>
	public class BrickStringFormat {
		StringFormat value;
		/// <summary>
		/// Flags 0 means no StringFormatFlags.
		/// </summary>
		public BrickStringFormat(StringAlignment alignment, StringAlignment lineAlignment) : this(alignment, lineAlignment, 0) {
		}
		public BrickStringFormat(StringAlignment alignment, StringAlignment lineAlignment, StringFormatFlags flags) {
			value = new StringFormat(flags);
			value.Alignment = alignment;
			value.LineAlignment = lineAlignment;
		}
		public StringFormat Value { get { return value; } }
		public override bool Equals(object obj) {
			BrickStringFormat sf = obj as BrickStringFormat;
			// Only alignment, line alignment and flags are compared, the three values the
			// constructors set.
			return sf != null && sf.value.Alignment == value.Alignment && sf.value.LineAlignment == value.LineAlignment && sf.value.FormatFlags == value.FormatFlags;
		}
		public override int GetHashCode() {
			// Example: Center (1) alignment and Far (2) line alignment with no flags give (1 * 3 +
			// 2) * 4099 = 20495.
			return ((int)value.Alignment * 3 + (int)value.LineAlignment) * 4099 + (int)value.FormatFlags;
		}
	}
}
