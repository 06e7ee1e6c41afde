using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	/// <summary>
	/// The editor a PictureMenu works on.
	/// </summary>
	public interface IPictureMenu {
		PictureStoreMode PictureStoreMode { get; }
		Image Image { get; set; }
		bool LockFocus { get; set; }
		object EditValue { get; set; }
	}
}
