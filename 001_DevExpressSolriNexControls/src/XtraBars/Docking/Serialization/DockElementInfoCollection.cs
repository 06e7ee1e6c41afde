/*
 * A typed list of DockElementInfo objects on CollectionBase, read back by index in insertion
 * order.
 */
using System.Collections;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking.Serialization {
	public class DockElementInfoCollection : CollectionBase {
		public DockElementInfo this[int index] { get { return (DockElementInfo)List[index]; } }
		public int Add(DockElementInfo info) { return List.Add(info); }
	}
}
