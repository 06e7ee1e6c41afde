using System;
using System.ComponentModel;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	/// <summary>
	/// Settings of an editor whose value (a picture, a text, bytes) is shown in its popup; the box
	/// only names it, so it takes no typing.
	/// </summary>
	public class RepositoryItemBlobBaseEdit : RepositoryItemPopupBase {
		public RepositoryItemBlobBaseEdit() {
			TextEditStyle = TextEditStyles.DisableTextEditor;
		}
		[Browsable(false)]
		public override string EditorTypeName { get { return "BlobBaseEdit"; } }
	}
	/// <summary>
	/// Settings of the image popup editor; its box says "Picture" or "Empty".
	/// </summary>
	public class RepositoryItemImageEdit : RepositoryItemBlobBaseEdit {
		[Browsable(false)]
		public override string EditorTypeName { get { return "ImageEdit"; } }
		protected internal override string GetDisplayText(FormatInfo format, object editValue) {
			return Localizer.Active.GetLocalizedString(IsNullValue(editValue) ? StringId.ImagePopupEmpty : StringId.ImagePopupPicture);
		}
	}
}
