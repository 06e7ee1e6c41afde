/*
 * LinesConverter splits text on CR, LF or CRLF, and joins lines with CRLF whatever the original
 * breaks were, giving empty text for null or no lines.
 */
using DevExpress.SolriNex.Controls.XtraEditors;
using Xunit;

namespace Tests.EditorUtilities {
	public class LinesConverterTests {
		[Fact]
		public void TextToLinesAndBackJoinsWithCrLf() {
			string[] lines = LinesConverter.TextToLines("one\r\ntwo\nthree");
			Assert.Equal(new[] { "one", "two", "three" }, lines);
			Assert.Equal("one\r\ntwo\r\nthree", LinesConverter.LinesToText(lines));
		}

		[Fact]
		public void EachBreakCountsOnceAndATrailingBreakAddsAnEmptyLine() {
			// CR, LF and CRLF are one break each; LF then CR are two.
			Assert.Equal(new[] { "a", "b", "", "c", "" }, LinesConverter.TextToLines("a\rb\n\rc\r\n"));
			// Empty text gives no lines at all, unlike a trailing break, which adds one empty
			// line.
			Assert.Empty(LinesConverter.TextToLines(""));
		}

		[Fact]
		public void LinesToTextOfNothingIsEmpty() {
			Assert.Equal("", LinesConverter.LinesToText(null));
			Assert.Equal("", LinesConverter.LinesToText(new string[0]));
		}
	}
}
