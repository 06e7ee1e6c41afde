/*
 * Handles docking along the owner's bottom edge. Bounds is a strip Width pixels tall at the
 * owner's bottom, and the preview spans the owner's full width.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Zones {
	public class DockBottomZone : BaseDockZone {
		public DockBottomZone(BaseDockControl owner) : this(owner, 0) { }
		public DockBottomZone(BaseDockControl owner, int width) : base(owner, width) { }
		public override Rectangle GetDockingSelection(BaseDockControl control) {
			Rectangle rct = Rectangle.Empty;
			// If the control's original height leaves room for two frame widths, the preview hugs
			// the bottom edge; otherwise it starts 2*SelectionFrameWidth down. Example: owner
			// height 300, OriginalHeight 100, frame 4 gives 300-100-8>0, so y=200 and height 100.
			if (Owner.Height - control.OriginalHeight - 2 * SelectionFrameWidth > 0)
				rct = new Rectangle(0, Owner.Height - control.OriginalHeight, Owner.Width, control.OriginalHeight);
			else
				rct = new Rectangle(0, 2 * SelectionFrameWidth, Owner.Width, Owner.Height - 2 * SelectionFrameWidth);
			return Owner.RectangleToScreen(rct);
		}
		/// <summary>
		/// Refused when the owner disallows bottom clients, or when the control already has a
		/// bottom zone whose owner is as wide as this owner.
		/// </summary>
		static public bool ValidateDockZone(BaseDockControl owner, BaseDockControl control) {
			bool isAllowed = DockUtils.IsAllowed(DockStyle.Bottom, owner.AllowDockClients);
			if (isAllowed) {
				for (int n = 0; n < control.DockZones.Count; n++) {
					BaseDockZone zone = control.DockZones[n];
					if (zone.DockStyle == DockStyle.Bottom && zone.Owner.Width == owner.Width) {
						isAllowed = false;
						break;
					}
				}
			}
			return isAllowed;
		}
		public sealed override DockStyle DockStyle { get { return DockStyle.Bottom; } }
		public override Rectangle Bounds { get { return new Rectangle(0, Owner.Height - Width, Owner.Width, Width); } }
	}
}
