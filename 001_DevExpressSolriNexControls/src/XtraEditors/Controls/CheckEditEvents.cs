using System;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	/// <summary>
	/// A handler that sets Handled supplies the CheckState for Value.
	/// </summary>
	public class QueryCheckStateByValueEventArgs : EventArgs {
		object val;
		CheckState checkState;
		bool handled;
		public QueryCheckStateByValueEventArgs(object val) { this.val = val; }
		public object Value { get { return val; } }
		public CheckState CheckState { get { return checkState; } set { checkState = value; } }
		public bool Handled { get { return handled; } set { handled = value; } }
	}
	/// <summary>
	/// A handler that sets Handled supplies the edit value stored for CheckState.
	/// </summary>
	public class QueryValueByCheckStateEventArgs : EventArgs {
		CheckState checkState;
		object val;
		bool handled;
		public QueryValueByCheckStateEventArgs(CheckState checkState) { this.checkState = checkState; }
		public CheckState CheckState { get { return checkState; } }
		public object Value { get { return val; } set { val = value; } }
		public bool Handled { get { return handled; } set { handled = value; } }
	}
	public delegate void QueryCheckStateByValueEventHandler(object sender, QueryCheckStateByValueEventArgs e);
	public delegate void QueryValueByCheckStateEventHandler(object sender, QueryValueByCheckStateEventArgs e);
}
