using System;

namespace DevExpress.SolriNex.Controls.XtraNavBar.ViewInfo {
	/// <summary>
	/// Registers one NavBar view under its name; NavBarViewCollection finds it by that name.
	/// </summary>
	public class BaseViewInfoRegistrator {
		string viewName;
		public BaseViewInfoRegistrator(string viewName) {
			this.viewName = viewName;
		}
		public virtual string ViewName { get { return viewName; } }
		public override string ToString() { return ViewName; }
	}
}
