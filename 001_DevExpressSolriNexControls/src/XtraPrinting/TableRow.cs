/*
 * A single row of a page table. It holds its cells in a TableCellList and draws them one after
 * another at a given vertical position.
 */
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	using DevExpress.SolriNex.Controls.XtraPrinting.Native;

	public class TableRow {
		TableCellList bricks;

		public BrickList Bricks {
			get { return bricks; }
		}

		public TableRow() {
			bricks = new TableCellList();
		}

		internal void DrawInternal(IGraphics gr, RectangleF rect, float vertPos, BrickAlignment aligment) {
			switch(aligment) {
				case BrickAlignment.Near:
				// None and any unlisted value fall through to left alignment.
				default:
					DrawFromLeft(gr, rect, vertPos);
					break;
				case BrickAlignment.Center:
					DrawCenter(gr, rect, vertPos);
					break;
				case BrickAlignment.Far:
					DrawFromRight(gr, rect, vertPos);
					break;
			}
		}
		private void DrawCenter(IGraphics gr, RectangleF rect, float vertPos) {
			RectangleF newRect = rect;
			// Shifts by half the free width: a 200-wide rect holding 120 of cells starts drawing
			// 40 in.
			newRect.Offset((rect.Width - bricks.Width) / 2, 0);
			DrawFromLeft(gr, newRect, vertPos);
		}
		private void DrawFromRight(IGraphics gr, RectangleF rect, float vertPos) {
			// Cells are placed from rect.Right leftwards in reverse order, and each cell's width
			// is subtracted before it is drawn.
			PointF pt = new PointF(rect.Right, vertPos);
			for (int i = bricks.Count - 1; i >= 0; i--) {
				Brick b = bricks[i];
				RectangleF newRect = b.GetViewRectangle();
				pt.X -= newRect.Width;
				newRect.Location = pt;
				b.DrawInternal(gr, newRect, RectangleF.Empty);
			}
		}
		private void DrawFromLeft(IGraphics gr, RectangleF rect, float vertPos) {
			PointF pt = new PointF(rect.Left, vertPos);
			for(int i = 0; i < bricks.Count; i++) {
				Brick b = bricks[i];
				RectangleF newRect = new RectangleF(pt, b.GetViewRectangle().Size);
				b.DrawInternal(gr, newRect, RectangleF.Empty);
				pt.X += newRect.Width;
			}
		}
		internal void Initialize(PrintingSystem ps) {
			foreach(Brick brick in bricks) {
				// Each cell is re-initialized with its current Rect.
				brick.Initialize(ps, brick.Rect);
			}
		}
	}
}
