/*
 * Checks the check editor's state cycle, radio grouping and value mapping by calling its protected
 * key and mouse handlers directly. The nested subclass pairs each down event with its up event so
 * that a press or a click is complete. The tests cover the two-state and three-state cycles, the
 * ReadOnly block, radio siblings found through a shared parent form, and the query events that
 * translate between EditValue and CheckState.
 */
using System;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using Xunit;

namespace Tests.Editors {
	public class CheckEditTests {
		class KeyCheck : CheckEdit {
			public void Press(Keys key) {
				OnKeyDown(new KeyEventArgs(key));
				OnKeyUp(new KeyEventArgs(key));
			}
			/// <summary>
			/// The point passed in should fall inside the bounds the test sets, or the click lands
			/// outside the control.
			/// </summary>
			public void Click(int x, int y) {
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
			}
		}

		[Fact]
		public void SpaceAndClickToggleThroughGrayedWhenAllowed() {
			Sta.Run(() => {
				using(KeyCheck c = new KeyCheck()) {
					c.SetBounds(0, 0, 120, 20);
					int changed = 0;
					c.CheckedChanged += (s, e) => changed ++;
					// Space turns Unchecked into Checked. With AllowGrayed, Checked moves to
					// Indeterminate with a null EditValue, and a click then gives Unchecked with
					// false. CheckedChanged is expected only twice across these three state
					// changes.
					c.Press(Keys.Space);
					Assert.Equal(CheckState.Checked, c.CheckState);
					c.Properties.AllowGrayed = true;
					c.Press(Keys.Space);
					Assert.Equal(CheckState.Indeterminate, c.CheckState);
					Assert.Null(c.EditValue);
					c.Click(5, 10);
					Assert.Equal(CheckState.Unchecked, c.CheckState);
					Assert.Equal(false, c.EditValue);
					Assert.Equal(2, changed);
					// Once ReadOnly is set, Space must leave the editor unchecked.
					c.Properties.ReadOnly = true;
					c.Press(Keys.Space);
					Assert.False(c.Checked);
				}
			});
		}

		[Fact]
		public void RadioOfOneGroupUnchecksItsSiblingsOnly() {
			Sta.Run(() => {
				using(Form f = new Form()) {
					CheckEdit a = new CheckEdit(), b = new CheckEdit(), other = new CheckEdit();
					// a and b share group 1, and other is alone in group 2. Toggling b must
					// uncheck a but not other, and toggling an already checked radio leaves it
					// checked.
					a.Properties.RadioGroupIndex = b.Properties.RadioGroupIndex = 1;
					other.Properties.RadioGroupIndex = 2;
					f.Controls.AddRange(new Control[] { a, b, other });
					a.Checked = true;
					other.Checked = true;
					b.Toggle();
					Assert.True(b.Checked);
					Assert.False(a.Checked);
					Assert.True(other.Checked);
					b.Toggle();
					Assert.True(b.Checked);
				}
			});
		}

		[Fact]
		public void QueryEventsMapValuesToStates() {
			Sta.Run(() => {
				using(CheckEdit c = new CheckEdit()) {
					// Only "Y" maps to Checked; any other value maps to Unchecked. The reverse
					// handler writes "Y" or "N", and Handled replaces the default mapping in both
					// directions.
					c.QueryCheckStateByValue += (s, e) => { e.CheckState = "Y".Equals(e.Value) ? CheckState.Checked : CheckState.Unchecked; e.Handled = true; };
					c.QueryValueByCheckState += (s, e) => { e.Value = e.CheckState == CheckState.Checked ? "Y" : "N"; e.Handled = true; };
					c.Toggle();
					Assert.Equal("Y", c.EditValue);
					c.EditValue = "N";
					Assert.False(c.Checked);
				}
			});
		}
	}
}
