/*
 * Painters for popup forms are layered by inheritance. The base fills the client area and then
 * draws the border. The sizeable painter adds the size grip, and the calculator painter adds a
 * one-pixel separator along the size bar. Every painter expects info.ViewInfo to be already
 * calculated and of its matching view-info type.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.Utils;
using System.Drawing.Imaging;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	public class PopupBaseFormPainter {
		public virtual void Draw(PopupFormGraphicsInfoArgs info) {
			// EndPaint sits in finally so each BeginPaint is matched even if drawing throws.
			info.ViewInfo.BeginPaint();
			try {
				DrawContent(info);
				DrawBorder(info);
			}
			finally { info.ViewInfo.EndPaint(); }
		}
		protected virtual void DrawBorder(PopupFormGraphicsInfoArgs info) {
			info.ViewInfo.BorderPainter.DrawObject(new BorderObjectInfoArgs(info.Cache, info.Bounds, info.ViewInfo.StyleBorder, null, info.ViewInfo.State));
		}
		protected virtual void DrawContent(PopupFormGraphicsInfoArgs info) {
			PopupBaseFormViewInfo vi = info.ViewInfo;
			info.Cache.Paint.FillRectangle(info.Graphics, vi.PaintStyle.BackBrush, vi.ClientRect);
		}
	}
	public class PopupBaseSizeableFormPainter : PopupBaseFormPainter {
		protected override void DrawContent(PopupFormGraphicsInfoArgs info) {
			base.DrawContent(info);
			PopupBaseSizeableFormViewInfo vi = info.ViewInfo as PopupBaseSizeableFormViewInfo;
			if(!vi.ShowSizeBar) return;
			if(vi.ShowSizeGrip) {
				// The grip info holds the cache only for this draw and drops it afterwards, so no
				// paint-time cache outlives the paint.
				vi.GripObjectInfo.Cache = info.Cache;
				vi.GripPainter.DrawObject(vi.GripObjectInfo);
				vi.GripObjectInfo.Cache = null;
			}
		}
	}
	public class PopupCalcEditFormPainter : PopupBaseSizeableFormPainter {
		protected override void DrawContent(PopupFormGraphicsInfoArgs info) {
			base.DrawContent(info);
			PopupCalcEditFormViewInfo vi = info.ViewInfo as PopupCalcEditFormViewInfo;
			if(!vi.ShowSizeBar) return;
			// The separator is inset by CalcBtnIndent on both sides and lies on the inner edge of
			// the bar. For example, content Left 0 and Width 200 with an indent of 3 give a line
			// at x 3 that is 194 wide and 1 high.
			Rectangle r = new Rectangle(vi.ContentRect.Left + vi.CalcBtnIndent, 
				vi.IsTopSizeBar ? vi.SizeBarRect.Bottom - 1 : vi.SizeBarRect.Top, 
				vi.ContentRect.Width - 2 * vi.CalcBtnIndent, 1);
			info.Cache.Graphics.FillRectangle(SystemBrushes.ControlDark, r);
		}
	}
}
