/*
 * Lays out a floating dock window form that may carry a tab bar. The minimum size grows by the tab
 * bar's height, and layout reserves a strip at the bottom of the control rectangle for the tab
 * bar. The caption, taken from the dock window, is always shown, and no shadow is drawn.
 */
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.ViewInfo;
using DevExpress.SolriNex.Controls.XtraBars.Objects;
namespace DevExpress.SolriNex.Controls.XtraBars.Controls {
	public class FloatingDockWindowControlFormViewInfo : ControlFormViewInfo {
		public FloatingDockWindowControlFormViewInfo(BarManager manager, BarDrawParameters parameters, DevExpress.SolriNex.Controls.XtraBars.Forms.ControlForm controlForm) : base(manager, parameters, controlForm) { }
		public virtual TabBarEl CreateTabBarInstance(BarDockWindow dockWindow) {
			return new TabBarEl(dockWindow);
		}
		public override Size CalcMinSize() {
			Size size = base.CalcMinSize();
			if(ControlForm.TabBar == null) return size;
			size.Height += ControlForm.TabBar.ViewInfo.CalcSize(new ObjectElCalcSizeArgs(null)).Height;
			return size;
		}
		public FloatingDockWindowControlForm ControlForm { get { return base.ControlForm as FloatingDockWindowControlForm; } }
		public override void CalcViewInfo(Graphics g, object sourceObject, Rectangle r) {
			base.CalcViewInfo(g, sourceObject, r);
			if(ControlForm.TabBar == null) return;
			ControlForm.TabBar.InitTabPages();
			// Works from the control rectangle that the base pass computed, not from the r passed
			// in.
			r = ControlRect;
			Rectangle bounds = r;
			int height = ControlForm.TabBar.ViewInfo.CalcSize(new ObjectElCalcSizeArgs(g)).Height;
			if(height > 0) {
				// Example: r runs from Y 10 to bottom 110 and the tab bar height is 20, so bounds
				// start at Y 90 with height 20 and r shrinks to height 80. A height over 100
				// clamps bounds to Y 10 and leaves r with zero height.
				bounds.Y = r.Bottom - height;
				if(bounds.Y < r.Y) bounds.Y = r.Y;
				bounds.Height = r.Bottom - bounds.Y;
				ControlForm.TabBar.BeginUpdate();
				ControlForm.TabBar.ElementRectangle = bounds;
				ControlForm.TabBar.EndUpdate();
				r.Height = bounds.Y - r.Y;
			}
			ControlRect = r;
		}
		public override bool IsShowCaption { get { return true; } }
		public override bool IsShowShadow { get { return false; } }
		protected override string GetCaptionText() {
			return ControlForm.DockWindow.DockCaption;
		}
	}
}
