/*
 * Holds the floating dock windows of one place: one window is shown as content, and the others are
 * reached through the tab strip. The constructor makes the tab bar from the view info, puts the
 * given window into the form and sizes the form to it. A drag from the title bar moves the form
 * while it holds the mouse capture. On release, the location is saved in FloatLocation, and if the
 * manager finds a dock edge under the mouse, every window of the place gets that DockStyle, which
 * takes it out of this form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Objects;

namespace DevExpress.SolriNex.Controls.XtraBars.Controls {
	/// <summary>
	/// The window of floating dock windows: the caption, the window shown, the tab strip at the bottom (a click on
	/// a tab shows its window). Dragging the caption moves it; released near an edge of the manager's form, its
	/// windows dock there.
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
			tabBar.TabBarLayoutChanged += new EventHandler(OnTabBarLayoutChanged);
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
		/// <summary>
		/// Shows another window of the form's tabs.
		/// </summary>
		internal void SwitchDockWindow(BarDockWindow window) {
			if(window == DockWindow) return;
			// The window shown before leaves the form and forgets its bar control before the new
			// one takes its place.
			DockWindow.ClearParent();
			this.dockWindow = window;
			TabBar.DockWindow = window;
			window.Parent = this;
			window.Dock = DockStyle.None;
			Text = window.DockCaption;
			TabBar.InitTabPages();
			UpdateSize();
		}
		internal void UpdateSize() {
			// The content's DockedSize plus what the view info needs around it; for example,
			// 200x200 with a minimum of 10x40 gives a 210x240 form.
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
		void OnTabBarLayoutChanged(object sender, EventArgs e) {
			UpdateSize();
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
			int tab = TabBar.GetHitIndex(new Point(e.X, e.Y));
			// A tab click switches the content first; it can still start a drag below if it fell
			// in the title bar.
			if(tab != -1) SwitchDockWindow((BarDockWindow)TabBar.TabPages[tab]);
			// The offset is the grab point in client coordinates, so the form keeps that point
			// under the mouse while moving.
			if(e.Button == MouseButtons.Left && TitleBar.ElementRectangle.Contains(e.X, e.Y) && !TitleBar.ViewInfo.CloseItemRect.Contains(e.X, e.Y))
				StartMoving(new Point(e.X, e.Y));
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			if(!moving) return;
			Point p = PointToScreen(new Point(e.X, e.Y));
			// For example, grabbed at (30,10) with the mouse at screen (500,300), the form goes to
			// (470,290).
			Location = new Point(p.X - moveOffset.X, p.Y - moveOffset.Y);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if(!moving) return;
			moving = false;
			Capture = false;
			// Saved first, so the window floats here again later.
			DockWindow.FloatLocation = Location;
			BarDockStyle dock = Manager.GetDockStyle(PointToScreen(new Point(e.X, e.Y)));
			if(dock == BarDockStyle.None) return;
			// Each window leaves this form and enters the edge's dock control; when the last one
			// leaves, LeaveDock disposes this form.
			foreach(BarDockWindow window in DockWindow.GetPlaceWindows()) window.DockStyle = dock;
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(tabBar != null) tabBar.Dispose();
				// Only a window still in the form is taken out of it; the window itself isn't
				// disposed with the form.
				if(DockWindow.Parent == this) DockWindow.ClearParent();
			}
			base.Dispose(disposing);
		}
	}
}
