using System;
using DevExpress.SolriNex.Controls.Utils.Serializing.Helpers;

namespace DevExpress.SolriNex.Controls.Utils.Serializing {
	/// <summary>
	/// Hands a collection item read from a layout to the owner's XtraCreate&lt;Property&gt;Item method.
	/// </summary>
	public class XtraItemEventArgs : EventArgs {
		XtraPropertyInfo item;
		public XtraItemEventArgs(XtraPropertyInfo item) { this.item = item; }
		public XtraPropertyInfo Item { get { return item; } }
	}
}
