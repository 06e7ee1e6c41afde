/*
 * Handles docking along the owner's left edge. Bounds is a strip Width pixels wide at the left,
 * and the preview spans the owner's full height.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Zones {
	public class DockLeftZone : BaseDockZone {
		public DockLeftZone(BaseDockControl owner) : this(owner, 0) { }
		public DockLeftZone(BaseDockControl owner, int width) : base(owner, width) { }
		public override Rectangle GetDockingSelection(BaseDockControl control) {
			Rectangle rct = Rectangle.Empty;
			// The preview takes the control's original width if that is strictly less than the
			// owner width minus two frame widths, else that limit. Example: owner width 200, frame
			// 4: OriginalWidth 150 gives 150; OriginalWidth 195 gives 192.
			if (control.OriginalWidth < Owner.Width - 2 * SelectionFrameWidth)
				rct = new Rectangle(0, 0, control.OriginalWidth, Owner.Height);
			else
				rct = new Rectangle(0, 0, Owner.Width - 2 * SelectionFrameWidth, Owner.Height);
			return Owner.RectangleToScreen(rct);
		}
		/// <summary>
		/// Refused when the owner disallows left clients, or when the control already has a left
		/// zone whose owner is as tall as this owner.
		/// </summary>
		static public bool ValidateDockZone(BaseDockControl owner, BaseDockControl control) {
			bool isAllowed = DockUtils.IsAllowed(DockStyle.Left, owner.AllowDockClients);
			if (isAllowed) {
				for (int n = 0; n < control.DockZones.Count; n++) {
					BaseDockZone zone = control.DockZones[n];
					if (zone.DockStyle == DockStyle.Left && zone.Owner.Height == owner.Height) {
						isAllowed = false;
						break;
					}
				}
			}
			return isAllowed;
		}
		public sealed override DockStyle DockStyle { get { return DockStyle.Left; } }
		public override Rectangle Bounds { get { return new Rectangle(0, 0, Width, Owner.Height); } }
	}
}
