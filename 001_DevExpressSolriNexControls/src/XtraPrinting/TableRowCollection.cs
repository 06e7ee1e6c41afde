/*
 * A typed list of TableRow objects. AddRow creates an empty row, appends it and returns it for the
 * caller to fill with cells.
 */
using System.Collections;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	public class TableRowCollection : CollectionBase {
		public TableRowCollection() {
		}
		public TableRow this[int index] {
			get { return (TableRow)List[index]; }
			set { List[index] = value; }
		}
		public int Add(TableRow row) {
			return InnerList.Add(row);
		}
		public TableRow AddRow() {
			TableRow row = new TableRow();
			Add(row);
			return row;
		}
	}
}
