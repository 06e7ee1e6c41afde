/*
 * Splitter zones that let a user drag one edge of a docked child to resize it. A drag is checked
 * with CanResize, previewed by drawing GetResizingSelection as a reversible rectangle, and applied
 * by DoResize, which wraps the subclass's Resize in the manager's BeginResize and EndResize and
 * then has the parent realign its children. ValidateResizeZone pairs each edge with the opposite
 * DockStyle, so a Right-docked child is resized from its left edge. Bounds is the grip strip
 * relative to the owner, Width thick.
 */
using System.Windows.Forms;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Zones {
	public abstract class BaseResizeZone : BaseZone {
		public BaseResizeZone(BaseDockControl owner) : this(owner, 0) {}
		public BaseResizeZone(BaseDockControl owner, int width) : base(owner, width) {}



		/// <summary>
		/// EndResize sits in finally so the manager's resize state is closed even if Resize throws;
		/// the parent realignment after it runs only when Resize completes.
		/// </summary>
		public void DoResize(Point startPoint, Point endPoint) {
			Owner.Manager.BeginResize();
			try {
				Resize(startPoint, endPoint);
			}
			finally {
				Owner.Manager.EndResize();
			}
			if (Owner.ParentDockControl != null) {
				Owner.ParentDockControl.RealignChildrenBounds();
			}
		}
		public virtual bool CanResize(Point startPoint, Point endPoint) { return false; }
		public virtual Rectangle GetResizingSelection(Point pt) { return Rectangle.Empty; }
		/// <summary>
		/// FillReversibleRectangle inverts screen pixels, so drawing at the same point a second
		/// time erases the frame; the caller must repeat the last point to clear it.
		/// </summary>
		public virtual void DrawResizingSelection(Graphics gr, Point pt) { ControlPaint.FillReversibleRectangle(GetResizingSelection(pt), Color.Gray); }
		protected virtual void Resize(Point startPoint, Point endPoint) {}
		public Cursor Cursor { get { return (Direction == Direction.Vertical) ? Cursors.SizeWE : Cursors.SizeNS; } }
		public abstract Direction Direction { get; }
	}

	public class ResizeLeftZone : BaseResizeZone {

		public ResizeLeftZone(BaseDockControl owner) : this(owner, 0) {}
		public ResizeLeftZone(BaseDockControl owner, int width) : base(owner, width) {}


		/// <summary>
		/// A SelectionFrameWidth-wide line over the owner's screen height, starting at the cursor.
		/// </summary>
		public override Rectangle GetResizingSelection(Point pt) {
			Rectangle rect = Owner.RectangleToScreen(Owner.ClientRectangle);
			rect.X = pt.X;
			rect.Width = SelectionFrameWidth;
			return rect;
		}
		/// <summary>
		/// Dragging left grows the owner because its grip is on the left: Width 200 dragged from X
		/// 300 to 280 gives 220. MinWidth is inclusive, MaxWidth exclusive, and the owner's
		/// CanResizing has the final say.
		/// </summary>
		public override bool CanResize(Point startPoint, Point endPoint) {
			int width = Owner.Width + (startPoint.X - endPoint.X);
			return Owner.MinWidth <= width && width < Owner.MaxWidth && Owner.CanResizing(width, Owner.Height);
		}
		public static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
			return owner.ParentDockControl != null && owner.DockStyle == DockStyle.Right;
		}
		protected override void Resize(Point startPoint, Point endPoint) {
			Owner.Width = Owner.Width + (startPoint.X - endPoint.X);
		}

		/// <summary>
		/// Grip is the leftmost Width pixels over the owner's full height.
		/// </summary>
		public override Rectangle Bounds { get { return new Rectangle(0, 0, Width, Owner.Height); } }
		public override Direction Direction { get { return Direction.Vertical; } }
	}

	public class ResizeRightZone : BaseResizeZone {

		public ResizeRightZone(BaseDockControl owner) : this(owner, 0) {}
		public ResizeRightZone(BaseDockControl owner, int width) : base(owner, width) {}

		public override Rectangle GetResizingSelection(Point pt) {
			Rectangle rect = Owner.RectangleToScreen(Owner.ClientRectangle);
			// The line ends at the cursor, mirroring ResizeLeftZone.
			rect.X = pt.X - SelectionFrameWidth;
			rect.Width = SelectionFrameWidth;
			return rect;
		}

		public override bool CanResize(Point startPoint, Point endPoint) {
			// Dragging right grows the owner here: Width 200 dragged from X 300 to 320 gives 220.
			int width = Owner.Width - (startPoint.X - endPoint.X);
			return Owner.MinWidth <= width && width < Owner.MaxWidth && Owner.CanResizing(width, Owner.Height);
		}

		public static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
			return owner.ParentDockControl != null && owner.DockStyle == DockStyle.Left;
		}

		protected override void Resize(Point startPoint, Point endPoint) {
			Owner.Width = Owner.Width - (startPoint.X - endPoint.X);
		}

		public override Rectangle Bounds { get { return new Rectangle(Owner.Width - Width, 0, Width, Owner.Height); } }
		public override Direction Direction { get { return Direction.Vertical; } }
	}

	public class ResizeTopZone : BaseResizeZone {

		public ResizeTopZone(BaseDockControl owner) : this(owner, 0) {}
		public ResizeTopZone(BaseDockControl owner, int width) : base(owner, width) {}


		public override Rectangle GetResizingSelection(Point pt) {
			Rectangle rect = Owner.RectangleToScreen(Owner.ClientRectangle);
			rect.Y = pt.Y;
			rect.Height = SelectionFrameWidth;
			return rect;
		}

		public override bool CanResize(Point startPoint, Point endPoint) {
			// Dragging up grows the owner, with MaxHeight exclusive as in the width checks.
			int height = Owner.Height + (startPoint.Y - endPoint.Y);
			return Owner.MinHeight <= height && height < Owner.MaxHeight && Owner.CanResizing(Owner.Width, height);
		}

		public static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
			return owner.ParentDockControl != null && owner.DockStyle == DockStyle.Bottom;
		}

		protected override void Resize(Point startPoint, Point endPoint) {
			Owner.Height = Owner.Height + (startPoint.Y - endPoint.Y);
		}

		public override Rectangle Bounds { get { return new Rectangle(0, 0, Owner.Width, Width); } }
		public override Direction Direction { get { return Direction.Horizontal; } }
	}

	public class ResizeBottomZone : BaseResizeZone {

		public ResizeBottomZone(BaseDockControl owner) : this(owner, 0) {}
		public ResizeBottomZone(BaseDockControl owner, int width) : base(owner, width) {}

		public override Rectangle GetResizingSelection(Point pt) {
			Rectangle rect = Owner.RectangleToScreen(Owner.ClientRectangle);
			rect.Y = pt.Y - SelectionFrameWidth
				;
			rect.Height = SelectionFrameWidth;
			return rect;
		}

		public override bool CanResize(Point startPoint, Point endPoint) {
			// Dragging down grows the owner: Height 120 dragged from Y 500 to 530 gives 150.
			int height = Owner.Height - (startPoint.Y - endPoint.Y);
			return Owner.MinHeight <= height && height < Owner.MaxHeight && Owner.CanResizing(Owner.Width, height);
		}

		public static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
			return owner.ParentDockControl != null && owner.DockStyle == DockStyle.Top;
		}

		protected override void Resize(Point startPoint, Point endPoint) {
			Owner.Height -= startPoint.Y - endPoint.Y;
		}

		/// <summary>
		/// Grip is the bottom Width pixels of the owner.
		/// </summary>
		public override Rectangle Bounds { get { return new Rectangle(0, Owner.Height - Width, Owner.Width, Width); } }
		public override Direction Direction { get { return Direction.Horizontal; } }
	}

	public class AutoHideLeftZone : ResizeLeftZone {

		public AutoHideLeftZone(BaseDockControl owner) : this(owner, 0) {}
		public AutoHideLeftZone(BaseDockControl owner, int width) : base(owner, width) {}


		/// <summary>
		/// Since &amp;&amp; binds tighter than ||, this accepts an auto-sized host site with width
		/// from 1 up to below the container parent's width less the host site's width, or a fixed
		/// host site with width below the host site's width. Example: parent 800 and auto-sized
		/// host site 30 allow 1 to 769.
		/// </summary>
		public override bool CanResize(Point startPoint, Point endPoint) {
			int width = Owner.Width + (startPoint.X - endPoint.X);
			int height = Owner.Height;
			bool canResize = width > 0 && Owner.AutoHideHostSite.AutoSize && width < Owner.AutoHideContainer.Parent.Width - Owner.AutoHideHostSite.Width || 
				!Owner.AutoHideHostSite.AutoSize && width < Owner.AutoHideHostSite.Width;
			return canResize && Owner.CanResizing(width, height);
		}
		/// <summary>
		/// Applies only to an auto-hidden owner that its host site places on the Right, where the
		/// grip is its left edge.
		/// </summary>
		public new static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
			return owner.AutoHide && owner.AutoHideHostSite != null && owner.AutoHideHostSite.GetPositionByControl(owner) == AutoHidePosition.Right;
		}
	}
}
