/*
 * Drop zones for a DockSite whose thickness follows what is docked into it. GetDockingSelection
 * builds the screen rectangle previewed for a drop, and IsZonePoint hit-tests the cursor against
 * GetAutoSizeBounds. Dock docks through the base zone and then adjusts the site's z-order.
 * AutoSizeDockFillZone sends a site with at most two children to the back so it docks outermost,
 * while AutoSizeFrontDockFillZone brings it to the front and trims its preview by the visible
 * siblings docked across it. Rectangles reach the screen through the site's Parent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Zones {
	public class AutoSizeDockFillZone : DockFillZone {
		
		public AutoSizeDockFillZone(DockSite owner, int width) : base(owner, width) { }


		/// <summary>
		/// The thickness is the larger of the site's size and the control's original size, so a
		/// zero-size site still previews at the control's natural size, and the long side spans the
		/// parent's whole client area. Example: a Right site 0 wide, a parent client area at screen
		/// X 100 that is 600 wide, and a control 150 wide give X 550, width 150.
		/// </summary>
		public override Rectangle GetDockingSelection(BaseDockControl control) {
			int width = (Owner.Width < control.OriginalWidth) ? control.OriginalWidth : Owner.Width;
			int height = (Owner.Height < control.OriginalHeight) ? control.OriginalHeight : Owner.Height;
			Rectangle rectScr = Owner.Parent.RectangleToScreen(Owner.Parent.ClientRectangle);  
			Rectangle rectSelect = Rectangle.Empty;
			switch(Owner.Dock) {
				case DockStyle.Left:
					rectSelect = new Rectangle(0, 0, width, Owner.Parent.ClientSize.Height);
					rectSelect.Offset(rectScr.Left, rectScr.Top);
					break;
				case DockStyle.Right:
					rectSelect = new Rectangle(0, 0, width, Owner.Parent.ClientSize.Height);
					rectSelect.Offset(rectScr.Right - width, rectScr.Top);          
					break;
				case DockStyle.Top:
					rectSelect = new Rectangle(0, 0, Owner.Parent.ClientSize.Width, height);
					rectSelect.Offset(rectScr.Left, rectScr.Top);          
					break;
				case DockStyle.Bottom:
					rectSelect = new Rectangle(0, 0, Owner.Parent.ClientSize.Width, height);
					rectSelect.Offset(rectScr.Left, rectScr.Bottom - height);          
					break;
				case DockStyle.Fill:
					rectSelect = new Rectangle(0, 0, Owner.Width, Owner.Height);
					rectSelect.Offset(rectScr.Left, rectScr.Top);          
					break;
				default:
					rectSelect = new Rectangle(0, 0, width, height);
					rectSelect.Offset(rectScr.Left, rectScr.Top);
					break;
			}
			return rectSelect;
		}

		/// <summary>
		/// Keeps the site's screen bounds but raises the thickness along the docked edge to at
		/// least ZonesWidth, growing inward for Right and Bottom. Example: a Right site at X 400, 0
		/// wide, with ZonesWidth 6 gives X 394, width 6.
		/// </summary>
		public static Rectangle GetAutoSizeBounds(DockSite dockSite) {
			// From the parent: Mono keeps a control set to 0 wide at its former place in its own RectangleToScreen.
			Rectangle bounds = dockSite.Parent.RectangleToScreen(dockSite.Bounds);
			int width = GetDockSize(dockSite);
			if (width < dockSite.ZonesWidth) {
				width = dockSite.ZonesWidth;
			}
			switch(dockSite.Dock) {
				case DockStyle.Left:
					bounds.Width = width;
					break;
				case DockStyle.Top:
					bounds.Height = width;
					break;
				case DockStyle.Right:
					bounds.X = bounds.Right - width;
					bounds.Width = width;
					break;
				case DockStyle.Bottom:
					bounds.Y = bounds.Bottom - width;
					bounds.Height = width;
					break;
			}
			return bounds;
		}

		/// <summary>
		/// Width counts only when DockUtils.IsAllowed matches the dock to Left or Right; every
		/// other dock, Fill and None included, yields Height.
		/// </summary>
		protected static int GetDockSize(DockSite dockSite) {
			if (!DockUtils.IsAllowed(dockSite.Dock, AllowDock.Left | AllowDock.Right)) {
				return dockSite.Height;
			}
			return dockSite.Width;
		}

		public override bool  IsZonePoint(Point ptScr) {
			Rectangle rect = GetAutoSizeBounds(Owner);
			return rect.Contains(ptScr);
		}

		public override void Dock(BaseDockControl control) {
			base.Dock(control);
			CheckZOrder();
		}
	
		/// <summary>
		/// WinForms lays out docked controls from the back of the z-order forward, so sending the
		/// site back places it outermost along its edge.
		/// </summary>
		protected virtual void CheckZOrder() {
			if (Owner.ChildCount <= 2) {
				Owner.PerformSendToBack();
			}
		}

		public new DockSite Owner { get { return (DockSite)base.Owner; } }
	}


	public class AutoSizeFrontDockFillZone : AutoSizeDockFillZone { 

		public AutoSizeFrontDockFillZone(DockSite owner, int width) : base(owner, width) { }


		public new static bool ValidateDockZone(BaseDockControl owner, BaseDockControl control) {
			return DockFillZone.ValidateDockZone(owner, control) && DockUtils.IsSideDock(owner.Dock);
		}

		public override Rectangle GetDockingSelection(BaseDockControl control) {
			return FitToFrontBounds(base.GetDockingSelection(control));
		}
	
		/// <summary>
		/// A front-most site docks inside the controls on the crossing edges, so the preview is cut
		/// by their visible sizes. For a Top site, a visible Left control 50 wide and a Right one
		/// 30 wide turn X 10, width 400 into X 60, width 320. Hidden controls count as zero; no
		/// width or height left gives Rectangle.Empty.
		/// </summary>
		protected virtual Rectangle FitToFrontBounds(Rectangle outerBounds) {
			if (Owner.Parent == null || Owner.Dock == DockStyle.Fill || Owner.Dock == DockStyle.None) {
				return outerBounds;
			}
			AllowDock crossDock = AllowDock.Left | AllowDock.Right;
			if (Owner.Dock == DockStyle.Left || Owner.Dock == DockStyle.Right) {
				crossDock = AllowDock.Top | AllowDock.Bottom;
			}
			int nearSize = 0;
			int farSize = 0;
			foreach (System.Windows.Forms.Control ctrl in Owner.Parent.Controls) {
				if (DockUtils.IsAllowed(ctrl.Dock, crossDock)) {
					if (IsLeftDock(ctrl.Dock)) {
						nearSize += GetControlSize(ctrl);
					} else {
						farSize += GetControlSize(ctrl);
					}
				}
			}
			if (DockUtils.IsAllowed(DockStyle.Left, crossDock)) {
				outerBounds.Width -= farSize + nearSize;
				outerBounds.X += nearSize;
			} else {
				outerBounds.Height -= farSize + nearSize;
				outerBounds.Y += nearSize;
			}
			if (outerBounds.Width <= 0 || outerBounds.Height <= 0) {
				outerBounds = Rectangle.Empty;
			}
			return outerBounds;
		}

		private bool IsLeftDock(DockStyle style) {
			return style == DockStyle.Left || style == DockStyle.Top;
		}

		private int GetControlSize(System.Windows.Forms.Control ctrl) {
			if (ctrl == null || !ctrl.Visible) {
				return 0;
			}
			if (ctrl.Dock == DockStyle.Left || ctrl.Dock == DockStyle.Right) {
				return ctrl.Width;
			}
			return ctrl.Height;
		}
	
		/// <summary>
		/// Front of the z-order docks last, inside the crossing siblings, which is the layout
		/// FitToFrontBounds previews.
		/// </summary>
		protected override void CheckZOrder() {
			if (Owner.ChildCount <= 2) {
				Owner.BringToFront();
			}
		}

		/// <summary>
		/// The hot area is the site's thickness minus the zone width, never less than the zone
		/// width: with Width 5, a site 40 thick gives 35 and one 3 thick gives 5, applied to
		/// GetAutoSizeBounds along Owner.Dock by DockUtils.SetRectSize.
		/// </summary>
		public override bool  IsZonePoint(Point ptScr) {
			int dockSize = GetDockSize(Owner);   
			if (dockSize > Width) {
				dockSize -= Width;
			} else {
				dockSize = Width;
			}
			return DockUtils.SetRectSize(GetAutoSizeBounds(Owner), Owner.Dock, dockSize).Contains(ptScr);
		}
	}
}
