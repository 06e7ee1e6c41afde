using System;

namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	#region StringId
	public enum StringId {
		None,
		DataEmpty,
		ImagePopupEmpty,
		ImagePopupPicture,
		LookUpInvalidEditValueType,
		NavigatorFirstButtonHint,
		NavigatorPreviousPageButtonHint,
		NavigatorPreviousButtonHint,
		NavigatorNextButtonHint,
		NavigatorNextPageButtonHint,
		NavigatorLastButtonHint,
		NavigatorAppendButtonHint,
		NavigatorRemoveButtonHint,
		NavigatorEditButtonHint,
		NavigatorEndEditButtonHint,
		NavigatorCancelEditButtonHint,
		NavigatorTextStringFormat,
		PictureEditMenuCut,
		PictureEditMenuCopy,
		PictureEditMenuPaste,
		PictureEditMenuDelete,
		PictureEditMenuLoad,
		PictureEditMenuSave,
		PictureEditOpenFileFilter,
		PictureEditOpenFileTitle,
		PictureEditOpenFileError,
		PictureEditOpenFileErrorCaption,
		PictureEditSaveFileFilter,
		PictureEditSaveFileTitle,
		DateEditToday,
		DateEditClear
	}
	#endregion

	#region Localizer
	/// <summary>
	/// The texts the editors show. A subclass assigned to Active supplies translations; every
	/// menu and view that caches texts listens to ActiveChanged.
	/// </summary>
	public class Localizer {
		static Localizer active = new Localizer();
		public static event EventHandler ActiveChanged;
		/// <summary>
		/// Null restores the English texts. Every assignment raises ActiveChanged.
		/// </summary>
		public static Localizer Active {
			get { return active; }
			set {
				active = value == null ? new Localizer() : value;
				if(ActiveChanged != null) ActiveChanged(active, EventArgs.Empty);
			}
		}
		/// <summary>
		/// The open filter's fifth entry is every picture type (the open dialog starts there);
		/// the save filter's entries are bmp, gif and jpeg in that order, which the save code
		/// maps to the image format by index. Unknown ids give an empty string.
		/// </summary>
		public virtual string GetLocalizedString(StringId id) {
			switch(id) {
				case StringId.DataEmpty: return "No image";
				case StringId.ImagePopupEmpty: return "(Empty)";
				case StringId.ImagePopupPicture: return "(Picture)";
				case StringId.LookUpInvalidEditValueType: return "The edit value's type does not match the type of the value field.";
				case StringId.NavigatorFirstButtonHint: return "First";
				case StringId.NavigatorPreviousPageButtonHint: return "Previous page";
				case StringId.NavigatorPreviousButtonHint: return "Previous";
				case StringId.NavigatorNextButtonHint: return "Next";
				case StringId.NavigatorNextPageButtonHint: return "Next page";
				case StringId.NavigatorLastButtonHint: return "Last";
				case StringId.NavigatorAppendButtonHint: return "Append";
				case StringId.NavigatorRemoveButtonHint: return "Remove";
				case StringId.NavigatorEditButtonHint: return "Edit";
				case StringId.NavigatorEndEditButtonHint: return "End edit";
				case StringId.NavigatorCancelEditButtonHint: return "Cancel edit";
				// Record number, then record count.
				case StringId.NavigatorTextStringFormat: return "Record {0} of {1}";
				case StringId.PictureEditMenuCut: return "Cut";
				case StringId.PictureEditMenuCopy: return "Copy";
				case StringId.PictureEditMenuPaste: return "Paste";
				case StringId.PictureEditMenuDelete: return "Delete";
				case StringId.PictureEditMenuLoad: return "Load...";
				case StringId.PictureEditMenuSave: return "Save...";
				case StringId.PictureEditOpenFileFilter: return "Bitmaps (*.bmp)|*.bmp|GIF images (*.gif)|*.gif|JPEG images (*.jpg;*.jpeg)|*.jpg;*.jpeg|PNG images (*.png)|*.png|All pictures|*.bmp;*.gif;*.jpg;*.jpeg;*.png|All files (*.*)|*.*";
				case StringId.PictureEditOpenFileTitle: return "Load picture";
				case StringId.PictureEditOpenFileError: return "The file could not be opened as a picture.";
				case StringId.PictureEditOpenFileErrorCaption: return "Load picture";
				case StringId.PictureEditSaveFileFilter: return "Bitmaps (*.bmp)|*.bmp|GIF images (*.gif)|*.gif|JPEG images (*.jpg)|*.jpg";
				case StringId.PictureEditSaveFileTitle: return "Save picture";
				case StringId.DateEditToday: return "Today";
				case StringId.DateEditClear: return "Clear";
			}
			return string.Empty;
		}
	}
	#endregion
}
