/*
 * Exercises the combo box editors through their protected key, wheel and mouse handlers, following
 * a value from the popup list into the text and then into EditValue. Several tests share one
 * three-item combo built by the same factory. Popup lookup through the helper class finds the list
 * form that is open at that moment. One test checks the list's drawing through a bitmap snapshot.
 * The image variant checks that the item value, not the caption, becomes EditValue, and that the
 * text box leaves room for the glyph.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;
using Xunit;

namespace Tests.Editors {
	public class ComboBoxTests {
		class Combo : ComboBoxEdit {
			public void Key(Keys k) { OnEditorKeyDown(new KeyEventArgs(k)); }
			public void Type(string s) { foreach(char c in s) OnEditorKeyPress(new KeyPressEventArgs(c)); }
			public void Wheel(int delta) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 5, 5, delta)); }
			/// <summary>
			/// A single mouse-down with a click count of 2 stands in for a double click.
			/// </summary>
			public void DoubleClick() { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 2, 10, 8, 0)); }
		}
		class ImageCombo : ImageComboBoxEdit {
			public void Key(Keys k) { OnEditorKeyDown(new KeyEventArgs(k)); }
		}
		/// <summary>
		/// Items keep insertion order: One at index 0, Two at 1, Three at 2.
		/// </summary>
		static Combo Create() {
			Combo combo = new Combo();
			combo.Properties.Items.AddRange(new object[] { "One", "Two", "Three" });
			return combo;
		}

		[Fact]
		public void PopupListsTheItemsAndArrowsEnterAndClickChoose() {
			Sta.Run(() => {
				Combo combo = Create();
				List<int> changes = new List<int>();
				List<object> drawn = new List<object>();
				// Records the index at each change so the test can tell which commits raised the
				// event.
				combo.SelectedIndexChanged += (s, e) => changes.Add(combo.SelectedIndex);
				combo.DropDownCustomDrawItem += (s, e) => drawn.Add(e.Item);
				using(Form form = Window.Show(combo)) {
					combo.Key(Keys.F4);
					PopupListBoxForm popup = Window.Popup<PopupListBoxForm>();
					// Refresh forces a repaint so the custom draw handler receives every item in
					// list order.
					popup.ListBox.Refresh();
					Assert.Equal(new object[] { "One", "Two", "Three" }, drawn.ToArray());
					// Two Down presses in the open list put "Two" in the text, but EditValue stays
					// null until Enter commits it.
					combo.Key(Keys.Down);
					combo.Key(Keys.Down);
					Assert.Equal("Two", combo.Text);
					Assert.Null(combo.EditValue);
					// Samples the middle of each row: with an item height of 16, y = 24 lies in
					// row 1, which is highlighted, and y = 8 lies in row 0, which is not.
					using(Bitmap shot = new Bitmap(popup.ListBox.Width, popup.ListBox.Height)) {
						popup.ListBox.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
						int h = popup.ListBox.ItemHeight;
						Assert.Equal(SystemColors.Highlight.ToArgb(), shot.GetPixel(1, h + h / 2).ToArgb());
						Assert.NotEqual(SystemColors.Highlight.ToArgb(), shot.GetPixel(1, h / 2).ToArgb());
					}
					combo.Key(Keys.Enter);
					Assert.False(combo.IsPopupOpen);
					Assert.Equal(1, combo.SelectedIndex);
					combo.ShowPopup();
					// Up followed by Escape discards the move, so the value stays "Two". The later
					// ClosePopup commits index 2, so changes holds only 1 and 2.
					combo.Key(Keys.Up);
					combo.Key(Keys.Escape);
					Assert.Equal("Two", combo.EditValue);
					combo.ShowPopup();
					popup.ListBox.SelectedIndex = 2;
					combo.ClosePopup();
					Assert.Equal(new int[] { 1, 2 }, changes.ToArray());
				}
			});
		}

		[Fact]
		public void ArrowsWheelAndDoubleClickStepTheValue() {
			Sta.Run(() => {
				Combo combo = Create();
				using(Form form = Window.Show(combo)) {
					// With the popup closed, Down steps from no selection to 0 and a wheel delta
					// of -120 steps forward once. After UseCtrlScroll, only Ctrl+Down steps, and a
					// double click wraps from the last index back to 0.
					combo.Key(Keys.Down);
					Assert.Equal(0, combo.SelectedIndex);
					combo.Wheel(-120);
					Assert.Equal(1, combo.SelectedIndex);
					combo.Properties.UseCtrlScroll = true;
					combo.Key(Keys.Down);
					Assert.Equal(1, combo.SelectedIndex);
					combo.Key(Keys.Down | Keys.Control);
					Assert.Equal(2, combo.SelectedIndex);
					combo.DoubleClick();
					Assert.Equal(0, combo.SelectedIndex);
				}
			});
		}

		[Fact]
		public void TypingCompletesAnItemAndOpensTheListWhenImmediate() {
			Sta.Run(() => {
				Combo combo = Create();
				using(Form form = Window.Show(combo)) {
					combo.Focus();
					// "th" completes to "Three", and the added tail "ree" stays selected in the
					// inner TextBox, which is the editor's first child control.
					combo.Type("th");
					Assert.Equal("Three", combo.EditValue);
					Assert.Equal("ree", ((TextBox)combo.Controls[0]).SelectedText);
					// With the caret at 0 and no selection, a backspace removes nothing. Selecting
					// the first two characters and pressing backspace removes "Th".
					combo.SelectionStart = 0;
					combo.SelectionLength = 0;
					combo.Type("\b");
					Assert.Equal("Three", combo.Text);
					combo.SelectionLength = 2;
					combo.Type("\b");
					Assert.Equal("ree", combo.Text);
					// With ImmediatePopup, typing over the selected text opens the list on the
					// first match for "t", which is "Two" at index 1.
					combo.Properties.ImmediatePopup = true;
					combo.SelectAll();
					combo.Type("t");
					Assert.True(combo.IsPopupOpen);
					Assert.Equal(1, Window.Popup<PopupListBoxForm>().SelectedItemIndex);
				}
			});
		}

		[Fact]
		public void ImageItemsHoldTheValueAndTheBoxLeavesRoomForTheGlyph() {
			Sta.Run(() => {
				ImageCombo combo = new ImageCombo();
				ImageList images = new ImageList();
				images.Images.Add(new Bitmap(16, 16));
				images.Images.Add(new Bitmap(16, 16));
				combo.Properties.SmallImages = images;
				// Each item carries a caption, a value and an image index, so Red is value 10 with
				// image 0 and Green is value 20 with image 1.
				combo.Properties.Items.Add(new ImageComboBoxItem("Red", 10, 0));
				combo.Properties.Items.Add(new ImageComboBoxItem("Green", 20, 1));
				using(Form form = Window.Show(combo)) {
					combo.EditValue = 20;
					Assert.Equal("Green", combo.Text);
					// The inner text box must start at least 16 pixels in, the width of the small
					// images.
					Assert.True(combo.Controls[0].Left >= 16);
					combo.Key(Keys.F4);
					Assert.IsType<PopupImageComboBoxEditListBox>(Window.Popup<PopupImageComboBoxEditListBoxForm>().ListBox);
					// Up moves from Green to Red, and Enter commits its value 10 and index 0.
					combo.Key(Keys.Up);
					combo.Key(Keys.Enter);
					Assert.Equal(10, combo.EditValue);
					Assert.Equal(0, combo.SelectedIndex);
				}
			});
		}
	}
}
