/*
 * Docks along one side of an MDI form and shows its auto-hidden panels in a separate
 * HideBarControl, taken from the manager's hide bars for the same side once the manager is
 * initialized. Every hide bar lookup returns the single bar inside that control. Auto-hide changes
 * resize the strip, and ClipFormClientRectangle trims the form's client area by the strip.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
#endregion

namespace DevExpress.SolriNex.Controls.XtraBars.Docking {
	using DevExpress.SolriNex.Controls.Utils.Drawing;
	using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
	using DevExpress.SolriNex.Controls.XtraBars.Docking.ViewInfo;

	public class MDIDockSite : DockSite {
		HideBarControl hideBarControl = null;

		/// <summary>
		/// With no manager, nothing is attached until Dock changes after the manager is
		/// initialized. The manager-only constructor docks the site Left.
		/// </summary>
		public MDIDockSite() : this(null, DockStyle.None) {}
		public MDIDockSite(DockManager manager) : this(manager, DockStyle.Left) {}
		public MDIDockSite(DockManager manager, DockStyle style) : base(manager, style) {
			hideBarControl = null;
			UpdateHideBarControl();
		}
		protected internal override HideBarButtonsCalcHelper CreateHideBarButtonsCalcHelper() {
			return new MDIHideBarButtonsCalcHelper(this);
		}
		void UpdateHideBarControl() {
			if(Manager != null && Manager.IsInitialized)
				HideBarControl = Manager.HideBars[this.Dock];
		}
		protected override void OnDockChanged(EventArgs e) {
			base.OnDockChanged(e);
			UpdateHideBarControl();
			CheckHideBarControlZOrder();
		}
		void CheckHideBarControlZOrder() {
		}
		protected override BaseDockControl GetControlAtScreenPos(Point pt, ref BaseDockControl subControl) {
			return HideBarControl.GetControlAtScreenPos(pt, ref subControl);
		}
		protected override DockSiteHideBar GetHideBarByPosition(AutoHidePosition position) {
			return HideBar;
		}
		protected internal override DockSiteHideBar GetHideBarByControl(BaseDockControl control) {
			return HideBar;
		}
		protected internal override void PerformSendToBack() {
			Manager.UpdateHideBarsZIndex(this);
		}
		/// <summary>
		/// The strip lives in its own control, so this site reports no bar size, unlike
		/// SDIDockSite, which returns the bar's own size.
		/// </summary>
		protected internal override int GetAutoHideBarSize(DockSiteHideBar hb) { return 0; }
		protected override void AutoSizeChildVisibilityChanged(BaseDockControl control) {
			// The strip shrinks when no panel is auto-hidden. In that case a visible child
			// restores the site's original size and a hidden one collapses the site to empty.
			HideBarControl.UpdateSize(!HasAutoHideControls);
			if(!HasAutoHideControls) {
				if(control.DockControlVisible)
					UpdateAutoSizeBounds(control.OriginalWidth, control.OriginalHeight);
				else Size = Size.Empty;
				return;
			}
			DockSiteHideBar hb = GetHideBarByPosition(GetControlAutoHidePosition(control));
			if(hb != null) hb.UpdateOwnerAutoSizeBounds(control);
		}
		protected internal override void OnControlAutoHideChanged(BaseDockControl control) {
			HideBarControl.UpdateSize(!HasAutoHideControls);
			HideBar.Calculate(HideBarControl.ClientRectangle);
			base.OnControlAutoHideChanged (control);
		}
		protected internal override Rectangle ClipFormClientRectangle(Rectangle bounds, DockSite autoHideControlsDockSite) {
			// Both rectangles are compared in the form's client coordinates. Example: Dock Left,
			// bounds X=0, Width=500 and a strip ending at Right=24 clip 24, giving X=24,
			// Width=476.
			Rectangle dockSiteRect = Manager.Form.RectangleToClient(HideBarControl.RectangleToScreen(HideBarControl.ClientRectangle));
			if(!bounds.IntersectsWith(dockSiteRect)) return bounds;
			bounds = DockUtils.DeflateRect(bounds, Dock, DockUtils.GetClipSize(bounds, dockSiteRect, Dock));
			// Only for the site that holds the auto-hide panels, strips attached to no site are
			// also cut off, each from its own side.
			if(autoHideControlsDockSite == this) {
				foreach(HideBarControl hidebar in Manager.HideBars) {
					if(hidebar.DockSite != null) continue;
					Rectangle r = Manager.Form.RectangleToClient(hidebar.RectangleToScreen(hidebar.ClientRectangle));
					bounds = DockUtils.DeflateRect(bounds, hidebar.Dock, DockUtils.GetClipSize(bounds, r, hidebar.Dock));
				}
			}
			return bounds;
		}
		protected override bool IsHideBarButtonPoint(Point ptScreen) {
			if(!HideBarControl.Visible) return false;
			Point pt = HideBarControl.PointToClient(ptScreen);
			return HideBar.IsButtonPoint(pt);
		}
		protected override void ClearMovingControl() {
			base.ClearMovingControl ();
			HideBarControl.Invalidate();
		}
		protected DockSiteHideBar HideBar { get { return HideBarControl.HideBar; }}
		protected internal HideBarControl HideBarControl {
			get { return hideBarControl; }
			set {
				if(HideBarControl == value) return;
				// The old control is detached first, which drops its bar. The new one is then
				// attached and builds a bar for this site's Dock.
				if(HideBarControl != null) HideBarControl.DockSite = null;
				hideBarControl = value;
				if(HideBarControl != null) HideBarControl.DockSite = this;
			}
		}
		/// <summary>
		/// Reads through HideBarControl, so a control has to be attached before this is used.
		/// </summary>
		protected internal override bool HasAutoHideControls { get { return HideBar.DockControlCount > 0; } }
		protected internal override bool CanAdjustFormClientRectangle { get { return false; }}
		public override int DockTypeID { get { return DockType.MDIDockSite; }}
		public override DockStyle Dock {
			get { return base.Dock; }
			// Once the site is docked to a side, a later non-side value is silently ignored. A
			// non-side value throws only after the manager has been initialized.
			set {
				if(DockUtils.IsSideDock(Dock) && !DockUtils.IsSideDock(value)) return;
				if(!DockUtils.IsSideDock(value) && Manager != null && Manager.IsInitialized) {
					throw new System.ComponentModel.WarningException(string.Format(DockStrings.MDIDockSiteDockException, value));
				}
				// Auto-hidden panels are docked back first and hidden again on the new side's hide bar.
				System.Collections.ArrayList hidden = new System.Collections.ArrayList();
				// Panels are copied out first, so the toggling loops below don't read the bar
				// while its contents may change; with no hide bar control, nothing is collected.
				for(int i = 0; HideBarControl != null && i < HideBar.DockControlCount; i++) hidden.Add(HideBar.GetDockControl(i));
				foreach(BaseDockControl control in hidden) control.AutoHide = false;
				base.Dock = value;
				foreach(BaseDockControl control in hidden) control.AutoHide = true;
			}
		}
	}
}
