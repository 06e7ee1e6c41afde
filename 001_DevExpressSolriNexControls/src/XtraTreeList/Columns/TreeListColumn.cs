using System;

namespace DevExpress.SolriNex.Controls.XtraTreeList.Columns {
	/// <summary>
	/// A tree list column: the data field it shows and its display position (-1 when hidden).
	/// </summary>
	public class TreeListColumn {
		string fieldName;
		int visibleIndex;
		public TreeListColumn(string fieldName, int visibleIndex) {
			this.fieldName = fieldName;
			this.visibleIndex = visibleIndex;
		}
		public string FieldName { get { return fieldName; } set { fieldName = value; } }
		public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; } }
	}
}
