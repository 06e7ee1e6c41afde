using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using Xunit;

namespace Tests.EditorUtilities {
	public class KeyPressHelperTests {
		// A typed char replaces the selection, the next one goes after it; Backspace removes the
		// selection and the char before it, if any (an auto-completed tail "le" after the typed "App").
		[Theory]
		[InlineData("abcd", 1, 2, "XY", "aXYd", 3)]
		[InlineData("Apple", 3, 2, "\bx", "Apx", 3)]
		[InlineData("abcd", 0, 2, "\b", "cd", 0)]
		[InlineData("abc", 0, 0, "\b", "abc", 0)]
		public void ProcessCharEditsAroundTheSelection(string text, int start, int length, string keys, string expected, int caret) {
			KeyPressHelper helper = new KeyPressHelper(text, start, length, 0);
			foreach(char key in keys) helper.ProcessChar(key);
			Assert.Equal(expected, helper.Text);
			Assert.Equal(caret, helper.SelectionStart);
		}

		[Fact]
		public void MaxLengthDropsKeysWhenFullAndCutsText() {
			KeyPressHelper full = new KeyPressHelper("abc", 3);
			full.ProcessChar('d');
			Assert.Equal("abc", full.Text);

			KeyPressHelper unlimited = new KeyPressHelper("abc", 0);
			unlimited.ProcessChar('d');
			unlimited.ProcessText();
			Assert.Equal("abcd", unlimited.Text);

			KeyPressHelper tooLong = new KeyPressHelper("abcdef", 4);
			tooLong.ProcessText();
			Assert.Equal("abcd", tooLong.Text);
		}
	}
}
