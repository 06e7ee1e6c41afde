using System;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;

namespace DevExpress.SolriNex.Controls.XtraTreeList.ViewInfo {
	/// <summary>
	/// The heights of the tree list's parts on screen, from its styles' fonts.
	/// </summary>
	public class TreeListViewInfo {
		TreeList treeList;
		int rowHeight, columnPanelHeight;
		internal bool IsReady;
		public readonly TreeListResources RC;
		public readonly FooterInfo SummaryFooterInfo;
		public TreeListViewInfo(TreeList treeList) {
			this.treeList = treeList;
			RC = new TreeListResources();
			SummaryFooterInfo = new FooterInfo();
		}
		public int RowHeight { get { return rowHeight; } }
		public int ColumnPanelHeight { get { return columnPanelHeight; } }
		internal void CalcHeights() {
			RC.minRowHeight = TextHeight("Row") + 2 * CellInfo.CellTextIndent;
			RC.previewRowHeight = treeList.PreviewLineCount * TextHeight("Preview") + 2 * CellInfo.CellTextIndent;
			RC.groupFooterCellHeight = TextHeight("GroupFooter") + 2 * CellInfo.CellTextIndent;
			SummaryFooterInfo.CellHeight = TextHeight("FooterPanel") + 2 * CellInfo.CellTextIndent;
			rowHeight = treeList.RowHeight > 0 ? treeList.RowHeight : RC.minRowHeight;
			columnPanelHeight = Math.Max(treeList.ColumnPanelHeight, GetMinColumnPanelHeight());
			IsReady = true;
		}
		public int GetMinColumnPanelHeight() { return TextHeight("HeaderPanel") + 6; }
		/// <summary>
		/// A footer panel holds one row of cells with a 2-pixel margin above and below.
		/// </summary>
		public int GetFooterPanelHeight(int cellHeight) { return cellHeight + 4; }
		int TextHeight(string styleName) {
			ViewStyle style = treeList.Styles[styleName];
			return (style == null ? Control.DefaultFont : style.Font).Height;
		}
	}
	public class TreeListResources {
		public int minRowHeight, previewRowHeight, groupFooterCellHeight;
	}
	public class FooterInfo {
		public int CellHeight;
	}
	public class CellInfo {
		/// <summary>
		/// The space between a cell's edge and its text.
		/// </summary>
		public static int CellTextIndent = 2;
	}
}
