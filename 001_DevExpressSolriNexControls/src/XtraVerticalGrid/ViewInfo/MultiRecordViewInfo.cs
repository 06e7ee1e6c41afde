/*
 * Lays out a vertical grid that shows several records side by side, each record as one value
 * column after the shared row header column. Record positions come from one step: value width plus
 * the vertical line width, or plus the interval and two line widths when RecordsInterval is set,
 * as used by band width, value rectangles and strip lines. When an interval is set, each record
 * becomes a separate bordered strip and the gaps between strips are added as empty rectangles. The
 * visible value count is computed lazily and cached until Clear or Reset invalidates it.
 */
using System;
using System.Drawing;

using DevExpress.SolriNex.Controls.XtraVerticalGrid.Rows;
using DevExpress.SolriNex.Controls.Utils;

namespace DevExpress.SolriNex.Controls.XtraVerticalGrid.ViewInfo {
    public class MultiRecordViewInfo : BaseViewInfo {
		int visibleValuesCount, commonWidth;
		public MultiRecordViewInfo(VGridControl grid) : base(grid) { }
		public override void Clear() {
			base.Clear();
			visibleValuesCount = -1;
			commonWidth = 0;
		}
		/// <summary>
		/// For example, with a full header width of 100, vlw 1, value width 50, interval 0, four
		/// records and LeftVisibleRecord 1, the result is 100 + 2 + 50 + 2 * 51 = 254, then clipped
		/// to the client width.
		/// </summary>
		protected override void CalcBandWidth() {
			commonWidth = FullRowHeaderWidth + 2 * RC.vlw + RecordValueWidth;
			if(Grid.RecordCount > 1) {
				commonWidth += (Grid.RecordCount - Scroller.LeftVisibleRecord - 1) * (RecordValueWidth + (RecordsInterval == 0 ? RC.vlw : RecordsInterval + 2 * RC.vlw));
			}
			ViewRects.BandWidth = Math.Min(commonWidth, ViewRects.Client.Width);
		}
		/// <summary>
		/// With an interval, the band is split into strips: the first holds the header plus one
		/// value, later ones hold one value and two line widths, each separated by RecordsInterval
		/// and clipped at the band's right edge.
		/// </summary>
		protected override void AddBandRowsLines(Rectangle br) {
			if(RecordsInterval == 0) {
				base.AddBandRowsLines(br);
				return;
			}
			Point p = br.Location;
			Size sizeToSet = new Size(FullRowHeaderWidth + 2 * RC.vlw + RecordValueWidth, br.Height);
			bool withCaptions = true;
			while(p.X < br.Right) {
				if(p.X + sizeToSet.Width > br.Right) sizeToSet.Width = br.Right - p.X;
				AddVertStripLines(new Rectangle(p, sizeToSet), withCaptions);
				p.X += RecordsInterval + sizeToSet.Width;
				sizeToSet.Width = 2 * RC.vlw + RecordValueWidth;
				withCaptions = false;
			}
		}
		/// <summary>
		/// Top and bottom borders span the strip; the caption strip gets a full-height
		/// border-colored left edge, while value strips get an ordinary vertical line inset between
		/// the two horizontal borders.
		/// </summary>
		void AddVertStripLines(Rectangle r, bool withCaptions) {
			if(RC.hlw != 0) {
				LinesInfo.AddLine(new LineInfo(r.Left, r.Top, r.Width, RC.hlw, RC.BandBorderBrush));
				LinesInfo.AddLine(new LineInfo(r.Left, r.Bottom - RC.hlw, r.Width, RC.hlw, RC.BandBorderBrush));
			}
			if(RC.vlw != 0) {
				if(withCaptions)
					LinesInfo.AddLine(new LineInfo(r.Left, r.Top, RC.vlw, r.Height, RC.BandBorderBrush));
				else
					LinesInfo.AddLine(new LineInfo(r.Left, r.Top + RC.hlw, RC.vlw, r.Height - 2 * RC.hlw, RC.VertLineBrush));
			}
		}
		/// <summary>
		/// Each interval gap between records is added as an empty area and trimmed at the client's
		/// right edge, and the loop stops at the first gap that starts beyond it; any space right
		/// of the band is added as well.
		/// </summary>
		protected override void AddEmptyRects() {
			Rectangle band = (Rectangle)ViewRects.BandRects[0];
			if(RecordsInterval > 0) {
				int l = band.Left + 2 * RC.vlw + FullRowHeaderWidth + RecordValueWidth;
				for(int i = 0; i < Grid.RecordCount - 1; i++) {
					Rectangle rectNext = new Rectangle(l, ViewRects.Client.Top, RecordsInterval, ViewRects.Client.Height);
					if(rectNext.Right > ViewRects.Client.Right) {
						if(rectNext.Left > ViewRects.Client.Right) break;
						rectNext.Width -= rectNext.Right - ViewRects.Client.Right;
					}
					ViewRects.EmptyRects.Add(rectNext);
					l += RecordValueWidth + RecordsInterval + 2 * RC.vlw;
				}
			}
			if(band.Right < ViewRects.Client.Right) {
				ViewRects.EmptyRects.Add(new Rectangle(band.Right, band.Top, ViewRects.Client.Right - band.Right, ViewRects.Client.Height));
			}
		}
		/// <summary>
		/// Only invalidates the cached visible value count; commonWidth is kept.
		/// </summary>
		protected override void Reset() {
			visibleValuesCount = -1;
		}
		/// <summary>
		/// When value resizing is allowed, a point within 2 pixels of the first value column's
		/// right edge, measured on the first row, is reported as a record value edge.
		/// </summary>
		protected override VGridHitTest CalcClientHitTestCore(Point pt) {
			if(RowsViewInfo.Count > 0 && Grid.IsSetOption(BehaviorOptionsFlags.ResizeRowValues)) {
				BaseRowViewInfo ri = (BaseRowViewInfo)RowsViewInfo[0];
				int l = ri.RowRect.Left + FullRowHeaderWidth + RecordValueWidth + RC.vlw;
				if(Math.Abs(pt.X - l) <= 2) {
					VGridHitTest htCore = new VGridHitTest();
					htCore.PtMouse = pt;
					htCore.HitInfoType = HitInfoTypeEnum.RecordValueEdge;
					htCore.RowInfo = this[pt];
					return htCore;
				}
			}
			return base.CalcClientHitTestCore(pt);
		}
		/// <summary>
		/// Widens the row by one vertical line width when the full content is wider than the row;
		/// RestoreRowRect undoes this under the same width test.
		/// </summary>
		protected override Rectangle GetVisibleRowRectCore(Rectangle rowRect) { 
			if(commonWidth - 2 * RC.vlw > rowRect.Width) rowRect.Width += RC.vlw;
			return rowRect;
		}
		public override Rectangle RestoreRowRect(Rectangle rowRect) {
			if(commonWidth - 2 * RC.vlw > rowRect.Width) {
				rowRect.Width -= RC.vlw;
				return rowRect;
			}
			return base.RestoreRowRect(rowRect);
		}
		/// <summary>
		/// For example, with full header width 100, value width 50, interval 10 and vlw 1, the step
		/// is 62, so value index 2 starts at row left + 224.
		/// </summary>
		protected override Rectangle GetValueRectCore(int valueIndex, BaseRowViewInfo ri) {
			int l = ri.RowRect.Left + FullRowHeaderWidth + valueIndex * (RecordValueWidth + (RecordsInterval == 0 ? RC.vlw : RecordsInterval + 2 * RC.vlw));
			return new Rectangle(l, ri.RowRect.Top, RecordValueWidth, ri.RowRect.Height);
		}
		/// <summary>
		/// Points at the middle of the separator that follows the header and its vertical line;
		/// there is no separator when rows are hidden.
		/// </summary>
		protected override int GetHeader_ValuesSeparatorPosition(Rectangle bandRect) {
			if(!Grid.IsSetOption(ViewOptionsFlags.ShowRows)) return invalid_position;
			return bandRect.Left + RowHeaderWidth + RC.vlw + RC.separatorWidth / 2;
		}
		public override int VisibleValuesCount {
			get {
				if(visibleValuesCount == -1) visibleValuesCount = CalcVisibleValuesCount();
				return visibleValuesCount;
			}
		}
		/// <summary>
		/// Divides the space after the header and one interval by the value width plus interval,
		/// rounding up a partial column: a client width of 400, header 100 and interval 10 gives
		/// 290 / 60, so 5. The result is clamped to at least 1 and to the records from
		/// LeftVisibleRecord onward.
		/// </summary>
		int CalcVisibleValuesCount() {
			if(ViewRects.Client.IsEmpty) return 0;
			int w = ViewRects.Client.Width - RowHeaderWidth - RecordsInterval;
			if(w < 0) return 0;
			int count = w / (RecordValueWidth + RecordsInterval);
			if(count * (RecordValueWidth + RecordsInterval) < w) count++;
			return Math.Max(1, Math.Min(count, Grid.RecordCount - Scroller.LeftVisibleRecord));
		}
		public int RecordsInterval {
			get { return Grid.RecordsInterval; }
		}
		public override bool CanAddCategoryValuesSeparatorLines {
			get { return RecordsInterval > 0; }
		}
		public override bool CanUseFocusedRecordStyle {
			get { return Grid.RecordCount > 1; }
		}
		public override float HorzScaleCoeff {
			get { return 1f; }
		}
		public virtual int RecordValueWidth {
			get { return Grid.RecordWidth; }
		}
		/// <summary>
		/// Zero when rows are hidden, so value columns then start at the row's left edge.
		/// </summary>
		public int FullRowHeaderWidth {
			get {
				if(!Grid.IsSetOption(ViewOptionsFlags.ShowRows)) return 0;
				return Grid.RowHeaderWidth + RC.separatorWidth; 
			}
		}
    }
}
