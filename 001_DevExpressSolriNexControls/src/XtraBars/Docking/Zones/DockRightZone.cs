/*
 * Handles docking along the owner's right edge. Bounds is a strip Width pixels wide at the right,
 * and the preview spans the owner's full height and is anchored to the right edge when it fits.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Zones {
	public class DockRightZone : BaseDockZone {
		public DockRightZone(BaseDockControl owner) : this(owner, 0) { }
		public DockRightZone(BaseDockControl owner, int width) : base(owner, width) { }
		public override Rectangle GetDockingSelection(BaseDockControl control) {
			Rectangle rct = Rectangle.Empty;
			// Example: owner width 200, OriginalWidth 150, frame 4 gives 200-150-8=42>0, so x=50
			// and width 150. With OriginalWidth 195 the result is -3, so the preview falls back to
			// x=8 and width 192, keeping two frame widths clear on the left.
			if (Owner.Width - control.OriginalWidth - 2 * SelectionFrameWidth > 0)
				rct = new Rectangle(Owner.Width - control.OriginalWidth, 0, control.OriginalWidth, Owner.Height);
			else
				rct = new Rectangle(2 * SelectionFrameWidth, 0, Owner.Width - 2 * SelectionFrameWidth, Owner.Height);
			return Owner.RectangleToScreen(rct);
		}
		/// <summary>
		/// Refused when the owner disallows right clients, or when the control already has a right
		/// zone whose owner is as tall as this owner.
		/// </summary>
		static public bool ValidateDockZone(BaseDockControl owner, BaseDockControl control) {
			bool isAllowed = DockUtils.IsAllowed(DockStyle.Right, owner.AllowDockClients);
			if (isAllowed) {
				for (int n = 0; n < control.DockZones.Count; n++) {
					BaseDockZone zone = control.DockZones[n];
					if (zone.DockStyle == DockStyle.Right && zone.Owner.Height == owner.Height) {
						isAllowed = false;
						break;
					}
				}
			}
			return isAllowed;
		}
		public sealed override DockStyle DockStyle { get { return DockStyle.Right; } }
		public override Rectangle Bounds { get { return new Rectangle(Owner.Width - Width, 0, Width, Owner.Height); } }
	}
}
