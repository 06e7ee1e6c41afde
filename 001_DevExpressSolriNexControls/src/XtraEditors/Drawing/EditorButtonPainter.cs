/*
 * Measures and paints editor buttons. EditorButtonObjectInfoArgs holds a button with its style,
 * indent, focus and hotkey options. EditorButtonPainter sizes a button from its caption, image,
 * border width and indent in CalcObjectMinBounds. DrawObject paints in this order: background, hot
 * or pressed tint, border, image, caption and focus rectangle. EditorButtonHelper hands out a new
 * painter for a given border style.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.LookAndFeel;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
	public class EditorButtonObjectInfoArgs : ObjectInfoArgs {
		EditorButton button;
		ViewStyle style, backStyle;
		bool drawFocusRectangle, showHotKeyPrefix;
		Size indent;
		public EditorButtonObjectInfoArgs(EditorButton button, ViewStyle style) {
			this.button = button;
			this.style = style;
			// Mnemonics show unless a caller turns them off.
			this.showHotKeyPrefix = true;
		}
		public EditorButton Button { get { return button; } }
		public ViewStyle Style { get { return style; } set { style = value; } }
		public ViewStyle BackStyle { get { return backStyle; } set { backStyle = value; } }
		public bool DrawFocusRectangle { get { return drawFocusRectangle; } set { drawFocusRectangle = value; } }
		public bool ShowHotKeyPrefix { get { return showHotKeyPrefix; } set { showHotKeyPrefix = value; } }
		public Size Indent { get { return indent; } set { indent = value; } }
		/// <summary>
		/// A style set on the args overrides the button's own; when it is null, the button's style
		/// is used.
		/// </summary>
		internal ViewStyle PaintStyle { get { return style != null ? style : button.Style; } }
	}
	/// <summary>
	/// Draws a button: the style's (gradient) background, a frame after the border style, the
	/// glyph beside the caption, and the focus rectangle. Hot lightens the face, pressed darkens it
	/// and shifts the content by one pixel.
	/// </summary>
	public class EditorButtonPainter : ObjectPainter {
		BorderStyles buttonStyle;
		public EditorButtonPainter(BorderStyles buttonStyle) {
			this.buttonStyle = buttonStyle;
		}
		bool Is3D { get { return buttonStyle == BorderStyles.Default || buttonStyle == BorderStyles.Style3D; } }
		/// <summary>
		/// The 3D frame is 2 pixels wide; other styles take the width of the matching border
		/// painter.
		/// </summary>
		protected virtual int BorderWidth { get { return Is3D ? 2 : BorderHelper.GetPainter(buttonStyle, null).BorderWidth; } }
		Image GetImage(EditorButton button) {
			if(button.Image != null) return button.Image;
			// An index outside the image list gives no image instead of throwing.
			if(button.ImageList != null && button.ImageIndex >= 0 && button.ImageIndex < button.ImageList.Images.Count) return button.ImageList.Images[button.ImageIndex];
			return null;
		}
		StringFormat GetFormat(EditorButtonObjectInfoArgs e) {
			StringFormat sf = e.PaintStyle.StrFormat;
			sf.HotkeyPrefix = e.ShowHotKeyPrefix ? HotkeyPrefix.Show : HotkeyPrefix.Hide;
			return sf;
		}
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
			EditorButtonObjectInfoArgs ee = (EditorButtonObjectInfoArgs)e;
			// An empty caption is not measured and takes no space; Size.Ceiling rounds the
			// measured float size up.
			Size text = ee.Button.Caption.Length == 0 ? Size.Empty : Size.Ceiling(ee.PaintStyle.CalcTextSize(e.Graphics, GetFormat(ee), ee.Button.Caption, 0));
			Image img = GetImage(ee.Button);
			int w = text.Width + (img != null ? img.Width + 2 : 0), h = Math.Max(text.Height, img != null ? img.Height : 0);
			// Adds border, indent and one more pixel on each side. Example: a 30x13 caption, a
			// 16x16 image, a 3D border of 2 and no indent give w = 30 + 16 + 2 = 48, h = 16 and dx
			// = dy = 6, so the result is 54x22.
			int dx = (BorderWidth + ee.Indent.Width + 1) * 2, dy = (BorderWidth + ee.Indent.Height + 1) * 2;
			return new Rectangle(0, 0, w + dx, h + dy);
		}
		public override void DrawObject(ObjectInfoArgs e) {
			EditorButtonObjectInfoArgs ee = (EditorButtonObjectInfoArgs)e;
			Rectangle r = e.Bounds;
			// An empty or negative area draws nothing.
			if(r.Width <= 0 || r.Height <= 0) return;
			Graphics g = e.Graphics;
			ViewStyle style = ee.PaintStyle;
			bool pressed = (e.State & ObjectState.Pressed) != 0, hot = (e.State & ObjectState.Hot) != 0, disabled = (e.State & ObjectState.Disabled) != 0;
			style.FillRectangle(e.Cache, r);
			if(pressed || hot) {
				// Translucent overlays on the style's fill: black at alpha 60 darkens a pressed
				// button, and white at alpha 50 lightens a hot one. When both states are set, the
				// pressed tint is used.
				using(Brush b = new SolidBrush(pressed ? Color.FromArgb(60, Color.Black) : Color.FromArgb(50, Color.White))) g.FillRectangle(b, r);
			}
			DrawBorder(ee, style, pressed);
			// The content area is the bounds less the border and the indent on each side.
			Rectangle content = Rectangle.Inflate(r, -(BorderWidth + ee.Indent.Width), -(BorderWidth + ee.Indent.Height));
			if(pressed) content.Offset(1, 1);
			Image img = GetImage(ee.Button);
			if(img != null) {
				// Far puts the image at the right edge. Near, or any caption, puts it at the left.
				// A centered image with no caption goes to the middle.
				int x = ee.Button.GlyphAlignment == HorzAlignment.Far ? content.Right - img.Width : (ee.Button.GlyphAlignment == HorzAlignment.Near || ee.Button.Caption.Length > 0 ? content.X : content.X + (content.Width - img.Width) / 2);
				e.Cache.Paint.DrawImage(g, img, new Rectangle(x, content.Y + (content.Height - img.Height) / 2, img.Width, img.Height), new Rectangle(Point.Empty, img.Size), !disabled);
				// The caption gets the remaining space, with a 2-pixel gap beside the image.
				if(ee.Button.GlyphAlignment == HorzAlignment.Far) content.Width -= img.Width + 2;
				else { content.X += img.Width + 2; content.Width -= img.Width + 2; }
			}
			using(Brush fore = new SolidBrush(disabled ? SystemColors.GrayText : style.ForeColor))
				style.DrawString(g, ee.Button.Caption, content, style.Font, fore, GetFormat(ee));
			// The focus rectangle lies one pixel inside the border.
			if(ee.DrawFocusRectangle) ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(r, -BorderWidth - 1, -BorderWidth - 1));
		}
		/// <summary>
		/// The default frame is the raised 3D one, sunken while pressed; the others are the border
		/// painters of the same style.
		/// </summary>
		protected virtual void DrawBorder(EditorButtonObjectInfoArgs e, ViewStyle style, bool pressed) {
			// Both Default and Style3D use the system 3D frame.
			if(Is3D) ControlPaint.DrawBorder3D(e.Graphics, e.Bounds, pressed ? Border3DStyle.Sunken : Border3DStyle.Raised);
			else BorderHelper.GetPainter(buttonStyle, null).DrawObject(new BorderObjectInfoArgs(e.Cache, e.Bounds, style, null, e.State));
		}
	}
	public class EditorButtonHelper {
		/// <summary>
		/// Returns a new painter for the given border style on each call.
		/// </summary>
		public static EditorButtonPainter GetPainter(BorderStyles buttonStyle, UserLookAndFeel lookAndFeel) {
			return new EditorButtonPainter(buttonStyle);
		}
	}
}
