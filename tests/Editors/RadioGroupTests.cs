/*
 * Tests the radio group's column layout, its click and arrow selection, and handler copying
 * between repository items. The subclass sends protected key and mouse events and reads each
 * caption rectangle from the view info, so clicks can target an item's drawn caption. Item values
 * are the first letters of the captions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using Xunit;

namespace Tests.Editors {
	public class RadioGroupTests {
		class Group : RadioGroup {
			public void Press(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
			public void Click(Point p) {
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
			}
			public Rectangle Caption(int i) { return ViewInfo.CaptionRects[i]; }
		}

		[Fact]
		public void ClickAndArrowsSelectOneItemLaidOutInColumns() {
			Sta.Run(() => {
				using(Group g = new Group()) {
					g.SetBounds(0, 0, 200, 60);
					g.Properties.Columns = 2;
					// Each value is the caption's first character: 'S', 'M' and 'L'.
					foreach(string s in new string[] { "Small", "Medium", "Large" }) g.Properties.Items.Add(new RadioGroupItem(s[0], s));
					int changed = 0;
					g.SelectedIndexChanged += (s, e) => changed ++;
					Assert.Equal(-1, g.SelectedIndex);
					// With two columns, item 1 sits to the right of item 0 and item 2 wraps to the
					// next row.
					Assert.True(g.Caption(1).X > g.Caption(0).Right);
					Assert.True(g.Caption(2).Y >= g.Caption(0).Bottom);
					Rectangle large = g.Caption(2);
					g.Click(new Point(large.X + 5, large.Y + large.Height / 2));
					Assert.Equal('L', g.EditValue);
					Assert.Equal(2, g.SelectedIndex);
					// Up goes from index 2 to 1 and Left goes on to 0; the second Left at the
					// first item changes nothing, so only three changes are counted: click, Up and
					// Left.
					g.Press(Keys.Up);
					Assert.Equal('M', g.EditValue);
					g.Press(Keys.Left);
					g.Press(Keys.Left);
					Assert.Equal(0, g.SelectedIndex);
					Assert.Equal(3, changed);
					// Under ReadOnly, Down is ignored and the value stays 'S'.
					g.Properties.ReadOnly = true;
					g.Press(Keys.Down);
					Assert.Equal('S', g.EditValue);
				}
			});
		}

		[Fact]
		public void AssignTakesTheSourceHandlersOnce() {
			// Assigning the same source twice must leave one copy of its handler, so one raise
			// counts 1.
			RepositoryItemRadioGroup source = new RepositoryItemRadioGroup(), item = new RepositoryItemRadioGroup();
			int changed = 0;
			source.SelectedIndexChanged += (s, e) => changed ++;
			item.Assign(source);
			item.Assign(source);
			item.RaiseSelectedIndexChanged();
			Assert.Equal(1, changed);
		}
	}
}
