/*
 * Acts as the mask text box inside a TextEdit, forwarding mouse state, needed-key checks and
 * window messages to that owner. SetEditValue can bypass the mask for one call by setting
 * ignoreMask, which IsEmptyMask reads and which is reset afterwards.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Mask;

	namespace DevExpress.SolriNex.Controls.XtraEditors {
	[ToolboxItem(false)]
	public class TextBoxMaskBox : MaskBox {
		TextEdit ownerEdit;
		public TextBoxMaskBox(TextEdit ownerEdit) {
			ignoreMask = false;
			this.ownerEdit = ownerEdit;
			AutoSize = false;
			Multiline = false;
		}
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}
		protected override bool ProcessKeyEventArgs(ref Message m) {
			// While base processing handles message 0x286, imeChar is raised. IsIMEProcessing is
			// therefore true only during that call, and the finally block restores the count even
			// if processing throws.
			bool isImeChar = m.Msg == 0x286;
			bool result = false;
			try {
				if(isImeChar) imeChar ++;
				result = base.ProcessKeyEventArgs(ref m);
			} finally {
				if(isImeChar) imeChar --;
			}
			return result;
		}

		protected internal bool IsIMEProcessing {
			get { return imeChar != 0; }
		}
		private void UpdateSelection() {
			// Sets TextBox's non-public selectionSet field through reflection before focus
			// handling runs; if the field is not found, nothing is changed.
			FieldInfo field = typeof(TextBox).GetField("selectionSet", BindingFlags.NonPublic
				| BindingFlags.SetField | BindingFlags.Instance);
			if(field != null) {
				field.SetValue(this, true);
			}
		}
		protected override void OnGotFocus(EventArgs e) {
			UpdateSelection();
			base.OnGotFocus(e);
		}
		bool ignoreMask = false;

		int imeChar = 0;

		protected override bool IsEmptyMask {
			get {
				// The mask counts as empty while ignoreMask is set or when the owner's properties
				// use the display format.
				if(ignoreMask) return true;
				if(OwnerEdit != null && OwnerEdit.Properties.IsUseDisplayFormat) return true;
				return base.IsEmptyMask;
			}
		}
		public virtual TextEdit OwnerEdit { get { return ownerEdit; } }
		/// <summary>
		/// Events stay locked for the whole call, and ignoreMask is cleared in finally. If the old
		/// selection covered the whole old text, such as start 0 and length 5 over "12:30", or was
		/// -1/-1, everything is selected again after the text is replaced. That reselection happens
		/// only when a handle exists and the owner is neither loading nor in design mode.
		/// </summary>
		public virtual void SetEditValue(object editValue, string displayText, bool ignoreMask) {
			LockEvents();
			try {
				this.ignoreMask = ignoreMask;
				if(ignoreMask && Text != displayText || EditValue != displayText || !ignoreMask && !IsEmptyMask) {
					bool selectAll = false;
					string oldValue = this.EditValue;
					int selectionStart = this.SelectionStart;
					int selectionLength = this.SelectionLength;
					this.EditValue = displayText;
					if(selectionStart == 0 && selectionLength == oldValue.Length || selectionStart == -1 && selectionLength == -1)
						selectAll = true;
					if(!OwnerEdit.IsLoading && !OwnerEdit.IsDesignMode && IsHandleCreated) {
						if(selectAll) SelectAll();
					}
				}
			} finally {
				this.ignoreMask = false;
				UnlockEvents();
			}
		}
		protected override void CreateHandle() {
			try {
				base.CreateHandle();
			} catch {
				// A failure to create the handle is swallowed only when the owner is a grid
				// in-place editor; otherwise it is rethrown.
				if(OwnerEdit == null || OwnerEdit.InplaceType != InplaceType.Grid) throw;
			}
		}
		public override bool IsNeededKey(Keys keyData) {
			if(OwnerEdit != null) return OwnerEdit.IsNeededKey(new KeyEventArgs(keyData));
			return base.IsNeededKey (keyData);
		}
		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
			if(OwnerEdit != null) OwnerEdit.MouseHere = true;
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			if(OwnerEdit != null) OwnerEdit.CheckMouseHere();
		}
		protected override bool ProcessDialogKey(Keys keyData) {
			// Ctrl+Tab goes to the owner's dialog-key handling only for a grid in-place owner
			// whose properties do not claim the key.
			if((keyData & Keys.KeyCode) == Keys.Tab &&
				(keyData & Keys.Modifiers) == Keys.Control &&
				!OwnerEdit.Properties.IsNeededKey(keyData) &&
				OwnerEdit.InplaceType == InplaceType.Grid)
				return OwnerEdit.ProcessDialogKeyCore(keyData);
			return base.ProcessDialogKey(keyData);
		}
		protected override void WndProc(ref Message msg) {
			// The base handles the message first. 0x2A0 marks the mouse as present, 0x2A2 makes
			// the owner recheck it, and every message is then forwarded to the owner.
			base.WndProc(ref msg);
			if(OwnerEdit == null) return;
			if(msg.Msg == 0x2A0) OwnerEdit.MouseHere = true;
			if(msg.Msg == 0x2A2) OwnerEdit.CheckMouseHere();
			OwnerEdit.OnMaskBoxWndProc(ref msg);
		}
	}
}
