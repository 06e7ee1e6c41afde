using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	/// <summary>
	/// The popup of an ImageEdit: a picture editor with the editor's image, stretched to the
	/// popup's size, whose menu can load, paste or delete another; the editor takes it when the
	/// popup closes and keeps it.
	/// </summary>
	[ToolboxItem(false)]
	public class ImagePopupForm : CustomBlobPopupForm {
		PictureEdit picture;
		public ImagePopupForm(ImageEdit ownerEdit) : base(ownerEdit) {
			picture = new PictureEdit();
			picture.BorderStyle = BorderStyles.NoBorder;
			picture.Properties.SizeMode = PictureSizeMode.Stretch;
			Controls.Add(picture);
		}
		public new ImageEdit OwnerEdit { get { return base.OwnerEdit as ImageEdit; } }
		public PictureEdit Picture { get { return picture; } }
		public override object ResultValue { get { return picture.EditValue; } }
		/// <summary>
		/// The image's own size, within 100x100 and 400x300 pixels.
		/// </summary>
		protected override Size MinContentSize {
			get {
				Image image = OwnerEdit.Image;
				if(image == null) return new Size(200, 150);
				return new Size(Math.Max(100, Math.Min(400, image.Width)), Math.Max(100, Math.Min(300, image.Height)));
			}
		}
		public override void ShowPopupForm() {
			picture.EditValue = OwnerEdit.EditValue;
			base.ShowPopupForm();
		}
		protected override void UpdateControlPositions() {
			base.UpdateControlPositions();
			if(picture != null) picture.Bounds = ViewInfo.ContentRect;
		}
	}
}
