/*
 * Holds the look of one painted element and resolves it against a parent style. Each getter
 * returns the style's own field when there is no RealParent or the matching Use flag is on, and
 * otherwise asks the parent. Each setter stores the value, turns that flag on and raises Changed.
 * AppearanceOptions and TextOptions are designer views over the same style, StyleDefaults fills
 * one in, and the painting members turn the resolved values into brushes, formats and drawn text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.Utils {
	/// <summary>
	/// Colours, font, gradient, border colour and text layout of one painted element. A value whose
	/// Use flag is off comes from RealParent. Controls also show it as their Appearance.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ViewStyle {
		string name;
		Color backColor, backColor2, foreColor, borderColor;
		Font font;
		LinearGradientMode gradientMode;
		/// <summary>
		/// Holds the Use flags plus StyleEnabled. One flag covers several fields: UseBackColor
		/// covers both back colours and the gradient mode, and UseTextOptions covers the four text
		/// layout values.
		/// </summary>
		StyleOptions options;
		HorzAlignment hAlignment;
		VertAlignment vAlignment;
		WordWrap wordWrap;
		Trimming trimming;
		ViewStyle realParent;
		AppearanceOptions appearanceOptions;
		TextOptions textOptions;
		int lockChanged;
		public event EventHandler Changed;
		public ViewStyle(string name) {
			this.name = name;
			this.appearanceOptions = new AppearanceOptions(this);
			this.textOptions = new TextOptions(this);
			Reset();
		}
		/// <summary>
		/// Only StyleEnabled, with no Use flag, so a fresh or reset style that has a RealParent
		/// takes every value from it.
		/// </summary>
		public static StyleOptions DefaultStyleOptions { get { return StyleOptions.StyleEnabled; } }
		/// <summary>
		/// The key of the expand button's style in a view's style table.
		/// </summary>
		public const string ExpandButton = "ExpandButton";
		[Browsable(false)]
		public string Name { get { return name; } }
		public virtual void Reset() {
			// The counter is restored in finally even if an assignment throws, and the single
			// OnChanged afterwards reports the whole reset at once.
			lockChanged ++;
			try {
				backColor = SystemColors.Window;
				foreColor = SystemColors.WindowText;
				// An empty BackColor2 makes FillRectangle use a solid brush, and a null font makes
				// Font return the default control font.
				backColor2 = borderColor = Color.Empty;
				font = null;
				gradientMode = LinearGradientMode.Horizontal;
				// Clears every Use flag, so a style with a parent goes back to inheriting
				// everything.
				options = DefaultStyleOptions;
				hAlignment = HorzAlignment.Default;
				vAlignment = VertAlignment.Center;
				wordWrap = WordWrap.Default;
				trimming = Trimming.Default;
			} finally {
				lockChanged --;
			}
			OnChanged();
		}
		public virtual void Assign(ViewStyle s) {
			// Copies the stored fields and Use flags, but not the name, the parent or the Changed
			// subscribers, and raises Changed once. Null or the style itself does nothing.
			if(s == null || s == this) return;
			backColor = s.backColor; backColor2 = s.backColor2; foreColor = s.foreColor; borderColor = s.borderColor;
			font = s.font; gradientMode = s.gradientMode; options = s.options;
			hAlignment = s.hAlignment; vAlignment = s.vAlignment; wordWrap = s.wordWrap; trimming = s.trimming;
			OnChanged();
		}
		public virtual bool IsFieldsEqualTo(ViewStyle s) {
			// Compares stored fields, not the values the getters resolve through a parent, so two
			// styles can differ here yet paint alike.
			return s != null && backColor == s.backColor && backColor2 == s.backColor2 && foreColor == s.foreColor && borderColor == s.borderColor &&
				object.Equals(font, s.font) && gradientMode == s.gradientMode && options == s.options &&
				hAlignment == s.hAlignment && vAlignment == s.vAlignment && wordWrap == s.wordWrap && trimming == s.trimming;
		}
		protected virtual void OnChanged() {
			if(lockChanged == 0 && Changed != null) Changed(this, EventArgs.Empty);
		}
		/// <summary>
		/// Stores a value and turns its Use flag on, as a designer-set value is meant to apply.
		/// </summary>
		void SetValue<T>(ref T field, T value, StyleOptions flag) {
			// Returns early only when the value is unchanged and the flag is already on. Assigning
			// the current value with the flag off still turns the flag on and raises Changed. For
			// example, style.ForeColor = style.ForeColor on an inheriting style copies the
			// parent's colour into the style and stops it inheriting.
			if(object.Equals(field, value) && (options & flag) == flag) return;
			field = value;
			options |= flag;
			OnChanged();
		}
		/// <summary>
		/// With no parent, the own field is used whatever the flags say.
		/// </summary>
		bool Uses(StyleOptions flag) { return realParent == null || (options & flag) != 0; }
		internal bool GetOption(StyleOptions flag) { return (options & flag) != 0; }
		internal void SetOption(StyleOptions flag, bool value) {
			// Only flips the flag and keeps the stored value, so turning the flag back on brings
			// the earlier value back.
			if(GetOption(flag) == value) return;
			if(value) options |= flag; else options &= ~flag;
			OnChanged();
		}
		#region properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewStyle RealParent {
			get { return realParent; }
			// Setting the parent raises no Changed.
			set { realParent = value; }
		}
		[Browsable(false)]
		public StyleOptions StyleOptions {
			get { return options; }
			// Replaces the whole flag set at once, StyleEnabled included.
			set { if(options == value) return; options = value; OnChanged(); }
		}
		public Color BackColor {
			get { return Uses(StyleOptions.UseBackColor) ? backColor : realParent.BackColor; }
			set { SetValue(ref backColor, value, StyleOptions.UseBackColor); }
		}
		public Color BackColor2 {
			get { return Uses(StyleOptions.UseBackColor) ? backColor2 : realParent.BackColor2; }
			set { SetValue(ref backColor2, value, StyleOptions.UseBackColor); }
		}
		public LinearGradientMode GradientMode {
			get { return Uses(StyleOptions.UseBackColor) ? gradientMode : realParent.GradientMode; }
			set { SetValue(ref gradientMode, value, StyleOptions.UseBackColor); }
		}
		public Color ForeColor {
			get { return Uses(StyleOptions.UseForeColor) ? foreColor : realParent.ForeColor; }
			set { SetValue(ref foreColor, value, StyleOptions.UseForeColor); }
		}
		public Color BorderColor {
			get { return Uses(StyleOptions.UseBorderColor) ? borderColor : realParent.BorderColor; }
			set { SetValue(ref borderColor, value, StyleOptions.UseBorderColor); }
		}
		public Font Font {
			get {
				if(!Uses(StyleOptions.UseFont)) return realParent.Font;
				// A null own font resolves to the default Windows Forms font, so this branch does
				// not return null.
				return font != null ? font : System.Windows.Forms.Control.DefaultFont;
			}
			set { SetValue(ref font, value, StyleOptions.UseFont); }
		}
		public HorzAlignment HAlignment {
			get { return Uses(StyleOptions.UseTextOptions) ? hAlignment : realParent.HAlignment; }
			set { SetValue(ref hAlignment, value, StyleOptions.UseTextOptions); }
		}
		public VertAlignment VAlignment {
			get { return Uses(StyleOptions.UseTextOptions) ? vAlignment : realParent.VAlignment; }
			set { SetValue(ref vAlignment, value, StyleOptions.UseTextOptions); }
		}
		public WordWrap WordWrap {
			get { return Uses(StyleOptions.UseTextOptions) ? wordWrap : realParent.WordWrap; }
			set { SetValue(ref wordWrap, value, StyleOptions.UseTextOptions); }
		}
		public Trimming Trimming {
			get { return Uses(StyleOptions.UseTextOptions) ? trimming : realParent.Trimming; }
			set { SetValue(ref trimming, value, StyleOptions.UseTextOptions); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceOptions Options { get { return appearanceOptions; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextOptions TextOptions { get { return textOptions; } }
		#endregion
		#region painting
		/// <summary>
		/// Each brush and pen is new on every call and belongs to the caller to dispose, as
		/// DrawString does with using.
		/// </summary>
		[Browsable(false)]
		public Brush BackBrush { get { return new SolidBrush(BackColor); } }
		[Browsable(false)]
		public Brush ForeBrush { get { return new SolidBrush(ForeColor); } }
		[Browsable(false)]
		public Pen ForePen { get { return new Pen(ForeColor); } }
		/// <summary>
		/// A new format each call, built from the text options; Default horizontal is Near.
		/// </summary>
		[Browsable(false)]
		public StringFormat StrFormat {
			get {
				StringFormat sf = new StringFormat();
				// Horizontally, Center maps to 1, Far to 2, and anything else (Default, Near) to
				// 0, which is Near. Vertically, Top is Near, Bottom is Far, and the rest, Default
				// included, is Center.
				sf.Alignment = ToStringAlignment(HAlignment == HorzAlignment.Center ? 1 : HAlignment == HorzAlignment.Far ? 2 : 0);
				sf.LineAlignment = ToStringAlignment(VAlignment == VertAlignment.Top ? 0 : VAlignment == VertAlignment.Bottom ? 2 : 1);
				// Only an explicit Wrap lets text wrap, so WordWrap.Default keeps text on one
				// line.
				if(WordWrap != WordWrap.Wrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
				switch(Trimming) {
					case Trimming.None: sf.Trimming = StringTrimming.None; break;
					case Trimming.Character: sf.Trimming = StringTrimming.Character; break;
					case Trimming.Word: sf.Trimming = StringTrimming.Word; break;
					case Trimming.EllipsisWord: sf.Trimming = StringTrimming.EllipsisWord; break;
					// Default, and any value not listed, trims with an ellipsis at a character.
					default: sf.Trimming = StringTrimming.EllipsisCharacter; break;
				}
				return sf;
			}
		}
		static StringAlignment ToStringAlignment(int n) {
			return n == 0 ? StringAlignment.Near : (n == 1 ? StringAlignment.Center : StringAlignment.Far);
		}
		public SizeF CalcTextSize(Graphics g, string s, int width) {
			return CalcTextSize(g, StrFormat, s, width);
		}
		public SizeF CalcTextSize(Graphics g, StringFormat sf, string s, int width) {
			// Null or empty text is measured as one character, so the result has the height of one
			// line instead of zero.
			if(s == null || s.Length == 0) s = "W";
			// A width of zero or less measures without a width limit.
			return g.MeasureString(s, Font, width > 0 ? width : int.MaxValue, sf);
		}
		public void DrawString(Graphics g, string s, Rectangle r) {
			using(Brush b = ForeBrush) DrawString(g, s, r, b);
		}
		public void DrawString(Graphics g, string s, Rectangle r, Brush b) {
			DrawString(g, s, r, Font, b, StrFormat);
		}
		public void DrawString(Graphics g, string s, Rectangle r, Font f, Brush b, StringFormat sf) {
			// Null text or a rectangle with no area draws nothing.
			if(s == null || r.Width <= 0 || r.Height <= 0) return;
			g.DrawString(s, f, b, r, sf);
		}
		/// <summary>
		/// A set BackColor2 fills a gradient from BackColor to BackColor2 along GradientMode.
		/// </summary>
		public void FillRectangle(GraphicsCache cache, Rectangle r) {
			// Nothing is painted for an empty rectangle or when both colours are fully
			// transparent. A transparent BackColor with an opaque red BackColor2 still paints, as
			// a gradient fading from clear to red.
			if(r.Width <= 0 || r.Height <= 0 || BackColor.A == 0 && (BackColor2.IsEmpty || BackColor2.A == 0)) return;
			// Only BackColor2 chooses the brush: empty gives a solid BackColor fill, and any other
			// value gives a gradient over the rectangle along GradientMode.
			Brush b = BackColor2.IsEmpty ? (Brush)new SolidBrush(BackColor) : new LinearGradientBrush(r, BackColor, BackColor2, GradientMode);
			using(b) cache.Graphics.FillRectangle(b, r);
		}
		#endregion
		/// <summary>
		/// The name is what the property grid shows for the collapsed style.
		/// </summary>
		public override string ToString() { return Name; }
	}
	/// <summary>
	/// The Use switches of a ViewStyle, as the designer sets them.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AppearanceOptions {
		ViewStyle style;
		internal AppearanceOptions(ViewStyle style) { this.style = style; }
		/// <summary>
		/// Each switch only changes its flag through SetOption and keeps the values. The switches
		/// take effect only when the style has a RealParent.
		/// </summary>
		public bool UseBackColor { get { return style.GetOption(StyleOptions.UseBackColor); } set { style.SetOption(StyleOptions.UseBackColor, value); } }
		public bool UseForeColor { get { return style.GetOption(StyleOptions.UseForeColor); } set { style.SetOption(StyleOptions.UseForeColor, value); } }
		public bool UseFont { get { return style.GetOption(StyleOptions.UseFont); } set { style.SetOption(StyleOptions.UseFont, value); } }
		public bool UseBorderColor { get { return style.GetOption(StyleOptions.UseBorderColor); } set { style.SetOption(StyleOptions.UseBorderColor, value); } }
		public bool UseTextOptions { get { return style.GetOption(StyleOptions.UseTextOptions); } set { style.SetOption(StyleOptions.UseTextOptions, value); } }
	}
	/// <summary>
	/// The text layout values of a ViewStyle under the designer's grouping.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TextOptions {
		ViewStyle style;
		internal TextOptions(ViewStyle style) { this.style = style; }
		/// <summary>
		/// These go through the style's setters, so setting any of them also turns UseTextOptions
		/// on.
		/// </summary>
		public HorzAlignment HAlignment { get { return style.HAlignment; } set { style.HAlignment = value; } }
		public VertAlignment VAlignment { get { return style.VAlignment; } set { style.VAlignment = value; } }
		public WordWrap WordWrap { get { return style.WordWrap; } set { style.WordWrap = value; } }
		public Trimming Trimming { get { return style.Trimming; } set { style.Trimming = value; } }
	}
	/// <summary>
	/// The starting values of a named style. Of the three flags the first is word wrap; the other
	/// two (vertical text, hot-key prefix) have no ViewStyle value to go to. The string is a font
	/// family, "" keeping the default font.
	/// </summary>
	public class StyleDefaults {
		string name, fontName;
		Color foreColor, backColor;
		HorzAlignment hAlignment;
		VertAlignment vAlignment;
		StyleOptions options;
		bool wordWrap;
		public StyleDefaults(string name, Color foreColor, Color backColor, HorzAlignment hAlignment, VertAlignment vAlignment, StyleOptions options, bool wordWrap, bool vertical, bool hotKeyPrefix, string fontName) {
			this.name = name;
			this.foreColor = foreColor;
			this.backColor = backColor;
			this.hAlignment = hAlignment;
			this.vAlignment = vAlignment;
			this.options = options;
			this.wordWrap = wordWrap;
			this.fontName = fontName;
		}
		public string Name { get { return name; } }
		public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; } }
		/// <summary>
		/// The options are written last, so the values set here do not switch on Use flags the
		/// defaults leave off.
		/// </summary>
		public void AssignTo(ViewStyle v) {
			// Each setter raises Changed separately, so one call can raise several events.
			v.ForeColor = foreColor;
			v.BackColor = backColor;
			v.HAlignment = hAlignment;
			v.VAlignment = vAlignment;
			v.WordWrap = wordWrap ? WordWrap.Wrap : WordWrap.NoWrap;
			// A null or empty name leaves the style's current font untouched. Any other name gives
			// a new font of that family at the default font's size.
			if(fontName != null && fontName.Length > 0) v.Font = new Font(fontName, System.Windows.Forms.Control.DefaultFont.Size);
			v.StyleOptions = options;
		}
	}
}
