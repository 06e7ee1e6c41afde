/*
 * Records what a point hits in the date editor's calendar: the element kind and, for a day cell,
 * its date.
 */
using DevExpress.SolriNex.Controls.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Calendar;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	public class DateEditHitInfo {
		DateEditHitInfoType infoType;
		DateTime hitDate;
		Point pt;
		public DateEditHitInfo(Point pt) {
			// Clear empties the point, so the point must be assigned after it.
			Clear();
			this.pt = pt;
		}
		public void Clear() {
			infoType = DateEditHitInfoType.Unknown;
			hitDate = CalendarObjectInfoArgs.InvalidDate;
			pt = Point.Empty;
		}
		public DateEditHitInfoType InfoType { get { return infoType; } set { infoType = value; } }
		public DateTime HitDate { get { return hitDate; } set { hitDate = value; } }
		public Point Pt { get { return pt; } }
	}
}
