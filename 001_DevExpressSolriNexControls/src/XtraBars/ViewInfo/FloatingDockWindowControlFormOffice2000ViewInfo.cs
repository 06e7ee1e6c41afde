/*
 * Office 2000 variant of the floating dock window form view info. It swaps in the Office 2000
 * title bar element and replaces the border and content indent calculations with fixed values.
 */
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.ViewInfo;
using DevExpress.SolriNex.Controls.XtraBars.Objects;
using DevExpress.SolriNex.Controls.XtraBars.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Controls;
namespace DevExpress.SolriNex.Controls.XtraBars.ViewInfo {
	public class FloatingDockWindowControlFormOffice2000ViewInfo : FloatingDockWindowControlFormViewInfo {
		public FloatingDockWindowControlFormOffice2000ViewInfo(BarManager manager, BarDrawParameters parameters, ControlForm controlForm) : base(manager, parameters, controlForm) {}
		public override TitleBarEl CreateTitleBarInstance() {
			return new DockWindowTitleBarOffice2000El(ControlForm.Manager);
		}
		protected override Size CalcBorderSize() {
			return new Size(3, 3);
		}
		/// <summary>
		/// Returns a constant 2 whatever indent is passed.
		/// </summary>
		protected override int CalcContentIndent(BarIndent indent) {
			return 2;
			}
	}
}
