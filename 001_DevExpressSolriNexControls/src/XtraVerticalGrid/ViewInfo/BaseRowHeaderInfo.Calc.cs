/*
 * Lays out one row header in a fixed order. Indents come first and set IndentBounds, then the
 * expand button, then the caption cells to the right of the indents, and then the lines below the
 * cells. The caption cells need IndentBounds, and the bound lines need HeaderCellsRect.
 */
using System;
using System.Collections;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraVerticalGrid.Rows;

namespace DevExpress.SolriNex.Controls.XtraVerticalGrid.ViewInfo {
	public partial class BaseRowHeaderInfo {
		/// <summary>
		/// Lays out the header in headerRect: one indent per level with the root's leftmost, the
		/// expand button in the row's own indent, the caption after the indents, and their lines.
		/// </summary>
		public virtual void Calc(Rectangle headerRect, BaseViewInfo vi, BaseRow nextRow, bool allowFocus) {
			Clear();
			HeaderRect = headerRect;
			CalcStyles(vi, allowFocus);
			ArrayList indents = CalcIndentsInfo(vi, Row.Level, nextRow);
			int x = HeaderRect.Left;
			// The indent list is read from its end, so its last entry is placed leftmost. Two
			// indents 13 wide from x=0 are placed at 0 and 13, which gives IndentBounds a width of
			// 26.
			for(int i = indents.Count - 1; i >= 0; i--) {
				IndentRectInfo ir = (IndentRectInfo)indents[i];
				AddNextIndentInfo(new IndentInfo(new Rectangle(new Point(x, HeaderRect.Top), ir.Size), ir.Style), ir.ToCategories, ir.Underlined, ir.ToCategories, vi);
				x += ir.Size.Width;
			}
			IndentBounds = new Rectangle(HeaderRect.Left, HeaderRect.Top, x - HeaderRect.Left, HeaderRect.Height);
			// These are reset on every call, so no button from an earlier layout remains when
			// group buttons can't be shown.
			ExpandButtonRect = Rectangle.Empty;
			ExpandButtonStyle = null;
			if(CanShowGroupButtons) {
				CalcExpandButtonRect(vi);
				ExpandButtonStyle = GetExpandButtonStyle(vi);
			}
			// If the indents pass the header's right edge, for example a header 0..20 with indents
			// ending at 26, the width is 0 rather than negative.
			HeaderCellsRect = new Rectangle(IndentBounds.Right, HeaderRect.Top, Math.Max(0, HeaderRect.Right - IndentBounds.Right), HeaderRect.Height);
			CalcRowCaptionsInfo(vi);
			AddBoundHeaderLines(vi);
			FocusRect = GetFocusRect(vi);
		}
		protected virtual RowCaptionInfo CalcCaptionInfo(RowProperties properties, Rectangle captionRect, BaseViewInfo vi) {
			RowCaptionInfo info = new RowCaptionInfo();
			info.Caption = properties.Caption;
			info.CaptionRect = captionRect;
			info.Style = GetCaptionStyle(vi);
			return info;
		}
	}
}
