/*
 * TabBarEl keeps the dock windows that share its dock window's place and draws them as tabs, and
 * TabBarElViewInfo computes where each tab sits. The constructor fills the list through
 * InitTabPages, which replaces it only when its contents differ, then calls OnChanged and raises
 * TabBarLayoutChanged. CalcSize gives the strip height only when two or more windows share the
 * place. CalcViewInfo makes one rectangle per window, and Draw and GetHitIndex pair rectangle i
 * with window i, so the view info must be computed after every list change.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.XtraBars.Objects {
	/// <summary>
	/// The tab strip of the dock windows that share one place: one tab per window, the shown window's tab
	/// raised. A window alone has no strip.
	/// </summary>
	public class TabBarEl : ObjectEl {
		BarDockWindow dockWindow;
		ArrayList tabPages = new ArrayList();
		public event EventHandler TabBarLayoutChanged;
		public TabBarEl(BarDockWindow dockWindow) {
			this.dockWindow = dockWindow;
			InitTabPages();
		}
		public BarDockWindow DockWindow {
			get { return dockWindow; }
			set {
				dockWindow = value;
				OnChanged();
			}
		}
		public ArrayList TabPages { get { return tabPages; } }
		public new TabBarElViewInfo ViewInfo { get { return base.ViewInfo as TabBarElViewInfo; } }
		protected override ObjectElViewInfo CreateViewInfo() { return new TabBarElViewInfo(this); }
		/// <summary>
		/// Takes the windows that now share the place; a change of the list raises TabBarLayoutChanged.
		/// </summary>
		public void InitTabPages() {
			ArrayList pages = DockWindow == null ? new ArrayList() : DockWindow.GetPlaceWindows();
			bool changed = pages.Count != tabPages.Count;
			// Windows are compared by reference and position, so the same windows in a new order
			// also count as a change.
			for(int i = 0; !changed && i < pages.Count; i++) changed = pages[i] != tabPages[i];
			if(!changed) return;
			tabPages = pages;
			OnChanged();
			if(TabBarLayoutChanged != null) TabBarLayoutChanged(this, EventArgs.Empty);
		}
		public int GetHitIndex(Point p) {
			// Rectangles do not overlap, so the first one containing p is the tab hit; -1 means no
			// tab.
			Rectangle[] rects = ViewInfo.TabRects;
			for(int i = 0; i < rects.Length; i++) {
				if(rects[i].Contains(p)) return i;
			}
			return -1;
		}
		protected override void Draw(GraphicsInfoArgs e) {
			e.Graphics.FillRectangle(SystemBrushes.ControlDark, ElementRectangle);
			Rectangle[] rects = ViewInfo.TabRects;
			for(int i = 0; i < rects.Length; i++) {
				Rectangle r = rects[i];
				BarDockWindow window = (BarDockWindow)tabPages[i];
				if(window == DockWindow) {
					e.Graphics.FillRectangle(SystemBrushes.Control, r);
					e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, r.X, r.Y - 1, r.Width - 1, r.Height);
				}
				TextRenderer.DrawText(e.Graphics, window.DockCaption, Font, r, window == DockWindow ? SystemColors.ControlText : SystemColors.ControlLightLight,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			}
		}
	}
	/// <summary>
	/// Tabs are as wide as their captions, shrunk to share the strip when they don't fit.
	/// </summary>
	public class TabBarElViewInfo : ObjectElViewInfo {
		Rectangle[] tabRects = new Rectangle[0];
		public TabBarElViewInfo(TabBarEl owner) : base(owner) { }
		public new TabBarEl Owner { get { return base.Owner as TabBarEl; } }
		public override Size CalcSize(ObjectElCalcSizeArgs e) {
			// Width 0 is left to the host; a lone window gets height 0 and so no strip.
			return new Size(0, Owner.TabPages.Count > 1 ? Owner.Font.Height + 8 : 0);
		}
		public override void CalcViewInfo() {
			Rectangle r = Owner.ElementRectangle;
			// A zero-height strip gets no rectangles, so Draw draws no tabs and GetHitIndex
			// returns -1.
			int count = r.Height > 0 ? Owner.TabPages.Count : 0;
			tabRects = new Rectangle[count];
			int x = r.X + 2;
			for(int i = 0; i < count; i++) {
				int width = TextRenderer.MeasureText(((BarDockWindow)Owner.TabPages[i]).DockCaption, Owner.Font).Width + 16;
				// Each tab is capped at an equal share: strip width 204 with 4 tabs gives (204 -
				// 4) / 4 = 50, so a caption measuring 70 (86 with padding) is cut to 50, while one
				// measuring 30 keeps 46.
				width = Math.Min(width, (r.Width - 4) / count);
				tabRects[i] = new Rectangle(x, r.Y, width, r.Height - 2);
				x += width;
			}
		}
		public Rectangle[] TabRects { get { return tabRects; } }
	}
}
