/*
 * Draws a caption strip: a background in the active or inactive caption colors, the caption text
 * cut with an ellipsis, and a cross-shaped close item. Its view info sets the strip's height from
 * the font and places a square close item at the right with the caption to its left. A close click
 * counts only when the left button is both pressed and released over the close item. The Office
 * 2000 variant takes the background from the manager's draw parameters and frames the strip while
 * it is not selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Styles;

namespace DevExpress.SolriNex.Controls.XtraBars.Objects {
	/// <summary>
	/// The caption strip of a dock window: its caption and a close item at the right; a click released on the
	/// close item raises CloseItemClick.
	/// </summary>
	public class TitleBarEl : ObjectEl {
		string caption = string.Empty;
		bool selected, closePressed;
		public event EventHandler CloseItemClick;
		/// <summary>
		/// Null becomes an empty string, so drawing always has text to measure.
		/// </summary>
		public string Caption { get { return caption; } set { caption = value == null ? string.Empty : value; OnChanged(); } }
		public bool Selected {
			get { return selected; }
			set {
				if(selected == value) return;
				selected = value;
				OnChanged();
			}
		}
		/// <summary>
		/// This hides the base property with the typed view info that CreateViewInfo below
		/// supplies.
		/// </summary>
		public new TitleBarElViewInfo ViewInfo { get { return base.ViewInfo as TitleBarElViewInfo; } }
		protected override ObjectElViewInfo CreateViewInfo() { return new TitleBarElViewInfo(this); }
		protected override void OnMouseDown(MouseEventArgs e) {
			// The base calls this only for presses inside the strip; the flag records whether the
			// left button went down on the close item.
			closePressed = e.Button == MouseButtons.Left && ViewInfo.CloseItemRect.Contains(e.X, e.Y);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			// The flag is reset on every release, so a press elsewhere followed by a release on
			// the close item is not a click.
			bool click = closePressed && ViewInfo.CloseItemRect.Contains(e.X, e.Y);
			closePressed = false;
			if(click && CloseItemClick != null) CloseItemClick(this, EventArgs.Empty);
		}
		protected virtual Color GetBackColor() { return Selected ? SystemColors.ActiveCaption : SystemColors.InactiveCaption; }
		protected virtual Color GetForeColor() { return Selected ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText; }
		protected override void Draw(GraphicsInfoArgs e) {
			using(SolidBrush back = new SolidBrush(GetBackColor()))
				e.Graphics.FillRectangle(back, ElementRectangle);
			Color fore = GetForeColor();
			// The text stays on one line, centered vertically, with an ellipsis where it is too
			// long.
			TextRenderer.DrawText(e.Graphics, Caption, Font, ViewInfo.CaptionRect, fore,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			Rectangle r = ViewInfo.CloseItemRect;
			// The cross is inset 3 pixels in the close square and drawn as two diagonals with a
			// 2-pixel pen.
			r.Inflate(-3, -3);
			using(Pen pen = new Pen(fore, 2)) {
				e.Graphics.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
				e.Graphics.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
			}
		}
	}
	/// <summary>
	/// A caption line high with room around it; the close item is a square at the right end.
	/// </summary>
	public class TitleBarElViewInfo : ObjectElViewInfo {
		Rectangle captionRect, closeItemRect;
		public TitleBarElViewInfo(TitleBarEl owner) : base(owner) { }
		public override Size CalcSize(ObjectElCalcSizeArgs e) {
			// Height is the font height plus 6, never less than 18: a font 13 high gives 19, one
			// 10 high gives 18.
			return new Size(0, Math.Max(Owner.Font.Height + 6, 18));
		}
		public override void CalcViewInfo() {
			Rectangle r = Owner.ElementRectangle;
			// For a strip at (0,0) of 100x19: size = min(15, 14) = 14, close item at (83, 2, 14,
			// 14), caption from x 3 with width 83 - 0 - 6 = 77, ending 3 pixels before the close
			// item.
			int size = Math.Min(r.Height - 4, 14);
			closeItemRect = new Rectangle(r.Right - size - 3, r.Y + (r.Height - size) / 2, size, size);
			captionRect = new Rectangle(r.X + 3, r.Y, Math.Max(0, closeItemRect.X - r.X - 6), r.Height);
		}
		public Rectangle CaptionRect { get { return captionRect; } }
		public Rectangle CloseItemRect { get { return closeItemRect; } }
	}
	/// <summary>
	/// The Office 2000 title bar: flat, in the manager's caption color when selected and in the menu color
	/// with a dark frame otherwise.
	/// </summary>
	public class DockWindowTitleBarOffice2000El : TitleBarEl {
		BarManager manager;
		public DockWindowTitleBarOffice2000El(BarManager manager) {
			this.manager = manager;
		}
		public BarManager Manager { get { return manager; } }
		protected override Color GetBackColor() {
			return Manager.DrawParameters.GetBackColor(Selected ? BarAppearance.DockWindowCaption : BarAppearance.MainMenu);
		}
		protected override Color GetForeColor() { return Selected ? SystemColors.ActiveCaptionText : SystemColors.ControlText; }
		protected override void Draw(GraphicsInfoArgs e) {
			// The base fill and text come first so the frame drawn when not selected lies on top.
			base.Draw(e);
			if(Selected) return;
			Rectangle r = ElementRectangle;
			e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
		}
	}
}
