using System;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	public partial class PictureEditViewInfo {
		/// <summary>
		/// The picture fills r; where the image keeps its own size along an axis (Clip, and the axis
		/// a one-way stretch leaves alone) its start is placed after PictureAlignment, left of or
		/// above r when the image is larger, so the painter crops it.
		/// </summary>
		protected virtual void CalcImageRect(Rectangle r) {
			fPictureRect = r;
			fPictureStartX = r.X;
			fPictureStartY = r.Y;
			if(Image == null) return;
			PictureSizeMode mode = Item.SizeMode;
			// ContentAlignment holds one bit: bits 0-2 top, 4-6 middle, 8-10 bottom, left to right.
			int bit = 0;
			for(int v = (int)Item.PictureAlignment; v > 1; v >>= 1) bit ++;
			int col = bit % 4, row = bit / 4;
			if(mode == PictureSizeMode.Clip || mode == PictureSizeMode.StretchVertical)
				fPictureStartX += col == 0 ? 0 : (int)dX(Image.Width, 1, col == 1 ? 2 : 1);
			if(mode == PictureSizeMode.Clip || mode == PictureSizeMode.StretchHorizontal)
				fPictureStartY += row == 0 ? 0 : (int)dY(Image.Height, 1, row == 1 ? 2 : 1);
		}
	}
}
