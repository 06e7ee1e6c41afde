/*
 * Defines the resize zones that decide whether a drag may resize a dock control and, for side
 * containers, how the resize is carried out. Auto-hide zones recompute the panel's width or height
 * from the drag delta, bound it by the auto-hide host site's size, then defer to
 * Owner.CanResizing. Container zones pass the signed drag delta to a side container for both the
 * check and the resize. Auto-size zones add only constructors and static ValidateResizeZone tests
 * keyed on the owner's Dock style. ResizeZoneCollection stores zones and returns null for an
 * out-of-range index.
 */
#region USING directives

using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

#endregion USING directives
namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Zones {
    #region AutoHideZone

    public class AutoHideRightZone : ResizeRightZone {
        /// <summary>
        /// The single-argument form starts the zone with width 0.
        /// </summary>
        public AutoHideRightZone(BaseDockControl owner) : this(owner, 0) { }
        public AutoHideRightZone(BaseDockControl owner, int width) : base(owner, width) { }

        public override bool CanResize(Point startPoint, Point endPoint) {
            // Dragging right grows the width: with Width 200 and a drag from x=100 to x=130,
            // width is 200 - (100 - 130) = 230.
            int width = Owner.Width - (startPoint.X - endPoint.X);
            int height = Owner.Height;

            // Because && binds tighter than ||, there are two branches: with an AutoSize host the
            // width must be positive and below the container parent's width minus the host site's
            // width (parent 800 and host 30 allow 1 through 769); otherwise it only has to be
            // below the host site's width.
            bool success = (width > 0 && Owner.AutoHideHostSite.AutoSize && 
                        width < Owner.AutoHideContainer.Parent.Width - Owner.AutoHideHostSite.Width ||
                        !Owner.AutoHideHostSite.AutoSize && width < Owner.AutoHideHostSite.Width);

            // A width inside the host bounds still fails if the owner's CanResizing rejects it;
            // the height passed is the current one, since a horizontal drag leaves it unchanged.
            return success && Owner.CanResizing(width, height);
        }

        public static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
            // Static test for whether this zone applies: the owner must be auto-hidden, have a
            // host site, and the host must report the owner's position as Left.
            return owner.AutoHide && owner.AutoHideHostSite != null && 
                owner.AutoHideHostSite.GetPositionByControl(owner) == AutoHidePosition.Left;
        }
    }
    #endregion

    #region AutoHideTopZone

    public class AutoHideTopZone : ResizeTopZone {
        public AutoHideTopZone(BaseDockControl owner) : this(owner, 0) { }
        public AutoHideTopZone(BaseDockControl owner, int width) : base(owner, width) { }

        public override bool CanResize(Point startPoint, Point endPoint) {
            // The top edge grows upward: with Height 150 and a drag from y=50 to y=20, height
            // is 150 + 30 = 180.
            int height = Owner.Height + (startPoint.Y - endPoint.Y);
            int width = Owner.Width;

            // Same two-branch bound as the horizontal zone, applied to height: an AutoSize host
            // with container parent height 600 and host height 25 allows heights 1 through 574.
            bool success = (height > 0 && Owner.AutoHideHostSite.AutoSize && 
                height < Owner.AutoHideContainer.Parent.Height - Owner.AutoHideHostSite.Height ||
                !Owner.AutoHideHostSite.AutoSize && height < Owner.AutoHideHostSite.Height);

            return success && Owner.CanResizing(width, height);
        }

        public static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
            // Applies only when the host site reports the owner's position as Bottom.
            return owner.AutoHide && owner.AutoHideHostSite != null && 
                owner.AutoHideHostSite.GetPositionByControl(owner) == AutoHidePosition.Bottom;
        }
    }
    #endregion

    #region AutoHideBottomZone

    public class AutoHideBottomZone : ResizeBottomZone {
        public AutoHideBottomZone(BaseDockControl owner) : this(owner, 0) {}
        public AutoHideBottomZone(BaseDockControl owner, int width) : base(owner, width) {}

        public override bool CanResize(Point startPoint, Point endPoint) {
            // With Height 150 and a drag from y=50 to y=80, height is 150 - (50 - 80) = 180.
            int height = Owner.Height - (startPoint.Y - endPoint.Y);
            int width = Owner.Width;

            bool success = (height > 0 && Owner.AutoHideHostSite.AutoSize && 
                height < Owner.AutoHideContainer.Parent.Height - Owner.AutoHideHostSite.Height ||
                !Owner.AutoHideHostSite.AutoSize && height < Owner.AutoHideHostSite.Height);

            return success && Owner.CanResizing(width, height);
        }

        public static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
            // Applies only when the host site reports the owner's position as Top.
            return owner.AutoHide && owner.AutoHideHostSite != null && 
                owner.AutoHideHostSite.GetPositionByControl(owner) == AutoHidePosition.Top;
        }
    }
    #endregion

    public class HorzContainerZone : ResizeRightZone {
        public HorzContainerZone(BaseDockControl owner, int width)
            : base(owner, width) { }

        public override bool CanResize(Point startPoint, Point endPoint) {
            bool success = base.CanResize(startPoint, endPoint);

            // The delta is signed, so a drag from x=100 to x=80 passes -20 and the side container
            // can refuse either shrinking or growing the child; it is asked only after the base
            // check passes.
            success = success && Owner.SideContainer.CanChildResize(Owner.SideContainerItem, endPoint.X - startPoint.X);

            return success;
        }

        protected override void Resize(Point startPoint, Point endPoint) {
            // Replaces the base resize: the horizontal side container applies the same signed X
            // delta to the owner's item.
            Owner.HorzSideContainer.DoChildResize(Owner.HorzSideContainerItem, endPoint.X - startPoint.X);
        }

        public static bool ValidateResizeZone(HorzContainerDockSite owner, BaseDockControl control) {
            // A control is never given a resize zone against itself.
            if(owner == control)
                return false;

            // The zone exists only when the control belongs to this container and
            // GetNextValidChild finds a child for the control's dock index; a null owner yields
            // false.
            return owner != null && control.HorzSideContainer == owner && owner.GetNextValidChild(control.HorzSideContainerItem.DockIndex) != null;
        }
    }

    public class VertContainerZone : ResizeBottomZone {
        public VertContainerZone(BaseDockControl owner, int width)
            : base(owner, width) { }

        public override bool CanResize(Point startPoint, Point endPoint) {
            bool success = base.CanResize(startPoint, endPoint);

            // Vertical counterpart of the horizontal check, using the signed Y delta.
            success = success && Owner.SideContainer.CanChildResize(Owner.SideContainerItem, endPoint.Y - startPoint.Y);

            return success;
        }

        protected override void Resize(Point startPoint, Point endPoint) {
            // The vertical side container applies the signed Y delta to the owner's item.
            Owner.VertSideContainer.DoChildResize(Owner.VertSideContainerItem, endPoint.Y - startPoint.Y);
        }

        public static bool ValidateResizeZone(VertContainerDockSite owner, BaseDockControl control) {
            if(owner == control)
                return false;

            // Same membership and next-child test as the horizontal zone, on the vertical
            // container.
            return owner != null && control.VertSideContainer == owner && owner.GetNextValidChild(control.VertSideContainerItem.DockIndex) != null;
        }
    }

    #region AutoSizeZone

    public class AutoSizeLeftZone : ResizeLeftZone {
        public AutoSizeLeftZone(DockSite owner, int width) : base(owner, width) { }

        public static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
            // The zone sits on the edge opposite the dock side: a site docked Right gets a
            // left-edge zone, and only once it has a parent.
            return owner.Parent != null && owner.Dock == DockStyle.Right;
        }
    }

    public class AutoSizeRightZone : ResizeRightZone {
        public AutoSizeRightZone(DockSite owner, int width) : base(owner, width) { }

        public static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
            // Undocked (None) sites also get a right-edge zone, just as AutoSizeBottomZone gives
            // them a bottom one.
            return owner.Parent != null && (owner.Dock == DockStyle.Left || owner.Dock == DockStyle.None);
        }
    }

    public class AutoSizeTopZone : ResizeTopZone {
        public AutoSizeTopZone(DockSite owner, int width) : base(owner, width) { }

        public static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
            return owner.Parent != null && owner.Dock == DockStyle.Bottom;
        }
    }

    public class AutoSizeBottomZone : ResizeBottomZone {
        public AutoSizeBottomZone(DockSite owner, int width) : base(owner, width) { }

        public static bool ValidateResizeZone(BaseDockControl owner, BaseDockControl control) {
            return owner.Parent != null && (owner.Dock == DockStyle.Top || owner.Dock == DockStyle.None);
        }
    }
    #endregion

    /// <summary>
    /// Typed wrapper over CollectionBase that accepts any BaseResizeZone, with no check against
    /// duplicates.
    /// </summary>
    public class ResizeZoneCollection : System.Collections.CollectionBase {
        public ResizeZoneCollection () {}

        public int Add(BaseResizeZone zone) {
            return List.Add(zone);
        }

        public void Insert(int index, BaseResizeZone zone) {
            List.Insert(index, zone);
        }

        public void Remove(BaseResizeZone zone) {
            List.Remove(zone);
        }

        public int IndexOf(BaseResizeZone zone) {
            return List.IndexOf(zone);
        }

        public BaseResizeZone this[int index] {
            get {
                // Out-of-range reads return null instead of throwing: with Count 3, indexes -1 and
                // 3 both give null. The indexer has no setter.
                if(index < 0 || index > Count - 1)
                    return null;
                return List[index] as BaseResizeZone;
            }
        }
    }
}
