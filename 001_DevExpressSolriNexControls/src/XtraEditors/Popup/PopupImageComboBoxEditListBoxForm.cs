/*
 * List-box popup for the image combo box, which overrides only list creation to return an image
 * combo list box.
 */
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	public class PopupImageComboBoxEditListBoxForm: PopupListBoxForm {
		public PopupImageComboBoxEditListBoxForm(ComboBoxEdit ownerEdit) : base(ownerEdit) {
		}
		protected override PopupListBox CreateListBox() {
			return new PopupImageComboBoxEditListBox(this);
		}
	}
}
