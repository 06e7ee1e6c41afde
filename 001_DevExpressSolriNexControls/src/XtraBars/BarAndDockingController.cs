using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.SolriNex.Controls.XtraBars.Styles;

namespace DevExpress.SolriNex.Controls.XtraBars {
	/// <summary>
	/// Holds the paint styles shared by the bars and the docking windows of a form; PaintStyle is the active one.
	/// A controller with no paint style of its own paints as Default does.
	/// </summary>
	public class BarAndDockingController : Component {
		static BarAndDockingController defaultController;
		ArrayList paintStyles;
		BarManagerPaintStyle paintStyle;
		public BarAndDockingController() {
			paintStyles = new ArrayList();
		}
		public static BarAndDockingController Default {
			get {
				if(defaultController == null) {
					defaultController = new BarAndDockingController();
					defaultController.PaintStyles.Add(new BarManagerPaintStyle());
				}
				return defaultController;
			}
		}
		[Browsable(false)]
		public ArrayList PaintStyles { get { return paintStyles; } }
		[Browsable(false)]
		public BarManagerPaintStyle PaintStyle {
			get { return paintStyle == null && PaintStyles.Count > 0 ? (BarManagerPaintStyle)PaintStyles[0] : paintStyle; }
			set {
				if(PaintStyle == value) return;
				paintStyle = value;
				OnChanged();
			}
		}
		public event EventHandler Changed;
		protected internal virtual void OnChanged() {
			if(Changed != null) Changed(this, EventArgs.Empty);
		}
	}
}
