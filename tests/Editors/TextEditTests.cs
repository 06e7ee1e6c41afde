/*
 * Checks that a text editor and its inner TextBox, its first child control, stay in step.
 * EditValue fills the box, typing sets EditValue and marks the editor modified, and MaxLength
 * passes through.
 */
using System;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors;
using Xunit;

namespace Tests.Editors {
	public class TextEditTests {
		[Fact]
		public void TypedTextBecomesTheEditValueAndBack() {
			Sta.Run(() => {
				using(TextEdit t = new TextEdit()) {
					TextBox box = (TextBox)t.Controls[0];
					t.EditValue = "Hello";
					Assert.Equal("Hello", box.Text);
					box.Text = "Hello world";
					Assert.Equal("Hello world", t.EditValue);
					Assert.True(t.IsModified);
					t.Properties.MaxLength = 3;
					Assert.Equal(3, box.MaxLength);
				}
			});
		}
	}
}
