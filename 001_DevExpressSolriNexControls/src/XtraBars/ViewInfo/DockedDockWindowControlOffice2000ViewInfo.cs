/*
 * Docked dock window view info that differs from its base only in its title bar, creating an
 * Office 2000 styled title bar element tied to the bar manager.
 */
using DevExpress.SolriNex.Controls.XtraBars.Objects;
using DevExpress.SolriNex.Controls.XtraBars.Controls;
namespace DevExpress.SolriNex.Controls.XtraBars.ViewInfo {
	public class DockedDockWindowControlOffice2000ViewInfo : DockedDockWindowControlViewInfo {
		public DockedDockWindowControlOffice2000ViewInfo(BarManager manager, BarDrawParameters drawParameters, CustomControl control)
			: base(manager, drawParameters, control) {
		}
		public override TitleBarEl CreateTitleBarInstance() {
			return new DockWindowTitleBarOffice2000El(Manager);
		}
	}
}
