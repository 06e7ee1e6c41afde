/*
 * Creates the layout and drawing objects that a paint style supplies for the bars: the view info
 * and painter of a docked control, and the view info of a floating control form. Subclasses
 * override these factories for other styles. Both view infos are built over the manager's shared
 * DrawParameters.
 */
using System;
using DevExpress.SolriNex.Controls.XtraBars.Controls;
using DevExpress.SolriNex.Controls.XtraBars.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Painters;
using DevExpress.SolriNex.Controls.XtraBars.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraBars.Styles {
	/// <summary>
	/// A paint style of the bars and docking windows; the painters are created for one.
	/// </summary>
	public class BarManagerPaintStyle {
		public virtual CustomViewInfo CreateControlViewInfo(CustomControl control) {
			return new DockedDockWindowControlOffice2000ViewInfo(control.Manager, control.Manager.DrawParameters, control);
		}
		public virtual CustomPainter CreateControlPainter(CustomControl control) {
			return new DockedDockWindowControlPainter(this);
		}
		public virtual ControlFormViewInfo CreateControlFormViewInfo(ControlForm form) {
			return new FloatingDockWindowControlFormOffice2000ViewInfo(form.Manager, form.Manager.DrawParameters, form);
		}
	}
}
