/*
 * Supplies fixed English text for the docking code: designer category names as compile-time
 * constants, and exception messages, separators, captions, design-time labels and default
 * component names as static getter properties that return literals.
 */
namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Controls {
	using System.Windows.Forms;

	public class DockStrings {
		/// <summary>
		/// These three are const, so their values are copied into every assembly that uses them
		/// when that assembly is compiled; changing one means rebuilding those callers.
		/// </summary>
		public const string AppearanceCategory = "Appearance";
		public const string BehaviorCategory = "Behavior";
		public const string DockingCategory = "Docking";
		public static string FloatOwnerException { get { return "You cannot change the FloatOwner property if it is already set."; }}
		public static string DockPanelManagerException { get { return "You cannot change the Manager property if it is already set."; }}
		/// <summary>
		/// Format string with one {0} placeholder; MDIDockSite.Dock fills it with the rejected
		/// DockStyle, giving for example "Cannot set the Dock property to Fill value."
		/// </summary>
		public static string MDIDockSiteDockException { get { return "Cannot set the Dock property to {0} value."; }}
		/// <summary>
		/// Also a format string, so the caller must supply {0} through string.Format.
		/// </summary>
		public static string ParentControlException { get { return "Couldn't set {0} as parent"; }}
		public static string HideBarControlException { get { return "Cannot delete HideBarControl."; }}
		public static string SideContainerCaptionSeparator { get { return ", "; } }
		public static string LayoutSiteNullProperties { get { return "LayoutSite"; } }
		public static string FloatSiteNullProperties { get { return "FloatSite"; } }
		public static string HorzContainerSiteNullProperties { get { return "HorzContainerSite"; } }
		public static string VertContainerSiteNullProperties { get { return "VertContainerSite"; } }
		public static string TabContainerSiteNullProperties { get { return "TabContainerSite"; } }
		public static string DefaultDockPanelCaption { get { return "Panel"; } }
		public static string LayoutSiteDesignLabel { get { return "[LayoutDockSite]"; } }
		public static string FloatSiteDesignLabel { get { return "[FloatDockSite]"; } }
		public static string DockSiteDesignLabel { get { return "[DockSite]"; } }
		public static string FirstDockPanelServiceName { get { return "dockPanel0"; } }
		public static string LeftMDIDockSiteName { get { return "dockSiteLeft"; } }
		public static string RightMDIDockSiteName { get { return "dockSiteRight"; } }
		public static string TopMDIDockSiteName { get { return "dockSiteTop"; } }
		public static string BottomMDIDockSiteName { get { return "dockSiteBottom"; } }
	}
}
