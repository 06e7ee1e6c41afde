/*
 * Handles docking into the owner's whole area, since Bounds covers the full owner.
 * ValidateDockZone allows this only when fill docking is allowed, the control is the owner itself,
 * and the owner has no children.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Zones {
	public class DockFillZone : BaseDockZone {
		public DockFillZone(BaseDockControl owner) : this(owner, 0) { }
		public DockFillZone(BaseDockControl owner, int width) : base(owner, width) { }
		static public bool ValidateDockZone(BaseDockControl owner, BaseDockControl control) {
			return DockUtils.IsAllowed(DockStyle.Fill, owner.AllowDock) && owner == control && owner.ChildCount == 0;
		}
		public sealed override DockStyle DockStyle { get { return DockStyle.Fill; } }
		public override Rectangle Bounds { get { return new Rectangle(0, 0, Owner.Width, Owner.Height); } }
	}
}
