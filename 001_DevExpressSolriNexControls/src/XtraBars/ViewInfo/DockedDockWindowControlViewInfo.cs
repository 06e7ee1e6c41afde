/*
 * Computes the docked control's layout in one pass. CalcViewInfo cuts a sizing strip off one edge
 * and passes the remaining rectangle inward through each element in turn: Exclude removes a strip
 * from a rectangle, and SetBounds places an element and, for a border, hands back the area left
 * inside it. The title bar's height is taken from the top and the tab bar's from the bottom, and
 * whatever is left becomes Bounds.
 */
using System;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Controls;
using DevExpress.SolriNex.Controls.XtraBars.Objects;

namespace DevExpress.SolriNex.Controls.XtraBars.ViewInfo {
	/// <summary>
	/// Lays out a docked dock window's control: the sizing strip on the side toward the form's middle, the outer
	/// border, the window's border, the title bar at the top, the tab strip at the bottom, and inside all that the
	/// window (Bounds).
	/// </summary>
	public class DockedDockWindowControlViewInfo : CustomViewInfo {
		/// <summary>
		/// Thickness in pixels of the sizing strip.
		/// </summary>
		public const int SizerSize = 4;
		CustomControl control;
		/// <summary>
		/// After CalcViewInfo at most one of these is non-empty: the vertical strip for Left or
		/// Right docking, the horizontal one for Top or Bottom. Both stay empty for any other dock
		/// style.
		/// </summary>
		Rectangle sizingRectH, sizingRectV;
		public DockedDockWindowControlViewInfo(BarManager manager, BarDrawParameters drawParameters, CustomControl control)
			: base(manager, drawParameters) {
			this.control = control;
		}
		public DockedDockWindowControl BarControl { get { return control as DockedDockWindowControl; } }
		public Rectangle SizingRectH { get { return sizingRectH; } }
		public Rectangle SizingRectV { get { return sizingRectV; } }
		public virtual TitleBarEl CreateTitleBarInstance() {
			return new TitleBarEl();
		}
		public virtual TabBarEl CreateTabBarInstance(BarDockWindow dockWindow) {
			return new TabBarEl(dockWindow);
		}
		public virtual void CalcViewInfo(Graphics g) {
			DockedDockWindowControl c = BarControl;
			Rectangle r = c.ClientRectangle;
			// Cleared first so that a change of dock style leaves no stale strip behind.
			sizingRectH = sizingRectV = Rectangle.Empty;
			switch(c.DockWindow.DockStyle) {
				case BarDockStyle.Left: sizingRectV = new Rectangle(r.Right - SizerSize, r.Y, SizerSize, r.Height); break;
				case BarDockStyle.Right: sizingRectV = new Rectangle(r.X, r.Y, SizerSize, r.Height); break;
				case BarDockStyle.Top: sizingRectH = new Rectangle(r.X, r.Bottom - SizerSize, r.Width, SizerSize); break;
				case BarDockStyle.Bottom: sizingRectH = new Rectangle(r.X, r.Y, r.Width, SizerSize); break;
			}
			// Example: a Left-docked control with a 200x300 client area at (0,0) gets sizingRectV
			// (196,0,4,300), and r becomes (0,0,196,300).
			r = Exclude(Exclude(r, sizingRectV), sizingRectH);
			// Borders[0] and then Borders[1] each return their client rectangle, so every later
			// element is laid out inside both borders.
			r = SetBounds(c.Borders[0], r);
			r = SetBounds(c.Borders[1], r);
			ObjectElCalcSizeArgs args = new ObjectElCalcSizeArgs(g);
			int height = c.TitleBar.ViewInfo.CalcSize(args).Height;
			SetBounds(c.TitleBar, new Rectangle(r.X, r.Y, r.Width, height));
			r.Y += height;
			r.Height -= height;
			// Called before the tab bar is measured, so its height is calculated with its pages in
			// place.
			c.TabBar.InitTabPages();
			height = c.TabBar.ViewInfo.CalcSize(args).Height;
			SetBounds(c.TabBar, new Rectangle(r.X, r.Bottom - height, r.Width, height));
			r.Height -= height;
			// Borders[2] wraps what is left, and its client rectangle becomes Bounds; isReady
			// marks the layout as calculated.
			this.bounds = SetBounds(c.Borders[2], r);
			this.isReady = true;
		}
		/// <summary>
		/// A strip as wide as r is horizontal and is cut from the top or the bottom; any other
		/// strip is vertical and is cut from the left or the right. An empty strip leaves r as it
		/// is. Example: r (0,0,200,300) with strip (0,296,200,4) gives (0,0,200,296).
		/// </summary>
		static Rectangle Exclude(Rectangle r, Rectangle strip) {
			if(strip.IsEmpty) return r;
			if(strip.Width == r.Width) return new Rectangle(r.X, strip.Y == r.Y ? strip.Bottom : r.Y, r.Width, r.Height - strip.Height);
			return new Rectangle(strip.X == r.X ? strip.Right : r.X, r.Y, r.Width - strip.Width, r.Height);
		}
		/// <summary>
		/// The assignment is wrapped in BeginUpdate/EndUpdate. For a BorderEl the result is its
		/// ClientRectangle; for any other element it is r unchanged.
		/// </summary>
		static Rectangle SetBounds(ObjectEl element, Rectangle r) {
			element.BeginUpdate();
			element.ElementRectangle = r;
			element.EndUpdate();
			BorderEl border = element as BorderEl;
			return border == null ? r : border.ClientRectangle;
		}
	}
}
