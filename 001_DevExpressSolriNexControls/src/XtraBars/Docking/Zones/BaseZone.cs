using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Zones {
	/// <summary>
	/// An area of a dock control (Bounds, in its client coordinates) where a drop docks or a drag
	/// resizes.
	/// </summary>
	public abstract class BaseZone {
		BaseDockControl owner;
		int width;
		public BaseZone(BaseDockControl owner, int width) {
			this.owner = owner;
			this.width = width;
		}
		public BaseDockControl Owner { get { return owner; } }
		public int Width { get { return width; } }
		public int SelectionFrameWidth { get { return 4; } }
		public abstract Rectangle Bounds { get; }
		public virtual bool IsZonePoint(Point ptScreen) {
			return Owner.RectangleToScreen(Bounds).Contains(ptScreen);
		}
	}
	/// <summary>
	/// The drop zones of a dock control; the first that takes a point wins.
	/// </summary>
	public class DockZoneCollection : CollectionBase {
		public BaseDockZone this[int index] { get { return (BaseDockZone)List[index]; } }
		public int Add(BaseDockZone zone) { return List.Add(zone); }
		public void Insert(int index, BaseDockZone zone) { List.Insert(index, zone); }
	}
	/// <summary>
	/// The middle of a panel: a drop there puts both panels in a tab container.
	/// </summary>
	public class DockPanelFillZone : BaseDockZone {
		public DockPanelFillZone(BaseDockControl owner) : base(owner) { }
		public override DockStyle DockStyle { get { return DockStyle.Fill; } }
		public override Rectangle Bounds {
			get {
				Rectangle r = Owner.ClientRectangle;
				r.Inflate(-Owner.ZonesWidth, -Owner.ZonesWidth);
				return r;
			}
		}
	}
	/// <summary>
	/// The middle of a tab container: a drop there adds a tab.
	/// </summary>
	public class TabContainerZone : DockPanelFillZone {
		public TabContainerZone(BaseDockControl owner) : base(owner) { }
	}
}
