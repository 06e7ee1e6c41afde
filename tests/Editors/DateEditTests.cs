/*
 * Tests the date editor's calendar popup, its text round trips and the copying of handlers between
 * repository items. The calendar is reached through the popup form, and its view info supplies the
 * rectangles that the reflection-based click helper targets. Every UI test sets the invariant
 * culture, so the text uses the MM/dd/yyyy format. The tests cover month navigation, choosing a
 * day, the Today and Clear buttons, and what DateOnError does with unparsable typed text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Calendar;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using Xunit;

namespace Tests.Editors {
	public class DateEditTests {
		/// <summary>
		/// Calls Control's protected OnMouseDown through reflection at the centre of the rectangle,
		/// because the calendar control is not subclassed here.
		/// </summary>
		static void Click(Control c, Rectangle r) {
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
		}

		[Fact]
		public void CalendarOpensOnTheValueMovesByMonthAndChoosesADay() {
			Sta.Run(() => {
				Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
				DateEdit edit = new DateEdit();
				using(Form form = Window.Show(edit)) {
					// A new editor is expected to show today's date in the invariant format.
					Assert.Equal(DateTime.Today.ToString("MM/dd/yyyy"), edit.Text);
					edit.DateTime = new DateTime(2026, 3, 10);
					edit.Properties.ShowWeekNumbers = true;
					List<DateTime> drawn = new List<DateTime>();
					// Records each day cell that is drawn and marks the first day of a month as
					// handled.
					edit.CustomDrawDayNumberCell += (s, e) => { drawn.Add(e.Date); e.Handled = e.Date.Day == 1; };
					edit.ShowPopup();
					PopupDateEditForm popup = Window.Popup<PopupDateEditForm>();
					Assert.Equal(3, popup.Calendar.InfoArgs.EditDate.Month);
					// With week numbers shown, the area that holds them is expected to start more
					// than one cell width into the content.
					Assert.True(popup.Calendar.InfoArgs.MonthNumbersRect.X > popup.Calendar.InfoArgs.Content.X + popup.Calendar.InfoArgs.CellSize.Width);
					Rectangle year = popup.Calendar.InfoArgs.EditYear;
					Assert.Equal(DateEditHitInfoType.EditYear, popup.Calendar.InfoArgs.GetHitInfo(new Point(year.X + 1, year.Y + 1)).InfoType);
					// IncMonth moves 10 March to 10 April, keeping the day.
					Click(popup.Calendar, popup.Calendar.InfoArgs.IncMonth);
					Assert.Equal(new DateTime(2026, 4, 10), popup.Calendar.InfoArgs.EditDate);
					// Sta.Pump is asked to report that 30 April has been drawn within 2000, and 1
					// May must not be among the drawn dates.
					Assert.True(Sta.Pump(() => drawn.Contains(new DateTime(2026, 4, 30)), 2000));
					Assert.DoesNotContain(new DateTime(2026, 5, 1), drawn);
					// The cell index is the number of days from the first visible date. For
					// example, if that date is 29 March, 15 April is cell 17.
					Click(popup.Calendar, popup.Calendar.InfoArgs.GetCellRect((new DateTime(2026, 4, 15) - popup.Calendar.InfoArgs.FirstVisibleDate).Days));
					Assert.False(edit.IsPopupOpen);
					Assert.Equal(new DateTime(2026, 4, 15), edit.EditValue);
					Assert.Equal("04/15/2026", edit.Text);

					edit.ShowPopup();
					Assert.Equal(4, popup.Calendar.InfoArgs.EditDate.Month);
					popup.Calendar.TodayButton.PerformClick();
					Assert.Equal(DateTime.Today, edit.DateTime);
					edit.ShowPopup();
					// Clear sets a null value and empty text, and the calendar reopened on a null
					// value shows today.
					popup.Calendar.ClearButton.PerformClick();
					Assert.Null(edit.EditValue);
					Assert.Equal("", edit.Text);
					edit.ShowPopup();
					Assert.Equal(DateTime.Today, popup.Calendar.InfoArgs.EditDate);
					edit.ClosePopup(PopupCloseMode.Cancel);
				}
			});
		}

		[Fact]
		public void AssignTakesTheSourceHandlersOnce() {
			// Runs without a form because only repository items are involved. Assigning the same
			// source twice must leave one copy of its handler, so one raise counts 1.
			RepositoryItemDateEdit source = new RepositoryItemDateEdit(), item = new RepositoryItemDateEdit();
			int drawn = 0;
			source.CustomDrawDayNumberCell += (s, e) => drawn ++;
			item.Assign(source);
			item.Assign(source);
			item.RaiseCustomDrawDayNumberCell(null);
			Assert.Equal(1, drawn);
		}

		[Fact]
		public void AnInvalidTypedDateFollowsDateOnError() {
			Sta.Run(() => {
				Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
				DateEdit edit = new DateEdit();
				using(Form form = Window.Show(edit)) {
					DateTime start = new DateTime(2026, 5, 1);
					// For each mode, the test types a partial date and then unparsable text.
					// Opening and cancelling the popup applies the mode: Undo restores the start
					// date, Today gives today and NullDate gives null.
					foreach(DateOnError mode in new DateOnError[] { DateOnError.Undo, DateOnError.Today, DateOnError.NullDate }) {
						edit.DateTime = start;
						edit.Properties.DateOnError = mode;
						edit.Controls[0].Text = "5/2";
						edit.Controls[0].Text = "5/2/20x";
						edit.ShowPopup();
						edit.ClosePopup(PopupCloseMode.Cancel);
						Assert.Equal(mode == DateOnError.Undo ? start : mode == DateOnError.Today ? (object)DateTime.Today : null, edit.EditValue);
					}
					// Valid typed text is parsed into EditValue when the popup opens.
					edit.Controls[0].Text = "6/7/2026";
					edit.ShowPopup();
					Assert.Equal(new DateTime(2026, 6, 7), edit.EditValue);
				}
			});
		}
	}
}
