/*
 * Holds the layout state for a picture editor: the image decoded from the edit value, the picture
 * rectangle, the image start point, and a custom height used for size calculations.
 * OnEditValueChanged turns an Image or byte-array value into the Image that the painter draws.
 * Offset moves all stored positions together. CalcContentSize reports either a forced height or
 * the image's own size. IHeightAdaptable.CalcHeight swaps in the item's CustomHeight only for the
 * length of one best-fit calculation.
 */
using System;
using System.Drawing;

using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
    public partial class PictureEditViewInfo : BaseEditViewInfo, IHeightAdaptable {
        private Image image;
        private int fPictureStartX; // X of displayed image
        private int fPictureStartY; // Y of displayed image
        private int _customHeight; // cached height for bestfitting
        private Rectangle fPictureRect;
        public PictureEditViewInfo(RepositoryItem item) : base(item) { }
        /// <summary>
        /// Copies the picture fields only when the source is also a PictureEditViewInfo; otherwise
        /// only the base state is copied.
        /// </summary>
        protected override void Assign(BaseControlViewInfo info) {
            base.Assign (info);
            PictureEditViewInfo pic = info as PictureEditViewInfo;
            if(pic == null) return;
            image = pic.image;
            fPictureStartX = pic.fPictureStartX;
            fPictureStartY = pic.fPictureStartY;
            _customHeight = pic._customHeight;
            fPictureRect = pic.fPictureRect;
        }
		public override bool IsSupportFastViewInfo{get{return false;}}
        /// <summary>
        /// Reset drops the image, while Clear resets the geometry and custom height but keeps the
        /// image.
        /// </summary>
        public override void Reset() {
            image = null;
            base.Reset ();
        }
        public override void Clear() {
            base.Clear ();
            fPictureRect = Rectangle.Empty;
            fPictureStartX = fPictureStartY = 0;
            _customHeight = 0;
        }
        protected override void UpdateFromEditor() {
            base.UpdateFromEditor ();
            // Without an owner edit, the content height is fixed at 18 through CalcContentSize.
            if(OwnerEdit == null) _customHeight = 18;
        }
        public int CustomHeight { get { return _customHeight; } }
        public int PictureStartX { get { return fPictureStartX; } }
        public int PictureStartY { get { return fPictureStartY; } }
        public Rectangle PictureRect { get { return fPictureRect; }}
        public RepositoryItemPictureEdit Item { get { return base.Item as RepositoryItemPictureEdit; } }
        public Image Image { get { return image; } }
        protected override void OnEditValueChanged() {
            // Image or null values are used directly. Byte arrays are decoded, and any other type
            // ends up as null, because ToByteArray returns null for it.
            if(EditValue == null || EditValue is Image) {
                image = EditValue as Image;
                return ;
            }
            image = ByteImageConverter.FromByteArray(ByteImageConverter.ToByteArray(EditValue));
        }

        public override void Offset(int x, int y) {
            base.Offset (x, y);
            fPictureStartX += x;
            fPictureStartY += y;
            // An empty rectangle is left empty, so it still reads as unset after offsetting.
            if(!fPictureRect.IsEmpty)
                fPictureRect.Offset(x, y);
        }
        protected override void CalcContentRect(Rectangle bounds) {
            base.CalcContentRect (bounds);
            // When a focus rectangle exists, the content area grows by one pixel on each side
            // before CalcImageRect receives it.
            if(!FocusRect.IsEmpty)
                fContentRect.Inflate(1, 1);
            CalcImageRect(ContentRect);
        }

        /// <summary>
        /// Gives the free width left after scaling w by c, divided by m. For example, a width of
        /// 200 with w = 100, c = 0.5 and m = 2 gives (200 - 50) / 2 = 75.
        /// </summary>
        private float dX(float w, float c, int m) { return (PictureRect.Width - w * c) / m; }
        private float dY(float h, float c, int m) { return (PictureRect.Height - h * c) / m; }
        public override bool DefaultAllowDrawFocusRect { get { return true; } }
        public override bool DrawFocusRect { get { return OwnerEdit != null && (Item.AllowFocused && OwnerEdit.EditorContainsFocus); } }
        protected override Size CalcContentSize(Graphics g) {
            Size s = new Size(16, 16);
            // A positive custom height takes precedence over the image size; the width stays 16
            // and the height is at least 2. An image with an empty size also falls back to 16 by
            // 16.
            if(CustomHeight > 0) {
                s.Height = Math.Max(CustomHeight, 2);
            } else if(Image != null) {
                if(!Image.Size.IsEmpty)
                    s = Image.Size;
            }
            return s;
        }
        #region IHeightAdaptable Members
        int IHeightAdaptable.CalcHeight(GraphicsCache cache, int width) {
            int res = 0;
            // use the item's custom height during the content size calculation, then restore it
            int savedHeight = _customHeight;
            // The finally block restores the previous value even if the best-fit calculation
            // throws.
            _customHeight = Item.CustomHeight;
            try {
                res = CalcBestFit(cache.Graphics).Height;
            }
            finally {
                _customHeight = savedHeight;
            }
            return res;
        }
        #endregion
    }
}
