using System;
using System.Collections;
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraVerticalGrid.Rows;

namespace DevExpress.SolriNex.Controls.XtraVerticalGrid.ViewInfo {
	/// <summary>
	/// Lays out the grid's visible rows in one band from the client's top left: each row a header
	/// of RowHeaderWidth and the value rectangles the view gives, with the band and cell lines.
	/// A view decides the band width and where the values go.
	/// </summary>
	public abstract class BaseViewInfo {
		public const int invalid_position = -10000;
		VGridControl grid;
		ViewResources rc;
		ViewRects viewRects;
		ViewCalcHelper calcHelper;
		ViewScroller scroller;
		Lines linesInfo;
		ArrayList rowsViewInfo;
		protected BaseViewInfo(VGridControl grid) {
			this.grid = grid;
			rc = new ViewResources(grid);
			viewRects = new ViewRects();
			viewRects.RowIndentWidth = rc.treeButSize.Width + 4;
			calcHelper = new ViewCalcHelper(this);
			scroller = new ViewScroller();
			linesInfo = new Lines();
			rowsViewInfo = new ArrayList();
			Clear();
		}
		public VGridControl Grid { get { return grid; } }
		public ViewResources RC { get { return rc; } }
		public ViewRects ViewRects { get { return viewRects; } }
		public ViewCalcHelper CalcHelper { get { return calcHelper; } }
		public ViewScroller Scroller { get { return scroller; } }
		public Lines LinesInfo { get { return linesInfo; } }
		public ArrayList RowsViewInfo { get { return rowsViewInfo; } }
		public ViewStyleEx FocusedRowStyle { get { return RC["FocusedRow"]; } }
		public virtual int RowHeaderWidth {
			get { return Grid.IsSetOption(ViewOptionsFlags.ShowRows) ? (int)(Grid.RowHeaderWidth * HorzScaleCoeff) : 0; }
		}
		/// <summary>
		/// The laid-out row whose height span holds the point, or null.
		/// </summary>
		public BaseRowViewInfo this[Point pt] {
			get {
				foreach(BaseRowViewInfo ri in RowsViewInfo)
					if(pt.Y >= ri.RowRect.Top && pt.Y < ri.RowRect.Bottom) return ri;
				return null;
			}
		}
		/// <summary>
		/// A size by size square centred in r.
		/// </summary>
		public static Rectangle GetInrect(Rectangle r, int size) {
			return new Rectangle(r.Left + (r.Width - size) / 2, r.Top + (r.Height - size) / 2, size, size);
		}
		public virtual void Clear() {
			LinesInfo.Clear();
			RowsViewInfo.Clear();
			ViewRects.Clear();
		}
		public virtual void CalcViewInfo(Rectangle client) {
			Clear();
			Reset();
			ViewRects.Client = client;
			CalcBandWidth();
			ArrayList rows = new ArrayList();
			AddVisibleRows(Grid.Rows, rows);
			int y = client.Top + RC.hlw;
			for(int i = 0; i < rows.Count; i++) {
				CalcRowViewInfo((BaseRow)rows[i], i + 1 < rows.Count ? (BaseRow)rows[i + 1] : null, y);
				y += RC.rowHeight + RC.hlw;
			}
			Rectangle band = new Rectangle(client.Left, client.Top, ViewRects.BandWidth, y - client.Top);
			ViewRects.BandRects.Add(band);
			AddBandRowsLines(band);
			AddEmptyRects();
		}
		void AddVisibleRows(VGridRows rows, ArrayList list) {
			foreach(BaseRow row in rows) {
				if(!row.Visible) continue;
				list.Add(row);
				if(row.Expanded) AddVisibleRows(row.ChildRows, list);
			}
		}
		/// <summary>
		/// A category row's header takes the whole row; any other row has its values after the header.
		/// </summary>
		void CalcRowViewInfo(BaseRow row, BaseRow nextRow, int y) {
			BaseRowViewInfo ri = new BaseRowViewInfo(row);
			ri.RowRect = GetVisibleRowRectCore(new Rectangle(ViewRects.Client.Left + RC.vlw, y, ViewRects.BandWidth - 2 * RC.vlw, RC.rowHeight));
			Rectangle header = ri.RowRect;
			if(!(row is CategoryRow)) {
				header.Width = RowHeaderWidth;
				for(int i = 0; i < VisibleValuesCount; i++) {
					Rectangle r = GetValueRectCore(i, ri);
					ri.ValuesRects.Add(r);
					LinesInfo.AddLine(new LineInfo(r.Left, r.Bottom, r.Width + RC.vlw, RC.hlw, RC.HorzLineBrush));
					LinesInfo.AddLine(new LineInfo(r.Right, r.Top, RC.vlw, r.Height, RC.VertLineBrush));
				}
			}
			ri.HeaderInfo.Calc(header, this, nextRow, true);
			RowsViewInfo.Add(ri);
		}
		protected abstract void CalcBandWidth();
		/// <summary>
		/// The band's border: top, bottom, left and right lines.
		/// </summary>
		protected virtual void AddBandRowsLines(Rectangle br) {
			LinesInfo.AddLine(new LineInfo(br.Left, br.Top, br.Width, RC.hlw, RC.BandBorderBrush));
			LinesInfo.AddLine(new LineInfo(br.Left, br.Bottom - RC.hlw, br.Width, RC.hlw, RC.BandBorderBrush));
			LinesInfo.AddLine(new LineInfo(br.Left, br.Top, RC.vlw, br.Height, RC.BandBorderBrush));
			LinesInfo.AddLine(new LineInfo(br.Right - RC.vlw, br.Top, RC.vlw, br.Height, RC.BandBorderBrush));
		}
		protected abstract void AddEmptyRects();
		protected abstract void Reset();
		/// <summary>
		/// What lies under a point of the client area: a row's header or one of its values.
		/// </summary>
		public VGridHitTest CalcHitTest(Point pt) {
			if(ViewRects.Client.Contains(pt)) return CalcClientHitTestCore(pt);
			VGridHitTest ht = new VGridHitTest();
			ht.PtMouse = pt;
			return ht;
		}
		protected virtual VGridHitTest CalcClientHitTestCore(Point pt) {
			VGridHitTest ht = new VGridHitTest();
			ht.PtMouse = pt;
			ht.RowInfo = this[pt];
			if(ht.RowInfo == null) return ht;
			if(ht.RowInfo.HeaderInfo.HeaderRect.Contains(pt))
				ht.HitInfoType = HitInfoTypeEnum.HeaderCell;
			foreach(Rectangle r in ht.RowInfo.ValuesRects)
				if(r.Contains(pt)) ht.HitInfoType = HitInfoTypeEnum.ValueCell;
			return ht;
		}
		protected abstract Rectangle GetVisibleRowRectCore(Rectangle rowRect);
		public virtual Rectangle RestoreRowRect(Rectangle rowRect) { return rowRect; }
		protected abstract Rectangle GetValueRectCore(int valueIndex, BaseRowViewInfo ri);
		protected abstract int GetHeader_ValuesSeparatorPosition(Rectangle bandRect);
		public abstract int VisibleValuesCount { get; }
		public abstract bool CanAddCategoryValuesSeparatorLines { get; }
		public abstract bool CanUseFocusedRecordStyle { get; }
		public abstract float HorzScaleCoeff { get; }
	}
	/// <summary>
	/// Sizes, line widths, brushes and styles of the view. A style is made the first time its key
	/// is asked for.
	/// </summary>
	public class ViewResources {
		Hashtable styles;
		public Size treeButSize;
		public int vlw, hlw, separatorWidth, rowHeight;
		public ViewResources(VGridControl grid) {
			styles = new Hashtable();
			treeButSize = new Size(9, 9);
			vlw = hlw = 1;
			separatorWidth = 2;
			rowHeight = grid.Font.Height + 4;
		}
		public Brush VertLineBrush { get { return SystemBrushes.ControlDark; } }
		public Brush HorzLineBrush { get { return SystemBrushes.ControlDark; } }
		public Brush BandBorderBrush { get { return SystemBrushes.ControlDarkDark; } }
		public ViewStyleEx this[object key] {
			get {
				ViewStyleEx style = (ViewStyleEx)styles[key];
				if(style == null) styles[key] = style = new ViewStyleEx(key.ToString());
				return style;
			}
		}
	}
	public class ViewRects {
		public int RowIndentWidth, BandWidth;
		public Rectangle Client;
		public ArrayList BandRects = new ArrayList(), EmptyRects = new ArrayList();
		public void Clear() {
			BandWidth = 0;
			Client = Rectangle.Empty;
			BandRects.Clear();
			EmptyRects.Clear();
		}
	}
	public class ViewScroller {
		public int LeftVisibleRecord;
	}
	/// <summary>
	/// The style and line rules shared by the row headers of one view.
	/// </summary>
	public class ViewCalcHelper {
		BaseViewInfo vi;
		public ViewCalcHelper(BaseViewInfo vi) { this.vi = vi; }
		/// <summary>
		/// An indent under a category takes the category's style; the others take the row's.
		/// </summary>
		public ViewStyleEx GetIndentStyle(BaseRow row, BaseRow indentRow) {
			return indentRow is CategoryRow ? indentRow.RowHeaderStyle : row.RowHeaderStyle;
		}
		public void AddHeaderIndentLines(BaseRowHeaderInfo rh, IndentInfo indent, bool toCategories, bool underline, bool addVertLine) {
			if(underline) rh.AddBottomHorzLine(indent.Bounds, vi);
			if(addVertLine) rh.AddRightVertLine(indent.Bounds, vi);
		}
		public void AddBoundHeaderLines(BaseRowHeaderInfo rh) {
			rh.AddBottomHorzLine(rh.HeaderCellsRect, vi);
		}
	}
}
