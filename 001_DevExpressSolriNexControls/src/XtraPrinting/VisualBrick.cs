/*
 * Adds a border and background style to a separable brick. The style is an InnerBrickStyle kept in
 * the shared Styles table. Each border or color setter builds a changed style and assigns it
 * through Style, which hands the old and new style to ChangeStyle. Dispose releases the style back
 * to that table. Drawing loads the style into the shared BrickPaint before drawing the rectangle.
 * HTML export registers a CSS class built from the style and wraps subclass content in an
 * HtmlPSControl sized in pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using DevExpress.SolriNex.Controls.XtraPrinting.Native;
using DevExpress.SolriNex.Controls.XtraPrinting.Export;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	public class VisualBrick : CustomBrick {
		internal InnerBrickStyle style;
		public BrickStyle Style {
			get { return style; }
			// The current style is passed in along with the new one, and the field keeps whatever
			// the table returns.
			set { style = Styles.ChangeStyle(style, value); }
		}
		public BorderSide Sides {
			get { return style.Sides; }
			// The getters read the style field directly, which is why both constructors assign
			// Style.
			set { Style = style.ChangeSides(value); }
		}
		public float BorderWidth {
			get { return style.BorderWidth; }
			set { Style = style.ChangeBorderWidth(value); }
		}
		public Color BorderColor {
			get { return style.BorderColor; }
			set { Style = style.ChangeBorderColor(value); }
		}
		public Color BackColor {
			get { return style.BackColor; }
			set { Style = style.ChangeBackColor(value); }
		}
		public VisualBrick() {
			Style = BrickGraphics.InternalBrickStyle;
		}
		public VisualBrick(BorderSide sides, float borderWidth, Color borderColor, Color backColor) {
			// Only the sides, border width, border color and back color come from the arguments;
			// the fore color, font and string format are copied from InternalBrickStyle.
			Style = new BrickStyle(sides, borderWidth, borderColor, backColor, BrickGraphics.InternalBrickStyle.ForeColor, BrickGraphics.InternalBrickStyle.Font, BrickGraphics.InternalBrickStyle.StringFormat);
		}
		public override void Dispose() {
			Styles.ReleaseStyle(style);
		}
		protected internal override void DrawInternal(IGraphics gr, RectangleF rect, RectangleF parentRect) {
			// BrickPaint is static and shared by every brick, so its style has to be set right
			// before each draw.
			BrickPaint.BrickStyle = style;
			DrawObject(gr, rect);
		}
		protected virtual void DrawObject(IGraphics gr, RectangleF rect) {
			BrickPaint.DrawRect(gr, rect, ps.Gdi);
		}
		protected internal override System.Web.UI.Control GetHtmlControl(Export.Web.IScriptContainer scriptContainer, Rectangle bounds) {
			string className = RegisterHtmlClassName(scriptContainer);
			Size size = DocToPixelConverter.Convert(Size);
			Export.Web.HtmlPSControl ctrl = new Export.Web.HtmlPSControl(size, className); 
			FillHtmlCellContent(ctrl.ContentCell);
			return ctrl;
		}
		string RegisterHtmlClassName(Export.Web.IScriptContainer scriptContainer) {
			string className = GetHtmlClassName();
			// An empty class name skips CSS registration, but it is still returned and given to
			// the control.
			if(className != string.Empty)
				scriptContainer.RegisterCssClass(className, GetHtmlStyle());
			return className;
		}
		protected virtual void FillHtmlCellContent(System.Web.UI.HtmlControls.HtmlTableCell cell) {
		}
		protected virtual string GetHtmlClassName() {
			// The border width is cast to int, so widths that differ only in their fraction give
			// the same class name.
			return HtmlStyleNameHelper.GetStyleClassName((int)Sides, (int)Style.BorderWidth, Style.BorderColor, Style.BackColor, Style.ForeColor, Style.Font, Style.TextAlignment);
		}
		protected virtual string GetHtmlStyle() {
			return Export.Web.HtmlStyleRender.GetHtmlStyle(Style.Font, Style.ForeColor, Style.BackColor, Style.BorderColor, Sides, BorderWidth);
		}
	}
}
