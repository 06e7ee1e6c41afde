using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Serializing;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Zones;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking {
	/// <summary>
	/// Keeps the dock sites and panels of a form: registers and names them, knows the active one,
	/// runs the mouse loops that drag a panel to a dock zone or resize it by a resize zone, and
	/// saves and restores the layout.
	/// </summary>
	public class DockManager : Component {
		public static readonly Point InvalidPoint = new Point(-10000, -10000);
		ContainerControl form;
		ArrayList dockControls, panels;
		HideBarControlCollection hideBars;
		BaseDockControl activeDockControl;
		BarAndDockingController controller;
		DockingProperties dockingProperties;
		DockLayoutInfo layoutInfo;
		int lockResize, lockHideBarZOrder, lockDock;
		bool isDeserializing;
		SizingArgs sizing;
		BaseResizeZone sizingZone;
		DockingArgs docking;
		BaseDockControl docked;
		Point dragStart, lastPoint;
		bool dragStarted;
		Rectangle frame;
		static readonly object setFloatFormText = new object();

		public DockManager() : this(null) { }
		public DockManager(IContainer container) {
			if(container != null) container.Add(this);
			dockControls = new ArrayList();
			panels = new ArrayList();
			hideBars = new HideBarControlCollection();
			layoutInfo = new DockLayoutInfo();
			sizing = new SizingArgs();
			docking = new DockingArgs();
			Controller = null;
		}
		#region form and registration
		[DefaultValue(null)]
		public ContainerControl Form {
			get { return form; }
			set {
				if(form == value) return;
				form = value;
				if(form is Form && ((Form)form).IsMdiContainer && hideBars.Count == 0) {
					foreach(DockStyle style in new DockStyle[] { DockStyle.Left, DockStyle.Top, DockStyle.Right, DockStyle.Bottom }) {
						HideBarControl hb = new HideBarControl();
						hb.Dock = style;
						hideBars.Add(hb);
						form.Controls.Add(hb);
					}
				}
			}
		}
		[Browsable(false)]
		public Form OwnerForm { get { return form == null ? null : (form as Form ?? form.FindForm()); } }
		[Browsable(false)]
		public bool IsInitialized { get { return form != null; } }
		[Browsable(false)]
		public new bool DesignMode { get { return base.DesignMode; } }
		[Browsable(false)]
		public HideBarControlCollection HideBars { get { return hideBars; } }
		internal DockLayoutInfo LayoutInfo { get { return layoutInfo; } }
		/// <summary>
		/// The controller whose paint style and docking options the windows use; null is the default one.
		/// </summary>
		[DefaultValue(null)]
		public BarAndDockingController Controller {
			get { return controller; }
			set {
				if(dockingProperties != null && controller == value) return;
				if(dockingProperties != null) {
					dockingProperties.Controller.Changed -= new EventHandler(OnControllerChanged);
					dockingProperties.Dispose();
				}
				controller = value;
				dockingProperties = new DockingProperties(value == null ? BarAndDockingController.Default : value);
				dockingProperties.Controller.Changed += new EventHandler(OnControllerChanged);
				Refresh();
			}
		}
		void OnControllerChanged(object sender, EventArgs e) { Refresh(); }
		[Browsable(false)]
		public DockingProperties DockingProperties { get { return dockingProperties; } }
		[Browsable(false)]
		public DockingOptions DockingOptions { get { return dockingProperties.DockingOptions; } }
		internal void RegisterDockControl(BaseDockControl control) {
			if(!dockControls.Contains(control)) dockControls.Add(control);
		}
		internal void UnregisterDockControl(BaseDockControl control) {
			dockControls.Remove(control);
			if(activeDockControl == control) activeDockControl = null;
		}
		protected internal virtual void DoRegisterDockPanel(DockPanel panel) {
			if(panels.Contains(panel)) return;
			panels.Add(panel);
			if(panel.Name == string.Empty) AddToContainer(panel);
		}
		protected internal virtual void DoUnregisterDockPanel(DockPanel panel) { panels.Remove(panel); }
		protected internal virtual void DockPanelRemoving(DockPanel panel) { DoUnregisterDockPanel(panel); }
		public void AddToContainer(IComponent component) { AddToContainer(component, null); }
		/// <summary>
		/// Names the component (the given name, or its kind and the first free number) and adds it
		/// to the form's designer container where there is one.
		/// </summary>
		public void AddToContainer(IComponent component, string name) {
			Control control = component as Control;
			if(component is DockPanel && ((DockPanel)component).Manager == null) ((DockPanel)component).Manager = this;
			if(control != null && (name != null || control.Name == string.Empty))
				control.Name = name != null ? name : GetFreeName(component is DockPanel ? "dockPanel" : "dockSite");
			IContainer container = form != null && form.Site != null ? form.Site.Container : null;
			if(container != null && component.Site == null) container.Add(component, control == null ? null : control.Name);
		}
		string GetFreeName(string prefix) {
			for(int i = 0; ; i++)
				if(GetControlByName(prefix + i) == null) return prefix + i;
		}
		public IDockControl GetControlByName(string name) {
			if(string.IsNullOrEmpty(name)) return null;
			foreach(DockPanel panel in panels)
				if(panel.Name == name) return panel;
			foreach(BaseDockControl c in dockControls)
				if(c is DockSite && c.Name == name) return c;
			return null;
		}
		public DockSite FindFirstDockSiteInForm() {
			if(form == null) return null;
			foreach(Control c in form.Controls) {
				DockSite site = c as DockSite;
				if(site != null && site.Manager == this) return site;
			}
			return null;
		}
		/// <summary>
		/// The tops of the dock trees: the sites on the form, then the floating windows' sites.
		/// </summary>
		public DockControlCollection GetHostSites() {
			DockControlCollection result = new DockControlCollection();
			if(form != null)
				for(int i = form.Controls.Count - 1; i >= 0; i--) {
					DockSite site = form.Controls[i] as DockSite;
					if(site != null && dockControls.Contains(site)) result.Add(site);
				}
			foreach(BaseDockControl c in dockControls)
				if(c is FloatDockSite && !c.IsDisposing && c.ChildCount > 0) result.Add(c);
			return result;
		}
		#endregion
		#region active control and state
		[Browsable(false), DefaultValue(null)]
		public BaseDockControl ActiveDockControl {
			get { return activeDockControl; }
			set {
				if(activeDockControl == value) return;
				BaseDockControl old = activeDockControl;
				activeDockControl = value;
				if(old != null && !old.IsDisposed) old.TopMostDockControl.Invalidate(true);
				if(value != null) {
					if(value.AutoHide && value.AutoHideHostSite != null) value.AutoHideHostSite.ShowImmediately(value.AutoHideControl);
					value.TopMostDockControl.Invalidate(true);
				}
			}
		}
		/// <summary>
		/// Raised when a floating window's text is set: a handler may give the window another.
		/// </summary>
		public event SetFloatFormTextEventHandler SetFloatFormText {
			add { Events.AddHandler(setFloatFormText, value); }
			remove { Events.RemoveHandler(setFloatFormText, value); }
		}
		protected internal virtual void RaiseSetFloatFormText(SetFloatFormTextEventArgs e) {
			SetFloatFormTextEventHandler eh = (SetFloatFormTextEventHandler)Events[setFloatFormText];
			if(eh != null) eh(this, e);
		}
		public event EventHandler LayoutChanged;
		public void FireChanged() {
			if(lockDock == 0 && !isDeserializing && LayoutChanged != null) LayoutChanged(this, EventArgs.Empty);
		}
		/// <summary>
		/// Lays out every dock tree again and repaints it.
		/// </summary>
		public void Refresh() {
			if(dockControls == null) return;
			foreach(BaseDockControl c in GetHostSites()) RefreshTree(c);
		}
		void RefreshTree(BaseDockControl c) {
			c.UpdateLayout();
			for(int i = 0; i < c.ChildCount; i++) RefreshTree(c.GetChild(i));
		}
		[Browsable(false)]
		public bool IsDocking { get { return docking.IsDocking && dragStarted; } }
		[Browsable(false)]
		public bool IsSizing { get { return sizing.IsSizing || lockResize != 0; } }
		[Browsable(false)]
		public bool IsDeserializing { get { return isDeserializing; } }
		internal bool IsLoading { get { return isDeserializing; } }
		public void BeginResize() { lockResize++; }
		public void EndResize() { lockResize--; }
		internal void BeginDockOperation() { lockDock++; }
		internal void EndDockOperation() {
			if(--lockDock == 0) FireChanged();
		}
		public void BeginUpdateHideBarControlZOrder() { lockHideBarZOrder++; }
		public void EndUpdateHideBarControlZOrder() { lockHideBarZOrder--; }
		/// <summary>
		/// The hide bar controls stay outside the MDI sites: each goes behind the site of its side.
		/// </summary>
		public void UpdateHideBarsZIndex(MDIDockSite site) {
			if(form == null || lockHideBarZOrder != 0) return;
			site.SendToBack();
			foreach(HideBarControl hb in hideBars) hb.SendToBack();
		}
		/// <summary>
		/// The deepest shown dock control under the screen point, floating windows first.
		/// </summary>
		public BaseDockControl GetDockControlAtPos(Point pt) { return GetDockControlAtPos(pt, null); }
		BaseDockControl GetDockControlAtPos(Point pt, BaseDockControl exclude) {
			BaseDockControl result = null;
			int best = -1;
			foreach(BaseDockControl c in dockControls) {
				if(c.IsDisposed || !c.Visible || !c.IsHandleCreated || exclude != null && IsInside(c, exclude)) continue;
				if(!c.RectangleToScreen(c.ClientRectangle).Contains(pt)) continue;
				int depth = c.FloatDockSite != null ? 1000 : 0;
				for(Control p = c; p != null; p = p.Parent) depth++;
				if(depth > best) {
					best = depth;
					result = c;
				}
			}
			return result;
		}
		static bool IsInside(BaseDockControl c, BaseDockControl root) {
			for(BaseDockControl p = c; p != null; p = p.ParentDockControl)
				if(p == root) return true;
			return false;
		}
		#endregion
		#region mouse loops
		internal bool IsMouseLoop { get { return sizing.IsSizing || docking.IsDocking; } }
		internal void StartSizing(BaseDockControl control, BaseResizeZone zone, Point ptScreen) {
			CancelMouseLoop();
			sizing.SizingControl = control;
			sizing.SizingPoint = ptScreen;
			sizingZone = zone;
		}
		/// <summary>
		/// A press on a caption: a drag starts once the pointer has moved a few pixels. A floating
		/// window's caption drags the window.
		/// </summary>
		internal void StartDocking(BaseDockControl control, Point ptScreen) {
			CancelMouseLoop();
			if(!(control is FloatDockSite) && !control.Dockable && !control.AllowFloating) return;
			docking.DockingControl = control;
			docking.DockingPoint = ptScreen;
			Point origin = control is FloatDockSite ? control.FloatForm.Location : control.PointToScreen(Point.Empty);
			docking.DockingOffset = new Size(ptScreen.X - origin.X, ptScreen.Y - origin.Y);
			dragStart = ptScreen;
			dragStarted = false;
		}
		/// <summary>
		/// An empty auto-size site has no area to point at: its zones reach out from its edge.
		/// </summary>
		BaseDockZone GetEmptyAutoSizeSiteZone(BaseDockControl control, Point pt) {
			foreach(BaseDockControl c in dockControls) {
				DockSite site = c as DockSite;
				if(site == null || !site.AutoSize || site.ChildCount > 0 || !site.Visible) continue;
				site.DoUpdateDockZones();
				for(int i = 0; i < site.DockZones.Count; i++)
					if(site.DockZones[i].IsZonePoint(pt)) return site.GetDockZoneAtPos(control, pt);
			}
			return null;
		}
		internal void MouseLoopMove(Point pt) {
			DrawFrame();
			if(sizing.IsSizing) {
				if(sizingZone.CanResize(sizing.SizingPoint, pt)) {
					lastPoint = pt;
					frame = sizingZone.GetResizingSelection(pt);
					sizingZone.DrawResizingSelection(null, pt);
				}
				return;
			}
			if(!dragStarted && Math.Abs(pt.X - dragStart.X) + Math.Abs(pt.Y - dragStart.Y) < 5) return;
			dragStarted = true;
			BaseDockControl control = docking.DockingControl;
			docked = control is FloatDockSite ? (control.ValidChildCount == 1 ? control.GetFirstValidChild() : null) : control;
			BaseDockControl target = GetDockControlAtPos(pt, control.TopMostDockControl is FloatDockSite ? control.TopMostDockControl : control);
			BaseDockZone zone = docked != null && docked.Dockable ? GetEmptyAutoSizeSiteZone(docked, pt) : null;
			if(zone == null && target != null && docked != null && docked.Dockable) {
				target.DoUpdateDockZones();
				zone = target.GetDockZoneAtPos(docked, pt);
			}
			docking.DockingTargetZone = zone;
			docking.IsControl = zone != null;
			if(zone != null) {
				frame = zone.GetDockingSelection(docked);
				zone.DrawDockingSelection(null, docked, pt);
			} else if(control is FloatDockSite)
				control.FloatForm.Location = new Point(pt.X - docking.DockingOffset.Width, pt.Y - docking.DockingOffset.Height);
			else if(control.AllowFloating) {
				frame = docking.GetFloatDockRect(pt);
				ControlPaint.DrawReversibleFrame(frame, Color.Gray, FrameStyle.Thick);
			}
		}
		/// <summary>
		/// Release: a resize is applied, a drag docks into the zone under the pointer or floats the
		/// control where the frame was.
		/// </summary>
		internal void MouseLoopUp(Point pt) {
			DrawFrame();
			try {
				if(sizing.IsSizing) {
					if(sizingZone.CanResize(sizing.SizingPoint, pt)) sizingZone.DoResize(sizing.SizingPoint, pt);
					else if(lastPoint != InvalidPoint) sizingZone.DoResize(sizing.SizingPoint, lastPoint);
				} else if(dragStarted) {
					BaseDockControl control = docking.DockingControl;
					if(docking.DockingTargetZone != null) {
						docking.DockingTargetZone.Dock(docked);
						docked.DoActivate();
					} else if(!(control is FloatDockSite) && control.AllowFloating)
						control.MakeFloating(docking.GetFloatDockRect(pt).Location);
				}
			} finally {
				CancelMouseLoop();
			}
		}
		internal void CancelMouseLoop() {
			DrawFrame();
			sizing.Clear();
			docking.Clear();
			sizingZone = null;
			docked = null;
			dragStarted = false;
			lastPoint = InvalidPoint;
		}
		/// <summary>
		/// The frames are reversible: drawing one again takes it off.
		/// </summary>
		void DrawFrame() {
			if(frame.IsEmpty) return;
			if(sizing.IsSizing) ControlPaint.FillReversibleRectangle(frame, Color.Gray);
			else ControlPaint.DrawReversibleFrame(frame, Color.Gray, FrameStyle.Thick);
			frame = Rectangle.Empty;
		}
		#endregion
		#region layout
		public void SaveLayoutToStream(Stream stream) {
			DockSerializationInfo info = new DockSerializationInfo();
			info.Serialize(this);
			new XmlXtraSerializer().SerializeObject(info, stream, "DockManager");
		}
		public void SaveLayoutToXml(string xmlFile) {
			using(FileStream stream = new FileStream(xmlFile, FileMode.Create, FileAccess.Write)) SaveLayoutToStream(stream);
		}
		public void RestoreLayoutFromXml(string xmlFile) {
			using(FileStream stream = new FileStream(xmlFile, FileMode.Open, FileAccess.Read)) RestoreLayoutFromStream(stream);
		}
		/// <summary>
		/// Reads the layout (binding the saved names to this manager's sites and panels, creating
		/// what is missing), takes the present layout apart, and builds the saved one.
		/// </summary>
		public void RestoreLayoutFromStream(Stream stream) {
			CancelMouseLoop();
			DockLayoutSerializationInfo info = new DockLayoutSerializationInfo(this);
			isDeserializing = true;
			layoutInfo.Clear();
			try {
				new XmlXtraSerializer().DeserializeObject(info, stream, "DockManager");
				ActiveDockControl = null;
				ClearLayout();
				info.Deserialize(this);
			} finally {
				isDeserializing = false;
			}
			layoutInfo.Apply(form);
			Refresh();
			FireChanged();
		}
		void ClearLayout() {
			foreach(HostSite site in GetHostSites()) {
				if(site is DockSite) ((DockSite)site).HideImmediately();
			}
			ArrayList list = new ArrayList(dockControls);
			foreach(BaseDockControl c in list)
				if(c.AutoHideControl == c) c.ReleaseAutoHide();
			foreach(BaseDockControl c in list)
				if(!(c is DockSite)) c.DetachForLayout();
			foreach(BaseDockControl c in list)
				if(!(c is DockSite) && !(c is DockPanelBase)) c.Dispose();
		}
		#endregion
		protected override void Dispose(bool disposing) {
			if(disposing && dockingProperties != null) {
				dockingProperties.Controller.Changed -= new EventHandler(OnControllerChanged);
				dockingProperties.Dispose();
			}
			base.Dispose(disposing);
		}
	}
	/// <summary>
	/// What a layout being read says beyond the dock trees: the z-order of the dock sites on the form.
	/// </summary>
	public class DockLayoutInfo {
		Hashtable zOrder = new Hashtable();
		public void AddDockSiteZOrderInfo(DockSite site, int zIndex) {
			if(site != null) zOrder[site] = zIndex;
		}
		internal void Clear() { zOrder.Clear(); }
		internal void Apply(Control form) {
			if(form == null) return;
			ArrayList sites = new ArrayList(zOrder.Keys);
			sites.Sort(new ZComparer(zOrder));
			foreach(DockSite site in sites)
				if(site.Parent == form && (int)zOrder[site] >= 0) form.Controls.SetChildIndex(site, Math.Min((int)zOrder[site], form.Controls.Count - 1));
			zOrder.Clear();
		}
		class ZComparer : IComparer {
			Hashtable z;
			public ZComparer(Hashtable z) { this.z = z; }
			public int Compare(object a, object b) { return ((int)z[a]).CompareTo((int)z[b]); }
		}
	}
}
