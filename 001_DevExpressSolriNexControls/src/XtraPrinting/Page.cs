/*
 * Base for a printable page, a composite brick that fills its background when drawn. When content
 * may be drawn, it paints its inner bricks between the printing system's before- and after-paint
 * events, and publishes itself as PrintingSystem.DrawingPage while drawing. Subclasses supply the
 * index, the header and footer lists and how bricks are added, removed and validated.
 */
#region Using Directives

using System;
using System.Collections;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraPrinting.Export.Pdf;

#endregion

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	public abstract class Page: CompositeBrick, IEnumerable {
		protected PrintingSystem ps;
		public abstract int Index { get; }
		protected internal abstract BrickList PageFootBricks { get; }
		protected internal abstract BrickList PageHeadBricks { get; }
		public Page(PrintingSystem ps) {
			this.ps = ps;
		}
		protected internal override void DrawInternal(IGraphics gr, RectangleF rect, RectangleF parentRect) {
			if(rect.IsEmpty) return;
			PrintingSystem.DrawingPage = this;
			DrawBackground(gr, rect, ps.Graph.PageBackColor);
			if(CanDrawContent(gr)) {
				ps.OnBeforePagePaint(new PageEventArgs(this));
				base.DrawInternal(gr, rect, parentRect);
				ps.OnAfterPagePaint(new PageEventArgs(this));
			}
			PrintingSystem.DrawingPage = null;
		}
		/// <summary>
		/// Content is always drawn when printing or when drawing to PDF; otherwise only when the
		/// printing system allows it.
		/// </summary>
		bool CanDrawContent(IGraphics gr) {
			return ps.CanDrawContent || PrintingSystem.IsPrinting || gr is PdfGraphics;
		}
		void DrawBackground(IGraphics gr, RectangleF rect, Color backColor) {
			if(CanDrawBackground(backColor)) {
				SolidBrush brush = new SolidBrush(backColor);
				gr.FillRectangle(brush, rect);
				brush.Dispose();
			}
		}
		bool CanDrawBackground(Color backColor) {
			return !PrintingSystem.IsPrinting || backColor != SystemColors.Window;
		}
		/// <summary>
		/// Returns the first non-empty brick whose bounds, shrunk by one screen pixel in document
		/// units on each side, contain pt, and hands back its full bounds. Returns null if there is
		/// none.
		/// </summary>
		internal Brick FindBrickBy(PointF pt, ref RectangleF brickBounds) {
			BrickEnumerator en = GetEnumerator();
			float scaleDelta = GraphicsUnitConverter.PixelToDoc(1);
			while(en.MoveNext()) {
				if(en.Current is EmptyBrick) continue;
				RectangleF rect = en.GetCurrentBrickBounds();
				rect.Inflate(-scaleDelta, -scaleDelta);
				if(rect.Contains(pt)) {
					brickBounds = en.GetCurrentBrickBounds();
					return en.Current;
				}
			}
			return null;
		}
		protected CompositeBrick CreateBrick(BrickList innerBricks, float offsetX, float offsetY) {
			if(innerBricks == null || innerBricks.Count <= 0) return null;
			return new CompositeClipBrick(RectangleF.Empty, innerBricks, offsetX, offsetY);
		}
		public abstract int Add(Brick brick);
		public abstract void Remove(Brick brick);
		protected internal abstract void Validate(Brick brick);
	}
}
