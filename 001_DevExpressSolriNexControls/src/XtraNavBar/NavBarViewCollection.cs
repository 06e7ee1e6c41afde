/*
 * Keeps an ordered list of view registrators that can be read by position or by view name, and
 * added to or removed from. It can also copy its items to an array.
 */
using System;
using System.Collections;

namespace DevExpress.SolriNex.Controls.XtraNavBar {
	[System.ComponentModel.ListBindableAttribute(false)]
	public class NavBarViewCollection : CollectionBase {
		public void Add(DevExpress.SolriNex.Controls.XtraNavBar.ViewInfo.BaseViewInfoRegistrator viewInfo) {
			List.Add(viewInfo);
		}
		public DevExpress.SolriNex.Controls.XtraNavBar.ViewInfo.BaseViewInfoRegistrator this[int index] {
			// The `as` cast yields null for any item that is not a BaseViewInfoRegistrator.
			get { return List[index] as DevExpress.SolriNex.Controls.XtraNavBar.ViewInfo.BaseViewInfoRegistrator; }
		}
		public DevExpress.SolriNex.Controls.XtraNavBar.ViewInfo.BaseViewInfoRegistrator this[string name] {
			get { 
				// This is a linear scan in insertion order, so with duplicate names the first
				// match wins; with no match it returns null.
				foreach(DevExpress.SolriNex.Controls.XtraNavBar.ViewInfo.BaseViewInfoRegistrator viewInfo in List)
					if(viewInfo.ViewName == name) return viewInfo;
				return null;
			}
		}
		public void Remove(DevExpress.SolriNex.Controls.XtraNavBar.ViewInfo.BaseViewInfoRegistrator viewInfo) {
			List.Remove(viewInfo);
		}
		public Array ToArray(Type type) {
			return InnerList.ToArray(type);
		}
		public object[] ToArray() {
			return InnerList.ToArray();
		}
	}
}
