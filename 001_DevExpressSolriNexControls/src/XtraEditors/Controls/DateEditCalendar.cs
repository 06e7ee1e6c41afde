/*
 * Binds a calendar popup to a date editor's repository item. The constructor sets the
 * look-and-feel parent before Init and assigns EditDate last. The overridden button, week-number
 * and style properties read the item's current settings on every access instead of caching them.
 */
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.Calendar;


namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	public class DateEditCalendar : DateEditCalendarBase {
		RepositoryItemDateEdit item;
		public DateEditCalendar(RepositoryItemDateEdit item, object editDate) {
			this.item = item;
			LookAndFeel.ParentLookAndFeel = item.LookAndFeel;
			Init();
			EditDate = editDate;
		}
		public RepositoryItemDateEdit Properties { get { return item; } }
		public override bool ShowTodayButton { get { return Properties.ShowToday; } }
		public override bool ShowClearButton { get { return Properties.ShowClear; } }
		public override BorderStyles ButtonsStyle { get { return Properties.ButtonsStyle; } }
		public override bool ShowWeekNumbers { get { return Properties.ShowWeekNumbers; } }
		protected override void UpdateButtons() {
			// Both buttons' look-and-feel parents are reassigned to the item's on every update,
			// before the base update runs.
			ClearButton.LookAndFeel.ParentLookAndFeel = TodayButton.LookAndFeel.ParentLookAndFeel = Properties.LookAndFeel;
			base.UpdateButtons ();
		}
		protected internal override ViewStyle HeaderStyleCore { get { return Properties.PopupHeaderStyle; } }
		protected internal override ViewStyle CalendarStyleCore { get { return Properties.PopupCalendarStyle; } }
	}
}
