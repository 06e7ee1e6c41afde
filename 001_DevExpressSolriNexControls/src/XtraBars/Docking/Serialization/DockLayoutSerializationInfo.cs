/*
 * Rebuilds element trees from a saved layout for one DockManager. XtraCreateElementsItem turns one
 * layout item into the element subclass named by its ElementType. It gives the element a nested
 * DockLayoutSerializationInfo when the item has children, lets it bind to the manager's controls,
 * and appends it to Elements. FillLayoutDockControls then walks the resulting tree and collects
 * the live controls it refers to.
 */
namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization {
	using System;
	using System.Collections;
	using System.Reflection;
	using DevExpress.SolriNex.Controls.Utils.Serializing;	
	using DevExpress.SolriNex.Controls.Utils.Serializing.Helpers;

	public class DockLayoutSerializationInfo : DockSerializationInfo {
		private DockManager manager;

		public DockLayoutSerializationInfo(DockManager manager) : base() {
			this.manager = manager;
		}

		/// <summary>
		/// A missing property reads as an empty string rather than null, so name and text lookups
		/// always get a string.
		/// </summary>
		public static string GetStringValue(XtraPropertyCollection props, string propName) {
			XtraPropertyInfo pi = props[propName];
			if(pi == null) return string.Empty;
			return pi.Value.ToString();
		}

		protected virtual object XtraCreateElementsItem(XtraItemEventArgs e) {
			// ElementType holds the full type name written by DockElementInfo.ElementType, and the
			// parameterless constructor may be non-public. Only the element types of this library are
			// created; an item of any other or unknown type is skipped.
			Type type = typeof(DockElementInfo).Assembly.GetType(GetStringValue(e.Item.ChildProperties, "ElementType"));
			if(type == null || type.IsAbstract || !type.IsSubclassOf(typeof(DockElementInfo))) return null;
			ConstructorInfo cInfo = type.GetConstructor(BindingFlags.CreateInstance | 
				BindingFlags.NonPublic | BindingFlags.Public | 
				BindingFlags.Instance, null, new Type[]{}, null);
			DockElementInfo newElementInfo = cInfo.Invoke(null) as DockElementInfo; 
			// Only an item that carries children gets a nested info, which uses the same manager
			// so that nested elements bind the same way.
			if(e.Item.ChildProperties != null && 
				e.Item.ChildProperties["SerializationInfo"] != null) {
				newElementInfo.SerializationInfo = new DockLayoutSerializationInfo(Manager);
			}
			newElementInfo.OnCreateLayoutDeserializationItem(Manager, e);
			Elements.Add(newElementInfo);
			return newElementInfo;
		}

		/// <summary>
		/// Walks the tree depth-first: each element's own control is added before the controls of
		/// its children.
		/// </summary>
		protected internal override void FillLayoutDockControls(ArrayList layoutDockControls) {
			foreach(DockElementInfo info in Elements) {
				if(info.IsLayoutControl(Manager)) layoutDockControls.Add(info.LayoutControl);
				if(info.SerializationInfo != null) {
					info.SerializationInfo.FillLayoutDockControls(layoutDockControls);
				}
			}
		}

		protected DockManager Manager { get { return manager; } }
	}
}
