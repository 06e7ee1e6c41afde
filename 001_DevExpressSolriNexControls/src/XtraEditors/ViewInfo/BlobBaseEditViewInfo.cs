/*
 * A popup editor view info that adds nothing of its own.
 */
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	public class BlobBaseEditViewInfo : PopupBaseEditViewInfo {
		public BlobBaseEditViewInfo(RepositoryItem item) : base(item) { }
	}
}
