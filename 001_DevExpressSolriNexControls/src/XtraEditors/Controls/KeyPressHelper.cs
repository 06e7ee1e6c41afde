/*
 * Simulates typing into text without a control: build it with the current text, caret and
 * selection, call ProcessChar once per character, then read Text, SelectionStart and
 * SelectionLength back. ProcessText trims the text to the length limit.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	using System;
	using System.Windows.Forms;
	
	public class KeyPressHelper {
		private const char backSpaceChar = (char) 8;
		private string text;
		private int selectionStart;
		private int selectionLength;
		private int maxLength;

		/// <summary>
		/// With no selection given, the caret goes to the end of the text.
		/// </summary>
		public KeyPressHelper(string text, int maxLength) : this(text, (text == null) ? 0 : text.Length, 0, maxLength) { }
		public KeyPressHelper(string text, int selectionStart, int selectionLength, int maxLength) {
			this.text = (text == null) ? string.Empty : text;
			this.selectionStart = selectionStart;
			this.selectionLength = selectionLength;
			this.maxLength = maxLength;
		}
		public void ProcessChar(char charCode) {
			// Backspace example: with text "abc", caret 2 and no selection, the length becomes 1
			// and the start 1, which removes "b" and gives "ac".
			if (charCode == backSpaceChar) {
				// At position 0 nothing lies before the caret, so only the selection is removed.
				if(selectionStart > 0) selectionLength ++;
				selectionStart = Math.Max(0, selectionStart - 1);
				text = text.Remove(selectionStart, Math.Min(text.Length, selectionLength));
				selectionLength = 0;
				return;
			}
			// A maxLength of zero or less means no limit; when the text is already full the
			// character is dropped, even if it would only replace a selection.
			if (maxLength <= 0 || text.Length < maxLength) { 
				text = text.Substring(0, selectionStart) + charCode.ToString() + text.Substring(selectionStart + selectionLength, text.Length-(selectionStart+selectionLength));
				// The caret moves past the inserted character, which replaced the selection.
				selectionStart ++;
				selectionLength = 0;
			}
		}		
		public void ProcessText() {
			if (maxLength > 0 && text.Length > maxLength) 
				text = text.Substring(0, maxLength);
		}
		public string Text { get { return text; } }
		public int SelectionStart { get { return selectionStart; } }
		public int SelectionLength { get { return selectionLength; } }
	}
}
