using System;

namespace DevExpress.SolriNex.Controls.XtraBars {
	/// <summary>
	/// The edge of the form a dock window sits at; None is a floating window.
	/// </summary>
	public enum BarDockStyle { None, Left, Top, Right, Bottom }
	public enum BarItemBorderStyle { None, SingleLine }
}
