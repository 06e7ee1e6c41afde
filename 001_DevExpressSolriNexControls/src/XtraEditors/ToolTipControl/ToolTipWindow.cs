/*
 * Shows a hint in a borderless, topmost window that does not take activation. ShowHint stores the
 * text, icon and style, measures the text no wider than MaxTextWidth to size the window, then
 * moves it and repaints it. OnPaint draws the background, a one-pixel frame, the icon and the
 * text, and it reads only what the last ShowHint stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.XtraEditors.ToolTipControl {
	/// <summary>
	/// The borderless topmost window a ToolTipController shows: the icon, then the text at most
	/// MaxTextWidth wide, painted from the style (the system tooltip colours without one).
	/// </summary>
	public class ToolTipWindow : Form {
		public const int MaxTextWidth = 240;
		string text;
		Icon icon;
		ViewStyle style;
		public ToolTipWindow() {
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}
		/// <summary>
		/// Showing the hint must not take focus away from the window the user is working in.
		/// </summary>
		protected override bool ShowWithoutActivation { get { return true; } }
		public string HintText { get { return text; } }
		ViewStyle PaintStyle {
			get {
				// When no style was given, a new fallback style is built on every read, so
				// measuring and painting both use the system tooltip colours with word wrap.
				if(style != null) return style;
				ViewStyle s = new ViewStyle("WindowToolTip");
				s.BackColor = SystemColors.Info;
				s.ForeColor = SystemColors.InfoText;
				s.WordWrap = WordWrap.Wrap;
				return s;
			}
		}
		/// <summary>
		/// The icon is drawn 16 pixels wide with a 4-pixel gap before the text; with no icon, no
		/// room is kept.
		/// </summary>
		int IconWidth { get { return icon == null ? 0 : 16 + 4; } }
		public void ShowHint(string text, Icon icon, ViewStyle style, Point location) {
			this.text = text;
			this.icon = icon;
			this.style = style;
			Size textSize;
			using(Graphics g = CreateGraphics()) textSize = Size.Ceiling(PaintStyle.CalcTextSize(g, text, MaxTextWidth));
			// Example: text measured 100 by 15 with an icon gives 100 + 20 + 14 = 134 by max(15,
			// 16) + 8 = 24; without an icon it gives 114 by 23.
			Size = new Size(textSize.Width + IconWidth + 14, Math.Max(textSize.Height, icon == null ? 0 : 16) + 8);
			Location = location;
			Invalidate();
			// Show is called only while hidden, so a hint already on screen is moved and repainted
			// in place.
			if(!Visible) Show();
		}
		protected override void OnPaint(PaintEventArgs e) {
			ViewStyle s = PaintStyle;
			Rectangle r = ClientRectangle;
			using(GraphicsCache cache = new GraphicsCache(e.Graphics)) s.FillRectangle(cache, r);
			// An empty BorderColor falls back to the window-frame system colour; the -1 keeps the
			// right and bottom edges inside the client area.
			using(Pen pen = new Pen(s.BorderColor.IsEmpty ? SystemColors.WindowFrame : s.BorderColor)) e.Graphics.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
			if(icon != null) e.Graphics.DrawIcon(icon, new Rectangle(5, 4, 16, 16));
			// The text starts after the icon and keeps 4 pixels inside the top and bottom edges.
			s.DrawString(e.Graphics, text, new Rectangle(5 + IconWidth, 4, r.Width - 8 - IconWidth, r.Height - 8));
		}
	}
}
