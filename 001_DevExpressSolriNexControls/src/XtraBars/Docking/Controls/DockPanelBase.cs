/*
 * Wraps a DockPanel in a BaseDockControl so the docking engine can lay it out, dock it and
 * serialize it like any other dock control, while text, tab text, selection and disposal questions
 * are answered from the wrapped panel. The constructor takes the panel's size as both floating and
 * original size and adds the panel as a child, and RealignChildrenBounds keeps it covering the
 * client area. A docking request is first checked by CanDockHost, which combines the current
 * container's rules with DockingOptions, and is then laid out by CreateLayout, which chooses a
 * container, tab or side layout by style. Register and Unregister mirror the panel into the
 * manager's panel list.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.SolriNex.Controls.XtraBars.Docking;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Design;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Zones;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization;
namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Controls {
	public class DockPanelBase : BaseDockControl {
		private DockPanel panel;
		/// <summary>
		/// Both sizes are read from the panel as it stands when the wrapper is built.
		/// </summary>
		public DockPanelBase(DockPanel panel, DockManager manager) : base(manager) {
			this.panel = panel;
			SetFloatingSize(panel.Size);
			SetOriginalSize(panel.Size);
			Controls.Add(panel);
		}
		/// <summary>
		/// When CanRestoreControls holds, the parent dock site is disposed along with this control.
		/// </summary>
		protected override void DisposingCore() {
			if(CanRestoreControls())
				ParentDockControl.Dispose();
			base.DisposingCore();
		}
		/// <summary>
		/// True only at design time when this control is Fill-docked into a dock-site parent that
		/// is itself Fill-docked; a missing manager gives false. DockPanel.RestoreControls and
		/// DisposingCore both depend on this check.
		/// </summary>
		protected internal virtual bool CanRestoreControls() {
			if(Manager == null || !Manager.DesignMode)
				return false;
			if(DockStyle != DockStyle.Fill)
				return false;
			return ParentDockControl != null && DockControlTypeID.IsDockSite(ParentDockControl.DockTypeID)
				&& ParentDockControl.Dock == DockStyle.Fill;
		}
		/// <summary>
		/// The wrapped panel always covers the client rectangle computed by the base.
		/// </summary>
		protected internal override void RealignChildrenBounds() {
			Panel.Bounds = ClientRect;
		}
		protected internal override string GetTabText() {
			// An empty TabText falls back to the base's text; null cannot arrive because
			// DockPanel.TabText stores null as empty.
			if(Panel.TabText != string.Empty)
				return Panel.TabText;
			return base.GetTabText();
		}
		protected internal override DockPanel FindDockPanel() {
			return Panel;
		}
		#region Public Properties
		[DTCustomizationProperty]
		public override string Text {
			get { return Panel.Text; }
			set { Panel.Text = value; }
		}
		protected internal DockPanel Panel {
			get { return panel; }
		}
		public override bool CanDock {
			get { return true; }
		}
		public override int DockTypeID {
			get { return DockType.Panel; }
		}
		#endregion Public Properties
		#region Internal (Designer-Related) Properties
		protected internal override object DesignDockComponent {
			get { return Panel; }
		}
		#endregion Internal (Designer-Related) Properties
		protected internal override DockElementInfo CreateElementInfo(DockSerializationInfo info) {
			return new PanelElementInfo(info, this);
		}
		#region Internal Properties
		protected internal override bool HasCaption {
			// A caption is drawn only when ShowCaption is on and the panel is not in a float site,
			// and either is not a tab page or is auto-hidden. HasBorder applies the same rule
			// without ShowCaption.
			get { return ShowCaption && FloatDockSite == null && (TabContainer == null || AutoHide); }
		}
		protected internal override bool HasBorder {
			get { return FloatDockSite == null && (TabContainer == null || AutoHide); }
		}
		protected internal override bool CanActive {
			get { return true; }
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// Needs a side container with at least two valid children, so ValidChildCount 1 gives
		/// false; auto-hidden panels never maximize.
		/// </summary>
		public override bool CanMaximize { get { return !AutoHide && SideContainer != null && SideContainer.ValidChildCount > 1; } }
		/// <summary>
		/// While loading, auto-hide is always allowed; otherwise an auto-hide host site must exist
		/// and the auto-hide slot must be empty or already hold this control.
		/// </summary>
		public override bool CanAutoHide { get { return IsLoading || (AutoHideHostSite != null && (AutoHideControl == null || AutoHideControl == this)); } }
		#endregion
		#region Docking
		/// <summary>
		/// Starts from whether the current container can host the style, then widens it by
		/// DockingOptions: a Container-type parent may accept the four side styles, a side
		/// container may accept Fill and/or the sides. With no container, any style but None
		/// passes. A false from the base check overrides everything.
		/// </summary>
		public override bool CanDockHost(IDockControl control, DockStyle style) {
			bool retValue = false;
			if(DockContainer != null) {
				retValue = DockContainer.CanContainerDockHost(style);
				if(DockContainer.DockTypeID == DockType.Container && DockingOptions.TabContainerAcceptsSideContainer)
					retValue = retValue || (style == DockStyle.Left || style == DockStyle.Right || style == DockStyle.Top || style == DockStyle.Bottom);
				if(DockControlTypeID.IsSideContainerDockSite(DockContainer.DockTypeID)) {
					if(DockingOptions.SideContainerAcceptsTabContainer)
						retValue = retValue || style == DockStyle.Fill;
					if(DockingOptions.SideContainerAcceptsSideContainer)
						retValue = retValue || (style == DockStyle.Left || style == DockStyle.Right || style == DockStyle.Top || style == DockStyle.Bottom);
				}
			} else
				retValue = !(style == DockStyle.None);
			return base.CanDockHost(control, style) ? retValue : false;
		}
		public override void DockTo(IDockControl dockControl, DockStyle style, int index) {
			base.DockTo(dockControl, style, index);
			UpdateView();
		}
		#endregion Docking
		protected internal override bool CanAcceptSideContainerItems(SideContainerDockSite container) {
			return true;
		}
		/// <summary>
		/// Walks up towards the top-most dock control and returns the screen frame of the first
		/// control, starting with this one, that wants a selection frame; the top-most control is
		/// not tested in the loop. The fallback matters when this control is itself top-most, since
		/// the loop then does not run. Empty is returned otherwise, and DockPanel.OnPaint skips it.
		/// </summary>
		internal SelectedFrameInfo GetSelectedFrameInfo() {
			BaseDockControl path = this;
			while(path != TopMostDockControl) {
				if(path.CanDrawSelectionFrame)
					return new SelectedFrameInfo(path.RectangleToScreen(path.ClientRectangle), path.IsPrimarySelectedComponent);
				path = path.ParentDockControl;
			}
			ISelectionService selService = GetSelectionService();
			if(selService != null && Panel.IsSelected)
				return new SelectedFrameInfo(RectangleToScreen(ClientRectangle), selService.PrimarySelection == Panel);
			return SelectedFrameInfo.Empty;
		}
		/// <summary>
		/// Only a container dock-site parent switches its active child; under any other parent this
		/// does nothing.
		/// </summary>
		internal void ActivateInDockContainer() {
			if(ParentDockControl != null && DockControlTypeID.IsContainerDockSite(ParentDockControl.DockTypeID))
				DockContainer.ActiveChild = this;
		}
		/// <summary>
		/// If the current container can host the style, the new control joins that container at
		/// this panel's DockIndex, not at the given index. Otherwise Fill builds a tab layout, the
		/// four sides a side layout, and None fails the assertion.
		/// </summary>
		protected override void CreateLayout(BaseDockControl control, DockStyle style, int index) {
			if(DockContainer != null && DockContainer.CanContainerDockHost(style)) {
				CreateContainerLayout(DockContainer, control, style, DockIndex);
				return;
			}
			switch(style) {
				case DockStyle.Fill:
					CreateTabContainerLayout(control, style, index);
					break;
				case DockStyle.Left:
				case DockStyle.Top:
				case DockStyle.Bottom:
				case DockStyle.Right:
					CreateSideContainerLayout(control, style, index);
					break;
				default:
					DockUtils.Assert(false, DockErrorCode.PanelBaseCreateLayout);
					break;
			}
		}
		/// <summary>
		/// The fill zone goes in at index 0, before the zones the base adds; inside a tab container
		/// it targets the whole container.
		/// </summary>
		protected override void UpdateControlDockZones(BaseDockControl control, int zoneWidth) {
			if(TabContainer != null)
				DockZones.Insert(0, new TabContainerZone(TabContainer));
			else
				DockZones.Insert(0, new DockPanelFillZone(this));
			base.UpdateControlDockZones(control, zoneWidth);
		}
		/// <summary>
		/// DockPanel routes both Text and TabText changes here, so FireChanged fires for either.
		/// </summary>
		protected override void OnTextChanged(System.EventArgs e) {
			base.OnTextChanged(e);
			FireChanged();
		}
		protected internal override void ViewChanged() {
			base.ViewChanged();
			Panel.Invalidate();
		}
		protected override void Register() {
			base.Register();
			if(Manager != null)
				Manager.DoRegisterDockPanel(Panel);
		}
		/// <summary>
		/// Reverse of Register: the manager drops the panel before the base unregisters.
		/// </summary>
		protected override void Unregister() {
			if(Manager != null)
				Manager.DoUnregisterDockPanel(Panel);
			base.Unregister();
		}
		internal void PanelTextChanged() {
			OnTextChanged(System.EventArgs.Empty);
		}
		protected internal override bool CanDrawSelectionFrame {
			get {
				// A selected panel always draws its frame, whatever the base decides.
				if(Panel.IsSelected)
					return true;
				return base.CanDrawSelectionFrame;
			}
		}
		/// <summary>
		/// Immutable result of GetSelectedFrameInfo; Empty carries an empty rectangle, which
		/// callers test to skip drawing.
		/// </summary>
		public class SelectedFrameInfo {
			static SelectedFrameInfo empty = new SelectedFrameInfo(Rectangle.Empty, false);
			private bool active;
			private Rectangle bounds;
			public SelectedFrameInfo(Rectangle bounds, bool active) {
				this.bounds = bounds;
				this.active = active;
			}
			public bool Active { get { return active; } }
			public Rectangle Bounds { get { return bounds; } }
			public static SelectedFrameInfo Empty { get { return empty; } }
		}
	}
}
