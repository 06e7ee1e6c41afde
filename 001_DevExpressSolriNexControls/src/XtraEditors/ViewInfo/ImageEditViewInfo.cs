/*
 * Sets the image editor's display text to one of two localized strings, depending on whether the
 * edit value holds data. RefreshDisplayText is cleared so the fixed text set here is used.
 */
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	public class ImageEditViewInfo : BlobBaseEditViewInfo {
		public ImageEditViewInfo(RepositoryItem item) : base(item) { }
		protected override void OnEditValueChanged() {
			RefreshDisplayText = false;
            if (!IsDataEmpty)
                fDisplayText = Localizer.Active.GetLocalizedString(StringId.ImagePopupPicture);
            else
                fDisplayText = Localizer.Active.GetLocalizedString(StringId.ImagePopupEmpty);
		}
	}
}
