using System;

namespace DevExpress.SolriNex.Controls.XtraBars.Utils {
	/// <summary>
	/// An object that sits in a row of a dock control.
	/// </summary>
	public interface IDockableObject {
		BarDockControl DockControl { get; }
	}
}
