/*
 * Runs the auto-hide behaviour and the auto-size layout of a docking host site. Hovering over a
 * hidden control sets a candidate. A one-shot show timer then confirms the cursor is still over it
 * and slides its container out of a hide bar. A polling hide timer slides it back once the cursor
 * leaves and it no longer holds the active control. A move timer steps each slide by a fixed
 * amount until the hide bar reports it finished. While a slide or a hide-bar registration is under
 * way, movingControl is set, and requests to show or hide are ignored. When AutoSize is on, the
 * site shrinks to its hide-bar thickness, or to zero, whenever it has no valid child.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Design;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Zones;
using System.Reflection.Emit;
using System.Web.UI.Design;
using DevExpress.SolriNex.Controls.XtraBars.Docking.ViewInfo;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Drawers;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization;
using System.Xml.Serialization;
using System.Resources;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking {
    #region base classes
    /// <summary>
    /// The designer is named by type string, so the design assembly is only resolved when a
    /// designer asks for it.
    /// </summary>
    [DesignerAttribute("DevExpress.SolriNex.Controls.XtraBars.Docking.Design.DockSiteDesigner, DevExpress.SolriNex.Controls.Design")]
    [DefaultProperty("Properties")]
    public abstract class DockSite : HostSite {
        /// <summary>
        /// Keys for the component's Events list; only their object identity matters.
        /// </summary>
        private static readonly object showControl = new object();
        private static readonly object hideControl = new object();
        /// <summary>
        /// Backing field for AutoSize; the setter re-lays out the site whenever this changes.
        /// </summary>
        bool autoSize;
        /// <summary>
        /// Direction of the running slide: true sends MoveTimer_Tick to DoShowMovement, false to
        /// DoHideMovement. It is set only when the move timer is started.
        /// </summary>
        bool moveTimer_showing;
        /// <summary>
        /// showTimer waits AutoShowInterval once before showing a candidate, hideTimer polls every
        /// AutoHideInterval while a control is shown, and moveTimer drives the slide steps.
        /// </summary>
        System.Windows.Forms.Timer showTimer, hideTimer, moveTimer;
        /// <summary>
        /// Hide bar that owns the moving control; it is set only for the length of a slide or a
        /// register/unregister call.
        /// </summary>
        DockSiteHideBar movingControlHideBar;
        /// <summary>
        /// movingControl is the control being slid or re-registered, showingControl is the fully
        /// shown auto-hide control, and showingControlCandidate is the control under the cursor
        /// that is waiting for the show timer.
        /// </summary>
        BaseDockControl movingControl, showingControl, showingControlCandidate;

        /// <summary>
        /// Passes a null manager and DockStyle.None, so nothing is attached to a form here.
        /// </summary>
        public DockSite() : this(null, DockStyle.None) {
        }
        /// <summary>
        /// A site created with just a manager fills its form.
        /// </summary>
        public DockSite(DockManager manager) : this(manager, DockStyle.Fill) {
        }
        /// <summary>
        /// Timers are created and wired before Dock is set and the site attached, so every later
        /// path finds them.
        /// </summary>
        public DockSite(DockManager manager, DockStyle style) : base(manager) {
            this.autoSize = false;
            this.moveTimer_showing = false;
            this.showTimer = new System.Windows.Forms.Timer();
            this.showTimer.Tick += new EventHandler(ShowTimer_Tick);
            this.hideTimer = new System.Windows.Forms.Timer();
            this.hideTimer.Tick += new EventHandler(HideTimer_Tick);
            this.moveTimer = new System.Windows.Forms.Timer();
            this.moveTimer.Tick += new EventHandler(MoveTimer_Tick);
            this.movingControl = this.showingControl = this.showingControlCandidate = null;
            // Dock must be set before AttachToDockManager, which tests for DockStyle.Fill.
            this.Dock = style;
            AttachToDockManager();
        }
        /// <summary>
        /// Adds the site to the manager and to the form's controls. If it fills the form and is the
        /// first site there, a caption-less panel collects the form's existing controls and docks
        /// into this site, so the old form content becomes a dock panel.
        /// </summary>
        protected virtual void AttachToDockManager() {
            // With no manager or no form there is nothing to attach to, and the method returns
            // before FireChanged.
            ContainerControl form = (Manager == null) ? null : Manager.Form;
            if (form == null)
                return;
            Manager.AddToContainer(this);
            // Layout is suspended so the re-parenting is laid out once; finally resumes it even
            // when a step throws.
            form.SuspendLayout();
            try {
                // Evaluated before this site is added to the form's controls, so the test reflects
                // the form as it was before this site joined.
                bool firstDockSite = (Manager.FindFirstDockSiteInForm() == null);
                form.Controls.Add(this);
                if (Dock == DockStyle.Fill) {
                    if (firstDockSite) {
                        DockPanel panel = new DockPanel();
                        panel.ShowCaption = false;
                        // No other control may dock into the panel that holds the form's original
                        // controls.
                        panel.AllowDockClients = AllowDock.None;
                        Manager.AddToContainer(panel, DockStrings.FirstDockPanelServiceName);
                        panel.RetrieveControls(form.Controls);
                        panel.DockTo(this, DockStyle.Fill);
                    }
                }
            }
            finally {
                form.ResumeLayout();
            }
            Manager.FireChanged();
        }
        /// <summary>
        /// The tick handlers are removed and the timers stopped and released before the base
        /// disposal, so no timer tick can reach a half-disposed site.
        /// </summary>
        protected override void DisposingCore() {
            this.showTimer.Tick -= new EventHandler(ShowTimer_Tick);
            this.hideTimer.Tick -= new EventHandler(HideTimer_Tick);
            this.moveTimer.Tick -= new EventHandler(MoveTimer_Tick);
            this.showTimer.Dispose();
            this.hideTimer.Dispose();
            this.moveTimer.Dispose();
            // Looked up before base disposal, while the children are still attached, so the
            // manager can be told which panel is going away.
            DockPanel panel = GetClientDockPanel();
            if (panel != null && Manager != null)
                Manager.DockPanelRemoving(panel);
            base.DisposingCore();
        }
        /// <summary>
        /// True only while a slide is being animated.
        /// </summary>
        protected internal virtual bool IsAnimating { get { return moveTimer.Enabled; } }
        /// <summary>
        /// Returns the panel of the first child that can restore controls, or null when no child
        /// qualifies.
        /// </summary>
        protected virtual DockPanel GetClientDockPanel() {
            for (int i = 0; i < ChildCount; i++) {
                DockPanelBase panel = GetChild(i) as DockPanelBase;
                if (panel != null && panel.CanRestoreControls())
                    return panel.Panel;
            }
            return null;
        }
        /// <summary>
        /// Moves a control into the hide bar for the given position after hiding whatever is shown.
        /// movingControl is set meanwhile, so the ShowingControl setter and ShowImmediately ignore
        /// any request raised during registration. A position with no hide bar does nothing.
        /// </summary>
        internal void RegisterAutoHideDockControl(BaseDockControl control, AutoHidePosition position) {
            HideImmediately();
            DockSiteHideBar hb = GetHideBarByPosition(position);
            if (hb != null) {
                this.movingControlHideBar = hb;
                this.movingControl = control;
                try {
                    hb.RegisterDockControl(control);
                    // A control going into a hide bar gives up being the manager's active control.
                    if (Manager.ActiveDockControl == control)
                        Manager.ActiveDockControl = null;
                } finally {
                    // Moving state is cleared in finally so a failed registration does not leave
                    // the site blocking later shows.
                    ClearMovingControl();
                    this.movingControlHideBar = null;
                }
            }
        }
        /// <summary>
        /// Mirror of RegisterAutoHideDockControl. The container assertion is skipped for a
        /// disposing control, whose container may already be gone.
        /// </summary>
        internal void UnregisterAutoHideDockControl(BaseDockControl control) {
            HideImmediately();
            DockSiteHideBar hb = GetHideBarByControl(control);
            if (hb != null) {
                this.movingControlHideBar = hb;
                this.movingControl = control;
                if (!control.IsDisposing) DockUtils.Assert(MovingContainer != null, DockErrorCode.MovingContainer);
                try {
                    hb.UnregisterDockControl(control);
                } finally {
                    ClearMovingControl();
                    this.movingControlHideBar = null;
                }
            }
        }
        /// <summary>
        /// For an empty auto-size site, zone 0 is used when it contains the point. Otherwise zone 1
        /// is used, whatever the point, if there are two or more zones. Example: AutoSize on, no
        /// children, two zones and a point outside zone 0 gives zone 1; if zone 1 refuses the
        /// control, the base lookup decides.
        /// </summary>
        public override BaseDockZone GetDockZoneAtPos(BaseDockControl control, Point pt) {
            BaseDockZone zone = null;
            if (AutoSize && ChildCount == 0 && DockZones.Count > 0 && control.Dockable) {
                if (DockZones[0].IsZonePoint(pt))
                    zone = DockZones[0];
                else if (DockZones.Count > 1)
                    zone = DockZones[1];
            }
            if (zone == null || !zone.CanDock(control))
                zone = base.GetDockZoneAtPos(control, pt);
            return zone;
        }
        protected override void OnCreateControl() {
            base.OnCreateControl();
            // Dock zones can only be computed once the control exists.
            DoUpdateDockZones();
        }
        /// <summary>
        /// Falls back to Left when the control is in no hide bar.
        /// </summary>
        public AutoHidePosition GetPositionByControl(BaseDockControl control) {
            DockSiteHideBar hb = GetHideBarByControl(control);
            if (hb != null)
                return hb.Position;
            return AutoHidePosition.Left;
        }
        /// <summary>
        /// A side-docked site maps its own dock side. A Fill or None auto-size site picks by shape:
        /// a 300×200 control goes Top, and a 200×200 one goes Left because ties fall to Left.
        /// </summary>
        protected override AutoHidePosition GetControlAutoHidePosition(BaseDockControl control) {
            switch (Dock) {
                case DockStyle.Top: return AutoHidePosition.Top;
                case DockStyle.Bottom: return AutoHidePosition.Bottom;
                case DockStyle.Left: return AutoHidePosition.Left;
                case DockStyle.Right: return AutoHidePosition.Right;
                default:
                    if (AutoSize) {
                        if (control.Width > control.Height)
                            return AutoHidePosition.Top;
                        else
                            return AutoHidePosition.Left;
                    } else
                        return base.GetControlAutoHidePosition(control);
            }
        }
        /// <summary>
        /// Returns null for Fill and None, which have no matching hide bar.
        /// </summary>
        private DockSiteHideBar GetHideBarByDockStyle() {
            switch (Dock) {
                case DockStyle.Left: return GetHideBarByPosition(AutoHidePosition.Left);
                case DockStyle.Top: return GetHideBarByPosition(AutoHidePosition.Top);
                case DockStyle.Right: return GetHideBarByPosition(AutoHidePosition.Right);
                case DockStyle.Bottom: return GetHideBarByPosition(AutoHidePosition.Bottom);
                default: return null;
            }
        }
        /// <summary>
        /// Requires a parent; the index is the site's place in the parent's z-order.
        /// </summary>
        protected internal int ZIndex { get { return Parent.Controls.IndexOf(this); } }
        protected abstract DockSiteHideBar GetHideBarByPosition(AutoHidePosition position);
        protected internal abstract DockSiteHideBar GetHideBarByControl(BaseDockControl control);
        protected abstract void AutoSizeChildVisibilityChanged(BaseDockControl control);
        /// <summary>
        /// Hides the shown control at once with no slide. It raises HideControl, hides the control
        /// and its container, drops it as active control, then clears showingControl. The moving
        /// state is cleared afterwards in every case, so this also abandons a half-finished slide.
        /// </summary>
        protected internal void HideImmediately() {
            moveTimer.Enabled = false;
            // Size updates are bracketed so the site recomputes its size once, even if a step
            // throws.
            BeginUpdateSize();
            try {
                // A disposing control is left alone and is not reported as hidden.
                if (ShowingControl != null && !ShowingControl.IsDisposing) {
                    RaiseHideControl(ShowingControl);
                    ShowingControl.SetVisibility(false);
                    ShowingControl.AutoHideContainer.Visible = false;
                    if (Manager.ActiveDockControl == ShowingControl)
                        Manager.ActiveDockControl = null;
                    this.showingControl = null;
                    FinalizeHiding();
                }
            } finally {
                EndUpdateSize();
            }
            ClearMovingControl();
            this.movingControlHideBar = null;
        }
        /// <summary>
        /// While the size is locked the resize is skipped entirely. Otherwise a shown control that
        /// holds focus is re-placed at its final position to match the new size.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            if (!this.IsSizeLocked) {
                base.OnResize(e);
                if (IsAutoHideControlActive) {
                    DockSiteHideBar hb = GetHideBarByControl(ShowingControl);
                    hb.SetFinalPosition(ShowingControl);
                }
            }
        }
        /// <summary>
        /// Returns the dock control under a screen point; for a tab container, subControl receives
        /// the tab child under the point.
        /// </summary>
        protected abstract BaseDockControl GetControlAtScreenPos(Point ptScreen, ref BaseDockControl subControl);
        protected internal abstract Rectangle ClipFormClientRectangle(Rectangle bounds, DockSite autoHideControlsDockSite);
        /// <summary>
        /// Shows a control without animation: the current one is hidden, the new one is placed at
        /// its final position with its location reset to the container origin, and it is brought to
        /// front. Hide polling then starts. It does nothing during a slide or when the control is
        /// already shown.
        /// </summary>
        protected internal void ShowImmediately(BaseDockControl control) {
            if (this.MovingControl != null)
                return;
            if (ShowingControl != control) {
                HideImmediately();
                DockSiteHideBar hb = GetHideBarByControl(control);
                if (hb != null) {
                    BeginUpdateSize();
                    try {
                        this.showingControl = control;
                        hb.SetFinalPosition(control);
                        control.AutoHideContainer.Visible = true;
                        control.SetVisibility(true);
                        control.Location = Point.Empty;
                        control.AutoHideContainer.BringToFront();
                        RaiseShowControl(control);
                    } finally {
                        EndUpdateSize();
                    }
                    InitializeHiding();
                }
            }
        }
        /// <summary>
        /// Starts the show delay only if it is not already running, so a moving cursor does not
        /// keep restarting it. Example: candidates set at 0 ms and at 200 ms still tick at 300 ms.
        /// </summary>
        private void InitializeShowing() {
            if (this.IsDisposing) return;
            if (!showTimer.Enabled) {
                showTimer.Interval = AutoShowInterval;
                showTimer.Enabled = true;
            }
        }
        /// <summary>
        /// One-shot: shows the candidate only if the cursor is still over it when the delay ends.
        /// </summary>
        private void FinalizeShowing() {
            showTimer.Enabled = false;
            BaseDockControl subControl = null;
            BaseDockControl control = GetControlAtScreenPos(Cursor.Position, ref subControl);
            if (ShowingControlCandidate != null && ShowingControlCandidate == control) {
                // For a tab container whose hovered tab is not active, the shown control is hidden
                // and the tab switched first. showingControl is then null, so the assignment below
                // really shows the container. If the hovered tab is already active and shown, the
                // assignment is a no-op.
                if (subControl != null && control.DockTypeID == DockType.Container) {
                    if (subControl != ((TabContainerDockSite)control).ActiveChild) {
                        HideImmediately();
                        ((TabContainerDockSite)control).ActiveChild = subControl;
                    }
                    ShowingControl = control;
                } else if (control != null)
                    ShowingControl = control;
            }
        }

        /// <summary>
        /// Disabling before enabling restarts the interval, so polling counts from each new show.
        /// </summary>
        protected internal void InitializeHiding() {
            hideTimer.Enabled = false;
            if (this.IsDisposing) return;
            if (ShowingControl != null) {
                BaseDockControl.ClearUnvalidated(ShowingControl);
                hideTimer.Interval = AutoHideInterval;
                hideTimer.Enabled = true;
            }
        }
        
        /// <summary>
        /// Requests a slide-out once the cursor is over neither this site's hide-bar button nor the
        /// shown control, and that control does not hold the active control. Nothing is decided
        /// while docking, sizing or sliding. With nothing shown it stops the hide timer, which is
        /// how polling ends after a completed hide.
        /// </summary>
        private void FinalizeHiding() {
            if (Manager.IsDocking || Manager.IsSizing)
                return;
            if (this.MovingControl != null)
                return;
            if (ShowingControl != null) {
                BaseDockControl currentPosControl = Manager.GetDockControlAtPos(Cursor.Position);
                if ((currentPosControl != this || !IsHideBarButtonPoint(Cursor.Position)) &&
                    (currentPosControl == null || currentPosControl.AutoHideControl != ShowingControl) &&
                    (!IsAutoHideControlActive))
                    ShowingControl = null;
            }
            else hideTimer.Enabled = false;
            // Repaints the non-client area on every call, whether or not anything changed.
            InvalidateNC();
        }
        protected abstract bool IsHideBarButtonPoint(Point ptScreen);
        /// <summary>
        /// Each tick runs inside the serialization lock pair, which finally releases even if the
        /// step throws.
        /// </summary>
        protected virtual void ShowTimer_Tick(object sender, EventArgs e) {
            this.BeginLockSerialize();
            try {
                FinalizeShowing();
            } finally {
                this.CancelLockSerialize();
            }
        }
        /// <summary>
        /// The hide timer keeps ticking during a slide-out, but FinalizeHiding returns while
        /// movingControl is set. DoHideMovement calls it again once showingControl is null, and
        /// that call stops the timer.
        /// </summary>
        protected virtual void HideTimer_Tick(object sender, EventArgs e) {
            this.BeginLockSerialize();
            try {
                if (ShowingControl != null)
                    FinalizeHiding();
            } finally {
                this.CancelLockSerialize();
            }
        }
        protected virtual void MoveTimer_Tick(object sender, EventArgs e) {
            this.BeginLockSerialize();
            try {
                if (moveTimer_showing)
                    DoShowMovement();
                else
                    DoHideMovement();
            } finally {
                this.CancelLockSerialize();
            }
        }
        /// <summary>
        /// Delays are in milliseconds: 500 ms between hide checks, 300 ms before showing, and a 1
        /// ms step interval.
        /// </summary>
        protected virtual int AutoHideInterval { get { return 500; } }
        protected virtual int AutoShowInterval { get { return 300; } }
        protected virtual int AutoHideMovingInterval { get { return 1; } }
        /// <summary>
        /// Pixels moved per step; it is negated for hiding.
        /// </summary>
        protected virtual int AutoHideMovingSize { get { return 20; } }
        /// <summary>
        /// Advances the slide by one step. The first step runs synchronously from SetShowingControl
        /// and starts the timer; later steps come from ticks. On finish the moving control becomes
        /// the shown one, is refreshed, and hide polling begins.
        /// </summary>
        private void DoShowMovement() {
            UpdateContainerPosition(AutoHideMovingSize);
            if (MovingControlHideBar.CheckShowingFinish()) {
                moveTimer.Enabled = false;
                this.movingControlHideBar = null;
                this.showingControl = MovingControl;
                ClearMovingControl();
                ShowingControl.FireRefresh();
                InitializeHiding();
            } else {
                if (!moveTimer.Enabled) {
                    moveTimer.Interval = AutoHideMovingInterval;
                    this.moveTimer_showing = true;
                    moveTimer.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Retracts by one step. On finish it raises HideControl, hides the container and control,
        /// and clears both moving and shown state. FinalizeHiding then stops the hide timer,
        /// because nothing is shown.
        /// </summary>
        private void DoHideMovement() {
            UpdateContainerPosition(-AutoHideMovingSize);
            if (MovingControlHideBar.CheckHidingFinish()) {
                RaiseHideControl(MovingControl);
                moveTimer.Enabled = false;
                DockUtils.Assert(MovingContainer != null, DockErrorCode.MovingContainer);
                SetMovingControlsVisibility(false);
                this.movingControlHideBar = null;
                ClearMovingControl();
                this.showingControl = null;
                FinalizeHiding();
            } else {
                if (!moveTimer.Enabled) {
                    moveTimer.Interval = AutoHideMovingInterval;
                    this.moveTimer_showing = false;
                    moveTimer.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Virtual so a subclass can clear its own per-slide state alongside.
        /// </summary>
        protected virtual void ClearMovingControl() {
            this.movingControl = null;
        }
        /// <summary>
        /// The hide bar moves the container by delta; a positive delta extends it and a negative
        /// one retracts it.
        /// </summary>
        private void UpdateContainerPosition(int delta) {
            this.BeginLockSerialize();
            BeginUpdateSize();
            try {
                MovingControlHideBar.UpdatePosition(delta);
            } finally {
                EndUpdateSize();
                this.CancelLockSerialize();
            }
        }
        /// <summary>
        /// A non-null control hides the current one at once, is placed at its initial collapsed
        /// position, is made visible and raised, fires ShowControl, and starts sliding out. Null
        /// slides the shown control back in, and showingControl stays set until that slide
        /// finishes. A control with no hide bar changes nothing.
        /// </summary>
        private void SetShowingControl(BaseDockControl control) {
            if (control != null) {
                HideImmediately();
                DockSiteHideBar hb = GetHideBarByControl(control);
                if (hb != null) {
                    this.movingControlHideBar = hb;
                    this.movingControl = control;
                    DockUtils.Assert(MovingContainer != null, DockErrorCode.MovingContainer);
                    MovingControlHideBar.SetInitialPosition(control);
                    MovingControl.SetViewInvalid();
                    SetMovingControlsVisibility(true);
                    MovingContainer.BringToFront();
                    RaiseShowControl(control);
                    DoShowMovement();
                }
            } else {
                DockSiteHideBar hb = GetHideBarByControl(showingControl);
                if (hb != null) {
                    this.movingControlHideBar = hb;
                    this.movingControl = showingControl;
                    DockUtils.Assert(MovingContainer != null, DockErrorCode.MovingContainer);
                    DoHideMovement();
                }
            }
            InvalidateNC();
        }
        /// <summary>
        /// Z-order updates of the manager's hide bars are batched around the change and closed in
        /// reverse order of opening.
        /// </summary>
        private void SetMovingControlsVisibility(bool value) {
            BeginUpdateSize();
            MovingControl.BeginUpdateSize();
            Manager.BeginUpdateHideBarControlZOrder();
            try {
                MovingContainer.Visible = value;
                MovingControl.SetVisibility(value);
                // At design time the container lives on the site's parent while visible and
                // returns to the site when hidden.
                if (DesignMode) {
                    if (value)
                        MovingContainer.Parent = this.Parent;
                    else
                        MovingContainer.Parent = this;
                }
            } finally {
                Manager.EndUpdateHideBarControlZOrder();
                MovingControl.EndUpdateSize();
                EndUpdateSize();
            }
        }
        /// <summary>
        /// Does nothing for a control that sits in no hide bar.
        /// </summary>
        protected internal void SetFinalPosition(BaseDockControl control) {
            DockSiteHideBar hb = GetHideBarByControl(control);
            if (hb != null) hb.SetFinalPosition(control);
        }
        /// <summary>
        /// Only the auto-size client is reported to the subclass, and only when its Visible matches
        /// DockControlVisible. Every other change just re-sizes the site.
        /// </summary>
        protected internal override void ChildVisibilityChanged(BaseDockControl control) {
            if (!AutoSize || AutoSizeClientControl != control) {
                AdjustAutoSizeBounds();
            }
            else {
                if (control.Visible == control.DockControlVisible) {
                    AutoSizeChildVisibilityChanged(control);
                    AdjustAutoSizeBounds();
                }
            }
        }
        /// <summary>
        /// Zones are inserted at index 0, so the last insert ends up first. In auto-size mode the
        /// front fill zone, at half the width (10 for a width of 20), takes precedence over the
        /// fill zone, and no base zones are added.
        /// </summary>
        protected override void UpdateControlDockZones(BaseDockControl control, int zoneWidth) {
            if (AutoSize) {
                if (DockFillZone.ValidateDockZone(this, control))
                    control.DockZones.Insert(0, new AutoSizeDockFillZone(this, zoneWidth));
                if (AutoSizeFrontDockFillZone.ValidateDockZone(this, control))
                    control.DockZones.Insert(0, new AutoSizeFrontDockFillZone(this, zoneWidth / 2));
            } else {
                if (DockFillZone.ValidateDockZone(this, control))
                    control.DockZones.Insert(0, new DockFillZone(this, zoneWidth));
                base.UpdateControlDockZones(control, zoneWidth);
            }
        }
        /// <summary>
        /// Each zone is inserted at the front, so an auto-size child ends with Top, Bottom, Left,
        /// Right in that order. The site itself and non-auto-size sites use the base zones.
        /// </summary>
        protected override void UpdateControlResizeZones(BaseDockControl control) {            
            if (AutoSize && control != this) {
                if (AutoSizeRightZone.ValidateResizeZone(this, control))
                    control.ResizeZones.Insert(0, new AutoSizeRightZone(this, ResizeZoneWidth));
                if (AutoSizeLeftZone.ValidateResizeZone(this, control))
                    control.ResizeZones.Insert(0, new AutoSizeLeftZone(this, ResizeZoneWidth));
                if (AutoSizeBottomZone.ValidateResizeZone(this, control))
                    control.ResizeZones.Insert(0, new AutoSizeBottomZone(this, ResizeZoneWidth));
                if (AutoSizeTopZone.ValidateResizeZone(this, control))
                    control.ResizeZones.Insert(0, new AutoSizeTopZone(this, ResizeZoneWidth));
            } else {
                base.UpdateControlResizeZones(control);
            }
        }
        /// <summary>
        /// A child of a plain site uses the base rule. An unlocked child of an auto-size site takes
        /// the site's width when docked Left or Right, or its height when docked Top or Bottom. A
        /// plain site records its own size. Then a site with children stores its current size as
        /// its auto-size bounds, which only has effect under AutoSize.
        /// </summary>
        protected override void UpdateControlOriginalSize(BaseDockControl control) {
            if (!AutoSize && control != this) {
                base.UpdateControlOriginalSize(control);
            } else if (control != this && !control.IsUpdateVisibilityLocked && !control.IsLayoutLocked) {
                if (Dock == DockStyle.Left || Dock == DockStyle.Right)
                    control.SetOriginalWidth(this.Width);
                else if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
                    control.SetOriginalHeight(this.Height);
            } else if (!AutoSize) {
                control.SetOriginalSize(this.Size);
            }
            if (control == this && ChildCount > 0) {
                UpdateAutoSizeBounds(Width, Height);
            }
        }
        /// <summary>
        /// Applies with no valid child (an empty site, or its client auto-hidden or hidden) and not
        /// while loading or deserializing, so restored layouts keep their saved bounds.
        /// </summary>
        private bool CanAdjustAutoSizeBounds() {
            return AutoSize && ValidChildCount == 0 && !IsLoading && !Manager.IsDeserializing;
        }
        /// <summary>
        /// For an empty auto-size site, the docked thickness is forced to the hide-bar size, or to
        /// zero with no auto-hide controls. Example: left-docked, 200 wide requested, and
        /// GetAutoHideBarSize returns 24, so the width becomes 24. Dock None collapses to 0×0, and
        /// Fill keeps the requested bounds.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
            if (CanAdjustAutoSizeBounds()) {
                int barSize = (HasAutoHideControls) ? GetAutoHideBarSize(this.GetHideBarByDockStyle()) : 0;
                if (Dock == DockStyle.Left || Dock == DockStyle.Right) {
                    width = barSize;
                }
                if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) {
                    height = barSize;
                }
                if (Dock == DockStyle.None) {
                    width = height = 0;
                }
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }
        /// <summary>
        /// Records the size that AdjustAutoSizeBounds later applies; it is ignored when AutoSize is
        /// off or while loading.
        /// </summary>
        protected internal virtual void UpdateAutoSizeBounds(int width, int height) {
            if (!AutoSize || IsLoading) return;
            SetOriginalWidth(width);
            SetOriginalHeight(height);
        }
        /// <summary>
        /// An empty auto-size site asks for Size.Empty. Setting Bounds reaches SetBoundsCore, which
        /// turns that zero into the hide-bar thickness. Any other site goes back to its original
        /// size.
        /// </summary>
        protected virtual void AdjustAutoSizeBounds() {
            if (IsLoading) return;
            Size size = Size.Empty;
            if (ChildCount > 0 || !AutoSize) {
                size.Width = OriginalWidth;
                size.Height = OriginalHeight;
            }
            Bounds = new Rectangle(Location, size);
        }
        /// <summary>
        /// Size goes first, then layout, then change notification.
        /// </summary>
        protected virtual void AutoSizeChanged() {
            AdjustAutoSizeBounds();
            UpdateLayout();
            FireChanged();
        }

        protected internal abstract int GetAutoHideBarSize(DockSiteHideBar hb);
        protected internal abstract HideBarButtonsCalcHelper CreateHideBarButtonsCalcHelper();
        /// <summary>
        /// The flag is set when an auto-size side site has a side size, as
        /// DockUtils.GetSideDockSize reports it, that differs from its parent's. Restoring the
        /// position then brings the site forward again.
        /// </summary>
        protected override void OnStoreChildDockPosition(BaseDockControl control, DockPositionArgs args) {
            base.OnStoreChildDockPosition(control, args);
            args.BringDockSiteToFront = AutoSize && DockUtils.IsSideDock(Dock) && 
                !(DockUtils.GetSideDockSize(Dock, this) == 
                    DockUtils.GetSideDockSize(Dock, this.Parent));
        }
        /// <summary>
        /// The site is raised only while it holds at most two children.
        /// </summary>
        protected override void OnRestoreChildDockPosition(BaseDockControl control, DockPositionArgs args) {
            base.OnRestoreChildDockPosition(control, args);
            if (args.BringDockSiteToFront && ChildCount <= 2)
                base.BringToFront();
        }
        /// <summary>
        /// Re-sizes the site, then shows a newly auto-hidden control at once unless the options or
        /// a running deserialization say otherwise.
        /// </summary>
        protected internal virtual void OnControlAutoHideChanged(BaseDockControl control) {
            // An auto-size site takes the size of its bar or of its client again.
            AdjustAutoSizeBounds();
            if (control.AutoHide && !this.DockingOptions.HideImmediatelyOnAutoHide && !Manager.IsDeserializing)
                ShowImmediately(control);
        }
        /// <summary>
        /// True when the manager's active control belongs to the shown auto-hide control, which
        /// keeps it open while it has focus.
        /// </summary>
        private bool IsAutoHideControlActive {
            get {
                return Manager != null && Manager.ActiveDockControl != null && Manager.ActiveDockControl.AutoHideControl == ShowingControl && ShowingControl != null;
            }
        }
        /// <summary>
        /// An auto-size site accepts only a Fill dock, and only while it has no client.
        /// </summary>
        public override bool CanDockHost(IDockControl control, DockStyle style) {
            bool canDock = base.CanDockHost(control, style);
            canDock = canDock && (!AutoSize || AutoSizeClientControl == null && style == DockStyle.Fill);
            return canDock;
        }
        /// <summary>
        /// The control's original size is read before the base call, which may change it, and then
        /// becomes the site's auto-size bounds. Example: a 250×400 panel docked into an empty
        /// auto-size site makes the site 250×400.
        /// </summary>
        protected override void CreateLayout(BaseDockControl control, DockStyle style, int index) {
            int width = control.OriginalWidth;
            int height = control.OriginalHeight;
            base.CreateLayout(control, style, index);
            UpdateAutoSizeBounds(width, height);
            AdjustAutoSizeBounds();
        }
        /// <summary>
        /// An auto-size side site left empty goes to the back of its parent's z-order, which in
        /// Windows Forms docking places it outermost along its edge.
        /// </summary>
        protected override void DestroyLayout(BaseDockControl control) {
            base.DestroyLayout(control);
            AdjustAutoSizeBounds();
            if (AutoSize && ChildCount == 0 && DockUtils.IsSideDock(Dock))
                PerformSendToBack();
        }
        protected internal virtual void PerformSendToBack() {
            SendToBack();
        }
        /// <summary>
        /// A site may not be parented by another dock control.
        /// </summary>
        protected override bool IsValidParent(Control control) {
            return !(control is IDockControl);
        }
        /// <summary>
        /// The control being slid in or out counts as hot until it becomes the shown one. Otherwise
        /// only a visible auto-hide control is hot.
        /// </summary>
        protected internal virtual bool IsHot(BaseDockControl control) {
            if (control != ShowingControl && control == MovingControl) return true;
            return control.AutoHide && control.Visible;
        }
        protected internal override DockElementInfo CreateElementInfo(DockSerializationInfo info) {
            return new DockSiteElementInfo(info, this);
        }
        protected DockSiteHideBar MovingControlHideBar { get { return this.movingControlHideBar; } }
        protected internal BaseDockControl MovingControl { get { return this.movingControl; } }
        /// <summary>
        /// Null whenever no control is moving; callers assert it before a slide.
        /// </summary>
        protected internal DockSiteAutoHideContainer MovingContainer {
            get {
                if (MovingControl != null) return MovingControl.AutoHideContainer;
                return null;
            }
        }
        protected override string DesignLabel { get { return DockStrings.DockSiteDesignLabel; } }
        protected override Size DefaultSize { get { return DockConsts.DefaultDockSiteSize; } }
        protected internal override bool CanDrawSelectionFrame { get { return false; } }
        [DTCustomizationProperty]
        [DefaultValue(false)]
        [Category("Docking")]
        public bool AutoSize {
            get { return this.autoSize; }
            // Setting the same value does nothing, so no re-layout happens.
            set {
                if (AutoSize == value)
                    return;
                this.autoSize = value;
                AutoSizeChanged();
            }
        }
        [Browsable(false)]
        public virtual BaseDockControl AutoSizeClientControl {
            get {
                if (!AutoSize)
                    return null;
                for (int i = 0; i < ChildCount; i++)
                    if (GetChild(i).CanDock)
                        return GetChild(i);
                return null;
            }
        }
        [DTCustomizationProperty]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override DockStyle Dock {
            get { return base.Dock; }
            set {
                this.BeginLockSerialize();
                try {
                    base.Dock = value;
                } finally {
                    this.CancelLockSerialize();
                }
            }
        }
        protected internal virtual int AutoHideHeight { get { return DockConsts.DefaultAutoHideHeight; } }
        protected internal virtual int AutoHideWidth { get { return DockConsts.DefaultAutoHideWidth; } }
        /// <summary>
        /// Limited by the parent's client area, and 0 without a parent.
        /// </summary>
        protected internal override int MaxWidth { get { return (Parent == null) ? 0 : Parent.ClientRectangle.Width; } }
        protected internal override int MaxHeight { get { return (Parent == null) ? 0 : Parent.ClientRectangle.Height; } }
        /// <summary>
        /// Writes are ignored when unchanged or during a slide. Null slides the shown control out,
        /// and a control slides in; size updates stay bracketed either way.
        /// </summary>
        protected internal BaseDockControl ShowingControl {
            get { return this.showingControl; }
            set {
                if (ShowingControl == value || MovingControl != null)
                    return;
                BeginUpdateSize();
                try {
                    SetShowingControl(value);
                } finally {
                    EndUpdateSize();
                }
            }
        }        
        /// <summary>
        /// Clearing the candidate does not stop a running show timer. FinalizeShowing then finds no
        /// candidate and shows nothing.
        /// </summary>
        protected internal BaseDockControl ShowingControlCandidate {
            get { return this.showingControlCandidate; }
            set {
                showingControlCandidate = value;
                if (ShowingControlCandidate != null)
                    InitializeShowing();
            }
        }
        protected internal abstract bool HasAutoHideControls { get; }
        protected internal abstract bool CanAdjustFormClientRectangle { get; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(null)]
        public DockPanel VisibleAutoHideDockPanel {
            get {
                if (ShowingControl == null) return null;
                return ShowingControl.FindDockPanel();
            }
            set {
                if (value == null)
                    this.ShowingControl = null;
                else if (value.AutoHide)
                    this.ShowingControl = ((IDockControl)value).DockControl;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ControlCollection Controls { get { return base.Controls; } }
        [Category("Docking")]
        public event DockControlEventHandler ShowControl {
            add { Events.AddHandler(showControl, value); }
            remove { Events.RemoveHandler(showControl, value); }
        }
        /// <summary>
        /// Handlers come from the Events list and run synchronously before the slide or show
        /// continues.
        /// </summary>
        protected virtual void RaiseShowControl(BaseDockControl control) {
            DockControlEventHandler eh = (DockControlEventHandler)Events[showControl];
            if (eh != null)
                eh(this, new DockControlEventArgs(control));
        }

        [Category("Docking")]        
        public event DockControlEventHandler HideControl {
            add { Events.AddHandler(hideControl, value); }
            remove { Events.RemoveHandler(hideControl, value); }
        }
        /// <summary>
        /// Raised before the control is hidden in HideImmediately, but only after the slide-out
        /// finishes in DoHideMovement.
        /// </summary>
        protected virtual void RaiseHideControl(BaseDockControl control) {
            DockControlEventHandler eh = (DockControlEventHandler)Events[hideControl];
            if (eh != null)
                eh(this, new DockControlEventArgs(control));
        }
    }
    #endregion
}
