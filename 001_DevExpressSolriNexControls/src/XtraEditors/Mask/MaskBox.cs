using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraEditors.Mask {
	/// <summary>
	/// The text box of a text editor. EditValue is its text; EditValueChanged follows each change
	/// of the text except those made between LockEvents and UnlockEvents.
	/// </summary>
	[ToolboxItem(false)]
	public class MaskBox : TextBox {
		int lockEvents;
		public event EventHandler EditValueChanged;
		protected virtual bool IsEmptyMask { get { return true; } }
		public virtual bool IsNeededKey(Keys keyData) { return false; }
		public string EditValue {
			get { return Text; }
			set { Text = value; }
		}
		public void LockEvents() { lockEvents ++; }
		public void UnlockEvents() { lockEvents --; }
		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);
			if(lockEvents == 0 && EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
		}
	}
}
