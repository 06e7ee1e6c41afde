/*
 * Hosts one side's auto-hide strip as a separate control. It owns a DockSiteHideBar built for the
 * side of the MDIDockSite attached to it, and forwards layout, painting and hit testing to that
 * bar. Mouse input becomes dock-site actions. Setting DockSite replaces or drops the bar, so a
 * control without a site has nothing to draw.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
#endregion

namespace DevExpress.SolriNex.Controls.XtraBars.Docking {
	using DevExpress.SolriNex.Controls.Utils.Drawing;
	using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
	using DevExpress.SolriNex.Controls.XtraBars.Docking.ViewInfo;

	[DesignerAttribute("DevExpress.SolriNex.Controls.XtraBars.Docking.Design.HideBarControlDesigner, DevExpress.SolriNex.Controls.Design")]
	[ToolboxItem(false)]
	public class HideBarControl : Control  {		
		MDIDockSite dockSite;
		DockSiteHideBar hideBar;

		public HideBarControl() {
			dockSite = null;
			hideBar = null;
			Size = Size.Empty;
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}
		protected internal BaseDockControl GetControlAtScreenPos(Point ptScreen, ref BaseDockControl subControl) {
			return HideBar.GetControlAtPos(PointToClient(ptScreen), ref subControl);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			// Only a left-button press activates the panel under the cursor, and a press on empty
			// strip space changes nothing.
			if((e.Button & MouseButtons.Left) == 0) return;
			BaseDockControl subControl = null;
			BaseDockControl control = HideBar.GetControlAtPos(new Point(e.X, e.Y), ref subControl);
			if(control != null) {
				Manager.ActiveDockControl = control;
			}
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove (e);
			// Hovering picks a panel to slide out only while the site's form is active, or at any
			// time in design mode; the candidate becomes null when the cursor is over no panel.
			if(DockSite.ParentForm == Form.ActiveForm || Manager.DesignMode) {
				BaseDockControl subControl = null;
				DockSite.ShowingControlCandidate = HideBar.GetControlAtPos(new Point(e.X, e.Y), ref subControl);
			}
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave (e);
			if(DockSite.ShowingControl != null) {
				DockSite.InitializeHiding();
			}
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize (e);
			UpdateLayout();
		}
		protected internal virtual void UpdateLayout() {
			if(DockSite == null || DockSite.IsDisposing)
				return;
			// The bar is laid out before the repaint is requested, and a strip with zero width or
			// height skips the repaint.
			HideBar.Calculate(ClientRectangle);
			if (!DockUtils.IsEmpty(ClientRectangle))
				Invalidate(ClientRectangle);
		}
		protected override void OnPaint(PaintEventArgs e) {
			GraphicsCache cache = new GraphicsCache(e);
			if(HideBar != null) HideBar.Draw(cache);
			cache.Dispose();
		}
		protected virtual DockSiteHideBar CreateHideBar(DockStyle style) {
			// Fill, None and any other non-side style give no bar.
			switch(style) {
				case DockStyle.Left : 
					return new DockSiteLeftHideBar(DockSite);
				case DockStyle.Right :
					return new DockSiteRightHideBar(DockSite);
				case DockStyle.Top :
					return new DockSiteTopHideBar(DockSite);
				case DockStyle.Bottom :
					return new DockSiteBottomHideBar(DockSite);
			}
			return null;
		}
		protected internal virtual void UpdateSize(bool minimize) {
			HideBar.UpdateSize(this, minimize);
		}
		protected DockManager Manager {
			get { return DockSite != null ? DockSite.Manager : null;}
		}
		internal protected DockSiteHideBar HideBar { get {return hideBar; } }
		internal protected MDIDockSite DockSite {
			get { return dockSite; }
			set {
				// The bar is made for the site's Dock at the moment of assignment, so a site whose
				// side changes has to be assigned again to get a matching bar.
				if(DockSite == value) return;
				dockSite = value;
				if(DockSite == null) {
					hideBar = null;
					return;
				}
				hideBar = CreateHideBar(DockSite.Dock);
			}
		}
	}
}
