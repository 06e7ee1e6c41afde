/*
 * Holds the computed layout of one vertical-grid row header: its rectangles, the row and category
 * indent lists, the grid lines to draw, the caption infos and the styles used to paint them. The
 * constructor leaves every rectangle empty and every style null, so the Calc methods must fill
 * them before painting. Indent and line building is handed off to the view info's CalcHelper,
 * which adds entries back into this object's lists. Clear empties only the four lists, so
 * rectangles and styles keep their last values until recalculated.
 */
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using DevExpress.SolriNex.Controls.XtraVerticalGrid.Rows;
using DevExpress.SolriNex.Controls.Utils;

namespace DevExpress.SolriNex.Controls.XtraVerticalGrid.ViewInfo {
    public partial class BaseRowHeaderInfo {
		private BaseRow row;
		private TreeButtonType treeButtonType;
		private ViewStyleEx style, indentStyle, parentRowStyle, expandButtonStyle;
		Indents rowIndents, categoryIndents;
		Lines linesInfo;
		public ArrayList CaptionsInfo;
		public Rectangle HeaderRect, IndentBounds, ExpandButtonRect, HeaderCellsRect, FocusRect;
		public BaseRowHeaderInfo(BaseRow row) {
			this.row = row;
			CaptionsInfo = new ArrayList();
			linesInfo = new Lines();
			rowIndents = new Indents();
			categoryIndents = new Indents();
			HeaderRect = IndentBounds = ExpandButtonRect = HeaderCellsRect = FocusRect = Rectangle.Empty;
			expandButtonStyle = parentRowStyle = indentStyle = style = null;
			treeButtonType = TreeButtonType.TreeViewButton;
		}
		/// <summary>
		/// Empties the caption, line and indent lists so a new calculation does not append to stale
		/// entries; rectangles and styles are left untouched.
		/// </summary>
		protected virtual void Clear() {
			CaptionsInfo.Clear();
			LinesInfo.Clear();
			RowIndents.Clear();
			CategoryIndents.Clear();
		}
		/// <summary>
		/// Takes a strip of the button-place width at the right edge of IndentBounds, spanning its
		/// full height, and fits a rectangle sized by the tree button height inside it.
		/// </summary>
		protected virtual void CalcExpandButtonRect(BaseViewInfo vi) {
			int width = GetButtonPlaceBackgroundWidth(vi);
			Rectangle r = new Rectangle(IndentBounds.Right - width, IndentBounds.Top, width, IndentBounds.Height);
			ExpandButtonRect = BaseViewInfo.GetInrect(r, vi.RC.treeButSize.Height);
			TreeButtonType = TreeButtonType.TreeViewButton;
		}
		/// <summary>
		/// Builds one indent entry per level, levelCount + 1 in all, walking from this row up
		/// through its parents. Category levels are underlined when there is no next row, when the
		/// next row is not deeper, or when rows are hidden; for an ordinary row only the first
		/// entry, which is the row itself, is underlined.
		/// </summary>
		ArrayList CalcIndentsInfo(BaseViewInfo vi, int levelCount, BaseRow nextRow) {
			ArrayList res = new ArrayList();
			BaseRow currRow = Row;
			bool underlined = false, toCategories = false;
			for(int i = levelCount; i > -1; i--) {
				toCategories = currRow is CategoryRow;
				if(toCategories) {
					if(nextRow == null) {
						underlined = true;
					}
					else {
						underlined = (currRow.Level >= nextRow.Level) || !Grid.IsSetOption(ViewOptionsFlags.ShowRows);
					}
				}
				else underlined = i == levelCount;
				res.Add(new IndentRectInfo(new Size(vi.ViewRects.RowIndentWidth, HeaderRect.Height), toCategories, underlined, vi.CalcHelper.GetIndentStyle(Row, currRow)));
				currRow = currRow.Rows.parent;
			};
			return res;
		}
		/// <summary>
		/// Routes the indent into the category or row list and then lets the helper add that
		/// indent's lines to this header.
		/// </summary>
		void AddNextIndentInfo(IndentInfo val, bool toCategories, bool underline, bool addVertLine, BaseViewInfo vi) {
			if(toCategories) CategoryIndents.Add(val);
			else RowIndents.Add(val);
			vi.CalcHelper.AddHeaderIndentLines(this, val, toCategories, underline, addVertLine);
		}
        /// <summary>
        /// Adds a single caption covering the whole header cells area, followed by the vertical
        /// line on its right edge.
        /// </summary>
        protected virtual void CalcRowCaptionsInfo(BaseViewInfo vi) {
            RowCaptionInfo info = CalcCaptionInfo(Row.Properties, HeaderCellsRect, vi);
            CaptionsInfo.Add(info);
            AddRightVertLine(info.CaptionRect, vi);
        }
		protected virtual Rectangle GetFocusRect(BaseViewInfo vi) { return Rectangle.Empty; }
		protected virtual void AddBoundHeaderLines(BaseViewInfo vi) { vi.CalcHelper.AddBoundHeaderLines(this); }
		/// <summary>
		/// The line is r.Height + hlw tall so it also covers the horizontal grid line below the
		/// rectangle; nothing is added when the vertical line width is zero.
		/// </summary>
		public virtual void AddRightVertLine(Rectangle r, BaseViewInfo vi) {
			if(vi.RC.vlw != 0) LinesInfo.AddLine(new LineInfo(r.Right, r.Top, vi.RC.vlw, r.Height + vi.RC.hlw, vi.RC.VertLineBrush));
		}
		public virtual void AddBottomHorzLine(Rectangle r, BaseViewInfo vi) {
			if(vi.RC.hlw != 0) LinesInfo.AddLine(new LineInfo(r.Left, r.Bottom, r.Width, vi.RC.hlw, vi.RC.HorzLineBrush));
		}
		protected virtual ViewStyleEx GetExpandButtonStyle(BaseViewInfo vi) { return vi.RC[ViewStyle.ExpandButton]; }
		/// <summary>
		/// The focused-row style replaces the row's own header style only when focus painting is
		/// allowed and this row is the grid's focused row.
		/// </summary>
		protected virtual void CalcStyles(BaseViewInfo vi, bool allowFocus) {
			ParentRowStyle = Row.RowHeaderStyle;
			Style = allowFocus ? (Row == Grid.FocusedRow ? vi.FocusedRowStyle : ParentRowStyle) : ParentRowStyle;
			IndentStyle = vi.CalcHelper.GetIndentStyle(Row, Row);
		}
		public virtual ViewStyleEx GetCaptionStyle(BaseViewInfo vi) { return Style; }
		protected virtual int GetButtonPlaceBackgroundWidth(BaseViewInfo vi) { return vi.ViewRects.RowIndentWidth; }
		protected virtual bool IncreaseBoundsByLastVertLine { get { return false; } }
		/// <summary>
		/// Group buttons need a row with children, the ShowButtons option, and at least one visible
		/// child row.
		/// </summary>
		protected virtual bool CanShowGroupButtons { 
			get { 
				return Row.HasChildren && Grid.IsSetOption(ViewOptionsFlags.ShowButtons) && Row.ChildRows.VisibleRowsCount > 0; 
			} 
		}
		protected VGridControl Grid { get { return Row.Grid; } }
		protected PaintStyle PaintStyle { get { return Grid.PaintStyle; } }
		public BaseRow Row { get { return row; } }
		public Lines LinesInfo { get { return linesInfo; } }
		public Indents RowIndents { get { return rowIndents; } }
		public Indents CategoryIndents { get { return categoryIndents; } }
        public TreeButtonType TreeButtonType { get { return treeButtonType; } set { treeButtonType = value; } }
		public ViewStyleEx Style { get { return style; } set { style = value; } }
		public ViewStyleEx IndentStyle { get { return indentStyle; } set { indentStyle = value; } }
		public ViewStyleEx ParentRowStyle { get { return parentRowStyle; } set { parentRowStyle = value; } }
		public ViewStyleEx ExpandButtonStyle { get { return expandButtonStyle; } set { expandButtonStyle = value; } }
        public virtual int RightCaptionTextIndent { get { return 0; } }
		/// <summary>
		/// In the Standard paint style the header's visual start moves left to the last row
		/// indent's left edge; otherwise it is the header rectangle's left edge.
		/// </summary>
		public virtual int LeftViewPoint { 
			get { 
				int res = HeaderRect.Left;
				if(PaintStyle == PaintStyle.Standard && RowIndents.Count > 0) res = RowIndents[RowIndents.Count - 1].Bounds.Left;
				return res;
			} 
		}
	}
}
