/*
 * A Windows Forms control that hosts one docked BarDockWindow inside a dock control and arranges
 * its title bar, tab bar, three border elements and sizing strips. CalcHitTest classifies each
 * mouse press. A press on a tab shows that tab's window. A press on a sizing strip captures the
 * mouse and draws an inverted sizer across the dock row, kept in range by CalcSizerPos. Moving
 * past a small threshold from the title bar or a tab hands control to DockWindow.StartMoving. On
 * mouse-up, DoEndSizing turns the sizer offset into a new DockedSize and passes it on to the place
 * and row windows. Layout runs through the view info, whose computed bounds are copied onto the
 * hosted window.
 */
namespace DevExpress.SolriNex.Controls.XtraBars.Controls {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.SolriNex.Controls.Utils.Drawing;
    using DevExpress.SolriNex.Controls.XtraBars.Objects;
    using DevExpress.SolriNex.Controls.XtraBars.ViewInfo;

    [ToolboxItem(false)]
    public class DockedDockWindowControl : DevExpress.SolriNex.Controls.XtraBars.Controls.CustomControl {
        /// <summary>
        /// Win32 mouse-activate message and the reply value that asks for activation; WndProc uses
        /// them to take focus when the control is clicked.
        /// </summary>
        const int WM_MOUSEACTIVATE = 0x21;
        const int MA_ACTIVATE = 1;
        /// <summary>
        /// Thickness in pixels of the inverted sizer strip.
        /// </summary>
        const int SIZER_SIZE = 4;
        /// <summary>
        /// Gap in pixels that CalcSizerPos keeps between the sizer and its limits; on some bounds
        /// it is also multiplied by the window's dock row index.
        /// </summary>
        const int DOCK_DELTA = 40;
        /// <summary>
        /// Distance in pixels the mouse must travel from the press point, on either axis, before a
        /// move drag starts.
        /// </summary>
        const int DRAG_THRESHOLD = 5;
        BarDockWindow dockWindow;
        TitleBarEl titleBar;
        TabBarEl tabBar;
        BorderEl[] borders;
        SizingModeEnum sizingMode = SizingModeEnum.None;
        /// <summary>
        /// Press point in client coordinates; Point.Empty means no press is pending, and both
        /// sizing and dragging measure from it.
        /// </summary>
        Point lastMouseDown = Point.Empty;
        HitTest lastHitTest = HitTest.None;
        public enum HitTest { None, TitleBar, VerticalSizer, HorizontalSizer, TabPage }
        public enum SizingModeEnum { None, Vertical, Horizontal }

        public DockedDockWindowControl(BarDockWindow dockWindow, BarManager manager)
            : base(manager) {
            TabStop = false;
            this.sizingMode = SizingModeEnum.None;
            this.dockWindow = dockWindow;
            DockWindow.Parent = this;
            DockWindow.Dock = DockStyle.None;
            // borders[0] is the outer edge, whose drawn sides depend on the window's place in its
            // row; borders[1] follows the window's docked border style and color; borders[0] and
            // borders[2] are single lines colored with the window's back color.
            this.borders = new BorderEl[3];
            this.borders[0] = new BorderEl();
            this.borders[1] = new BorderEl();
            this.borders[2] = new BorderEl();
            borders[2].Border = borders[0].Border = BarItemBorderStyle.SingleLine;
            DockWindow.BackColorChanged += new EventHandler(OnDockWindowBackColorChanged);
            UpdateBorders();
        }
        protected virtual void CreateTabBar() {
            tabBar = ViewInfo.CreateTabBarInstance(DockWindow);
            tabBar.Control = this;
            tabBar.TabBarLayoutChanged += new EventHandler(OnTabBarLayoutChanged);
        }
        protected virtual void DestroyTabBar() {
            if(tabBar == null) return;
            tabBar.TabBarLayoutChanged -= new EventHandler(OnTabBarLayoutChanged);
            tabBar.Dispose();
            tabBar = null;
        }
        /// <summary>
        /// Runs only when CanInit allows. The title bar and tab bar stay null until this point, yet
        /// CalcHitTest, OnEnter and the painter use them.
        /// </summary>
        protected internal override void Init() {
            if(!CanInit) return;
            base.Init();
            CreateTabBar();
            CreateTitleBar();
        }
        protected virtual void CreateTitleBar() {
            titleBar = ViewInfo.CreateTitleBarInstance();
            titleBar.CloseItemClick += new EventHandler(OnCloseItemClick);
            this.DockWindow.UpdateTitleBar(titleBar);
            titleBar.Control = this;
        }
        protected virtual void DestroyTitleBar() {
            if(TitleBar != null) {
                titleBar.CloseItemClick -= new EventHandler(OnCloseItemClick);
                titleBar.Dispose();
                titleBar = null;
            }
        }
        /// <summary>
        /// Rebuilds both bars from the current view info so they are recreated under the new scheme
        /// before the base class raises the change.
        /// </summary>
        protected override void RaiseSchemeChanged() {
            DestroyTitleBar();
            CreateTitleBar();
            DestroyTabBar();
            CreateTabBar();
            base.RaiseSchemeChanged();
        }
        public virtual DockedDockWindowControlViewInfo ViewInfo { get { return base.ViewInfo as DockedDockWindowControlViewInfo; } }
        private void OnTabBarLayoutChanged(object sender, EventArgs e) {
            LayoutChanged();
        }
        /// <summary>
        /// The old window is unhooked, detached and cleared as the focus holder of its form, then
        /// replaced in every dock row so the new window takes the same slot. The new window is then
        /// parented here, shown, hooked and laid out. Passing the current window does nothing.
        /// </summary>
        internal void SwitchDockWindow(BarDockWindow newDockWindow) {
            if(this.dockWindow == newDockWindow) return;
            BarDockWindow oldWindow = DockWindow;
            DockWindow.BackColorChanged -= new EventHandler(OnDockWindowBackColorChanged);
            ContainerControl cc = BarDockWindow.FindForm(DockWindow);
            DockWindow.ClearParent(false);
            BarDockWindow.ClearUnvalidatedControl(DockWindow, cc);
            DockWindow.barControl = null;
            this.dockWindow = newDockWindow;
            foreach(Helpers.Docking.DockRow row in DockControl.Rows) {
                row.Replace(oldWindow, newDockWindow);
            }
            this.tabBar.DockWindow = newDockWindow;
            DockWindow.barControl = this;
            DockWindow.Parent = this;
            DockWindow.Visible = true;
            DockWindow.Dock = DockStyle.None;
            DockWindow.BackColorChanged += new EventHandler(OnDockWindowBackColorChanged);
            DockWindow.UpdateTitleBar(titleBar);
            UpdateBorders();
            LayoutChanged();
        }
        /// <summary>
        /// Left-docked windows get only the Left side and right-docked windows only the Right side.
        /// Otherwise the result depends on the row: with no dock control, no row or a single
        /// object, both sides; the first object gets Left, the last gets Right, and any middle
        /// object gets None. For example, the middle of three top-docked windows draws no outer
        /// side.
        /// </summary>
        private BorderEl.BorderElSides CalcOuterBorders() {
            BorderEl.BorderElSides sides = BorderEl.BorderElSides.Left | BorderEl.BorderElSides.Right;
            if(DockControl == null) return sides;
            if(DockWindow.DockStyle == BarDockStyle.Left)
                return BorderEl.BorderElSides.Left;
            if(DockWindow.DockStyle == BarDockStyle.Right)
                return BorderEl.BorderElSides.Right;
            Helpers.Docking.DockRow row = GetDockRow();
            if(row == null) return sides;
            if(row.ObjectCount == 1)
                return sides;
            int index = row.IndexOf(DockWindow);
            if(index == 0)
                return BorderEl.BorderElSides.Left;
            if(index == row.ObjectCount - 1)
                return BorderEl.BorderElSides.Right;
            return BorderEl.BorderElSides.None;
        }
        /// <summary>
        /// Recomputes the outer sides and the style of borders[1], then reapplies the back color,
        /// which also invalidates the control.
        /// </summary>
        protected void UpdateBorders() {
            borders[0].Sides = CalcOuterBorders();
            borders[1].Border = DockWindow.DockedBorderStyle;
            borders[1].BorderColor = DockWindow.DockedBorderColor;
            OnDockWindowBackColorChanged(this, EventArgs.Empty);
        }
        protected void OnDockWindowBackColorChanged(object sender, EventArgs e) {
            borders[2].BorderColor = borders[0].BorderColor = DockWindow.BackColor;
            Invalidate();
        }
        private void OnCloseItemClick(object sender, EventArgs e) {
            DockWindow.OnCloseButtonClick();
        }
        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
            // After default handling, a click that Windows will activate moves focus here unless
            // focus is already inside, which triggers OnEnter and selects the title bar.
            if(m.Msg == WM_MOUSEACTIVATE) {
                if(m.Result.ToInt32() == MA_ACTIVATE) {
                    if(!this.ContainsFocus)
                        Focus();
                }
            }
        }
        public BarDockWindow DockWindow { get { return dockWindow; } }
        public TabBarEl TabBar { get { return tabBar; } }
        public TitleBarEl TitleBar { get { return titleBar; } }
        public BorderEl[] Borders { get { return borders; } }

        /// <summary>
        /// Returns false for every key.
        /// </summary>
        public override bool IsNeededKey(KeyEventArgs e) {
            return false;
        }
        /// <summary>
        /// The checks run in a fixed order: title bar, then the vertical strip, then the horizontal
        /// strip, then the tab bar. Inside the tab bar only a point on an actual tab counts;
        /// everything else is None.
        /// </summary>
        protected HitTest CalcHitTest(Point p) {
            if(TitleBar.ElementRectangle.Contains(p)) {
                return HitTest.TitleBar;
            }
            DockedDockWindowControlViewInfo info = ViewInfo;
            if(info.SizingRectV.Contains(p))
                return HitTest.VerticalSizer;
            if(info.SizingRectH.Contains(p))
                return HitTest.HorizontalSizer;
            if(TabBar.ElementRectangle.Contains(p)) {
                if(TabBar.GetHitIndex(p) != -1)
                    return HitTest.TabPage;
            }
            return HitTest.None;
        }
        protected SizingModeEnum SizingMode {
            get { return sizingMode; }
            // Setting the current value does nothing. When sizing ends, the sizer is erased before
            // the mode changes, because DrawSizerCore reads SizingMode to pick the orientation of
            // the strip it inverts. Capture is held only while sizing.
            set {
                if(SizingMode == value) return;
                if(value == SizingModeEnum.None)
                    DrawSizer(Point.Empty, false);
                this.sizingMode = value;
                Capture = !(SizingMode == SizingModeEnum.None);
                Cursor.Current = CursorBySizingMode(SizingMode);
                if(SizingMode != SizingModeEnum.None)
                    DrawSizer(PointToScreen(lastMouseDown), true);
            }
        }
        /// <summary>
        /// Horizontal maps to HSplit, Vertical to VSplit, and anything else to the default cursor.
        /// </summary>
        Cursor CursorBySizingMode(SizingModeEnum sizing) {
            switch(sizing) {
                case SizingModeEnum.Horizontal: return Cursors.HSplit;
                case SizingModeEnum.Vertical: return Cursors.VSplit;
            }
            return Cursors.Default;
        }
        BarDockControl DockControl {
            get {
                return ((DevExpress.SolriNex.Controls.XtraBars.Utils.IDockableObject)DockWindow).DockControl;
            }
        }
        public Helpers.Docking.DockRow GetDockRow() {
            return DockControl.RowByDockable(DockWindow);
        }
        /// <summary>
        /// Whether an inverted sizer is on screen and where, in screen coordinates; DrawSizer
        /// erases a sizer by inverting the same rectangle again.
        /// </summary>
        internal bool sizerVisible = false;
        internal Point sizerPosition = Point.Empty;
        /// <summary>
        /// Takes the dock row rectangle in screen coordinates and narrows it to a SIZER_SIZE strip
        /// at p: horizontal mode replaces Y and Height, vertical mode replaces X and Width.
        /// FillReversibleRectangle inverts pixels, so a second identical call restores the screen.
        /// A window with no row draws nothing.
        /// </summary>
        private void DrawSizerCore(Point p) {
            BarDockControl dockControl = DockControl;
            Helpers.Docking.DockRow row = GetDockRow();
            if(row == null) return;
            Rectangle r = row.RowRect;
            r.Location = dockControl.PointToScreen(r.Location);
            if(SizingMode == SizingModeEnum.Horizontal) {
                r.Y = p.Y;
                r.Height = SIZER_SIZE;
            } else {
                r.X = p.X;
                r.Width = SIZER_SIZE;
            }
            ControlPaint.FillReversibleRectangle(r, SystemColors.Control);
        }
        /// <summary>
        /// Keeps at most one sizer on screen. Hiding erases the sizer only if it is visible.
        /// Showing at the same spot draws only when nothing is visible; showing at a new spot first
        /// erases the old sizer, then draws the new one.
        /// </summary>
        public void DrawSizer(Point p, bool show) {
            if(!show) {
                if(sizerVisible)
                    DrawSizerCore(sizerPosition);
                sizerVisible = false;
                return;
            }
            if(p == sizerPosition) {
                if(!sizerVisible)
                    DrawSizerCore(p);
            } else {
                if(sizerVisible) {
                    DrawSizerCore(sizerPosition);
                }
                DrawSizerCore(p);
            }
            sizerPosition = p;
            sizerVisible = true;
        }
        /// <summary>
        /// When the sizing direction runs across the dock control's orientation, the window's own
        /// dock control is the limit. Otherwise the limit is the dock control on the opposite side:
        /// Left for right-docked vertical sizing, else Right; Top for bottom-docked horizontal
        /// sizing, else Bottom.
        /// </summary>
        private BarDockControl CalcOppositeDockControl(SizingModeEnum sizingMode) {
            if(sizingMode == SizingModeEnum.Vertical) {
                if(!DockControl.IsVertical)
                    return DockControl;
                return Manager.DockControls[DockWindow.DockStyle == BarDockStyle.Right ? BarDockStyle.Left : BarDockStyle.Right];
            }
            if(DockControl.IsVertical)
                return DockControl;
            return Manager.DockControls[DockWindow.DockStyle == BarDockStyle.Bottom ? BarDockStyle.Top : BarDockStyle.Bottom];
        }
        /// <summary>
        /// Vertical mode clamps X. Unless the window is docked left, the range runs from the
        /// opposite control's right edge plus DOCK_DELTA per dock row index up to Width minus
        /// DOCK_DELTA. Docked left, the range is DOCK_DELTA to the opposite control's left edge
        /// minus DOCK_DELTA; for example, an edge at x 500 gives [40, 460]. When the opposite
        /// control is the window's own, its own edges set the range. Horizontal mode works the same
        /// way on Y, without the row term.
        /// </summary>
        Point CalcSizerPos(Point p) {
            BarDockControl opposite = CalcOppositeDockControl(sizingMode);
            if(SizingMode == SizingModeEnum.Vertical) {
                int minVerticalX = 0, maxVerticalX = 0;
                if(DockWindow.DockStyle != BarDockStyle.Left) {
                    minVerticalX = PointToClient(opposite.PointToScreen(new Point(opposite.Width, 0))).X +
                        DOCK_DELTA * DockControl.GetDockableDockRow(DockWindow);
                    maxVerticalX = Width - DOCK_DELTA;
                }
                else {
                    minVerticalX = DOCK_DELTA;
                    maxVerticalX = PointToClient(opposite.PointToScreen(Point.Empty)).X - DOCK_DELTA;
                }
                if(opposite == DockControl) {
                    minVerticalX = PointToClient(opposite.PointToScreen(Point.Empty)).X +
                        DOCK_DELTA * DockControl.GetDockableDockRow(DockWindow);
                    maxVerticalX = PointToClient(opposite.PointToScreen(new Point(opposite.Width, 0))).X -
                        DOCK_DELTA;
                }
                p.X = Math.Max(p.X, minVerticalX);
                p.X = Math.Min(p.X, maxVerticalX);
            }
            else {
                int minHorizontalY = 0, maxHorizontalY = 0;
                if(DockWindow.DockStyle != BarDockStyle.Top) {
                    minHorizontalY = PointToClient(opposite.PointToScreen(new Point(0, opposite.Height))).Y + DOCK_DELTA;
                    maxHorizontalY = Height - DOCK_DELTA;
                }
                else {
                    minHorizontalY = DOCK_DELTA;
                    maxHorizontalY = PointToClient(opposite.PointToScreen(Point.Empty)).Y - DOCK_DELTA;
                }
                if(opposite == DockControl) {
                    minHorizontalY = PointToClient(opposite.PointToScreen(Point.Empty)).Y + DOCK_DELTA;
                    maxHorizontalY = PointToClient(opposite.PointToScreen(new Point(0, opposite.Height))).Y - DOCK_DELTA;
                }
                p.Y = Math.Max(p.Y, minHorizontalY);
                p.Y = Math.Min(p.Y, maxHorizontalY);
            }
            return p;
        }
        /// <summary>
        /// A press on a sizing strip starts sizing; a press on a tab shows its window; a press on the title
        /// bar or a tab is where a drag to move starts from.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            // Only the left button counts. A press outside every hit area returns before recording
            // a press point, so the move handler ignores it.
            if(e.Button != MouseButtons.Left) return;
            Point p = new Point(e.X, e.Y);
            lastHitTest = CalcHitTest(p);
            if(lastHitTest == HitTest.None) return;
            lastMouseDown = p;
            // The tab switch happens at press time, so any drag that follows starts from the newly
            // shown window.
            if(lastHitTest == HitTest.TabPage)
                SwitchDockWindow((BarDockWindow)TabBar.TabPages[TabBar.GetHitIndex(p)]);
            if(lastHitTest == HitTest.VerticalSizer) SizingMode = SizingModeEnum.Vertical;
            if(lastHitTest == HitTest.HorizontalSizer) SizingMode = SizingModeEnum.Horizontal;
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            // While the left button is held after a recorded press, the handler either starts a
            // move drag or, during sizing, redraws the clamped sizer.
            if(e.Button == MouseButtons.Left && !lastMouseDown.IsEmpty) {
                if(SizingMode == SizingModeEnum.None) {
                    if(Math.Abs(e.X - lastMouseDown.X) > DRAG_THRESHOLD ||
                        Math.Abs(e.Y - lastMouseDown.Y) > DRAG_THRESHOLD) {
                        Point savePoint = lastMouseDown;
                        // Clearing the press point before StartMoving makes this branch fire only
                        // once per press; the tab index is -1 when the press was on the title bar.
                        lastMouseDown = Point.Empty;
                        int savedIndex = TabBar.GetHitIndex(savePoint);
                        DockWindow.StartMoving(this, savedIndex);
                    }
                }
                else {
                    Point p = CalcSizerPos(new Point(e.X, e.Y));
                    DrawSizer(PointToScreen(p), true);
                }
            }
            // With no button held, only the cursor changes, to preview the sizing strip under the
            // pointer.
            if(e.Button == MouseButtons.None) {
                HitTest ht = CalcHitTest(new Point(e.X, e.Y));
                SizingModeEnum sizing = ht == HitTest.HorizontalSizer ? SizingModeEnum.Horizontal :
                    ht == HitTest.VerticalSizer ? SizingModeEnum.Vertical : SizingModeEnum.None;
                Cursor.Current = CursorBySizingMode(sizing);
            }
        }
        /// <summary>
        /// The delta is the sizer position minus the press point along the sizing axis, negated for
        /// right- or bottom-docked windows whose free edge faces the other way. For example, a
        /// right-docked window 200 wide, pressed at x 10 and released at x -30, gets delta -40,
        /// then 40, so the new width is 240. DockedSize is read back after the set, and that value
        /// is what the other windows receive.
        /// </summary>
        protected virtual void DoEndSizing() {
            DrawSizer(Point.Empty, false);
            Size saveSize = DockWindow.DockedSize;
            Point p = PointToClient(sizerPosition);
            // The update blocks sit in try/finally and end in reverse order, so both update counts
            // are restored even if setting a size throws.
            DockControl.BeginUpdate();
            DockWindow.BeginUpdate();
            try {
                if(SizingMode == SizingModeEnum.Vertical) {
                    int delta = p.X - lastMouseDown.X;
                    if(DockWindow.DockStyle == BarDockStyle.Right) delta = -delta;
                    DockWindow.DockedSize = new Size(saveSize.Width + delta, saveSize.Height);
                    saveSize = DockWindow.DockedSize;
                }
                else {
                    int delta = p.Y - lastMouseDown.Y;
                    if(DockWindow.DockStyle == BarDockStyle.Bottom) delta = -delta;
                    DockWindow.DockedSize = new Size(saveSize.Width, saveSize.Height + delta);
                    saveSize = DockWindow.DockedSize;
                }
                // The place's other tabs, which are not in the row, take the new size.
                foreach(BarDockWindow window in DockWindow.GetPlaceWindows()) window.DockedSize = saveSize;
                // Windows that share a row are given the new width or height too when it is the
                // row's thickness (the width of a left or right row), so the row keeps a single thickness.
                Helpers.Docking.DockRow row = GetDockRow();
                if(row != null && row.ObjectCount > 1 && (SizingMode == SizingModeEnum.Vertical) == IsVertical) {
                    for(int i = 0; i < row.ObjectCount; i++) {
                        // Row objects that are not BarDockWindow instances are skipped.
                        BarDockWindow window = row[i] as BarDockWindow;
                        if(window != null) {
                            window.BeginUpdate();
                            try {
                                if(SizingMode == SizingModeEnum.Vertical) {
                                    window.DockedSize = new Size(saveSize.Width, window.DockedSize.Height);
                                }
                                else {
                                    window.DockedSize = new Size(window.DockedSize.Width, saveSize.Height);
                                }
                            }
                            finally { window.EndUpdate(); }
                        }
                    }
                }
            }
            finally {
                DockWindow.EndUpdate();
                DockControl.EndUpdate();
            }
            // Releases capture and restores the cursor; the sizer was already erased at the top of
            // this method.
            SizingMode = SizingModeEnum.None;
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            // Ends any active sizing, then always clears the press point and capture, so a press
            // that never passed the drag threshold also ends here.
            if(SizingMode != SizingModeEnum.None) DoEndSizing();
            lastMouseDown = Point.Empty;
            Capture = false;
            base.OnMouseUp(e);
        }
        protected override void OnEnter(EventArgs e) {
            base.OnEnter(e);
            // The title bar looks selected while focus is inside, except in design mode, and only
            // its rectangle is repainted.
            if(!DockWindow.IsDesignMode) TitleBar.Selected = true;
            Invalidate(TitleBar.ElementRectangle);
        }
        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);
            // A control that is already hidden keeps its title state and does no repaint.
            if(!Visible) return;
            if(!DockWindow.IsDesignMode) TitleBar.Selected = false;
            Invalidate(TitleBar.ElementRectangle);
        }
        /// <summary>
        /// Removes both bars and the back-color handler, detaches the hosted window, and clears the
        /// control as the focus holder of the manager's form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                DestroyTitleBar();
                DestroyTabBar();
                if(DockWindow != null) {
                    DockWindow.BackColorChanged -= new EventHandler(OnDockWindowBackColorChanged);
                }
                dockWindow.ClearParent();
                if(Manager != null) BarDockWindow.ClearUnvalidatedControl(this, Manager.Form);
            }
            base.Dispose(disposing);
        }
        public override bool IsVertical { get { return DockWindow.DockStyle == BarDockStyle.Left || DockWindow.DockStyle == BarDockStyle.Right; } }
        /// <summary>
        /// Both arguments are ignored; the requested size is the window's DockedSize.
        /// </summary>
        public override Size CalcSize(int width, int maxHeight) {
            return DockWindow.DockedSize;
        }
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
        }
        public override void UpdateViewInfo() {
            UpdateBorders();
            UpdateViewInfo(true);
            base.UpdateViewInfo();
        }
        public override void LayoutChanged() {
            base.LayoutChanged();
            UpdateViewInfo(true);
        }
        /// <summary>
        /// Does nothing while the control is being destroyed. The view info is recalculated when
        /// always is true or when it is not yet ready, and the resulting bounds are copied onto the
        /// hosted window. LayoutChanged and UpdateViewInfo() pass true.
        /// </summary>
        protected void UpdateViewInfo(bool always) {
            if(Destroying)
                return;
            if(always || !DockViewInfo.IsReady) {
                DockViewInfo.CalcViewInfo(null);
                DockWindow.Bounds = DockViewInfo.Bounds;
            }
        }
        public DockedDockWindowControlViewInfo DockViewInfo { get { return ViewInfo; } }
    }
}
