/*
 * Shows a DateEdit's date in a calendar that fills the popup and passes the picked date back.
 * ShowPopupForm loads the editor's date into the calendar, and then the base class sizes the popup
 * from the calendar's best size and lays it out. The editor's key presses reach the calendar
 * through ProcessKeyDown. When the popup closes, the editor reads ResultValue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Calendar;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	/// <summary>
	/// The calendar of a DateEdit. It opens on the editor's date; a chosen day, Today or Clear
	/// closes it, and the editor takes the date (NullDate for Clear). The editor's keys move the
	/// chosen date.
	/// </summary>
	[ToolboxItem(false)]
	public class PopupDateEditForm : PopupBaseForm {
		DateEditCalendar calendar;
		public PopupDateEditForm(DateEdit ownerEdit) : base(ownerEdit) {
			calendar = new DateEditCalendar(Properties, CalendarDate);
			calendar.BorderStyle = BorderStyles.NoBorder;
			calendar.DateSelected += new EventHandler(OnDateSelected);
			calendar.CustomDrawDayNumberCell += new CustomDrawDayNumberCellEventHandler(OnCustomDrawDayNumberCell);
			Controls.Add(calendar);
		}
		public new DateEdit OwnerEdit { get { return base.OwnerEdit as DateEdit; } }
		public new RepositoryItemDateEdit Properties { get { return OwnerEdit.Properties; } }
		public DateEditCalendar Calendar { get { return calendar; } }
		/// <summary>
		/// An edit value that Properties counts as null opens the calendar with no date; any other
		/// value opens it on the editor's DateTime.
		/// </summary>
		object CalendarDate { get { return Properties.IsNullValue(OwnerEdit.EditValue) ? null : (object)OwnerEdit.DateTime; } }
		protected override Size MinContentSize { get { return calendar.CalcBestSize(); } }
		protected override void UpdateControlPositions() { calendar.Bounds = ViewInfo.ContentRect; }
		public override void ShowPopupForm() {
			// This must come before base.ShowPopupForm so the calendar holds the current date when
			// the popup is sized and shown.
			calendar.EditDate = CalendarDate;
			base.ShowPopupForm();
		}
		/// <summary>
		/// A calendar with no date gives the editor Properties.NullDate rather than null.
		/// </summary>
		public override object ResultValue { get { return calendar.EditDate == null ? Properties.NullDate : calendar.EditDate; } }
		public override void ProcessKeyDown(KeyEventArgs e) { calendar.ProcessKey(e); }
		/// <summary>
		/// ClosePopup() closes in Normal mode, so the editor takes ResultValue.
		/// </summary>
		void OnDateSelected(object sender, EventArgs e) { OwnerEdit.ClosePopup(); }
		void OnCustomDrawDayNumberCell(object sender, CustomDrawDayNumberCellEventArgs e) { Properties.RaiseCustomDrawDayNumberCell(e); }
	}
}
