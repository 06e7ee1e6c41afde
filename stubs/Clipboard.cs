// Stand-in for the desktop clipboard (System.Windows.Forms.Clipboard) as the picture editor's menu
// uses it. Mono's X11 clipboard drops an Image put on it (no format comes back), so Cut/Copy then
// Paste found nothing there. This keeps the last object this process put on the clipboard and
// hands it back while the desktop clipboard shows nothing; as soon as the desktop clipboard holds
// anything (the real data, or something another program copied) that is returned instead. On a
// host whose clipboard carries images it changes nothing. Compiled into 001; it takes the place of
// System.Windows.Forms.Clipboard for the types of this namespace.
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	static class Clipboard {
		static IDataObject held;
		public static void SetDataObject(object data) {
			// An image is held under the Bitmap format, which Mono's DataObject does not map to.
			held = data == null ? null : new DataObject(data is System.Drawing.Image ? DataFormats.Bitmap : data.GetType().FullName, data);
			System.Windows.Forms.Clipboard.SetDataObject(data == null ? string.Empty : data);
		}
		public static IDataObject GetDataObject() {
			IDataObject desktop = System.Windows.Forms.Clipboard.GetDataObject();
			if(desktop != null && desktop.GetFormats().Length > 0) return desktop;
			return held;
		}
	}
}
