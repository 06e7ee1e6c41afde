/*
 * Works out how a button control is drawn. BaseButtonViewInfo combines focus, mouse-press and
 * key-press flags with hover and enabled state into an ObjectState. It copies style, caption,
 * bounds and that state into an EditorButtonObjectInfoArgs, which the painter chosen in
 * UpdatePainters measures. SimpleButtonViewInfo adds image, glyph alignment and keyboard-cue
 * settings to the same args.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	public class BaseButtonViewInfo : BaseStyleControlViewInfo {
		EditorButtonPainter buttonPainter;
		EditorButtonObjectInfoArgs buttonInfo;
		/// <summary>
		/// These flags are set from outside through IsPressed, IsKeyPressed and Focused, and
		/// UpdateObjectState reads them to build State.
		/// </summary>
		bool isPressed, focused, isKeyPressed;
		public BaseButtonViewInfo(BaseButton owner) : base(owner) {}
		public override void Reset() {
			base.Reset();
			// The old args are replaced by a fresh object with an empty EditorButton, so no
			// caption or image from before the reset carries over.
			buttonInfo = new EditorButtonObjectInfoArgs(new EditorButton(), Style);
			isKeyPressed = focused = isPressed = false;
			ButtonInfo.Style = Style;
		}
		public override bool Focused { 
			get { return focused; }
			set { focused = value; }
		}
		protected virtual void UpdateButtonState(EditorButtonObjectInfoArgs buttonInfo) {
			ObjectState state = State;
			// A default button gets the Selected flag on top of its state, so Normal becomes
			// Normal|Selected, except when disabled or in design mode.
			if(state != ObjectState.Disabled && !OwnerControl.IsDesignMode && OwnerControl.IsDefault)
				state |= ObjectState.Selected;
			buttonInfo.State = state;
		}
		protected virtual void UpdateButton(EditorButtonObjectInfoArgs buttonInfo) {
			buttonInfo.Button.Style.Assign(this.Style);
			buttonInfo.Button.Kind = ButtonPredefines.Glyph;
			buttonInfo.Button.Caption = Caption;
			buttonInfo.Bounds = Bounds;
			buttonInfo.Style = buttonInfo.BackStyle = Style;
			buttonInfo.DrawFocusRectangle = Focused;
			// The state is set last, after style and bounds, and subclasses can override this step
			// to add flags.
			UpdateButtonState(buttonInfo);
		}
		protected override BorderPainter GetBorderPainter() { return new EmptyBorderPainter(); }
		protected override void CalcFocusRect(Rectangle bounds) { 
			// No separate focus rectangle is kept, because focus reaches the painter through
			// DrawFocusRectangle.
			fFocusRect = Rectangle.Empty;
		}
		protected override void CalcContentRect(Rectangle bounds) {
			base.CalcContentRect(Bounds);
			UpdateButton(ButtonInfo);
			// The graphics cache is lent only for the bounds calculation and then cleared, so
			// ButtonInfo holds no cache between calls.
			ButtonInfo.Cache = GInfo.Cache;
			ButtonPainter.CalcObjectBounds(ButtonInfo);
			ButtonInfo.Cache = null;
		}
		public override Size CalcBestFit(Graphics g) {
			// Measuring uses a separate args object, so best-fit sizing leaves ButtonInfo
			// untouched.
			EditorButtonObjectInfoArgs info = new EditorButtonObjectInfoArgs(new EditorButton(), null);
			UpdateButton(info);
			// AddGraphics is paired with ReleaseGraphics in the finally block, so the graphics is
			// released even if measuring throws.
			g = GInfo.AddGraphics(g);
			Size res = new Size(16, 16);
			try {
				info.Cache = GInfo.Cache;
				res = ButtonPainter.CalcObjectMinBounds(info).Size;
			} finally { GInfo.ReleaseGraphics(); }
			return res;
		}
		protected override void UpdatePainters() {
			base.UpdatePainters();
			buttonPainter = EditorButtonHelper.GetPainter(OwnerControl.ButtonStyle, OwnerControl.LookAndFeel);
		}
		protected virtual HorzAlignment GlyphAlignment { get { return HorzAlignment.Near; } }
		protected virtual string Caption { get { return OwnerControl.Text; } }
		public virtual EditorButtonPainter ButtonPainter { get { return buttonPainter; } }
		protected new BaseButton OwnerControl { get { return base.OwnerControl as BaseButton; } }
		public virtual EditorButtonObjectInfoArgs ButtonInfo { get { return buttonInfo; } }
		protected override void UpdateEnabledState() {
			State = ObjectState.Normal;
			// In design mode a disabled control is still drawn as Normal.
			if(!OwnerControl.Enabled && !OwnerControl.IsDesignMode) State = ObjectState.Disabled;
		}
		protected override void UpdateFromOwner() {
			base.UpdateFromOwner();
			UpdateButton(ButtonInfo);
		}
		public virtual bool IsPressed { 
			get { return isPressed; } 
			set { isPressed = value; }
		}
		public virtual bool IsKeyPressed { 
			get { return isKeyPressed; }
			set { isKeyPressed = value;}
		}
		protected override bool UpdateObjectState() {
			// Hot requires the mouse inside Bounds, and a mouse press counts only there, but
			// DownCore or a key press while focused sets Pressed anyway.
			bool overAction = Bounds.Contains(MousePosition);
			ObjectState oldState = State, oldButtonState = ButtonInfo.State;
			Focused = OwnerControl.Focused;
			if(Focused)
				State = ObjectState.Selected;
			else State = ObjectState.Normal;
			// Design mode discards every flag set above, including Selected from focus.
			if(OwnerControl.IsDesignMode) this.State = ObjectState.Normal;
			else if(OwnerControl.Enabled) {
				this.State |= (overAction ? ObjectState.Hot : ObjectState.Normal);
				if((IsPressed && overAction) || OwnerControl.DownCore)
					this.State |= ObjectState.Pressed;
				if(IsKeyPressed && Focused)
					this.State |= ObjectState.Pressed;
			}
			else {
				this.State = ObjectState.Disabled;
			}
			UpdateButtonState(ButtonInfo);
			// A change is reported when either the control state or the button's state moved.
			return this.State != oldState || ButtonInfo.State != oldButtonState;
		}
	}
	public class SimpleButtonViewInfo : BaseButtonViewInfo {
		public SimpleButtonViewInfo(SimpleButton owner) : base(owner) {}
		protected override HorzAlignment GlyphAlignment { get { return OwnerControl.GlyphAlignment; } }
		protected new SimpleButton OwnerControl { get { return base.OwnerControl as SimpleButton; } }
		protected override void UpdateButton(EditorButtonObjectInfoArgs buttonInfo) {
			base.UpdateButton(buttonInfo);
			buttonInfo.ShowHotKeyPrefix = OwnerControl.ShowKeyboardCuesCore;
			buttonInfo.Indent = new Size(2, 1);
			buttonInfo.Button.Kind = ButtonPredefines.Glyph;
			buttonInfo.Button.Caption = Caption;
			buttonInfo.Button.GlyphAlignment = GlyphAlignment;
			// The image, image list and index are all passed through, and the painter decides
			// which one shows.
			buttonInfo.Button.Image = OwnerControl.Image;
			buttonInfo.Button.ImageList = OwnerControl.ImageList;
			buttonInfo.Button.ImageIndex = OwnerControl.ImageIndex;
		}
	}
}
