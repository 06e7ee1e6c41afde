using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.Utils.Menu {
	/// <summary>
	/// Shows a DXPopupMenu over a control; the point is in the control's client coordinates.
	/// </summary>
	public interface IDXMenuManager {
		void ShowPopupMenu(DXPopupMenu menu, Control control, Point pt);
	}
}
