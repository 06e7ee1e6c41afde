/*
 * A page header or footer brick that stacks TableRow rows vertically. When the printing system is
 * set, each row's cells are initialized, and Size becomes the summed row heights by the width of
 * the widest row. Drawing places rows top to bottom, each aligned by Alignment.
 */
using System;
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	using DevExpress.SolriNex.Controls.XtraPrinting.Native;

	public class PageTableBrick : PageCustomBrick {
		private TableRowCollection rows;

		public TableRowCollection Rows {
			get { return rows; }
		}

		public PageTableBrick() {
			rows = new TableRowCollection();
		}

		protected override void OnSetPrintingSystem() {
			foreach(TableRow row in rows) {
				row.Initialize(ps);
				// Bounds are invalidated after Initialize so that UpdateSize measures the
				// initialized cells.
				row.Bricks.InvalidateBounds();
			}
			UpdateSize();
		}
		protected internal override void DrawInternal(IGraphics gr, RectangleF rect, RectangleF parentRect) {
			float vertPos = rect.Top;
			foreach(TableRow row in rows) {
				row.DrawInternal(gr, rect, vertPos, Alignment);
				vertPos += row.Bricks.Height;
			}
		}

		[Obsolete("Please use Rows.AddRow method instead")]
		public TableRow AddRow() {
			return rows.AddRow();
		}

		public void UpdateSize() {
			SizeF size = SizeF.Empty;
			foreach(TableRow row in rows) {
				SizeF rowSize = row.Bricks.Size;
				size.Height += rowSize.Height;
				size.Width = Math.Max(size.Width, rowSize.Width);
			}
			Size = size;
		}
	}
}
