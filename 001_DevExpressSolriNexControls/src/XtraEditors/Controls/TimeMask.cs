using System;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	/// <summary>
	/// Time text of a time editor: hours, minutes and seconds in the item's culture pattern.
	/// </summary>
	public class TimeMask {
		RepositoryItemTimeEdit item;
		public TimeMask(RepositoryItemTimeEdit item) {
			this.item = item;
		}
		public string ConvertToString(DateTime d) {
			return d.ToString(item.TimeFormatInfo.LongTimePattern, item.TimeFormatInfo);
		}
	}
}
