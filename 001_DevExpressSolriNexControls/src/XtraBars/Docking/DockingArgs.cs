/*
 * Holds the state of a dock drag and of a resize: the control moved or sized, its pointer point,
 * and the target zone and grab offset when docking. Clear resets to idle; IsDocking and IsSizing
 * report an active operation.
 */
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Zones;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking {
	public class DockingArgs {
		public BaseDockZone		DockingTargetZone;
		public Point			DockingPoint;
		public Size				DockingOffset;
		public BaseDockControl	DockingControl;
		public bool				IsControl;

		public DockingArgs() {
			Clear();
		}
		public void Clear() {
			DockingPoint = DockManager.InvalidPoint;
			DockingOffset = Size.Empty;
			DockingTargetZone = null;
			DockingControl = null;
			IsControl = false;
		}

		/// <summary>
		/// Moves the rectangle so the grab offset stays under the pointer: with an offset of 10,5
		/// and pt 100,50, the rectangle starts at 90,45.
		/// </summary>
		public Rectangle GetFloatDockRect(Point pt) { 
			Rectangle r = DockingRect;
			r.Offset(pt.X - DockingOffset.Width, pt.Y - DockingOffset.Height);
			return r;
		}
		public Rectangle DockingRect {
			get {
				if(!IsDocking) return Rectangle.Empty;
				Rectangle r;
				// A control that is already floating takes its size from its float form; otherwise
				// it uses FloatingSize.
				if(DockingControl.FloatDockSite != null) 
					r = new Rectangle(0, 0, DockingControl.FloatDockSite.FloatForm.Width, DockingControl.FloatDockSite.FloatForm.Height);
				else
					r = new Rectangle(Point.Empty, DockingControl.FloatingSize);
				return r;
			}
		}
		public bool IsDocking {
			get { return DockingControl != null; }
		}
	}
	public class SizingArgs {
		public Point SizingPoint;
		public BaseDockControl SizingControl;
		public SizingArgs() {
			Clear();
		}
		public void Clear() {
			SizingControl = null;
			SizingPoint = DockManager.InvalidPoint;
		}
		public bool IsSizing {
			get { return SizingControl != null; }
		}
	}
}
