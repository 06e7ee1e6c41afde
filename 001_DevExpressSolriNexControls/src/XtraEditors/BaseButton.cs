/*
 * Implements push buttons. BaseButton turns mouse presses and Space into pressed flags on its view
 * info and raises Click on a valid release. Each handler sets the flags and then calls
 * UpdateViewInfoState, which repaints when the view info reports a change. Through IButtonControl
 * the button sets its form's DialogResult on click and relays out when it becomes or stops being
 * the default. SimpleButton adds a glyph and a caption, and measures its best fit by calculating
 * the view info first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// A push button: pressed while the left mouse button or Space is held, clicked when released
	/// over it, hot under the mouse. AllowFocus off keeps it from ever taking focus;
	/// FocusOnMouseDown off keeps a click from taking it.
	/// </summary>
	public class BaseButton : BaseStyleControl, IButtonControl {
		BorderStyles buttonStyle;
		bool isDefault, focusOnMouseDown;
		DialogResult dialogResult;
		public BaseButton() {
			// With the standard click turned off, Click comes only from OnMouseUp, OnKeyUp,
			// PerformClick and mnemonics, and the base control does not raise it a second time.
			SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, false);
			buttonStyle = BorderStyles.Default;
			focusOnMouseDown = true;
			dialogResult = DialogResult.None;
		}
		protected override BaseStyleControlViewInfo CreateViewInfo() { return new BaseButtonViewInfo(this); }
		protected override BaseControlPainter CreatePainter() { return new BaseButtonPainter(); }
		protected internal new BaseButtonViewInfo ViewInfo { get { return base.ViewInfo as BaseButtonViewInfo; } }
		[DefaultValue(BorderStyles.Default), Category("Appearance")]
		public BorderStyles ButtonStyle {
			get { return buttonStyle; }
			set {
				if(buttonStyle == value) return;
				buttonStyle = value;
				LayoutChanged();
			}
		}
		[DefaultValue(true)]
		public bool AllowFocus {
			get { return GetStyle(ControlStyles.Selectable); }
			set {
				// Selectable and TabStop are set together, so when this is off the button is
				// skipped both by Tab and by the mouse-down focus.
				SetStyle(ControlStyles.Selectable, value);
				TabStop = value;
			}
		}
		[DefaultValue(true)]
		public bool FocusOnMouseDown { get { return focusOnMouseDown; } set { focusOnMouseDown = value; } }
		/// <summary>
		/// A derived button held down by its own logic shows pressed wherever the mouse is.
		/// </summary>
		protected internal virtual bool DownCore { get { return false; } }
		[Browsable(false)]
		public bool IsDefault { get { return isDefault; } }
		#region IButtonControl
		[DefaultValue(DialogResult.None)]
		public DialogResult DialogResult { get { return dialogResult; } set { dialogResult = value; } }
		public void NotifyDefault(bool value) {
			// Relays out only when the default state actually changes.
			if(isDefault == value) return;
			isDefault = value;
			LayoutChanged();
		}
		public void PerformClick() {
			if(Enabled && Visible) OnClick(EventArgs.Empty);
		}
		#endregion
		protected override void OnClick(EventArgs e) {
			Form form = FindForm();
			// The form's DialogResult is set before Click handlers run. None leaves the form's
			// result untouched.
			if(form != null && DialogResult != DialogResult.None) form.DialogResult = DialogResult;
			base.OnClick(e);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			if(e.Button == MouseButtons.Left) {
				// Focus is taken only when both FocusOnMouseDown and AllowFocus are on; the press
				// itself happens either way.
				if(FocusOnMouseDown && AllowFocus) Focus();
				ViewInfo.IsPressed = true;
				// Capture keeps the button receiving MouseUp even when the mouse is released
				// outside it.
				Capture = true;
			}
			base.OnMouseDown(e);
			UpdateViewInfoState();
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			// Decided before IsPressed is cleared. A release counts only if it is a left button
			// release, the press began on this button, and the pointer is still inside it.
			// Example: press, drag out, release gives no click.
			bool click = e.Button == MouseButtons.Left && ViewInfo.IsPressed && ClientRectangle.Contains(e.X, e.Y);
			if(e.Button == MouseButtons.Left) {
				ViewInfo.IsPressed = false;
				Capture = false;
			}
			UpdateViewInfoState();
			base.OnMouseUp(e);
			// Click comes last, after the pressed state has been repainted and MouseUp handlers
			// have run.
			if(click) OnClick(EventArgs.Empty);
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			// A KeyDown handler that marks Space handled prevents the keyboard press.
			if(e.KeyCode == Keys.Space && !e.Handled) {
				ViewInfo.IsKeyPressed = true;
				UpdateViewInfoState();
			}
		}
		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp(e);
			// Only a Space release that follows a keyboard press on this button counts.
			if(e.KeyCode != Keys.Space || !ViewInfo.IsKeyPressed) return;
			ViewInfo.IsKeyPressed = false;
			UpdateViewInfoState();
			// A KeyUp handler that marks the key handled releases the button without a click.
			if(!e.Handled) OnClick(EventArgs.Empty);
		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			LayoutChanged();
		}
		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			// Losing focus mid-press drops the keyboard press, so a Space release that comes later
			// makes no click.
			ViewInfo.IsKeyPressed = false;
			LayoutChanged();
		}
		protected override bool ProcessMnemonic(char charCode) {
			// Takes effect only when the character is the &-marked mnemonic in Text and the button
			// is enabled and visible.
			if(!IsMnemonic(charCode, Text) || !Enabled || !Visible) return false;
			PerformClick();
			return true;
		}
	}
	/// <summary>
	/// A button with a caption and an optional glyph, from Image or ImageList[ImageIndex].
	/// </summary>
	public class SimpleButton : BaseButton {
		HorzAlignment glyphAlignment;
		Image image;
		ImageList imageList;
		int imageIndex;
		public SimpleButton() {
			glyphAlignment = HorzAlignment.Near;
			// -1 means no image is taken from ImageList.
			imageIndex = -1;
		}
		protected override BaseStyleControlViewInfo CreateViewInfo() { return new SimpleButtonViewInfo(this); }
		protected override Size DefaultSize { get { return new Size(75, 23); } }
		[DefaultValue(HorzAlignment.Near), Category("Appearance")]
		public HorzAlignment GlyphAlignment {
			get { return glyphAlignment; }
			set { glyphAlignment = value; LayoutChanged(); }
		}
		[DefaultValue(null), Category("Appearance")]
		public Image Image {
			get { return image; }
			set { image = value; LayoutChanged(); }
		}
		[DefaultValue(null), Category("Appearance")]
		public ImageList ImageList {
			get { return imageList; }
			set { imageList = value; LayoutChanged(); }
		}
		[DefaultValue(-1), Category("Appearance")]
		public int ImageIndex {
			get { return imageIndex; }
			set { imageIndex = value; LayoutChanged(); }
		}
		protected internal bool ShowKeyboardCuesCore { get { return ShowKeyboardCues; } }
		/// <summary>
		/// The smallest size that shows the caption and glyph whole.
		/// </summary>
		public Size CalcBestFit(Graphics g) {
			// The view info is laid out against the current client area first, because CalcBestFit
			// reads from it.
			ViewInfo.CalcViewInfo(g, ClientRectangle);
			return ViewInfo.CalcBestFit(g);
		}
	}
}
