using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.Utils {
	/// <summary>
	/// A key combination that activates a command. Empty holds Keys.None and does not exist.
	/// </summary>
	public class KeyShortcut {
		static readonly KeyShortcut empty = new KeyShortcut(Keys.None);
		Keys key;
		public KeyShortcut(Keys key) {
			this.key = key;
		}
		public static KeyShortcut Empty { get { return empty; } }
		public Keys Key { get { return key; } }
		public bool IsExist { get { return Key != Keys.None; } }
	}
}
