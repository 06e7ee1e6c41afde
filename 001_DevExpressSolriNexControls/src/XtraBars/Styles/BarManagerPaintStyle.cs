using System;

namespace DevExpress.SolriNex.Controls.XtraBars.Styles {
	/// <summary>
	/// A paint style of the bars and docking windows; the painters are created for one.
	/// </summary>
	public class BarManagerPaintStyle {
	}
}
