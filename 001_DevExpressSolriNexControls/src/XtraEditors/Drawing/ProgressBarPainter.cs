/*
 * Paints a progress bar editor. The view info's progress painter draws the indicator, and an
 * optional title is then drawn over the content rectangle. The border comes from the base editor
 * painting unless the border painter is the XP progress bar border painter, which paints through
 * the same progress info stretched to the whole editor bounds.
 */
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
public class ProgressBarPainter : BaseEditPainter {
	protected override bool IsDrawBorderLast(ControlGraphicsInfoArgs info) {
		ProgressBarViewInfo vi = info.ViewInfo as ProgressBarViewInfo;
		// The XP border painter is reported as not drawn last; every other border painter is.
		if(vi.BorderPainter is WindowsXPProgressBarBorderPainter)
			return false;
		return true;
	}
	protected override void DrawContent(ControlGraphicsInfoArgs info) {
		ProgressBarViewInfo vi = info.ViewInfo as ProgressBarViewInfo;
		// The cache is attached only while the indicator draws and is cleared straight after.
		vi.ProgressInfo.Cache = info.Cache;
		vi.ProgressPainter.DrawObject(vi.ProgressInfo);
		vi.ProgressInfo.Cache = null;
		// The title needs both ShowTitle and a non-empty display text.
		if(vi.Item.ShowTitle && vi.DisplayText.Length > 0) {
			info.Paint.DrawString(info.Graphics, vi.DisplayText, vi.PaintStyle.Font, vi.PaintStyle.ForeBrush, vi.ContentRect, vi.StrFormat);
		}
	}
	protected override void DrawBorder(ControlGraphicsInfoArgs info) {
		ProgressBarViewInfo vi = info.ViewInfo as ProgressBarViewInfo;
		Rectangle progressBounds = vi.ProgressInfo.Bounds;
		if(vi.BorderPainter is WindowsXPProgressBarBorderPainter) {
			// The XP painter draws from the progress info, so its bounds are widened to the editor
			// bounds for this call. The finally block restores them, so the indicator keeps its
			// own layout even if drawing throws.
			vi.ProgressInfo.Cache = info.Cache;
			vi.ProgressInfo.Bounds = info.Bounds;
			try {
				vi.BorderPainter.DrawObject(vi.ProgressInfo);
			} finally {
				vi.ProgressInfo.Cache = null;
				vi.ProgressInfo.Bounds = progressBounds;
			}
		} else base.DrawBorder(info);
	}
}
}
