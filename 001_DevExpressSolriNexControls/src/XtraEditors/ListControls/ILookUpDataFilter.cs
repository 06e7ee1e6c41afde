using System;

namespace DevExpress.SolriNex.Controls.XtraEditors.ListControls {
	/// <summary>
	/// The rows a look-up popup shows: row numbers mapped to record indexes, narrowed by
	/// FilterPrefix; CollectionChanged follows each new filter.
	/// </summary>
	public interface ILookUpDataFilter {
		int GetRecordIndex(int rowIndex);
		string FilterPrefix { get; set; }
		int RowCount { get; }
		event EventHandler CollectionChanged;
	}
}
