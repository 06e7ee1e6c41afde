/*
 * View info for the calculator popup. It shows the size bar only when ShowCloseButton is set and
 * supplies fixed indents of 3 and 6 pixels.
 */
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using D = DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	public class PopupCalcEditFormViewInfo : CustomBlobPopupFormViewInfo {
		public PopupCalcEditFormViewInfo(PopupBaseForm form) : base(form) {
			// This replaces the base default of a visible size bar.
			ShowSizeBar = Form.Properties.ShowCloseButton;
		}
		public virtual int CalcBtnIndent { get { return 3; } }
		public virtual int MemBtnIndent { get { return 6; } }
		public PopupCalcEditForm Form { get { return base.Form as PopupCalcEditForm; } }
	}
}
