/*
 * Paints an image combo box editor. The base button-edit content is drawn first, then the item's
 * image is placed by glyph mode and alignment.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
	public class ImageComboBoxEditPainter : ButtonEditPainter {
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			base.DrawContent(info);
			DrawGlyph(info);
		}
		protected virtual void DrawGlyph(ControlGraphicsInfoArgs info) {
			ImageComboBoxEditViewInfo vi = info.ViewInfo as ImageComboBoxEditViewInfo;
			TextGlyphDrawModeEnum drawMode = vi.GlyphDrawMode;
			// Text-only mode or a hidden text editor draws no image.
			if(drawMode == TextGlyphDrawModeEnum.String || vi.Item.TextEditStyle == TextEditStyles.HideTextEditor) 
				return;
			Rectangle rect = vi.ContentRect;
			rect.Y = vi.ClientRect.Y;
			rect.Size = vi.ImageSize;
			// Glyph mode centers horizontally, e.g. content 100 and image 16 shift X by 42.
			// Otherwise Far alignment puts it at the right edge.
			if(drawMode == TextGlyphDrawModeEnum.Glyph) {
				rect.X += (vi.ContentRect.Width - vi.ImageSize.Width)/2;
			}
			else if(vi.GlyphAlignment == HorzAlignment.Far) {
				rect.X = vi.ContentRect.Right - rect.Width;
			}
			// Vertical centering in the client rectangle, e.g. height 20 and image 16 add 2.
			rect.Y += (vi.ClientRect.Height - vi.ImageSize.Height)/2;
			if(vi.IsExistImage && CheckRectangle(vi.ClientRect, rect)) {
				info.Cache.Paint.DrawImage(info, vi.Images, vi.ImageIndex, rect, vi.State != ObjectState.Disabled);
			}
			else {
                // With no image, or a placement CheckRectangle rejects, the background brush fills
                // UpdateRectangle's area if FillBackground is set.
                if (vi.FillBackground)
                    info.Cache.Paint.FillRectangle(info.Graphics, vi.PaintStyle.BackBrush, UpdateRectangle(vi.ClientRect, rect));
			}
		}
	}
}
