/*
 * A text editor whose buttons are hit-tested on mouse down. When the editor is not read-only, an
 * enabled button under a left press becomes the view info's PressedButton and is drawn pressed. On
 * mouse up it is clicked only if the release is still over that same button. Click handlers are
 * stored on the Properties repository item, which raises ButtonClick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// A text editor with buttons (Properties.Buttons). A button pressed with the left mouse button
	/// shows pressed while held (OnPressButton) and is clicked when released over it (OnClickButton,
	/// which raises ButtonClick).
	/// </summary>
	[ToolboxItem(true), DefaultEvent("ButtonClick")]
	public class ButtonEdit : TextEdit {
		public ButtonEdit() { }
		public override string EditorTypeName { get { return "ButtonEdit"; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Properties")]
		public new RepositoryItemButtonEdit Properties { get { return base.Properties as RepositoryItemButtonEdit; } }
		protected internal new ButtonEditViewInfo ViewInfo { get { return base.ViewInfo as ButtonEditViewInfo; } }
		[Category("Events")]
		public event ButtonPressedEventHandler ButtonClick {
			add { Properties.ButtonClick += value; }
			remove { Properties.ButtonClick -= value; }
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			if(e.Button != MouseButtons.Left || Properties.ReadOnly) return;
			EditorButtonObjectInfoArgs info = ViewInfo.GetButtonInfoByPoint(new Point(e.X, e.Y));
			if(info == null || !info.Button.Enabled) return;
			ViewInfo.PressedButton = info.Button;
			LayoutChanged();
			OnPressButton(info.Button);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			EditorButton pressed = ViewInfo.PressedButton;
			// Cleared before the base handler runs and before the hit test, so the pressed look
			// goes away whatever the release hits.
			ViewInfo.PressedButton = null;
			base.OnMouseUp(e);
			if(pressed == null) return;
			LayoutChanged();
			EditorButtonObjectInfoArgs info = ViewInfo.GetButtonInfoByPoint(new Point(e.X, e.Y));
			// Moving off the button before releasing cancels the click.
			if(info != null && info.Button == pressed) OnClickButton(pressed);
		}
		protected override void ClearHotPressed() {
			ViewInfo.PressedButton = null;
			base.ClearHotPressed();
		}
		/// <summary>
		/// A press in the text box reaches the editor too (the wheel reaches it by itself).
		/// </summary>
		protected internal override void OnMaskBoxWndProc(ref Message m) {
			const int WM_LBUTTONDOWN = 0x201, WM_LBUTTONDBLCLK = 0x203;
			base.OnMaskBoxWndProc(ref m);
			if(m.Msg != WM_LBUTTONDOWN && m.Msg != WM_LBUTTONDBLCLK) return;
			long lParam = m.LParam.ToInt64();
			// X is the low word and Y the high word of lParam, each cast to short so negative
			// values survive. For example, lParam 0x00140005 with MaskBox at (2,3) gives (7,23) in
			// editor coordinates.
			Point p = new Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF));
			p.Offset(MaskBox.Location);
			OnMouseDown(new MouseEventArgs(MouseButtons.Left, m.Msg == WM_LBUTTONDBLCLK ? 2 : 1, p.X, p.Y, 0));
		}
		protected virtual void OnPressButton(EditorButton button) { }
		protected virtual void OnClickButton(EditorButton button) {
			Properties.RaiseButtonClick(new ButtonPressedEventArgs(button));
		}
	}
}
