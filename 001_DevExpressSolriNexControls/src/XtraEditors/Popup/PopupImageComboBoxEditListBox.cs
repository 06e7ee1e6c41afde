/*
 * Draws the popup list of an image combo box, with an optional image beside each item's text. The
 * image list comes from the repository properties, preferring large images over small ones. The
 * list sizes each row so the image fits, widens each item for the image plus a 4-pixel gap, and in
 * DrawComboItem places the image on the side given by GlyphAlignment before drawing the text.
 */
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;
using DevExpress.SolriNex.Controls.Utils;
using System.Drawing.Drawing2D;
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils.Paint;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors;
using System.ComponentModel;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	[ToolboxItem(false)]
	public class PopupImageComboBoxEditListBox : PopupListBox {
        private const int TextGlyphIndent = 4;
		public PopupImageComboBoxEditListBox(PopupListBoxForm ownerForm) : base(ownerForm) {
			// Raises the inherited row height so images fit. For example, 16-pixel-high images
			// make each row at least 18 pixels high.
			ItemHeight = CheckMinItemSize(ItemHeight);
		}
		public new ImageComboBoxEdit OwnerEdit { get { return base.OwnerEdit as ImageComboBoxEdit; } }
		public new RepositoryItemImageComboBox Properties { get { return base.Properties as RepositoryItemImageComboBox; } }
		public virtual ImageList Images {
			get {
				if(Properties.LargeImages != null) return Properties.LargeImages;
				return Properties.SmallImages;
			}
		}
		protected override int CheckMinItemSize(int height) {
			int result = base.CheckMinItemSize(height);
			if(Images != null)
				result = System.Math.Max(Images.ImageSize.Height + 2, result);
			return result;
		}
		public override int CalcItemWidth(GraphicsInfo gInfo, object item) {
			int result = base.CalcItemWidth(gInfo, item);
			ImageList list = Images;
			if(list != null) {
				if(!list.ImageSize.IsEmpty)
					result += list.ImageSize.Width;
			}
			// Example: a base width of 50 with 16-pixel-wide images gives 50 + 16 + 4 = 70.
			// Without images, the 4-pixel indent is still added.
			return result + TextGlyphIndent;
		}
		protected override void DrawComboItem(ListBoxDrawItemEventArgs e) {
			Brush textBrush = DrawItemBackground(e);
            ImageComboBoxItem item = e.Item as ImageComboBoxItem;
			Rectangle textRect = Rectangle.Inflate(e.Bounds, -2, -1);
			Rectangle imageRect = Rectangle.Empty;
			ImageList list = Images;
			if(list != null) {
				if(!list.ImageSize.IsEmpty) {
					imageRect.Size = list.ImageSize; 
					// Bottom-aligns the image in the text area. A text height of 18 with a
					// 16-pixel image puts the image 2 pixels below the top.
					imageRect.Y = textRect.Y + (textRect.Height - imageRect.Size.Height);
					imageRect.X = textRect.X;
					// With Near alignment the text moves right past the image and gap; otherwise
					// the image sits at the right edge. In both cases the text width shrinks by
					// the same amount.
					if(this.GlyphAlignment == HorzAlignment.Near)
						textRect.X = textRect.X + imageRect.Size.Width + TextGlyphIndent;
					else imageRect.X = textRect.Right - imageRect.Size.Width;
					textRect.Width = textRect.Width - imageRect.Size.Width - TextGlyphIndent;
					// An index of -1 or one past the list draws no image, but the space for it is
					// still reserved so the text of every row lines up.
					if(item != null && (item.ImageIndex >= 0) && (item.ImageIndex < list.Images.Count)) {
						GraphicsInfoArgs gInfoArgs = new GraphicsInfoArgs(new GraphicsCache(e.Graphics), Rectangle.Empty);
						XPaint.Graphics.DrawImage(gInfoArgs, list, item.ImageIndex, imageRect, true);
					}
				}
			}
			Style.DrawString(e.Graphics, GetItemText(e.Index), textRect, textBrush);
			e.Handled = true;
		}
		/// <summary>
		/// Returns Near here, which puts the glyph on the left; a subclass can override it to place
		/// the glyph on the right.
		/// </summary>
		public virtual HorzAlignment GlyphAlignment { get { return HorzAlignment.Near; } }
	}
}
