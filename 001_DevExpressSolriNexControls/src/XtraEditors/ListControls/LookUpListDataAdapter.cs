/*
 * Supplies lookup rows to list controls and formats cell values per column. GetUnboundData wraps
 * the field name and index in GetNotInListValueEventArgs, raises it through the lookup item and
 * returns whatever value a handler set, or null.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors.ListControls {
	using System;
	using System.Globalization;
	using DevExpress.SolriNex.Controls.XtraEditors.Controls;
	using DevExpress.SolriNex.Controls.XtraEditors.Repository;
	
	public class LookUpListDataAdapter : ListDataAdapter {
		private RepositoryItemLookUpEdit item;
		public LookUpListDataAdapter(RepositoryItemLookUpEdit item) {
			this.item = item;
		}
		/// <summary>
		/// Null values give an empty string; DateTime and Numeric columns format IFormattable
		/// values with the current culture and the column's pattern, and everything else falls back
		/// to ToString.
		/// </summary>
		public virtual string GetCellString(LookUpColumnInfo column, int recordIndex) {
			object value = GetValueAtIndex(column.FieldName, recordIndex);
			if (Item.IsNullValue(value)) return string.Empty;
			if (value is IFormattable) {
				if (column.FormatType == Utils.FormatType.DateTime)
					return ((IFormattable)value).ToString(column.FormatString, CultureInfo.CurrentCulture.DateTimeFormat);
				if (column.FormatType == Utils.FormatType.Numeric)
					return ((IFormattable)value).ToString(column.FormatString, CultureInfo.CurrentCulture.NumberFormat);
			}
			return value.ToString();
		}
		protected override object GetUnboundData(string propName, int index) {
			GetNotInListValueEventArgs e = new GetNotInListValueEventArgs(propName, index);
			Item.RaiseGetNotInListValue(e);
			return e.Value;
		}
		protected override bool UnboundDataExists { get { return Item.CanRaiseGetNotInListValue; } }
		public RepositoryItemLookUpEdit Item { get { return item; } }
	}
}
