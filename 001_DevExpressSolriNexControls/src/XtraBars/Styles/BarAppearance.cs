using System;

namespace DevExpress.SolriNex.Controls.XtraBars.Styles {
	/// <summary>
	/// The parts of the bars whose colors the draw parameters give.
	/// </summary>
	public enum BarAppearance { MainMenu, DockWindowCaption }
}
