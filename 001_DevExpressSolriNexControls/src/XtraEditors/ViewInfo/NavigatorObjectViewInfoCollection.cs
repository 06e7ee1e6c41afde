/*
 * Typed list of navigator view-info objects built on CollectionBase; the indexer casts with as, so
 * an item of another type reads as null.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {

	[ListBindable(false)]
	public class NavigatorObjectViewInfoCollection : CollectionBase {
		public NavigatorObjectViewInfoCollection() : base() { }
		public NavigatorObjectViewInfo this[int index] { get { return List[index] as NavigatorObjectViewInfo; } }
		public void Add(NavigatorObjectViewInfo value) { List.Add(value); }
	}
}
