/*
 * Holds the pixel heights used to lay out a printed tree list: column header panel, data row,
 * preview, group footer and summary footer. One InitFrom copies them from an already computed view
 * info; the other measures sample text in each named style on a graphics surface from the tree
 * list, then adds fixed padding. Unless the AutoRowHeight print option is set, row and header
 * heights follow the on-screen layout. NeedsRecalc starts true.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.SolriNex.Controls.XtraTreeList.Printing;
using DevExpress.SolriNex.Controls.XtraTreeList.ViewInfo;
using DevExpress.SolriNex.Controls.Utils;
namespace DevExpress.SolriNex.Controls.XtraTreeList.Printing {
	internal class TreeListPrintInfo {
		public int ColumnPanelHeight, RowHeight, PreviewHeight, RowFooterHeight, FooterHeight;
		public bool NeedsRecalc;
		private TreeList treeList;
		internal TreeListPrintInfo(TreeList treeList) {
			ColumnPanelHeight = RowHeight = PreviewHeight = RowFooterHeight = FooterHeight = 0;
			NeedsRecalc = true;
			this.treeList = treeList;
		}
		internal void InitFrom(TreeListViewInfo vi) {
			ColumnPanelHeight = vi.GetMinColumnPanelHeight();
			RowHeight = vi.RC.minRowHeight;
			// Without AutoRowHeight, the on-screen row and header heights replace the minimum
			// ones.
			if(!treeList.IsSetOption(PrintOptionsFlags.AutoRowHeight)) {
				RowHeight = vi.RowHeight;
				ColumnPanelHeight = vi.ColumnPanelHeight;
			}
			PreviewHeight = vi.RC.previewRowHeight;
			RowFooterHeight = vi.GetFooterPanelHeight(vi.RC.groupFooterCellHeight);
			FooterHeight = vi.GetFooterPanelHeight(vi.SummaryFooterInfo.CellHeight);
		}
		internal void InitFrom(ViewStyleHashtable vs) {
			Graphics g = treeList.CreateGraphics();
			ViewStyle style = vs["HeaderPanel"];
			ColumnPanelHeight = GetMinHeight(g, style) + 6;
			style = vs["Row"];
			RowHeight = GetMinHeight(g, style) + 4 + CellInfo.CellTextIndent;
			if(!treeList.IsSetOption(PrintOptionsFlags.AutoRowHeight)) {
				// Math.Max keeps printed rows and headers from being shorter than on screen.
				RowHeight = Math.Max(RowHeight, treeList.ViewInfo.RowHeight);
				ColumnPanelHeight = Math.Max(ColumnPanelHeight, treeList.ViewInfo.ColumnPanelHeight);
			}
			style = vs["Preview"];
			// For example, with 3 preview lines and a measured line height of 13, this gives 3 *
			// 13 + 4 = 43.
			PreviewHeight = treeList.PreviewLineCount * GetMinHeight(g, style) + 4;
			style = vs["GroupFooter"];
			RowFooterHeight = GetMinHeight(g, style) + 6;
			style = vs["FooterPanel"];
			FooterHeight = GetMinHeight(g, style) + 8;
			g.Dispose();
		}
		private int GetMinHeight(Graphics g, ViewStyle s) {
			// A style missing from the table adds nothing, so that height is only its padding
			// constant.
			if(s == null) return 0;
			return Convert.ToInt32(s.CalcTextSize(g, "Wg", 0).Height);
		}
	}
}
