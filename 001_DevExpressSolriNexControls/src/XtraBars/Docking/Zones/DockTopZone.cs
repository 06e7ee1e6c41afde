/*
 * Handles docking along the owner's top edge. Bounds is a strip Width pixels tall at the top, and
 * the preview spans the owner's full width.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Zones {
	public class DockTopZone : BaseDockZone {
		public DockTopZone(BaseDockControl owner) : this(owner, 0) { }
		public DockTopZone(BaseDockControl owner, int width) : base(owner, width) { }
		public override Rectangle GetDockingSelection(BaseDockControl control) {
			Rectangle rct = Rectangle.Empty;
			// The preview height is the control's original height if that is strictly below the
			// owner height minus two frame widths, else that limit. Example: owner height 120,
			// frame 4, OriginalHeight 130 gives 112.
			if (control.OriginalHeight < Owner.Height - 2 * SelectionFrameWidth)
				rct = new Rectangle(0, 0, Owner.Width, control.OriginalHeight);
			else
				rct = new Rectangle(0, 0, Owner.Width, Owner.Height - 2 * SelectionFrameWidth);
			return Owner.RectangleToScreen(rct);
		}
		/// <summary>
		/// Refused when the owner disallows top clients, or when the control already has a top zone
		/// whose owner is as wide as this owner.
		/// </summary>
		static public bool ValidateDockZone(BaseDockControl owner, BaseDockControl control) {
			bool isAllowed = DockUtils.IsAllowed(DockStyle.Top, owner.AllowDockClients);
			if (isAllowed) {
				for (int n = 0; n < control.DockZones.Count; n++) {
					BaseDockZone zone = control.DockZones[n];
					if (zone.DockStyle == DockStyle.Top && zone.Owner.Width == owner.Width) {
						isAllowed = false;
						break;
					}
				}
			}
			return isAllowed;
		}
		public sealed override DockStyle DockStyle { get { return DockStyle.Top; } }
		public override Rectangle Bounds { get { return new Rectangle(0, 0, Owner.Width, Width); } }
	}
}
