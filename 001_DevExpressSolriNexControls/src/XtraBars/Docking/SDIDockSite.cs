/*
 * Docks as one site and draws its auto-hide strips in its own non-client area. Four
 * DockSiteHideBar objects, one per side, are created with the site and kept in a fixed order.
 * GetClientBounds lays the bars out and shrinks the client area by them, NCPaint draws them and
 * InvalidateNC repaints them. Mouse input is hit-tested against each bar in turn, and
 * ClipFormClientRectangle decides how much of the form's client area the site or its bars take.
 */
#region Using directives
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
#endregion

namespace DevExpress.SolriNex.Controls.XtraBars.Docking {
	using DevExpress.SolriNex.Controls.Utils.Drawing;
	using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
	using DevExpress.SolriNex.Controls.XtraBars.Docking.ViewInfo;

	public class SDIDockSite : DockSite {
		ArrayList hideBars;		

		public SDIDockSite() : this(null, DockStyle.None) {}
		public SDIDockSite(DockManager manager) : this(manager, DockStyle.Fill) {}
		public SDIDockSite(DockManager manager, DockStyle style) : base(manager, style) {
			CreateHideBars();
		}
		protected virtual void CreateHideBars() {
			// Overrides must keep the order Top, Bottom, Left, Right, because TopHideBar through
			// RightHideBar read indexes 0 to 3.
			hideBars = new ArrayList();
			hideBars.AddRange(new DockSiteHideBar[] {
				new DockSiteTopHideBar(this), 
				new DockSiteBottomHideBar(this), 
				new DockSiteLeftHideBar(this), 
				new DockSiteRightHideBar(this)
			});
		}
		protected internal override HideBarButtonsCalcHelper CreateHideBarButtonsCalcHelper() {
			return new SDIHideBarButtonsCalcHelper(this);
		}
		protected override void NCPaint(PaintEventArgs e) {
			base.NCPaint (e);
			DrawHideBars(e);
		}
		protected virtual void DrawHideBars(PaintEventArgs e) {
			for(int i = 0; i < HideBarCount; i++)
				GetHideBar(i).Draw(fCache);
		}
		protected override Rectangle GetClientBounds() {
			Rectangle result = base.GetClientBounds();
			if(HideBarCount == 0) return result;
			// Each bar is laid out against the full base bounds. The result then starts after the
			// left and top bars and ends where the right and bottom bars begin. Example: base 200
			// by 100, left and right bars 20 wide, bottom bar 20 high and a zero-height top bar
			// give X=20, Width=160, Height=80.
			for(int i = 0; i < HideBarCount; i++)
				GetHideBar(i).Calculate(result);

			result.X = result.Left + LeftHideBar.Bounds.Width;
			result.Width = RightHideBar.Bounds.Right - RightHideBar.Bounds.Width - result.Left;

			result.Y = result.Top + TopHideBar.Bounds.Height;
			result.Height = BottomHideBar.Bounds.Bottom - BottomHideBar.Bounds.Height - result.Top;
			return result;
		}
		protected internal override bool MouseDownCore(DockHitTest ht) {
			// A click the base class does not handle activates the panel under it on a hide bar
			// and is reported as handled.
			if(base.MouseDownCore(ht)) return true;
			BaseDockControl hiddenControl = null;
			BaseDockControl control = GetControlAtPos(ht.HitPoint, ref hiddenControl);
			if(control != null) {
				Manager.ActiveDockControl = control;
				return true;
			}
			return false;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove (e);
			// Hovering chooses the panel to slide out only while the form is active, or in design
			// mode; the candidate becomes null when no panel is under the cursor.
			if(ParentForm == Form.ActiveForm || DesignMode) {
				BaseDockControl subControl = null;
				ShowingControlCandidate = GetControlAtPos(new Point(e.X, e.Y), ref subControl);
			}
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave (e);
			if(ShowingControl != null) {
				InitializeHiding();
			}
		}
		protected override DockSiteHideBar GetHideBarByPosition(AutoHidePosition position) {
			for(int i = 0; i < HideBarCount; i++) {
				if(GetHideBar(i).Position == position) return GetHideBar(i);
			}
			return null;
		}
		protected DockSiteHideBar GetHideBar(int index) {
			// An out-of-range index gives null instead of throwing.
			if(index < 0 || index > HideBarCount - 1) return null;
			return hideBars[index] as DockSiteHideBar;
		}
		protected internal override int GetAutoHideBarSize(DockSiteHideBar hb) {
			return hb.BarSize;
		}
		protected override void InvalidateNC() {
			for(int i = 0; i < HideBarCount; i++) {
				InvalidateRect(GetHideBar(i).Bounds);
			}
		}
		protected internal override DockSiteHideBar GetHideBarByControl(BaseDockControl control) {
			for(int i = 0; i < HideBarCount; i++) {
				if(GetHideBar(i).IndexOfDockControl(control) > -1) return GetHideBar(i);
			}
			return null;
		}
		protected override BaseDockControl GetControlAtScreenPos(Point ptScreen, ref BaseDockControl subControl) {
			return GetControlAtPos(PointToClient(ptScreen), ref subControl);
		}
		BaseDockControl GetControlAtPos(Point pt, ref BaseDockControl subControl) {
			// Bars are asked in list order, so a hit on Top wins over Bottom, Left and Right.
			for(int i = 0; i < HideBarCount; i++) {
				BaseDockControl control = GetHideBar(i).GetControlAtPos(pt, ref subControl);
				if(control != null) return control;
			}
			return null;
		}
		protected override void AutoSizeChildVisibilityChanged(BaseDockControl control) {
			// With nothing auto-hidden, a visible child restores the site's original size and a
			// hidden one collapses the site to empty. Otherwise the bar at the child's position
			// adjusts the bounds.
			if(!HasAutoHideControls) {
				if(control.DockControlVisible)
					UpdateAutoSizeBounds(control.OriginalWidth, control.OriginalHeight);
				else Size = Size.Empty;
				return;
			}
			DockSiteHideBar hb = GetHideBarByPosition(GetControlAutoHidePosition(control));
			if(hb != null) hb.UpdateOwnerAutoSizeBounds(control);
		}
		protected internal override Rectangle ClipFormClientRectangle(Rectangle bounds, DockSite autoHideControlsDockSite) {
			// When another site on the same side holds the auto-hide panels, that site decides the
			// clipping instead.
			if(autoHideControlsDockSite.Dock == Dock && this != autoHideControlsDockSite) return autoHideControlsDockSite.ClipFormClientRectangle(bounds, autoHideControlsDockSite);
			Rectangle dockSiteRect = Manager.Form.RectangleToClient(RectangleToScreen(ClientRect));
			if(!bounds.IntersectsWith(dockSiteRect)) return bounds;
			int clipSize = 0;
			// The holder site cuts up to its bar if it has auto-hidden panels, and otherwise cuts
			// its whole area. Another site cuts up to its bar if it has any. Failing that, it cuts
			// its whole area only when its ZIndex is higher than the holder's, and otherwise cuts
			// nothing.
			if(this == autoHideControlsDockSite) {
				clipSize = DockUtils.GetClipSize(bounds, HasAutoHideControls ? GetHideBarFormBounds() : dockSiteRect, Dock);
			} else if(HasAutoHideControls) {
				clipSize = DockUtils.GetClipSize(bounds, GetHideBarFormBounds(), Dock);
			} else if(ZIndex > autoHideControlsDockSite.ZIndex) {
				clipSize = DockUtils.GetClipSize(bounds, dockSiteRect, Dock);
			}
			return DockUtils.DeflateRect(bounds, Dock, clipSize);
		}
		private Rectangle GetHideBarFormBounds() {
			return Manager.Form.RectangleToClient(RectangleToScreen(GetHideBarByPosition(GetControlAutoHidePosition(null)).Bounds));
		}
		protected override bool IsHideBarButtonPoint(Point ptScreen) {
			Point pt = PointToClient(ptScreen);
			for(int i = 0; i < HideBarCount; i++) {
				DockSiteHideBar hideBar = GetHideBar(i);
				if(hideBar.Visible && hideBar.IsButtonPoint(pt)) return true;
			}
			return false;
		}
		protected int HideBarCount {
			get { return hideBars != null ? hideBars.Count : 0; }
		}
		public override int DockTypeID { get { return DockType.SDIDockSite; } }
		protected internal override bool HasAutoHideControls {
			get {
				for(int i = 0; i < HideBarCount; i++) {
					if(GetHideBar(i).DockControlCount > 0) return true;
				}
				return false;
			}
		}
		protected internal bool IsLeftHideBarVisible { get { return LeftHideBar.Visible; }}
		protected internal bool IsTopHideBarVisible { get { return TopHideBar.Visible; }}
		protected internal override bool CanAdjustFormClientRectangle { get { return true; }}
		protected DockSiteHideBar TopHideBar { get { return hideBars[0] as DockSiteHideBar; } }
		protected DockSiteHideBar BottomHideBar { get {	return hideBars[1] as DockSiteHideBar; } }
		protected DockSiteHideBar LeftHideBar { get { return hideBars[2] as DockSiteHideBar; }}
		protected DockSiteHideBar RightHideBar { get { return hideBars[3] as DockSiteHideBar; }}
	}
}
