/*
 * Extends the drop-down view info for ComboBoxEdit by showing the owner's search string as
 * MatchedString and, while an open drop-down commits values, its highlighted value instead of the
 * stored edit value.
 */
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	/// <summary>
	/// Provides a base viewInfo class for all combo box editors.
	/// </summary>
	public class ComboBoxViewInfo : PopupBaseEditViewInfo {
		public ComboBoxViewInfo(RepositoryItem item) : base(item) { }
		public new ComboBoxEdit OwnerEdit { get { return base.OwnerEdit as ComboBoxEdit; } }
		public new RepositoryItemComboBox Item { get { return base.Item as RepositoryItemComboBox; } }
		public override bool IsInvertIncrementalSearchString { get { return OwnerEdit != null; } }
		protected override void UpdateFromEditor() {
			base.UpdateFromEditor();
			if(OwnerEdit == null) return;
			string matched = OwnerEdit.AutoSearchText;
			// A disabled editor or an empty search string clears the matched text.
			if(!Enabled || matched.Length == 0) {
				MatchedString = "";
				return;
			}
			MatchedString = matched;
		}
		protected override void UpdateEditValue() {
			// Mirrors RealEditValue, so the editor shows the value highlighted in the drop-down
			// until it is committed.
			if(OwnerEdit != null && OwnerEdit.IsPopupOpen && Item.UpdateEditValueFromPopup) {
				EditValue = OwnerEdit.PopupForm.ResultValue;
				return;
			}
			base.UpdateEditValue();
		}
	}
}
