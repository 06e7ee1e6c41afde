using System;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraBars {
	/// <summary>
	/// The strip along one edge of the form that holds the docked bars and dock windows in rows.
	/// </summary>
	public class BarDockControl : Control {
	}
}
