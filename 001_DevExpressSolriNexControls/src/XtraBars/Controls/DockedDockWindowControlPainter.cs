/*
 * Paints a DockedDockWindowControl from its view info in a fixed order: the three borders, the
 * title bar, the tab bar, and finally both sizing strips filled with the main-menu back brush.
 * Later steps paint over earlier ones.
 */
namespace DevExpress.SolriNex.Controls.XtraBars.Controls {
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using DevExpress.SolriNex.Controls.XtraBars.Styles;
    using DevExpress.SolriNex.Controls.XtraBars.ViewInfo;
    using DevExpress.SolriNex.Controls.XtraBars.Helpers;
    using DevExpress.SolriNex.Controls.XtraBars.Helpers.Docking;
    using DevExpress.SolriNex.Controls.XtraBars.Objects;
    using DevExpress.SolriNex.Controls.Utils;
    using DevExpress.SolriNex.Controls.Utils.Drawing;
    using DevExpress.SolriNex.Controls.XtraBars.Painters;

    public class DockedDockWindowControlPainter : DevExpress.SolriNex.Controls.XtraBars.Painters.CustomPainter {
        public DockedDockWindowControlPainter(BarManagerPaintStyle paintStyle) : base(paintStyle) { }
        /// <summary>
        /// info must be a DockedDockWindowControlViewInfo whose control has already created its
        /// title and tab bars.
        /// </summary>
        public override void Draw(GraphicsInfoArgs e, CustomViewInfo info, object sourceInfo) {
            DockedDockWindowControlViewInfo viewInfo = info as DockedDockWindowControlViewInfo;
            foreach(BorderEl border in viewInfo.BarControl.Borders)
                border.DoDraw(e);
            // Before drawing, the title's selected state is set between BeginUpdate and
            // CancelUpdate to match focus at paint time, never selected in design mode.
            viewInfo.BarControl.TitleBar.BeginUpdate();
            viewInfo.BarControl.TitleBar.Selected = viewInfo.BarControl.ContainsFocus && !viewInfo.BarControl.DockWindow.IsDesignMode;
            viewInfo.BarControl.TitleBar.DoDraw(e);
            viewInfo.BarControl.TitleBar.CancelUpdate();
            viewInfo.BarControl.TabBar.DoDraw(e);
            Brush sizeBrush = viewInfo.DrawParameters.GetBackBrush(BarAppearance.MainMenu, e.Cache);
            PaintHelper.FillRectangle(e.Graphics, sizeBrush, viewInfo.SizingRectV);
            PaintHelper.FillRectangle(e.Graphics, sizeBrush, viewInfo.SizingRectH);
        }
    }
}
