/*
 * Tests the lookup editor against a five-row table: key value Id, display Name and an Age column
 * with no field behind it. The popup's rows, the editor's autocomplete and the row filter all work
 * from the same data source, and GetNotInListValue supplies the missing Age cells. The second test
 * follows typed text that matches no row through ProcessNewValue.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;
using Xunit;

namespace Tests.Editors {
	public class LookUpEditTests {
		class Look : LookUpEdit {
			public void Type(string s) { foreach(char c in s) OnEditorKeyPress(new KeyPressEventArgs(c)); }
			public void Key(Keys k) { OnEditorKeyDown(new KeyEventArgs(k)); }
		}
		static Look Create(DataTable people) {
			Look edit = new Look();
			edit.Properties.DataSource = people;
			edit.Properties.ValueMember = "Id";
			edit.Properties.DisplayMember = "Name";
			// Age has no matching table column, so its cells come from GetNotInListValue.
			edit.Properties.Columns.Add(new LookUpColumnInfo("Name", 100));
			edit.Properties.Columns.Add(new LookUpColumnInfo("Age", 40));
			return edit;
		}
		static DataTable People() {
			DataTable t = new DataTable();
			t.Columns.Add("Id", typeof(int));
			t.Columns.Add("Name", typeof(string));
			// Ids are assigned 1 to 5 from the row count before each add, so Ann is 1 and Eve is
			// 5.
			foreach(string name in new string[] { "Ann", "Bob", "Cid", "Dan", "Eve" }) t.Rows.Add(t.Rows.Count + 1, name);
			return t;
		}

		[Fact]
		public void PopupRowsChooseTheValueAndTypingFiltersAndCompletes() {
			Sta.Run(() => {
				DataTable people = People();
				Look edit = Create(people);
				// Builds a cell text from the field name and record index; for example, Age at
				// record 4 gives "Age of 4".
				edit.Properties.GetNotInListValue += (s, e) => e.Value = e.FieldName + " of " + e.RecordIndex;
				using(Form form = Window.Show(edit)) {
					edit.EditValue = 3;
					Assert.Equal("Cid", edit.Text);
					edit.ShowPopup();
					PopupLookUpEditForm popup = Window.Popup<PopupLookUpEditForm>();
					// Id 3 is Cid, which sits at zero-based record 2.
					Assert.Equal(2, popup.SelectedRecord);
					Assert.Equal(2, popup.GetColumns().Length);
					Assert.Equal("Age of 4", edit.Properties.DataAdapter.GetCellString(popup.GetColumns()[1], 4));
					Rectangle eve = popup.GetRowBounds(4);
					Assert.Equal(4, popup.GetRowAt(new Point(eve.X + 5, eve.Y + 2)));
					MouseEventArgs up = new MouseEventArgs(MouseButtons.Left, 1, eve.X + 5, eve.Y + 2, 0);
					// OnMouseUp is called through reflection because the popup form is not
					// subclassed; a release on Eve's row chooses it and closes the popup.
					typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(popup, new object[] { up });
					Assert.False(edit.IsPopupOpen);
					Assert.Equal(5, edit.EditValue);
					Assert.Equal("Eve", edit.Text);

					edit.SelectAll();
					// "d" completes to "Dan" with "an" selected (start 1, length 2), opens the
					// popup and filters it to one row. Enter commits 4 and restores all five rows.
					edit.Type("d");
					Assert.Equal(4, edit.EditValue);
					Assert.Equal("Dan", edit.Text);
					Assert.Equal(1, edit.SelectionStart);
					Assert.Equal(2, edit.SelectionLength);
					Assert.True(edit.IsPopupOpen);
					Assert.Equal(1, edit.Properties.Filter.RowCount);
					edit.Key(Keys.Enter);
					Assert.False(edit.IsPopupOpen);
					Assert.Equal(4, edit.EditValue);
					Assert.Equal(5, edit.Properties.Filter.RowCount);
				}
			});
		}

		[Fact]
		public void ATextInNoRowGoesToProcessNewValue() {
			Sta.Run(() => {
				DataTable people = People();
				Look edit = Create(people);
				// Setting the inner text to "Zed" opens no popup. Enter with no matching row
				// restores Ann, the last valid value.
				edit.Properties.SearchMode = SearchMode.AutoComplete;
				using(Form form = Window.Show(edit)) {
					edit.EditValue = 1;
					edit.Controls[0].Text = "Zed";
					Assert.Equal("Zed", edit.Text);
					Assert.False(edit.IsPopupOpen);
					edit.Key(Keys.Enter);
					Assert.Equal(1, edit.EditValue);
					Assert.Equal("Ann", edit.Text);
					// The handler adds Id 6 and marks the text as handled, so the typed "Zed" then
					// resolves to 6. The row count stays 6 after "b", because the match on Bob
					// does not call it.
					edit.Properties.ProcessNewValue += (s, e) => { people.Rows.Add(6, e.DisplayValue); e.Handled = true; };
					edit.SelectAll();
					edit.Type("Zed");
					edit.Key(Keys.Enter);
					Assert.Equal(6, edit.EditValue);
					edit.SelectAll();
					edit.Type("b");
					edit.Key(Keys.Enter);
					Assert.Equal(2, edit.EditValue);
					Assert.Equal(6, people.Rows.Count);
					// A string value is rejected because it does not match the int Id type.
					Assert.Throws<InvalidLookUpEditValueTypeException>(() => edit.EditValue = "6");
				}
			});
		}
	}
}
