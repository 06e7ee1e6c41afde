/*
 * Provides the dockable panel control that holds user content, while docking, layout, hit testing,
 * appearance and visibility are handed to a DockPanelBase created in the constructor, which in
 * turn contains this panel. Most public properties and docking methods pass straight through to
 * that base, so they need it to exist; it is cleared when disposed. Text and TabText changes are
 * forwarded to the base so its caption and tab text refresh. Mouse presses inside a resize zone
 * start a resize on the base, and other left presses activate the panel. At design time the panel
 * can take controls from a host collection and later give them back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Design;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraBars.Docking;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Zones;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization;
namespace DevExpress.SolriNex.Controls.XtraBars.Docking {
	/// <summary>
	/// Each panel owns one DockPanelBase and hands it to the docking engine through
	/// IDockControl.DockControl.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	[System.ComponentModel.Designer("DevExpress.SolriNex.Controls.XtraBars.Docking.Design.DockPanelDesigner, DevExpress.SolriNex.Controls.Design")]
	public class DockPanel : Control, DevExpress.SolriNex.Controls.XtraBars.Docking.IDockControl {
		/// <summary>
		/// Set in the constructor and cleared on dispose; only a few members test it for null
		/// before use.
		/// </summary>
		private DockPanelBase _base;
		/// <summary>
		/// Never null: starts empty and the TabText setter turns null into empty.
		/// </summary>
		string tabText;
		/// <summary>
		/// With no manager there is no dock site to find, so the panel neither docks nor floats.
		/// </summary>
		public DockPanel() : this(null) { }
		public DockPanel(DockManager manager) : this(manager, DockStyle.Left) { }
		public DockPanel(DockManager manager, DockStyle style) : this(manager, style, DockStrings.DefaultDockPanelCaption) { }
		public DockPanel(DockManager manager, string text) : this(manager, DockStyle.Left, text) { }
		/// <summary>
		/// The DockPanelBase is created after Text is set, so the base starts out with the right
		/// caption. The panel docks itself only when the manager can find a dock site in the form;
		/// otherwise it stays undocked until DockTo is called. A style the site refuses (Fill beside
		/// the site's fill panel) floats it.
		/// </summary>
		public DockPanel(DockManager manager, DockStyle style, string text) {
			TabStop = false;
			Text = text;
			tabText = string.Empty;
			// Text was assigned above while the base was still null, and PanelTextChanged skips
			// forwarding in that case.
			this._base = new DockPanelBase(this, manager);
			// With UserPaint and AllPaintingInWmPaint, OnPaint must draw the whole background
			// itself.
			SetStyle(ControlStyles.ContainerControl | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			DockSite site = manager == null ? null : manager.FindFirstDockSiteInForm();
			if(site != null)
				DockTo(site, style);
			if(site != null && Base.ParentDockControl == null) MakeFloating();
		}
		/// <summary>
		/// The base is disposed only when it is not already disposing, which covers disposal
		/// started by the base itself. The later check also drops a base that was disposed
		/// elsewhere.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if(disposing && Base != null && !Base.IsDisposing) {
				Base.Dispose();
				this._base = null;
				BaseDockControl.ClearUnvalidated(this);
			}
			if(Base != null && Base.IsDisposed)
				this._base = null;
		}
		/// <summary>
		/// Moves every child of the given collection into this panel except docking controls,
		/// auto-hide containers, bar dock controls and hide-bar controls. The list is built first
		/// because setting Parent removes the control from the collection being enumerated.
		/// </summary>
		protected internal virtual void RetrieveControls(Control.ControlCollection collectionToGrab) {
			ArrayList controlList = new ArrayList();
			foreach(Control control in collectionToGrab)
				if(!(control is BaseDockControl || control is DockSiteAutoHideContainer || control is BarDockControl || control is HideBarControl))
					controlList.Add(control);
			foreach(Control control in controlList)
				control.Parent = this;
			controlList.Clear();
		}
		/// <summary>
		/// Runs only when CanRestoreControls holds and moves every current child, not just those
		/// taken by RetrieveControls. Removing index 0 each pass shrinks Controls, so the loop ends
		/// when it is empty.
		/// </summary>
		protected internal virtual void RestoreControls(Control.ControlCollection collectionToGiveBack) {
			if(!Base.CanRestoreControls())
				return;
			while(Controls.Count > 0) {
				Control control = Controls[0];
				Controls.RemoveAt(0);
				collectionToGiveBack.Add(control);
			}
		}
		#region Protected Properties
		protected override Size DefaultSize { get { return new Size(100, 200); } }
		protected HorzContainerDockSite HorzSideContainer {
			get { return SideContainer as HorzContainerDockSite; }
		}
		protected VertContainerDockSite VertSideContainer {
			get { return SideContainer as VertContainerDockSite; }
		}
		protected internal DockPanelBase Base {
			get { return _base; }
		}
		/// <summary>
		/// False outside design mode or without a selection service.
		/// </summary>
		protected internal bool IsSelected {
			get {
				if(!DesignMode)
					return false;
				ISelectionService selService = GetService(typeof(ISelectionService)) as ISelectionService;
				return selService != null && selService.GetComponentSelected(this);
			}
		}
		#endregion
		public virtual DockHitTest GetHitTest(Point ptWindow) {
			return Base.GetHitTest(ptWindow);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			// A left press inside a resize zone captures the mouse on the base and starts the
			// resize there with the point in base client coordinates; the base MouseDown handling
			// is then skipped. Any other left press activates the panel first.
			if((e.Button & MouseButtons.Left) != 0) {
				Point pt = new Point(e.X, e.Y);
				BaseResizeZone zone = GetResizeZoneAtPos(PointToScreen(pt));
				if(zone != null) {
					Base.Capture = true;
					Base.MouseDownCore(GetHitTest(ConvertToBasePoint(pt)));
					return;
				}
				Base.DoActivate();
			}
			base.OnMouseDown(e);
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			// The cursor is set only while no button is held, so a drag keeps whatever cursor it
			// started with.
			if(e.Button != MouseButtons.None)
				return;
			BaseResizeZone zone = GetResizeZoneAtPos(PointToScreen(new Point(e.X, e.Y)));
			System.Windows.Forms.Cursor.Current = zone == null ? this.Cursor : zone.Cursor;
		}
		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
		}
		protected override void OnPaint(PaintEventArgs e) {
			// The back brush is built from ClientRectangle; in design mode the selection frame is
			// drawn over it after converting its screen bounds to client coordinates.
			e.Graphics.FillRectangle(Base.ViewAppearance.GetBackBrush(null, ClientRectangle), ClientRectangle);
			if(DesignMode && Base != null) {
				DockPanelBase.SelectedFrameInfo info = Base.GetSelectedFrameInfo();
				if(!info.Bounds.IsEmpty)
					Base.Painter.WindowPainter.DrawSelectedComponentFrame(e.Graphics, info.Active, RectangleToClient(info.Bounds), Base.ViewAppearance.BackColor);
			}
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			// Repaints the whole panel, since the background brush depends on the client size.
			Invalidate();
		}
		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);
			PanelTextChanged();
		}
		private void PanelTextChanged() {
			if(Base != null)
				Base.PanelTextChanged();
		}
		#region Public Properties
		[DTCustomizationProperty]
		public override string Text {
			get { return base.Text; }
			set { base.Text = value; }
		}
		#endregion
		public virtual BaseResizeZone GetResizeZoneAtPos(Point ptScreen) {
			// The InvalidPoint sentinel yields null rather than reaching the base.
			if(ptScreen == DockManager.InvalidPoint)
				return null;
			return Base.GetResizeZoneAtPos(ptScreen);
		}
		#region Docking
		public void DockTo(IDockControl dockControl, DockStyle style, int index) {
			Base.DockTo(dockControl, style, index);
		}
		public void DockTo(IDockControl dockControl, DockStyle style) {
			DockTo(dockControl, style, 0);
		}
		public void DockTo(IDockControl dockControl) {
			DockTo(dockControl, DockStyle.Left, 0);
		}
		public void AddTab(IDockControl dockControl) {
			// Index 1 when no tab container exists yet; ChildCount appends at the end of an
			// existing one.
			int index = TabContainer == null ? 1 : TabContainer.ChildCount;
			AddTab(dockControl, index);
		}
		/// <summary>
		/// A null control is ignored. An existing tab container takes the new tab directly;
		/// otherwise docking with Fill onto this panel lets DockPanelBase.CreateLayout build the
		/// layout.
		/// </summary>
		public void AddTab(IDockControl dockControl, int index) {
			if(dockControl == null)
				return;
			if(TabContainer != null)
				dockControl.DockControl.DockTo(TabContainer, DockStyle.Fill, index);
			else
				dockControl.DockControl.DockTo(this, DockStyle.Fill, index);
		}
		protected virtual void AddSideContainerItem(IDockControl dockControl, DockStyle style, SideContainerDockSite sideContainer) {
			int index = sideContainer == null ? 1 : sideContainer.ChildCount;
			AddSideContainerItem(dockControl, style, index, sideContainer);
		}
		/// <summary>
		/// A null control is ignored. An existing side container of the matching direction takes
		/// the item; otherwise docking onto this panel lets DockPanelBase.CreateLayout build a side
		/// layout.
		/// </summary>
		protected virtual void AddSideContainerItem(IDockControl dockControl, DockStyle style, int index, SideContainerDockSite sideContainer) {
			if(dockControl == null)
				return;
			if(sideContainer != null)
				dockControl.DockControl.DockTo(sideContainer, style, index);
			else
				dockControl.DockControl.DockTo(this, style, index);
		}
		/// <summary>
		/// HorzSideContainer is null unless the side container is horizontal, so Right-docked items
		/// never join a vertical container.
		/// </summary>
		public void AddHorzItem(IDockControl dockControl) {
			AddSideContainerItem(dockControl, DockStyle.Right, HorzSideContainer);
		}
		public void AddHorzItem(IDockControl dockControl, int index) {
			AddSideContainerItem(dockControl, DockStyle.Right, index, HorzSideContainer);
		}
		/// <summary>
		/// Likewise VertSideContainer is null unless vertical, so Bottom-docked items never join a
		/// horizontal container.
		/// </summary>
		public void AddVertItem(IDockControl dockControl) {
			AddSideContainerItem(dockControl, DockStyle.Bottom, VertSideContainer);
		}
		public void AddVertItem(IDockControl dockControl, int index) {
			AddSideContainerItem(dockControl, DockStyle.Bottom, index, VertSideContainer);
		}
		public void MakeFloating() {
			Base.MakeFloating();
		}
		public void MakeFloating(Point scrLocation) {
			Base.MakeFloating(scrLocation);
		}
		#endregion Docking
		/// <summary>
		/// After becoming visible the panel is made the active child when it sits in a container
		/// site.
		/// </summary>
		public void Show() {
			DockPanelVisible = true;
			Base.ActivateInDockContainer();
		}
		public void Hide() {
			DockPanelVisible = false;
		}
		public void Close() {
			Base.Close();
		}
		/// <summary>
		/// Goes through screen coordinates to map a panel-client point to base-client; InvalidPoint
		/// when there is no base.
		/// </summary>
		protected Point ConvertToBasePoint(Point pt) {
			if(Base == null)
				return DockManager.InvalidPoint;
			return Base.PointToClient(PointToScreen(pt));
		}
		#region Public Properties
		[DTCustomizationProperty]
		[Category("Docking")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowFloating {
			get { return Base.AllowFloating; }
			set { Base.AllowFloating = value; }
		}
		[DTCustomizationProperty]
		[Category("Docking")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoHide {
			get { return Base.AutoHide; }
			set { Base.AutoHide = value; }
		}
		[DTCustomizationProperty]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AppearanceObject Appearance { get { return Base.Appearance; } }
		[DTCustomizationProperty]
		[DefaultValue(true)]
		[Category("Appearance")]
		public bool DockPanelVisible {
			get { return Base.DockControlVisible; }
			set { Base.DockControlVisible = value; }
		}
		[Browsable(false)]
		public int DockLevel {
			get { return Base.DockLevel; }
		}
		[DTCustomizationProperty]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowCaption {
			get { return Base.ShowCaption; }
			set { Base.ShowCaption = value; }
		}
		[DTCustomizationProperty]
		[Category("Docking")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Dockable {
			get { return Base.Dockable; }
			set { Base.Dockable = value; }
		}
		[DTCustomizationProperty]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Editor(typeof(DevExpress.SolriNex.Controls.Utils.Editors.AttributesEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public CaptionButtons CaptionButtons {
			get { return Base.CaptionButtons; }
			set { Base.CaptionButtons = value; }
		}
		[DTCustomizationProperty]
		[Category("Docking")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Editor(typeof(DevExpress.SolriNex.Controls.Utils.Editors.AttributesEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public AllowDock AllowDock {
			get { return Base.AllowDock; }
			set { Base.AllowDock = value; }
		}
		[DTCustomizationProperty]
		[Editor(typeof(DevExpress.SolriNex.Controls.Utils.Editors.AttributesEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Docking")]
		public AllowDock AllowDockClients {
			get { return Base.AllowDockClients; }
			set { Base.AllowDockClients = value; }
		}
		[DTCustomizationProperty]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ImageIndex {
			get { return Base.ImageIndex; }
			set { Base.ImageIndex = value; }
		}
		[Browsable(false)]
		public int DockIndex {
			get { return Base.DockIndex; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DockManager Manager {
			get { return Base.Manager; }
			// A manager can be assigned once: the same value is a no-op, and any change to an
			// assigned manager, including null, throws WarningException.
			set {
				if(Manager == value)
					return;
				if(Manager != null)
					throw new WarningException(DockStrings.DockPanelManagerException);
				Base.Manager = value;
			}
		}
		[DefaultValue(false)]
		public bool TabStop {
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}
		[DefaultValue("")]
		[Category("Appearance")]
		[DTCustomizationProperty]
		public virtual string TabText {
			get { return tabText; }
			// Null is stored as empty and an unchanged value returns early; a real change notifies
			// the base, which then returns the new text from GetTabText.
			set {
				if(value == null) value = string.Empty;
				if(TabText == value) return;
				tabText = value;
				PanelTextChanged();
			}
		}
		#endregion
		#region IDockControl Members
		/// <summary>
		/// Explicit implementation gives the docking engine the base control without exposing it
		/// publicly.
		/// </summary>
		BaseDockControl IDockControl.DockControl { get { return Base; } }
		[Browsable(false)]
		public BaseDockControl TopMostDockControl { get { return Base.TopMostDockControl; } }
		[Browsable(false)]
		public TabContainerDockSite TabContainer { get { return Base.TabContainer; } }
		[Browsable(false)]
		public SideContainerDockSite SideContainer { get { return Base.SideContainer; } }
		[Browsable(false)]
		public LayoutDockSite LayoutDockSite { get { return Base.LayoutDockSite; } }
		[Browsable(false)]
		public FloatDockSite FloatDockSite { get { return Base.FloatDockSite; } }
		[Browsable(false)]
		public FloatForm FloatForm { get { return Base.FloatForm; } }
		#endregion
	}
}
