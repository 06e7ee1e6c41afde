/*
 * Holds the elements of one level of the dock tree and converts between live controls and
 * elements. Serialize walks the manager's host sites. For each control it first builds the
 * children's elements into a new DockSerializationInfo, then asks the control to create its own
 * element around them, so the elements mirror the control hierarchy. Deserialize rebuilds the
 * controls depth-first and docks each child into its parent by index. Only after the whole tree
 * exists does it attach hide bars to MDI host sites, switch on auto-hide and refresh the manager.
 */
namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization {
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.SolriNex.Controls.Utils;
	using DevExpress.SolriNex.Controls.Utils.Design;
	using DevExpress.SolriNex.Controls.Utils.Serializing;
	using System.ComponentModel;
	using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
	using DevExpress.SolriNex.Controls.XtraBars.Docking;

	[TypeConverter(typeof(UniversalTypeConverterEx))]
	public class DockSerializationInfo {
		private DockElementInfoCollection elements;

		public DockSerializationInfo() : base() {
			this.elements = new DockElementInfoCollection();
		}

		protected internal void Serialize(DockManager manager) {
			this.Elements.Clear();
			DockControlCollection hostSites = manager.GetHostSites();
			foreach(HostSite control in hostSites) {
				SerializeElement(control, this);
			}
		}

		private DockSerializationInfo SerializeControlElements(BaseDockControl control, DockSerializationInfo info) {
			// A leaf returns null, so its element gets no SerializationInfo and nothing nested is
			// written for it.
			if(control.ChildCount == 0) return null;
			for(int i = 0; i < control.ChildCount; i ++) {
				SerializeElement(control.GetChild(i), info);
			}
			return info;
		}


		private void SerializeElement(BaseDockControl childControl, DockSerializationInfo ownerInfo) {
			// Children are serialized first, so the element created by CreateElementInfo already
			// holds them; a null element fails the assertion.
			DockElementInfo childInfo = childControl.CreateElementInfo(SerializeControlElements(childControl, new DockSerializationInfo()));
			DockUtils.Assert(childInfo != null, DockErrorCode.CreateElementInfo);
			ownerInfo.Elements.Add(childInfo);
		}


		protected internal void Deserialize(DockManager manager) {
			DockControlCollection autoHideControls = new DockControlCollection();
			DockControlCollection hostSites = new DockControlCollection();
			// A null parent marks the top level. Only this call passes hostSites, so only
			// top-level controls are treated as host sites.
			DeserializeControlElements(null, this, manager, autoHideControls, hostSites);
			foreach(HostSite c in hostSites) {
				c.Manager = manager;
				if(c.DockTypeID == DockType.MDIDockSite) {
					// MDI sites on the same side share one hide bar. A missing bar is created with
					// an empty size, docked to that side and added to the form.
					HideBarControl hb = manager.HideBars[c.Dock];
					if(hb == null) {
						hb = new HideBarControl();
						hb.Size = Size.Empty;
						hb.Dock = c.Dock;
						manager.HideBars.Add(hb);
						manager.Form.Controls.Add(hb);
					}
					((MDIDockSite)c).HideBarControl = hb;
				}
			}
			// Auto-hide is switched on only after every control in the tree has been docked.
			foreach(BaseDockControl c in autoHideControls) {
				c.AutoHide = true;
				c.Manager = manager;
			}
			autoHideControls.Clear();
			hostSites.Clear();
			manager.Refresh();
		}

		private void DeserializeControlElements(BaseDockControl control, DockSerializationInfo info, DockManager manager, DockControlCollection autoHideControls, DockControlCollection hostSites) {
			if(info == null) return;
			for(int i = 0; i < info.Elements.Count; i ++) {
				DockElementInfo elInfo = info.Elements[i];
				BaseDockControl c = elInfo.DeserializeControl();
				c.Manager = manager;
				if(hostSites != null) hostSites.Add(c);
				// Children are rebuilt and docked into this control before the control itself is
				// docked into its parent with its position index i.
				DeserializeControlElements(c, elInfo.SerializationInfo, manager, autoHideControls, null);
				if(elInfo.CanIncludeToDock) c.AddIntoDock(control, elInfo.Style, i);
				if(elInfo.AutoHide) autoHideControls.Add(c);
				c.SetVisibility(elInfo.DockControlVisible);
				// Sizes are applied again after AddIntoDock has placed the control.
				c.SetOriginalSize(elInfo.OriginalSize);
				c.SetFloatingSize(elInfo.FloatingSize);
			}
			if(control is ContainerDockSite) {
				ContainerDockSite cs = control as ContainerDockSite;
				// Runs after all children exist. For example, ActiveChildIndex 1 makes the second
				// child the active one.
				cs.ActiveChild = cs.GetChild(cs.ActiveChildIndex);
			}
		}

		protected internal virtual void FillLayoutDockControls(ArrayList layoutDockControls) {
		}

		[XtraSerializableProperty(true, true, false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public DockElementInfoCollection Elements { get { return elements; } }
	}
}
