/*
 * Paints a list box's content from the layout that BaseListBoxViewInfo has computed. DrawContent
 * fills the background and then walks VisibleItems under a clip set to the content rectangle. Each
 * item is first offered to the owner's DrawItem event. Only if no handler sets Handled does the
 * default drawing run, with a highlight bar and focus rectangle for selected items. Derived
 * painters can override any of these steps.
 */
using System; 
using System.Drawing;
using System.Windows.Forms;

using DevExpress.SolriNex.Controls;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Paint;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
	public class BasePainterListBox : BaseControlPainter {
		/// <summary>
		/// Pixels trimmed from each horizontal side of an item's text rectangle before drawing the
		/// text.
		/// </summary>
		protected const int fHorzTextIndent = 2;
		protected override void DrawContent(ControlGraphicsInfoArgs info){
			info.Graphics.FillRectangle(info.ViewInfo.Style.BackBrush, info.ViewInfo.ContentRect);
			DrawVisibleItems(info);
		}
		protected virtual void DrawVisibleItems(ControlGraphicsInfoArgs info){ 
			// The previous clip is saved and restored at the end, so the clip to ContentRect does
			// not leak into later painting on the same Graphics.
			Region oldClip = info.Graphics.Clip;
			BaseListBoxViewInfo viewInfo = info.ViewInfo as BaseListBoxViewInfo;
			info.Graphics.SetClip(info.ViewInfo.ContentRect);
			// At design time an empty list shows the component's site name, so the control stays
			// visible on the designer surface.
			if (viewInfo.IsDesignMode && viewInfo.VisibleItems.Count == 0) {
				viewInfo.Style.DrawString(info.Graphics, 
					viewInfo.ControlName, viewInfo.ContentRect, viewInfo.Style.Font, 
					viewInfo.ItemForeBrush, viewInfo.ItemStrFormat);
			}
			else {
				for(int i = 0; i < viewInfo.VisibleItems.Count; i ++) {
					DrawItem(info, (BaseListBoxViewInfo.ItemInfo)viewInfo.VisibleItems[i]);
				}
			}
			info.Graphics.Clip = oldClip;
			oldClip.Dispose();
		}
		/// <summary>
		/// Handlers see the same event args that DrawItemCore later reads. They can take over
		/// drawing by setting Handled, or swap in another Style that the default drawing then uses.
		/// </summary>
		protected void DrawItem(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo) {
			ListBoxDrawItemEventArgs e = CreateDrawItemEventArgs(info, itemInfo);
			((BaseListBoxViewInfo)info.ViewInfo).CustomDrawItem(e);
			if (e.Handled) return;
			DrawItemCore(info, itemInfo, e);
		}
		protected virtual void DrawItemCore(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e) {
			// Worked example: a TextRect at x=10 with width 100 becomes x=12 with width 96. The
			// height is unchanged.
			Rectangle textBounds = Rectangle.Inflate(itemInfo.TextRect, -fHorzTextIndent, 0);
			BaseListBoxViewInfo viewInfo = info.ViewInfo as BaseListBoxViewInfo;
			e.Style.FillRectangle(info.Cache, itemInfo.Bounds);
			// Selected items get the system highlight bar with HighlightText when enabled.
			// Disabled ones keep the view info's foreground brush, which UpdateFromOwner sets to
			// GrayText.
			if ((itemInfo.State & DrawItemState.Selected) != 0) {
				DrawItemBar(info, itemInfo);
				Utils.Paint.XPaint.Graphics.DrawString(info.Graphics, 
					itemInfo.Text, e.Style.Font,
					viewInfo.Enabled ? SystemBrushes.HighlightText : viewInfo.ItemForeBrush, 
					textBounds, 
					viewInfo.ItemStrFormat);
			}
			else {
				e.Style.DrawString(info.Graphics, 
				itemInfo.Text, textBounds, e.Style.Font, 
					viewInfo.Enabled ? e.Style.ForeBrush : viewInfo.ItemForeBrush, 
					viewInfo.ItemStrFormat);
			}
		}
		protected virtual void DrawItemBar(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo) {
			DrawBar(info, itemInfo.TextRect, (itemInfo.State & DrawItemState.Focus) != 0);
		}
		protected virtual void DrawBar(ControlGraphicsInfoArgs info, Rectangle barBounds, bool focused) {
			info.Graphics.FillRectangle(SystemBrushes.Highlight, barBounds);
			// The focus rectangle uses the inverted highlight colour so it shows against the bar.
			if (focused) Utils.Paint.XPaint.Graphics.DrawFocusRectangle(info.Graphics, barBounds, SystemColors.Highlight, BaseListBoxViewInfo.GetContrastColor(SystemColors.Highlight));
		}
		protected virtual ListBoxDrawItemEventArgs CreateDrawItemEventArgs(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo) {
			return new ListBoxDrawItemEventArgs(
				info.Graphics,
				info.ViewInfo.Style,
				itemInfo.Bounds,
				itemInfo.Item, 
				itemInfo.Index, 
				itemInfo.State
				);
		}

	}
}
