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
        /// Order sets the stacking: borders first, then the title bar and tabs, and the sizing
        /// strips last, painted in the main menu back color.
        /// </summary>
        public override void Draw(GraphicsInfoArgs e, CustomViewInfo info, object sourceInfo) {
            DockedDockWindowControlViewInfo info2 = info as DockedDockWindowControlViewInfo;
            foreach(BorderEl border in info2.BarControl.Borders)
                border.DoDraw(e);
            // Selection is set from the current focus only for this paint. CancelUpdate closes the
            // update block without applying the change as a layout update.
            info2.BarControl.TitleBar.BeginUpdate();
            info2.BarControl.TitleBar.Selected = info2.BarControl.ContainsFocus && !info2.BarControl.DockWindow.IsDesignMode;
            info2.BarControl.TitleBar.DoDraw(e);
            info2.BarControl.TitleBar.CancelUpdate();
            info2.BarControl.TabBar.DoDraw(e);
            Brush sizeBrush = info2.DrawParameters.GetBackBrush(BarAppearance.MainMenu, e.Cache);
            PaintHelper.FillRectangle(e.Graphics, sizeBrush, info2.SizingRectV);
            PaintHelper.FillRectangle(e.Graphics, sizeBrush, info2.SizingRectH);
        }
    }
}
