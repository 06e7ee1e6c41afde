/*
 * Holds the visible tree columns with lookups by position or field name, plus a comparer that
 * orders columns by VisibleIndex.
 */
using System.Collections;
using DevExpress.SolriNex.Controls.XtraTreeList.Columns;
namespace DevExpress.SolriNex.Controls.XtraTreeList {
	internal class VisibleColumnsList : ArrayList {
		public TreeListColumn this[int index] {
			get {
				// An out-of-range index returns null instead of throwing.
				if(index < 0 || index > this.Count -1 ) {
					return null;
				}
				return base[index] as TreeListColumn;
			}
		}
		public TreeListColumn this[string columnName] {
			get {
				foreach(TreeListColumn column in this) {
					if(column.FieldName ==  columnName)
						return column;
				}
				return null;
			}
		}
	}
	public class VisibleColumnIndexComparer : IComparer {
		public int Compare(object x, object y) {
			TreeListColumn col1 = x as TreeListColumn;
			TreeListColumn col2 = y as TreeListColumn;
			// Orders columns ascending, for example VisibleIndex 2 against 5 gives -3, so x sorts
			// first.
			return col1.VisibleIndex - col2.VisibleIndex;
		}
	}
}
