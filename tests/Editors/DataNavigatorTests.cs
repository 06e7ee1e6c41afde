/*
 * Checks the data navigator's buttons against a five-row table by clicking them in sequence and
 * reading back the position text, the enabled flags and the table rows. Enabled state comes from
 * the button view info rather than from the button objects. The sequence covers moving through the
 * records, cancelling an edit, appending and committing a row, and removing the first record. A
 * second test routes a failing action into an overridable hook instead of letting it throw.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using Xunit;

namespace Tests.Editors {
	public class DataNavigatorTests {
		/// <summary>
		/// Five rows with a single Name column: Ann, Bob, Cid, Dan and Eve.
		/// </summary>
		static DataTable People() {
			DataTable t = new DataTable();
			t.Columns.Add("Name", typeof(string));
			foreach(string name in new string[] { "Ann", "Bob", "Cid", "Dan", "Eve" }) t.Rows.Add(name);
			return t;
		}
		static void Click(DataNavigator n, NavigatorButtonType type) { n.Buttons[type].DoClick(); }
		static bool Enabled(DataNavigator n, NavigatorButtonType type) { return n.Buttons.ViewInfo.GetButtonInfo(n.Buttons[type]).Enabled; }

		[Fact]
		public void ButtonsMoveAndEditTheRecordsAndShowThePosition() {
			Sta.Run(() => {
				using(Form f = new Form()) {
					DataTable people = People();
					DataNavigator n = new DataNavigator();
					f.Controls.Add(n);
					n.DataSource = people;
					// Position text is one-based, "Record n of m". At the first record, First and
					// Previous are disabled, and outside an edit only Edit is enabled among the
					// edit buttons.
					Assert.Equal("Record 1 of 5", n.Buttons.ViewInfo.TextInfo.Text);
					Assert.True(Enabled(n, NavigatorButtonType.Edit) && !Enabled(n, NavigatorButtonType.EndEdit) && !Enabled(n, NavigatorButtonType.CancelEdit));
					Assert.False(Enabled(n, NavigatorButtonType.First));
					Assert.False(Enabled(n, NavigatorButtonType.Previous));
					Click(n, NavigatorButtonType.Next);
					Assert.Equal("Record 2 of 5", n.Buttons.ViewInfo.TextInfo.Text);
					Assert.True(Enabled(n, NavigatorButtonType.First));
					// NextPage from the second record is expected to reach the end, where Next and
					// Last are disabled; PreviousPage then goes back to the start.
					Click(n, NavigatorButtonType.NextPage);
					Assert.Equal(5, n.CurrentRecordIndex);
					Assert.False(Enabled(n, NavigatorButtonType.Next));
					Assert.False(Enabled(n, NavigatorButtonType.Last));
					Click(n, NavigatorButtonType.PreviousPage);
					Assert.Equal(1, n.CurrentRecordIndex);
					Click(n, NavigatorButtonType.Last);
					Click(n, NavigatorButtonType.Previous);
					Assert.Equal("Record 4 of 5", n.Buttons.ViewInfo.TextInfo.Text);

					// The cell is changed through the current row view; CancelEdit restores "Dan"
					// in row 3 and disables EndEdit again.
					Click(n, NavigatorButtonType.Edit);
					Assert.True(Enabled(n, NavigatorButtonType.CancelEdit));
					((DataRowView)n.Manager.Current)["Name"] = "Dave";
					Click(n, NavigatorButtonType.CancelEdit);
					Assert.Equal("Dan", people.Rows[3]["Name"]);
					Assert.False(Enabled(n, NavigatorButtonType.EndEdit));

					// Append adds a row that EndEdit commits as the sixth record; Remove on the
					// first record then drops Ann and the count goes back to 5.
					Click(n, NavigatorButtonType.Append);
					((DataRowView)n.Manager.Current)["Name"] = "Fay";
					Click(n, NavigatorButtonType.EndEdit);
					Assert.Equal("Record 6 of 6", n.Buttons.ViewInfo.TextInfo.Text);
					Assert.Equal("Fay", people.Rows[5]["Name"]);
					Click(n, NavigatorButtonType.First);
					Click(n, NavigatorButtonType.Remove);
					Assert.Equal(5, people.Rows.Count);
					Assert.Equal("Bob", people.Rows[0]["Name"]);
					Assert.Equal("Record 1 of 5", n.Buttons.ViewInfo.TextInfo.Text);
				}
			});
		}

		[Fact]
		public void AFailingActionIsReportedUnlessItHides() {
			Sta.Run(() => {
				// A string array cannot take an appended item, so Append shows disabled. DoClick
				// still runs the action, and the NotSupportedException reaches
				// OnNavigatorException instead of the caller. The button's hint remains "Append".
				using(Failing n = new Failing()) {
					n.DataSource = new string[] { "a" };
					Assert.False(Enabled(n, NavigatorButtonType.Append));
					n.Buttons[NavigatorButtonType.Append].DoClick();
					Assert.IsType<NotSupportedException>(n.Reported);
					Assert.Equal("Append", n.Buttons[NavigatorButtonType.Append].DefaultHint);
				}
			});
		}
		class Failing : DataNavigator {
			public Exception Reported;
			/// <summary>
			/// Records the exception instead of running the base handling.
			/// </summary>
			public override void OnNavigatorException(Exception e, NavigatorButton button) { Reported = e; }
		}
	}
}
