/*
 * Drives a time editor through a subclass that feeds key-downs to its key handler. It checks the
 * text each hour and time format gives, which part Up and Down step by caret position, and how
 * Enter turns typed text into the time or restores the last one.
 */
using System;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using Xunit;

namespace Tests.Editors {
	public class TimeEditTests {
		/// <summary>
		/// Exposes OnEditorKeyDown so tests can press keys on an editor that is never shown.
		/// </summary>
		class Time : TimeEdit {
			public void Press(Keys key) { OnEditorKeyDown(new KeyEventArgs(key)); }
		}

		[Fact]
		public void ShowsTheChosenFormatAndStepsThePartUnderTheCaret() {
			Sta.Run(() => {
				using(Time t = new Time()) {
					t.Properties.HourFormat = HourFormat.Hour24;
					t.Time = DateTime.Today.AddHours(13.5).AddSeconds(45);
					Assert.Equal("13:30:45", t.Text);
					t.Properties.TimeFormat = TimeFormat.HourMin;
					t.Properties.HourFormat = HourFormat.Hour12;
					t.EditValue = t.Time.AddSeconds(1);
					Assert.Equal("01:30 PM", t.Text);
					t.SelectionStart = 0;
					t.Press(Keys.Up);
					Assert.Equal("02:30 PM", t.Text);
					t.SelectionStart = 4;
					t.Press(Keys.Down);
					// Down at caret 4 steps the minutes, and the seconds hidden by HourMin stay at
					// 46, that is 45 plus the 1 added.
					Assert.Equal(new TimeSpan(14, 29, 46), t.Time.TimeOfDay);
					Assert.Equal(4, t.SelectionStart);
					t.SelectionStart = 7;
					t.Press(Keys.Up);
					// Caret 7 is in the AM/PM part of "02:29 PM", so Up flips it to AM and the
					// date stays today.
					Assert.Equal("02:29 AM", t.Text);
					Assert.Equal(DateTime.Today, t.Time.Date);
					t.Properties.TimeFormat = TimeFormat.HourMinSec;
					t.SelectionStart = 7;
					t.Press(Keys.Down);
					Assert.Equal("02:29:45 AM", t.Text);
				}
			});
		}

		[Fact]
		public void TypedTextBecomesTheTimeOrGivesTheLastTimeBack() {
			Sta.Run(() => {
				using(Time t = new Time()) {
					t.Properties.HourFormat = HourFormat.Hour24;
					t.EditValue = "7:05";
					t.Press(Keys.Enter);
					Assert.Equal(new TimeSpan(7, 5, 0), t.Time.TimeOfDay);
					t.EditValue = "no time";
					t.Press(Keys.Enter);
					Assert.Equal("07:05:00", t.Text);
				}
			});
		}
	}
}
