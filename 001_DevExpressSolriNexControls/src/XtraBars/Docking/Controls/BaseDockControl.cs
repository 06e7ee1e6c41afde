/*
 * Keeps the dock tree: each node has a parent (dockParent) and an ordered child list that mirrors,
 * but is kept apart from, the WinForms Controls collection, and it lays those children out, paints
 * its own caption and border, and drives resize, drag and caption-button presses. Docking runs
 * through DockTo, which checks CanDockHost, takes the control out of its old parent
 * (RemoveFromDock, then DestroyLayout on that parent) and lets the target's CreateLayout place it,
 * in the end through AddIntoDock. Floating and auto-hide store the docked place in savedPosition,
 * which DockBack and RestoreFromAutoHide read back. Lock counters (lockLayout, lockVisibility,
 * lockSize) tell resize handlers whether a size change came from a layout or from the user.
 * Dispose must unregister before detaching, because a node without its own manager finds one only
 * through its parent.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Drawers;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Zones;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Controls {
	/// <summary>
	/// A node of the dock tree. The tree is kept apart from the control tree: a child docked here
	/// is in Children and, unless it is auto-hidden (then its parent control is its slide-out
	/// container), in Controls too. Children are laid out in ClientRect by RealignChildrenBounds;
	/// the caption, its buttons and the border are painted in the client area around ClientRect.
	/// </summary>
	[ToolboxItem(false)]
	public class BaseDockControl : ContainerControl, IDockControl {
		/// <summary>
		/// Layout sizes in pixels; with ZonesWidth 20, MinimizedWidth is Math.Max(40, 19 + 2 * 2) =
		/// 40.
		/// </summary>
		public const int CaptionHeight = 19, BorderWidth = 2, CaptionButtonSize = 15;
		/// <summary>
		/// May stay null for a node inside a tree; the Manager getter then climbs the parents, and
		/// Register copies the found manager into this field.
		/// </summary>
		DockManager manager;
		/// <summary>
		/// dockParent and children are changed together by AddIntoDock, DetachFromParent and
		/// ReplaceInParent, so a child's dockParent is always the node whose list holds it.
		/// </summary>
		BaseDockControl dockParent;
		ArrayList children;
		DockStyle dockStyle;
		/// <summary>
		/// originalSize is the width or height a side child asks for in RealignChildrenBounds;
		/// floatingSize is the client size of the float window made for it.
		/// </summary>
		Size originalSize, floatingSize;
		/// <summary>
		/// registered records that RegisterDockControl was called, so Unregister runs only after
		/// Register and CheckRegistered never registers twice.
		/// </summary>
		bool showCaption, dockable, allowFloating, dockControlVisible, isDisposing, registered;
		/// <summary>
		/// Counters, not flags, so nested Begin/End pairs work; lockLayout and lockVisibility tell
		/// OnResize a size change came from a layout, lockSize stops the slide-out reposition.
		/// </summary>
		int imageIndex, lockLayout, lockSize, lockVisibility, lockSerialize;
		CaptionButtons captionButtons;
		AllowDock allowDock, allowDockClients;
		AppearanceObject appearance;
		DockZoneCollection dockZones;
		ResizeZoneCollection resizeZones;
		/// <summary>
		/// Non-null only on the node that was itself auto-hidden; its descendants find it through
		/// AutoHideControl.
		/// </summary>
		internal DockSiteAutoHideContainer autoHideContainer;
		/// <summary>
		/// Written by StoreDockPosition and read once, then set to null, by DockBack and
		/// RestoreFromAutoHide.
		/// </summary>
		internal DockPositionArgs savedPosition;
		CaptionButtonArgs closeButton, maximizeButton;
		CaptionToggleButtonArgs hideButton;
		/// <summary>
		/// Exists only while OnPaint runs; it is disposed and set back to null afterwards.
		/// </summary>
		protected GraphicsCache fCache;
		/// <summary>
		/// Static, so all dock controls share one appearance set and one painter.
		/// </summary>
		static DockAppearances appearances = new DockAppearances();
		static DockPainter painter = new DockPainter();

		public BaseDockControl() : this(null) { }
		public BaseDockControl(DockManager manager) {
			this.manager = manager;
			children = new ArrayList();
			dockStyle = DockStyle.None;
			showCaption = dockable = allowFloating = dockControlVisible = true;
			imageIndex = -1;
			captionButtons = CaptionButtons.Maximize | CaptionButtons.Hide | CaptionButtons.Close;
			allowDock = allowDockClients = AllowDock.Left | AllowDock.Top | AllowDock.Right | AllowDock.Bottom | AllowDock.Fill;
			appearance = new AppearanceObject();
			// Any change of the control's own appearance values repaints it.
			appearance.Changed += delegate { ViewChanged(); };
			dockZones = new DockZoneCollection();
			resizeZones = new ResizeZoneCollection();
			closeButton = new CaptionButtonArgs();
			maximizeButton = new CaptionButtonArgs();
			hideButton = new CaptionToggleButtonArgs();
			// The size the control has at construction becomes its first requested size.
			originalSize = Size;
			floatingSize = DockConsts.DefaultDockControlFloatingSize;
			// The caption and border are drawn in the client area, so ResizeRedraw repaints all of
			// it when the size changes.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}
		#region tree
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DockManager Manager {
			// Climbs the tree: a node with no manager of its own reports its parent's, and so on
			// up to the root.
			get { return manager == null && dockParent != null ? dockParent.Manager : manager; }
			set {
				if(manager == value) return;
				// Unregistered from the old manager before the field changes, then registered with
				// the new one if there is any.
				if(registered) Unregister();
				manager = value;
				CheckRegistered();
			}
		}
		protected void CheckRegistered() {
			if(!registered && Manager != null) Register();
		}
		protected virtual void Register() {
			registered = true;
			// Pins an inherited manager in the field so the control still has it after it leaves
			// the tree.
			manager = Manager;
			Manager.RegisterDockControl(this);
		}
		protected virtual void Unregister() {
			registered = false;
			if(Manager != null) Manager.UnregisterDockControl(this);
		}
		[Browsable(false)]
		public int ChildCount { get { return children.Count; } }
		public BaseDockControl GetChild(int index) {
			// Out-of-range indexes give null, so GetChild(DockIndex - 1) on a first child is null
			// instead of an exception.
			if(index < 0 || index >= ChildCount) return null;
			return (BaseDockControl)children[index];
		}
		/// <summary>
		/// A child takes part in the layout while it is shown and not auto-hidden.
		/// </summary>
		public bool IsValidChild(BaseDockControl control) {
			// Hidden or auto-hidden children keep their slot in children but get no bounds in
			// RealignChildrenBounds.
			return control != null && control.dockParent == this && control.DockControlVisible && control.autoHideContainer == null;
		}
		[Browsable(false)]
		public int ValidChildCount {
			get {
				int count = 0;
				for(int i = 0; i < ChildCount; i++) if(IsValidChild(GetChild(i))) count++;
				return count;
			}
		}
		public BaseDockControl GetValidChild(int index) { return IsValidChild(GetChild(index)) ? GetChild(index) : null; }
		public BaseDockControl GetFirstValidChild() { return GetNextValidChild(-1); }
		public BaseDockControl GetNextValidChild(int index) { return GetChild(GetNextValidChildIndex(index)); }
		/// <summary>
		/// Passing -1 starts the search at index 0; -1 comes back when there is none, and
		/// GetChild(-1) then yields null.
		/// </summary>
		public int GetNextValidChildIndex(int index) {
			for(int i = index + 1; i < ChildCount; i++) if(IsValidChild(GetChild(i))) return i;
			return -1;
		}
		[Browsable(false)]
		public BaseDockControl ParentDockControl { get { return dockParent; } }
		[Browsable(false)]
		public ContainerDockSite DockContainer { get { return dockParent as ContainerDockSite; } }
		[Browsable(false)]
		public BaseDockControl TopMostDockControl {
			get {
				BaseDockControl c = this;
				while(c.dockParent != null) c = c.dockParent;
				return c;
			}
		}
		[Browsable(false)]
		public int DockIndex { get { return dockParent == null ? -1 : dockParent.children.IndexOf(this); } }
		[Browsable(false)]
		public int DockLevel { get { return dockParent == null ? 0 : dockParent.DockLevel + 1; } }
		[Browsable(false)]
		public TabContainerDockSite TabContainer { get { return dockParent as TabContainerDockSite; } }
		/// <summary>
		/// This control, or the tab container that holds it, when a side container holds that.
		/// </summary>
		[Browsable(false)]
		public BaseDockControl SideContainerItem {
			get {
				// Example: a panel in a tab container inside a side container gives the tab
				// container; a panel directly in a side container gives itself.
				BaseDockControl c = this;
				if(c.dockParent is TabContainerDockSite) c = c.dockParent;
				return c.dockParent is SideContainerDockSite ? c : null;
			}
		}
		[Browsable(false)]
		public SideContainerDockSite SideContainer { get { return SideContainerItem == null ? null : (SideContainerDockSite)SideContainerItem.dockParent; } }
		BaseDockControl FindItemOf(Type containerType) {
			// Returns the direct child of the nearest ancestor of that type, which may be this
			// node itself.
			for(BaseDockControl c = this; c.dockParent != null; c = c.dockParent)
				if(containerType.IsInstanceOfType(c.dockParent)) return c;
			return null;
		}
		[Browsable(false)]
		public BaseDockControl HorzSideContainerItem { get { return FindItemOf(typeof(HorzContainerDockSite)); } }
		[Browsable(false)]
		public BaseDockControl VertSideContainerItem { get { return FindItemOf(typeof(VertContainerDockSite)); } }
		[Browsable(false)]
		public HorzContainerDockSite HorzSideContainer { get { return HorzSideContainerItem == null ? null : (HorzContainerDockSite)HorzSideContainerItem.dockParent; } }
		[Browsable(false)]
		public VertContainerDockSite VertSideContainer { get { return VertSideContainerItem == null ? null : (VertContainerDockSite)VertSideContainerItem.dockParent; } }
		[Browsable(false)]
		public LayoutDockSite LayoutDockSite { get { return FindItemOf(typeof(LayoutDockSite)) == null ? null : (LayoutDockSite)FindItemOf(typeof(LayoutDockSite)).dockParent; } }
		[Browsable(false)]
		public FloatDockSite FloatDockSite { get { return TopMostDockControl as FloatDockSite; } }
		[Browsable(false)]
		public FloatForm FloatForm { get { return FloatDockSite == null ? null : FloatDockSite.FloatForm; } }
		/// <summary>
		/// The auto-hidden control this one belongs to: itself or an ancestor.
		/// </summary>
		[Browsable(false)]
		public BaseDockControl AutoHideControl {
			get {
				// Checks this node first, then each ancestor, so a panel inside an auto-hidden
				// container reports that container.
				for(BaseDockControl c = this; c != null; c = c.dockParent)
					if(c.autoHideContainer != null) return c;
				return null;
			}
		}
		[Browsable(false)]
		public DockSiteAutoHideContainer AutoHideContainer { get { return AutoHideControl == null ? null : AutoHideControl.autoHideContainer; } }
		[Browsable(false)]
		public DockSite AutoHideHostSite { get { return TopMostDockControl as DockSite; } }
		BaseDockControl IDockControl.DockControl { get { return this; } }
		#endregion
		#region docking
		public void DockTo(IDockControl dockControl, DockStyle style) { DockTo(dockControl, style, -1); }
		public virtual void DockTo(IDockControl dockControl, DockStyle style, int index) {
			BaseDockControl target = dockControl == null ? null : dockControl.DockControl;
			// A null target, docking into itself or a style CanDockHost refuses leaves everything
			// unchanged.
			if(target == null || target == this || !target.CanDockHost(this, style)) return;
			// A control with no manager takes the target's before the dock operation starts on it.
			if(Manager == null) Manager = target.Manager;
			Manager.BeginDockOperation();
			try {
				// An auto-hidden control first leaves its hide bar and slide-out container so it
				// can be moved as a normal child.
				if(autoHideContainer != null) ReleaseAutoHide();
				// Going from one float site into another tree drops the stored docked place, so
				// DockBack then falls back to the first dock site.
				if(FloatDockSite != null && FloatDockSite != target.TopMostDockControl) savedPosition = null;
				if(dockParent != null && target != dockParent) {
					// Leaving the old parent may fold it; a target folded away gives its place to
					// the sibling that was left.
					BaseDockControl sibling = target.ChildCount == 2 && target.children.Contains(this) ? target.GetChild(1 - target.children.IndexOf(this)) : null;
					RemoveFromDock();
					// A target being disposed during RemoveFromDock has folded away; the remaining
					// sibling now stands where it was.
					if(target.IsDisposed || target.IsDisposing) target = sibling;
					if(target == null) return;
				}
				// When the control is already the target's child it is not removed first;
				// CreateLayout re-adds it, and AddIntoDock detaches it from that same parent.
				target.CreateLayout(this, style, index);
			} finally {
				Manager.EndDockOperation();
			}
		}
		/// <summary>
		/// The four edges and fill, as far as both sides allow, never into itself or its own subtree;
		/// a dock site takes Fill only while it is empty, a float site also what is not dockable.
		/// </summary>
		public virtual bool CanDockHost(IDockControl control, DockStyle style) {
			BaseDockControl c = control == null ? null : control.DockControl;
			// A non-dockable control is refused only while its manager reports IsDocking and this
			// node is not a float site; a null control is always refused.
			if(c == null || !c.Dockable && c.Manager != null && c.Manager.IsDocking && DockTypeID != DockType.FloatSite) return false;
			// Fill into a node whose DockTypeID marks a dock site works only while that site has
			// no children.
			if(style == DockStyle.Fill && ChildCount > 0 && DockControlTypeID.IsDockSite(DockTypeID)) return false;
			// Walking up from this node: meeting the candidate means this node is the candidate or
			// lies inside it.
			for(BaseDockControl p = this; p != null; p = p.dockParent)
				if(p == c) return false;
			// The style must be allowed both by this host's AllowDockClients and by the control's
			// own AllowDock.
			return DockUtils.IsAllowed(style, AllowDockClients) && DockUtils.IsAllowed(style, c.AllowDock);
		}
		/// <summary>
		/// Puts this control into the parent's children at index (-1 or past the end: last).
		/// </summary>
		protected internal virtual void AddIntoDock(BaseDockControl parent, DockStyle style, int index) {
			if(parent == null) return;
			// A control still in another parent leaves it without DestroyLayout there, so that
			// parent is not folded by this call.
			if(dockParent != null) DetachFromParent();
			// Example: with 3 children an index of 7 or -1 becomes 3, putting the control last.
			if(index < 0 || index > parent.ChildCount) index = parent.ChildCount;
			parent.children.Insert(index, this);
			dockParent = parent;
			dockStyle = style;
			// An auto-hidden control stays inside its slide-out container and is only listed in
			// the parent's children.
			if(autoHideContainer == null) MoveInto(parent);
			// Called after dockParent is set, so a control with no manager of its own registers
			// with the new parent's.
			CheckRegistered();
			parent.OnChildAdded(this);
		}
		protected virtual void OnChildAdded(BaseDockControl control) {
			// The new child gets bounds, the caption text may change, and the manager is told of
			// the change.
			UpdateLayout();
			UpdateText();
			FireChanged();
		}
		/// <summary>
		/// Under Mono a window moved into a parent that has no handle yet stays where it was, so
		/// the parent gets its handle first.
		/// </summary>
		void MoveInto(Control parent) {
			if(IsHandleCreated && !parent.IsHandleCreated) {
				// Reading Handle makes the parent create its window handle.
				IntPtr handle = parent.Handle;
			}
			parent.Controls.Add(this);
		}
		/// <summary>
		/// Out of the tree without folding anything: a layout being restored rebuilds it.
		/// </summary>
		internal void DetachForLayout() {
			if(dockParent != null) DetachFromParent();
		}
		void DetachFromParent() {
			// Parent is compared first: an auto-hidden child's window parent is its slide-out
			// container, which keeps it.
			BaseDockControl p = dockParent;
			p.children.Remove(this);
			dockParent = null;
			if(Parent == p) p.Controls.Remove(this);
		}
		/// <summary>
		/// Takes this control out of its parent; the parent then closes the gap (DestroyLayout).
		/// </summary>
		public void RemoveFromDock() {
			// The old parent is held before detaching because DestroyLayout must run on it
			// afterwards.
			BaseDockControl p = dockParent;
			if(p == null) return;
			DetachFromParent();
			p.DestroyLayout(this);
		}
		/// <summary>
		/// The other control takes this one's place, style and size in the parent.
		/// </summary>
		protected internal void ReplaceInParent(BaseDockControl other) {
			BaseDockControl p = dockParent;
			if(p == null) return;
			// The replacement is taken out of its own parent first, so the index looked up next is
			// not shifted by it.
			if(other.dockParent != null) other.DetachFromParent();
			int index = p.children.IndexOf(this);
			// Bounds and size are taken before this node leaves, so the replacement appears
			// exactly where it was.
			Rectangle bounds = Bounds;
			other.SetOriginalSize(OriginalSize);
			// The slot is overwritten, not removed and inserted, so siblings keep their indexes.
			p.children[index] = other;
			other.dockParent = p;
			other.dockStyle = dockStyle;
			dockParent = null;
			if(Parent == p) p.Controls.Remove(this);
			other.MoveInto(p);
			other.CheckRegistered();
			other.SetControlBounds(bounds);
		}
		protected virtual void CreateLayout(BaseDockControl control, DockStyle style, int index) {
			// Here a negative index means the front (0); AddIntoDock alone treats -1 as last.
			control.AddIntoDock(this, style, index < 0 ? 0 : index);
		}
		protected void CreateContainerLayout(ContainerDockSite container, BaseDockControl control, DockStyle style, int index) {
			// Docking on the container's tail side goes after the given child: index 2 becomes 3.
			if(style == container.TailDockStyle) index++;
			container.AddIntoDockContainerCore(control, style, index);
		}
		protected void CreateTabContainerLayout(BaseDockControl control, DockStyle style, int index) {
			TabContainerDockSite container = new TabContainerDockSite(Manager);
			// Without an index the new control goes after this one (1), so this node stays the
			// first tab, and the newcomer is made the active tab.
			BuildContainer(container, control, index < 0 ? 1 : index);
			container.ActiveChild = control;
		}
		protected void CreateSideContainerLayout(BaseDockControl control, DockStyle style, int index) {
			// Left and Right give a horizontal container, Top, Bottom and Fill a vertical one.
			SideContainerDockSite container = (style == DockStyle.Left || style == DockStyle.Right) ? (SideContainerDockSite)new HorzContainerDockSite(Manager) : new VertContainerDockSite(Manager);
			// Docking on the head side puts the newcomer before this node (0), otherwise after it
			// (1).
			BuildContainer(container, control, style == container.HeadDockStyle ? 0 : 1);
		}
		void BuildContainer(ContainerDockSite container, BaseDockControl control, int index) {
			// Order matters: the newcomer leaves its old place first, the container takes this
			// node's floating size and its place in the parent, then this node and the newcomer go
			// into the container.
			if(control.dockParent != null) control.RemoveFromDock();
			container.SetFloatingSize(FloatingSize);
			ReplaceInParent(container);
			AddIntoDock(container, container.HeadDockStyle, 0);
			control.AddIntoDock(container, container.HeadDockStyle, index);
		}
		/// <summary>
		/// Called on the parent after a child left it.
		/// </summary>
		protected virtual void DestroyLayout(BaseDockControl control) {
			// Called on the old parent after a child left; subclasses may fold themselves here,
			// and the base only lays out and repaints.
			UpdateLayout();
			UpdateText();
			FireChanged();
		}
		protected internal virtual bool CanAcceptSideContainerItems(SideContainerDockSite container) {
			// A side container's items are taken in only by a node of the same dock type, never by
			// the container itself.
			return container != this && container.DockTypeID == DockTypeID;
		}
		public void MakeFloating() {
			// A control without a handle or not shown has no screen position, so the float window
			// opens at (100, 100).
			Point pt = IsHandleCreated && Visible ? PointToScreen(Point.Empty) : new Point(100, 100);
			MakeFloating(pt);
		}
		/// <summary>
		/// The control moves into a new float site whose window opens at the screen point with the
		/// control's floating size; where it was docked is kept for DockBack.
		/// </summary>
		public void MakeFloating(Point scrLocation) {
			if(Manager == null) return;
			// A control that is already the only child of its float site only moves the window.
			if(FloatDockSite != null && FloatDockSite.ChildCount == 1 && dockParent == FloatDockSite) {
				FloatDockSite.FloatFormLocation = scrLocation;
				return;
			}
			// The docked place is stored before DockTo takes the control out of it.
			StoreDockPosition();
			FloatDockSite site = new FloatDockSite(Manager.OwnerForm, Manager);
			site.FloatFormLocation = scrLocation;
			site.FloatFormClientSize = FloatingSize;
			// DockTo may refuse; then the new site is disposed and never shown.
			DockTo(site, DockStyle.Fill, 0);
			if(dockParent == site) site.ShowFloatForm();
			else site.Dispose();
			Manager.FireChanged();
		}
		void StoreDockPosition() {
			// Only a docked place is stored: floating again from a float site keeps the place
			// stored earlier.
			if(dockParent == null || FloatDockSite != null) return;
			DockPositionArgs args = new DockPositionArgs();
			args.Parent = dockParent;
			args.DockIndex = DockIndex;
			args.DockStyle = DockStyle;
			args.OriginalWidth = OriginalWidth;
			args.OriginalHeight = OriginalHeight;
			// Neighbours are null at either end, because GetChild returns null out of range.
			args.PrevSibling = dockParent.GetChild(DockIndex - 1);
			args.NextSibling = dockParent.GetChild(DockIndex + 1);
			// The parent may add its own data to the stored place before it is kept.
			dockParent.OnStoreChildDockPosition(this, args);
			savedPosition = args;
		}
		/// <summary>
		/// Docks a floating control back where it was before it floated: beside a sibling that is
		/// still docked, or into the parent it had, or into the first dock site.
		/// </summary>
		protected internal void DockBack() {
			DockPositionArgs args = savedPosition;
			savedPosition = null;
			// The position is cleared first so it is used at most once, whether or not restoring
			// succeeds.
			if(RestoreDockPosition(args)) return;
			DockSite site = Manager.FindFirstDockSiteInForm();
			// Without a usable stored place the control goes to the left of the first dock site
			// the manager finds in the form.
			if(site != null) DockTo(site, DockStyle.Left, 0);
		}
		/// <summary>
		/// Docks the control by a stored position: into the parent it had, or, where that
		/// container folded away, beside the sibling it had there. False when neither is docked
		/// in a dock site.
		/// </summary>
		bool RestoreDockPosition(DockPositionArgs args) {
			if(args == null || args.Parent == null) return false;
			BaseDockControl target = args.Parent;
			DockStyle style = args.DockStyle;
			int index = args.DockIndex;
			// Example: the old parent was a horizontal container that folded away; with a previous
			// sibling the control docks to its Right, otherwise to the Left of the next one.
			if(target.IsDisposed) {
				target = args.PrevSibling != null ? args.PrevSibling : args.NextSibling;
				index = -1;
				style = DockStyle.Fill;
				if(args.Parent is HorzContainerDockSite) style = target == args.PrevSibling ? DockStyle.Right : DockStyle.Left;
				if(args.Parent is VertContainerDockSite) style = target == args.PrevSibling ? DockStyle.Bottom : DockStyle.Top;
			}
			// Restoring into a hidden-away, auto-hidden or floating place is refused; the stored
			// target must still sit under a DockSite.
			if(target == null || target.IsDisposed || target.AutoHide || !(target.TopMostDockControl is DockSite)) return false;
			// Width and height are restored before DockTo so the new layout uses the old size.
			SetOriginalWidth(args.OriginalWidth);
			SetOriginalHeight(args.OriginalHeight);
			// The stored index is clamped: 5 with 3 children becomes 3; -1 stays last.
			DockTo(target, style, index < 0 ? -1 : Math.Min(index, target.ChildCount));
			// Only when the control landed in that target does the parent get to read back its own
			// stored data.
			if(dockParent == target) target.OnRestoreChildDockPosition(this, args);
			return dockParent != null;
		}
		protected virtual void OnStoreChildDockPosition(BaseDockControl control, DockPositionArgs args) { }
		protected virtual void OnRestoreChildDockPosition(BaseDockControl control, DockPositionArgs args) { }
		/// <summary>
		/// Closing hides the control; Show brings it back where it was.
		/// </summary>
		public virtual void Close() {
			// A control shown in its slide-out container is hidden at once before its visibility
			// flag goes off.
			if(AutoHideHostSite != null && AutoHideHostSite.ShowingControl == this) AutoHideHostSite.HideImmediately();
			DockControlVisible = false;
			// Closing the active control leaves the manager with none active.
			if(Manager != null && Manager.ActiveDockControl == this) Manager.ActiveDockControl = null;
		}
		public void DoActivate() {
			// Subclasses opt in through CanActive, which is false here.
			if(Manager != null && CanActive) Manager.ActiveDockControl = this;
		}
		protected virtual bool IsValidParent(Control control) { return true; }
		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			// A parent the subclass rejects raises a WarningException after the parent has already
			// changed.
			if(Parent != null && !IsValidParent(Parent))
				throw new WarningException(string.Format(DockStrings.ParentControlException, Parent.Name));
		}
		public static void ClearUnvalidated(Control control) {
			// Clears the container's active control only when it is this very control, not a
			// descendant.
			ContainerControl cc = control == null ? null : control.Parent as ContainerControl;
			if(cc != null && cc.ActiveControl == control) cc.ActiveControl = null;
		}
		#endregion
		#region auto-hide
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoHide {
			// True also when an ancestor is auto-hidden, so a panel inside an auto-hidden
			// container reports AutoHide.
			get { return AutoHideControl != null; }
			set {
				if(value == AutoHide) return;
				if(!value) {
					// Turning it off restores the auto-hidden node, which may be an ancestor
					// rather than this one.
					AutoHideControl.RestoreFromAutoHide();
					return;
				}
				if(!CanAutoHideItself) {
					// A container that cannot hide itself hands the request to its own child logic
					// instead.
					if(this is ContainerDockSite) ((ContainerDockSite)this).AutoHideChildCore();
					return;
				}
				// A tab goes to the hide bar with its whole tab container when that container can
				// auto-hide.
				BaseDockControl target = TabContainer != null && TabContainer.CanAutoHide ? TabContainer : this;
				if(target.CanAutoHide && target.AutoHideHostSite != null) target.MakeAutoHide();
			}
		}
		/// <summary>
		/// The control leaves its place for a slide-out container of its host site and a button on
		/// the hide bar of the side it was nearest to; it stays in the site's children with that
		/// side's style, so the layout saves and restores it there.
		/// </summary>
		void MakeAutoHide() {
			DockSite site = AutoHideHostSite;
			Manager.BeginDockOperation();
			try {
				// The side is read while the control is still in its place, because it depends on
				// that place.
				AutoHidePosition position = site.GetControlAutoHidePosition(this);
				StoreDockPosition();
				// The size is taken before the control leaves, so its slide-out container opens at
				// the size it had.
				Size size = Size;
				// A nested control moves up to be a direct child of the site; a direct child only
				// changes its style to the side's.
				if(dockParent != site) {
					RemoveFromDock();
					AddIntoDock(site, DockUtils.GetDockStyleByAutoHidePosition(position), 0);
				} else
					SetDockStyle(DockUtils.GetDockStyleByAutoHidePosition(position));
				SetOriginalSize(size);
				autoHideContainer = new DockSiteAutoHideContainer();
				autoHideContainer.Visible = false;
				// For an auto-sizing site the slide-out container is placed in the site's parent
				// instead of the site.
				autoHideContainer.Parent = site.AutoSize && site.Parent != null ? site.Parent : site;
				MoveInto(autoHideContainer);
				site.RegisterAutoHideDockControl(this, position);
				site.UpdateLayout();
				site.OnControlAutoHideChanged(this);
				site.InvalidateNC();
			} finally {
				Manager.EndDockOperation();
			}
		}
		void RestoreFromAutoHide() {
			DockSite site = AutoHideHostSite;
			Manager.BeginDockOperation();
			try {
				ReleaseAutoHide();
				// Shows the control again with its kept DockControlVisible flag and lets its
				// parent lay out again.
				SetVisibility(DockControlVisible);
				DockPositionArgs args = savedPosition;
				savedPosition = null;
				// When the saved parent is the site itself, or restoring fails, the control stays
				// a child of the site with the side style it was given.
				if(args == null || args.Parent == site || !RestoreDockPosition(args))
					site.UpdateLayout();
				// The site is checked here because the control may have had no host site.
				if(site != null) site.OnControlAutoHideChanged(this);
			} finally {
				Manager.EndDockOperation();
			}
		}
		/// <summary>
		/// Takes the control off its hide bar and out of its slide-out container, back into its
		/// parent's controls.
		/// </summary>
		internal void ReleaseAutoHide() {
			DockSite site = AutoHideHostSite;
			if(site != null) site.UnregisterAutoHideDockControl(this);
			DockSiteAutoHideContainer container = autoHideContainer;
			// The field is cleared before the container is emptied, so checks during removal
			// already see the control as not auto-hidden.
			autoHideContainer = null;
			if(container != null) {
				container.Controls.Remove(this);
				container.Parent = null;
				container.Dispose();
			}
			// The control returns to its dock parent's Controls, ready for the next layout.
			if(dockParent != null) MoveInto(dockParent);
			if(site != null) site.InvalidateNC();
		}
		public virtual bool CanAutoHide { get { return AutoHideHostSite != null; } }
		protected virtual bool CanAutoHideItself { get { return true; } }
		protected virtual AutoHidePosition GetControlAutoHidePosition(BaseDockControl control) {
			BaseDockControl c = control;
			while(c != null && c.dockParent != null && c.dockParent.dockParent != null) c = c.dockParent;
			DockStyle style = c == null ? DockStyle.Left : c.DockStyle;
			switch(style) {
				case DockStyle.Top: return AutoHidePosition.Top;
				case DockStyle.Right: return AutoHidePosition.Right;
				case DockStyle.Bottom: return AutoHidePosition.Bottom;
				default: return AutoHidePosition.Left;
			}
		}
		#endregion
		#region state
		[Browsable(false)]
		public DockStyle DockStyle { get { return dockParent == null ? Dock : dockStyle; } }
		protected internal void SetDockStyle(DockStyle style) { dockStyle = style; }
		[Browsable(false)]
		public DockingState DockState {
			get {
				// Auto-hide is tested first, so an auto-hidden control that is closed still
				// reports AutoHide.
				if(AutoHide) return DockingState.AutoHide;
				if(!DockControlVisible) return DockingState.Hidden;
				return FloatDockSite != null ? DockingState.Floating : DockingState.Docked;
			}
		}
		[DefaultValue(true)]
		public bool DockControlVisible {
			get { return dockControlVisible; }
			set {
				if(value == dockControlVisible) return;
				// An auto-hidden control only changes its flag; it stays in its container, and its
				// hide-bar button is repainted.
				if(autoHideContainer != null) {
					dockControlVisible = value;
					if(!value && AutoHideHostSite != null) AutoHideHostSite.HideImmediately();
					if(AutoHideHostSite != null) AutoHideHostSite.InvalidateNC();
					return;
				}
				SetVisibility(value);
				// Hiding the last shown child of a float site hides the float window too; showing
				// any child shows it again.
				if(FloatDockSite != null && FloatDockSite.ValidChildCount == 0 && !value) FloatDockSite.HideFloatForm();
				if(FloatDockSite != null && value) FloatDockSite.ShowFloatForm();
			}
		}
		/// <summary>
		/// Shows or hides the control; for a control that is not auto-hidden this is also its
		/// DockControlVisible, and the parent lays out its children again.
		/// </summary>
		public void SetVisibility(bool value) {
			// lockVisibility tells OnResize, through UpdateControlOriginalSize, that size changes
			// now come from visibility, not from the user.
			lockVisibility++;
			try {
				if(autoHideContainer == null) dockControlVisible = value;
				Visible = value;
			} finally {
				lockVisibility--;
			}
			// An auto-hidden control has no place in its parent's layout, so only a docked one
			// makes the parent lay out again.
			if(dockParent != null && autoHideContainer == null) {
				dockParent.ChildVisibilityChanged(this);
				dockParent.UpdateLayout();
			}
		}
		[DefaultValue(true)]
		public bool ShowCaption { get { return showCaption; } set { if(showCaption == value) return; showCaption = value; UpdateLayout(); } }
		[DefaultValue(true)]
		public bool Dockable { get { return dockable; } set { dockable = value; } }
		[DefaultValue(true)]
		public bool AllowFloating { get { return allowFloating; } set { allowFloating = value; } }
		[DefaultValue(-1)]
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; } }
		/// <summary>
		/// Changing the buttons repaints, so GetCaptionButtons places the new set.
		/// </summary>
		public CaptionButtons CaptionButtons { get { return captionButtons; } set { captionButtons = value; ViewChanged(); } }
		public AllowDock AllowDock { get { return allowDock; } set { allowDock = value; } }
		public AllowDock AllowDockClients { get { return allowDockClients; } set { allowDockClients = value; } }
		[Browsable(false)]
		public virtual bool CanMaximize { get { return false; } }
		/// <summary>
		/// Off in the base class; subclasses turn caption, border, activation and docking on.
		/// </summary>
		protected internal virtual bool HasCaption { get { return false; } }
		protected internal virtual bool HasBorder { get { return HasCaption; } }
		protected internal virtual bool CanActive { get { return false; } }
		protected internal virtual bool CanDrawSelectionFrame { get { return false; } }
		[Browsable(false)]
		public virtual bool CanDock { get { return false; } }
		[Browsable(false)]
		public virtual int DockTypeID { get { return -1; } }
		[Browsable(false)]
		public DockingOptions DockingOptions { get { return Manager == null ? DefaultOptions : Manager.DockingOptions; } }
		/// <summary>
		/// One shared set of options serves every control without a manager.
		/// </summary>
		static DockingOptions DefaultOptions = new DockingOptions();
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceObject Appearance { get { return appearance; } }
		/// <summary>
		/// The appearance painted: the control's own values over the default appearance of its kind.
		/// </summary>
		[Browsable(false)]
		public AppearanceObject ViewAppearance {
			get {
				// The fallback is set on each read, so a subclass's DefaultAppearance always lies
				// under the control's own values.
				appearance.RealParent = DefaultAppearance;
				return appearance;
			}
		}
		protected virtual AppearanceObject DefaultAppearance { get { return Appearances.Panel; } }
		protected internal static DockAppearances Appearances { get { return appearances; } }
		protected internal DockPainter Painter { get { return painter; } }
		protected internal virtual DockPanel FindDockPanel() {
			// Depth-first through the children; the first panel found in child order wins.
			for(int i = 0; i < ChildCount; i++) {
				DockPanel panel = GetChild(i).FindDockPanel();
				if(panel != null) return panel;
			}
			return null;
		}
		protected internal virtual string GetTabText() { return Text; }
		protected internal virtual object DesignDockComponent { get { return this; } }
		protected virtual string DesignLabel { get { return string.Empty; } }
		protected internal bool IsPrimarySelectedComponent {
			get {
				ISelectionService s = GetSelectionService();
				return s != null && s.PrimarySelection == DesignDockComponent;
			}
		}
		protected internal ISelectionService GetSelectionService() {
			// Outside design mode, or without a manager, there is no selection service.
			return Manager != null && Manager.DesignMode ? GetService(typeof(ISelectionService)) as ISelectionService : null;
		}
		#endregion
		#region size and layout
		[Browsable(false)]
		public int OriginalWidth { get { return originalSize.Width; } }
		[Browsable(false)]
		public int OriginalHeight { get { return originalSize.Height; } }
		[Browsable(false)]
		public Size OriginalSize { get { return originalSize; } }
		protected internal void SetOriginalWidth(int width) { originalSize.Width = width; }
		protected internal void SetOriginalHeight(int height) { originalSize.Height = height; }
		protected internal void SetOriginalSize(Size size) { originalSize = size; }
		[Browsable(false)]
		public Size FloatingSize { get { return floatingSize; } }
		protected internal void SetFloatingSize(Size size) { floatingSize = size; }
		/// <summary>
		/// Twice the zone width: 40 pixels, room for two drop zones.
		/// </summary>
		[Browsable(false)]
		public virtual int MinWidth { get { return 2 * ZonesWidth; } }
		[Browsable(false)]
		public virtual int MinHeight { get { return 2 * ZonesWidth; } }
		[Browsable(false)]
		public int MinimizedWidth { get { return Math.Max(MinWidth, CaptionHeight + 2 * BorderWidth); } }
		[Browsable(false)]
		public int MinimizedHeight { get { return Math.Max(MinHeight, CaptionHeight + 2 * BorderWidth); } }
		/// <summary>
		/// Example: a parent client width of 300 and MinWidth 40 give 260, so a sibling keeps at
		/// least MinWidth.
		/// </summary>
		protected internal virtual int MaxWidth { get { return dockParent == null ? int.MaxValue : dockParent.ClientRect.Width - MinWidth; } }
		protected internal virtual int MaxHeight { get { return dockParent == null ? int.MaxValue : dockParent.ClientRect.Height - MinHeight; } }
		public bool CanResizing(int width, int height) { return width >= MinWidth && height >= MinHeight; }
		/// <summary>
		/// Bounds set by a layout pass, which the original size does not follow.
		/// </summary>
		protected internal void SetControlBounds(Rectangle bounds) {
			// While locked, the resize caused here does not become the original size, because
			// UpdateControlOriginalSize skips layout-locked controls.
			lockLayout++;
			try {
				Bounds = bounds;
			} finally {
				lockLayout--;
			}
		}
		[Browsable(false)]
		public Rectangle ClientRect { get { return GetClientBounds(); } }
		/// <summary>
		/// The client area less the border and the caption.
		/// </summary>
		protected virtual Rectangle GetClientBounds() {
			// Example: 200x150 with both border and caption gives (2, 21, 196, 127); sizes below
			// zero become 0.
			Rectangle r = ClientRectangle;
			if(HasBorder) r.Inflate(-BorderWidth, -BorderWidth);
			if(HasCaption) {
				r.Y += CaptionHeight;
				r.Height -= CaptionHeight;
			}
			if(r.Width < 0) r.Width = 0;
			if(r.Height < 0) r.Height = 0;
			return r;
		}
		protected internal Rectangle CaptionBounds {
			get {
				if(!HasCaption) return Rectangle.Empty;
				Rectangle r = ClientRectangle;
				if(HasBorder) r.Inflate(-BorderWidth, -BorderWidth);
				r.Height = CaptionHeight;
				return r;
			}
		}
		/// <summary>
		/// A child keeps the size a resize zone gave it; other size changes come from layouts.
		/// </summary>
		protected virtual void UpdateControlOriginalSize(BaseDockControl control) {
			// Only a resize the manager reports as sizing, and not caused by a layout or
			// visibility pass, is kept as the requested size.
			if(!control.IsLayoutLocked && !control.IsUpdateVisibilityLocked && Manager != null && Manager.IsSizing) control.SetOriginalSize(control.Size);
		}
		/// <summary>
		/// Side children take their original width or height off the edge they dock to, in index
		/// order; fill children share what is left.
		/// </summary>
		protected internal virtual void RealignChildrenBounds() {
			// While the manager is loading no bounds are set; the loaded layout is applied later.
			if(IsLoading) return;
			Rectangle r = ClientRect;
			ArrayList fill = new ArrayList();
			for(int i = 0; i < ChildCount; i++) {
				BaseDockControl c = GetValidChild(i);
				if(c == null) continue;
				Rectangle b = r;
				switch(c.DockStyle) {
					// Example: ClientRect (0, 0, 300, 200); a Left child of width 100 gets (0, 0,
					// 100, 200) and the rest becomes (100, 0, 200, 200), and a Top child of height
					// 50 then gets (100, 0, 200, 50).
					case DockStyle.Left: b.Width = Math.Min(c.OriginalWidth, r.Width); r.X += b.Width; r.Width -= b.Width; break;
					case DockStyle.Right: b.Width = Math.Min(c.OriginalWidth, r.Width); b.X = r.Right - b.Width; r.Width -= b.Width; break;
					case DockStyle.Top: b.Height = Math.Min(c.OriginalHeight, r.Height); r.Y += b.Height; r.Height -= b.Height; break;
					case DockStyle.Bottom: b.Height = Math.Min(c.OriginalHeight, r.Height); b.Y = r.Bottom - b.Height; r.Height -= b.Height; break;
					default: fill.Add(c); continue;
				}
				c.SetControlBounds(b);
			}
			// Each Fill child is given the same rectangle, the part no side child took.
			foreach(BaseDockControl c in fill) c.SetControlBounds(r);
		}
		protected internal virtual void ChildVisibilityChanged(BaseDockControl control) { }
		protected internal virtual void UpdateLayout() {
			RealignChildrenBounds();
			Invalidate();
		}
		protected internal virtual void UpdateText() {
			// Text changes go up the tree, since parents may show their children's text in
			// captions or tabs.
			if(dockParent != null) dockParent.UpdateText();
			Invalidate();
		}
		protected internal virtual void ViewChanged() { Invalidate(); }
		public void UpdateView() { ViewChanged(); }
		public void SetViewInvalid() { Invalidate(true); }
		public void FireChanged() { if(Manager != null) Manager.FireChanged(); }
		public void FireRefresh() { Refresh(); }
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			// A control being disposed is not laid out; otherwise the parent, or the control
			// itself as a root, decides whether the new size becomes the requested one.
			if(IsDisposing) return;
			(dockParent != null ? dockParent : this).UpdateControlOriginalSize(this);
			// A site docked on the form that changed its own size: the form docks the others again.
			if(dockParent == null && Dock != DockStyle.None && Dock != DockStyle.Fill && Parent != null && !IsLayoutLocked) {
				// The lock makes the resize the form's layout causes on this site skip this step
				// and not change its original size.
				lockLayout++;
				try {
					Parent.PerformLayout();
				} finally {
					lockLayout--;
				}
			}
			// The children follow the new ClientRect after every resize.
			RealignChildrenBounds();
			// A slide-out container that is showing is put back at its final place when the user
			// sizes it.
			if(autoHideContainer != null && !IsSizeLocked && AutoHideHostSite != null && AutoHideHostSite.ShowingControl == this) AutoHideHostSite.SetFinalPosition(this);
			Invalidate();
		}
		/// <summary>
		/// The controls inside are laid out again once their own handles exist: under Mono a text
		/// box created in a panel takes its one-line height back with its handle.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			RealignChildrenBounds();
			// BeginInvoke runs the pass after the current message; a control disposed meanwhile is
			// skipped.
			BeginInvoke(new MethodInvoker(LayoutControls));
		}
		void LayoutControls() {
			if(IsDisposed) return;
			foreach(Control c in Controls) c.PerformLayout();
		}
		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);
			if(dockParent != null) dockParent.UpdateText();
			Invalidate();
		}
		#endregion
		#region zones and mouse
		[Browsable(false)]
		public DockZoneCollection DockZones { get { return dockZones; } }
		[Browsable(false)]
		public ResizeZoneCollection ResizeZones { get { return resizeZones; } }
		[Browsable(false)]
		public int ResizeZoneWidth { get { return 4; } }
		[Browsable(false)]
		public int ZonesWidth { get { return 20; } }
		/// <summary>
		/// Rebuilds the drop zones and the resize zones of this control from it and its ancestors.
		/// </summary>
		public void DoUpdateDockZones() {
			// Zones of this control and of each ancestor go into this control's collections,
			// nearest first.
			DockZones.Clear();
			ResizeZones.Clear();
			for(BaseDockControl p = this; p != null; p = p.dockParent) {
				p.UpdateControlDockZones(this, ZonesWidth);
				p.UpdateControlResizeZones(this);
			}
		}
		protected virtual void UpdateControlDockZones(BaseDockControl control, int zoneWidth) {
			// Each side zone is added only when the zone type accepts this host for that control.
			if(DockLeftZone.ValidateDockZone(this, control)) control.DockZones.Add(new DockLeftZone(this, zoneWidth));
			if(DockTopZone.ValidateDockZone(this, control)) control.DockZones.Add(new DockTopZone(this, zoneWidth));
			if(DockRightZone.ValidateDockZone(this, control)) control.DockZones.Add(new DockRightZone(this, zoneWidth));
			if(DockBottomZone.ValidateDockZone(this, control)) control.DockZones.Add(new DockBottomZone(this, zoneWidth));
		}
		protected virtual void UpdateControlResizeZones(BaseDockControl control) {
			// An auto-hidden control gets only its slide-out resize zones, none of the docked
			// ones.
			if(autoHideContainer != null) {
				if(AutoHideRightZone.ValidateResizeZone(this, control)) control.ResizeZones.Add(new AutoHideRightZone(this, ResizeZoneWidth));
				if(AutoHideLeftZone.ValidateResizeZone(this, control)) control.ResizeZones.Add(new AutoHideLeftZone(this, ResizeZoneWidth));
				if(AutoHideTopZone.ValidateResizeZone(this, control)) control.ResizeZones.Add(new AutoHideTopZone(this, ResizeZoneWidth));
				if(AutoHideBottomZone.ValidateResizeZone(this, control)) control.ResizeZones.Add(new AutoHideBottomZone(this, ResizeZoneWidth));
				return;
			}
			// Roots and children of containers get no docked resize zones from this node.
			if(dockParent == null || dockParent is ContainerDockSite) return;
			if(ResizeLeftZone.ValidateResizeZone(this, control)) control.ResizeZones.Add(new ResizeLeftZone(this, ResizeZoneWidth));
			if(ResizeRightZone.ValidateResizeZone(this, control)) control.ResizeZones.Add(new ResizeRightZone(this, ResizeZoneWidth));
			if(ResizeTopZone.ValidateResizeZone(this, control)) control.ResizeZones.Add(new ResizeTopZone(this, ResizeZoneWidth));
			if(ResizeBottomZone.ValidateResizeZone(this, control)) control.ResizeZones.Add(new ResizeBottomZone(this, ResizeZoneWidth));
		}
		/// <summary>
		/// The first of the control's zones under the screen point that takes it.
		/// </summary>
		public virtual BaseDockZone GetDockZoneAtPos(BaseDockControl control, Point pt) {
			// Returns the first zone in list order, so zones from this control beat those from its
			// ancestors.
			for(int i = 0; i < DockZones.Count; i++)
				if(DockZones[i].IsZonePoint(pt) && DockZones[i].CanDock(control)) return DockZones[i];
			return null;
		}
		public BaseResizeZone GetResizeZoneAtPos(Point ptScreen) {
			if(Manager == null || IsDisposing) return null;
			// The zones are rebuilt on each query, so they always match the current bounds.
			DoUpdateDockZones();
			for(int i = 0; i < ResizeZones.Count; i++)
				if(ResizeZones[i].IsZonePoint(ptScreen)) return ResizeZones[i];
			return null;
		}
		public DockHitTest GetHitTest(Point pt) {
			// Tests go in order: resize zone, caption button, caption, client, then the subclass;
			// the first hit wins.
			DockHitTest ht = new DockHitTest(pt);
			if(!ClientRectangle.Contains(pt)) return ht;
			BaseResizeZone zone = GetResizeZoneAtPos(PointToScreen(pt));
			if(zone != null) {
				ht.HitType = HitTestType.ResizeZone;
				ht.ResizeZone = zone;
				return ht;
			}
			CaptionButtonArgs button = GetCaptionButtonAt(pt);
			if(button != null) {
				ht.HitType = HitTestType.CaptionButton;
				ht.Button = button;
				ht.ObjectBounds = button.Bounds;
			} else if(CaptionBounds.Contains(pt)) {
				ht.HitType = HitTestType.Caption;
				ht.ObjectBounds = CaptionBounds;
			} else if(ClientRect.Contains(pt))
				ht.HitType = HitTestType.Client;
			else
				GetHitTestCore(ht);
			return ht;
		}
		protected virtual void GetHitTestCore(DockHitTest ht) { }
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			// Only presses with the left button are handled.
			if((e.Button & MouseButtons.Left) == 0) return;
			MouseDownCore(GetHitTest(new Point(e.X, e.Y)));
		}
		/// <summary>
		/// A press on a resize zone starts sizing, on the caption activates the control and starts
		/// a drag; a press on a caption button is taken on release.
		/// </summary>
		protected internal virtual bool MouseDownCore(DockHitTest ht) {
			// Returns true when the press started something or pressed a button.
			if(Manager == null) return false;
			switch(ht.HitType) {
				case HitTestType.ResizeZone:
					// Capture keeps mouse messages coming to this control while the manager's
					// sizing loop runs.
					Capture = true;
					Manager.StartSizing(this, ht.ResizeZone, PointToScreen(ht.HitPoint));
					return true;
				case HitTestType.CaptionButton:
					// The press only marks the button; the click is taken in OnMouseUp.
					ht.Button.ButtonState = ObjectState.Pressed;
					Invalidate();
					return true;
				case HitTestType.Caption:
					DoActivate();
					Capture = true;
					// A caption press activates, captures the mouse and starts a docking drag at
					// the screen point.
					Manager.StartDocking(this, PointToScreen(ht.HitPoint));
					return true;
				case HitTestType.Client:
					DoActivate();
					return false;
			}
			return false;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			if(Manager == null) return;
			// The loops take the pointer's screen position: under Mono a captured window is told
			// positions outside it clipped.
			if(Manager.IsMouseLoop) {
				// During a sizing or docking loop every move goes to the manager, and no hover is
				// tracked.
				Manager.MouseLoopMove(Cursor.Position);
				return;
			}
			// With a button held and no loop, hover cursor and hot buttons stay as they are.
			if(e.Button != MouseButtons.None) return;
			BaseResizeZone zone = GetResizeZoneAtPos(PointToScreen(new Point(e.X, e.Y)));
			// The cursor shows the resize zone under the pointer, otherwise the control's own
			// cursor.
			Cursor.Current = zone == null ? Cursor : zone.Cursor;
			UpdateHotButton(GetCaptionButtonAt(new Point(e.X, e.Y)));
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if(Manager == null) return;
			// Capture is released before the loop ends or a button click runs.
			Capture = false;
			if(Manager.IsMouseLoop) {
				Manager.MouseLoopUp(Cursor.Position);
				return;
			}
			CaptionButtonArgs button = GetCaptionButtonAt(new Point(e.X, e.Y));
			// A click counts only when released over the button that was pressed; moves with the
			// button held do not reset that state.
			bool pressed = button != null && button.ButtonState == ObjectState.Pressed;
			// Resets all buttons to normal before the click handler runs.
			UpdateHotButton(null);
			if(pressed) OnCaptionButtonClick(button);
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			UpdateHotButton(null);
		}
		protected override void OnDoubleClick(EventArgs e) {
			base.OnDoubleClick(e);
			Point pt = PointToClient(Cursor.Position);
			// Only a double-click on the caption, not on its buttons, toggles floating.
			if(!CaptionBounds.Contains(pt) || GetCaptionButtonAt(pt) != null || Manager == null) return;
			Manager.CancelMouseLoop();
			// A float site passes the double-click on to its first shown child.
			BaseDockControl control = this is FloatDockSite ? GetFirstValidChild() : this;
			if(control == null || control.AutoHide) return;
			// A floating control docks back to its stored place; a docked one floats if
			// AllowFloating.
			if(control.FloatDockSite != null) control.DockBack();
			else if(control.AllowFloating) control.MakeFloating();
		}
		void UpdateHotButton(CaptionButtonArgs hot) {
			bool changed = false;
			foreach(CaptionButtonArgs b in new CaptionButtonArgs[] { closeButton, hideButton, maximizeButton }) {
				// The button under the pointer becomes hot unless it is held pressed; all others
				// go back to normal.
				ObjectState state = b == hot ? (b.ButtonState == ObjectState.Pressed ? ObjectState.Pressed : ObjectState.Hot) : ObjectState.Normal;
				if(b.ButtonState != state) { b.ButtonState = state; changed = true; }
			}
			// Only the caption is repainted, and only when some state changed.
			if(changed) Invalidate(CaptionBounds);
		}
		/// <summary>
		/// Close hides the control, Hide toggles auto-hide, Maximize makes the control the active
		/// child of its side container or gives the container back its proportional layout.
		/// </summary>
		protected virtual void OnCaptionButtonClick(CaptionButtonArgs button) {
			if(button == closeButton) Close();
			else if(button == hideButton) {
				BaseDockControl c = AutoHideControl != null ? AutoHideControl : this;
				// The hide button acts on the auto-hidden node, so from inside an auto-hidden
				// container it restores the whole container.
				c.AutoHide = !c.AutoHide;
			} else if(button == maximizeButton && SideContainer != null)
				SideContainer.ActiveChild = SideContainer.ActiveChild == SideContainerItem ? null : SideContainerItem;
		}
		internal CaptionButtonArgs CloseButton { get { return closeButton; } }
		internal CaptionToggleButtonArgs HideButton { get { return hideButton; } }
		internal CaptionButtonArgs MaximizeButton { get { return maximizeButton; } }
		/// <summary>
		/// The buttons shown, right to left: close, auto-hide, maximize.
		/// </summary>
		protected internal CaptionButtonArgs[] GetCaptionButtons() {
			ArrayList list = new ArrayList();
			Rectangle caption = CaptionBounds;
			if(caption.IsEmpty) return new CaptionButtonArgs[0];
			// Example: a caption ending at 200 puts close at x 183, hide at 166 and maximize at
			// 149, each 15 wide with 2 between.
			int x = caption.Right - 2;
			bool isFloat = this is FloatDockSite;
			if((CaptionButtons & CaptionButtons.Close) != 0) list.Add(closeButton);
			// A float site never shows the hide button; other controls show it when auto-hidden or
			// able to be.
			if((CaptionButtons & CaptionButtons.Hide) != 0 && !isFloat && (AutoHide || CanAutoHide)) list.Add(hideButton);
			if((CaptionButtons & CaptionButtons.Maximize) != 0 && CanMaximize) list.Add(maximizeButton);
			foreach(CaptionButtonArgs b in list) {
				x -= CaptionButtonSize;
				b.Bounds = new Rectangle(x, caption.Y + (caption.Height - CaptionButtonSize) / 2, CaptionButtonSize, CaptionButtonSize);
				x -= 2;
			}
			// Switched is set whether or not the hide button is shown.
			hideButton.Switched = !AutoHide;
			return (CaptionButtonArgs[])list.ToArray(typeof(CaptionButtonArgs));
		}
		CaptionButtonArgs GetCaptionButtonAt(Point pt) {
			foreach(CaptionButtonArgs b in GetCaptionButtons())
				if(b.Bounds.Contains(pt)) return b;
			return null;
		}
		#endregion
		#region paint
		protected override void OnPaint(PaintEventArgs e) {
			fCache = new GraphicsCache(e);
			try {
				// The whole client area is filled first; the border and caption are drawn over it.
				using(Brush b = ViewAppearance.GetBackBrush(fCache, ClientRectangle)) e.Graphics.FillRectangle(b, ClientRectangle);
				NCPaint(e);
			} finally {
				fCache.Dispose();
				fCache = null;
			}
			base.OnPaint(e);
		}
		/// <summary>
		/// The frame around ClientRect: border and caption. Under Mono the non-client messages do
		/// not come for these windows, so it is painted in the client area.
		/// </summary>
		protected virtual void NCPaint(PaintEventArgs e) {
			// The caption is drawn active when the manager's active control is this control or
			// lies inside it.
			bool active = Manager != null && Manager.ActiveDockControl != null && IsAncestorOf(Manager.ActiveDockControl);
			if(HasBorder) Painter.WindowPainter.DrawBorder(e.Graphics, ClientRectangle, ViewAppearance);
			if(HasCaption) Painter.WindowPainter.DrawCaption(e.Graphics, CaptionBounds, Text, active, GetCaptionButtons(), closeButton);
		}
		bool IsAncestorOf(BaseDockControl control) {
			for(BaseDockControl c = control; c != null; c = c.dockParent)
				if(c == this) return true;
			return false;
		}
		protected virtual void InvalidateNC() { Invalidate(); }
		protected void InvalidateRect(Rectangle r) { Invalidate(r); }
		#endregion
		#region locks and serialization
		protected internal bool IsLoading { get { return Manager != null && Manager.IsLoading; } }
		protected internal bool IsLayoutLocked { get { return lockLayout != 0; } }
		protected internal bool IsUpdateVisibilityLocked { get { return lockVisibility != 0; } }
		protected internal bool IsSizeLocked { get { return lockSize != 0; } }
		protected internal void BeginUpdateSize() { lockSize++; }
		protected internal void EndUpdateSize() { lockSize--; }
		protected internal void BeginLockSerialize() { lockSerialize++; }
		protected internal void CancelLockSerialize() { lockSerialize--; }
		protected internal virtual DockElementInfo CreateElementInfo(DockSerializationInfo info) { return null; }
		#endregion
		[Browsable(false)]
		public bool IsDisposing { get { return isDisposing; } }
		protected override void Dispose(bool disposing) {
			// isDisposing is set before DisposingCore so repeated calls and resize handlers during
			// teardown skip their work.
			if(disposing && !isDisposing) {
				isDisposing = true;
				DisposingCore();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Leaves the dock tree, the hide bar and the manager before the control goes.
		/// </summary>
		protected virtual void DisposingCore() {
			// The hide bar and slide-out container are left first, while the host site is still
			// reachable through the tree.
			if(autoHideContainer != null) ReleaseAutoHide();
			// Before the tree is left: a container knows its manager through its parent.
			if(registered) Unregister();
			if(dockParent != null) DetachFromParent();
			// Children only lose their parent link here; they are not disposed by this node.
			for(int i = ChildCount - 1; i >= 0; i--) GetChild(i).dockParent = null;
			children.Clear();
		}
	}
}
