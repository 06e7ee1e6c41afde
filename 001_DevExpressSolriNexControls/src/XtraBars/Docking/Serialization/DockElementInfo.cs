/*
 * Stores a serializable snapshot of one docking control's layout settings. A subclass exists for
 * each kind of control: floating sites, dock sites, panels and tab containers. When saving, the
 * two-argument constructors copy settings from a live control and keep its children's elements in
 * SerializationInfo. When loading, the parameterless constructor sets defaults, and
 * OnCreateLayoutDeserializationItem binds the element to the manager or to a named control.
 * DeserializeControl then creates or reuses the control and writes the stored settings back. That
 * order is required, because CreateControl in the float-site, dock-site and panel elements reads
 * what OnCreateLayoutDeserializationItem set.
 */
namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.SolriNex.Controls.Utils;
	using DevExpress.SolriNex.Controls.Utils.Design;
	using DevExpress.SolriNex.Controls.Utils.Serializing;
	using System.ComponentModel;
	using DevExpress.SolriNex.Controls.XtraBars;
	using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
	using DevExpress.SolriNex.Controls.XtraBars.Docking;

	/// <summary>
	/// Abstract base for all elements. Subclasses supply the control through CreateControl and add
	/// their own settings by overriding DeserializeControl and calling the base first.
	/// </summary>
	[TypeConverter(typeof(UniversalTypeConverterEx))]
	public abstract class DockElementInfo {
		private DockSerializationInfo serializationInfo;
		private Rectangle bounds;
		private Size originalSize, floatingSize;
		private DockStyle style;
		private AllowDock allowDock;
		private AllowDock allowDockClients;
		private CaptionButtons captionButtons;
		private AppearanceObject appearance;
		private bool autoHide, showCaption, dockable, allowFloating, dockControlVisible;
		private int imageIndex;

		/// <summary>
		/// Defaults used when an element is built for loading: empty bounds and sizes,
		/// DockStyle.None, all five dock sides allowed for the control and its clients, Maximize,
		/// Hide and Close caption buttons, and image index -1. These values match the DefaultValue
		/// attributes on the properties below.
		/// </summary>
		public DockElementInfo() : base() {
			this.serializationInfo = null;
			this.bounds = Rectangle.Empty;
			this.style = DockStyle.None;
			this.floatingSize = Size.Empty;
			this.originalSize = Size.Empty;
			this.autoHide = false;
			this.allowDock = AllowDock.Left | AllowDock.Top | AllowDock.Right | AllowDock.Bottom | AllowDock.Fill;
			this.allowDockClients = AllowDock.Left | AllowDock.Top | AllowDock.Right | AllowDock.Bottom | AllowDock.Fill;
			this.captionButtons = DevExpress.SolriNex.Controls.XtraBars.Docking.CaptionButtons.Maximize | DevExpress.SolriNex.Controls.XtraBars.Docking.CaptionButtons.Hide | DevExpress.SolriNex.Controls.XtraBars.Docking.CaptionButtons.Close;
			this.showCaption = true;
			this.dockable = true;
			this.allowFloating = true;
			this.appearance = new AppearanceObject();
			this.dockControlVisible = true;
			this.imageIndex = -1;
		}

		/// <summary>
		/// The saving side: takes the control's settings; info holds its children's elements.
		/// </summary>
		public DockElementInfo(DockSerializationInfo serializationInfo, BaseDockControl control) : this() {
			this.serializationInfo = serializationInfo;
			this.bounds = control.Bounds;
			this.originalSize = control.OriginalSize;
			this.floatingSize = control.FloatingSize;
			this.style = control.DockStyle;
			this.allowDock = control.AllowDock;
			this.allowDockClients = control.AllowDockClients;
			this.captionButtons = control.CaptionButtons;
			// AutoHide is true only when the control is its own auto-hide control.
			// DeserializeControl does not apply this flag; DockSerializationInfo.Deserialize
			// collects such controls and switches AutoHide on after the whole tree is built.
			this.autoHide = control.AutoHideControl == control;
			this.showCaption = control.ShowCaption;
			this.dockable = control.Dockable;
			this.allowFloating = control.AllowFloating;
			this.dockControlVisible = control.DockControlVisible;
			this.imageIndex = control.ImageIndex;
			this.appearance.Assign(control.Appearance);
		}

		/// <summary>
		/// Gets the control from CreateControl, checks it with DockUtils.Assert, and copies the
		/// shared settings onto it. Style, AutoHide and DockControlVisible are not applied here.
		/// DockSerializationInfo.DeserializeControlElements handles them: it docks the control with
		/// Style, queues it for auto-hide and sets its visibility.
		/// </summary>
		protected internal virtual BaseDockControl DeserializeControl() {
			BaseDockControl control = CreateControl();
			DockUtils.Assert(control != null, DockErrorCode.DeserializeControl);
			control.Bounds = this.Bounds;
			// Both sizes go through setter methods here, and DeserializeControlElements sets them
			// again after AddIntoDock has placed the control.
			control.SetFloatingSize(this.FloatingSize);
			control.SetOriginalSize(this.OriginalSize);
			control.AllowDock = this.AllowDock;
			control.AllowDockClients = this.AllowDockClients;
			control.CaptionButtons = this.CaptionButtons;
			control.ShowCaption = this.ShowCaption;
			control.Dockable = this.Dockable;
			control.AllowFloating = this.AllowFloating;
			control.ImageIndex = this.ImageIndex;
			control.Appearance.Assign(Appearance);
			return control;
		}

		/// <summary>
		/// Returns the control to fill. Float sites and tab containers get a new instance. Dock
		/// sites and panels get the one found or created in OnCreateLayoutDeserializationItem,
		/// which must have run first.
		/// </summary>
		protected abstract BaseDockControl CreateControl();

		/// <summary>
		/// When false, DeserializeControlElements skips AddIntoDock for this element; every class
		/// in this namespace keeps true.
		/// </summary>
		protected internal virtual bool CanIncludeToDock { get { return true; } }

		/// <summary>
		/// The live control this element stands for. It is null in the base, so IsLayoutControl
		/// stays false unless a subclass (dock site or panel) returns a control here.
		/// </summary>
		protected internal virtual IDockControl LayoutControl { get { return null; } }

		protected internal virtual bool IsLayoutControl(DockManager manager) {
			return (LayoutControl != null);
		}

		/// <summary>
		/// Called by DockLayoutSerializationInfo.XtraCreateElementsItem after the element is
		/// constructed and before it is added to Elements, so a subclass can bind to the manager or
		/// to a named control; the base does nothing.
		/// </summary>
		protected internal virtual void OnCreateLayoutDeserializationItem(DockManager manager, XtraItemEventArgs e) {}

		/// <summary>
		/// Elements of this control's children. It is null for a control without children, so
		/// nothing nested is written or rebuilt for it.
		/// </summary>
		[DefaultValue(null)]
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public DockSerializationInfo SerializationInfo { 
			get { return serializationInfo; } 
			set { serializationInfo= value; }
		}

		/// <summary>
		/// Bounds is written only when it is not empty.
		/// </summary>
		private bool ShouldSerializeBounds() { return !Bounds.IsEmpty; }
		[XtraSerializableProperty()]
		public Rectangle Bounds { get { return bounds; } set { bounds = value; } }

		/// <summary>
		/// Written under the same Bounds test, so an element with empty Bounds also omits
		/// OriginalSize, which then stays at the constructor's Size.Empty when loaded.
		/// </summary>
		private bool ShouldSerializeOriginalSize() { return !Bounds.IsEmpty; }
		[XtraSerializableProperty()]
		public Size OriginalSize { get { return originalSize; } set { originalSize = value; } }

		/// <summary>
		/// Written only when it differs from DockConsts.DefaultDockControlFloatingSize; the method
		/// is virtual so subclasses can change that test.
		/// </summary>
		protected virtual bool ShouldSerializeFloatingSize() { return FloatingSize !=  DockConsts.DefaultDockControlFloatingSize; }
		[XtraSerializableProperty()]
		public Size FloatingSize { get { return floatingSize; } set { floatingSize = value; } }

		[XtraSerializableProperty]
		[DefaultValue(DockStyle.None)]
		public DockStyle Style { get { return style; } set { style = value; } }

		[XtraSerializableProperty()]
		[DefaultValue(DevExpress.SolriNex.Controls.XtraBars.Docking.AllowDock.Left | DevExpress.SolriNex.Controls.XtraBars.Docking.AllowDock.Top | DevExpress.SolriNex.Controls.XtraBars.Docking.AllowDock.Right | DevExpress.SolriNex.Controls.XtraBars.Docking.AllowDock.Bottom | DevExpress.SolriNex.Controls.XtraBars.Docking.AllowDock.Fill)]
		public AllowDock AllowDock { get { return allowDock; } set { allowDock = value; } }

		[XtraSerializableProperty()]
		[DefaultValue(DevExpress.SolriNex.Controls.XtraBars.Docking.AllowDock.Left | DevExpress.SolriNex.Controls.XtraBars.Docking.AllowDock.Top | DevExpress.SolriNex.Controls.XtraBars.Docking.AllowDock.Right | DevExpress.SolriNex.Controls.XtraBars.Docking.AllowDock.Bottom | DevExpress.SolriNex.Controls.XtraBars.Docking.AllowDock.Fill)]
		public AllowDock AllowDockClients { get { return allowDockClients; } set { allowDockClients = value; } }

		[DefaultValue(DevExpress.SolriNex.Controls.XtraBars.Docking.CaptionButtons.Maximize | DevExpress.SolriNex.Controls.XtraBars.Docking.CaptionButtons.Hide | DevExpress.SolriNex.Controls.XtraBars.Docking.CaptionButtons.Close)]
		[XtraSerializableProperty()]
		public CaptionButtons CaptionButtons { get { return captionButtons; } set { captionButtons = value; } }

		[XtraSerializableProperty()]
		[DefaultValue(false)]
		public bool AutoHide { get { return autoHide; } set { autoHide = value; } }

		[DefaultValue(true)]
		[XtraSerializableProperty()]
		public bool ShowCaption { get { return showCaption; } set { showCaption = value; } }

		[XtraSerializableProperty()]
		[DefaultValue(true)]
		public bool Dockable { get { return dockable; } set { dockable = value; } }

		[DefaultValue(true)]
		[XtraSerializableProperty()]
		public bool AllowFloating { get { return allowFloating; } set { allowFloating = value; } }

		[XtraSerializableProperty]
		[DefaultValue(true)]
		public bool DockControlVisible { get { return dockControlVisible; } set { dockControlVisible = value; } }

		[XtraSerializableProperty]
		[DefaultValue(-1)]
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; }}

		/// <summary>
		/// Appearance has no setter. On load the existing AppearanceObject is filled as content,
		/// and it is written only when UniversalTypeConverter.ShouldSerializeObject says so.
		/// </summary>
		private bool ShouldSerializeAppearance() { return UniversalTypeConverter.ShouldSerializeObject(this.Appearance); }
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public AppearanceObject Appearance { get { return appearance; } }

		/// <summary>
		/// Full name of the concrete class. It is written so that XtraCreateElementsItem can
		/// recreate the same subclass; it has no setter and is never read back into the element.
		/// </summary>
		[XtraSerializableProperty()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ElementType { get { return GetType().FullName; } }
	}

	/// <summary>
	/// Element for a floating site. Manager is not serialized. It must be set by
	/// OnCreateLayoutDeserializationItem before DeserializeControl, because CreateControl passes
	/// Manager.OwnerForm and Manager to the new FloatDockSite.
	/// </summary>
	public class FloatSiteElementInfo : HostSiteElementInfo {
		private Point floatLocation;
		private DockManager manager;

		public FloatSiteElementInfo() : base() {
			// DockManager.InvalidPoint means no saved location, and ShouldSerializeFloatLocation
			// then leaves FloatLocation out.
			floatLocation = DockManager.InvalidPoint;
			manager = null;
		}

		public FloatSiteElementInfo(DockSerializationInfo serializationInfo, BaseDockControl control) : base(serializationInfo, control) {
			// The control passed in is expected to be a FloatDockSite; its float form's location
			// is saved.
			floatLocation = ((FloatDockSite)control).FloatFormLocation;
			manager = control.Manager;
		}

		protected override BaseDockControl CreateControl() {
			return new FloatDockSite(Manager.OwnerForm, Manager);
		}

		protected internal override void OnCreateLayoutDeserializationItem(DockManager manager, XtraItemEventArgs e) {
			Manager = manager;
		}

		/// <summary>
		/// After the base copies the shared settings, the float form gets the saved location and a
		/// client size equal to OriginalSize, and is then shown or hidden according to
		/// DockControlVisible.
		/// </summary>
		protected internal override BaseDockControl DeserializeControl() {
			FloatDockSite newControl = base.DeserializeControl() as FloatDockSite;
			newControl.FloatFormLocation = FloatLocation;
			newControl.FloatFormClientSize = OriginalSize;
			if(DockControlVisible) newControl.ShowFloatForm();
			else newControl.HideFloatForm();
			return newControl;
		}

		private bool ShouldSerializeFloatLocation() { return FloatLocation != DockManager.InvalidPoint; }
		[XtraSerializableProperty()]
		public Point FloatLocation { 
			get { return floatLocation; } 
			set { floatLocation = value; }
		}

		[DefaultValue(null)]
		public DockManager Manager { 
			get { return manager; } 
			set { manager = value; }
		}

	}

	/// <summary>
	/// Element for a dock site on the form. The DockSite field is not serialized; on load it is
	/// resolved by DockSiteName, and CreateControl returns it instead of creating a new control.
	/// </summary>
	public class DockSiteElementInfo : HostSiteElementInfo {
		private DockSite dockSite;
		private string dockSiteName;
		private DockStyle dock;
		private bool autoSize;
		private int typeID;
		private int zIndex;

		public DockSiteElementInfo() : base() {
			dockSite = null;
			dockSiteName = string.Empty;
			dock = DockStyle.None;
			autoSize = false;
			typeID = DockType.SDIDockSite;
			zIndex = -1;
		}

		public DockSiteElementInfo(DockSerializationInfo serializationInfo, DockSite control) : base(serializationInfo, control) {
			dockSite = control;
			dockSiteName = control.Name;
			dock = control.Dock;
			autoSize = control.AutoSize;
			typeID = control.DockTypeID;
			zIndex = control.ZIndex;

		}

		/// <summary>
		/// Dock and AutoSize are applied after the base settings, onto the same site instance.
		/// </summary>
		protected internal override BaseDockControl DeserializeControl() {
			DockSite newControl = (DockSite)base.DeserializeControl();
			newControl.Dock = Dock;
			newControl.AutoSize = AutoSize;
			return newControl;
		}

		protected override BaseDockControl CreateControl() {
			return DockSite;
		}

		protected internal override void OnCreateLayoutDeserializationItem(DockManager manager, XtraItemEventArgs e) {
			// A site already registered under the saved name is reused. Otherwise a new one is
			// created, registered under that name, and added to the form when the manager has one.
			string dockSiteName = DockLayoutSerializationInfo.GetStringValue(e.Item.ChildProperties, "DockSiteName");
			IDockControl dockControl = manager.GetControlByName(dockSiteName);
			if(dockControl != null) DockSite = dockControl.DockControl as DockSite;
			else {
				// An item without TypeID is treated as an SDI site; only DockType.MDIDockSite
				// gives an MDIDockSite.
				int typeID = DockType.SDIDockSite;
				if(e.Item.ChildProperties["TypeID"] != null) {
					typeID = Convert.ToInt32(e.Item.ChildProperties["TypeID"].Value);
				}
				if(typeID == DockType.MDIDockSite) DockSite = new MDIDockSite();
				else DockSite = new SDIDockSite();
				manager.AddToContainer(DockSite, dockSiteName);
				if(manager.Form != null) manager.Form.Controls.Add(DockSite);
			}
			// The saved z-index is recorded with the layout info for this site; an unwritten one is the default -1.
			manager.LayoutInfo.AddDockSiteZOrderInfo(DockSite, e.Item.ChildProperties["ZIndex"] == null ? -1 : Convert.ToInt32(e.Item.ChildProperties["ZIndex"].Value));
		}

		/// <summary>
		/// The base check is evaluated first, so DockSite is read only when it is non-null. The
		/// site must also belong to this manager for FillLayoutDockControls to collect it.
		/// </summary>
		protected internal override bool IsLayoutControl(DockManager manager) {
			return base.IsLayoutControl(manager) && (DockSite.Manager == manager);
		}

		protected internal override IDockControl LayoutControl { get { return DockSite; } }

		[DefaultValue(null)]
		public DockSite DockSite { get { return dockSite; } set { dockSite = value; }}

		[DefaultValue("")]
		[XtraSerializableProperty()]
		public string DockSiteName { get { return dockSiteName; } set { dockSiteName = value; } }

		[XtraSerializableProperty]
		[DefaultValue(DockStyle.None)]
		public DockStyle Dock { get { return dock; } set { dock = value; } }

		[DefaultValue(false)]
		[XtraSerializableProperty()]
		public bool AutoSize { get { return autoSize; } set { autoSize = value; } }

		[DefaultValue(0)]
		[XtraSerializableProperty()]
		public int TypeID { get { return typeID; } set { typeID = value; } }

		[DefaultValue(-1)]
		[XtraSerializableProperty()]
		public int ZIndex { get { return zIndex; } set { zIndex = value; } }
	}

	/// <summary>
	/// Element for a dock panel. It saves the panel's name, text and tab text, resolves the panel
	/// by name on load, and uses the panel's Base control as the control that gets docked.
	/// </summary>
	public class PanelElementInfo : DockElementInfo {
		private DockPanel panel;
		private string dockPanelName;
		private string text, tabText;

		public PanelElementInfo() : base() {
			panel = null;
			dockPanelName = text = tabText = string.Empty;
		}

		public PanelElementInfo(DockSerializationInfo serializationInfo, BaseDockControl control) : base(serializationInfo, control) {
			// The control must be a DockPanelBase; the panel behind it supplies the name and
			// texts.
			panel = (control as DockPanelBase).Panel;
			dockPanelName = panel.Name;
			text = panel.Text;
			tabText = panel.TabText;
		}

		protected override BaseDockControl CreateControl() {
			return Panel.Base;
		}

		/// <summary>
		/// Reuses the panel registered under the saved name, or creates and registers a new one.
		/// Text and TabText are then taken from the item; a missing property gives an empty string
		/// through GetStringValue.
		/// </summary>
		protected internal override void OnCreateLayoutDeserializationItem(DockManager manager, XtraItemEventArgs e) {
			string dockPanelName = DockLayoutSerializationInfo.GetStringValue(e.Item.ChildProperties, "DockPanelName");
			IDockControl dockControl = manager.GetControlByName(dockPanelName);
			if(dockControl != null) Panel = dockControl as DockPanel;
			else {
				// The new panel is not added to the form here; its Base control is placed later by
				// AddIntoDock in DeserializeControlElements.
				Panel = new DockPanel();
				manager.AddToContainer(Panel, dockPanelName);
			}
			Panel.Text = DockLayoutSerializationInfo.GetStringValue(e.Item.ChildProperties, "Text");
			Panel.TabText = DockLayoutSerializationInfo.GetStringValue(e.Item.ChildProperties, "TabText");
		}

		protected internal override bool IsLayoutControl(DockManager manager) {
			return base.IsLayoutControl(manager) && (Panel.Manager == manager);
		}

		protected internal override IDockControl LayoutControl { get { return Panel; } }

		[DefaultValue(null)]
		public DockPanel Panel { get { return panel; } set { panel = value; }}

		[DefaultValue("")]
		[XtraSerializableProperty()]
		public string DockPanelName { get { return dockPanelName; } set { dockPanelName = value; } }

		[DefaultValue("")]
		[XtraSerializableProperty()]
		public string Text { get { return text; } set { text = value; } }

		[DefaultValue("")]
		[XtraSerializableProperty()]
		public string TabText { get { return tabText; } set { tabText = value; } }
	}

	/// <summary>
	/// Base for container elements. DeserializeControl only stores ActiveChildIndex on the
	/// container. DeserializeControlElements turns the index into ActiveChild after all children
	/// are docked, because no child exists when this element's control is created.
	/// </summary>
	public abstract class ContainerElementInfo : DockElementInfo {
		private int activeChildIndex;

		public ContainerElementInfo() : base() {
			this.activeChildIndex = -1;
		}

		public ContainerElementInfo(DockSerializationInfo serializationInfo, BaseDockControl control) : base(serializationInfo, control) {
			// The control must be a ContainerDockSite.
			activeChildIndex = ((ContainerDockSite)control).ActiveChildIndex;
		}

		protected internal override BaseDockControl DeserializeControl() {
			ContainerDockSite newControl = base.DeserializeControl() as ContainerDockSite;
			newControl.ActiveChildIndex = ActiveChildIndex;
			return newControl;
		}

		[DefaultValue(-1)]
		[XtraSerializableProperty()]
		public int ActiveChildIndex { get { return activeChildIndex; } 
			set { activeChildIndex = value; }
		}
	}

	/// <summary>
	/// Element for a tab container. It keeps tab scrolling and tab position, and CreateControl
	/// always creates a new TabContainerDockSite.
	/// </summary>
	public class TabContainerElementInfo : ContainerElementInfo {
		private bool tabsScroll;
		private TabContainerTabsPosition tabsPosition;

		public TabContainerElementInfo() : base() {
			tabsScroll = true;
			tabsPosition = TabContainerTabsPosition.Bottom;
		}

		public TabContainerElementInfo(DockSerializationInfo serializationInfo, BaseDockControl control) : base(serializationInfo, control) {
			TabContainerDockSite container = control as TabContainerDockSite;
			this.tabsScroll = container.TabsScroll;
			this.tabsPosition = container.TabsPosition;
		}

		protected internal override BaseDockControl DeserializeControl() {
			TabContainerDockSite newControl = base.DeserializeControl() as TabContainerDockSite;
			newControl.TabsScroll = TabsScroll;
			newControl.TabsPosition = TabsPosition;
			return newControl;
		}

		[XtraSerializableProperty()]
		[DefaultValue(true)]
		public bool TabsScroll {
			get { return tabsScroll; }
			set { tabsScroll = value; }
		}

		[DefaultValue(DevExpress.SolriNex.Controls.XtraBars.Docking.Controls.TabContainerTabsPosition.Bottom)]
		[XtraSerializableProperty()]
		public TabContainerTabsPosition TabsPosition {
			get { return tabsPosition; }
			set { tabsPosition = value; }
		}

		protected override BaseDockControl CreateControl() {
			return new TabContainerDockSite();
		}
	}
}
