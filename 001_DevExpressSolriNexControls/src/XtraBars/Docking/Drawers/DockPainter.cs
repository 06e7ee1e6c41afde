using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Drawers {
	/// <summary>
	/// The default appearances of the docking windows.
	/// </summary>
	public class DockAppearances {
		AppearanceObject panel, sideContainer;
		public DockAppearances() {
			panel = new AppearanceObject();
			panel.BackColor = SystemColors.Control;
			sideContainer = new AppearanceObject();
			sideContainer.BackColor = SystemColors.Control;
		}
		public AppearanceObject Panel { get { return panel; } }
		public AppearanceObject SideContainer { get { return sideContainer; } }
	}
	public class DockPainter {
		WindowPainter windowPainter = new WindowPainter();
		public WindowPainter WindowPainter { get { return windowPainter; } }
	}
	/// <summary>
	/// Draws the frame parts of the docking windows: border, caption with its buttons, tabs,
	/// hide bars and the designer's selection frame.
	/// </summary>
	public class WindowPainter {
		public void DrawBorder(Graphics g, Rectangle r, AppearanceObject appearance) {
			ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised);
		}
		public void DrawCaption(Graphics g, Rectangle r, string text, bool active, CaptionButtonArgs[] buttons, CaptionButtonArgs closeButton) {
			using(Brush b = new SolidBrush(active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption)) g.FillRectangle(b, r);
			Rectangle textRect = r;
			textRect.X += 3;
			textRect.Width -= 3 + buttons.Length * (BaseDockControl.CaptionButtonSize + 2);
			using(StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
			using(Brush b = new SolidBrush(active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText)) {
				sf.LineAlignment = StringAlignment.Center;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				if(textRect.Width > 0) g.DrawString(text, Control.DefaultFont, b, textRect, sf);
			}
			foreach(CaptionButtonArgs button in buttons) DrawCaptionButton(g, button, active, button == closeButton);
		}
		void DrawCaptionButton(Graphics g, CaptionButtonArgs button, bool active, bool close) {
			Rectangle r = button.Bounds;
			if(button.ButtonState != ObjectState.Normal)
				ControlPaint.DrawBorder3D(g, r, button.ButtonState == ObjectState.Pressed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
			r.Inflate(-4, -4);
			using(Pen p = new Pen(active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText, 1.5f)) {
				CaptionToggleButtonArgs toggle = button as CaptionToggleButtonArgs;
				if(toggle != null) {
					// The pin: upright while docked, lying while auto-hidden.
					if(toggle.Switched) {
						g.DrawRectangle(p, r.X + 2, r.Y, r.Width - 4, r.Height / 2);
						g.DrawLine(p, r.X, r.Y + r.Height / 2, r.Right, r.Y + r.Height / 2);
						g.DrawLine(p, r.X + r.Width / 2, r.Y + r.Height / 2, r.X + r.Width / 2, r.Bottom);
					} else {
						g.DrawRectangle(p, r.X + r.Width / 2, r.Y + 2, r.Width / 2, r.Height - 4);
						g.DrawLine(p, r.X + r.Width / 2, r.Y, r.X + r.Width / 2, r.Bottom);
						g.DrawLine(p, r.X, r.Y + r.Height / 2, r.X + r.Width / 2, r.Y + r.Height / 2);
					}
				} else if(close) {
					g.DrawLine(p, r.Left, r.Top, r.Right, r.Bottom);
					g.DrawLine(p, r.Left, r.Bottom, r.Right, r.Top);
				} else
					g.DrawRectangle(p, r);
			}
		}
		public void DrawTab(Graphics g, Rectangle r, string text, bool active, Font font) {
			using(Brush b = new SolidBrush(active ? SystemColors.Window : SystemColors.ControlDark)) g.FillRectangle(b, r);
			g.DrawRectangle(SystemPens.ControlDarkDark, r.X, r.Y, r.Width - 1, r.Height - 1);
			using(StringFormat sf = new StringFormat(StringFormatFlags.NoWrap)) {
				sf.Alignment = sf.LineAlignment = StringAlignment.Center;
				g.DrawString(text, font, active ? SystemBrushes.WindowText : SystemBrushes.ControlLightLight, r, sf);
			}
		}
		public void DrawHideBar(Graphics g, Rectangle r) {
			g.FillRectangle(SystemBrushes.ControlDark, r);
		}
		public void DrawHideBarButton(Graphics g, Rectangle r, string text, bool vertical, bool hot, Font font) {
			g.FillRectangle(hot ? SystemBrushes.Window : SystemBrushes.Control, r);
			g.DrawRectangle(SystemPens.ControlDarkDark, r.X, r.Y, r.Width - 1, r.Height - 1);
			using(StringFormat sf = new StringFormat(StringFormatFlags.NoWrap)) {
				sf.Alignment = sf.LineAlignment = StringAlignment.Center;
				if(!vertical) {
					g.DrawString(text, font, SystemBrushes.ControlText, r, sf);
					return;
				}
				// Turned a quarter round about the button's centre, read from top to bottom.
				GraphicsState state = g.Save();
				g.TranslateTransform(r.X + r.Width / 2f, r.Y + r.Height / 2f);
				g.RotateTransform(90);
				g.DrawString(text, font, SystemBrushes.ControlText, new RectangleF(-r.Height / 2f, -r.Width / 2f, r.Height, r.Width), sf);
				g.Restore(state);
			}
		}
		public void DrawSelectedComponentFrame(Graphics g, bool active, Rectangle r, Color backColor) {
			using(HatchBrush b = new HatchBrush(HatchStyle.Percent50, active ? Color.Black : Color.Gray, backColor))
			using(Pen p = new Pen(b, 3)) g.DrawRectangle(p, r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3);
		}
	}
}
