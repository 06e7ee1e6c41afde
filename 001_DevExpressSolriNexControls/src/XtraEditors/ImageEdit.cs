/*
 * A blob editor whose edit value is an image, or data that can be turned into one through a
 * byte-array round trip. It uses ImagePopupForm as its popup, and its read-only Text comes from
 * the repository item's display text for the current value.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	[ToolboxItem(true)]
	public class ImageEdit : BlobBaseEdit {
		public ImageEdit() { }
		[Description("Gets the class name of the current editor.")]
		public override string EditorTypeName { get { return "ImageEdit"; } }
		[Description("Gets an object containing settings specific to the image editor."),
		Category("Properties"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
		public new RepositoryItemImageEdit Properties { get { return base.Properties as RepositoryItemImageEdit; } }
		protected override PopupBaseForm CreatePopupForm() { return new ImagePopupForm(this); }
		[Description("Sets or gets the image displayed by the editor."),
		DefaultValue(null),
		Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
		public virtual Image Image {
			get {
				object editValue = EditValue;
				if(editValue == null) return null;
				Image res = editValue as Image;
				if(res != null) return res;
				// A value that is neither null nor an Image is converted to bytes and decoded
				// back, so reading Image returns the decoded result rather than the stored object.
				return ByteImageConverter.FromByteArray(ByteImageConverter.ToByteArray(editValue));
			}
			set {
				// An assigned Image is stored as is, so later reads return it directly without
				// conversion.
				EditValue = value;
			}
		}
		[Bindable(false), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text { get { return Properties.GetDisplayText(EditValue); } }
		[Browsable(false)]
		public override object EditValue {
			get { return base.EditValue; }
			set { base.EditValue = value; }
		}
	}
}
