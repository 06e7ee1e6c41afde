using System;
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
	/// <summary>
	/// Draws the text part, then each button with the editor-button painter; a button without
	/// caption or image shows the glyph of its Kind (an arrow for Combo, dots for Ellipsis).
	/// </summary>
	public class ButtonEditPainter : TextEditPainter {
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			base.DrawContent(info);
			ButtonEditViewInfo vi = info.ViewInfo as ButtonEditViewInfo;
			foreach(EditorButtonObjectInfoArgs button in vi.ButtonInfos) {
				button.Cache = info.Cache;
				try {
					vi.ButtonPainter.DrawObject(button);
					if(button.Button.Caption.Length == 0 && button.Button.Image == null) DrawKindGlyph(button);
				} finally {
					button.Cache = null;
				}
			}
		}
		protected virtual void DrawKindGlyph(EditorButtonObjectInfoArgs e) {
			Rectangle r = e.Bounds;
			int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
			if((e.State & ObjectState.Pressed) != 0) { cx ++; cy ++; }
			Brush brush = (e.State & ObjectState.Disabled) != 0 ? SystemBrushes.GrayText : SystemBrushes.ControlText;
			if(e.Button.Kind == ButtonPredefines.Combo)
				e.Graphics.FillPolygon(brush, new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) });
			else if(e.Button.Kind == ButtonPredefines.SpinUp || e.Button.Kind == ButtonPredefines.SpinDown) {
				int d = e.Button.Kind == ButtonPredefines.SpinUp ? -1 : 1;
				e.Graphics.FillPolygon(brush, new Point[] { new Point(cx - 4, cy - 2 * d), new Point(cx + 4, cy - 2 * d), new Point(cx, cy + 2 * d) });
			}
			else if(e.Button.Kind == ButtonPredefines.Ellipsis)
				for(int i = -1; i <= 1; i ++) e.Graphics.FillRectangle(brush, cx + i * 3 - 1, cy + 2, 2, 2);
		}
		/// <summary>
		/// b lies whole within a.
		/// </summary>
		protected bool CheckRectangle(Rectangle a, Rectangle b) { return a.Contains(b); }
		/// <summary>
		/// The part of b within a.
		/// </summary>
		protected Rectangle UpdateRectangle(Rectangle a, Rectangle b) { return Rectangle.Intersect(a, b); }
	}
}
