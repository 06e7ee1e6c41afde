/*
 * Holds the option flags, record sizes, focused row and top row collection that the view infos
 * read. By default, rows and buttons are shown, values resize, there is one record, and record and
 * header widths are both 100.
 */
using System;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraVerticalGrid.Rows;

namespace DevExpress.SolriNex.Controls.XtraVerticalGrid {
	[Flags]
	public enum ViewOptionsFlags { None = 0, ShowRows = 1, ShowButtons = 2 }
	[Flags]
	public enum BehaviorOptionsFlags { None = 0, ResizeRowValues = 1 }
	public enum PaintStyle { Standard }
	public enum TreeButtonType { TreeViewButton }
	public enum HitInfoTypeEnum { None, HeaderCell, ValueCell, RecordValueEdge }
	/// <summary>
	/// The vertical grid as far as its view infos use it: rows, options, record sizes and the
	/// focused row. It does not paint.
	/// </summary>
	public class VGridControl : Control {
		VGridRows rows;
		BaseRow focusedRow;
		ViewOptionsFlags viewOptions;
		BehaviorOptionsFlags behaviorOptions;
		PaintStyle paintStyle;
		int recordCount, recordsInterval, recordWidth, rowHeaderWidth;
		public VGridControl() {
			// The top collection has this grid and no parent row, so the Grid lookup of every
			// nested row stops here.
			rows = new VGridRows(this, null);
			viewOptions = ViewOptionsFlags.ShowRows | ViewOptionsFlags.ShowButtons;
			behaviorOptions = BehaviorOptionsFlags.ResizeRowValues;
			paintStyle = PaintStyle.Standard;
			recordCount = 1;
			recordWidth = rowHeaderWidth = 100;
		}
		public VGridRows Rows { get { return rows; } }
		public BaseRow FocusedRow { get { return focusedRow; } set { focusedRow = value; } }
		public ViewOptionsFlags ViewOptions { get { return viewOptions; } set { viewOptions = value; } }
		public BehaviorOptionsFlags BehaviorOptions { get { return behaviorOptions; } set { behaviorOptions = value; } }
		/// <summary>
		/// The result is true if any bit of the flag is on. ShowRows|ShowButtons is true when
		/// either option is set, and None is always false.
		/// </summary>
		public bool IsSetOption(ViewOptionsFlags flag) { return (viewOptions & flag) != 0; }
		public bool IsSetOption(BehaviorOptionsFlags flag) { return (behaviorOptions & flag) != 0; }
		public PaintStyle PaintStyle { get { return paintStyle; } set { paintStyle = value; } }
		public int RecordCount { get { return recordCount; } set { recordCount = value; } }
		/// <summary>
		/// The gap in pixels between neighbouring records; 0 makes them share one vertical line.
		/// </summary>
		public int RecordsInterval { get { return recordsInterval; } set { recordsInterval = value; } }
		public int RecordWidth { get { return recordWidth; } set { recordWidth = value; } }
		/// <summary>
		/// BaseViewInfo scales this width by HorzScaleCoeff, and it uses 0 when ShowRows is off.
		/// </summary>
		public int RowHeaderWidth { get { return rowHeaderWidth; } set { rowHeaderWidth = value; } }
	}
}
