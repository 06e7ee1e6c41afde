/*
 * Defines printable bricks that each render one kind of content: a wrapped user brick, an image, a
 * check box, text or a line. They render through GDI drawing, PDF drawing or HTML export. Visual
 * bricks paint through Brick.BrickPaint with the printing system's Gdi, and HTML export converts
 * document-unit rectangles to pixels with DocToPixelConverter before filling a table cell.
 * Style-backed properties such as ForeColor and Font assign Style to the result of a Change* call
 * rather than editing the current style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Drawing.Drawing2D;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.Web;
using DevExpress.SolriNex.Controls.XtraPrinting.Native;
using DevExpress.SolriNex.Controls.XtraPrinting.Export;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.Pdf;
namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// Wraps an IBrick; when it is null, Draw and DrawPdf output nothing and HTML export falls back
	/// to the base control.
	/// </summary>
	public class UserVisualBrick : CustomBrick {
		private IBrick userBrick;
		public IBrick UserBrick { get { return userBrick; } }
		internal UserVisualBrick(IBrick userBrick) {
			this.userBrick = userBrick;
		}
		public override void Draw(Graphics gr, RectangleF rect) {
			if(userBrick != null)
				userBrick.Draw(gr, rect);
		}
		protected override void DrawPdf(PdfGraphics gr, RectangleF rect) {
			if(userBrick != null) {
				// For PDF the user brick is rendered to an image for rect, which is then drawn as
				// a picture.
				Image image = PSBrickPaint.GetBrickImage(userBrick, rect);
				gr.DrawImage(image, rect);
			}
		}
		protected internal override System.Web.UI.Control GetHtmlControl(IScriptContainer scriptContainer, Rectangle bounds) {
			if(userBrick == null)
				return base.GetHtmlControl(scriptContainer, bounds);
			// HTML export ignores the bounds argument and uses the brick's own Size and Rect,
			// embedding a bitmap rendered from Rect.
			Size size = DocToPixelConverter.Convert(Size);
			HtmlPSControl ctrl = new HtmlPSControl(size, string.Empty);
			Image bmp = PSBrickPaint.GetBrickImage(userBrick, Rect);
			HtmlHelper.SetCellContent(ctrl.ContentCell, bmp, PictureBoxSizeMode.Normal, Rectangle.Round(Rect));
			return ctrl;
		}
	}
	public class ImageBrick : VisualBrick {
		protected Image fImage;
		protected PictureBoxSizeMode fSizeMode = PictureBoxSizeMode.StretchImage;
		public Image Image { get { return fImage; } set { fImage = value; } }
		public PictureBoxSizeMode SizeMode { get { return fSizeMode; } set { fSizeMode = value; } }
		
		public ImageBrick() {}
		public ImageBrick(BorderSide sides, float borderWidth, Color borderColor, Color backColor) : base(sides, borderWidth, borderColor, backColor) {}
		protected override void DrawObject(IGraphics gr, RectangleF rect) {
			Brick.BrickPaint.DrawImage(fImage, gr, rect, ps.Gdi, fSizeMode);
		}
		protected override void FillHtmlCellContent(HtmlTableCell cell) {
			Rectangle rect = DocToPixelConverter.Convert(Rect);
			// The cast applies before the multiplication, so BorderWidth 1.5 gives indent 2, and a
			// 100x50 pixel rect shrinks to 96x46, keeping the image inside the border.
			int indent = (int)BorderWidth * 2;
			rect.Inflate(-indent, -indent);
			HtmlHelper.SetCellContent(cell, Image, SizeMode, rect);
		}
	}
	public class CheckBoxBrick : VisualBrick {
		protected bool check;
		public bool Checked { get { return check; } set { check = value; } }
		
		public CheckBoxBrick(BorderSide sides, float borderWidth, Color borderColor, Color backColor) : base(sides, borderWidth, borderColor, backColor) {}
		public CheckBoxBrick() {}
		protected override void DrawObject(IGraphics gr, RectangleF rect) {
			Brick.BrickPaint.DrawCheck(GetCheckState(), gr, rect, ps.Gdi);
		}
		CheckState GetCheckState() {
			// Only two states are produced, so an indeterminate mark is never drawn.
			return check ? CheckState.Checked : CheckState.Unchecked;
		}
		protected override void FillHtmlCellContent(HtmlTableCell cell) {
			HtmlHelper.SetCellContent(cell, Checked);
		}
	}
	public class TextBrick : VisualBrick {
		protected string fText;
		/// <summary>
		/// Setting assigns Style the result of ChangeForeColor, so other style settings come from
		/// the current style.
		/// </summary>
		public Color ForeColor { get { return style.ForeColor; } set { Style = style.ChangeForeColor(value); } }
		public Font Font { get { return style.Font; } set { Style = style.ChangeFont(value); } }
		public BrickStringFormat StringFormat { get { return style.StringFormat; } set { Style = style.ChangeStringFormat(value); } }
		public string Text { get { return fText; } set { fText = value; } }
		
		public TextBrick() {}
		public TextBrick(BorderSide sides, float borderWidth, Color borderColor, Color backColor, Color foreColor) : base(sides, borderWidth, borderColor, backColor) {
			ForeColor = foreColor;
		}
		protected override void DrawObject(IGraphics gr, RectangleF rect) {
			Brick.BrickPaint.DrawString(fText, gr, rect, ps.Gdi);
		}
		/// <summary>
		/// The plain-text view is a single row whose first cell holds the text.
		/// </summary>
		protected internal override TextLayoutTable GetTextView() {
			TextLayoutTable textView = new TextLayoutTable();
			textView.AddRow(1);
			textView[0][0] = fText;
			return textView;
		}
		protected override void FillHtmlCellContent(HtmlTableCell cell) {
			HtmlHelper.SetCellContent(cell, Text, StringFormat.Value);
		}
	}
	public class LineBrick : VisualBrick {
		private DashStyle lineStyle = DashStyle.Solid;
		/// <summary>
		/// The width is stored in document units and defaults to one pixel's worth, and LineWidth
		/// converts to and from pixels.
		/// </summary>
		private float width = GraphicsUnitConverter.PixelToDoc(1f);
		private PointF point1, point2;
		public Color ForeColor { get { return style.ForeColor; } set { Style = style.ChangeForeColor(value); } }
		public DashStyle LineStyle { get { return lineStyle; } set { lineStyle = value; } }
		public float LineWidth { get { return GraphicsUnitConverter.DocToPixel(width); } set { width = GraphicsUnitConverter.PixelToDoc(value); } }
		/// <summary>
		/// Unlike the LineWidth setter, this width argument is already in document units.
		/// </summary>
		internal LineBrick(PrintingSystem ps, PointF pt1, PointF pt2, float width) {
			this.ps = ps;
			this.width = width;
			fRect = RectF.FromPoints(pt1, pt2);
			// The rect spanning both points is widened on its thin axis to at least the pen width;
			// for example, (0,0) to (100,0) with width 3 gives a 100x3 rect instead of a
			// zero-height one.
			if(fRect.Width > fRect.Height)
				fRect.Height = Math.Max(fRect.Height, width);
			else
				fRect.Width = Math.Max(fRect.Width, width);
			// Endpoints are kept relative to the rect's top-left corner, and DrawObject adds the
			// target rect's origin back, so the line follows wherever the brick is drawn.
			point1 = NativeMethods.TranslatePointF(pt1, -fRect.Left, -fRect.Top);
			point2 = NativeMethods.TranslatePointF(pt2, -fRect.Left, -fRect.Top);
		}
		protected override void DrawObject(IGraphics gr, RectangleF rect) {
			// The pen is created and disposed on every draw.
			Pen pen = new Pen(ForeColor, width);
			pen.DashStyle = lineStyle;
			PointF newPoint1 = NativeMethods.TranslatePointF(point1, rect.Left, rect.Top);
			PointF newPoint2 = NativeMethods.TranslatePointF(point2, rect.Left, rect.Top);
			gr.DrawLine(pen, newPoint1, newPoint2);
			pen.Dispose();
		}
		protected override void FillHtmlCellContent(HtmlTableCell cell) {
			Rectangle rect = DocToPixelConverter.Convert(Rect);
			// The width passed to HTML is the pixel width truncated to an integer.
			HtmlHelper.SetCellContent(cell, ForeColor, (int)LineWidth, rect);
		}
		protected override string GetHtmlClassName() {
			return string.Empty;
		}
	}
}
