/*
 * Serialization info for simple dock sites, where the base class skips a default floating size,
 * host-site info is excluded from docking, and layout-site info builds a LayoutDockSite as its
 * control.
 */
namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization {
    using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

    public abstract class SimpleSiteElementInfo : DockElementInfo {
        public SimpleSiteElementInfo() {}
        public SimpleSiteElementInfo(DockSerializationInfo serializationInfo, BaseDockControl control) : base(serializationInfo, control) {}
        protected override bool ShouldSerializeFloatingSize() {
            // A size equal to the simple-site default reports false, so only changed sizes count
            // as worth saving.
            return FloatingSize != DockConsts.DefaultSimpleDockSiteFloatingSize;
        }
    }
    public abstract class HostSiteElementInfo : SimpleSiteElementInfo {
        public HostSiteElementInfo() : base() {}
        public HostSiteElementInfo(DockSerializationInfo serializationInfo, BaseDockControl control) : base(serializationInfo, control) { }
        /// <summary>
        /// Fixed at false for every host site and its subclasses.
        /// </summary>
        protected internal override bool CanIncludeToDock { get { return false; } }
    }    
    public class LayoutSiteElementInfo : SimpleSiteElementInfo {
        public LayoutSiteElementInfo() {}
        public LayoutSiteElementInfo(DockSerializationInfo serializationInfo, BaseDockControl control) : base(serializationInfo, control) { }
        protected override BaseDockControl CreateControl() {
            // Each call returns a new LayoutDockSite.
            return new LayoutDockSite();
        }
    }    
}
