using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using Xunit;

namespace Tests.EditorUtilities {
	public class KeyPressHelperTests {
		// A typed char replaces the selection; Backspace removes the selection and the char
		// before it (an auto-completed tail "le" after the typed "App").
		[Theory]
		[InlineData("abcd", 1, 2, 'X', "aXd", 2)]
		[InlineData("Apple", 3, 2, '\b', "Ap", 2)]
		public void ProcessCharEditsAroundTheSelection(string text, int start, int length, char key, string expected, int caret) {
			KeyPressHelper helper = new KeyPressHelper(text, start, length, 0);
			helper.ProcessChar(key);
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
