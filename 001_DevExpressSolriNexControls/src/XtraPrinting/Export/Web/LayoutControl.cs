using System;
using System.Collections;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Export.Web {
	/// <summary>
	/// An HTML control and the pixel bounds it takes in the exported layout.
	/// </summary>
	public class LayoutControl {
		Rectangle bounds;
		System.Web.UI.Control control;
		public LayoutControl(Rectangle bounds, System.Web.UI.Control control) {
			this.bounds = bounds;
			this.control = control;
		}
		public Rectangle Bounds { get { return bounds; } }
		public System.Web.UI.Control Control { get { return control; } }
	}
	/// <summary>
	/// The grid that the edges of the layout controls make: a column between each two neighbouring
	/// x edges, a row between each two y edges; each control covers the cells of its bounds.
	/// </summary>
	public class MegaTable {
		int[] xs, ys;
		ArrayList controls = new ArrayList();
		/// <summary>
		/// With fromOrigin the grid starts at (0, 0), keeping the space before the first control;
		/// else it starts at the controls' own top-left edge.
		/// </summary>
		public MegaTable(IList layoutControls, bool fromOrigin) {
			ArrayList x = new ArrayList(), y = new ArrayList();
			if(fromOrigin && layoutControls.Count > 0) {
				x.Add(0);
				y.Add(0);
			}
			foreach(LayoutControl lc in layoutControls) {
				if(lc.Bounds.Width <= 0 || lc.Bounds.Height <= 0) continue;
				controls.Add(lc);
				AddEdge(x, lc.Bounds.Left);
				AddEdge(x, lc.Bounds.Right);
				AddEdge(y, lc.Bounds.Top);
				AddEdge(y, lc.Bounds.Bottom);
			}
			x.Sort();
			y.Sort();
			xs = (int[])x.ToArray(typeof(int));
			ys = (int[])y.ToArray(typeof(int));
		}
		static void AddEdge(ArrayList edges, int value) {
			if(!edges.Contains(value)) edges.Add(value);
		}
		public IList Controls { get { return controls; } }
		public int ColumnCount { get { return Math.Max(0, xs.Length - 1); } }
		public int RowCount { get { return Math.Max(0, ys.Length - 1); } }
		public int GetColumnWidth(int col) { return xs[col + 1] - xs[col]; }
		public int GetRowHeight(int row) { return ys[row + 1] - ys[row]; }
		/// <summary>
		/// The cells a control covers: X and Y are its first column and row.
		/// </summary>
		public Rectangle GetCells(LayoutControl lc) {
			int col = System.Array.BinarySearch(xs, lc.Bounds.Left), row = System.Array.BinarySearch(ys, lc.Bounds.Top);
			return Rectangle.FromLTRB(col, row, System.Array.BinarySearch(xs, lc.Bounds.Right), System.Array.BinarySearch(ys, lc.Bounds.Bottom));
		}
	}
	/// <summary>
	/// Builds the HTML table of a MegaTable: each control in a cell spanning its columns and rows,
	/// empty cells sized to their column and row. A control that overlaps one placed before it is left
	/// out.
	/// </summary>
	public class HtmlTableLayoutBuilder {
		public HtmlTableLayoutBuilder() {
		}
		public HtmlTable BuildLayoutControlTable(MegaTable table) {
			if(table.Controls.Count == 0) return null;
			LayoutControl[,] origins = new LayoutControl[table.RowCount, table.ColumnCount];
			bool[,] taken = new bool[table.RowCount, table.ColumnCount];
			foreach(LayoutControl lc in table.Controls) {
				Rectangle cells = table.GetCells(lc);
				if(!IsFree(taken, cells)) continue;
				for(int row = cells.Top; row < cells.Bottom; row++)
					for(int col = cells.Left; col < cells.Right; col++)
						taken[row, col] = true;
				origins[cells.Top, cells.Left] = lc;
			}
			HtmlTable htmlTable = new HtmlTable();
			htmlTable.CellPadding = 0;
			htmlTable.CellSpacing = 0;
			htmlTable.Border = 0;
			htmlTable.Style["border-collapse"] = "collapse";
			for(int row = 0; row < table.RowCount; row++) {
				HtmlTableRow htmlRow = new HtmlTableRow();
				htmlRow.Height = HtmlConvert.ToHtml(table.GetRowHeight(row));
				for(int col = 0; col < table.ColumnCount; col++) {
					LayoutControl lc = origins[row, col];
					if(lc != null)
						htmlRow.Cells.Add(CreateCell(table, lc));
					else if(!taken[row, col])
						htmlRow.Cells.Add(CreateEmptyCell(table.GetColumnWidth(col)));
				}
				htmlTable.Rows.Add(htmlRow);
			}
			return htmlTable;
		}
		static bool IsFree(bool[,] taken, Rectangle cells) {
			for(int row = cells.Top; row < cells.Bottom; row++)
				for(int col = cells.Left; col < cells.Right; col++)
					if(taken[row, col]) return false;
			return true;
		}
		static HtmlTableCell CreateCell(MegaTable table, LayoutControl lc) {
			Rectangle cells = table.GetCells(lc);
			HtmlTableCell cell = new HtmlTableCell();
			cell.ColSpan = cells.Width;
			if(cells.Height > 1) cell.RowSpan = cells.Height;
			cell.Width = HtmlConvert.ToHtml(lc.Bounds.Width);
			cell.VAlign = "top";
			cell.Controls.Add(lc.Control);
			return cell;
		}
		static HtmlTableCell CreateEmptyCell(int width) {
			HtmlTableCell cell = new HtmlTableCell();
			cell.Width = HtmlConvert.ToHtml(width);
			return cell;
		}
	}
}
