/*
 * Checks selection, sorting, custom drawing and check toggling in the list box controls by sending
 * protected mouse and key events to row positions. Both subclasses compute a row's click point
 * from ItemHeight, so the tests need no hit-testing API. The plain list is sorted before it is
 * shown, so its indexes follow alphabetical order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using Xunit;

namespace Tests.Editors {
	public class ListBoxTests {
		class List : ListBoxControl {
			/// <summary>
			/// The y coordinate is the middle of the row after a 2 pixel top offset; for example,
			/// an item height of 16 puts row 1 at 2 + 16 + 8 = 26.
			/// </summary>
			public void Click(int row) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 20, 2 + row * ItemHeight + ItemHeight / 2, 0)); }
			public void Key(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
		}
		class CheckedList : CheckedListBoxControl {
			/// <summary>
			/// x chooses the part of the row that is hit: 8 falls on the check box and 60 on the
			/// text.
			/// </summary>
			public void Click(int x, int row) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, 2 + row * ItemHeight + ItemHeight / 2, 0)); }
			public void Key(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
		}

		[Fact]
		public void SortedItemsAreSelectedByClickAndArrowsAndDrawnByTheHandler() {
			Sta.Run(() => {
				List list = new List();
				list.Items.AddRange(new object[] { "pear", "apple", "fig" });
				// Ascending sort reorders the items to apple, fig, pear, so index 1 is fig.
				list.SortOrder = SortOrder.Ascending;
				List<string> drawn = new List<string>();
				int changes = 0;
				list.SelectedIndexChanged += (s, e) => changes ++;
				list.DrawItem += (s, e) => { drawn.Add((string)e.Item); e.Handled = e.Index == 0; };
				using(Form form = Window.Show(list)) {
					Assert.Equal("apple", list.Items[0]);
					list.Click(1);
					Assert.Equal(1, list.SelectedIndex);
					Assert.Equal("fig", list.SelectedItem);
					// Down from fig selects pear at index 2; the second Down at the last row stays
					// put, so only two changes are counted.
					list.Key(Keys.Down);
					Assert.Equal("pear", list.SelectedItem);
					list.Key(Keys.Down);
					Assert.Equal(2, list.SelectedIndex);
					Assert.Equal(2, changes);
					list.Refresh();
					// The last three drawn items come in sorted order, including index 0, which
					// the handler marks as handled.
					Assert.Equal(new string[] { "apple", "fig", "pear" }, drawn.GetRange(drawn.Count - 3, 3).ToArray());
					// In MultiSimple, each click toggles one row: clicking row 0 adds it to the
					// existing selection (count 2), and clicking row 2 removes it, leaving only 0.
					list.SelectionMode = SelectionMode.MultiSimple;
					list.Click(0);
					Assert.Equal(2, list.SelectedIndices.Count);
					list.Click(2);
					Assert.Equal(new int[] { 0 }, new int[] { list.SelectedIndices[0] });
				}
			});
		}

		[Fact]
		public void ClickOnTheBoxOrSpaceTogglesTheCheck() {
			Sta.Run(() => {
				CheckedList list = new CheckedList();
				list.Items.AddRange(new object[] { "Alpha", "Beta" });
				using(Form form = Window.Show(list)) {
					// A click on Beta's box checks it. A click on Alpha's text leaves Alpha
					// unchecked but makes it current, so Space then checks it. A second click on
					// the box unchecks Beta.
					list.Click(8, 1);
					Assert.Equal(CheckState.Checked, list.GetItemCheckState(1));
					list.Click(60, 0);
					Assert.Equal(CheckState.Unchecked, list.GetItemCheckState(0));
					list.Key(Keys.Space);
					Assert.True(list.GetItemChecked(0));
					list.Click(8, 1);
					Assert.False(list.GetItemChecked(1));
				}
			});
		}
	}
}
