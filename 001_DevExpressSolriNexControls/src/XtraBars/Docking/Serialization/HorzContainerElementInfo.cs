/*
 * Ties container serialization info to horizontal dock sites; both constructors leave all setup to
 * ContainerElementInfo, and only the control factory override is specific to this type.
 */
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization
{
    public class HorzContainerElementInfo : ContainerElementInfo
    {
        public HorzContainerElementInfo()
        {
        }
        public HorzContainerElementInfo(DockSerializationInfo serializationInfo, BaseDockControl control)
            : base(serializationInfo, control)
        {
        }
        protected override BaseDockControl CreateControl()
        {
            // Each call returns a new HorzContainerDockSite, not a shared instance.
            return new HorzContainerDockSite();
        }
    }
}
