/*
 * Measures a row of cells placed side by side: the width sums the cells' view widths, the height
 * is the tallest cell, and the origin is (0,0). Cells of 30×10 and 20×15 give 50×15.
 */
using System;
using System.Drawing;

using DevExpress.SolriNex.Controls.XtraPrinting;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Native {
	public class TableCellList : BrickList {
		protected override RectangleF GetBounds() {
			SizeF size = SizeF.Empty;
			foreach(Brick brick in this) {
				SizeF cellSize = brick.GetViewRectangle().Size;
				size.Height = Math.Max(size.Height, cellSize.Height);
				size.Width += cellSize.Width;
			}
			return new RectangleF(PointF.Empty, size);
		}
	}
}
