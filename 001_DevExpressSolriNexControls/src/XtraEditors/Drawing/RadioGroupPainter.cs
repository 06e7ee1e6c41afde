/*
 * Paints a radio group from its view info. DrawContent draws each item's glyph and caption from
 * the GlyphRects and CaptionRects arrays, and DrawFocusRect marks the selected item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
	/// <summary>
	/// A round glyph and the description for each item, the selected one checked; the focus
	/// rectangle goes round the selected item's caption.
	/// </summary>
	public class RadioGroupPainter : BaseEditPainter {
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			base.DrawContent(info);
			RadioGroupViewInfo vi = info.ViewInfo as RadioGroupViewInfo;
			int selected = vi.SelectedIndex;
			bool disabled = vi.State == ObjectState.Disabled;
			// GlyphRects sets the item count; CaptionRects and Item.Items are indexed with the
			// same i, so they must be at least as long.
			for(int i = 0; i < vi.GlyphRects.Length; i ++) {
				// Inactive is or-ed onto Checked or Normal, so a disabled group still shows which
				// item is selected.
				ButtonState state = (i == selected ? ButtonState.Checked : ButtonState.Normal) | (disabled ? ButtonState.Inactive : 0);
				ControlPaint.DrawRadioButton(info.Graphics, vi.GlyphRects[i], state);
				using(Brush fore = new SolidBrush(disabled ? SystemColors.GrayText : vi.PaintStyle.ForeColor))
					vi.PaintStyle.DrawString(info.Graphics, vi.Item.Items[i].Description, vi.CaptionRects[i], fore);
			}
		}
		protected override void DrawFocusRect(ControlGraphicsInfoArgs info) {
			RadioGroupViewInfo vi = info.ViewInfo as RadioGroupViewInfo;
			int selected = vi.SelectedIndex;
			// Draws nothing when there is no selection (index -1) or when the view info turns the
			// focus off.
			if(!vi.DrawFocusRect || selected < 0) return;
			// Falls back to the glyph when the caption has no rectangle. The rectangle is widened
			// by 1 pixel and shortened by 2 pixels on each side.
			Rectangle r = vi.CaptionRects[selected].IsEmpty ? vi.GlyphRects[selected] : vi.CaptionRects[selected];
			ControlPaint.DrawFocusRectangle(info.Graphics, Rectangle.Inflate(r, 1, -2));
		}
	}
}
