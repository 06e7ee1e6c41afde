using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	/// <summary>
	/// What bricks and pages share: a rectangle in document units and the area they belong to.
	/// </summary>
	public abstract class BrickBase {
		protected RectangleF fRect = RectangleF.Empty;
		protected BrickModifier fModifier = BrickModifier.None;
		bool printed = true;
		public virtual RectangleF Rect {
			get { return fRect; }
			set { fRect = value; }
		}
		public virtual bool Printed {
			get { return printed; }
			set { printed = value; }
		}
		public BrickModifier Modifier { get { return fModifier; } }
		internal void SetModifier(BrickModifier modifier) {
			fModifier = modifier;
		}
		public SizeF Size {
			get { return fRect.Size; }
			set { fRect.Size = value; }
		}
		public float Width { get { return fRect.Width; } }
		public float Height { get { return fRect.Height; } }
		protected internal virtual void DrawInternal(IGraphics gr, RectangleF rect, RectangleF parentRect) {
		}
		/// <summary>
		/// Frames the rect in red where a brick could not draw itself.
		/// </summary>
		protected internal virtual void DrawWarningRect(IGraphics gr, RectangleF r, string message) {
			using(Pen pen = new Pen(Color.Red, GraphicsUnitConverter.PixelToDoc(1f))) {
				gr.DrawLine(pen, new PointF(r.Left, r.Top), new PointF(r.Right, r.Top));
				gr.DrawLine(pen, new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom));
				gr.DrawLine(pen, new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom));
				gr.DrawLine(pen, new PointF(r.Left, r.Bottom), new PointF(r.Left, r.Top));
			}
		}
		/// <summary>
		/// The rect the brick is shown in; bricks aligned in their area override it.
		/// </summary>
		protected internal virtual RectangleF GetViewRectangle() {
			return fRect;
		}
	}
}
