using System;

namespace DevExpress.SolriNex.Controls.Utils.Menu {
	/// <summary>
	/// A menu described apart from any window; an IDXMenuManager shows it. OnBeforePopup runs each
	/// time just before the menu is shown, so subclasses can enable or disable items there.
	/// </summary>
	public class DXPopupMenu : IDisposable {
		DXMenuItemCollection items = new DXMenuItemCollection();
		public DXMenuItemCollection Items { get { return items; } }
		protected virtual void OnBeforePopup() { }
		internal void RaiseBeforePopup() { OnBeforePopup(); }
		public virtual void Dispose() {
			items.Clear();
		}
	}
}
