using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Styles;
using DevExpress.SolriNex.Controls.XtraBars.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraBars {
	/// <summary>
	/// The toolbar manager of a form, as far as its dock windows go: it puts a dock control at each edge of its
	/// Form and keeps its dock windows (DockWindows), which take their place when they join it.
	/// </summary>
	public class BarManager : Component {
		/// <summary>
		/// A window dragged this near an edge of the form's client area docks there.
		/// </summary>
		const int DOCK_ZONE = 30;
		ContainerControl form;
		BarDockWindowCollection dockWindows;
		Dictionary<BarDockStyle, BarDockControl> dockControls;
		BarAndDockingController controller;
		BarDrawParameters drawParameters;
		public BarManager() {
			this.dockWindows = new BarDockWindowCollection();
			this.dockWindows.CollectionChanged += new CollectionChangeEventHandler(OnDockWindowsChanged);
			this.drawParameters = new BarDrawParameters();
			// Added in this order, Top and Bottom take the whole width of the form and Left and Right the rest.
			this.dockControls = new Dictionary<BarDockStyle, BarDockControl>();
			foreach(BarDockStyle style in new BarDockStyle[] { BarDockStyle.Left, BarDockStyle.Right, BarDockStyle.Bottom, BarDockStyle.Top })
				dockControls[style] = new BarDockControl(this, style);
		}
		public BarManager(ContainerControl form) : this() {
			Form = form;
		}
		public ContainerControl Form {
			get { return form; }
			set {
				if(form == value) return;
				foreach(BarDockControl dockControl in dockControls.Values) {
					if(form != null) form.Controls.Remove(dockControl);
					if(value != null) value.Controls.Add(dockControl);
				}
				form = value;
			}
		}
		public BarDockWindowCollection DockWindows { get { return dockWindows; } }
		public Dictionary<BarDockStyle, BarDockControl> DockControls { get { return dockControls; } }
		public BarAndDockingController Controller {
			get { return controller == null ? BarAndDockingController.Default : controller; }
			set { controller = value; }
		}
		public BarManagerPaintStyle PaintStyle { get { return Controller.PaintStyle; } }
		public BarDrawParameters DrawParameters { get { return drawParameters; } }
		protected override void Dispose(bool disposing) {
			if(disposing) {
				for(int i = DockWindows.Count - 1; i >= 0; i --) DockWindows[i].Dispose();
			}
			base.Dispose(disposing);
		}
		void OnDockWindowsChanged(object sender, CollectionChangeEventArgs e) {
			BarDockWindow window = e.Element as BarDockWindow;
			if(window == null) return;
			if(e.Action == CollectionChangeAction.Add) {
				if(window.Manager != null) window.Manager.DockWindows.Remove(window);
				window.SetManager(this);
				window.EnterDock();
			}
			if(e.Action == CollectionChangeAction.Remove) {
				window.LeaveDock();
				window.SetManager(null);
			}
		}
		/// <summary>
		/// The edge of the form that a window dropped at this screen point docks at, or None.
		/// </summary>
		public BarDockStyle GetDockStyle(Point screenPoint) {
			if(Form == null) return BarDockStyle.None;
			Point p = Form.PointToClient(screenPoint);
			Rectangle r = Form.ClientRectangle;
			if(!r.Contains(p)) return BarDockStyle.None;
			if(p.X < r.X + DOCK_ZONE) return BarDockStyle.Left;
			if(p.X >= r.Right - DOCK_ZONE) return BarDockStyle.Right;
			if(p.Y < r.Y + DOCK_ZONE) return BarDockStyle.Top;
			if(p.Y >= r.Bottom - DOCK_ZONE) return BarDockStyle.Bottom;
			return BarDockStyle.None;
		}
	}
}
