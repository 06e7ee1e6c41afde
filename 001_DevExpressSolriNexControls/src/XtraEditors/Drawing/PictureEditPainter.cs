/*
 * Paints a picture editor's image inside the PictureRect computed by its view info, placing it
 * according to the item's SizeMode. When there is no image, it draws the localized empty-data text
 * instead. It also replaces the base focus drawing with a dotted rectangle inset by one pixel.
 */
using System.Drawing;
using System.Windows.Forms;

using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
    public class PictureEditPainter : BaseEditPainter {
        protected override void DrawContent(ControlGraphicsInfoArgs info) {
            base.DrawContent (info);
            DrawImage(info);
        }
        protected virtual void DrawImage(ControlGraphicsInfoArgs info) { 
            PictureEditViewInfo vi = info.ViewInfo as PictureEditViewInfo;
            // With no image, the localized empty-data text is drawn in the picture area instead.
            if(vi.Image == null) {
                vi.Style.DrawString(info.Graphics, Localizer.Active.GetLocalizedString(StringId.DataEmpty), vi.PictureRect);
                return ;
            }
            int x, y;
            Rectangle r = vi.PictureRect;
            bool shouldUseDisabledState = vi.State != ObjectState.Disabled;
            switch(vi.Item.SizeMode) {
                case PictureSizeMode.Clip:
                    // A positive offset moves the image right or down inside the rectangle; a
                    // negative one skips that many source pixels. For example, PictureStartX 10
                    // pixels left of r.X gives x = -10, so drawing starts at r.X using source
                    // column 10.
                    x = vi.PictureStartX - r.X;
                    y = vi.PictureStartY - r.Y;
                    info.Cache.Paint.DrawImage(info.Graphics, vi.Image, r.X + (x > 0 ? x : 0), r.Y + (y > 0 ? y : 0), 
                        new Rectangle(-(x < 0 ? x : 0), -(y < 0 ? y : 0), r.Width, r.Height), shouldUseDisabledState);
                    break;
                // The full image width is squeezed into r.Width, while the vertical position is
                // clipped the same way as in Clip mode.
                case PictureSizeMode.StretchHorizontal:
                    y = vi.PictureStartY - r.Y;
                    info.Cache.Paint.DrawImage(info.Graphics, vi.Image, new Rectangle (r.X, r.Y + (y > 0 ? y : 0), r.Width, r.Height), 
                        new Rectangle(0, -(y < 0 ? y : 0), vi.Image.Width, r.Height), shouldUseDisabledState);
                    break;
                case PictureSizeMode.StretchVertical:
                    x = vi.PictureStartX - r.X;
                    info.Cache.Paint.DrawImage(info.Graphics, vi.Image, new Rectangle (r.X + (x > 0 ? x : 0), r.Y, r.Width, r.Height), 
                        new Rectangle(-(x < 0 ? x : 0), 0, r.Width, vi.Image.Height), shouldUseDisabledState);
                    break;
                // In every other mode, the whole image is scaled into PictureRect.
                default:
                    info.Cache.Paint.DrawImage(info.Graphics, vi.Image, vi.PictureRect, 
                                                new Rectangle(Point.Empty, vi.Image.Size), shouldUseDisabledState);
                    break;
            }
        }
        protected override void DrawFocusRect(ControlGraphicsInfoArgs info) {
            BaseEditViewInfo vi = info.ViewInfo as BaseEditViewInfo;
            if(!vi.AllowDrawFocusRect || vi.FocusRect.IsEmpty) return;
            Brush back = vi.PaintStyle.BackBrush;
            Rectangle r = vi.FocusRect;
            if(vi.DrawFocusRect) {
                r.Inflate(-1, -1);
                ControlPaint.DrawFocusRectangle(info.Graphics, r);
            }
            else {
                // If no focus outline is drawn, a one-pixel frame in the background brush is drawn
                // in its place, unless the content already fills the background.
                if(vi.AllowDrawContent && vi.FillBackground) return;
                DrawRectangle(info, back, r, 1);
            }
        }

    }
}
