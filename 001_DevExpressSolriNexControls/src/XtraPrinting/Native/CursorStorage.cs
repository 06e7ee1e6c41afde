using System.Collections;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Native {
	/// <summary>
	/// Shows a cursor (such as the wait cursor) for a while and puts the previous one back.
	/// </summary>
	public class CursorStorage {
		static Stack cursors = new Stack();
		public static void SetCursor(Cursor cursor) {
			cursors.Push(Cursor.Current);
			Cursor.Current = cursor;
		}
		public static void RestoreCursor() {
			if(cursors.Count > 0) Cursor.Current = (Cursor)cursors.Pop();
		}
	}
}
