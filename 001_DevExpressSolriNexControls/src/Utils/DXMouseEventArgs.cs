using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.Utils {
	/// <summary>
	/// Mouse event data that a handler can mark as handled, so the overrides along the chain skip
	/// their own processing.
	/// </summary>
	public class DXMouseEventArgs : MouseEventArgs {
		bool handled;
		public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
		public bool Handled {
			get { return handled; }
			set { handled = value; }
		}
		/// <summary>
		/// Arguments that are already DXMouseEventArgs come back as they are, so Handled set by one
		/// override is seen by the next; others are copied into a new, unhandled instance.
		/// </summary>
		public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e) {
			DXMouseEventArgs res = e as DXMouseEventArgs;
			if(res != null) return res;
			return new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
		}
	}
}
