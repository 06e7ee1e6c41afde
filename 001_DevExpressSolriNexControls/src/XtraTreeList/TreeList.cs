using System;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraTreeList.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraTreeList {
	[Flags]
	public enum PrintOptionsFlags { None = 0, AutoRowHeight = 1, PrintHorzLines = 2, PrintVertLines = 4 }
	/// <summary>
	/// What one indent column of a printed row shows of the tree lines.
	/// </summary>
	public enum RowIndentItem { None, FirstRoot, Root, LastRoot, Parent, Single, NextChild, LastChild }
	/// <summary>
	/// The tree list as far as its printing pieces use it: the styles, the print options and the
	/// heights its view info gives. It does not paint.
	/// </summary>
	public class TreeList : Control {
		ViewStyleHashtable styles;
		TreeListViewInfo viewInfo;
		PrintOptionsFlags printOptions;
		int previewLineCount, rowHeight, columnPanelHeight;
		public TreeList() {
			viewInfo = new TreeListViewInfo(this);
			styles = new ViewStyleHashtable(this);
			foreach(string name in new string[] { "HeaderPanel", "Row", "Preview", "GroupFooter", "FooterPanel" })
				styles[name] = new ViewStyle(name);
			printOptions = PrintOptionsFlags.AutoRowHeight | PrintOptionsFlags.PrintHorzLines | PrintOptionsFlags.PrintVertLines;
			previewLineCount = 3;
			rowHeight = columnPanelHeight = -1;
		}
		public ViewStyleHashtable Styles { get { return styles; } }
		/// <summary>
		/// The view info with its heights calculated from the current styles.
		/// </summary>
		public TreeListViewInfo ViewInfo {
			get {
				if(!viewInfo.IsReady) viewInfo.CalcHeights();
				return viewInfo;
			}
		}
		public PrintOptionsFlags PrintOptions { get { return printOptions; } set { printOptions = value; } }
		public bool IsSetOption(PrintOptionsFlags flag) { return (printOptions & flag) != 0; }
		public int PreviewLineCount { get { return previewLineCount; } set { previewLineCount = value; LayoutChanged(); } }
		/// <summary>
		/// The row height on screen; -1 takes the height of the row style's text.
		/// </summary>
		public int RowHeight { get { return rowHeight; } set { rowHeight = value; LayoutChanged(); } }
		/// <summary>
		/// The column header height on screen; never below the header style's text height.
		/// </summary>
		public int ColumnPanelHeight { get { return columnPanelHeight; } set { columnPanelHeight = value; LayoutChanged(); } }
		internal void OnViewStyleValueChanged(object style) {
			LayoutChanged();
		}
		void LayoutChanged() {
			viewInfo.IsReady = false;
			Invalidate();
		}
	}
	/// <summary>
	/// The tree list's styles by name ("Row", "HeaderPanel", ...); setting one tells the tree list.
	/// </summary>
	public class ViewStyleHashtable : StyleHashTable {
		public ViewStyleHashtable(TreeList dest) : base(dest) { }
		public ViewStyle this[string name] {
			get { return (ViewStyle)base[name]; }
			set { base[name] = value; }
		}
	}
}
