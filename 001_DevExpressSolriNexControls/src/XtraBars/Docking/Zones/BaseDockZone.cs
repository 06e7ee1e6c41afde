/*
 * Base class for dock zones, strips of an owner control that dock a dragged control to that owner
 * using the zone's DockStyle and DockIndex. CanDock asks the owner's CanDockHost. The preview
 * rectangle is Bounds in screen coordinates, which subclasses narrow.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Zones {
	public abstract class BaseDockZone : BaseZone {
		public BaseDockZone(BaseDockControl owner) : this(owner, 0) { }
		public BaseDockZone(BaseDockControl owner, int width) : base(owner, width) { }
		public virtual void Dock(BaseDockControl control) {
			control.DockTo(Owner, DockStyle, DockIndex);
		}
		public virtual bool CanDock(BaseDockControl control) {
			return Owner.CanDockHost(control, DockStyle);
		}
		public virtual Rectangle GetDockingSelection(BaseDockControl control) {
			return Owner.RectangleToScreen(Bounds);
		}
		public virtual void DrawDockingSelection(Graphics gr, BaseDockControl control, Point pt) {
			// DrawReversibleFrame draws an inverting frame in screen coordinates, so drawing the
			// same rectangle again erases it.
			ControlPaint.DrawReversibleFrame(GetDockingSelection(control), Color.Gray, FrameStyle.Thick);
		}
		public virtual int DockIndex { 
			get { return -1; } 
		}
		public abstract DockStyle DockStyle { get; }
	}
}
