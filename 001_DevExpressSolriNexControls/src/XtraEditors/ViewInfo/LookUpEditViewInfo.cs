/*
 * View info for a lookup editor: it takes the matched text from the owner editor's AutoSearchText
 * and shows the item's NullText when the edit value counts as null.
 */
using DevExpress.SolriNex.Controls.XtraEditors.ListControls;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	public class LookUpEditViewInfo : PopupBaseEditViewInfo {
		public LookUpEditViewInfo(RepositoryItem item) : base(item) { }
		public LookUpEdit OwnerEdit { get { return base.OwnerEdit as LookUpEdit; } }
		public override bool IsInvertIncrementalSearchString { get { return (OwnerEdit != null); } }
		protected override void UpdateFromEditor() {
			base.UpdateFromEditor();
			if (OwnerEdit == null) return;
			string searchText = OwnerEdit.AutoSearchText;
			// Nothing is highlighted when the item is disabled or no search text has been typed.
			if (!Item.Enabled || searchText.Length == 0)
				MatchedString = string.Empty;
			else
				MatchedString = searchText;
		}
		public override void Clear() {
			base.Clear();
			// Runs after base.Clear, so the null text replaces whatever display text the base set.
			if (Item.IsNullValue(EditValue))
				fDisplayText = Item.NullText;
		}
		public DevExpress.SolriNex.Controls.XtraEditors.Repository.RepositoryItemLookUpEdit Item { get { return base.Item as DevExpress.SolriNex.Controls.XtraEditors.Repository.RepositoryItemLookUpEdit; } }
	}
}
