/*
 * Paints editors and buttons from view info that is calculated elsewhere. BaseControlPainter.Draw
 * fixes the order of steps (border, content and focus rectangle, or content before border), and
 * subclasses override only single steps: text editors add the display text over the background,
 * and button controls hand their content to an editor-button painter. ControlGraphicsInfoArgs
 * carries the view info together with the graphics cache that every step draws through.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.Utils.Paint;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
	public class ControlGraphicsInfoArgs : GraphicsInfoArgs {
		BaseControlViewInfo viewInfo;
		public ControlGraphicsInfoArgs(BaseControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) : base(cache, bounds) {
			this.viewInfo = viewInfo;
		}
		public BaseControlViewInfo ViewInfo { get { return viewInfo; } }
		public XPaint Paint { get { return Cache.Paint; } }
	}
	/// <summary>
	/// Paints a control from its calculated view info: content (the background from the paint
	/// style), border and focus rectangle.
	/// </summary>
	public class BaseControlPainter {
		public virtual void Draw(ControlGraphicsInfoArgs info) {
			// By default the border is drawn after the content, so the content's fill cannot paint
			// over the frame.
			bool borderLast = IsDrawBorderLast(info);
			if(!borderLast) DrawBorder(info);
			DrawContent(info);
			if(borderLast) DrawBorder(info);
			DrawFocusRect(info);
		}
		protected virtual bool IsDrawBorderLast(ControlGraphicsInfoArgs info) { return true; }
		protected virtual void DrawContent(ControlGraphicsInfoArgs info) {
			info.ViewInfo.PaintStyle.FillRectangle(info.Cache, info.ViewInfo.ClientRect);
		}
		protected virtual void DrawBorder(ControlGraphicsInfoArgs info) {
			BaseControlViewInfo vi = info.ViewInfo;
			vi.BorderPainter.DrawObject(new BorderObjectInfoArgs(info.Cache, vi.Bounds, vi.PaintStyle, null, vi.State));
		}
		protected virtual void DrawFocusRect(ControlGraphicsInfoArgs info) {
			BaseControlViewInfo vi = info.ViewInfo;
			if(vi.Focused && !vi.FocusRect.IsEmpty) ControlPaint.DrawFocusRectangle(info.Graphics, vi.FocusRect);
		}
	}
	public class BaseEditPainter : BaseControlPainter {
		protected override void DrawFocusRect(ControlGraphicsInfoArgs info) {
			// Uses the edit's DrawFocusRect rather than Focused, so the edit's view info decides
			// when the rectangle shows.
			BaseEditViewInfo vi = info.ViewInfo as BaseEditViewInfo;
			if(vi.DrawFocusRect && !vi.FocusRect.IsEmpty) ControlPaint.DrawFocusRectangle(info.Graphics, vi.FocusRect);
		}
		/// <summary>
		/// A frame of the given width drawn inside r.
		/// </summary>
		protected void DrawRectangle(ControlGraphicsInfoArgs info, Brush brush, Rectangle r, int width) {
			// Fills the top, bottom, left and right strips, and the corners are filled twice.
			// Example: r at 0,0 sized 20x10 with width 2 fills rows 0-2 and 8-10 across the full
			// width, and columns 0-2 and 18-20 down the full height.
			info.Graphics.FillRectangle(brush, r.X, r.Y, r.Width, width);
			info.Graphics.FillRectangle(brush, r.X, r.Bottom - width, r.Width, width);
			info.Graphics.FillRectangle(brush, r.X, r.Y, width, r.Height);
			info.Graphics.FillRectangle(brush, r.Right - width, r.Y, width, r.Height);
		}
	}
	/// <summary>
	/// Draws the display text where no inner text box shows it.
	/// </summary>
	public class TextEditPainter : BaseEditPainter {
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			// The background is filled first so that the text is drawn over it.
			base.DrawContent(info);
			BaseEditViewInfo vi = info.ViewInfo as BaseEditViewInfo;
			if(vi.AllowDrawContent) vi.PaintStyle.DrawString(info.Graphics, vi.DisplayText, vi.ContentRect);
		}
	}
	/// <summary>
	/// Draws a button control with its editor-button painter.
	/// </summary>
	public class BaseButtonPainter : BaseControlPainter {
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			BaseButtonViewInfo vi = info.ViewInfo as BaseButtonViewInfo;
			// The button info holds the cache only for this draw and loses it in finally, even if
			// the painter throws, so it never keeps a cache after drawing has ended.
			vi.ButtonInfo.Cache = info.Cache;
			try {
				vi.ButtonPainter.DrawObject(vi.ButtonInfo);
			} finally {
				vi.ButtonInfo.Cache = null;
			}
		}
	}
}
