using System.Collections;
using System.ComponentModel;

namespace DevExpress.SolriNex.Controls.Utils.Menu {
	/// <summary>
	/// The items of a DXPopupMenu, in the order they are shown.
	/// </summary>
	[ListBindable(false)]
	public class DXMenuItemCollection : CollectionBase {
		public DXMenuItem this[int index] { get { return List[index] as DXMenuItem; } }
		public void Add(DXMenuItem item) { List.Add(item); }
	}
}
