using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Objects;

namespace DevExpress.SolriNex.Controls.XtraBars.Controls {
	/// <summary>
	/// The window of a floating dock window: its caption, the window, the tab strip at the bottom. Dragging the
	/// caption moves it; released near an edge of the manager's form, the window docks there.
	/// </summary>
	[ToolboxItem(false)]
	public class FloatingDockWindowControlForm : ControlForm {
		BarDockWindow dockWindow;
		TabBarEl tabBar;
		bool moving;
		Point moveOffset;
		public FloatingDockWindowControlForm(BarManager manager, BarDockWindow dockWindow) : base(manager) {
			this.dockWindow = dockWindow;
			Init();
			tabBar = ViewInfo.CreateTabBarInstance(dockWindow);
			tabBar.Control = this;
			TitleBar.CloseItemClick += new EventHandler(OnCloseItemClick);
			Text = dockWindow.DockCaption;
			dockWindow.Parent = this;
			dockWindow.Dock = DockStyle.None;
			Location = dockWindow.FloatLocation;
			UpdateSize();
		}
		public BarDockWindow DockWindow { get { return dockWindow; } }
		public TabBarEl TabBar { get { return tabBar; } }
		public new FloatingDockWindowControlFormViewInfo ViewInfo { get { return base.ViewInfo as FloatingDockWindowControlFormViewInfo; } }
		internal void UpdateSize() {
			Size = DockWindow.DockedSize + ViewInfo.CalcMinSize();
			LayoutChanged();
		}
		protected override void UpdateControlBounds() {
			DockWindow.Bounds = ViewInfo.ControlRect;
		}
		protected override void DrawContent(GraphicsInfoArgs e) {
			base.DrawContent(e);
			TabBar.DoDraw(e);
		}
		void OnCloseItemClick(object sender, EventArgs e) {
			DockWindow.OnCloseButtonClick();
		}
		internal void StartMoving(Point offset) {
			moveOffset = offset;
			moving = true;
			Capture = true;
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			if(e.Button == MouseButtons.Left && TitleBar.ElementRectangle.Contains(e.X, e.Y) && !TitleBar.ViewInfo.CloseItemRect.Contains(e.X, e.Y))
				StartMoving(new Point(e.X, e.Y));
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			if(!moving) return;
			Point p = PointToScreen(new Point(e.X, e.Y));
			Location = new Point(p.X - moveOffset.X, p.Y - moveOffset.Y);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if(!moving) return;
			moving = false;
			Capture = false;
			DockWindow.FloatLocation = Location;
			BarDockStyle dock = Manager.GetDockStyle(PointToScreen(new Point(e.X, e.Y)));
			if(dock != BarDockStyle.None) DockWindow.DockStyle = dock;
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(tabBar != null) tabBar.Dispose();
				if(DockWindow.Parent == this) DockWindow.ClearParent();
			}
			base.Dispose(disposing);
		}
	}
}
