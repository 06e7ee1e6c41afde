/*
 * Paints a check or radio editor from its view info: background, glyph, caption, then a focus
 * rectangle. DrawGlyph picks the glyph from the item: the system radio button for radio items, a
 * self-drawn flat box for Style5, and the system check box otherwise, with the Pressed and
 * Disabled state flags mapped to ButtonState.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
	/// <summary>
	/// Draws the check glyph after CheckStyle (a radio button draws the round glyph), the caption
	/// with its mnemonic, and the focus rectangle round the caption.
	/// </summary>
	public class CheckEditPainter : BaseEditPainter {
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			base.DrawContent(info);
			CheckEditViewInfo vi = info.ViewInfo as CheckEditViewInfo;
			DrawGlyph(info.Graphics, vi);
			// An editor without a caption stops after drawing the glyph.
			if(vi.CaptionRect.IsEmpty) return;
			StringFormat sf = vi.StrFormat;
			// Shows the ampersand mnemonic as an underlined letter instead of printing the
			// ampersand.
			sf.HotkeyPrefix = HotkeyPrefix.Show;
			// Tests for equality, not a flag: a state that is disabled and also carries another
			// flag keeps the fore colour.
			using(Brush fore = new SolidBrush(vi.State == ObjectState.Disabled ? SystemColors.GrayText : vi.PaintStyle.ForeColor))
				vi.PaintStyle.DrawString(info.Graphics, vi.DisplayText, vi.CaptionRect, vi.PaintStyle.Font, fore, sf);
		}
		protected override void DrawFocusRect(ControlGraphicsInfoArgs info) {
			CheckEditViewInfo vi = info.ViewInfo as CheckEditViewInfo;
			if(!vi.DrawFocusRect) return;
			// Without a caption, the rectangle goes round the glyph. With one, it is cut to the
			// text width plus 2; for example, a 120-pixel caption area with text 40 wide gives 42,
			// which Inflate then widens to 44.
			Rectangle r = vi.CaptionRect.IsEmpty ? vi.CheckRect : vi.CaptionRect;
			r.Width = vi.CaptionRect.IsEmpty ? r.Width : Math.Min(r.Width, vi.TextSize.Width + 2);
			ControlPaint.DrawFocusRectangle(info.Graphics, Rectangle.Inflate(r, 1, 0));
		}
		protected virtual void DrawGlyph(Graphics g, CheckEditViewInfo vi) {
			Rectangle r = vi.CheckRect;
			CheckState check = vi.CheckState;
			bool pressed = (vi.State & ObjectState.Pressed) != 0, disabled = vi.State == ObjectState.Disabled;
			if(vi.Item.IsRadioButton || vi.Item.CheckStyle == CheckStyles.Radio) {
				// Both checked and grayed values draw the radio button as checked.
				ButtonState rs = (check != CheckState.Unchecked ? ButtonState.Checked : ButtonState.Normal) | (pressed ? ButtonState.Pushed : 0) | (disabled ? ButtonState.Inactive : 0);
				ControlPaint.DrawRadioButton(g, r, rs);
				return;
			}
			if(vi.Item.CheckStyle == CheckStyles.Style5) {
				DrawFlatGlyph(g, vi, r, check, pressed, disabled);
				return;
			}
			ButtonState bs = (check == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal) | (pressed ? ButtonState.Pushed : 0) | (disabled ? ButtonState.Inactive : 0);
			// The indeterminate state draws the mixed box, with Checked added to its state flags.
			if(check == CheckState.Indeterminate) ControlPaint.DrawMixedCheckBox(g, r, bs | ButtonState.Checked);
			else ControlPaint.DrawCheckBox(g, r, bs);
		}
		/// <summary>
		/// A flat box in the fore colour with a tick, a filled square when grayed; hot doubles the
		/// frame, pressed shades the box.
		/// </summary>
		protected virtual void DrawFlatGlyph(Graphics g, CheckEditViewInfo vi, Rectangle r, CheckState check, bool pressed, bool disabled) {
			Color fore = disabled ? SystemColors.GrayText : vi.PaintStyle.ForeColor;
			if(pressed) {
				// An alpha of 70 out of 255 shades the box lightly in the fore colour.
				using(Brush b = new SolidBrush(Color.FromArgb(70, fore))) g.FillRectangle(b, r);
			}
			using(Pen pen = new Pen(fore)) {
				// Width and height minus one keep the pen's right and bottom lines inside r.
				g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
				if((vi.State & ObjectState.Hot) != 0) g.DrawRectangle(pen, r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3);
			}
			if(check == CheckState.Indeterminate) {
				using(Brush b = new SolidBrush(fore)) g.FillRectangle(b, Rectangle.Inflate(r, -4, -4));
			} else if(check == CheckState.Checked) {
				// The tick uses fixed offsets from r's corner, reaching r.X + 10 and r.Y + 9, so
				// it does not scale with the box.
				using(Pen pen = new Pen(fore, 2)) g.DrawLines(pen, new Point[] { new Point(r.X + 3, r.Y + 6), new Point(r.X + 5, r.Y + 9), new Point(r.X + 10, r.Y + 3) });
			}
		}
	}
}
