using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	/// <summary>
	/// The box of an image combo box: the glyph of the item whose Value is the edit value, from
	/// SmallImages, at the near or far end of the content; the text takes the rest.
	/// </summary>
	public class ImageComboBoxEditViewInfo : ComboBoxViewInfo {
		const int TextGlyphIndent = 4;
		public ImageComboBoxEditViewInfo(RepositoryItem item) : base(item) { }
		public new RepositoryItemImageComboBox Item { get { return base.Item as RepositoryItemImageComboBox; } }
		public ImageList Images { get { return Item.SmallImages; } }
		public Size ImageSize { get { return Images == null ? Size.Empty : Images.ImageSize; } }
		public HorzAlignment GlyphAlignment { get { return Item.GlyphAlignment; } }
		public TextGlyphDrawModeEnum GlyphDrawMode { get { return Images == null ? TextGlyphDrawModeEnum.String : TextGlyphDrawModeEnum.TextGlyph; } }
		public int ImageIndex {
			get {
				ImageComboBoxItem item = Item.Items.GetItem(EditValue) as ImageComboBoxItem;
				return item == null ? -1 : item.ImageIndex;
			}
		}
		public bool IsExistImage { get { return Images != null && ImageIndex >= 0 && ImageIndex < Images.Images.Count; } }
		protected override void CalcContentRect(Rectangle bounds) {
			base.CalcContentRect(bounds);
			if(GlyphDrawMode != TextGlyphDrawModeEnum.TextGlyph) return;
			int width = Math.Min(ImageSize.Width + TextGlyphIndent, fMaskBoxRect.Width);
			if(GlyphAlignment != HorzAlignment.Far) fMaskBoxRect.X += width;
			fMaskBoxRect.Width -= width;
		}
	}
}
