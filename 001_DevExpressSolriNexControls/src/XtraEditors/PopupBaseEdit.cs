using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// An editor with a popup window (CreatePopupForm) under it. The drop-down button, Alt+Down and
	/// F4 open it; while it is open the editor keeps the focus and hands its keys to the popup;
	/// Escape closes it and drops what it holds, Enter, the keys that opened it and a click outside
	/// close it and keep it (OnPopupFormValueChanged takes the popup's ResultValue).
	/// </summary>
	[ToolboxItem(false)]
	public abstract class PopupBaseEdit : ButtonEdit {
		PopupBaseForm popupForm;
		PopupMouseFilter mouseFilter;
		public PopupBaseEdit() { }
		protected override void Dispose(bool disposing) {
			if(disposing) DestroyPopupForm();
			base.Dispose(disposing);
		}
		public override string EditorTypeName { get { return "PopupBaseEdit"; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Properties")]
		public new RepositoryItemPopupBase Properties { get { return base.Properties as RepositoryItemPopupBase; } }
		protected internal new PopupBaseEditViewInfo ViewInfo { get { return base.ViewInfo as PopupBaseEditViewInfo; } }
		protected internal PopupBaseForm PopupForm { get { return popupForm; } }
		[Browsable(false)]
		public bool IsPopupOpen { get { return popupForm != null && popupForm.Visible; } }
		protected abstract PopupBaseForm CreatePopupForm();
		protected virtual bool CanShowPopup { get { return Enabled && !IsDesignMode && Properties.Enabled; } }
		protected virtual bool IsNeedHideCursorOnPopup { get { return false; } }
		/// <summary>
		/// Tab closes the open popup (keeping its value) and moves on.
		/// </summary>
		protected internal virtual bool AllowPopupTabOut { get { return true; } }
		/// <summary>
		/// Turns typed text into the edit value; runs before the popup opens and on validation.
		/// </summary>
		protected virtual void ParseEditorValue() { }
		public void ShowPopup() {
			if(IsPopupOpen || !CanShowPopup) return;
			ParseEditorValue();
			if(popupForm == null) popupForm = CreatePopupForm();
			if(!EditorContainsFocus && CanFocus) Focus();
			popupForm.ShowPopupForm();
			if(IsNeedHideCursorOnPopup && IsMaskBoxAvailable) MaskBox.ReadOnly = true;
			mouseFilter = new PopupMouseFilter(this);
			Application.AddMessageFilter(mouseFilter);
			LayoutChanged();
		}
		/// <summary>
		/// Closes the popup and keeps what it holds.
		/// </summary>
		public void ClosePopup() { ClosePopup(PopupCloseMode.Normal); }
		public virtual void ClosePopup(PopupCloseMode closeMode) {
			if(!IsPopupOpen) return;
			if(mouseFilter != null) Application.RemoveMessageFilter(mouseFilter);
			mouseFilter = null;
			bool popupFocused = popupForm.ContainsFocus;
			popupForm.HidePopupForm();
			if(popupFocused && CanFocus) {
				if(FindForm() != null) FindForm().Activate();
				Focus();
			}
			if(IsMaskBoxAvailable) MaskBox.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle == TextEditStyles.DisableTextEditor;
			bool accept = closeMode != PopupCloseMode.Cancel && !(closeMode == PopupCloseMode.ButtonClick && Properties.CancelPopupInputOnButtonClose);
			if(accept) OnPopupFormValueChanged();
			OnPopupClosed(closeMode);
		}
		/// <summary>
		/// The popup's value is taken.
		/// </summary>
		protected virtual void OnPopupFormValueChanged() {
			IsModified = true;
			EditValue = PopupForm.ResultValue;
		}
		protected virtual void OnPopupClosed(PopupCloseMode closeMode) {
			LayoutChanged();
			UpdateMaskBoxDisplayText();
		}
		void DestroyPopupForm() {
			ClosePopup(PopupCloseMode.Cancel);
			if(popupForm != null) popupForm.Dispose();
			popupForm = null;
		}
		/// <summary>
		/// While the popup is open the box shows what the view info says, which may come from it.
		/// </summary>
		public override void LayoutChanged() {
			base.LayoutChanged();
			if(IsPopupOpen) UpdateMaskBoxDisplayText();
		}
		protected override void OnPressButton(EditorButton button) {
			base.OnPressButton(button);
			if(button.Kind != ButtonPredefines.Combo) return;
			if(IsPopupOpen) ClosePopup(PopupCloseMode.ButtonClick);
			else ShowPopup();
		}
		protected override void OnEditorKeyDown(KeyEventArgs e) {
			if(IsPopupOpen) {
				ProcessPopupKeyDown(e);
				if(e.Handled) return;
			} else if(e.KeyData == Keys.F4 || e.KeyData == (Keys.Down | Keys.Alt)) {
				ShowPopup();
				e.Handled = true;
				return;
			}
			base.OnEditorKeyDown(e);
		}
		/// <summary>
		/// Alt with an arrow comes as a command key, before any key event.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			if(keyData == (Keys.Down | Keys.Alt) || keyData == (Keys.Up | Keys.Alt)) {
				KeyEventArgs e = new KeyEventArgs(keyData);
				OnEditorKeyDown(e);
				if(e.Handled) return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		protected virtual void ProcessPopupKeyDown(KeyEventArgs e) {
			switch(e.KeyData) {
				case Keys.Escape:
					ClosePopup(PopupCloseMode.Cancel);
					e.Handled = true;
					return;
				case Keys.F4:
				case Keys.Down | Keys.Alt:
				case Keys.Up | Keys.Alt:
					ClosePopup(PopupCloseMode.CloseUpKey);
					e.Handled = true;
					return;
				case Keys.Tab:
				case Keys.Tab | Keys.Shift:
					if(AllowPopupTabOut) ClosePopup(PopupCloseMode.Normal);
					else e.Handled = true;
					return;
			}
			PopupForm.ProcessKeyDown(e);
			if(!e.Handled && e.KeyData == Keys.Enter) {
				ClosePopup(PopupCloseMode.Normal);
				e.Handled = true;
			}
		}
		protected override void OnEditorKeyPress(KeyPressEventArgs e) {
			if(IsPopupOpen) {
				PopupForm.ProcessKeyPress(e);
				if(!Properties.AllowInputOnOpenPopup) e.Handled = true;
				if(e.Handled) return;
			}
			base.OnEditorKeyPress(e);
		}
		protected override void OnValidating(CancelEventArgs e) {
			ParseEditorValue();
			base.OnValidating(e);
		}
		/// <summary>
		/// The popup goes when the focus leaves for a window other than the popup.
		/// </summary>
		protected override void OnLeave(EventArgs e) {
			base.OnLeave(e);
			if(IsPopupOpen && !PopupForm.ContainsFocus) ClosePopup(PopupCloseMode.Immediate);
		}
		/// <summary>
		/// Closes the popup when a mouse button goes down on a form's window that is neither the
		/// popup nor the editor (a menu the popup opened leaves it open).
		/// </summary>
		class PopupMouseFilter : IMessageFilter {
			const int WM_LBUTTONDOWN = 0x201, WM_RBUTTONDOWN = 0x204, WM_MBUTTONDOWN = 0x207, WM_NCLBUTTONDOWN = 0xA1;
			PopupBaseEdit edit;
			public PopupMouseFilter(PopupBaseEdit edit) {
				this.edit = edit;
			}
			public bool PreFilterMessage(ref Message m) {
				if(m.Msg != WM_LBUTTONDOWN && m.Msg != WM_RBUTTONDOWN && m.Msg != WM_MBUTTONDOWN && m.Msg != WM_NCLBUTTONDOWN) return false;
				Control target = Control.FromHandle(m.HWnd);
				if(target == null || !(target.TopLevelControl is Form)) return false;
				if(IsWithin(target, edit.PopupForm) || IsWithin(target, edit)) return false;
				edit.ClosePopup(PopupCloseMode.Immediate);
				return false;
			}
			static bool IsWithin(Control target, Control parent) {
				for(; target != null; target = target.Parent)
					if(target == parent) return true;
				return false;
			}
		}
	}
}
