/*
 * Base brick for page header and footer content. Its view rectangle is aligned inside the printing
 * system's page header or footer area, with that area moved to the origin. Unset alignments
 * default to Near horizontally. Vertically they default to Near in the header and Far in the
 * footer, so footer content sits at the bottom.
 */
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	public class PageCustomBrick : Brick {
		protected BrickAlignment fAlignment = BrickAlignment.None;
		protected BrickAlignment fLineAlignment = BrickAlignment.None;
		public BrickAlignment Alignment {
			get { return fAlignment; }
			set { fAlignment = value; }
		}
		public BrickAlignment LineAlignment {
			get { return fLineAlignment; }
			set { fLineAlignment = value; }
		}
		public PageCustomBrick() {
		}
		protected RectangleF AlignRect(RectangleF rect) {
			try {
				if(fModifier == BrickModifier.PageHeader) {
					RectangleF pageHeaderRect = ps.PageSettings.PageHeaderRect;
					// The location is reset so the result is relative to the header area rather
					// than the page.
					pageHeaderRect.Location = PointF.Empty;
					return DevExpress.SolriNex.Controls.XtraPrinting.Native.RectF.Align(rect, pageHeaderRect, ForceAligment(fAlignment, BrickAlignment.Near), ForceAligment(fLineAlignment, BrickAlignment.Near));
				}
				if(fModifier == BrickModifier.PageFooter) {
					RectangleF pageFooterRect = ps.PageSettings.PageFooterRect;
					pageFooterRect.Location = PointF.Empty;
					return DevExpress.SolriNex.Controls.XtraPrinting.Native.RectF.Align(rect, pageFooterRect, ForceAligment(fAlignment, BrickAlignment.Near), ForceAligment(fLineAlignment, BrickAlignment.Far));
				}
			} catch {}
			return rect;
		}
		protected BrickAlignment ForceAligment(BrickAlignment aligment, BrickAlignment forceAligment) {
			return aligment == BrickAlignment.None? forceAligment: aligment;
		}
		protected internal override RectangleF GetViewRectangle() {
			// Bricks with any other modifier return fRect unchanged.
			return AlignRect(fRect);
		}
	}
}
